/*
 * A custom-painted ring progress control. updateProgress stores a clamped percentage and
 * invalidates the control, and OnPaint redraws the whole ring and the centred text from that one
 * value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalvoTec.ControlEx
{
    /// <summary>
    /// 环形进度条：灰色底环上按百分比画 CircleColor 色的圆弧，中间显示“xx%”。
    /// </summary>
    public class ProgressBar : Control
    {
        private Color mCircleColor = Color.FromArgb(34, 159, 255);
        private int mProgress;

        /// <summary>
        /// 进度环颜色
        /// </summary>
        public Color CircleColor
        {
            get { return mCircleColor; }
            set { mCircleColor = value; Invalidate(); }
        }

        public ProgressBar()
        {
            // Full user painting with double buffering draws each frame off screen, and
            // ResizeRedraw repaints on every size change so the ring follows the control's size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// 更新进度（0-100，超出范围按边界值显示）
        /// </summary>
        public void updateProgress(int percent)
        {
            // The value is clamped to 0..100: 150 shows 100% and -5 shows 0%.
            mProgress = Math.Max(0, Math.Min(100, percent));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The ring is a twelfth of the shorter side thick, and at least 2. The pen straddles
            // the circle, so size leaves room for it: a 120×100 control gives ring 8, size 90 and
            // a circle at 15,5.
            int ring = Math.Max(2, Math.Min(Width, Height) / 12);
            int size = Math.Min(Width, Height) - ring - 2;
            if (size <= 0) return;
            Rectangle rect = new Rectangle((Width - size) / 2, (Height - size) / 2, size, size);
            using (Pen back = new Pen(Color.FromArgb(230, 230, 230), ring))
            using (Pen fore = new Pen(mCircleColor, ring))
            {
                g.DrawEllipse(back, rect);
                if (mProgress > 0)
                {
                    // The arc starts at -90 degrees, the top, and sweeps clockwise 3.6 degrees per
                    // percent, so 25% draws 90 degrees.
                    g.DrawArc(fore, rect, -90, mProgress * 3.6F);
                }
            }
            TextRenderer.DrawText(g, mProgress + "%", Font, ClientRectangle, mCircleColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
