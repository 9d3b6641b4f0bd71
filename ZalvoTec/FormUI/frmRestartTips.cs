using System;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 保存配置前的确认：“确定”返回 DialogResult.Yes（保存并立即重启），“取消”返回 No，右上角关闭返回 Cancel。
    /// </summary>
    public class frmRestartTips : frmBaseNew
    {
        private Label lab_message;
        private Button btn_confirm;
        private Button btn_cancel;

        public frmRestartTips()
        {
            this.InitializeComponent();
            base.SetFormRegion(8);
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it. Yes and No stay distinct from the
            // Cancel that the close button produces.
            base.DialogResult = DialogResult.Yes;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.No;
        }

        private void InitializeComponent()
        {
            this.lab_message = new System.Windows.Forms.Label();
            this.btn_confirm = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.Controls.Add(this.btn_cancel);
            this.palForm.Controls.Add(this.btn_confirm);
            this.palForm.Controls.Add(this.lab_message);
            this.palForm.Size = new System.Drawing.Size(360, 180);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(360, 41);
            // 
            // picLogo
            // 
            this.picLogo.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(0, 133, 227);
            this.lblTitle.Size = new System.Drawing.Size(360, 41);
            this.lblTitle.Text = "提示";
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.FromArgb(0, 133, 227);
            this.lblClose.Location = new System.Drawing.Point(328, 0);
            // 
            // lab_message
            // 
            this.lab_message.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_message.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_message.Location = new System.Drawing.Point(20, 55);
            this.lab_message.Name = "lab_message";
            this.lab_message.Size = new System.Drawing.Size(320, 60);
            this.lab_message.TabIndex = 1;
            this.lab_message.Text = "修改的配置需重启程序后才能生效，是否立即保存并重启？";
            this.lab_message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_confirm
            // 
            this.btn_confirm.BackColor = System.Drawing.Color.Transparent;
            this.btn_confirm.FlatAppearance.BorderSize = 0;
            this.btn_confirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_confirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_confirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_confirm.Image = global::ZalvoTec.Properties.Resources.btn_confirm;
            this.btn_confirm.Location = new System.Drawing.Point(181, 130);
            this.btn_confirm.Name = "btn_confirm";
            this.btn_confirm.Size = new System.Drawing.Size(62, 32);
            this.btn_confirm.TabIndex = 2;
            this.btn_confirm.UseVisualStyleBackColor = false;
            this.btn_confirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatAppearance.BorderSize = 0;
            this.btn_cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Image = global::ZalvoTec.Properties.Resources.btn_cancel_2;
            this.btn_cancel.Location = new System.Drawing.Point(113, 130);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(62, 32);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmRestartTips
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 180);
            this.Name = "frmRestartTips";
            this.Text = "提示";
            this.TopMost = true;
            this.palForm.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
