/*
 * Wraps one shared log4net logger named after LogHelper. Debug reloads config.xml from the startup
 * folder on every call and writes only when OpenLog is "1"; Error and Warning pass every message
 * to the logger.
 */
using System.Reflection;

namespace RalnoNix.HELPER
{
    class LogHelper
    {
        public static log4net.ILog logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        public static void Debug(object msg)
        {
            var config = ConfigHelper.LoadFile("config.xml");
            if (config != null && config.GetConfigValue("OpenLog") == "1")
            {
                logger.Debug(msg);
            }
        }
        /// <summary>
        /// 日志
        /// </summary>
        /// <param name="msg"></param>
        public static void Error(object msg)
        {
            logger.Error(msg);
        }

        public static void Warning(object msg)
        {
            logger.Warn(msg);
        }
    }
}
