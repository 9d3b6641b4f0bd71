/*
 * Static file-system utilities: reading and writing text, copying files and whole directory trees,
 * emptying directories, filtering a folder by extension, detecting files held open by other
 * processes through the Win32 _lopen call, and picking update package names newer than a client
 * version. Apart from constants and the native declarations, the methods share no state. Many
 * catch exceptions and log them through LogHelper.logger directly, so those entries skip the
 * OpenLog switch that LogHelper.Debug applies; others rethrow or let exceptions through. What each
 * method returns after an error differs, as noted at each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;

namespace RalnoNix.HELPER
{
    public class FileHelper
    {
        /// <summary>
        /// 保存文本文件
        /// </summary>
        /// <param name="path">文件名（包括路径）</param>
        /// <param name="fileTxt">保存的内容</param>
        public static void WriteFile(string path, string fileTxt)
        {
            // Encoding.UTF8 writes a byte-order mark before the text, and any existing file is
            // replaced.
            File.WriteAllText(path, fileTxt, Encoding.UTF8);
        }

        /// <summary>
        /// 读取文本文件
        /// </summary>
        /// <param name="fileName">文件名（包括路径）</param>
        /// <returns></returns>
        public static string ReadFile(string fileName)
        {
            // Set to 1 only when the read-only flag was cleared, so the finally block knows to
            // restore the attributes.
            int isHide = 0;
            // A read-only flag is cleared before opening and the attributes are set back
            // afterwards, also when the read throws.
            FileAttributes attributes = File.GetAttributes(fileName);
            // The enum's text lists all set flags, e.g. "ReadOnly, Archive", so the substring test
            // finds ReadOnly among them.
            if (attributes.ToString().IndexOf("ReadOnly") != -1)
            {
                // Normal clears every flag, not only ReadOnly; the finally block puts the saved
                // set back.
                File.SetAttributes(@fileName, FileAttributes.Normal);
                isHide = 1;
            }
            byte[] bts;
            try
            {
                // FileMode.Open without a FileAccess argument asks for read-write access, which is
                // why a read-only file must be unlocked first.
                using (FileStream fsRead = new FileStream(@fileName, FileMode.Open))
                {
                    bts = new byte[fsRead.Length];
                    fsRead.Read(bts, 0, bts.Length);
                }
            }
            finally
            {
                if (isHide == 1)
                {
                    File.SetAttributes(@fileName, attributes);
                    isHide = 0;
                }
            }
            // Decodes UTF-8, as WriteFile writes it, without its byte-order mark.
            return Encoding.UTF8.GetString(bts).TrimStart('\uFEFF');
        }

        public static List<string> ReadFileLine(string fileName)
        {
            List<string> list = new List<string>();
            try
            {
                using (FileStream fsRead = new FileStream(@fileName, FileMode.Open, FileAccess.Read))
                {
                    // Encoding.Default is the system code page, unlike ReadFile's UTF-8; this
                    // StreamReader constructor still detects a byte-order mark, so UTF-8 files
                    // with one are read correctly.
                    StreamReader sr = new StreamReader(fsRead, Encoding.Default);
                    fsRead.Seek(0, SeekOrigin.Begin);
                    string line = sr.ReadLine();
                    // Empty lines are returned too; reading stops at the end of the file.
                    while (line != null)
                    {
                        list.Add(line);
                        line = sr.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                // On error the lines read so far are returned; a missing file gives an empty list.
                LogHelper.logger.Error(ex);
            }
            return list;
        }

        public static void WriteBrowser(string path)
        {
            RegistryKey key1 = Registry.ClassesRoot.OpenSubKey("http\\shell\\open\\command\\");
            // The path is logged with forward slashes.
            string currentUserDefaultBrowserPath = key1.GetValue("").ToString(); LogHelper.logger.Debug(path.Replace("\\", "/"));
            key1.Close();
            // Process.Start with a single string hands the path to the shell, so a URL or document
            // opens in its registered handler.
            Process.Start(path);
        }


        /// <summary>
        /// 复制文件文件夹是 srcPath ,目标文件夹 destPath
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="destPath"></param>
        /// <returns></returns>
        public static void CopyFile(string srcPath, string desPath)
        {
            bool b = true;//是否覆盖目标文件
            // Overwriting is on, so an existing target is replaced; the destination folder must
            // already exist or File.Copy throws.
            File.Copy(srcPath, desPath, b);
        }

        /// <summary>
        /// 获取文件的大小（字节）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static double ReadFileSize(string fileName)
        {
            FileInfo fi = new FileInfo(fileName);
            // Length throws FileNotFoundException for a missing file; the whole byte count is
            // returned as a double.
            return fi.Length;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filePath"></param>
        public static void DeleteFile(string filePath)
        {
            try
            {
                LogHelper.logger.Debug(filePath);
                // A missing file is a no-op; only the exception message is logged, not the stack.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                LogHelper.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="srcPath"></param>
        public static void DeleteDir(string srcPath)
        {
            try
            {
                // Deletes the contents of srcPath but keeps the folder itself; the first failure
                // ends the loop, leaving the remaining entries in place, and is only logged.
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录  
                foreach (FileSystemInfo fsys in fileinfo)
                {
                    if (fsys is DirectoryInfo)
                    {
                        DirectoryInfo subdir = new DirectoryInfo(fsys.FullName);
                        // Delete(true) removes the subdirectory with everything beneath it.
                        subdir.Delete(true);          //删除子目录和文件  
                    }
                    else
                    {
                        File.Delete(fsys.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// 检测文件扩展名，过滤临时文件
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static string[] CheckFileEx(string folderPath, string ex)
        {
            List<string> list = new List<string>();
            try
            {
                string[] fileNames = Directory.GetFiles(folderPath);
                for (int i = 0; i < fileNames.Length; i++)
                {
                    // A file name without a dot has no extension and matches nothing.
                    int index = fileNames[i].LastIndexOf('.');
                    string ext = index < 0 ? "" : fileNames[i].Substring(index);
                    bool status = false;

                    // The list is split again for every file; a null ex throws here, and the catch
                    // returns whatever matched before.
                    string[] exArray = ex.Split(',');
                    foreach (string e in exArray)
                    {
                        if (ext == e)
                        {
                            status = true;
                            break;
                        }
                    }
                    if (status)
                    {
                        list.Add(fileNames[i]);
                    }
                }
                // Office-style lock files, e.g. "C:\d\~$report.xlsx", match the extension and are
                // removed by ClearTemporary.
                return ClearTemporary(list.ToArray());
            }
            catch (Exception ex1)
            {
                LogHelper.logger.Error(ex1);
                // After an error the files collected so far still go through the same filter.
                return ClearTemporary(list.ToArray());
            }
        }

        /// <summary>
        /// Drops a path when its file-name part, after the last backslash, contains fistChar
        /// anywhere; a path without a backslash gives index -1, so the whole string is tested.
        /// </summary>
        private static string[] ClearTemporary(string[] paths, string fistChar = "~$")
        {
            List<string> result = new List<string>();
            try
            {
                for (int i = 0; i < paths.Length; i++)
                {
                    int index = paths[i].LastIndexOf('\\');
                    if (!paths[i].Substring(index + 1).Contains(fistChar))
                    { 
                    result.Add(paths[i]);
                     }
                }
                return result.ToArray();
            }
            catch (Exception)
            {
                return result.ToArray();
            }
        }


        #region 文件是否打开

        //文件打开模式
        private const int OF_READWRITE = 2;
        //以共享方式打开文件
        private const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// _lopen returns -1 when the open fails.
        /// </summary>
        static readonly IntPtr HFILE_ERROR = new IntPtr(-1);


        /// <summary>
        /// Legacy kernel32 open call taking OF_ mode flags; the handle it returns must be closed
        /// with CloseHandle.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr _lopen(string lpPathName, int iReadWrite);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// 检测单个文件是否被打开
        /// </summary>
        /// <param name="path"></param>
        /// <returns>1、已经存在，且未被打开，2，已经存在，且被打开，0，未存在</returns>
        public static int IsFileOpen(string path)
        {
            string fileName = path;
            int isReadOnly = 0;
            if (!File.Exists(fileName))
            {
                return 0;
            }
            FileAttributes attributes = File.GetAttributes(fileName);
            if (attributes.ToString().IndexOf("ReadOnly") != -1)
            {
                File.SetAttributes(@fileName, FileAttributes.Normal);
                isReadOnly = 1;
            }
            // OF_SHARE_DENY_NONE locks nobody else out, so the open fails when another process
            // holds the file without sharing, or for other reasons such as permissions; every
            // failure is reported as open (2).
            IntPtr vHandle = _lopen(fileName, OF_READWRITE | OF_SHARE_DENY_NONE);
            if (vHandle == HFILE_ERROR)
            {
                if (isReadOnly == 1)
                {
                    File.SetAttributes(@fileName, attributes);
                }
                return 2;
            }
            // The handle is used only as a test and is closed straight away.
            CloseHandle(vHandle);
            if (isReadOnly == 1)
            {
                File.SetAttributes(@fileName, attributes);
                isReadOnly = 0;
            }
            return 1;
        }

        /// <summary>
        /// 检测多个文件是否被打开
        /// </summary>
        /// <param name="paths"></param>
        /// <returns>1、未打开，2，存在打开的</returns>
        public static int IsFileOpen(string[] paths)
        {
            try
            {
                foreach (string item in paths)
                {
                    // A missing file is not open, as in the single-path version; read-only files
                    // are not handled.
                    if (!File.Exists(item))
                    {
                        continue;
                    }
                    IntPtr vHandle = _lopen(item, OF_READWRITE | OF_SHARE_DENY_NONE);
                    if (vHandle == HFILE_ERROR)
                    {
                        return 2;
                    }
                    CloseHandle(vHandle);
                }
                return 1;
            }
            catch (Exception ex)
            {
                LogHelper.logger.Debug("检测文件占用异常：" + ex);
                return 2;
            }
        }

        /// <summary>
        /// 查询打开的数量
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public static int FileOpenCount(string[] paths)
        {
            int status = 0;
            try
            {
                foreach (string item in paths)
                {
                    IntPtr vHandle = _lopen(item, OF_READWRITE | OF_SHARE_DENY_NONE);
                    if (vHandle == HFILE_ERROR)
                    {
                        status += 1;
                    }
                    CloseHandle(vHandle);

                }
                return status;
            }
            catch (Exception ex)
            {
                LogHelper.logger.Debug("检测文件占用异常：" + ex);
                return 0;
            }
        }

        /// <summary>
        /// 检测文件是否被打开
        /// </summary>
        /// <param name="vFileName"></param>
        /// <returns></returns>
        public static bool FileIsUsed(string vFileName)
        {
            bool result = false;
            try
            {
                if (!File.Exists(vFileName)) { return false; }
                IntPtr vHandle = _lopen(vFileName, OF_READWRITE | OF_SHARE_DENY_NONE);
                if (vHandle == HFILE_ERROR)
                {
                    result = true;
                }
                CloseHandle(vHandle);
            }
            catch (Exception ex)
            {
                LogHelper.logger.Debug("检测文件占用异常：" + ex);
            }
            return result;
        }


        #endregion

        /// <summary>
        /// 删除文件夹
        /// </summary>
        public static void DelectDir(string srcPath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录  
                foreach (FileSystemInfo fsys in fileinfo)
                {
                    if (fsys is DirectoryInfo)
                    {
                        DirectoryInfo subdir = new DirectoryInfo(fsys.FullName);
                        subdir.Delete(true);          //删除子目录和文件  
                    }
                    else
                    {
                        File.Delete(fsys.FullName);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns "&lt;version&gt;_1.upk" for each name newer than version, in ascending order;
        /// e.g. version "1.0" with ["1.10", "1.9", "x"] gives ["1.9_1.upk", "1.10_1.upk"] and
        /// lastVersion "1.10". A version that new Version rejects throws, and the swallowed
        /// exception leaves the list empty and lastVersion unchanged.
        /// </summary>
        public static List<string> FilterFileOrderBy2(List<string> fileNameList, string version, ref string isForse, ref string lastVersion)
        {
            List<string> list = new List<string>();
            try
            {
                System.Version ver = new Version(version);
                // Ordering is by version, so "1.9" comes before "1.10" and lastVersion ends as the
                // highest one; names that are no version come first and are skipped.
                fileNameList = fileNameList.OrderBy(i => System.Version.TryParse(i, out Version v) ? v : new Version()).ThenBy(i => i).ToList();
                foreach (var item in fileNameList)
                {
                    System.Version ver2 = new System.Version();
                    if (System.Version.TryParse(item, out ver2) && ver < ver2)
                    {
                        lastVersion = item;
                        string name = item.Trim() + "_1.upk";
                        list.Add(name);
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// 过滤7z 文件
        /// </summary>
        /// <param name="fileNameList"></param>
        /// <param name="version">客户端版本</param>
        /// <param name="isForse">是否强制更新</param>
        /// <param name="lastVersion"></param>
        /// <returns></returns>
        public static List<string> FilterFileOrderBy(List<string> fileNameList, string version, ref string isForse, ref string lastVersion)
        {
            List<string> list = new List<string>();
            try
            {
                System.Version ver = new Version(version);
                // The sort key is the text before the first underscore; names it cannot parse get
                // int.MaxValue and so sort after every real version.
                fileNameList = fileNameList.OrderBy(i => System.Version.TryParse(i.Split('_')[0], out Version v) ? v : new Version(int.MaxValue, 0)).ThenBy(i => i).ToList();
                foreach (var item in fileNameList)
                {
                    if (item.Contains(".7z"))
                    {
                        string strVer = item.Substring(0, item.IndexOf(".7z"));
                        // "_1" is tried before "_0", and the version is cut at the first
                        // occurrence, e.g. "2.0_1" becomes "2.0".
                        if (strVer.Contains("_1"))
                        {
                            strVer = strVer.Substring(0, strVer.IndexOf("_1"));
                        }
                        else if (strVer.Contains("_0"))
                        {
                            strVer = strVer.Substring(0, strVer.IndexOf("_0"));
                        }
                        else
                        {
                            // A name with neither suffix is skipped.
                            continue;
                        }
                        System.Version ver2 = new System.Version();
                        if (System.Version.TryParse(strVer, out ver2) && ver < ver2)
                        {
                            // isForse is only ever set to "1", never reset, so one newer package
                            // with _1 marks the whole result; otherwise the caller's value stays.
                            if (item.Contains("_1"))
                            {
                                isForse = "1";
                            }
                            lastVersion = strVer;
                            list.Add(item);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        /// <summary>
        /// 复制目录中的文件到另一个文件目录
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="destPath"></param>
        /// <returns></returns>
        public static void CopyDirectory(String srcPath, String destPath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //获取目录下（不包含子目录）的文件和子目录 
                foreach (FileSystemInfo fsys in fileinfo)
                {
                    if (fsys is DirectoryInfo)
                    {
                        if (!Directory.Exists(destPath + "\\" + fsys.Name))
                        {
                            Directory.CreateDirectory(destPath + "\\" + fsys.Name);
                        }
                        // Recursion descends into each subfolder after making sure its counterpart
                        // exists under destPath.
                        CopyDirectory(fsys.FullName, destPath + "\\" + fsys.Name);
                    }
                    else
                    {
                        File.Copy(fsys.FullName, destPath + "\\" + fsys.Name, true);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
