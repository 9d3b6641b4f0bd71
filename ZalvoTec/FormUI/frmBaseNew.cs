using ZalvoTec.ControlEx;
using System;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 无边框基窗体（新样式）：palForm 铺满窗体，panel1 是 palForm 顶部的标题栏，
    /// 标题栏里有 lblTitle（铺满，最底层）、picLogo 和 lblClose。
    /// 派生窗体的设计器代码直接修改这些控件，所以它们在构造函数里就已创建并加入各自的父控件。
    /// 按住标题拖动窗体；点击 lblClose 调用可重写的 lblClose_Click（默认关闭窗体）。
    /// </summary>
    public class frmBaseNew : Form
    {
        protected PanelBorder palForm;
        protected Panel panel1;
        protected LabelBorder lblTitle;
        protected PictureBox picLogo;
        protected Label lblClose;

        public frmBaseNew()
        {
            this.InitializeComponent();
            //注册移动窗体（只挂 MouseMove 事件，不创建句柄）
            new Win32().Move(this, this.lblTitle);
        }

        /// <summary>
        /// 按当前大小设置圆角窗体区域
        /// </summary>
        public void SetFormRegion(int radius)
        {
            Win32.SetWindowRegion(this, radius);
        }

        public virtual void lblClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            ZalvoTec.ControlEx.Fillet fillet1 = new ZalvoTec.ControlEx.Fillet();
            ZalvoTec.ControlEx.Fillet fillet2 = new ZalvoTec.ControlEx.Fillet();
            this.palForm = new ZalvoTec.ControlEx.PanelBorder();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblClose = new System.Windows.Forms.Label();
            this.lblTitle = new ZalvoTec.ControlEx.LabelBorder();
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.BackColor = System.Drawing.Color.White;
            this.palForm.Controls.Add(this.panel1);
            this.palForm.Dock = System.Windows.Forms.DockStyle.Fill;
            fillet1.All = true;
            this.palForm.Fillet = fillet1;
            this.palForm.Location = new System.Drawing.Point(0, 0);
            this.palForm.Margin = new System.Windows.Forms.Padding(0);
            this.palForm.Name = "palForm";
            this.palForm.Radian = 8;
            this.palForm.Size = new System.Drawing.Size(490, 192);
            this.palForm.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.picLogo);
            this.panel1.Controls.Add(this.lblClose);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(490, 41);
            this.panel1.TabIndex = 0;
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.picLogo.Location = new System.Drawing.Point(20, 9);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(23, 24);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 2;
            this.picLogo.TabStop = false;
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.lblClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblClose.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblClose.ForeColor = System.Drawing.Color.White;
            this.lblClose.Location = new System.Drawing.Point(458, 0);
            this.lblClose.Name = "lblClose";
            this.lblClose.Padding = new System.Windows.Forms.Padding(0, 12, 6, 0);
            this.lblClose.Size = new System.Drawing.Size(32, 33);
            this.lblClose.TabIndex = 1;
            this.lblClose.Text = "×";
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.lblTitle.BorderColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            fillet2.LeftTop = true;
            fillet2.RightTop = true;
            this.lblTitle.Fillet = fillet2;
            this.lblTitle.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Radian = 8;
            this.lblTitle.Size = new System.Drawing.Size(490, 41);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmBaseNew
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 192);
            this.Controls.Add(this.palForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmBaseNew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.palForm.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
