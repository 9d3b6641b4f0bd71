/*
 * Static helpers for borderless WinForms windows: they clip a control to a rounded region, draw
 * square or rounded borders on a control's surface, add a drop shadow to a window class and let a
 * control drag its form. They also add a per-user autostart entry and check a version.
 * GetRoundedRectPath and DrawRoundRect build GraphicsPath outlines: SetWindowRegion turns one into
 * a Region, and Draw strokes the other with a pen. Move is the only instance member. Each Win32
 * object keeps one form in _frm for the drag handler it attaches, so one object serves one form.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MainExecute
{
    class Win32
    {
        /// <summary>
        /// These are the drop-shadow bit of a window class style and the GetClassLong/SetClassLong
        /// index of the class style word.
        /// </summary>
        const int CS_DropSHADOW = 0x20000;
        const int GCL_STYLE = (-26);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int GetClassLong(IntPtr hwnd, int nIndex);

        #region 菜单栏拖动
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// These are sent together as WM_SYSCOMMAND with SC_MOVE + HTCAPTION, the system move
        /// command a window also gets when its caption is dragged.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        #endregion
        /// <summary>
        /// Reads the class style of ctl's window, ORs in the drop-shadow bit and writes it back.
        /// The change is made to the class, not the single window, so every window of that class
        /// gets the shadow. Reading Handle creates the handle if it does not exist yet.
        /// </summary>
        public static void SetClassLong(Control ctl)
        {
            SetClassLong(ctl.Handle, GCL_STYLE, GetClassLong(ctl.Handle, GCL_STYLE) | CS_DropSHADOW);
        }
        /// <summary>
        /// This is the form that ctl_MouseMove moves; Move sets it.
        /// </summary>
        Form _frm;
        /// <summary>
        /// Each call adds one more MouseMove handler to ctl, so call it once per control.
        /// </summary>
        public void Move(Form frm, Control ctl)
        {
            _frm = frm;
            ctl.MouseMove += new MouseEventHandler(ctl_MouseMove);
        }

        void ctl_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse capture is released first so that the system move loop, which the message
            // below starts, can take over the mouse.
            ReleaseCapture();
            SendMessage(_frm.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// Clips ctr to a rounded rectangle of its current size and returns the path it used. The
        /// region does not follow a later resize, so call this once the size is final.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath SetWindowRegion(Control ctr, int radius = 10)
        {

            System.Drawing.Drawing2D.GraphicsPath FormPath = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, ctr.Width, ctr.Height);
                                          
            FormPath = GetRoundedRectPath(ctr, rect, radius);
            ctr.Region = new System.Drawing.Region(FormPath);
            return FormPath;
        }
        private static System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(Control ctr,System.Drawing.Rectangle rect, int radius)
        {
            // radius is used as the side of each corner's arc box, so the visible rounding is half
            // of it: radius 10 gives 10×10 boxes and corners rounded by 5 pixels.
            int diameter = radius;
            System.Drawing.Rectangle arcRect = new System.Drawing.Rectangle(rect.Location, new System.Drawing.Size(diameter, diameter));
            // The arcs are added clockwise from the top left, and the path joins each arc to the
            // next with a straight edge.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // top left arc 
            path.AddArc(arcRect, 180, 90);

            // top right arc 
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            // bottom right arc 
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            // bottom left arc
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            // CloseFigure adds the left edge, from the end of the bottom-left arc back to the
            // start of the first arc.
            path.CloseFigure();
            return path;
        }
        /// <summary>
        /// Draws a square border along ctr's four edges through CreateGraphics and returns null.
        /// Drawing of this kind lasts only until the control next repaints.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(Control ctr, System.Drawing.Rectangle rect, int radius,Color borderColor)
        {
            int diameter = radius;
            System.Drawing.Rectangle arcRect = new System.Drawing.Rectangle(rect.Location, new System.Drawing.Size(diameter, diameter));
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            System.Drawing.Graphics g = ctr.CreateGraphics();

            using (System.Drawing.Pen p = new System.Drawing.Pen(borderColor))
            {
                //左
                g.DrawLine(p, new System.Drawing.Point(0, 0), new System.Drawing.Point(0, ctr.Height));
                //右
                g.DrawLine(p, new System.Drawing.Point(ctr.Width, 0), new System.Drawing.Point(ctr.Width, ctr.Height));
                //上
                g.DrawLine(p, new System.Drawing.Point(0, 0), new System.Drawing.Point(ctr.Width, 0));
                //下
                g.DrawLine(p, new System.Drawing.Point(0, ctr.Height), new System.Drawing.Point(ctr.Width, ctr.Height ));
            }
            return null;
        }
        /// <summary>
        /// Strokes a rounded outline in light gray (224,224,224). Width is cut by 2 and height by 1
        /// so that the right and bottom strokes fall inside the rectangle.
        /// </summary>
        public static void Draw(System.Drawing.Rectangle rectangle, Graphics g,int _radius)
        {

            System.Drawing.Pen borderColor = new System.Drawing.Pen(Color.FromArgb(224, 224, 224));
            g.DrawPath(borderColor, DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width - 2, rectangle.Height - 1, _radius));
        }
        /// <summary>
        /// Works like the other Draw, but the caller chooses the pen colour.
        /// </summary>
        public static void Draw(System.Drawing.Rectangle rectangle, Graphics g, int _radius,Color borderColor)
        {

            System.Drawing.Pen borderColorPen = new System.Drawing.Pen(borderColor);
            g.DrawPath(borderColorPen, DrawRoundRect(rectangle.X, rectangle.Y, rectangle.Width - 2, rectangle.Height - 1, _radius));
        }

        /// <summary>  
        /// 绘制圆角矩形路径  
        /// </summary>  
        /// <param name="x"></param>  
        /// <param name="y"></param>  
        /// <param name="width"></param>  
        /// <param name="height"></param>  
        /// <param name="radius"></param>  
        /// <returns></returns>  
        public static System.Drawing.Drawing2D.GraphicsPath DrawRoundRect(int x, int y, int width, int height, int radius)
        {
            // width and height act as the right and bottom coordinates, not as sizes: x is used
            // only by the left arcs and y only by the top arcs. With Draw on a 100×50 rectangle at
            // 0,0 and radius 10, the values passed are 98 and 49, so the right arcs start at x 88
            // and the bottom arcs at y 39.
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddArc(x, y, radius, radius, 180, 90);//左上
            gp.AddArc(width - radius, y, radius, radius, 270, 90);//右上
            gp.AddArc(width - radius, height - radius, radius, radius, 0, 90);//右下
            gp.AddArc(x, height - radius, radius, radius, 90, 90);//左下
            gp.CloseAllFigures();//闭合曲线 
            return gp;
        }

        /// <summary>  
        /// 设置控件边框颜色  
        /// </summary>  
        /// <param name="ctr">控件</param>  
        /// <param name="borderColor">边框颜色</param>  
        public static void SetControlBorder(Control ctr, Color borderColor)
        {
            // Any exception is swallowed, so the border may be left partly drawn or not drawn at
            // all.
            try
            {
                System.Drawing.Graphics g = ctr.CreateGraphics();

                // The right and bottom lines are moved in by the pen width so that they land
                // inside the control: a 1-pixel pen on a 100×40 control draws the right line at x
                // 99 and the bottom line at y 39.
                using (System.Drawing.Pen p = new System.Drawing.Pen(borderColor))
                {
                    //左
                    g.DrawLine(p, new System.Drawing.Point(0, 0), new System.Drawing.Point(0, ctr.Height));
                    //右
                    g.DrawLine(p, new System.Drawing.Point(ctr.Width - (int)p.Width, 0), new System.Drawing.Point(ctr.Width - (int)p.Width, ctr.Height-2));
                    //上
                    g.DrawLine(p, new System.Drawing.Point(0, 0), new System.Drawing.Point(ctr.Width, 0));
                    //下
                    g.DrawLine(p, new System.Drawing.Point(0, ctr.Height - (int)p.Width), new System.Drawing.Point(ctr.Width - 2, ctr.Height - (int)p.Width));
                }
                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>  
        /// 设置控件圆角边框  
        /// </summary>  
        /// <param name="ctr">控件</param>  
        /// <param name="borderColor">边框颜色</param>  
        public static void SetControlRadiusBorder(Control ctr, Color borderColor,int radius,bool topLeft = true,bool topRight = true,bool bottomLet = true,bool bottomRight = true)
        {
            // Exceptions are swallowed, as in SetControlBorder.
            try
            {
                System.Drawing.Graphics g = ctr.CreateGraphics();

                // Only the chosen corner arcs are drawn, with no straight edges, and they go
                // through CreateGraphics, so they last only until the next repaint.
                using (System.Drawing.Pen p = new System.Drawing.Pen(borderColor))
                {
                    System.Drawing.Rectangle rect = new Rectangle(0, 0, ctr.Width, ctr.Height);
                    // radius is the side of the arc box, as in GetRoundedRectPath.
                    System.Drawing.Rectangle arcRect = new System.Drawing.Rectangle(rect.Location, new Size(radius, radius));
                    // top left arc 
                    if (topLeft)
                    {
                        g.DrawArc(p, arcRect, 180, 90);
                    }
                    // top right arc 
                    arcRect.X = rect.Right - radius;

                    // The box is moved even when a corner is skipped, so each later corner still
                    // lands in its place: on a 100×40 control with radius 10, the right arcs use x
                    // 90 and the bottom arcs use y 30.
                    if (topRight)
                    {
                        g.DrawArc(p, arcRect, 270, 90);
                    }

                    // bottom right arc 
                    arcRect.Y = rect.Bottom - radius;

                    if (bottomRight)
                    {
                        g.DrawArc(p, arcRect, 0, 90);
                    }

                    // bottom left arc
                    arcRect.X = rect.Left;
                    if (bottomLet)
                    {
                        g.DrawArc(p, arcRect, 90, 90);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Registers the running executable to start at logon for the current user, under the value
        /// name given.
        /// </summary>
        public static void AutoRun(string name = "ZalvoTec")
        {
            try
            {
                // CreateSubKey opens the Run key, or creates it if it is absent. The path is
                // written only when no value of that name exists, so an existing entry is kept
                // even if it points elsewhere. Any failure is swallowed.
                RegistryKey TestkeyOpen = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                if (TestkeyOpen.GetValue(name) == null)
                {

                    TestkeyOpen.SetValue(name, Application.ExecutablePath);
                }


            }
            catch
            { }
        }
        /// <summary>
        /// Returns true when v compares at or above 6.2 with Version.CompareTo: 6.1 gives false,
        /// while 6.2 and 10.0 give true.
        /// </summary>
        public static bool IsWin7Higher(Version v)
        {
            Version v7 = new Version("6.2");
            if (v.CompareTo(v7) < 0)
            {
                return false;
            }
            return true;
        }
    }
}
