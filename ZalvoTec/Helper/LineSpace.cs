/*
 * Sets a fixed line spacing on a RichTextBox by sending EM_SETPARAFORMAT with a hand-laid
 * PARAFORMAT2 structure.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// RichTextBox 段落行距（EM_SETPARAFORMAT）
    /// </summary>
    public class LineSpace
    {
        /// <summary>
        /// PARAFORMAT2（188 字节），只写出用到的字段。
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 188)]
        private struct PARAFORMAT2
        {
            /// <summary>
            /// Explicit offsets reproduce the native layout; undeclared bytes stay zero, and the
            /// mask tells the control to read only the spacing fields.
            /// </summary>
            [FieldOffset(0)] public int cbSize;
            [FieldOffset(4)] public uint dwMask;
            [FieldOffset(164)] public int dyLineSpacing;
            [FieldOffset(170)] public byte bLineSpacingRule;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref PARAFORMAT2 lParam);

        /// <summary>
        /// 行距固定为 spacing 缇（规则 4）。平台不支持时什么也不做。
        /// </summary>
        public static void SetLineSpace(RichTextBox rtb, int spacing)
        {
            try
            {
                // cbSize must equal 188 for the control to accept the structure as PARAFORMAT2;
                // spacing is in twips, 20 per point, so 300 gives 15 pt lines.
                PARAFORMAT2 fmt = new PARAFORMAT2
                {
                    cbSize = 188,
                    dwMask = 0x100,          // PFM_LINESPACING
                    dyLineSpacing = spacing,
                    bLineSpacingRule = 4
                };
                // The message applies to the paragraphs of the current selection; reading Handle
                // creates the control's window if it does not exist yet.
                SendMessage(rtb.Handle, 0x400 + 71, IntPtr.Zero, ref fmt);   // EM_SETPARAFORMAT
            }
            catch
            {
            }
        }
    }
}
