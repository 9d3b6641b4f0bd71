namespace ZalvoTec.Properties
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 强类型资源类（手写：dotnet build 不运行 ResXFileCodeGenerator）。
    /// 每张图只从 ResourceManager 取一次并缓存，之后每次返回同一对象：
    /// frmMain 用 == 比较按钮背景图是否为 btn_open_disabled / btn_stop_disabled。
    /// </summary>
    internal class Resources
    {
        // 清单名由 RootNamespace + 目录得出（Properties\Resources.resx）
        private static readonly ResourceManager resourceMan = new ResourceManager("ZalvoTec.Properties.Resources", typeof(Resources).Assembly);
        private static readonly Dictionary<string, Bitmap> mImages = new Dictionary<string, Bitmap>();

        private static Bitmap Get(string name)
        {
            lock (mImages)
            {
                if (!mImages.TryGetValue(name, out Bitmap img))
                {
                    img = (Bitmap)resourceMan.GetObject(name);
                    mImages[name] = img;
                }
                return img;
            }
        }

        internal static Bitmap loading => Get("loading");
        internal static Bitmap connect => Get("connect");
        internal static Bitmap disconnect => Get("disconnect");
        internal static Bitmap fpcj_ing => Get("fpcj_ing");
        internal static Bitmap fpcj_success => Get("fpcj_success");
        internal static Bitmap fpcj_fail => Get("fpcj_fail");
        internal static Bitmap fpkj_success => Get("fpkj_success");
        internal static Bitmap fpkj_fail => Get("fpkj_fail");
        internal static Bitmap btn_open_enabled => Get("btn_open_enabled");
        internal static Bitmap btn_open_disabled => Get("btn_open_disabled");
        internal static Bitmap btn_stop_enabled => Get("btn_stop_enabled");
        internal static Bitmap btn_stop_disabled => Get("btn_stop_disabled");
        internal static Bitmap manage => Get("manage");
        internal static Bitmap btn_confirm => Get("btn_confirm");
        internal static Bitmap btn_cancel => Get("btn_cancel");
        internal static Bitmap btn_cancel_2 => Get("btn_cancel_2");
        internal static Bitmap btn_save => Get("btn_save");
        internal static Bitmap 编辑 => Get("编辑");
        internal static Bitmap tip => Get("tip");
        internal static Bitmap kprj_hx_v2_zskl_pic => Get("kprj_hx_v2_zskl_pic");
        internal static Bitmap kprj_hx_v3_zskl_pic => Get("kprj_hx_v3_zskl_pic");
        internal static Bitmap kprj_bw_zskl_pic => Get("kprj_bw_zskl_pic");
        internal static Bitmap kprj_ukey_zskl_pic => Get("kprj_ukey_zskl_pic");
    }
}
