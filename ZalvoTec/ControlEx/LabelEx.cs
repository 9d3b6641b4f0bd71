/*
 * Paints a Label's text one character at a time, adding WordDistance pixels after each character.
 * The row is centred horizontally when it fits. The first loop measures the whole row, and the
 * second draws each character at y = 0, advancing by the same measured width plus the gap.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZalvoTec.ControlEx
{
    public class LabelEx : Label
    {
        int wordDistance = 7;

        public int WordDistance
        {
            get { return wordDistance; }
            set { wordDistance = value; }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint is not called, so the characters drawn below are the only text that
            // appears.
            char[] title = this.Text.ToCharArray();  //title按每个字获取并保存    
            float xAnchor = 0;  //锚定距离   
            for (int i = 0; i < title.Length; i++)
            {
                System.Drawing.SizeF Sf = e.Graphics.MeasureString(title[i].ToString(), this.Font);
                xAnchor += Sf.Width + wordDistance;  //固定间隔    
            }
            // Example: three characters 12 wide with the default gap of 7 total 3 × 19 = 57,
            // including the gap after the last one. In a 100-wide label, drawing starts at (100 −
            // 57) / 2 = 21.5. A row wider than the label starts at 0 and runs past the right edge.
            if (xAnchor <= this.Width)
            {
                xAnchor = (this.Width - xAnchor) / 2;
            }
            else
            {
                xAnchor = 0;
            }
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            for (int i = 0; i < title.Length; i++)
            {
                e.Graphics.DrawString(title[i].ToString(), this.Font, brush, xAnchor, 0);
                System.Drawing.SizeF strSizeF = e.Graphics.MeasureString(title[i].ToString(), this.Font);
                xAnchor += strSizeF.Width + wordDistance;  //固定间隔  
            }
        }
    }
}
