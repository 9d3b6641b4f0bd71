using System.IO;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 查找已安装的开票相关软件。安装目录的 software 文件夹（工作目录 bin 的上一级）存放这些软件：
    /// 51助手安装后在 software/51发票助手.exe，UKEY 开票软件在 software/ukey 文件夹。
    /// </summary>
    public class SoftCheckHelper
    {
        /// <summary>
        /// 51助手的完整路径；未安装时为 ""。
        /// </summary>
        public static string getAisino51Path()
        {
            string path = Path.GetFullPath("../software/51发票助手.exe");
            return File.Exists(path) ? path : "";
        }

        /// <summary>
        /// UKEY 开票软件的安装文件夹；未安装时为 ""。
        /// </summary>
        public static string getUkeyPath()
        {
            string path = Path.GetFullPath("../software/ukey");
            return Directory.Exists(path) ? path : "";
        }
    }
}
