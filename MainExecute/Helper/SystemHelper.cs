/*
 * Windows helpers used by the upgrade. They resolve the all-users desktop through SHGetFolderPath,
 * test for and copy in a bundled font, start or kill processes, and create or read .lnk shortcuts
 * through the WSH COM library. DesktopLink combines these with ConfigHelper's product name to
 * decide whether a shortcut to bin is needed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing.Text;
using System.Drawing;

namespace MainExecute.Helper
{
    class SystemHelper
    {
        private const int MAX_PATH = 260;
        /// <summary>
        /// CSIDL value for the desktop folder shared by all users.
        /// </summary>
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019;
        [DllImport("shfolder.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);
        /// <summary>
        /// Fills a MAX_PATH buffer with the folder path. The returned HRESULT is not checked.
        /// </summary>
        public static string GetAllUsersDesktopFolderPath()
        {
            StringBuilder s = new StringBuilder(MAX_PATH);
            SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DESKTOPDIRECTORY, IntPtr.Zero, 0, s);
            return s.ToString();
        }

        /// <summary>
        /// Builds a 10-point Font with that name. GDI+ substitutes another family when the name is
        /// not installed, so a differing Name means the font is missing. Any exception also counts
        /// as missing.
        /// </summary>
        public static bool CheckSysFontExisting(string fontName = "苹方-港")
        {
            try
            {
                //直接检查fontname是否可以获取字体 异常则安装
                using (Font f = new Font(@fontName, 10F))
                if (f.Name != fontName)
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs path\cmdFile hidden, with path as the working folder, and blocks until it exits.
        /// </summary>
        public static void RunCmd(string cmdFile, string path)
        {
            Process proc = new Process
            {
                StartInfo =
                {
                    WorkingDirectory = path,
                    FileName = path + "\\" + cmdFile,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true
                }
            };
            proc.Start();
            proc.WaitForExit();

            var exitValue = proc.ExitCode;
            proc.Dispose();
        }
        
        /// <summary>
        /// Kills every running process with exactly this name, given without .exe. Kill does not
        /// wait for the process to end, which is why proc sleeps afterwards.
        /// </summary>
        public static void KillProcess(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            foreach (Process p in processes)
            {
                if (p.ProcessName == processName)
                {
                    p.Kill();
                }
            }
        }
        /// <summary>
        /// Writes directory\shortcutName.lnk pointing at targetPath, starting in the target's
        /// folder with a normal window. A blank iconLocation falls back to the target's own icon.
        /// </summary>
        public static void CreateShortcut(string directory, string shortcutName, string targetPath, string description = null, string iconLocation = null)
        {
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            string shortcutPath = Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);//创建快捷方式对象

            shortcut.TargetPath = targetPath;//指定目标路径
            shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);//设置起始位置
            shortcut.WindowStyle = 1;//设置运行方式，默认为常规窗口
            shortcut.Description = description;//设置备注
            shortcut.IconLocation = string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation;//设置图标路径
            shortcut.Save();//保存快捷方式
        }
        /// <summary>
        /// Returns the target of an existing shortcut file, or an empty string when no such file
        /// exists.
        /// </summary>
        public static string FindLnkPath(string path)
        {
            if (File.Exists(path))
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(path);//创建快捷方式对象
                return shortcut.TargetPath;
            }

            return "";
        }
        /// <summary>
        /// Creates a user-desktop shortcut named after the product when neither the user desktop
        /// nor the all-users desktop has one. It also rewrites the user shortcut when either
        /// existing shortcut's target lacks "bin".
        /// </summary>
        public static void DesktopLink(string workPath)
        {
            string ProName = "方格开票";
            ProName = ConfigHelper.GetProductName();
            string userDpath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            string alluseDpath = GetAllUsersDesktopFolderPath();
            string target = workPath + "\\bin\\B-BelreVo.exe";
            string icon = workPath + "\\bin\\logo.ico";
            string userPath = FindLnkPath(userDpath + "\\" + ProName + ".lnk");
            string allUserpath = FindLnkPath(alluseDpath + "\\" + ProName + ".lnk");
            if (!string.IsNullOrEmpty(userPath) || !string.IsNullOrEmpty(allUserpath))
            {
            }
            else
            {
                //创建
                CreateShortcut(userDpath, ProName, target, "", icon);
            }


            // && binds tighter than ||, so this reads as (user link exists and lacks bin) or
            // (all-users link exists and lacks bin). Example: an all-users link to C:\app\x.exe
            // triggers a new user link to the executable under C:\app\bin.
            if (!string.IsNullOrEmpty(userPath) && !userPath.Contains("bin") || !string.IsNullOrEmpty(allUserpath) && !allUserpath.Contains("bin"))
            {
                //把原来的删掉再创建新的  因为 老目录不存在bin
                CreateShortcut(userDpath, ProName, target, "", icon);
            }
            
        }
        public static void SetupFont()
        {
            var currentFontFile = Directory.GetCurrentDirectory() + "\\bin\\UI\\font\\";
            // 字体已安装或没有字体文件夹时跳过；否则把文件夹里的字体拷进系统字体目录
            if (CheckSysFontExisting() || !Directory.Exists(currentFontFile))
            {
                return;
            }
            // Copies each bundled font file into the system Fonts folder unless a file of that
            // name is already present.
            string fontsPath = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            Directory.CreateDirectory(fontsPath);
            foreach (string font in Directory.GetFiles(currentFontFile))
            {
                string target = Path.Combine(fontsPath, Path.GetFileName(font));
                if (!File.Exists(target))
                {
                    File.Copy(font, target);
                }
            }
        }

        /// <summary>
        /// Starts the executable under bin in the application base folder, with bin as the working
        /// folder, and returns without waiting.
        /// </summary>
        public static void OpenBelreVo()
        {
            //启动进程    
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"bin/B-BelreVo.exe", "")
            {
                WorkingDirectory = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"bin"
            };

            p.Start();
        }

    }
}
