using System.IO;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 金税盘开票软件版本
    /// </summary>
    public class KpVersionHelper
    {
        /// <summary>
        /// 最近一次 GetVersion3 的结果："V2" 或 "V3"。
        /// </summary>
        public static string version = string.Empty;

        /// <summary>
        /// 安装目录的 software 文件夹里有 V3 开票软件（skfp.exe）时为 "V3"，否则为 "V2"。
        /// </summary>
        public static void GetVersion3(string taxno, string fjh)
        {
            version = File.Exists("../software/skfp.exe") ? "V3" : "V2";
            LogHelper.Logger($"税盘模块......(版本) {taxno},{fjh} 开票软件 {version}");
        }
    }
}
