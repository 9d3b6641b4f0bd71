using ZalvoTec.ControlEx;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    partial class frmSetCerPwd : frmBaseNew
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public TextBoxEx.UTextBox textbox_szkl;
        private Label lab_szkl;
        private Button btn_save;
        private Timer timer1;
        private Panel panel2;
        private Label lab_tip;
        private PictureBox picbox_tip;
        private PictureBox pic_tip;
        private Label lab_message;
        private Button btn_cancel;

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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ZalvoTec.ControlEx.Fillet fillet1 = new ZalvoTec.ControlEx.Fillet();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetCerPwd));
            ZalvoTec.ControlEx.Fillet fillet2 = new ZalvoTec.ControlEx.Fillet();
            this.btn_save = new System.Windows.Forms.Button();
            this.textbox_szkl = new TextBoxEx.UTextBox();
            this.lab_szkl = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.lab_tip = new System.Windows.Forms.Label();
            this.picbox_tip = new System.Windows.Forms.PictureBox();
            this.pic_tip = new System.Windows.Forms.PictureBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lab_message = new System.Windows.Forms.Label();
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_tip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_tip)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.Controls.Add(this.lab_message);
            this.palForm.Controls.Add(this.btn_cancel);
            this.palForm.Controls.Add(this.pic_tip);
            this.palForm.Controls.Add(this.panel2);
            this.palForm.Controls.Add(this.btn_save);
            this.palForm.Controls.Add(this.textbox_szkl);
            this.palForm.Controls.Add(this.lab_szkl);
            fillet1.All = true;
            fillet1.LeftDown = true;
            fillet1.LeftTop = true;
            fillet1.RightDown = true;
            fillet1.RightTop = true;
            this.palForm.Fillet = fillet1;
            this.palForm.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.palForm.Margin = new System.Windows.Forms.Padding(0);
            this.palForm.Size = new System.Drawing.Size(490, 448);
            this.palForm.TabIndex = 2;
            this.palForm.Controls.SetChildIndex(this.panel1, 0);
            this.palForm.Controls.SetChildIndex(this.lab_szkl, 0);
            this.palForm.Controls.SetChildIndex(this.textbox_szkl, 0);
            this.palForm.Controls.SetChildIndex(this.btn_save, 0);
            this.palForm.Controls.SetChildIndex(this.panel2, 0);
            this.palForm.Controls.SetChildIndex(this.pic_tip, 0);
            this.palForm.Controls.SetChildIndex(this.btn_cancel, 0);
            this.palForm.Controls.SetChildIndex(this.lab_message, 0);
            // 
            // panel1
            // 
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.panel1.Size = new System.Drawing.Size(490, 41);
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Margin = new System.Windows.Forms.Padding(4);
            this.picLogo.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            fillet2.All = false;
            fillet2.LeftDown = false;
            fillet2.LeftTop = true;
            fillet2.RightDown = false;
            fillet2.RightTop = true;
            this.lblTitle.Fillet = fillet2;
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Size = new System.Drawing.Size(490, 41);
            this.lblTitle.Text = "提示";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.lblClose.Location = new System.Drawing.Point(458, 0);
            this.lblClose.Margin = new System.Windows.Forms.Padding(4, 14, 4, 0);
            this.lblClose.Padding = new System.Windows.Forms.Padding(0, 17, 7, 0);
            this.lblClose.Size = new System.Drawing.Size(32, 33);
            //
            // btn_save
            // 
            this.btn_save.BackColor = System.Drawing.Color.White;
            this.btn_save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_save.FlatAppearance.BorderSize = 0;
            this.btn_save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_save.Font = new System.Drawing.Font(Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_save.ForeColor = System.Drawing.Color.White;
            this.btn_save.Image = global::ZalvoTec.Properties.Resources.btn_save;
            this.btn_save.Location = new System.Drawing.Point(240, 406);
            this.btn_save.Margin = new System.Windows.Forms.Padding(0);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(64, 32);
            this.btn_save.TabIndex = 15;
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // textbox_szkl
            // 
            this.textbox_szkl.EditNChar = '\0';
            this.textbox_szkl.EditState = true;
            this.textbox_szkl.EmptyTextTip = "请输入证书口令";
            this.textbox_szkl.EmptyTextTipColor = System.Drawing.Color.DarkGray;
            this.textbox_szkl.Font = new System.Drawing.Font(Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_szkl.Location = new System.Drawing.Point(121, 58);
            this.textbox_szkl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.textbox_szkl.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_szkl.Name = "textbox_szkl";
            this.textbox_szkl.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_szkl.PasswordChar = '\0';
            this.textbox_szkl.Radius = 4;
            this.textbox_szkl.ReadOnly = false;
            this.textbox_szkl.ShowBoder = true;
            this.textbox_szkl.Size = new System.Drawing.Size(297, 32);
            this.textbox_szkl.TabIndex = 14;
            this.textbox_szkl.TabStop = false;
            this.textbox_szkl.TextAlign = TextBoxEx.TextAlignEx.Left;
            this.textbox_szkl.TextValue = "";
            this.textbox_szkl.Click += new System.EventHandler(this.textbox_szkl_Click);
            this.textbox_szkl.MouseLeave += new System.EventHandler(this.textbox_szkl_MouseLeave);
            // 
            // lab_szkl
            // 
            this.lab_szkl.AutoSize = true;
            this.lab_szkl.Font = new System.Drawing.Font(Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_szkl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_szkl.Location = new System.Drawing.Point(55, 67);
            this.lab_szkl.Name = "lab_szkl";
            this.lab_szkl.Size = new System.Drawing.Size(64, 18);
            this.lab_szkl.TabIndex = 3;
            this.lab_szkl.Text = "证书口令:";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(239)))), ((int)(((byte)(219)))));
            this.panel2.Controls.Add(this.lab_tip);
            this.panel2.Controls.Add(this.picbox_tip);
            this.panel2.Location = new System.Drawing.Point(23, 122);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(445, 275);
            this.panel2.TabIndex = 16;
            // 
            // lab_tip
            // 
            this.lab_tip.AutoSize = true;
            this.lab_tip.Font = new System.Drawing.Font(Helper.FontStyle.FONT_STYLE(), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_tip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_tip.Location = new System.Drawing.Point(48, 15);
            this.lab_tip.Name = "lab_tip";
            this.lab_tip.Size = new System.Drawing.Size(219, 20);
            this.lab_tip.TabIndex = 1;
            this.lab_tip.Text = "请将证书口令与开票软件保持一致";
            // 
            // picbox_tip
            // 
            this.picbox_tip.Image = global::ZalvoTec.Properties.Resources.tip;
            this.picbox_tip.Location = new System.Drawing.Point(24, 16);
            this.picbox_tip.Name = "picbox_tip";
            this.picbox_tip.Size = new System.Drawing.Size(18, 18);
            this.picbox_tip.TabIndex = 0;
            this.picbox_tip.TabStop = false;
            // 
            // pic_tip
            // 
            this.pic_tip.Location = new System.Drawing.Point(48, 163);
            this.pic_tip.Name = "pic_tip";
            this.pic_tip.Size = new System.Drawing.Size(394, 221);
            this.pic_tip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pic_tip.TabIndex = 17;
            this.pic_tip.TabStop = false;
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.White;
            this.btn_cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_cancel.FlatAppearance.BorderSize = 0;
            this.btn_cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Font = new System.Drawing.Font(Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_cancel.ForeColor = System.Drawing.Color.White;
            this.btn_cancel.Image = global::ZalvoTec.Properties.Resources.btn_cancel;
            this.btn_cancel.Location = new System.Drawing.Point(172, 406);
            this.btn_cancel.Margin = new System.Windows.Forms.Padding(0);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(64, 32);
            this.btn_cancel.TabIndex = 18;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lab_message
            // 
            this.lab_message.AutoSize = true;
            this.lab_message.Font = new System.Drawing.Font(Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_message.ForeColor = System.Drawing.Color.Red;
            this.lab_message.Location = new System.Drawing.Point(116, 96);
            this.lab_message.Name = "lab_message";
            this.lab_message.Size = new System.Drawing.Size(0, 17);
            this.lab_message.TabIndex = 19;
            // 
            // frmSetCerPwd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 448);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmSetCerPwd";
            this.Text = "证书口令配置";
            this.palForm.ResumeLayout(false);
            this.palForm.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_tip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_tip)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
