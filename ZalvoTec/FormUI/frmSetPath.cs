/*
 * Asks for an install folder, typed in or picked with a folder browser. Save puts the trimmed text
 * in path and closes with DialogResult Yes; empty input instead shows a red message and keeps the
 * dialog open. Cancel goes through the base class's lblClose_Click. timer1 sets TopMost again
 * every second. The tips argument fills the message label when the dialog opens.
 */
using ZalvoTec.ControlEx;
using ZalvoTec.Helper;
using SetTextBox;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    public class frmSetPath : frmBaseNew
    {
        private IContainer components = null;
        private LabelBorder lab_select_path;
        public TextBoxEx.UTextBox textbox_kp_path;
        private Label lab_kp_path;
        private Timer timer1;
        private Button btn_save;
        private Button btn_cancel;
        private Label lab_message;
        /// <summary>
        /// Stays "" unless Save succeeds, so callers should read it only after DialogResult Yes.
        /// </summary>
        public string path = "";
        /// <summary>
        /// The default empty tips leaves the red message label blank.
        /// </summary>
        public frmSetPath(string tips = "")
        {
            this.InitializeComponent();
            new UpdFont(this.textbox_kp_path);
            lab_message.Text=tips;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Empty or whitespace-only text shows the message and keeps the dialog open.
            if (string.IsNullOrWhiteSpace(textbox_kp_path.TextValue))
            {
                lab_message.Text =FGMESSAGE.FG_MSG_KPLJ_NULL;
                return;
            }
            // Surrounding spaces are removed, so " D:\kp " is stored as "D:\kp".
            path = textbox_kp_path.TextValue.Trim();
            this.DialogResult = DialogResult.Yes;
            base.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.lblClose_Click(sender, e);
        }
        /// <summary>
        /// Only OK or Yes copies the chosen folder into the text box; cancelling the browser leaves
        /// the text as it was. The local path hides the field of the same name.
        /// </summary>
        private void lab_select_path_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            folder.Description = "请选择目录";
            DialogResult path = folder.ShowDialog();
            if (path == DialogResult.OK || path == DialogResult.Yes)
            {
                textbox_kp_path.TextValue = folder.SelectedPath;
            }
        }


        private void timer1_Tick(object sender, EventArgs e)
        {
            base.TopMost = true;
        }

        private void textbox_kp_path_MouseLeave(object sender, EventArgs e)
        {

        }

        private void textbox_kp_path_Click(object sender, EventArgs e)
        {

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
            ZalvoTec.ControlEx.Fillet fillet1 = new ZalvoTec.ControlEx.Fillet();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetPath));
            ZalvoTec.ControlEx.Fillet fillet2 = new ZalvoTec.ControlEx.Fillet();
            ZalvoTec.ControlEx.Fillet fillet3 = new ZalvoTec.ControlEx.Fillet();
            this.lab_select_path = new ZalvoTec.ControlEx.LabelBorder();
            this.textbox_kp_path = new TextBoxEx.UTextBox();
            this.lab_kp_path = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.lab_message = new System.Windows.Forms.Label();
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
            this.palForm.Controls.Add(this.lab_select_path);
            this.palForm.Controls.Add(this.textbox_kp_path);
            this.palForm.Controls.Add(this.lab_kp_path);
            fillet1.All = true;
            fillet1.LeftDown = true;
            fillet1.LeftTop = true;
            fillet1.RightDown = true;
            fillet1.RightTop = true;
            this.palForm.Fillet = fillet1;
            this.palForm.Margin = new System.Windows.Forms.Padding(0);
            this.palForm.Size = new System.Drawing.Size(490, 192);
            this.palForm.TabIndex = 3;
            this.palForm.Controls.SetChildIndex(this.panel1, 0);
            this.palForm.Controls.SetChildIndex(this.lab_kp_path, 0);
            this.palForm.Controls.SetChildIndex(this.textbox_kp_path, 0);
            this.palForm.Controls.SetChildIndex(this.lab_select_path, 0);
            this.palForm.Controls.SetChildIndex(this.btn_save, 0);
            this.palForm.Controls.SetChildIndex(this.btn_cancel, 0);
            this.palForm.Controls.SetChildIndex(this.lab_message, 0);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(490, 41);
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            fillet2.All = false;
            fillet2.LeftDown = false;
            fillet2.LeftTop = true;
            fillet2.RightDown = false;
            fillet2.RightTop = true;
            this.lblTitle.Fillet = fillet2;
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Size = new System.Drawing.Size(490, 41);
            this.lblTitle.Text = "提示";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.lblClose.Location = new System.Drawing.Point(460, 0);
            // 
            // lab_select_path
            // 
            this.lab_select_path.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(162)))), ((int)(((byte)(60)))));
            this.lab_select_path.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(162)))), ((int)(((byte)(60)))));
            fillet3.All = false;
            fillet3.LeftDown = false;
            fillet3.LeftTop = false;
            fillet3.RightDown = true;
            fillet3.RightTop = true;
            this.lab_select_path.Fillet = fillet3;
            this.lab_select_path.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_select_path.Location = new System.Drawing.Point(432, 64);
            this.lab_select_path.Margin = new System.Windows.Forms.Padding(0);
            this.lab_select_path.Name = "lab_select_path";
            this.lab_select_path.Radian = 5;
            this.lab_select_path.Size = new System.Drawing.Size(30, 32);
            this.lab_select_path.TabIndex = 20;
            this.lab_select_path.Text = " ...";
            this.lab_select_path.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lab_select_path.Click += new System.EventHandler(this.lab_select_path_Click);
            // 
            // textbox_kp_path
            // 
            this.textbox_kp_path.EditNChar = '\0';
            this.textbox_kp_path.EditState = true;
            this.textbox_kp_path.EmptyTextTip = "请选择Ukey开票软件安装路径";
            this.textbox_kp_path.EmptyTextTipColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.textbox_kp_path.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_kp_path.Location = new System.Drawing.Point(161, 64);
            this.textbox_kp_path.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textbox_kp_path.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_kp_path.Name = "textbox_kp_path";
            this.textbox_kp_path.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_kp_path.PasswordChar = '\0';
            this.textbox_kp_path.Radius = 4;
            this.textbox_kp_path.ReadOnly = false;
            this.textbox_kp_path.ShowBoder = true;
            this.textbox_kp_path.Size = new System.Drawing.Size(265, 32);
            this.textbox_kp_path.TabIndex = 19;
            this.textbox_kp_path.TabStop = false;
            this.textbox_kp_path.TextAlign = TextBoxEx.TextAlignEx.Left;
            this.textbox_kp_path.TextValue = "";
            this.textbox_kp_path.Click += new System.EventHandler(this.textbox_kp_path_Click);
            this.textbox_kp_path.MouseLeave += new System.EventHandler(this.textbox_kp_path_MouseLeave);
            // 
            // lab_kp_path
            // 
            this.lab_kp_path.AutoSize = true;
            this.lab_kp_path.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_kp_path.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_kp_path.Location = new System.Drawing.Point(13, 74);
            this.lab_kp_path.Name = "lab_kp_path";
            this.lab_kp_path.Size = new System.Drawing.Size(156, 18);
            this.lab_kp_path.TabIndex = 18;
            this.lab_kp_path.Text = "Ukey开票软件安装路径：";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btn_save
            // 
            this.btn_save.BackColor = System.Drawing.Color.White;
            this.btn_save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_save.FlatAppearance.BorderSize = 0;
            this.btn_save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_save.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_save.ForeColor = System.Drawing.Color.White;
            this.btn_save.Image = global::ZalvoTec.Properties.Resources.btn_save;
            this.btn_save.Location = new System.Drawing.Point(242, 139);
            this.btn_save.Margin = new System.Windows.Forms.Padding(0);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(64, 32);
            this.btn_save.TabIndex = 27;
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.White;
            this.btn_cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_cancel.FlatAppearance.BorderSize = 0;
            this.btn_cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_cancel.ForeColor = System.Drawing.Color.White;
            this.btn_cancel.Image = global::ZalvoTec.Properties.Resources.btn_cancel;
            this.btn_cancel.Location = new System.Drawing.Point(178, 139);
            this.btn_cancel.Margin = new System.Windows.Forms.Padding(0);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(64, 32);
            this.btn_cancel.TabIndex = 28;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lab_message
            // 
            this.lab_message.AutoSize = true;
            this.lab_message.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_message.ForeColor = System.Drawing.Color.Red;
            this.lab_message.Location = new System.Drawing.Point(154, 108);
            this.lab_message.Name = "lab_message";
            this.lab_message.Size = new System.Drawing.Size(0, 17);
            this.lab_message.TabIndex = 29;
            // 
            // frmSetPath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(490, 192);
            this.DoubleBuffered = true;
            this.Name = "frmSetPath";
            this.Text = "开票软件路径配置";
            this.palForm.ResumeLayout(false);
            this.palForm.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
