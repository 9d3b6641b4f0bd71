/*
 * Checks the certificate password and the device password against the native library. It turns the
 * returned retry count into one of the result codes below plus a user message in msg.
 */
using ZalvoTec.Model;
using System.Runtime.InteropServices;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 口令校验：与插入的税控设备核对证书口令和税盘密码，错误时设备计数剩余重试次数，用完即锁。
    /// </summary>
    public class CheckHelper
    {
        /// <summary>
        /// Certificate checks return 0 to 3 and device-password checks 0 or 4 to 6, so a caller can
        /// tell from the code alone which password failed.
        /// </summary>
        public const int CHECK_OK = 0;
        public const int ZSKL_NULL = 1;
        public const int ZSKL_FAIL = 2;
        public const int ZSKL_LOCK = 3;
        public const int SPKL_NULL = 4;
        public const int SPKL_FAIL = 5;
        public const int SPKL_LOCK = 6;

        /// <summary>
        /// 0 = right, N &gt; 0 = wrong with N tries left, -1 = locked, -2 = no such device
        /// </summary>
        [DllImport(Constants.READ_CERT_DLL, CallingConvention = CallingConvention.StdCall)]
        private static extern int CheckPassword(string nsrsbh, string name, string pwd);

        /// <summary>
        /// 校验证书口令
        /// </summary>
        public static int CheckCertpassword(SpInfo spInfo, ref string msg)
        {
            // An empty password returns before the native call, so it never uses up a retry.
            if (string.IsNullOrEmpty(spInfo.mzspwd))
            {
                msg = FGMESSAGE.FG_MSG_ZSKL_NULL;
                return ZSKL_NULL;
            }
            int left = CheckPassword(spInfo.mTaxno, "CERPWD", spInfo.mzspwd);
            if (left == 0)
            {
                return CHECK_OK;
            }
            if (left == -1)
            {
                msg = FGMESSAGE.FG_MSG_ZSKL_LOCK;
                return ZSKL_LOCK;
            }
            // A positive count is shown to the user, e.g. left = 2 fills the wrong-password
            // message with 2; any other negative value such as -2 reports the device as not
            // connected yet still returns ZSKL_FAIL.
            msg = left > 0 ? string.Format(FGMESSAGE.FG_MSG_ZSKL_FAIL, left) : FGMESSAGE.FG_MSG_SPZT_NOT_CONNECT;
            return ZSKL_FAIL;
        }

        /// <summary>
        /// 校验税盘密码（口令名称随设备类型）
        /// </summary>
        public static int CheckSppassword(SpInfo spInfo, ref string msg)
        {
            string name = DeviceMonitor.ReadSpmmName(spInfo.mSplx);
            if (string.IsNullOrEmpty(spInfo.msppwd))
            {
                msg = string.Format(FGMESSAGE.FG_MSG_SPKL_NULL, name);
                return SPKL_NULL;
            }
            int left = CheckPassword(spInfo.mTaxno, "SPPWD", spInfo.msppwd);
            if (left == 0)
            {
                return CHECK_OK;
            }
            if (left == -1)
            {
                msg = string.Format(FGMESSAGE.FG_MSG_SPKL_LOCK, name);
                return SPKL_LOCK;
            }
            // The format receives name, left and name as arguments 0, 1 and 2, so the device's
            // password label can appear on both sides of the count.
            msg = left > 0 ? string.Format(FGMESSAGE.FG_MSG_SPKL_FAIL, name, left, name) : FGMESSAGE.FG_MSG_SPZT_NOT_CONNECT;
            return SPKL_FAIL;
        }
    }
}
