namespace ZalvoTec.FormUI
{
    partial class frmCollectionWait
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ZalvoTec.ControlEx.Fillet fillet1 = new ZalvoTec.ControlEx.Fillet();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelBorder1 = new ZalvoTec.ControlEx.PanelBorder();
            this.progressBar1 = new ZalvoTec.ControlEx.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar2 = new ZalvoTec.ControlEx.ProgressBar();
            this.label2 = new System.Windows.Forms.Label();
            this.panelBorder1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panelBorder1
            // 
            this.panelBorder1.BorderColor = System.Drawing.Color.Silver;
            this.panelBorder1.Controls.Add(this.label2);
            this.panelBorder1.Controls.Add(this.progressBar2);
            this.panelBorder1.Controls.Add(this.progressBar1);
            this.panelBorder1.Controls.Add(this.label1);
            this.panelBorder1.Dock = System.Windows.Forms.DockStyle.Fill;
            fillet1.All = true;
            fillet1.LeftDown = true;
            fillet1.LeftTop = true;
            fillet1.RightDown = true;
            fillet1.RightTop = true;
            this.panelBorder1.Fillet = fillet1;
            this.panelBorder1.Location = new System.Drawing.Point(0, 0);
            this.panelBorder1.Name = "panelBorder1";
            this.panelBorder1.Radian = 6;
            this.panelBorder1.Size = new System.Drawing.Size(298, 200);
            this.panelBorder1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(184, 155);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 99;
            this.label2.Text = "发票采集中...";
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.White;
            this.progressBar1.CircleColor = System.Drawing.Color.FromArgb(34, 159, 255);
            this.progressBar1.Font = new System.Drawing.Font("宋体", 15F);
            this.progressBar1.Location = new System.Drawing.Point(5, 3);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(150, 150);
            this.progressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(45, 155);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "发票采集中...";
            // 
            // progressBar2
            // 
            this.progressBar2.BackColor = System.Drawing.Color.White;
            this.progressBar2.CircleColor = System.Drawing.Color.FromArgb(34, 159, 255);
            this.progressBar2.Font = new System.Drawing.Font("宋体", 15F);
            this.progressBar2.Location = new System.Drawing.Point(143, 3);
            this.progressBar2.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(150, 150);
            this.progressBar2.TabIndex = 4;
            // 
            // frmCollectionWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(298, 200);
            this.Controls.Add(this.panelBorder1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCollectionWait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.frmCollectionWait_Load);
            this.panelBorder1.ResumeLayout(false);
            this.panelBorder1.PerformLayout();
            this.ResumeLayout(false);

        }

        private ZalvoTec.ControlEx.ProgressBar progressBar1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private ZalvoTec.ControlEx.PanelBorder panelBorder1;
        private System.Windows.Forms.Label label2;
        private ZalvoTec.ControlEx.ProgressBar progressBar2;
    }
}
