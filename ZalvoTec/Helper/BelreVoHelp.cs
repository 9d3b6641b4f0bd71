/*
 * Groups static program-level actions. It reads the supplier's collection flags from the global
 * singleton and ends invoicing-software processes by name. It then polls until they have exited
 * and asks the open main form to restart.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZalvoTec.FormUI;
using ZalvoTec.Model;

namespace ZalvoTec.Helper
{
    /// <summary>
    /// 程序级操作：模块判断、关闭开票软件进程、重启
    /// </summary>
    public class BelreVoHelp
    {
        /// <summary>
        /// 供应商是否开通了销项或进项采集。
        /// </summary>
        public static bool IsContainCJModule()
        {
            GysInfo gys = GlobalInfo.GetInstance().mGysInfo;
            // Either flag matching its constant is enough for true.
            return gys.containXX == Constants.CONTAINS_XX || gys.containJX == Constants.CONTAINS_JX;
        }

        /// <summary>
        /// 关闭金税盘开票软件（V2、V3）进程。
        /// </summary>
        public static void AisionKill()
        {
            ProcessHelper.KillProcess("Aisino.Framework.Startup");
            ProcessHelper.KillProcess("skfp");
        }

        public static void KpSoftKill()
        {
            ProcessHelper.KillProcess(DeviceMonitor.KprjProcessName(SKDEV.DV_JSP));
        }

        public static void BWKill()
        {
            ProcessHelper.KillProcess(DeviceMonitor.KprjProcessName(SKDEV.DV_SKP));
        }

        public static void UkeyKill()
        {
            ProcessHelper.KillProcess(DeviceMonitor.KprjProcessName(SKDEV.DV_UKEY));
        }

        /// <summary>
        /// 确认 s.mrjbb 版本的开票软件已退出，最多等 5 秒；mode 为 1 时等待中再次结束它。
        /// 仍在运行时返回 -1，并把原因写入 result。
        /// </summary>
        public static int AisionRunCheck(SpInfo s, ref string result, int mode)
        {
            // Only the exact string "V2" selects the V2 process; any other value, null included,
            // checks skfp.
            string name = s.mrjbb == "V2" ? "Aisino.Framework.Startup" : "skfp";
            // At most 10 rounds of 500 ms, ending early once the process is gone; with mode 1 the
            // kill is re-sent each round, otherwise the loop only waits.
            for (int i = 0; i < 10 && ProcessHelper.findProcess(name); i++)
            {
                if (mode == 1)
                {
                    ProcessHelper.KillProcess(name);
                }
                Thread.Sleep(500);
            }
            // Checked once more after the last sleep, so a process that exits during the final
            // wait still counts as closed; on success result is left untouched.
            if (!ProcessHelper.findProcess(name))
            {
                return 0;
            }
            result = FGMESSAGE.FG_MSG_XXCJ_FIND_KPRJ;
            LogHelper.Logger($"销项模块......(检查) 开票软件 {name} 仍在运行");
            return -1;
        }

        /// <summary>
        /// 由打开的主窗口重启（frmMain.Restart）。
        /// </summary>
        public static void Restart(string type)
        {
            // Does nothing when no frmMain is open.
            Application.OpenForms.OfType<frmMain>().FirstOrDefault()?.Restart(type);
        }
    }
}
