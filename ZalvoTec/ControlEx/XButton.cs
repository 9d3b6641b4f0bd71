/*
 * A button that paints itself entirely. Mouse and focus events only set two flags or invalidate.
 * OnPaint picks the colours from those flags and Focused each time, fills a rounded rectangle and
 * draws the text centred.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalvoTec.ControlEx
{
    /// <summary>
    /// 圆角按钮：按下 > 鼠标悬停 > 获得焦点(Enter) > 常态 的顺序选背景色和文字色，
    /// 常态用 BackColor/ForeColor（透明背景时只画文字）。
    /// </summary>
    public class XButton : Button
    {
        private bool mHover;
        private bool mPress;

        public Color EnterBackColor { get; set; } = Color.Blue;
        public Color EnterForeColor { get; set; } = Color.White;
        public Color HoverBackColor { get; set; } = Color.FromArgb(0, 133, 227);
        public Color HoverForeColor { get; set; } = Color.White;
        public Color PressBackColor { get; set; } = Color.DarkBlue;
        public Color PressForeColor { get; set; } = Color.White;
        /// <summary>
        /// 圆角半径
        /// </summary>
        public int Radius { get; set; } = 5;

        public XButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        protected override void OnMouseEnter(EventArgs e) { mHover = true; Invalidate(); base.OnMouseEnter(e); }
        /// <summary>
        /// Leaving also clears the pressed flag, so moving the mouse off a held button drops the
        /// pressed look.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) { mHover = false; mPress = false; Invalidate(); base.OnMouseLeave(e); }
        /// <summary>
        /// Only the left button sets the pressed look, and any other button clears it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) { mPress = e.Button == MouseButtons.Left; Invalidate(); base.OnMouseDown(e); }
        protected override void OnMouseUp(MouseEventArgs e) { mPress = false; Invalidate(); base.OnMouseUp(e); }
        protected override void OnEnter(EventArgs e) { Invalidate(); base.OnEnter(e); }
        protected override void OnLeave(EventArgs e) { Invalidate(); base.OnLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = mPress ? PressBackColor : mHover ? HoverBackColor : Focused ? EnterBackColor : BackColor;
            Color fore = mPress ? PressForeColor : mHover ? HoverForeColor : Focused ? EnterForeColor : ForeColor;
            Graphics g = e.Graphics;
            // Corners outside the rounded shape show the parent's back colour, or the system
            // control colour when there is no parent.
            g.Clear(Parent != null ? Parent.BackColor : SystemColors.Control);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // A fully transparent back colour skips the fill, leaving only the text.
            if (back.A > 0)
            {
                // The arc box is twice Radius, capped at one less than the shorter side, and at
                // least 1: Radius 5 gives 10, but on a button 8 pixels high it becomes 7.
                int d = Math.Max(1, Math.Min(Radius * 2, Math.Min(Width, Height) - 1));
                using (GraphicsPath path = new GraphicsPath())
                using (SolidBrush brush = new SolidBrush(back))
                {
                    path.AddArc(0, 0, d, d, 180, 90);
                    // The right and bottom arcs sit at Width - d - 1 and Height - d - 1, so the
                    // shape ends on the last pixel column and row.
                    path.AddArc(Width - d - 1, 0, d, d, 270, 90);
                    path.AddArc(Width - d - 1, Height - d - 1, d, d, 0, 90);
                    path.AddArc(0, Height - d - 1, d, d, 90, 90);
                    path.CloseFigure();
                    g.FillPath(brush, path);
                }
            }
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
