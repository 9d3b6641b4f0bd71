// Stand-in for the outside control library MaskEx.dll, which no registry serves.
// Written from its callers (ZalvoTec/FormUI/frmMain.cs ShowMask/HideMask): only the members they use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskEx
{
    /// <summary>
    /// Puts a semi-transparent layer ("mask") with a centred loading image over a control, and takes it away again.
    /// Show runs on the UI thread; Hide may come from any thread, when nothing is shown, or after the control is disposed.
    /// </summary>
    public class OpaqueCommand
    {
        private OpaqueLayer mLayer;
        private Image mLoadImage;

        public Image LoadImage
        {
            get { return mLoadImage; }
            set
            {
                mLoadImage = value;
                OpaqueLayer layer = mLayer;
                if (layer != null && !layer.IsDisposed && !layer.InvokeRequired)
                {
                    layer.SetImage(value);
                }
            }
        }

        /// <summary>Covers parent (alpha 0-255 of black over a snapshot of it); a second call reuses the layer.</summary>
        public void ShowOpaqueLayer(Control parent, int alpha)
        {
            if (mLayer == null || mLayer.IsDisposed || mLayer.Parent != parent)
            {
                Remove(mLayer);
                mLayer = new OpaqueLayer();
                // The snapshot stands in for the controls underneath, which WinForms would not draw through the layer.
                if (parent.Width > 0 && parent.Height > 0)
                {
                    try
                    {
                        Bitmap shot = new Bitmap(parent.Width, parent.Height);
                        Draw(parent, shot, Point.Empty);
                        mLayer.Snapshot = shot;
                    }
                    catch (Exception)
                    {
                    }
                }
                parent.Controls.Add(mLayer);
            }
            mLayer.Alpha = Math.Max(0, Math.Min(255, alpha));
            mLayer.SetImage(mLoadImage);
            mLayer.BringToFront();
            mLayer.Visible = true;
            mLayer.Invalidate();
        }

        /// <summary>Draws c and, bottom first, its visible children (Mono's DrawToBitmap leaves children out).</summary>
        private static void Draw(Control c, Bitmap shot, Point at)
        {
            c.DrawToBitmap(shot, new Rectangle(at, c.Size));
            for (int i = c.Controls.Count - 1; i >= 0; i--)
            {
                Control child = c.Controls[i];
                if (child.Visible && child.Width > 0 && child.Height > 0)
                {
                    Draw(child, shot, new Point(at.X + child.Left, at.Y + child.Top));
                }
            }
        }

        public void HideOpaqueLayer()
        {
            OpaqueLayer layer = mLayer;
            if (layer == null || layer.IsDisposed || layer.Disposing)
            {
                return;
            }
            if (layer.InvokeRequired)
            {
                // Posted, so a worker never waits on the UI thread; it removes only this layer, not a newer one.
                try
                {
                    layer.BeginInvoke(new MethodInvoker(() => Remove(layer)));
                }
                catch (Exception)
                {
                }
                return;
            }
            Remove(layer);
        }

        private void Remove(OpaqueLayer layer)
        {
            if (layer == null)
            {
                return;
            }
            if (mLayer == layer)
            {
                mLayer = null;
            }
            if (!layer.IsDisposed)
            {
                layer.Dispose();
            }
        }
    }

    /// <summary>The layer itself: fills its parent, takes its mouse input and animates the image if it is a GIF.</summary>
    internal class OpaqueLayer : Control
    {
        internal int Alpha = 125;
        internal Bitmap Snapshot;
        private Image mImage;

        public OpaqueLayer()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            Dock = DockStyle.Fill;
        }

        internal void SetImage(Image image)
        {
            if (image == mImage)
            {
                return;
            }
            StopAnimation();
            mImage = image;
            if (image != null && ImageAnimator.CanAnimate(image))
            {
                ImageAnimator.Animate(image, OnFrameChanged);
            }
            Invalidate();
        }

        private void StopAnimation()
        {
            if (mImage != null && ImageAnimator.CanAnimate(mImage))
            {
                ImageAnimator.StopAnimate(mImage, OnFrameChanged);
            }
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            try
            {
                if (IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new MethodInvoker(Invalidate));
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Snapshot != null)
            {
                e.Graphics.DrawImage(Snapshot, 0, 0, Snapshot.Width, Snapshot.Height);
            }
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(Alpha, Color.Black)))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            Image image = mImage;
            if (image != null)
            {
                ImageAnimator.UpdateFrames(image);
                e.Graphics.DrawImage(image, (Width - image.Width) / 2, (Height - image.Height) / 2, image.Width, image.Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopAnimation();
                mImage = null;
                Snapshot?.Dispose();
                Snapshot = null;
            }
            base.Dispose(disposing);
        }
    }
}
