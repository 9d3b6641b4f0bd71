/*
 * Shows a temporary notice window at the bottom-right corner of the primary screen and closes it
 * again after a set time.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 屏幕右下角的提示小窗：置顶、不抢焦点，到时自动关闭。
    /// </summary>
    public class MessageBoxEx
    {
        private class Toast : Form
        {
            /// <summary>
            /// Returning true lets Show display the window without taking focus from the active
            /// form.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }
        }

        /// <summary>
        /// 在界面线程上调用；seconds 秒后窗口自行关闭。
        /// </summary>
        public static void Show(string text, int seconds)
        {
            Toast frm = new Toast
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.Manual,
                ShowInTaskbar = false,
                TopMost = true,
                BackColor = Color.Silver,
                Padding = new Padding(1),
                Size = new Size(320, 100)
            };
            frm.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                BackColor = Color.White,
                Padding = new Padding(10),
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontStyle.FONT_STYLE(), 10F),
                Text = text
            });
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // E.g. a 1920×1040 working area places the 320×100 window at (1590, 930), 10 pixels
            // from the right and bottom edges.
            frm.Location = new Point(area.Right - frm.Width - 10, area.Bottom - frm.Height - 10);
            // This WinForms timer ticks on the UI thread; seconds must be at least 1, since an
            // Interval below 1 throws.
            Timer timer = new Timer { Interval = seconds * 1000 };
            timer.Tick += (s, e) =>
            {
                // The first tick disposes the timer before closing the form, so the notice is
                // closed only once.
                timer.Dispose();
                frm.Close();
            };
            frm.Show();
            timer.Start();
        }
    }
}
