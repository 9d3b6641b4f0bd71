/*
 * A TextBox that switches its window class to a rich-edit control when msftedit.dll loads. It also
 * draws a one-pixel border over its whole window and places its formatting rectangle from
 * TextPadding. SetTextDispLayout runs whenever the box gains focus, changes size or gets a new
 * TextPadding, reading and writing the rectangle with EM_GETRECT and EM_SETRECT. When AllowReturn
 * is false, WndProc also strips line breaks from clipboard text just before a paste is handled.
 */
using System;
using System.Windows.Forms;

namespace ZalvoTec.ControlEx
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    /// <summary>
    /// 使TextBox支持富文本编辑模式的方法：
    ///  加载 msftedit.dll 成功后，修改 CreateParams 的 ExStyle，
    ///  并将 ClassName 改为 “RICHEDIT50W”。
    /// </summary>
    public class MyTextBox : TextBox
    {
        /// <summary>
        /// The border colour WndProc draws with. No property exposes it, so the border stays black
        /// unless this initialiser changes.
        /// </summary>
        private Color _BorderColor = Color.Black;// 边界颜色

        /// <summary>
        /// Defaults to 1 pixel on every side. TextPadding reads and writes this field.
        /// </summary>
        private Padding _textpadding = new Padding(1);// 边界范围
        #region 说明
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        // win32 loadlibrary definition
        private static extern IntPtr LoadLibrary(String lpFileName);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, string lParam);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, ref Rectangle lParam);

        private const int EM_SETRECT = 0x00B3;

        private const int EM_GETRECT = 0x00B2;
        #endregion
       private const int WM_PASTE = 0x0302;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;

                // LoadLibrary runs each time CreateParams is read. If msftedit.dll cannot be
                // loaded, the box keeps the ordinary TextBox class and ex style.
                if (LoadLibrary("msftedit.dll") != IntPtr.Zero)
                {
                    createParams.ExStyle |= 0x20;// WS_EX_TRANSPARENT
                    createParams.ClassName = "RICHEDIT50W";
                }

                return createParams;
            }
        }

        public MyTextBox()
        {
            this.BorderStyle = BorderStyle.FixedSingle;// 边界单线
            this.Font = new Font("幼圆", 10, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        }

        #region 增加属性
        [System.ComponentModel.Category("設定")]
        [System.ComponentModel.DisplayName("允許回車")]
        [System.ComponentModel.Description("配合內邊使用")]
        public bool AllowReturn { get; set; }

        /// <summary>
        /// 增加一个Padding属性 （属性窗口可见） 行间距
        /// </summary>
        [System.ComponentModel.Category("設定")]
        [System.ComponentModel.DisplayName("內邊距")]
        [System.ComponentModel.Description(" 當允許多行和禁止回車時，Paddin有效")]
        public Padding TextPadding
        {
            get { return _textpadding; }
            set
            {
                _textpadding = value;
                // 更新界面上的位置
                this.SetTextDispLayout();
            }
        }
        #endregion

        #region OnEnter
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            this.SetTextDispLayout();
        }
        #endregion OnEnter

        #region SetTextDispLayout 设置文本显示接口
        /// <summary>
        /// 设置文本显示接口
        /// </summary>
        public void SetTextDispLayout()
        {
            Rectangle rc;
            rc = new Rectangle();
            // Reading Handle creates the window if it does not exist yet, so setting TextPadding
            // before the box is shown also creates it. The rectangle is read first, but all four
            // fields are overwritten below. The result therefore depends only on control size,
            // font and TextPadding.
            SendMessage(this.Handle, EM_GETRECT, new IntPtr(0), ref rc);

            // A new Graphics is created on each call to measure the font height, and disposed.
            SizeF size;
            using (Graphics g = this.CreateGraphics())
                size = g.MeasureString("字体高度", this.Font);//获取该字体高度
            //以下为将文本内容上下居中并靠左显示
            rc.Y = (int)((this.Height - size.Height) / 2) + this.TextPadding.Top;//文本上下居中
            rc.X = this.TextPadding.Left;
            rc.Height = this.Height;
            // Example: Width 200 with the default padding of 1 on each side gives 198.
            rc.Width = this.Width - this.TextPadding.Right - this.TextPadding.Left;
            SendMessage(this.Handle, EM_SETRECT, IntPtr.Zero, ref rc);
        }
        #endregion SetTextDispLayout 设置文本显示接口


        #region OnSizeChanged
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            //// 当大小改变时，刷新一次显示的内容//原显示还会残留，会显示虚影
            this.SetTextDispLayout();
        }
        #endregion OnSizeChanged

        #region WndProc
        protected override void WndProc(ref Message m)
        {
            if (!AllowReturn)
            {
                // The clipboard itself is rewritten before the base paste runs. The pasted text
                // and whatever remains on the clipboard both lose CR and LF, so "ab\r\ncd" pastes
                // as "abcd". With AllowReturn true, pastes pass through unchanged.
                if (m.Msg == WM_PASTE )
                {
                    if (Clipboard.ContainsText())
                    {
                        var str = Clipboard.GetText();
                        Clipboard.Clear();
                        Clipboard.SetText(str.Replace(char.ConvertFromUtf32(13), "").Replace(char.ConvertFromUtf32(10), ""));
                    }
                }
            }
            // The border is drawn after base handling, so the control's own painting for this
            // message does not cover it.
            base.WndProc(ref m);
            // 15=WM_PAINT ； 307=WM_CTLCOLOREDIT
            if (m.Msg == 0x000F || m.Msg == 0x0133)
            {
                //绘制非客户区边框
                IntPtr HDC = GetWindowDC(m.HWnd);
                // Without a window DC there is nothing to draw on, and the method returns before
                // touching m.Result.
                if (HDC.ToInt32() == 0)
                    return;

                Pen pen = new Pen(this._BorderColor, 1);
                pen.Color = this._BorderColor;
                Graphics gf = Graphics.FromHdc(HDC);
                gf.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; // 抗锯齿
                // GetWindowDC covers the whole window, including the non-client area. The
                // rectangle from (0, 0) to (Width − 1, Height − 1) therefore traces the window's
                // outermost pixels.
                gf.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);

                pen.Dispose();
                gf.Dispose();
                m.Result = IntPtr.Zero;

                // The window DC is released only after the Graphics built on it has been disposed.
                ReleaseDC(m.HWnd, HDC);
            }
           
        }
        #endregion WndProc
    }
}
