/*
 * Wraps the native device-reading calls and maps a device type to its password label and
 * invoicing-process name. Both maps compare against SKDEV constants and fall back to the generic
 * label and skfp for any other type.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 税控设备读取：插入的设备数及设备信息、所属地区、口令名称和开票软件进程。
    /// </summary>
    public class DeviceMonitor
    {
        [DllImport(Constants.READ_CERT_DLL, EntryPoint = "EnumDevice", CallingConvention = CallingConvention.StdCall)]
        private static extern int Enum(StringBuilder devList);

        [DllImport(Constants.READ_AREA_DLL, EntryPoint = "ReadAreaCode", CallingConvention = CallingConvention.StdCall)]
        private static extern int ReadAreaCode(string swjgdm, StringBuilder area);

        /// <summary>
        /// 返回插入的税控设备数，devList 为设备信息（JSON 数组：NSRSBH、QYNAME、SPBH、SPTYPE、FJH、SWJGDM）
        /// </summary>
        public static int EnumDevice(ref string devList)
        {
            // The native side writes into this buffer, so its 10240-character capacity is the most
            // device text that can come back.
            StringBuilder sb = new StringBuilder(10240);
            int count = Enum(sb);
            // devList is set whatever the count, so on a zero or negative count it holds whatever
            // the library left in the buffer.
            devList = sb.ToString();
            return count;
        }

        /// <summary>
        /// 根据税务机关代码读取地区编码，失败返回空
        /// </summary>
        public static string ReadArea(string swjgdm)
        {
            StringBuilder sb = new StringBuilder(64);
            // Only a 0 return counts as success; any other code yields an empty string, which
            // callers can test with IsNullOrEmpty.
            return ReadAreaCode(swjgdm, sb) == 0 ? sb.ToString() : string.Empty;
        }

        /// <summary>
        /// 税控设备口令名称
        /// </summary>
        public static string ReadSpmmName(string splx)
        {
            if (splx == SKDEV.DV_SKP)
            {
                return "税控盘密码";
            }
            if (splx == SKDEV.DV_UKEY)
            {
                return "设备口令";
            }
            return "税盘密码";
        }

        /// <summary>
        /// 开票软件进程名
        /// </summary>
        public static string KprjProcessName(string splx)
        {
            // E.g. DV_SKP gives skpkp and DV_UKEY gives ukeykp; anything else, null included,
            // gives skfp.
            if (splx == SKDEV.DV_SKP)
            {
                return "skpkp";
            }
            if (splx == SKDEV.DV_UKEY)
            {
                return "ukeykp";
            }
            return "skfp";
        }
    }
}
