namespace ZalvoTec.FormUI
{
    partial class frmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ZalvoTec.ControlEx.Fillet fillet1 = new ZalvoTec.ControlEx.Fillet();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            ZalvoTec.ControlEx.Fillet fillet2 = new ZalvoTec.ControlEx.Fillet();
            this.lab_version = new System.Windows.Forms.Label();
            this.pic_xxcj = new TextBoxEx.UPictureBox();
            this.pic_spzt = new TextBoxEx.UPictureBox();
            this.btn_open_kpfw = new System.Windows.Forms.Button();
            this.btn_stop_kpfw = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lab_sph = new System.Windows.Forms.Label();
            this.lab_sksblx_val = new System.Windows.Forms.Label();
            this.lab_sksblx = new System.Windows.Forms.Label();
            this.lab_nsrsbh_val = new System.Windows.Forms.Label();
            this.lab_nsrsbh = new System.Windows.Forms.Label();
            this.lab_nsrmc_val = new System.Windows.Forms.Label();
            this.lab_nsrmc = new System.Windows.Forms.Label();
            this.lab_sph_val = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolUpadLog = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolInputMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolHandCollect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolSet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolClose = new System.Windows.Forms.ToolStripMenuItem();
            this.pic_kpfw = new TextBoxEx.UPictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btn_gl = new System.Windows.Forms.Label();
            this.lab_line = new System.Windows.Forms.Label();
            this.lab_xxcj = new System.Windows.Forms.Label();
            this.lab_kpfw = new System.Windows.Forms.Label();
            this.lab_spzt = new System.Windows.Forms.Label();
            this.lab_title = new System.Windows.Forms.Label();
            this.lab_jxcj = new System.Windows.Forms.Label();
            this.pic_jxcj = new TextBoxEx.UPictureBox();
            this.palForm.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_xxcj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_spzt)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_kpfw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_jxcj)).BeginInit();
            this.SuspendLayout();
            // 
            // palForm
            // 
            this.palForm.Controls.Add(this.pic_jxcj);
            this.palForm.Controls.Add(this.lab_jxcj);
            this.palForm.Controls.Add(this.lab_spzt);
            this.palForm.Controls.Add(this.lab_kpfw);
            this.palForm.Controls.Add(this.lab_xxcj);
            this.palForm.Controls.Add(this.pic_kpfw);
            this.palForm.Controls.Add(this.pic_xxcj);
            this.palForm.Controls.Add(this.pic_spzt);
            this.palForm.Controls.Add(this.btn_open_kpfw);
            this.palForm.Controls.Add(this.btn_stop_kpfw);
            this.palForm.Controls.Add(this.tableLayoutPanel1);
            fillet1.All = true;
            fillet1.LeftDown = true;
            fillet1.LeftTop = true;
            fillet1.RightDown = true;
            fillet1.RightTop = true;
            this.palForm.Fillet = fillet1;
            this.palForm.Margin = new System.Windows.Forms.Padding(0);
            this.palForm.Size = new System.Drawing.Size(489, 421);
            this.palForm.TabIndex = 4;
            this.palForm.Controls.SetChildIndex(this.panel1, 0);
            this.palForm.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.palForm.Controls.SetChildIndex(this.btn_stop_kpfw, 0);
            this.palForm.Controls.SetChildIndex(this.btn_open_kpfw, 0);
            this.palForm.Controls.SetChildIndex(this.pic_spzt, 0);
            this.palForm.Controls.SetChildIndex(this.pic_xxcj, 0);
            this.palForm.Controls.SetChildIndex(this.pic_kpfw, 0);
            this.palForm.Controls.SetChildIndex(this.lab_xxcj, 0);
            this.palForm.Controls.SetChildIndex(this.lab_kpfw, 0);
            this.palForm.Controls.SetChildIndex(this.lab_spzt, 0);
            this.palForm.Controls.SetChildIndex(this.lab_jxcj, 0);
            this.palForm.Controls.SetChildIndex(this.pic_jxcj, 0);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lab_title);
            this.panel1.Controls.Add(this.lab_line);
            this.panel1.Controls.Add(this.btn_gl);
            this.panel1.Controls.Add(this.lab_version);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.panel1.Size = new System.Drawing.Size(489, 41);
            this.panel1.Controls.SetChildIndex(this.lblTitle, 0);
            this.panel1.Controls.SetChildIndex(this.picLogo, 0);
            this.panel1.Controls.SetChildIndex(this.lblClose, 0);
            this.panel1.Controls.SetChildIndex(this.lab_version, 0);
            this.panel1.Controls.SetChildIndex(this.btn_gl, 0);
            this.panel1.Controls.SetChildIndex(this.lab_line, 0);
            this.panel1.Controls.SetChildIndex(this.lab_title, 0);
            // 
            // picLogo
            // 
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(20, 6);
            this.picLogo.Margin = new System.Windows.Forms.Padding(4);
            this.picLogo.Size = new System.Drawing.Size(31, 30);
            // 
            // lblTitle
            // 
            this.lblTitle.BorderColor = System.Drawing.Color.FromArgb(0, 90, 161);
            fillet2.All = false;
            fillet2.LeftDown = false;
            fillet2.LeftTop = true;
            fillet2.RightDown = false;
            fillet2.RightTop = true;
            this.lblTitle.Fillet = fillet2;
            this.lblTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitle.Size = new System.Drawing.Size(489, 41);
            this.lblTitle.Text = "";
            // 
            // lblClose
            // 
            this.lblClose.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblClose.Location = new System.Drawing.Point(457, 0);
            this.lblClose.Margin = new System.Windows.Forms.Padding(0);
            this.lblClose.Padding = new System.Windows.Forms.Padding(0, 9, 6, 0);
            this.lblClose.Size = new System.Drawing.Size(32, 31);
            this.lblClose.Text = "—";
            // 
            // lab_version
            // 
            this.lab_version.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lab_version.BackColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.lab_version.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_version.ForeColor = System.Drawing.Color.White;
            this.lab_version.Location = new System.Drawing.Point(136, 1);
            this.lab_version.Name = "lab_version";
            this.lab_version.Size = new System.Drawing.Size(89, 40);
            this.lab_version.TabIndex = 10;
            this.lab_version.Text = "V1.0.0.0";
            this.lab_version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pic_xxcj
            // 
            this.pic_xxcj.AutoPopDelay = 5000;
            this.pic_xxcj.Image = ZalvoTec.Properties.Resources.fpcj_fail;
            this.pic_xxcj.InitialDelay = 500;
            this.pic_xxcj.Location = new System.Drawing.Point(16, 382);
            this.pic_xxcj.Name = "pic_xxcj";
            this.pic_xxcj.RectBoderWidth = 3F;
            this.pic_xxcj.RectColor = System.Drawing.Color.Red;
            this.pic_xxcj.ReshowDelay = 200;
            this.pic_xxcj.Size = new System.Drawing.Size(27, 27);
            this.pic_xxcj.TabIndex = 8;
            this.pic_xxcj.TabStop = false;
            this.pic_xxcj.Tag = "0";
            this.pic_xxcj.ToolTipText = "采集状态";
            // 
            // pic_spzt
            // 
            this.pic_spzt.AutoPopDelay = 5000;
            this.pic_spzt.Image = ZalvoTec.Properties.Resources.disconnect;
            this.pic_spzt.InitialDelay = 500;
            this.pic_spzt.Location = new System.Drawing.Point(351, 382);
            this.pic_spzt.Name = "pic_spzt";
            this.pic_spzt.RectBoderWidth = 3F;
            this.pic_spzt.RectColor = System.Drawing.Color.Red;
            this.pic_spzt.ReshowDelay = 200;
            this.pic_spzt.Size = new System.Drawing.Size(27, 27);
            this.pic_spzt.TabIndex = 9;
            this.pic_spzt.TabStop = false;
            this.pic_spzt.ToolTipText = "税控设备连接状态";
            // 
            // btn_open_kpfw
            // 
            this.btn_open_kpfw.BackColor = System.Drawing.Color.Transparent;
            this.btn_open_kpfw.BackgroundImage = ZalvoTec.Properties.Resources.btn_open_enabled;
            this.btn_open_kpfw.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_open_kpfw.FlatAppearance.BorderSize = 0;
            this.btn_open_kpfw.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_open_kpfw.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_open_kpfw.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_open_kpfw.ForeColor = System.Drawing.Color.White;
            this.btn_open_kpfw.Location = new System.Drawing.Point(232, 312);
            this.btn_open_kpfw.Name = "btn_open_kpfw";
            this.btn_open_kpfw.Size = new System.Drawing.Size(100, 36);
            this.btn_open_kpfw.TabIndex = 6;
            this.btn_open_kpfw.UseVisualStyleBackColor = false;
            this.btn_open_kpfw.Visible = false;
            this.btn_open_kpfw.Click += new System.EventHandler(this.btn_open_kpfw_Click);
            // 
            // btn_stop_kpfw
            // 
            this.btn_stop_kpfw.BackColor = System.Drawing.Color.Transparent;
            this.btn_stop_kpfw.BackgroundImage = ZalvoTec.Properties.Resources.btn_stop_disabled;
            this.btn_stop_kpfw.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btn_stop_kpfw.FlatAppearance.BorderSize = 0;
            this.btn_stop_kpfw.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_stop_kpfw.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_stop_kpfw.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_stop_kpfw.ForeColor = System.Drawing.Color.FromArgb(51, 200, 223);
            this.btn_stop_kpfw.Location = new System.Drawing.Point(126, 312);
            this.btn_stop_kpfw.Name = "btn_stop_kpfw";
            this.btn_stop_kpfw.Size = new System.Drawing.Size(100, 36);
            this.btn_stop_kpfw.TabIndex = 7;
            this.btn_stop_kpfw.UseVisualStyleBackColor = false;
            this.btn_stop_kpfw.Visible = false;
            this.btn_stop_kpfw.Click += new System.EventHandler(this.btn_stop_kpfw_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lab_sph, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lab_sksblx_val, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lab_sksblx, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lab_nsrsbh_val, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lab_nsrsbh, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lab_nsrmc_val, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lab_nsrmc, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lab_sph_val, 1, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(13, 56);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(464, 226);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // lab_sph
            // 
            this.lab_sph.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lab_sph.AutoSize = true;
            this.lab_sph.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_sph.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_sph.Location = new System.Drawing.Point(82, 186);
            this.lab_sph.Name = "lab_sph";
            this.lab_sph.Size = new System.Drawing.Size(55, 21);
            this.lab_sph.TabIndex = 0;
            this.lab_sph.Text = "盘号：";
            // 
            // lab_sksblx_val
            // 
            this.lab_sksblx_val.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lab_sksblx_val.AutoSize = true;
            this.lab_sksblx_val.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_sksblx_val.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_sksblx_val.Location = new System.Drawing.Point(143, 129);
            this.lab_sksblx_val.Name = "lab_sksblx_val";
            this.lab_sksblx_val.Size = new System.Drawing.Size(0, 21);
            this.lab_sksblx_val.TabIndex = 0;
            // 
            // lab_sksblx
            // 
            this.lab_sksblx.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lab_sksblx.AutoSize = true;
            this.lab_sksblx.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_sksblx.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_sksblx.Location = new System.Drawing.Point(22, 129);
            this.lab_sksblx.Name = "lab_sksblx";
            this.lab_sksblx.Size = new System.Drawing.Size(115, 21);
            this.lab_sksblx.TabIndex = 0;
            this.lab_sksblx.Text = "税控设备类型：";
            // 
            // lab_nsrsbh_val
            // 
            this.lab_nsrsbh_val.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lab_nsrsbh_val.AutoSize = true;
            this.lab_nsrsbh_val.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrsbh_val.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_nsrsbh_val.Location = new System.Drawing.Point(143, 73);
            this.lab_nsrsbh_val.Name = "lab_nsrsbh_val";
            this.lab_nsrsbh_val.Size = new System.Drawing.Size(0, 21);
            this.lab_nsrsbh_val.TabIndex = 0;
            // 
            // lab_nsrsbh
            // 
            this.lab_nsrsbh.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lab_nsrsbh.AutoSize = true;
            this.lab_nsrsbh.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrsbh.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_nsrsbh.Location = new System.Drawing.Point(22, 73);
            this.lab_nsrsbh.Name = "lab_nsrsbh";
            this.lab_nsrsbh.Size = new System.Drawing.Size(115, 21);
            this.lab_nsrsbh.TabIndex = 0;
            this.lab_nsrsbh.Text = "纳税人识别号：";
            // 
            // lab_nsrmc_val
            // 
            this.lab_nsrmc_val.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lab_nsrmc_val.AutoSize = true;
            this.lab_nsrmc_val.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrmc_val.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_nsrmc_val.Location = new System.Drawing.Point(143, 17);
            this.lab_nsrmc_val.Name = "lab_nsrmc_val";
            this.lab_nsrmc_val.Size = new System.Drawing.Size(0, 21);
            this.lab_nsrmc_val.TabIndex = 0;
            // 
            // lab_nsrmc
            // 
            this.lab_nsrmc.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lab_nsrmc.AutoSize = true;
            this.lab_nsrmc.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_nsrmc.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_nsrmc.Location = new System.Drawing.Point(37, 17);
            this.lab_nsrmc.Name = "lab_nsrmc";
            this.lab_nsrmc.Size = new System.Drawing.Size(100, 21);
            this.lab_nsrmc.TabIndex = 0;
            this.lab_nsrmc.Text = "纳税人名称：";
            // 
            // lab_sph_val
            // 
            this.lab_sph_val.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lab_sph_val.AutoSize = true;
            this.lab_sph_val.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_sph_val.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_sph_val.Location = new System.Drawing.Point(143, 186);
            this.lab_sph_val.Name = "lab_sph_val";
            this.lab_sph_val.Size = new System.Drawing.Size(0, 21);
            this.lab_sph_val.TabIndex = 0;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "方格开票";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notify_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolUpadLog,
            this.ToolInputMenuItem,
            this.ToolHandCollect,
            this.ToolSet,
            this.ToolClose});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 92);
            // 
            // ToolUpadLog
            // 
            this.ToolUpadLog.Name = "ToolUpadLog";
            this.ToolUpadLog.Size = new System.Drawing.Size(124, 22);
            this.ToolUpadLog.Text = "上传日志";
            this.ToolUpadLog.Click += new System.EventHandler(this.ToolUpadLog_Click);
            // 
            // ToolInputMenuItem
            // 
            this.ToolInputMenuItem.Name = "ToolInputMenuItem";
            this.ToolInputMenuItem.Size = new System.Drawing.Size(175, 24);
            this.ToolInputMenuItem.Text = "进项手动采集";
            this.ToolInputMenuItem.Click += new System.EventHandler(this.ToolHandInputCollect_Click);
            // 
            // ToolHandCollect
            // 
            this.ToolHandCollect.Name = "ToolHandCollect";
            this.ToolHandCollect.Size = new System.Drawing.Size(124, 22);
            this.ToolHandCollect.Text = "手动采集";
            this.ToolHandCollect.Click += new System.EventHandler(this.ToolHandCollect_Click);
            // 
            // ToolSet
            // 
            this.ToolSet.Name = "ToolSet";
            this.ToolSet.Size = new System.Drawing.Size(124, 22);
            this.ToolSet.Text = "设置";
            this.ToolSet.Click += new System.EventHandler(this.ToolSet_Click);
            // 
            // ToolClose
            // 
            this.ToolClose.Name = "ToolClose";
            this.ToolClose.Size = new System.Drawing.Size(124, 22);
            this.ToolClose.Text = "退出";
            this.ToolClose.Click += new System.EventHandler(this.ToolClose_Click);
            // 
            // pic_kpfw
            // 
            this.pic_kpfw.AutoPopDelay = 5000;
            this.pic_kpfw.Image = ZalvoTec.Properties.Resources.fpkj_fail;
            this.pic_kpfw.InitialDelay = 500;
            this.pic_kpfw.Location = new System.Drawing.Point(198, 382);
            this.pic_kpfw.Name = "pic_kpfw";
            this.pic_kpfw.RectBoderWidth = 3F;
            this.pic_kpfw.RectColor = System.Drawing.Color.Red;
            this.pic_kpfw.ReshowDelay = 200;
            this.pic_kpfw.Size = new System.Drawing.Size(27, 27);
            this.pic_kpfw.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pic_kpfw.TabIndex = 8;
            this.pic_kpfw.TabStop = false;
            this.pic_kpfw.Tag = "0";
            this.pic_kpfw.ToolTipText = "开票服务已停止";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btn_gl
            // 
            this.btn_gl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_gl.BackColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.btn_gl.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btn_gl.ForeColor = System.Drawing.Color.White;
            this.btn_gl.Image = ZalvoTec.Properties.Resources.manage;
            this.btn_gl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_gl.Location = new System.Drawing.Point(392, 0);
            this.btn_gl.Name = "btn_gl";
            this.btn_gl.Size = new System.Drawing.Size(47, 41);
            this.btn_gl.TabIndex = 12;
            this.btn_gl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_gl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbManage_MouseClick);
            // 
            // lab_line
            // 
            this.lab_line.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lab_line.BackColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.lab_line.Font = new System.Drawing.Font("微软雅黑 Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_line.ForeColor = System.Drawing.Color.White;
            this.lab_line.Location = new System.Drawing.Point(445, -1);
            this.lab_line.Name = "lab_line";
            this.lab_line.Size = new System.Drawing.Size(11, 38);
            this.lab_line.TabIndex = 11;
            this.lab_line.Text = "|";
            this.lab_line.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lab_xxcj
            // 
            this.lab_xxcj.AutoSize = true;
            this.lab_xxcj.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_xxcj.Location = new System.Drawing.Point(48, 386);
            this.lab_xxcj.Name = "lab_xxcj";
            this.lab_xxcj.Size = new System.Drawing.Size(77, 12);
            this.lab_xxcj.TabIndex = 10;
            this.lab_xxcj.Text = "发票采集成功";
            // 
            // lab_kpfw
            // 
            this.lab_kpfw.AutoSize = true;
            this.lab_kpfw.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_kpfw.Location = new System.Drawing.Point(231, 386);
            this.lab_kpfw.Name = "lab_kpfw";
            this.lab_kpfw.Size = new System.Drawing.Size(73, 18);
            this.lab_kpfw.TabIndex = 11;
            this.lab_kpfw.Text = "服务已停止";
            // 
            // lab_spzt
            // 
            this.lab_spzt.AutoSize = true;
            this.lab_spzt.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_spzt.Location = new System.Drawing.Point(383, 386);
            this.lab_spzt.Name = "lab_spzt";
            this.lab_spzt.Size = new System.Drawing.Size(73, 18);
            this.lab_spzt.TabIndex = 12;
            this.lab_spzt.Text = "税盘未连接";
            // 
            // lab_title
            // 
            this.lab_title.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lab_title.BackColor = System.Drawing.Color.FromArgb(0, 90, 161);
            this.lab_title.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_title.ForeColor = System.Drawing.Color.White;
            this.lab_title.Location = new System.Drawing.Point(56, 1);
            this.lab_title.Name = "lab_title";
            this.lab_title.Size = new System.Drawing.Size(82, 40);
            this.lab_title.TabIndex = 1;
            this.lab_title.Text = "方格开票";
            this.lab_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lab_jxcj
            // 
            this.lab_jxcj.AutoSize = true;
            this.lab_jxcj.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_jxcj.Location = new System.Drawing.Point(173, 386);
            this.lab_jxcj.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lab_jxcj.Name = "lab_jxcj";
            this.lab_jxcj.Size = new System.Drawing.Size(77, 12);
            this.lab_jxcj.TabIndex = 13;
            this.lab_jxcj.Text = "进项采集成功";
            // 
            // pic_jxcj
            // 
            this.pic_jxcj.AutoPopDelay = 5000;
            this.pic_jxcj.Image = ZalvoTec.Properties.Resources.fpcj_fail;
            this.pic_jxcj.InitialDelay = 500;
            this.pic_jxcj.Location = new System.Drawing.Point(142, 382);
            this.pic_jxcj.Name = "pic_jxcj";
            this.pic_jxcj.RectBoderWidth = 3F;
            this.pic_jxcj.RectColor = System.Drawing.Color.Red;
            this.pic_jxcj.ReshowDelay = 200;
            this.pic_jxcj.Size = new System.Drawing.Size(27, 27);
            this.pic_jxcj.TabIndex = 14;
            this.pic_jxcj.TabStop = false;
            this.pic_jxcj.Tag = "0";
            this.pic_jxcj.ToolTipText = "采集状态";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(489, 421);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMainNew_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMainNew_FormClosed);
            this.Load += new System.EventHandler(this.frmMainNew_Load);
            this.Controls.SetChildIndex(this.palForm, 0);
            this.palForm.ResumeLayout(false);
            this.palForm.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_xxcj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_spzt)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_kpfw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_jxcj)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lab_sph;
        private System.Windows.Forms.Label lab_sksblx_val;
        private System.Windows.Forms.Label lab_sksblx;
        private System.Windows.Forms.Label lab_nsrsbh_val;
        private System.Windows.Forms.Label lab_nsrsbh;
        private System.Windows.Forms.Label lab_nsrmc_val;
        private System.Windows.Forms.Label lab_nsrmc;
        private System.Windows.Forms.Label lab_sph_val;
        public TextBoxEx.UPictureBox pic_xxcj;
        private TextBoxEx.UPictureBox pic_spzt;
        private System.Windows.Forms.Button btn_open_kpfw;
        private System.Windows.Forms.Button btn_stop_kpfw;
        public System.Windows.Forms.Label lab_version;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolUpadLog;
        private System.Windows.Forms.ToolStripMenuItem ToolHandCollect;
        private System.Windows.Forms.ToolStripMenuItem ToolSet;
        private System.Windows.Forms.ToolStripMenuItem ToolClose;
        public TextBoxEx.UPictureBox pic_kpfw;
        private System.Windows.Forms.Timer timer1;
        public System.Windows.Forms.Label btn_gl;
        public System.Windows.Forms.Label lab_line;
        private System.Windows.Forms.Label lab_kpfw;
        private System.Windows.Forms.Label lab_xxcj;
        private System.Windows.Forms.Label lab_spzt;
        public System.Windows.Forms.Label lab_title;
        private System.Windows.Forms.ToolStripMenuItem ToolInputMenuItem;
        private System.Windows.Forms.Label lab_jxcj;
        public TextBoxEx.UPictureBox pic_jxcj;
    }
}
