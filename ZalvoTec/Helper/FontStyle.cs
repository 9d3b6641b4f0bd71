/*
 * Picks the UI font family on the first call and caches it in a static field for every later call.
 */
using System.Drawing;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 界面字体
    /// </summary>
    public class FontStyle
    {
        private static string mFontName;

        /// <summary>
        /// FONT.FONT_STYLE 已安装时返回它，否则返回 "微软雅黑"；只检查一次。
        /// </summary>
        public static string FONT_STYLE()
        {
            if (mFontName == null)
            {
                try
                {
                    using (Font f = new Font(FONT.FONT_STYLE, 10F))
                    {
                        // GDI+ substitutes another family when the requested one is not installed,
                        // so a name mismatch shows the font is missing.
                        mFontName = f.Name == FONT.FONT_STYLE ? FONT.FONT_STYLE : "微软雅黑";
                    }
                }
                catch
                {
                    mFontName = "微软雅黑";
                }
            }
            return mFontName;
        }
    }
}
