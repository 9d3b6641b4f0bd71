/*
 * Paints a Panel with an optional rounded border and then a plain border, both in BorderColor,
 * through the Win32 helper after the normal panel painting. Unlike LabelBorder, SetControlBorder
 * runs on every paint whatever Radian is. As with LabelBorder, the setters do not repaint, so
 * changes appear on the next paint.
 */
using ZalvoTec.Helper;
using System.Windows.Forms;

namespace ZalvoTec.ControlEx
{
    /// <summary>
    /// 带选框的Panel
    /// </summary>
    public class PanelBorder : Panel
    {
        private System.Drawing.Color borderColor = System.Drawing.Color.Silver;
        /// <summary>
        /// 圆角
        /// </summary>
        private Fillet fillet = null;
        /// <summary>
        /// 弧度
        /// </summary>
        private int radian = 0;
        public Fillet Fillet
        {
            get
            {
                return fillet;
            }
            set
            {
                fillet = value;
            }
        }
        /// <summary>
        /// 弧度
        /// </summary>
        public int Radian
        {
            get
            {
                return radian;
            }
            set { radian = value; }
        }

        /// <summary>
        /// 边框颜色 (透明色会被糊掉)
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public PanelBorder()
        {
            fillet = new Fillet();
        }
        /// <summary>
        /// 重写绘制窗体方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A Radian of zero or less skips only the rounded-corner call. Fillet must be non-null
            // whenever Radian is positive. Corners are passed left-top, right-top, left-down,
            // right-down.
            if (radian > 0)
            {
                Win32.SetControlRadiusBorder(this, borderColor, radian, fillet.LeftTop, fillet.RightTop, fillet.LeftDown, fillet.RightDown);
            }
            // Runs after the rounded-corner call, so whatever SetControlBorder draws comes last on
            // each paint.
            Win32.SetControlBorder(this, borderColor);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PanelBorder
            // 
            this.Margin = new System.Windows.Forms.Padding(0);
            this.ResumeLayout(false);
        }
    }
}
