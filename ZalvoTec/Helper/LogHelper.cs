using System;
using System.Reflection;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 日志：全部经 log4net 写出，输出位置由 B-BelreVo.exe.config 决定。
    /// </summary>
    public class LogHelper
    {
        public static log4net.ILog logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static void Logger(string msg)
        {
            logger.Info(msg);
        }

        /// <summary>
        /// 异常连同堆栈写为 ERROR。
        /// </summary>
        public static void Logger(Exception ex)
        {
            logger.Error(ex.Message, ex);
        }

        /// <summary>
        /// 在日志中写一行分段标记，便于查找名为 name 的流程从哪里开始。
        /// </summary>
        public static void Tail(string name)
        {
            logger.Info($"==================== {name} ====================");
        }
    }
}
