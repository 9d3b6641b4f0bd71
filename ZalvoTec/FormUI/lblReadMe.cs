/*
 * Sizes one titled text block to fit its text. Each setter measures the wrapped title and content
 * at the control's current Width, with unbounded height, and sets Height to their sum. The control
 * should therefore have its final width before any text is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 升级说明的一块：一行版本标题加多行内容。frmUpd 把它 Dock 到顶部逐块叠放；
    /// 每次设置文字后按文字量算出高度（调用方每行另加的 12 像素在下次设置时被重新算掉）。
    /// </summary>
    public class lblReadMe : UserControl
    {
        private Label lab_title;
        private Label lab_content;

        public lblReadMe()
        {
            this.InitializeComponent();
        }

        public void SetTitle(string title)
        {
            this.lab_title.Text = title;
            this.lab_title.Height = this.Measure(this.lab_title);
            this.Height = this.lab_title.Height + this.Measure(this.lab_content);
        }

        public void SetContent(string content)
        {
            this.lab_content.Text = content;
            // Reuses the title height stored by SetTitle; before any SetTitle call that height is
            // still the designer's 0.
            this.Height = this.lab_title.Height + this.Measure(this.lab_content);
        }

        private int Measure(Label lab)
        {
            return TextRenderer.MeasureText(lab.Text, lab.Font, new Size(this.Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
        }

        /// <summary>
        /// lab_content is added before lab_title so the Top-docked title is laid out first and the
        /// Fill content takes whatever space remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.lab_title = new System.Windows.Forms.Label();
            this.lab_content = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lab_title
            // 
            this.lab_title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lab_title.Font = new System.Drawing.Font(ZalvoTec.Helper.FontStyle.FONT_STYLE(), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lab_title.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lab_title.Name = "lab_title";
            this.lab_title.Size = new System.Drawing.Size(400, 0);
            // 
            // lab_content
            // 
            this.lab_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lab_content.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.lab_content.Name = "lab_content";
            // 
            // lblReadMe
            // 
            this.Controls.Add(this.lab_content);
            this.Controls.Add(this.lab_title);
            this.Name = "lblReadMe";
            this.Size = new System.Drawing.Size(400, 0);
            this.ResumeLayout(false);
        }
    }
}
