using System;
using System.Drawing;
using System.Windows.Forms;

namespace MainExecute.FormUI
{
    /// <summary>
    /// The upgrade progress box. One instance for the process, made eagerly so that both threads
    /// get the same object; it is shown by ShowDialog on its own STA thread while proc, on the
    /// main thread, reports each step through updateMessage and ends it with CloseDialog.
    /// </summary>
    class frmMessageBox : Form
    {
        private static readonly frmMessageBox mInstance = new frmMessageBox();
        private readonly Label lblMessage;
        private bool mCanClose = false;

        public static frmMessageBox GetInstance()
        {
            return mInstance;
        }

        // The handle is not touched here: it must be made by ShowDialog on the dialog thread.
        private frmMessageBox()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            Size = new Size(360, 120);
            Text = "升级";
            lblMessage = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(51, 51, 51),
                Font = new Font("微软雅黑", 11F),
                Text = "正在准备升级"
            };
            Controls.Add(lblMessage);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Win32.SetWindowRegion(this, 10);
            new Win32().Move(this, lblMessage);
        }

        /// <summary>Shows msg; called from the main thread, so it is marshalled to the dialog's thread.</summary>
        public void updateMessage(string msg)
        {
            Post(() => lblMessage.Text = msg);
        }

        /// <summary>Closes the box; the only close the box allows.</summary>
        public void CloseDialog()
        {
            mCanClose = true;
            Post(Close);
        }

        // Errors are swallowed so that a missing handle or a disposed box never stops proc before
        // it restarts the main program.
        private void Post(Action action)
        {
            try
            {
                if (IsDisposed || !IsHandleCreated) return;
                Invoke(action);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = !mCanClose;
            base.OnFormClosing(e);
        }
    }
}
