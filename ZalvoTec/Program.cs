/*
 * Entry point: configures log4net from the application config, then runs the main window on an STA
 * thread until it closes.
 */
global using MainExecute;
global using RalnoNix.HELPER;
using System;
using System.Windows.Forms;
using ZalvoTec.FormUI;

namespace ZalvoTec
{
    static class Program
    {
        /// <summary>
        /// 程序入口：日志按 B-BelreVo.exe.config 的 log4net 配置写入 ..\log，主窗口加载时启动各模块。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs before the form is created, so logging is ready for its startup code.
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
