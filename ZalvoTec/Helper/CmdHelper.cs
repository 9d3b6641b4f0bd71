/*
 * Runs an external program without a window and blocks the calling thread until it exits, logging
 * the command line and the exit code.
 */
using System.Diagnostics;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 运行外部程序
    /// </summary>
    public class CmdHelper
    {
        /// <summary>
        /// 不显示窗口运行 exe，等它退出后返回。
        /// </summary>
        public void RunProcessCmd(string exe, string args)
        {
            LogHelper.Logger($"开票模块......(运行) {exe} {args}");
            // CreateNoWindow only takes effect when UseShellExecute is false.
            using (Process p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, CreateNoWindow = true }))
            {
                p.WaitForExit();
                LogHelper.Logger($"开票模块......(运行) {exe} 退出码 {p.ExitCode}");
            }
        }
    }
}
