namespace ZalvoTec.FormUI
{
    partial class frmUpd
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUpd));
            this.btnConfirm = new ZalvoTec.ControlEx.XButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.Controls.Add(this.panel3);
            this.palForm.Controls.Add(this.btnConfirm);
            this.palForm.Margin = new System.Windows.Forms.Padding(0);
            this.palForm.Size = new System.Drawing.Size(434, 361);
            this.palForm.Controls.SetChildIndex(this.lblVersion, 0);
            this.palForm.Controls.SetChildIndex(this.panel1, 0);
            this.palForm.Controls.SetChildIndex(this.btnConfirm, 0);
            this.palForm.Controls.SetChildIndex(this.panel3, 0);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(432, 41);
            // 
            // lblClose
            // 
            this.lblClose.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Size = new System.Drawing.Size(432, 41);
            this.lblTitle.Text = "提示";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.picLogo.Location = new System.Drawing.Point(20, 9);
            this.picLogo.Visible = false;
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.EnterBackColor = System.Drawing.Color.Blue;
            this.btnConfirm.EnterForeColor = System.Drawing.Color.White;
            this.btnConfirm.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnConfirm.FlatAppearance.BorderSize = 0;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirm.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnConfirm.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.btnConfirm.HoverForeColor = System.Drawing.Color.White;
            this.btnConfirm.Location = new System.Drawing.Point(162, 310);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.PressBackColor = System.Drawing.Color.DarkBlue;
            this.btnConfirm.PressForeColor = System.Drawing.Color.White;
            this.btnConfirm.Radius = 5;
            this.btnConfirm.Size = new System.Drawing.Size(98, 32);
            this.btnConfirm.TabIndex = 7;
            this.btnConfirm.Text = "确定升级";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.panel3.Location = new System.Drawing.Point(3, 59);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(426, 228);
            this.panel3.TabIndex = 8;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmUpd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 361);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmUpd";
            this.ShowInTaskbar = false;
            this.Text = "升级提示";
            this.Load += new System.EventHandler(this.frmUpd_Load);
            this.palForm.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
