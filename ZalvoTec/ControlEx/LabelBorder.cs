/*
 * Draws a Label with optional rounded corners. After the normal label painting, it passes
 * BorderColor, Radian and the four Fillet flags to Win32.SetControlRadiusBorder. None of the
 * setters repaints, so new values appear on the next paint.
 */
using ZalvoTec.Helper;
using System.Windows.Forms;

namespace ZalvoTec.ControlEx
{
    /// <summary>
    /// 带选框的Label
    /// </summary>
    public class LabelBorder : Label
    {
        private System.Drawing.Color borderColor = System.Drawing.Color.Silver;
        /// <summary>
        /// 圆角
        /// </summary>
        Fillet fillet = null;
        /// <summary>
        /// 弧度
        /// </summary>
        int radian = 0;
    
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
        public LabelBorder()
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
            // A Radian of zero or less skips the call, and the label paints as a plain Label.
            // Fillet must be non-null whenever Radian is positive, because its corners are read
            // here.
            if (radian > 0)
            {
                // The corner flags go in the order left-top, right-top, left-down, right-down,
                // which differs from their declaration order in Fillet.
                Win32.SetControlRadiusBorder(this, BorderColor, radian, fillet.LeftTop, fillet.RightTop, fillet.LeftDown, fillet.RightDown);
            }
        }
        
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LabelBorder
            // 
            this.Margin = new System.Windows.Forms.Padding(0);
            this.ResumeLayout(false);
        }
    }
}
