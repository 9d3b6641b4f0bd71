/*
 * Finds and ends processes by name through Process.GetProcessesByName.
 */
using System;
using System.Diagnostics;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 按进程名（不带 .exe；Mono 下托管程序为程序集名）查找、结束进程
    /// </summary>
    public class ProcessHelper
    {
        public static bool findProcess(string name)
        {
            // An empty array means no match, so any running instance gives true.
            return Process.GetProcessesByName(name).Length > 0;
        }

        /// <summary>
        /// 结束所有同名进程；已退出或无权结束的记日志后跳过。
        /// </summary>
        public static void KillProcess(string name)
        {
            foreach (Process p in Process.GetProcessesByName(name))
            {
                try
                {
                    // Kill requests termination and returns without waiting, so a caller that
                    // needs the process gone has to poll findProcess.
                    p.Kill();
                    LogHelper.Logger($"进程模块......(结束) {name}");
                }
                catch (Exception ex)
                {
                    LogHelper.Logger(ex);
                }
            }
        }
    }
}
