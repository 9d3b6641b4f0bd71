/*
 * An update notice window kept as a single instance by GetInstance. On load it fills panel3 with
 * lblReadMe sections built from a ReadMe file one directory above the current directory. It then
 * reactivates itself every second, and clicking the confirm button calls BelreVoHelp.Restart("0").
 */
using ZalvoTec.ControlEx;
using ZalvoTec.Helper;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 升级提示窗体
    /// </summary>
    public partial class frmUpd : ZalvoTec.FormUI.frmBase
    {
        private static frmUpd _frmUpd;

        public frmUpd()
        {
            this.InitializeComponent();
            //注册移动父窗体
            new Win32().Move(this, this);
            ShowBorder();
        }

        /// <summary>
        /// 获取一个 frmUpd 对象
        /// </summary>
        /// <returns></returns>
        public static frmUpd GetInstance()
        {
            // A new form is built when none exists or the previous one has been disposed, such as
            // after it was closed.
            if (_frmUpd == null || _frmUpd.IsDisposed)
            {
                _frmUpd = new frmUpd();
            }
            return _frmUpd;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            BelreVoHelp.Restart("0");
        }

        private void frmUpd_Load(object sender, EventArgs e)
        {
            try
            {
                // The relative path resolves against the process's current directory and is read
                // with the system default encoding. A missing or unreadable file lands in the
                // catch, which shows a message instead.
                string[] readMe = File.ReadAllLines("..\\ReadMe", System.Text.Encoding.Default);
                lblReadMe lbl=new lblReadMe();
                string lblReadMeContent="";
                foreach (var s in readMe)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        // A line containing this heading closes the current section: the old label
                        // receives its content, then a new label titled with the heading is added
                        // to panel3 and docked to the top. Empty lines are skipped entirely.
                        if (s.Contains("版本升级内容"))
                        {
                            lbl.SetContent(lblReadMeContent+"\r\n\r\n ");
                            lbl = new lblReadMe();
                            lbl.SetTitle(s + "\r\n ");
                            panel3.Controls.Add(lbl);
                            lbl.Dock = DockStyle.Top;
                            lblReadMeContent = "";
                        }
                        else
                        {
                            lblReadMeContent += s + "\r\n";
                            lbl.SetContent(lblReadMeContent);
                            // Each content line grows the label by 12 pixels.
                            lbl.Height += 12;
                        }
                       
                    }

                }
                // No later heading finishes the last section, so its text is written here after
                // the loop.
                lbl.SetContent(lblReadMeContent+"\r\n ");
                // The timer starts only when the file has loaded without error.
                timer1.Enabled = true;
                timer1.Interval = 1000;
                timer1.Start();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("加载升级提示失败", 10);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
           // Activating once per tick pulls the window back to the front for as long as it stays
           // open.
           Activate();
        }

        /// <summary>
        /// Created and configured in InitializeComponent in the designer file.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        private ZalvoTec.ControlEx.XButton btnConfirm;
        private System.Windows.Forms.Timer timer1;

        
    }
}
