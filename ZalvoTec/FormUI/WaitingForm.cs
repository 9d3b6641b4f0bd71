/*
 * A fixed 260×70 borderless, topmost box holding one bordered message label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 退出时的“请稍候”等待框，由 SplashScreenManager 在另一线程用 ShowDialog 显示、Invoke 关闭。
    /// 在主窗体线程构造：不设 Owner（跨线程），只在主窗体可见时居中到主窗体上，否则屏幕居中。
    /// </summary>
    public class WaitingForm : Form
    {
        private Label lab_message;

        public WaitingForm(Form owner)
        {
            this.InitializeComponent();
            // The box is centred over owner only when owner is visible and not minimized;
            // otherwise the CenterScreen set in InitializeComponent stays. For example, a 1000×600
            // owner at 100,100 puts the box at 470,365.
            if (owner != null && owner.Visible && owner.WindowState != FormWindowState.Minimized)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new Point(owner.Left + (owner.Width - this.Width) / 2, owner.Top + (owner.Height - this.Height) / 2);
            }
        }

        private void InitializeComponent()
        {
            this.lab_message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lab_message
            // 
            this.lab_message.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_message.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_message.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_message.Name = "lab_message";
            this.lab_message.Text = "正在退出，请稍候...";
            this.lab_message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitingForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(260, 70);
            this.Controls.Add(this.lab_message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaitingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "请稍候";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
