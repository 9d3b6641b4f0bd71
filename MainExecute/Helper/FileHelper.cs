/*
 * File-system helpers for the upgrade. They recursively copy an upgrade folder over the install,
 * delete listed leftover files and folders while swallowing errors, and find files by extension
 * while dropping names that contain a "~$" marker. They also test through the Win32 _lopen call
 * whether a file can be opened, and write log text to a stream. CheckFileEx passes its matches
 * through ClearTemporary, and CopyDirectory consults FileIsUsed before recursing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace MainExecute.Helper
{
    class FileHelper
    {
        [DllImport("kernel32.dll")]
        private static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// OF_READWRITE asks for read/write access and OF_SHARE_DENY_NONE denies nothing to other
        /// handles. A failed open therefore points to the file being held in a way that blocks
        /// sharing.
        /// </summary>
        private const int OF_READWRITE = 2;
        private const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// The value _lopen returns when it cannot open the file.
        /// </summary>
        private static readonly IntPtr HFILE_ERROR = new IntPtr(-1);
        /// <summary>
        /// Copies the contents of srcPath into destPath, creating missing subfolders and
        /// overwriting files with the same name. It returns true whenever it finishes, and any IO
        /// exception propagates to the caller.
        /// </summary>
        public static bool CopyDirectory(string srcPath, string destPath)
        {
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //获取目录下（不包含子目录）的文件和子目录
            foreach (FileSystemInfo i in fileinfo)
            {
                if (i is DirectoryInfo)     //判断是否文件夹
                {
                    if (!Directory.Exists(destPath + "\\" + i.Name))
                    {
                        Directory.CreateDirectory(destPath + "\\" + i.Name);   //目标目录下不存在此文件夹即创建子文件夹
                    }
                    if (!FileIsUsed(destPath + "\\" + i.Name))
                    {
                        // Recursion descends once per subfolder, so the whole tree below srcPath
                        // is copied. Paths are joined with a backslash.
                        CopyDirectory(i.FullName, destPath + "\\" + i.Name);    //递归调用复制子文件夹
                    }
                     
                }
                else
                {
                    // A file named exactly version is skipped at every level. Program copies the
                    // top-level version file in a later, separate step.
                    if (i.Name != "version")
                    {
                        File.Copy(i.FullName, destPath + "\\" + i.Name, true);      //不等于文件夹即复制文件，true表示可以覆盖同名文件
                    }
                    
                }
            }
            return true;
        }
        /// <summary>
        /// Overwrites desPath only when srcPath exists. A missing source is skipped silently, while
        /// other copy errors propagate.
        /// </summary>
        public static void CopyFile(string srcPath,string desPath)
        {
            if (File.Exists(srcPath))
            {
                File.Copy(srcPath, desPath, true);
            }
        }
        /// <summary>
        /// Removes one file if present and swallows every exception, so a locked or protected file
        /// is simply left in place.
        /// </summary>
        public static void DeleteFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Empties srcPath and then removes the folder itself. An exception at any item stops the
        /// rest and is swallowed, so the folder can remain partly deleted. A missing folder throws
        /// while listing and is ignored the same way.
        /// </summary>
        public static void DeleteDirectory(string srcPath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //获取目录下（不包含子目录）的文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)     //判断是否文件夹
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true);          //删除子目录和文件
                    }
                    else
                    {
                        File.Delete(i.FullName);      //删除指定文件
                    }
                }
                if (Directory.Exists(srcPath))
                {
                    // A non-recursive delete needs an empty folder, which the loop above provides
                    // once it has run to the end.
                    Directory.Delete(srcPath);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Works like DeleteDirectory but keeps srcPath itself and catches nothing, so a missing
        /// folder or a locked file reaches the caller.
        /// </summary>
        public static void DeleteDir(string srcPath)
        {
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //获取目录下（不包含子目录）的文件和子目录
            foreach (FileSystemInfo i in fileinfo)
            {
                if (i is DirectoryInfo)     //判断是否文件夹
                {
                    DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                    subdir.Delete(true);          //删除子目录和文件
                }
                else
                {
                    File.Delete(i.FullName);      //删除指定文件
                }
            }
        }
        /// <summary>
        /// Drops every path whose file name, the text after the last backslash, contains fistChar.
        /// With no backslash, LastIndexOf gives -1 and the whole path is tested. Example:
        /// C:\w\~$a.sql is dropped and C:\w\a.sql is kept.
        /// </summary>
        private static string[] ClearTemporary(string[] paths,string fistChar = "~$")
        {
            List<string> newPaths = new List<string>();
            try
            {
                for (int i = 0; i < paths.Length; i++)
                {
                    //去除文件名
                    var index = paths[i].LastIndexOf('\\');

                    if (!paths[i].Substring(index + 1).Contains(fistChar))
                    {
                        newPaths.Add(paths[i]);
                    }
                }

                return newPaths.ToArray();
            }
            catch (Exception)
            {
                // A null paths array lands here and yields whatever was gathered, which is an
                // empty array.
                return newPaths.ToArray();
            }
        }
        /// <summary>
        /// Lists files directly in folderPath, without subfolders, whose extension equals one of
        /// the comma-separated entries in ex. The extension is taken from the last dot of the full
        /// path and keeps its dot, and the comparison is case-sensitive. Example: ex ".sql,.txt"
        /// matches a.sql but not a.SQL.
        /// </summary>
        public static string[] CheckFileEx(string folderPath, string ex)
        {
            List<string> files = new List<string>();
            try
            {
                var fileNames = Directory.GetFiles(folderPath);
                for (int i = 0; i < fileNames.Length; i++)
                {
                    int index = fileNames[i].LastIndexOf('.');
                    if (index >= 0)
                    {
                        var extension = fileNames[i].Substring(index);//获取扩展名，包含（.）
                        bool isFile = false;
                        foreach (string item in ex.Split(','))
                        {
                            if (extension == item)
                            {
                                isFile = true;
                                break;
                            }
                        }
                        if (isFile)
                        {
                            files.Add(fileNames[i]);
                        }
                    }
                }
            }
            catch (Exception)
            { 
            }
            // A missing or unreadable folder is swallowed and gives an empty result.
            return ClearTemporary(files.ToArray());
        }

        /// <summary>
        /// Returns true only when the file exists but _lopen reports an error. A missing file or a
        /// thrown exception gives false.
        /// </summary>
        public static bool FileIsUsed(string vFileName)
        {
            var value = false;
            try
            {
                if (!File.Exists(vFileName))
                {
                    return false;
                }
                IntPtr vHandle = _lopen(vFileName, OF_READWRITE | OF_SHARE_DENY_NONE);
                if (vHandle == HFILE_ERROR)
                {
                    value = true;
                }
                CloseHandle(vHandle);
            }
            catch (Exception)
            {
            }
            return value;
        }

        /// <summary>
        /// Removes files and folders of an older layout from the install root, swallowing errors on
        /// each one. It also copies two runtime DLLs out of bin.
        /// </summary>
        public static void DeleteOldStruct(string path)
        {
            DeleteFile(path + "\\B-BelreVo.exe");
            DeleteFile(path + "\\fgOrderPro.dll");
            DeleteFile(path + @"\api-ms-win-core-synch-l1-1-0.dll");
            DeleteFile(path + @"\api-ms-win-core-synch-l1-2-0.dll");
            DeleteFile(path + @"\api-ms-win-core-sysinfo-l1-1-0.dll");
            DeleteFile(path + @"\api-ms-win-core-timezone-l1-1-0.dll");
            DeleteFile(path + @"\api-ms-win-crt-private-l1-1-0.dll");
            DeleteFile(path + @"\libssl-1_1.dll");

            // The relative destinations resolve against the current directory. Program sets this
            // to the startup folder before passing it in as path, so the DLLs land in the install
            // root.
            CopyFile(path + "\\bin\\msvcp100.dll", "msvcp100.dll");
            CopyFile(path + "\\bin\\msvcr100.dll", "msvcr100.dll");

            DeleteFile(path + @"\msvcr120.dll");
            DeleteFile(path + @"\paho-mqtt3a.dll");
            DeleteFile(path + @"\paho-mqtt3as.dll");
            DeleteFile(path + @"\paho-mqtt3c.dll");
            DeleteFile(path + @"\paho-mqtt3cs.dll");
            DeleteFile(path + @"\pthreadVC2.dll");
            DeleteFile(path + @"\sqlite3.dll");
            DeleteFile(path + @"\ssleay32.dll");
            DeleteFile(path + @"\FpParse.dll");
            DeleteFile(path + @"\ICSharpCode.SharpZipLib.dll");
            DeleteFile(path + @"\Newtonsoft.Json.dll");
            DeleteFile(path + @"\Org.Mentalis.Security.dll");
            DeleteFile(path + @"\SevenZipSharp.dll");
            DeleteFile(path + @"\SimilarToast.dll");
            DeleteFile(path + @"\SkDev.dll");
            DeleteFile(path + @"\Tamir.SharpSSH.dll");
            DeleteFile(path + @"\MaskEx.dll");
            DeleteFile(path + @"\log4net.dll");
            DeleteFile(path + @"\config.xml");
            DeleteFile(path + @"\libeay32.dll");
            DeleteFile(path + @"\libcrypto-1_1.dll");
            DeleteFile(path + @"\DiffieHellman.dll");
            DeleteFile(path + @"\libcrypto-1_1.dll");
            DeleteFile(path + @"\ContainSXB");
            DeleteFile(path + @"\B-BelreVo.pdb");
            DeleteFile(path + @"\zjver.ini");
            DeleteFile(path + @"\TextBoxEx.dll");
            DeleteFile(path + @"\7z.dll");
            DeleteFile(path + @"\fgkp.dll");
            DeleteFile(path + @"\Elrania.Client.Lib.Update.dll");
            DeleteFile(path + @"\B-BelreVo.exe.config");
            DeleteFile(path + @"\Compress.Info.dll");
            DeleteFile(path + @"\Compress.LZMA.dll");
            DeleteFile(path + @"\Compress.UPK.dll");
            DeleteFile(path + @"\logo.ico");
            DeleteFile(path + @"\MainExecute.pdb");
            DeleteFile(path + @"\poslog_invoice");
            // Folders go through DeleteDirectory, which also swallows errors, so an absent folder
            // is ignored.
            DeleteDirectory(path + @"\sxb");
            DeleteFile(path + @"\Fpbm.dll"); 

            DeleteDirectory(path + @"\001");
            DeleteDirectory(path + @"\002");
            DeleteDirectory(path + @"\ca");
            DeleteDirectory(path + @"\devcon");
            DeleteDirectory(path + @"\kp");
            DeleteDirectory(path + @"\ofd");
        }

        /// <summary>
        /// Deletes a further set of leftover files from the install root and core\fg, then moves
        /// SPBM.db into the 001 subfolder.
        /// </summary>
        public static void DeleteOldDll(string path)
        {
            DeleteFile(path + @"\cssssssign.cer");
            DeleteFile(path + @"\CustomSDK.dll");
            DeleteFile(path + @"\CustomSDK71.dll");
            DeleteFile(path + @"\engine_pkcs11.dll");
            DeleteFile(path + @"\enumusbdevice.dll");
            DeleteFile(path + @"\kvgr.dll");
            DeleteFile(path + @"\libltdl3.dll");
            DeleteFile(path + @"\libp11.dll");
            DeleteFile(path + @"\mfc42.dll");
            DeleteFile(path + @"\MFC71.dll");
            DeleteFile(path + @"\mpoe.dll");
            DeleteFile(path + @"\msvcp71.dll");
            DeleteFile(path + @"\MSVCR70.DLL");
            DeleteFile(path + @"\msvcr71.dll");
            DeleteFile(path + @"\msvcr90.dll");
            DeleteFile(path + @"\MSVCRTD.DLL");
            DeleteFile(path + @"\NISEC_SKP.dll");
            DeleteFile(path + @"\NISEC_SKPCOM.dll");
            DeleteFile(path + @"\ofcu.dll");
            DeleteFile(path + @"\pkgm.dll");
            DeleteFile(path + @"\pong.dll");
            DeleteFile(path + @"\PrintDll.dll");
            DeleteFile(path + @"\QRGenerator.dll");
            DeleteFile(path + @"\sqlite3e.dll");
            DeleteFile(path + @"\pkgm.dll");
            DeleteFile(path + @"\pong.dll");
            DeleteFile(path + @"\PrintDll.dll");
            DeleteFile(path + @"\QRGenerator.dll");
            DeleteFile(path + @"\sqlite3e.dll");
            DeleteFile(path + @"\Token.dll");
            DeleteFile(path + @"\Utility.dll");
            DeleteFile(path + @"\ZssLd.dll");
            DeleteFile(path + @"\core\fg\ssleay32.dll");
            DeleteFile(path + @"\core\fg\libeay32.dll");

            // The copy comes before the delete so that the database survives. CopyFile skips a
            // missing source, and File.Copy throws if the 001 folder does not exist. That
            // exception leaves the method before the original is deleted.
            CopyFile(path + @"\SPBM.db", path + @"\001\SPBM.db");//备份数据库到对应路径
            DeleteFile(path + @"\SPBM.db");
        }

        /// <summary>
        /// Create empties an existing log, so no older text is left after the new one.
        /// </summary>
        public static void OpenLog(string file,ref FileStream fs)
        {
             // The caller owns the opened stream and must close it.
             fs = File.Open(@file, FileMode.Create);
        }
        /// <summary>
        /// Encodes msg with Encoding.Default and flushes after each write, so the text reaches the
        /// file even if the stream is never closed.
        /// </summary>
        public static void WriteLog(FileStream fs,string msg)
        {
            byte[] bs = Encoding.Default.GetBytes(msg);
            fs.Write(bs, 0, bs.Length);
            fs.Flush();
        }
    }
}
