/*
 * Declares the P/Invoke entry points into the native libraries, all using StdCall. Only the two
 * database calls are wrapped so they can be serialized; the rest are exposed directly. Results
 * come back through StringBuilder buffers whose capacity the caller chooses. Longer native
 * operations report back through the CallBack delegate.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 本地动态库接口：数据库（Invoice.dll）、开票服务（fgOrderPro.dll）、销项数据平台（LibBus.dll）、
    /// 进项综服平台（JX_SDK.dll）。库路径相对于工作目录（见 Constants）。
    /// </summary>
    public class ImportFunctions
    {
        /// <summary>
        /// 动态库回调：消息为 JSON 字符串。Callers keep the delegate alive while the library may call it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CallBack(string msg);

        #region 数据库
        /// <summary>
        /// Both database entry points are private and reached only through the locked wrappers
        /// below; retOut must be sized by the caller before the call.
        /// </summary>
        [DllImport(Constants.INVOICE_DLL, EntryPoint = "elraniaModifyDb", CallingConvention = CallingConvention.StdCall)]
        private static extern int ModifyDb(string dbName, string pwd, string strSql, StringBuilder retOut);

        [DllImport(Constants.INVOICE_DLL, EntryPoint = "elraniaSelectReJson", CallingConvention = CallingConvention.StdCall)]
        private static extern int SelectReJson(string dbName, string pwd, string strSql, StringBuilder retOut);

        // Native database calls run one at a time, under the same lock as MainExecute's DbHelper.
        public static int dxhyModifyDb(string dbName, string pwd, string strSql, StringBuilder retOut)
        {
            // String literals are interned, so this lock, the one in dxhySelectReJson and any
            // other lock on the literal "Jxfp" in the process share one monitor, and a modify and
            // a select never overlap.
            lock ("Jxfp")
            {
                return ModifyDb(dbName, pwd, strSql, retOut);
            }
        }

        public static int dxhySelectReJson(string dbName, string pwd, string strSql, StringBuilder retOut)
        {
            lock ("Jxfp")
            {
                return SelectReJson(dbName, pwd, strSql, retOut);
            }
        }
        #endregion

        #region 开票服务
        /// <summary>
        /// OnCreateEventLock, OnEventLock and OnEventUnLock are bare native calls; nothing here
        /// pairs a lock with its unlock, so each caller has to.
        /// </summary>
        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnCreateEventLock(string name);

        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnEventLock();

        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnEventUnLock();

        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnStartUp(string param, CallBack message, CallBack dialog);

        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnStopUp();

        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnHX51Check();

        /// <summary>
        /// response and attach are separate output buffers, each limited by the capacity the caller
        /// gives it.
        /// </summary>
        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnQueryEnterprise(string param, StringBuilder response, StringBuilder attach);

        [DllImport(Constants.FG_ORDER_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int OnQueryRegister(string param, StringBuilder response, StringBuilder attach);
        #endregion

        #region 销项采集
        [DllImport(Constants.LIB_BUS_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int is_complete(string taxno, string sph, StringBuilder detail);
        #endregion

        #region 进项采集
        [DllImport(Constants.JX_SDK_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int fpdk_zhfw_init(StringBuilder result);

        /// <summary>
        /// The three fpdk_zhfw_ calls share one parameter list: area, taxno, cerpwd, ptpwd, splx, a
        /// result buffer and a callback.
        /// </summary>
        [DllImport(Constants.JX_SDK_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int fpdk_zhfw_taxinfo(string area, string taxno, string cerpwd, string ptpwd, string splx, StringBuilder result, CallBack callback);

        [DllImport(Constants.JX_SDK_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int fpdk_zhfw_invoice(string area, string taxno, string cerpwd, string ptpwd, string splx, StringBuilder result, CallBack callback);

        [DllImport(Constants.JX_SDK_DLL, CallingConvention = CallingConvention.StdCall)]
        public static extern int fpdk_zhfw_customs(string area, string taxno, string cerpwd, string ptpwd, string splx, StringBuilder result, CallBack callback);
        #endregion

        /// <summary>
        /// Trims the working set of the process whose handle is passed, and returns false when that
        /// fails.
        /// </summary>
        [DllImport("psapi.dll")]
        public static extern bool EmptyWorkingSet(IntPtr hProcess);
    }
}
