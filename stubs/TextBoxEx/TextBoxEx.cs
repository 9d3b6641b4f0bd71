// Stand-in for the outside control library TextBoxEx.dll, which no registry serves.
// Written from its callers (SetTextBox's UpdFont, ZalvoTec's forms): only the members they use.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TextBoxEx
{
    public enum TextAlignEx { Left, Center, Right }

    /// <summary>
    /// A bordered text box: a container whose Controls[0] is the inner TextBox. While EditState is
    /// false the text is shown read-only; the placeholder EmptyTextTip shows while it is empty.
    /// </summary>
    public class UTextBox : UserControl
    {
        private readonly TextBox mBox = new TextBox { BorderStyle = BorderStyle.None };
        private bool mEditState = true, mReadOnly, mShowBoder = true;
        private string mEmptyTextTip = "";
        private Color mEmptyTextTipColor = Color.Gray;

        public UTextBox()
        {
            Controls.Add(mBox);
            BackColor = Color.White;
            mBox.TextChanged += (s, e) => Invalidate();
            // A click on the inner box is a click on this box.
            mBox.Click += (s, e) => OnClick(e);
            Layout += (s, e) => mBox.SetBounds(Radius / 2 + 3, Math.Max(1, (Height - mBox.PreferredHeight) / 2), Math.Max(1, Width - Radius - 6), mBox.PreferredHeight);
        }

        public string TextValue { get => mBox.Text; set => mBox.Text = value ?? ""; }
        public char PasswordChar { get => mBox.PasswordChar; set => mBox.PasswordChar = value; }
        public char EditNChar { get; set; }
        public int Radius { get; set; } = 4;
        public bool ReadOnly { get => mReadOnly; set { mReadOnly = value; Apply(); } }
        public bool EditState { get => mEditState; set { mEditState = value; Apply(); } }
        public bool ShowBoder { get => mShowBoder; set { mShowBoder = value; Invalidate(); } }
        public string EmptyTextTip { get => mEmptyTextTip; set { mEmptyTextTip = value ?? ""; Invalidate(); } }
        public Color EmptyTextTipColor { get => mEmptyTextTipColor; set { mEmptyTextTipColor = value; Invalidate(); } }

        public new TextAlignEx TextAlign
        {
            get => mBox.TextAlign == HorizontalAlignment.Center ? TextAlignEx.Center : mBox.TextAlign == HorizontalAlignment.Right ? TextAlignEx.Right : TextAlignEx.Left;
            set => mBox.TextAlign = value == TextAlignEx.Center ? HorizontalAlignment.Center : value == TextAlignEx.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        private void Apply()
        {
            mBox.ReadOnly = mReadOnly || !mEditState;
            mBox.BackColor = BackColor;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mShowBoder)
            {
                using (Pen p = new Pen(Color.FromArgb(204, 204, 204)))
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
            if (mBox.Text.Length == 0 && mEmptyTextTip.Length > 0 && !mBox.Focused)
            {
                TextRenderer.DrawText(e.Graphics, mEmptyTextTip, Font, new Point(mBox.Left, mBox.Top), mEmptyTextTipColor);
            }
        }
    }

    /// <summary>A PictureBox with its own tooltip and a coloured frame drawn while the mouse is over it.</summary>
    public class UPictureBox : PictureBox
    {
        private readonly ToolTip mTip = new ToolTip();
        private string mToolTipText = "";
        private bool mHover;

        public string ToolTipText { get => mToolTipText; set { mToolTipText = value ?? ""; mTip.SetToolTip(this, mToolTipText); } }
        public int AutoPopDelay { get => mTip.AutoPopDelay; set => mTip.AutoPopDelay = value; }
        public int InitialDelay { get => mTip.InitialDelay; set => mTip.InitialDelay = value; }
        public int ReshowDelay { get => mTip.ReshowDelay; set => mTip.ReshowDelay = value; }
        public float RectBoderWidth { get; set; } = 1F;
        public Color RectColor { get; set; } = Color.Red;

        protected override void OnMouseEnter(EventArgs e) { mHover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { mHover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (mHover && Enabled)
            {
                using (Pen p = new Pen(RectColor, RectBoderWidth))
                    pe.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
