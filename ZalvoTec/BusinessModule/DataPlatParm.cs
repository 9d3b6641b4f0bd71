/*
 * Wraps exported functions of the two native libraries named in Constants, making one native call
 * for each C# call. Input strings come from SpInfo or WorkParam. The native side writes its output
 * text into StringBuilder buffers of fixed capacity, and that text is copied into ref parameters
 * after the call. Native return codes are passed back unchanged.
 */
using ZalvoTec.Helper;
using ZalvoTec.Model;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalvoTec.BusinessModule
{
    /// <summary>
    /// 数据平台接口：销项数据平台（LibBus.dll：注册、销项发票上传、心跳、异常上报）
    /// 和进项数据平台（JX_SDK.dll：TOKEN 上传）。
    /// </summary>
    internal class DataPlatParm
    {
        /// <summary>
        /// This is the progress callback that the native sales upload calls with a rate. It is
        /// declared stdcall to match the native functions.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate int SalesBack(double rate);

        /// <summary>
        /// No CharSet is given, so string and StringBuilder arguments are marshalled as ANSI text
        /// in the system code page.
        /// </summary>
        [DllImport(Constants.LIB_BUS_DLL, EntryPoint = "RegTaxno", CallingConvention = CallingConvention.StdCall)]
        private static extern int LibRegTaxno(string nsrsbh, string qyname, StringBuilder msg);

        [DllImport(Constants.LIB_BUS_DLL, EntryPoint = "Register_zcpt", CallingConvention = CallingConvention.StdCall)]
        private static extern int LibRegister_zcpt(string nsrsbh, string spbh, StringBuilder zcm, StringBuilder result);

        [DllImport(Constants.LIB_BUS_DLL, EntryPoint = "SalesCollect", CallingConvention = CallingConvention.StdCall)]
        private static extern int LibSalesCollect(string nsrsbh, string spbh, string zcm, SalesBack progress, StringBuilder result, StringBuilder msg);

        [DllImport(Constants.LIB_BUS_DLL, EntryPoint = "Heart", CallingConvention = CallingConvention.StdCall)]
        private static extern int LibHeart(string nsrsbh, string heartType);

        [DllImport(Constants.LIB_BUS_DLL, EntryPoint = "ErrorUpload", CallingConvention = CallingConvention.StdCall)]
        private static extern int LibErrorUpload(string where, string message, string nsrsbh);

        [DllImport(Constants.JX_SDK_DLL, EntryPoint = "Token", CallingConvention = CallingConvention.StdCall)]
        private static extern int JxToken(string nsrsbh, string cerpwd, string ptpwd, string tokenType, StringBuilder result);

        /// <summary>
        /// 注册纳税人，非 0 失败
        /// </summary>
        public int RegTaxno(SpInfo spInfo, ref string msg)
        {
            // The StringBuilder's capacity sets how many characters the native side may write into
            // the message.
            StringBuilder sb = new StringBuilder(1024);
            int ret = LibRegTaxno(spInfo.mTaxno, spInfo.mTaxname, sb);
            msg = sb.ToString();
            return ret;
        }

        /// <summary>
        /// 注册数据平台，小于 0 失败；zcm 为注册码
        /// </summary>
        public int Register_zcpt(WorkParam mparam, ref string zcm, ref string result)
        {
            // There are two output buffers: 256 characters for the registration code and 1024 for
            // the result text.
            StringBuilder code = new StringBuilder(256);
            StringBuilder sb = new StringBuilder(1024);
            int ret = LibRegister_zcpt(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, code, sb);
            zcm = code.ToString();
            result = sb.ToString();
            LogHelper.Logger($"销项模块......(注册平台) {ret} {zcm} {result}");
            return ret;
        }

        /// <summary>
        /// 上传销项发票，小于 0 失败；progress 不为空时回报采集进度（百分比）
        /// </summary>
        public int SalesCollect(WorkParam mparam, WorkerDelegateSalesBack progress, ref string result, ref string msg)
        {
            StringBuilder sbResult = new StringBuilder(1024);
            StringBuilder sbMsg = new StringBuilder(1024);
            // A null progress passes no callback to the native side. Otherwise the lambda forwards
            // each rate to the caller's delegate.
            SalesBack back = progress == null ? null : new SalesBack(rate => progress(rate));
            int ret = LibSalesCollect(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mZcm, back, sbResult, sbMsg);
            // Keeps the callback delegate reachable until the native call has returned. Without
            // this, the garbage collector could reclaim it while native code is still calling back
            // through it.
            GC.KeepAlive(back);
            result = sbResult.ToString();
            msg = sbMsg.ToString();
            return ret;
        }

        /// <summary>
        /// 上传进项 TOKEN：0 上传成功，1 当前 TOKEN 有效，-9911 平台密码错误，其他失败
        /// </summary>
        public int Token(SpInfo spInfo, string tokenType, ref string result)
        {
            StringBuilder sb = new StringBuilder(1024);
            // The two passwords from SpInfo are sent along with the tax number, and the native
            // result code is returned as it is.
            int ret = JxToken(spInfo.mTaxno, spInfo.mzspwd, spInfo.mptpwd, tokenType, sb);
            result = sb.ToString();
            return ret;
        }

        public int Heart(SpInfo spInfo, string heartType)
        {
            return LibHeart(spInfo.mTaxno, heartType);
        }

        public int ErrorUpload(string where, string message, SpInfo spInfo)
        {
            // The event is written to the local log before the native upload, so the record exists
            // even when the upload does not succeed.
            LogHelper.Logger($"异常上报......({where}) {message}");
            return LibErrorUpload(where, message, spInfo.mTaxno);
        }
    }
}
