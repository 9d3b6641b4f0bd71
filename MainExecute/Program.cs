/*
 * Entry point of the upgrade step. Main shows a progress dialog on a separate STA thread and runs
 * proc on the main thread. proc waits for the dialog and stops the running program. When the first
 * argument is absent or "0", it also runs the cleanup, copy and script steps before reopening the
 * program. An exception in those steps is written to info.txt, and the program is reopened anyway.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MainExecute.FormUI;
using MainExecute.Helper;
using Microsoft.Win32;

namespace MainExecute
{
    class Program
    {

        /// <summary>
        /// The loop polls until the dialog is usable. With upgrade "0" the dialog must be visible;
        /// otherwise only its handle must exist. The waiting branch does not sleep, so the loop
        /// spins.
        /// </summary>
        private static void proc(string upgrade)
        {
            bool wait = false;
            try
            {
                do
                {
                    if (!frmMessageBox.GetInstance().Visible && upgrade=="0")
                    {
                        wait = true;
                    }
                    else if (!frmMessageBox.GetInstance().IsHandleCreated)
                    {
                        wait = true;
                    }
                    else
                    {
                        wait = false;
                        frmMessageBox.GetInstance().updateMessage("正在停止方格进程");
                        SystemHelper.KillProcess("B-BelreVo");
                        Thread.Sleep(1000);
                        // For any other upgrade argument only the kill step runs, after which the
                        // dialog closes and the program restarts.
                        if (upgrade != "0") break;
                        frmMessageBox.GetInstance().updateMessage("正在读取工作路径");
                        // Pointing the current directory at the startup folder makes the helpers'
                        // relative paths, such as the config folder and the DLL copies, resolve
                        // against the install root.
                        System.Environment.CurrentDirectory = Application.StartupPath;
                        string workPath = System.IO.Directory.GetCurrentDirectory();
                        Thread.Sleep(1000);
                        frmMessageBox.GetInstance().updateMessage("正在删除过期文件");
                        FileHelper.DeleteOldDll(workPath);
                        FileHelper.DeleteOldStruct(workPath);
                        Thread.Sleep(1000);
                        frmMessageBox.GetInstance().updateMessage("正在安装字体");
                        SystemHelper.SetupFont();
                        Thread.Sleep(1000);
                        frmMessageBox.GetInstance().updateMessage("正在更新桌面快捷方式");
                        SystemHelper.DesktopLink(workPath);
                        Thread.Sleep(1000);
                        frmMessageBox.GetInstance().updateMessage("正在拷贝升级文件");
                        // Order matters here. Old files are removed before employ is copied over
                        // the root. Scripts run after that copy, which may bring new .sql files
                        // into the root. employ is removed only after its version file has been
                        // copied.
                        FileHelper.CopyDirectory(workPath + "\\employ", workPath);
                        Thread.Sleep(1000);
                        frmMessageBox.GetInstance().updateMessage("正在执行数据库脚本");
                        DbHelper.ShellSQL(workPath);
                        Thread.Sleep(1000);
                        frmMessageBox.GetInstance().updateMessage("正在更新软件版本号");
                        FileHelper.CopyFile(workPath + @"\employ\version", workPath + "\\version");
                        Thread.Sleep(1000);
                        frmMessageBox.GetInstance().updateMessage("正在完成软件升级");
                        FileHelper.DeleteDir(workPath + @"\employ");
                        Thread.Sleep(1000);
                    }
                } while (wait);
            }
            catch (Exception ex)
            {
                // Create empties an older log, so only this failure is left in it.
                var fs = System.IO.File.Open("info.txt", System.IO.FileMode.Create);
                byte[] bs = Encoding.Default.GetBytes(ex.ToString());
                fs.Write(bs, 0, bs.Length);
                fs.Flush();
                fs.Close();
                frmMessageBox.GetInstance().updateMessage("升级出现异常，正在回退");
                Thread.Sleep(1000);
            }

            frmMessageBox.GetInstance().CloseDialog();
            SystemHelper.OpenBelreVo();
        }
        static void Main(string[] args)
        {
            try
            {
                string upgrade = "0";

                if (args != null && args.Length != 0)
                {
                    upgrade = args[0];
                }

                // The dialog runs modally on its own STA thread, so it pumps messages while proc
                // works. As a background thread, it does not keep the process alive.
                Thread t = new Thread(() =>
                {
                    if (!frmMessageBox.GetInstance().Visible)
                    {
                        frmMessageBox.GetInstance().ShowDialog();
                    }
                })
                {
                    IsBackground = true
                };

                t.SetApartmentState(ApartmentState.STA);
                t.Start();

                proc(upgrade);
            }
            catch (Exception)
            {
            }  
        }
    }
}
