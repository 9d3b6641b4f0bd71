using System;
using System.Threading;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 下载进度框（单例）。下载线程调用 SetTitle/SetUpdate，closeFg 为 0 表示下载中（调用方随后在新的
    /// STA 线程上 ShowDialog），非 0 表示下载结束，进度框自行关闭。界面更新都转到进度框所在线程执行。
    /// </summary>
    public class frmProgressBar : frmBaseNew
    {
        private static readonly object mLock = new object();
        private static frmProgressBar mInstance;
        private System.Windows.Forms.ProgressBar pgb_download;
        private Label lab_percent;
        /// <summary>
        /// 下载尚未开始或已经结束：此时 ShowDialog 不显示，已显示的进度框关闭
        /// </summary>
        private volatile bool mDone = true;
        private int mShowing;

        public static frmProgressBar GetInstance()
        {
            lock (mLock)
            {
                // 关闭后的进度框已释放，下次下载换一个新的
                if (mInstance == null || mInstance.IsDisposed)
                {
                    mInstance = new frmProgressBar();
                }
                return mInstance;
            }
        }

        private frmProgressBar()
        {
            this.InitializeComponent();
            base.SetFormRegion(8);
        }

        public void SetTitle(string title)
        {
            this.Post(() => this.lblTitle.Text = title);
        }

        public void SetUpdate(int percent, int closeFg)
        {
            // ProgressBar.Value throws outside its default 0..100 range, so the percent is clamped
            // first: 120 becomes 100 and -5 becomes 0.
            percent = Math.Max(0, Math.Min(100, percent));
            // The flag is set on the calling thread before posting, so a ShowDialog racing on
            // another thread already sees the download as finished.
            this.mDone = closeFg != 0;
            this.Post(() =>
            {
                this.pgb_download.Value = percent;
                this.lab_percent.Text = percent + "%";
                if (this.mDone && this.Visible)
                {
                    this.Close();
                }
            });
        }

        /// <summary>
        /// 同一时间只显示一次（下载中重复调用直接返回）；关闭后在本线程释放。
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Only the first caller swaps 0 to 1 and shows the dialog. mShowing is never reset,
            // because the instance is disposed afterwards and GetInstance builds a new one.
            if (this.mDone || Interlocked.Exchange(ref this.mShowing, 1) == 1)
            {
                return DialogResult.None;
            }
            try
            {
                return base.ShowDialog();
            }
            finally
            {
                // A modal form is not disposed by Close, so it is disposed here. This is what
                // makes IsDisposed true for GetInstance.
                this.Dispose();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // 显示前下载已结束
            if (this.mDone)
            {
                this.Close();
            }
        }

        private void Post(Action action)
        {
            try
            {
                if (this.IsDisposed)
                {
                    return;
                }
                // BeginInvoke throws before a window handle exists. Until then no message loop
                // owns the controls, so the action runs directly on the caller's thread.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }
            catch (Exception)
            {
            }
        }

        private void InitializeComponent()
        {
            this.pgb_download = new System.Windows.Forms.ProgressBar();
            this.lab_percent = new System.Windows.Forms.Label();
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.Controls.Add(this.lab_percent);
            this.palForm.Controls.Add(this.pgb_download);
            this.palForm.Size = new System.Drawing.Size(400, 110);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(400, 41);
            // 
            // picLogo
            // 
            this.picLogo.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(0, 133, 227);
            this.lblTitle.Size = new System.Drawing.Size(400, 41);
            this.lblTitle.Text = "正在下载";
            // 
            // lblClose
            // 
            this.lblClose.Visible = false;
            // 
            // pgb_download
            // 
            this.pgb_download.Location = new System.Drawing.Point(25, 64);
            this.pgb_download.Name = "pgb_download";
            this.pgb_download.Size = new System.Drawing.Size(300, 20);
            this.pgb_download.TabIndex = 1;
            // 
            // lab_percent
            // 
            this.lab_percent.AutoSize = true;
            this.lab_percent.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_percent.Location = new System.Drawing.Point(335, 68);
            this.lab_percent.Name = "lab_percent";
            this.lab_percent.TabIndex = 2;
            this.lab_percent.Text = "0%";
            // 
            // frmProgressBar
            // 
            this.ClientSize = new System.Drawing.Size(400, 110);
            this.Name = "frmProgressBar";
            this.ShowInTaskbar = false;
            this.Text = "下载进度";
            this.TopMost = true;
            this.palForm.ResumeLayout(false);
            this.palForm.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
