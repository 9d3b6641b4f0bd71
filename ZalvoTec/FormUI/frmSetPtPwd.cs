using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 平台口令配置：保存时口令非空则放进 ptPwd 并返回 DialogResult.Yes，为空则提示并保持打开。
    /// </summary>
    public class frmSetPtPwd : frmBaseNew
    {
        private IContainer components = null;
        public TextBoxEx.UTextBox textbox_ptkl;
        private Label lab_ptkl;
        private Label lab_message;
        private Button btn_save;
        private Button btn_cancel;
        private Timer timer1;
        /// <summary>
        /// Set only after a successful save. After cancel or close it keeps its previous value, so
        /// read it only when the result is Yes.
        /// </summary>
        public string ptPwd = "";

        public frmSetPtPwd(string tips)
        {
            this.InitializeComponent();
            base.SetFormRegion(8);
            new SetTextBox.UpdFont(this.textbox_ptkl);
            this.lab_message.Text = tips;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only a null or empty value is rejected here. Whitespace-only input passes and is
            // stored as typed.
            if (string.IsNullOrEmpty(this.textbox_ptkl.TextValue))
            {
                this.lab_message.Text = FGMESSAGE.FG_MSG_PTKL_NULL;
                return;
            }
            this.ptPwd = this.textbox_ptkl.TextValue;
            // When the form is shown with ShowDialog, setting DialogResult closes it and
            // ShowDialog returns Yes.
            base.DialogResult = DialogResult.Yes;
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
            this.textbox_ptkl = new TextBoxEx.UTextBox();
            this.lab_ptkl = new System.Windows.Forms.Label();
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
            this.palForm.Controls.Add(this.textbox_ptkl);
            this.palForm.Controls.Add(this.lab_ptkl);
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
            // lab_ptkl
            // 
            this.lab_ptkl.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_ptkl.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_ptkl.Location = new System.Drawing.Point(20, 64);
            this.lab_ptkl.Name = "lab_ptkl";
            this.lab_ptkl.Size = new System.Drawing.Size(130, 32);
            this.lab_ptkl.TabIndex = 1;
            this.lab_ptkl.Text = "平台口令：";
            this.lab_ptkl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textbox_ptkl
            // 
            this.textbox_ptkl.EditNChar = '\0';
            this.textbox_ptkl.EditState = true;
            this.textbox_ptkl.EmptyTextTip = "请输入平台口令";
            this.textbox_ptkl.EmptyTextTipColor = System.Drawing.Color.DarkGray;
            this.textbox_ptkl.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_ptkl.Location = new System.Drawing.Point(155, 64);
            this.textbox_ptkl.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_ptkl.Name = "textbox_ptkl";
            this.textbox_ptkl.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_ptkl.PasswordChar = '\0';
            this.textbox_ptkl.Radius = 4;
            this.textbox_ptkl.ReadOnly = false;
            this.textbox_ptkl.ShowBoder = true;
            this.textbox_ptkl.Size = new System.Drawing.Size(290, 32);
            this.textbox_ptkl.TabIndex = 2;
            this.textbox_ptkl.TextAlign = TextBoxEx.TextAlignEx.Left;
            this.textbox_ptkl.TextValue = "";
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
            // frmSetPtPwd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 192);
            this.Name = "frmSetPtPwd";
            this.Text = "平台口令配置";
            this.palForm.ResumeLayout(false);
            this.palForm.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
