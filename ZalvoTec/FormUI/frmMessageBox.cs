/*
 * Shows a prompt box on top of the other windows and reports the choice through DialogResult. The
 * two-argument constructor puts the message in a read-only rich text box. It grows that box and
 * the form by ExtraHeight(message), then places one or two buttons below the text. Confirm and
 * cancel set Yes or No and close the box while holding a lock on the same string literal. For
 * TIPS_BOX, a background thread starts when the box is shown, counts down once per second in
 * lab_cd, and closes the box with Yes at zero. timer1 sets TopMost again on every tick.
 */
using ZalvoTec.ControlEx;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using log4net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    public class frmMessageBox : frmBase
    {
        private IContainer components = null;
        private System.Windows.Forms.Timer timer1;
        private Button btn_confirm;
        private Button btn_cancel;
        private RichTextBox richTextBox_msg;
        private Label lab_cd;
        /// <summary>
        /// Mode values for the two-argument constructor: TIPS_BOX turns on the auto-close countdown
        /// and JDWJ_BOX hides lblClose; KPRJ_BOX has no branch of its own here.
        /// </summary>
        public static int TIPS_BOX = 1;
        public static int KPRJ_BOX = 2;
        public static int JDWJ_BOX = 3;

        /// <summary>
        /// The message box stays hidden with this constructor, since only richiTextbox_Handle makes
        /// it visible; DialogResult starts as No.
        /// </summary>
        public frmMessageBox()
        {
            this.InitializeComponent();
            this.ShowBorder();
            this.btn_confirm.Visible = true;
            this.btn_cancel.Visible = true;
            this.DialogResult = DialogResult.No;
        }

        /// <summary>
        /// message must not be null, because ExtraHeight reads message.Length.
        /// </summary>
        public frmMessageBox(int mode, bool isOneBtn, string message)
        {
            this.InitializeComponent();
            this.ShowBorder();
            this.richiTextbox_Handle(mode, message);
            if (mode == JDWJ_BOX)
            {
                this.lblClose.Visible = false;
            }
            if (isOneBtn)
            {
                // Buttons move down by the same ExtraHeight(message) used to grow the text box and
                // form, so they stay under the text.
                this.btn_confirm.Location = new Point(147, 197 + ExtraHeight(message));
                this.btn_confirm.Visible = true;
                this.btn_cancel.Visible = false;
            }
            else
            {
                // Cancel sits left of confirm, and both keep the designer's 197 when the message
                // adds no height.
                this.btn_confirm.Location = new Point(181, 197 + ExtraHeight(message));
                this.btn_cancel.Location = new Point(113, 197 + ExtraHeight(message));
                this.btn_confirm.Visible = true;
                this.btn_cancel.Visible = true;
            }
            base.TopMost = true;
            if (mode == TIPS_BOX)
            {

                // Only the tips box closes itself; the other modes wait for a button. The
                // countdown starts once the box is shown and hands every change of the box to the
                // thread that shows it; it ends without closing when a button closed the box first.
                Thread countdown = new Thread(() =>
                {
                    // The loop sleeps one second per step, so the value counts in seconds. A value
                    // of 3 shows 3, 2, 1 and closes after about three seconds. A value of zero or
                    // less skips the loop and closes as soon as the box is shown.
                    int TipsShutDownTime = GlobalInfo.GetInstance().mGysInfo.WmputTime;//获取提示窗口关闭时间
                    LogHelper.Logger($"窗体自动关闭时间 {TipsShutDownTime}");
                    // The label text is read once, so each update puts the count in front of the
                    // original text instead of in front of the last count.
                    string cda = lab_cd.Text;
                    try
                    {
                        while (TipsShutDownTime > 0 && Visible)
                        {
                            // The count is copied to a local because the delegate runs later on
                            // the UI thread, after TipsShutDownTime may have been decremented.
                            int left = TipsShutDownTime;
                            BeginInvoke((MethodInvoker)delegate
                            {
                                lab_cd.Visible = true;
                                lab_cd.Text = left + cda;
                            });
                            Thread.Sleep(1000);
                            TipsShutDownTime--;
                        }
                        BeginInvoke((MethodInvoker)delegate
                        {
                            // A button click can close the box between the last tick and this
                            // delegate, so visibility is checked again here.
                            if (!Visible)
                            {
                                return;
                            }
                            btn_confirm.Enabled = false;
                            btn_cancel.Enabled = false;
                            // String literals are interned, so this locks the same object as the
                            // button handlers.
                            lock ("close_dialog")
                            {
                                LogHelper.Logger("窗体自动关闭 DialogResult.Yes");
                                DialogResult = DialogResult.Yes;
                                this.Close();
                            }
                        });
                    }
                    catch (InvalidOperationException)
                    {
                        // 窗体已关闭，不再倒计时
                    }
                });
                // Starting the thread on Shown means the window handle already exists when
                // BeginInvoke is called.
                Shown += (s, e) => countdown.Start();
            }
        }
        /// <summary>
        /// Up to 74 characters fit the designer size and add nothing. Beyond that, each full 23
        /// characters adds a 24-pixel line, plus two lines. Length 75 gives h 0 and 48 pixels;
        /// length 100 gives h 1 and 72 pixels.
        /// </summary>
        int ExtraHeight(string message)
        {
            int t = 0;
            if (message.Length > 74)
            {
                int h = (message.Length - 74) / 23;
                t = 24 * (1 + h + 1);
            }
            return t;
        }
        /// <summary>
        /// Moves the box up from the designer's y 55 to 44. It then grows the box and the form by
        /// the same ExtraHeight that the constructor uses to move the buttons.
        /// </summary>
        private void richiTextbox_Handle(int mode, string message)
        {
            this.richTextBox_msg.Visible = true;
            this.richTextBox_msg.Text = message;
            LineSpace.SetLineSpace(this.richTextBox_msg, 500);
            this.richTextBox_msg.Location = new Point(14, 44);
            this.richTextBox_msg.Height = this.richTextBox_msg.Height + ExtraHeight(message);
            this.Height += ExtraHeight(message);

        }

        /// <summary>
        /// Takes the same lock as the countdown's close, so a click and the auto-close do not set
        /// DialogResult at the same time.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            lock ("close_dialog")
            {
                LogHelper.Logger("窗体手动关闭 DialogResult.Yes");
                this.DialogResult = DialogResult.Yes;
                base.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            lock ("close_dialog")
            {
                LogHelper.Logger("窗体手动关闭 DialogResult.No");
                this.DialogResult = DialogResult.No;
                base.Close();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            base.TopMost = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer positions (form 360x240, buttons at y 197) are the base values that the
        /// constructor offsets. btn_cancel and the message box start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btn_confirm = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.richTextBox_msg = new System.Windows.Forms.RichTextBox();
            this.lab_cd = new System.Windows.Forms.Label();
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.Controls.Add(this.lab_cd);
            this.palForm.Controls.Add(this.richTextBox_msg);
            this.palForm.Controls.Add(this.btn_confirm);
            this.palForm.Controls.Add(this.btn_cancel);
            this.palForm.Margin = new System.Windows.Forms.Padding(0);
            this.palForm.Size = new System.Drawing.Size(360, 240);
            this.palForm.Controls.SetChildIndex(this.btn_cancel, 0);
            this.palForm.Controls.SetChildIndex(this.btn_confirm, 0);
            this.palForm.Controls.SetChildIndex(this.panel1, 0);
            this.palForm.Controls.SetChildIndex(this.lblVersion, 0);
            this.palForm.Controls.SetChildIndex(this.richTextBox_msg, 0);
            this.palForm.Controls.SetChildIndex(this.lab_cd, 0);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(358, 41);
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.lblClose.Location = new System.Drawing.Point(324, 11);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Size = new System.Drawing.Size(358, 41);
            this.lblTitle.Text = "提示";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.picLogo.Location = new System.Drawing.Point(20, 9);
            this.picLogo.Visible = false;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(4, -4519);
            this.lblVersion.Size = new System.Drawing.Size(10, 10);
            this.lblVersion.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btn_confirm
            // 
            this.btn_confirm.BackColor = System.Drawing.Color.Transparent;
            this.btn_confirm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_confirm.FlatAppearance.BorderSize = 0;
            this.btn_confirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_confirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_confirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_confirm.ForeColor = System.Drawing.Color.Transparent;
            this.btn_confirm.Image = global::ZalvoTec.Properties.Resources.btn_confirm;
            this.btn_confirm.Location = new System.Drawing.Point(181, 197);
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.Size = new System.Drawing.Size(62, 32);
            this.btn_confirm.TabIndex = 5;
            this.btn_confirm.UseVisualStyleBackColor = false;
            this.btn_confirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_cancel.FlatAppearance.BorderSize = 0;
            this.btn_cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.ForeColor = System.Drawing.Color.Transparent;
            this.btn_cancel.Image = global::ZalvoTec.Properties.Resources.btn_cancel_2;
            this.btn_cancel.Location = new System.Drawing.Point(113, 197);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(62, 32);
            this.btn_cancel.TabIndex = 6;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Visible = false;
            this.btn_cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // richTextBox_msg
            // 
            this.richTextBox_msg.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox_msg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox_msg.Cursor = System.Windows.Forms.Cursors.Default;
            this.richTextBox_msg.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.richTextBox_msg.ForeColor = System.Drawing.SystemColors.ControlText;
            this.richTextBox_msg.Location = new System.Drawing.Point(14, 55);
            this.richTextBox_msg.Name = "richTextBox_msg";
            this.richTextBox_msg.ReadOnly = true;
            this.richTextBox_msg.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBox_msg.Size = new System.Drawing.Size(330, 136);
            this.richTextBox_msg.TabIndex = 8;
            this.richTextBox_msg.TabStop = false;
            this.richTextBox_msg.Text = "税盘注册失败，请尝试重启云帆软件解决或联系运维人员处理，失败原因:库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足库存不足";
            this.richTextBox_msg.Visible = false;
            // 
            // lab_cd
            // 
            this.lab_cd.AutoSize = true;
            this.lab_cd.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_cd.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lab_cd.Location = new System.Drawing.Point(263, 204);
            this.lab_cd.Name = "lab_cd";
            this.lab_cd.Size = new System.Drawing.Size(68, 17);
            this.lab_cd.TabIndex = 9;
            this.lab_cd.Text = "秒自动关闭";
            this.lab_cd.Visible = false;
            // 
            // frmMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 240);
            this.Name = "frmMessageBox";
            this.Text = "提示";
            this.TopMost = true;
            this.palForm.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
