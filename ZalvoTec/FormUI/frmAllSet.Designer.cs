using System.Drawing;
using System.Windows.Forms;
using ZalvoTec.ControlEx;
using ZalvoTec.Helper;
using ZalvoTec.Properties;
using Panel = System.Windows.Forms.Panel;
using Label = System.Windows.Forms.Label;
using FontStyle = ZalvoTec.Helper.FontStyle;
using TextBoxEx;

namespace ZalvoTec.FormUI
{
    partial class frmAllSet
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ControlEx.Fillet fillet1 = new ControlEx.Fillet();
            ControlEx.Fillet fillet2 = new ControlEx.Fillet();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAllSet));
            ControlEx.Fillet fillet5 = new ControlEx.Fillet();
            this.palForm = new ControlEx.PanelBorder();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_save = new System.Windows.Forms.Button();
            this.group_jxpz = new System.Windows.Forms.GroupBox();
            this.lab_ptkl = new System.Windows.Forms.Label();
            this.textbox_ptkl = new TextBoxEx.UTextBox();
            this.pic_ptkl = new TextBoxEx.UPictureBox();
            this.group_xxpz = new System.Windows.Forms.GroupBox();
            this.lab_kp_path = new System.Windows.Forms.Label();
            this.pic_kp_path = new TextBoxEx.UPictureBox();
            this.lab_select_path = new ControlEx.LabelBorder();
            this.textbox_kp_path = new TextBoxEx.UTextBox();
            this.group_jcxx = new System.Windows.Forms.GroupBox();
            this.textbox_spkl = new TextBoxEx.UTextBox();
            this.pic_spkl = new TextBoxEx.UPictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lab_nsrmc = new System.Windows.Forms.Label();
            this.lab_spkl = new System.Windows.Forms.Label();
            this.lab_nsrmc_val = new System.Windows.Forms.Label();
            this.lab_zskl = new System.Windows.Forms.Label();
            this.lab_nsrsbh_val = new System.Windows.Forms.Label();
            this.lab_splx_val = new System.Windows.Forms.Label();
            this.lab_sph_val = new System.Windows.Forms.Label();
            this.lab_sph = new System.Windows.Forms.Label();
            this.lab_nsrsbh = new System.Windows.Forms.Label();
            this.pic_zskl = new TextBoxEx.UPictureBox();
            this.lab_splx = new System.Windows.Forms.Label();
            this.textbox_szkl = new TextBoxEx.UTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblClose = new System.Windows.Forms.Label();
            this.lblTitle = new ControlEx.LabelBorder();
            this.palForm.SuspendLayout();
            this.group_jxpz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ptkl)).BeginInit();
            this.group_xxpz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_kp_path)).BeginInit();
            this.group_jcxx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_spkl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_zskl)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.BackColor = System.Drawing.Color.White;
            this.palForm.BorderColor = System.Drawing.Color.Silver;
            this.palForm.Controls.Add(this.btn_cancel);
            this.palForm.Controls.Add(this.btn_save);
            this.palForm.Controls.Add(this.group_jxpz);
            this.palForm.Controls.Add(this.group_xxpz);
            this.palForm.Controls.Add(this.group_jcxx);
            this.palForm.Controls.Add(this.panel1);
            this.palForm.Dock = System.Windows.Forms.DockStyle.Fill;
            fillet1.All = true;
            fillet1.LeftDown = true;
            fillet1.LeftTop = true;
            fillet1.RightDown = true;
            fillet1.RightTop = true;
            this.palForm.Fillet = fillet1;
            this.palForm.Location = new System.Drawing.Point(0, 0);
            this.palForm.Margin = new System.Windows.Forms.Padding(0);
            this.palForm.Name = "palForm";
            this.palForm.Radian = 8;
            this.palForm.Size = new System.Drawing.Size(547, 611);
            this.palForm.TabIndex = 4;
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.White;
            this.btn_cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_cancel.FlatAppearance.BorderSize = 0;
            this.btn_cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cancel.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_cancel.ForeColor = System.Drawing.Color.White;
            this.btn_cancel.Image = global::ZalvoTec.Properties.Resources.btn_cancel;
            this.btn_cancel.Location = new System.Drawing.Point(198, 560);
            this.btn_cancel.Margin = new System.Windows.Forms.Padding(0);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(64, 32);
            this.btn_cancel.TabIndex = 30;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btn_save
            // 
            this.btn_save.BackColor = System.Drawing.Color.White;
            this.btn_save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_save.FlatAppearance.BorderSize = 0;
            this.btn_save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_save.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_save.ForeColor = System.Drawing.Color.White;
            this.btn_save.Image = global::ZalvoTec.Properties.Resources.btn_save;
            this.btn_save.Location = new System.Drawing.Point(266, 560);
            this.btn_save.Margin = new System.Windows.Forms.Padding(0);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(64, 32);
            this.btn_save.TabIndex = 29;
            this.btn_save.UseVisualStyleBackColor = false;
            this.btn_save.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // group_jxpz
            // 
            this.group_jxpz.Controls.Add(this.lab_ptkl);
            this.group_jxpz.Controls.Add(this.textbox_ptkl);
            this.group_jxpz.Controls.Add(this.pic_ptkl);
            this.group_jxpz.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.group_jxpz.Location = new System.Drawing.Point(31, 360);
            this.group_jxpz.Name = "group_jxpz";
            this.group_jxpz.Size = new System.Drawing.Size(486, 72);
            this.group_jxpz.TabIndex = 28;
            this.group_jxpz.TabStop = false;
            this.group_jxpz.Text = "进项信息配置";
            // 
            // lab_ptkl
            // 
            this.lab_ptkl.AutoSize = true;
            this.lab_ptkl.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_ptkl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_ptkl.Location = new System.Drawing.Point(36, 33);
            this.lab_ptkl.Name = "lab_ptkl";
            this.lab_ptkl.Size = new System.Drawing.Size(73, 18);
            this.lab_ptkl.TabIndex = 3;
            this.lab_ptkl.Text = "平台口令：";
            // 
            // textbox_ptkl
            // 
            this.textbox_ptkl.EditNChar = '\0';
            this.textbox_ptkl.EditState = false;
            this.textbox_ptkl.EmptyTextTip = "";
            this.textbox_ptkl.EmptyTextTipColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.textbox_ptkl.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_ptkl.Location = new System.Drawing.Point(113, 24);
            this.textbox_ptkl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textbox_ptkl.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_ptkl.Name = "textbox_ptkl";
            this.textbox_ptkl.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_ptkl.PasswordChar = '\0';
            this.textbox_ptkl.Radius = 4;
            this.textbox_ptkl.ReadOnly = false;
            this.textbox_ptkl.ShowBoder = false;
            this.textbox_ptkl.Size = new System.Drawing.Size(313, 32);
            this.textbox_ptkl.TabIndex = 14;
            this.textbox_ptkl.TextAlign = TextBoxEx.TextAlignEx.Center;
            this.textbox_ptkl.TextValue = "";
            // 
            // pic_ptkl
            // 
            this.pic_ptkl.AutoPopDelay = 5000;
            this.pic_ptkl.Image = global::ZalvoTec.Properties.Resources.编辑;
            this.pic_ptkl.InitialDelay = 500;
            this.pic_ptkl.Location = new System.Drawing.Point(438, 24);
            this.pic_ptkl.Name = "pic_ptkl";
            this.pic_ptkl.RectBoderWidth = 3F;
            this.pic_ptkl.RectColor = System.Drawing.Color.Red;
            this.pic_ptkl.ReshowDelay = 200;
            this.pic_ptkl.Size = new System.Drawing.Size(32, 32);
            this.pic_ptkl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_ptkl.TabIndex = 26;
            this.pic_ptkl.TabStop = false;
            this.pic_ptkl.Tag = "0";
            this.pic_ptkl.ToolTipText = "编辑";
            this.pic_ptkl.Click += new System.EventHandler(this.Edit_Click);
            // 
            // group_xxpz
            // 
            this.group_xxpz.Controls.Add(this.lab_kp_path);
            this.group_xxpz.Controls.Add(this.pic_kp_path);
            this.group_xxpz.Controls.Add(this.lab_select_path);
            this.group_xxpz.Controls.Add(this.textbox_kp_path);
            this.group_xxpz.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.group_xxpz.Location = new System.Drawing.Point(31, 452);
            this.group_xxpz.Name = "group_xxpz";
            this.group_xxpz.Size = new System.Drawing.Size(486, 83);
            this.group_xxpz.TabIndex = 28;
            this.group_xxpz.TabStop = false;
            this.group_xxpz.Text = "销项信息配置";
            // 
            // lab_kp_path
            // 
            this.lab_kp_path.AutoSize = true;
            this.lab_kp_path.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_kp_path.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_kp_path.Location = new System.Drawing.Point(8, 38);
            this.lab_kp_path.Name = "lab_kp_path";
            this.lab_kp_path.Size = new System.Drawing.Size(99, 18);
            this.lab_kp_path.TabIndex = 3;
            this.lab_kp_path.Text = "软件安装路径：";
            // 
            // pic_kp_path
            // 
            this.pic_kp_path.AutoPopDelay = 5000;
            this.pic_kp_path.Image = global::ZalvoTec.Properties.Resources.编辑;
            this.pic_kp_path.InitialDelay = 500;
            this.pic_kp_path.Location = new System.Drawing.Point(438, 28);
            this.pic_kp_path.Name = "pic_kp_path";
            this.pic_kp_path.RectBoderWidth = 3F;
            this.pic_kp_path.RectColor = System.Drawing.Color.Red;
            this.pic_kp_path.ReshowDelay = 200;
            this.pic_kp_path.Size = new System.Drawing.Size(32, 32);
            this.pic_kp_path.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_kp_path.TabIndex = 26;
            this.pic_kp_path.TabStop = false;
            this.pic_kp_path.Tag = "0";
            this.pic_kp_path.ToolTipText = "编辑";
            this.pic_kp_path.Click += new System.EventHandler(this.Edit_Click);
            // 
            // lab_select_path
            // 
            this.lab_select_path.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(162)))), ((int)(((byte)(60)))));
            this.lab_select_path.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(162)))), ((int)(((byte)(60)))));
            fillet2.All = false;
            fillet2.LeftDown = false;
            fillet2.LeftTop = false;
            fillet2.RightDown = true;
            fillet2.RightTop = true;
            this.lab_select_path.Fillet = fillet2;
            this.lab_select_path.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_select_path.Location = new System.Drawing.Point(404, 28);
            this.lab_select_path.Name = "lab_select_path";
            this.lab_select_path.Radian = 5;
            this.lab_select_path.Size = new System.Drawing.Size(28, 32);
            this.lab_select_path.TabIndex = 17;
            this.lab_select_path.Text = "..";
            this.lab_select_path.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lab_select_path.Visible = false;
            this.lab_select_path.Click += new System.EventHandler(this.lab_select_path_Click);
            // 
            // textbox_kp_path
            // 
            this.textbox_kp_path.EditNChar = '\0';
            this.textbox_kp_path.EditState = false;
            this.textbox_kp_path.EmptyTextTip = "";
            this.textbox_kp_path.EmptyTextTipColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.textbox_kp_path.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_kp_path.Location = new System.Drawing.Point(113, 28);
            this.textbox_kp_path.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textbox_kp_path.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_kp_path.Name = "textbox_kp_path";
            this.textbox_kp_path.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_kp_path.PasswordChar = '\0';
            this.textbox_kp_path.Radius = 4;
            this.textbox_kp_path.ReadOnly = false;
            this.textbox_kp_path.ShowBoder = false;
            this.textbox_kp_path.Size = new System.Drawing.Size(285, 32);
            this.textbox_kp_path.TabIndex = 14;
            this.textbox_kp_path.TextAlign = TextBoxEx.TextAlignEx.Center;
            this.textbox_kp_path.TextValue = "";
            // 
            // group_jcxx
            // 
            this.group_jcxx.Controls.Add(this.textbox_spkl);
            this.group_jcxx.Controls.Add(this.pic_spkl);
            this.group_jcxx.Controls.Add(this.label7);
            this.group_jcxx.Controls.Add(this.label5);
            this.group_jcxx.Controls.Add(this.lab_nsrmc);
            this.group_jcxx.Controls.Add(this.lab_spkl);
            this.group_jcxx.Controls.Add(this.lab_nsrmc_val);
            this.group_jcxx.Controls.Add(this.lab_zskl);
            this.group_jcxx.Controls.Add(this.lab_nsrsbh_val);
            this.group_jcxx.Controls.Add(this.lab_splx_val);
            this.group_jcxx.Controls.Add(this.lab_sph_val);
            this.group_jcxx.Controls.Add(this.lab_sph);
            this.group_jcxx.Controls.Add(this.lab_nsrsbh);
            this.group_jcxx.Controls.Add(this.pic_zskl);
            this.group_jcxx.Controls.Add(this.lab_splx);
            this.group_jcxx.Controls.Add(this.textbox_szkl);
            this.group_jcxx.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.group_jcxx.Location = new System.Drawing.Point(31, 68);
            this.group_jcxx.Name = "group_jcxx";
            this.group_jcxx.Size = new System.Drawing.Size(486, 268);
            this.group_jcxx.TabIndex = 27;
            this.group_jcxx.TabStop = false;
            this.group_jcxx.Text = "基本信息";
            // 
            // textbox_spkl
            // 
            this.textbox_spkl.EditNChar = '\0';
            this.textbox_spkl.EditState = false;
            this.textbox_spkl.EmptyTextTip = "";
            this.textbox_spkl.EmptyTextTipColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.textbox_spkl.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_spkl.Location = new System.Drawing.Point(113, 214);
            this.textbox_spkl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textbox_spkl.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_spkl.Name = "textbox_spkl";
            this.textbox_spkl.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_spkl.PasswordChar = '\0';
            this.textbox_spkl.Radius = 4;
            this.textbox_spkl.ReadOnly = false;
            this.textbox_spkl.ShowBoder = false;
            this.textbox_spkl.Size = new System.Drawing.Size(313, 32);
            this.textbox_spkl.TabIndex = 20;
            this.textbox_spkl.TextAlign = TextBoxEx.TextAlignEx.Center;
            this.textbox_spkl.TextValue = "";
            // 
            // pic_spkl
            // 
            this.pic_spkl.AutoPopDelay = 5000;
            this.pic_spkl.Image = global::ZalvoTec.Properties.Resources.编辑;
            this.pic_spkl.InitialDelay = 500;
            this.pic_spkl.Location = new System.Drawing.Point(438, 214);
            this.pic_spkl.Name = "pic_spkl";
            this.pic_spkl.RectBoderWidth = 3F;
            this.pic_spkl.RectColor = System.Drawing.Color.Red;
            this.pic_spkl.ReshowDelay = 200;
            this.pic_spkl.Size = new System.Drawing.Size(32, 32);
            this.pic_spkl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_spkl.TabIndex = 26;
            this.pic_spkl.TabStop = false;
            this.pic_spkl.Tag = "0";
            this.pic_spkl.ToolTipText = "编辑";
            this.pic_spkl.Click += new System.EventHandler(this.Edit_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(10, 223);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(15, 18);
            this.label7.TabIndex = 27;
            this.label7.Text = "*";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(23, 184);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(15, 18);
            this.label5.TabIndex = 27;
            this.label5.Text = "*";
            // 
            // lab_nsrmc
            // 
            this.lab_nsrmc.AutoSize = true;
            this.lab_nsrmc.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrmc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_nsrmc.Location = new System.Drawing.Point(22, 28);
            this.lab_nsrmc.Name = "lab_nsrmc";
            this.lab_nsrmc.Size = new System.Drawing.Size(86, 18);
            this.lab_nsrmc.TabIndex = 24;
            this.lab_nsrmc.Text = "纳税人名称：";
            // 
            // lab_spkl
            // 
            this.lab_spkl.AutoSize = true;
            this.lab_spkl.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_spkl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_spkl.Location = new System.Drawing.Point(22, 223);
            this.lab_spkl.Name = "lab_spkl";
            this.lab_spkl.Size = new System.Drawing.Size(86, 18);
            this.lab_spkl.TabIndex = 18;
            this.lab_spkl.Text = "税控盘密码：";
            // 
            // lab_nsrmc_val
            // 
            this.lab_nsrmc_val.AutoSize = true;
            this.lab_nsrmc_val.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrmc_val.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_nsrmc_val.Location = new System.Drawing.Point(113, 28);
            this.lab_nsrmc_val.Name = "lab_nsrmc_val";
            this.lab_nsrmc_val.Size = new System.Drawing.Size(40, 18);
            this.lab_nsrmc_val.TabIndex = 25;
            this.lab_nsrmc_val.Text = "- - -";
            // 
            // lab_zskl
            // 
            this.lab_zskl.AutoSize = true;
            this.lab_zskl.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_zskl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_zskl.Location = new System.Drawing.Point(35, 184);
            this.lab_zskl.Name = "lab_zskl";
            this.lab_zskl.Size = new System.Drawing.Size(73, 18);
            this.lab_zskl.TabIndex = 19;
            this.lab_zskl.Text = "证书口令：";
            // 
            // lab_nsrsbh_val
            // 
            this.lab_nsrsbh_val.AutoSize = true;
            this.lab_nsrsbh_val.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrsbh_val.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_nsrsbh_val.Location = new System.Drawing.Point(113, 67);
            this.lab_nsrsbh_val.Name = "lab_nsrsbh_val";
            this.lab_nsrsbh_val.Size = new System.Drawing.Size(40, 18);
            this.lab_nsrsbh_val.TabIndex = 25;
            this.lab_nsrsbh_val.Text = "- - -";
            // 
            // lab_splx_val
            // 
            this.lab_splx_val.AutoSize = true;
            this.lab_splx_val.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_splx_val.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_splx_val.Location = new System.Drawing.Point(113, 106);
            this.lab_splx_val.Name = "lab_splx_val";
            this.lab_splx_val.Size = new System.Drawing.Size(40, 18);
            this.lab_splx_val.TabIndex = 25;
            this.lab_splx_val.Text = "- - -";
            // 
            // lab_sph_val
            // 
            this.lab_sph_val.AutoSize = true;
            this.lab_sph_val.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_sph_val.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_sph_val.Location = new System.Drawing.Point(113, 144);
            this.lab_sph_val.Name = "lab_sph_val";
            this.lab_sph_val.Size = new System.Drawing.Size(40, 18);
            this.lab_sph_val.TabIndex = 25;
            this.lab_sph_val.Text = "- - -";
            // 
            // lab_sph
            // 
            this.lab_sph.AutoSize = true;
            this.lab_sph.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_sph.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_sph.Location = new System.Drawing.Point(61, 145);
            this.lab_sph.Name = "lab_sph";
            this.lab_sph.Size = new System.Drawing.Size(47, 18);
            this.lab_sph.TabIndex = 22;
            this.lab_sph.Text = "盘号：";
            // 
            // lab_nsrsbh
            // 
            this.lab_nsrsbh.AutoSize = true;
            this.lab_nsrsbh.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrsbh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_nsrsbh.Location = new System.Drawing.Point(9, 67);
            this.lab_nsrsbh.Name = "lab_nsrsbh";
            this.lab_nsrsbh.Size = new System.Drawing.Size(99, 18);
            this.lab_nsrsbh.TabIndex = 24;
            this.lab_nsrsbh.Text = "纳税人识别号：";
            // 
            // pic_zskl
            // 
            this.pic_zskl.AutoPopDelay = 5000;
            this.pic_zskl.Image = global::ZalvoTec.Properties.Resources.编辑;
            this.pic_zskl.InitialDelay = 500;
            this.pic_zskl.Location = new System.Drawing.Point(438, 175);
            this.pic_zskl.Name = "pic_zskl";
            this.pic_zskl.RectBoderWidth = 3F;
            this.pic_zskl.RectColor = System.Drawing.Color.Red;
            this.pic_zskl.ReshowDelay = 200;
            this.pic_zskl.Size = new System.Drawing.Size(32, 32);
            this.pic_zskl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_zskl.TabIndex = 26;
            this.pic_zskl.TabStop = false;
            this.pic_zskl.Tag = "0";
            this.pic_zskl.ToolTipText = "编辑";
            this.pic_zskl.Click += new System.EventHandler(this.Edit_Click);
            // 
            // lab_splx
            // 
            this.lab_splx.AutoSize = true;
            this.lab_splx.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_splx.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lab_splx.Location = new System.Drawing.Point(9, 106);
            this.lab_splx.Name = "lab_splx";
            this.lab_splx.Size = new System.Drawing.Size(99, 18);
            this.lab_splx.TabIndex = 23;
            this.lab_splx.Text = "税控设备类型：";
            // 
            // textbox_szkl
            // 
            this.textbox_szkl.EditNChar = '\0';
            this.textbox_szkl.EditState = false;
            this.textbox_szkl.EmptyTextTip = "";
            this.textbox_szkl.EmptyTextTipColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.textbox_szkl.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.textbox_szkl.Location = new System.Drawing.Point(113, 176);
            this.textbox_szkl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textbox_szkl.MinimumSize = new System.Drawing.Size(0, 19);
            this.textbox_szkl.Name = "textbox_szkl";
            this.textbox_szkl.Padding = new System.Windows.Forms.Padding(1);
            this.textbox_szkl.PasswordChar = '\0';
            this.textbox_szkl.Radius = 4;
            this.textbox_szkl.ReadOnly = false;
            this.textbox_szkl.ShowBoder = false;
            this.textbox_szkl.Size = new System.Drawing.Size(313, 29);
            this.textbox_szkl.TabIndex = 21;
            this.textbox_szkl.TextAlign = TextBoxEx.TextAlignEx.Center;
            this.textbox_szkl.TextValue = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.picLogo);
            this.panel1.Controls.Add(this.lblClose);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(547, 41);
            this.panel1.TabIndex = 0;
            // 
            // picLogo
            // 
            this.picLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(20, 9);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(23, 24);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 3;
            this.picLogo.TabStop = false;
            this.picLogo.Visible = false;
            // 
            // lblClose
            // 
            this.lblClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblClose.AutoSize = true;
            this.lblClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.lblClose.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblClose.ForeColor = System.Drawing.Color.White;
            this.lblClose.Location = new System.Drawing.Point(513, 12);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(25, 16);
            this.lblClose.TabIndex = 2;
            this.lblClose.Text = "×";
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(133)))), ((int)(((byte)(227)))));
            this.lblTitle.BorderColor = System.Drawing.Color.Silver;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            fillet5.All = false;
            fillet5.LeftDown = false;
            fillet5.LeftTop = true;
            fillet5.RightDown = false;
            fillet5.RightTop = true;
            this.lblTitle.Fillet = fillet5;
            this.lblTitle.Font = new System.Drawing.Font(FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Radian = 8;
            this.lblTitle.Size = new System.Drawing.Size(547, 41);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "设置";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmAllSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(547, 611);
            this.Controls.Add(this.palForm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAllSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ZalvoTec.Model.GlobalInfo.GetInstance().mGysInfo.mProName + "信息配置";
            this.palForm.ResumeLayout(false);
            this.group_jxpz.ResumeLayout(false);
            this.group_jxpz.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_ptkl)).EndInit();
            this.group_xxpz.ResumeLayout(false);
            this.group_xxpz.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_kp_path)).EndInit();
            this.group_jcxx.ResumeLayout(false);
            this.group_jcxx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_spkl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_zskl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);

        }
        private Label label7;
        private Label label5;
        public UTextBox textbox_ptkl;
        public UTextBox textbox_kp_path;
        private Label lab_ptkl;
        private Label lab_kp_path;
        public Panel panel1;
        public PictureBox picLogo;
        public Label lblClose;
        public LabelBorder lblTitle;
        private LabelBorder lab_select_path;
        public PanelBorder palForm;
        public UTextBox textbox_szkl;
        private UTextBox textbox_spkl;
        private Label lab_zskl;
        private Label lab_spkl;
        private Label lab_sph;
        private Label lab_splx;
        private Label lab_nsrsbh;
        private Label lab_nsrmc;
        private Label lab_nsrmc_val;
        private Label lab_sph_val;
        private Label lab_splx_val;
        private Label lab_nsrsbh_val;
        private GroupBox group_jxpz;
        private GroupBox group_xxpz;
        private GroupBox group_jcxx;
        private UPictureBox pic_zskl;
        private UPictureBox pic_spkl;
        private UPictureBox pic_kp_path;
        private UPictureBox pic_ptkl;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_save;
        #endregion
    }
}
