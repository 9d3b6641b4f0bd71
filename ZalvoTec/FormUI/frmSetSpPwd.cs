using ZalvoTec.Helper;
using ZalvoTec.Model;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 税盘密码（设备口令）配置：保存时用 CheckHelper.CheckSppassword 校验，通过后口令放进 spPwd
    /// 并返回 DialogResult.Yes；为空、错误或已锁时显示提示并保持打开。
    /// </summary>
    public class frmSetSpPwd : frmBaseNew
    {
        private IContainer components = null;
        public TextBoxEx.UTextBox textbox_spkl;
        private Label lab_spkl;
        private Label lab_message;
        private Button btn_save;
        private Button btn_cancel;
        private Timer timer1;
        private SpInfo mSpinfo;
        private string mSpmmName;
        /// <summary>
        /// Holds the typed text only after CheckSppassword has accepted it. Otherwise it stays
        /// empty.
        /// </summary>
        public string spPwd = "";

        public frmSetSpPwd(SpInfo mspinfo, string tips)
        {
            this.InitializeComponent();
            base.SetFormRegion(8);
            new SetTextBox.UpdFont(this.textbox_spkl);
            // 在副本上校验，写入 msppwd 不影响调用方的 SpInfo
            this.mSpinfo = new SpInfo(mspinfo);
            // 密码名称随设备类型而变（税控盘密码、设备口令……）
            this.mSpmmName = DeviceMonitor.ReadSpmmName(mspinfo.mSplx);
            // The label and the placeholder both follow the device type, so the same form serves
            // every password name.
            this.lab_spkl.Text = this.mSpmmName + "：";
            this.textbox_spkl.EmptyTextTip = "请输入" + this.mSpmmName;
            this.lab_message.Text = tips;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string text = string.Empty;
            // The check receives only the SpInfo, so the typed password must be written into the
            // copy before the call.
            this.mSpinfo.msppwd = this.textbox_spkl.TextValue;
            int num = CheckHelper.CheckSppassword(this.mSpinfo, ref text);
            if (num == CheckHelper.SPKL_NULL)
            {
                this.lab_message.Text = string.Format(FGMESSAGE.FG_MSG_SPKL_NULL, this.mSpmmName);
            }
            else if (num == CheckHelper.SPKL_FAIL)
            {
                // On SPKL_FAIL the check's own message is shown unchanged. The empty and locked
                // cases insert the device-specific password name into a fixed message.
                this.lab_message.Text = text;
            }
            else if (num == CheckHelper.SPKL_LOCK)
            {
                this.lab_message.Text = string.Format(FGMESSAGE.FG_MSG_SPKL_LOCK, this.mSpmmName);
            }
            else
            {
                this.spPwd = this.textbox_spkl.TextValue;
                base.DialogResult = DialogResult.Yes;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.lblClose_Click(sender, e);
        }

        /// <summary>
        /// 每秒重新置顶，防止被其他窗口盖住
        /// </summary>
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textbox_spkl = new TextBoxEx.UTextBox();
            this.lab_spkl = new System.Windows.Forms.Label();
            this.lab_message = new System.Windows.Forms.Label();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.Controls.Add(this.lab_message);
            this.palForm.Controls.Add(this.btn_cancel);
            this.palForm.Controls.Add(this.btn_save);
            this.palForm.Controls.Add(this.textbox_spkl);
            this.palForm.Controls.Add(this.lab_spkl);
            // 
            // picLogo
            // 
            this.picLogo.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(0, 133, 227);
            this.lblTitle.Text = "提示";
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.FromArgb(0, 133, 227);
            // 
            // lab_spkl
            // 
            this.lab_spkl.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_spkl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_spkl.Location = new System.Drawing.Point(20, 64);
            this.lab_spkl.Name = "lab_spkl";
            this.lab_spkl.Size = new System.Drawing.Size(130, 32);
            this.lab_spkl.TabIndex = 1;
            this.lab_spkl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textbox_spkl
            // 
            this.textbox_spkl.EditNChar = '\0';
            this.textbox_spkl.EditState = true;
            this.textbox_spkl.EmptyTextTipColor = System.Drawing.Color.DarkGray;
            this.textbox_spkl.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_spkl.Location = new System.Drawing.Point(155, 64);
            this.textbox_spkl.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_spkl.Name = "textbox_spkl";
            this.textbox_spkl.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_spkl.PasswordChar = '\0';
            this.textbox_spkl.Radius = 4;
            this.textbox_spkl.ReadOnly = false;
            this.textbox_spkl.ShowBoder = true;
            this.textbox_spkl.Size = new System.Drawing.Size(290, 32);
            this.textbox_spkl.TabIndex = 2;
            this.textbox_spkl.TextAlign = TextBoxEx.TextAlignEx.Left;
            this.textbox_spkl.TextValue = "";
            // 
            // lab_message
            // 
            this.lab_message.AutoSize = true;
            this.lab_message.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_message.ForeColor = System.Drawing.Color.Red;
            this.lab_message.Location = new System.Drawing.Point(40, 106);
            this.lab_message.MaximumSize = new System.Drawing.Size(420, 0);
            this.lab_message.Name = "lab_message";
            this.lab_message.TabIndex = 5;
            // 
            // btn_save
            // 
            this.btn_save.BackColor = System.Drawing.Color.White;
            this.btn_save.FlatAppearance.BorderSize = 0;
            this.btn_save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_save.Image = global::ZalvoTec.Properties.Resources.btn_save;
            this.btn_save.Location = new System.Drawing.Point(245, 142);
            this.btn_save.Margin = new System.Windows.Forms.Padding(0);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(64, 32);
            this.btn_save.TabIndex = 3;
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.White;
            this.btn_cancel.FlatAppearance.BorderSize = 0;
            this.btn_cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Image = global::ZalvoTec.Properties.Resources.btn_cancel;
            this.btn_cancel.Location = new System.Drawing.Point(181, 142);
            this.btn_cancel.Margin = new System.Windows.Forms.Padding(0);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(64, 32);
            this.btn_cancel.TabIndex = 4;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmSetSpPwd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 192);
            this.Name = "frmSetSpPwd";
            this.Text = "税盘密码配置";
            this.palForm.ResumeLayout(false);
            this.palForm.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
