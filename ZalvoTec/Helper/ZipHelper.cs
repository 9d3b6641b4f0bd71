/*
 * Builds and unpacks zip and 7z archives with two libraries: SharpZipLib for zip output and the
 * SevenZip wrapper for 7z. The packing side either zips a whole folder, zips a list of single
 * files, or turns one or more folders into a 7z file. The unpacking side reads a 7z archive entry
 * by entry and passes each entry name through IsInsideDirectory before extracting it, so entries
 * that would land outside the target folder are skipped. Most methods catch failures and return
 * false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SevenZip;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace ZalvoTec.Helper
{
    public class ZipHelper
    {
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="fileName">压缩包的文件名称（包含路径）</param>
        /// <param name="directory">需压缩的文件夹</param>
        public static void PackFiles(string fileName, string directory)
        {
            try
            {
                FastZip fastZip = new FastZip();
                fastZip.CreateEmptyDirectories = true; // 包括空文件夹

                fastZip.CreateZip(fileName, directory, true, string.Empty);
            }
            catch (Exception ex)
            {
                throw new Exception("压缩日志文件失败，失败原因 ： " + ex.Message);
            }
        }

        public static void MultiZip(String[] srcFiles, String destZipName, String password = "")
        {
            using (ZipFile zip = ZipFile.Create(destZipName))
            {
                // A non-empty password encrypts every entry; an empty one leaves them plain.
                zip.Password = password;
                // Adds made between BeginUpdate and CommitUpdate are batched and written to the
                // archive only at the commit.
                zip.BeginUpdate();
                foreach (String file in srcFiles)
                {
                    // Entries are stored under the bare file name, so two sources with the same
                    // name in different folders collide.
                    zip.Add(file, Path.GetFileName(file));
                }
                zip.CommitUpdate();
            }
        }  

        public static bool Un7Z(string zipFile, string directory)
        {
            try
            {
                using (SevenZipExtractor zipFileExtractor = new SevenZipExtractor(zipFile))
                {
                    // Each entry is extracted on its own, so skipped entries do not stop the rest.
                    // The method returns true even if every entry was skipped.
                    for (int i = 0; i < zipFileExtractor.ArchiveFileData.Count; i++)
                    {
                        if (!IsInsideDirectory(directory, zipFileExtractor.ArchiveFileData[i].FileName))
                        {
                            continue;
                        }
                        zipFileExtractor.ExtractFiles(directory, zipFileExtractor.ArchiveFileData[i].Index);
                    }
                }
                return true;
            }
            catch (Exception ee)
            {
                return false;
            }
        }

        public static bool Un7Z(string zipFile, string directory,ref string updateInfo)
        {
            try
            {
                using (SevenZipExtractor zipFileExtractor = new SevenZipExtractor(zipFile))
                {
                    string zipName = Path.GetFileName(zipFile);

                    string BBH = zipName.Substring(0, zipName.IndexOf(".7z"));

                    // updateInfo is passed by ref, so text appended here stays with the caller
                    // even if a later step throws and false is returned.
                    updateInfo += "版本号 ：" + BBH + "  更新时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n";
                    LogHelper.logger.Debug("----------------------------------------------------------------------------");

                    string updateFileName = string.Empty;

                    for (int i = 0; i < zipFileExtractor.ArchiveFileData.Count; i++)
                    {
                        string entryName = zipFileExtractor.ArchiveFileData[i].FileName;
                        // Only "ReadMe" is checked against the base directory. Every other entry
                        // is checked against, and later extracted into, the "employ" subfolder.
                        string targetDir = entryName == "ReadMe" ? directory : directory + "\\employ";
                        if (!IsInsideDirectory(targetDir, entryName))
                        {
                            continue;
                        }
                        // The file list shows every extracted entry except "ReadMe" and "version".
                        // Entries skipped by the path check never reach this point, so they are
                        // not listed.
                        if (zipFileExtractor.ArchiveFileData[i].FileName != "ReadMe" && zipFileExtractor.ArchiveFileData[i].FileName != "version")
                        {
                            updateFileName += "\r\n" + zipFileExtractor.ArchiveFileData[i].FileName;
                        }
                        if (zipFileExtractor.ArchiveFileData[i].FileName == "version")
                        {
                            zipFileExtractor.ExtractFiles(directory + "\\employ", zipFileExtractor.ArchiveFileData[i].Index);
                        }
                        else if (zipFileExtractor.ArchiveFileData[i].FileName == "setup.exe")
                        {
                            zipFileExtractor.ExtractFiles(directory + "\\employ", zipFileExtractor.ArchiveFileData[i].Index);
                        }
                        else if (zipFileExtractor.ArchiveFileData[i].FileName == "ReadMe")
                        {
                            updateInfo += "[更新内容]" + "\r\n";
                            zipFileExtractor.ExtractFiles(directory , zipFileExtractor.ArchiveFileData[i].Index);
                            // Reads the just-extracted ReadMe from the base directory using the
                            // system default code page and appends its text after the "[更新内容]"
                            // heading.
                            updateInfo += File.ReadAllText(directory + "\\" + zipFileExtractor.ArchiveFileData[i].FileName, Encoding.Default);
                        }
                        else
                        {
                            zipFileExtractor.ExtractFiles(directory + "\\employ", zipFileExtractor.ArchiveFileData[i].Index);
                        }
                    }
                    updateInfo += "\r\n[更新文件]" + updateFileName + "\r\n";
                }
                  LogHelper.logger.Debug("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
                return true;
            }
            catch (Exception ee)
            {
                return false;
            }
        }

        public static bool Do7Z(string source, string zipName)
        {
            try
            {                
                SevenZipCompressor tmp = new SevenZipCompressor();               
                tmp.CompressionLevel = CompressionLevel.High;                
                // Compresses the whole source folder at High level. Any exception is swallowed and
                // reported only as false.
                tmp.CompressDirectory(source, zipName);
                return true;
            }
            catch (Exception e)
            {               
            }
            return false;
        }

        /// <param name="dst7zFile">zip打包文件全路径</param>
        /// <param name="dirs">打包的目录列表</param>
        public static bool Do7Z(string dst7zFile, List<string> dirs)
        {
            try
            {
                // FileMode.Create overwrites an existing archive. The stream is closed when the
                // using block ends, on success or failure.
                using (FileStream stream1 = new FileStream(dst7zFile, FileMode.Create))
                {
                    SevenZipCompressor tmp = new SevenZipCompressor();
                    tmp.CompressionMethod = SevenZip.CompressionMethod.Lzma;
                    tmp.CompressionLevel = CompressionLevel.Normal;
                    tmp.CompressionMode = CompressionMode.Create;
                    tmp.DirectoryStructure = true;
                    // With PreserveDirectoryRoot off, the archive paths come from the dictionary
                    // keys built below.
                    tmp.PreserveDirectoryRoot = false;
                    tmp.ArchiveFormat = OutArchiveFormat.SevenZip;    

                    Dictionary<string, string> filesDictionary = new Dictionary<string, string>();
                    foreach (String it in dirs)
                    {
                        AddFilesFromDirectoryToDictionary(filesDictionary, it);
                    }                    
                    // Keys are archive entry names and values are the source files on disk; see
                    // AddFilesFromDirectoryToDictionary for how keys are formed.
                    tmp.CompressFileDictionary(filesDictionary, stream1);
                }
                return true;
            }
            catch (Exception ee)
            {
                // Failures, including a duplicate key from two folders with the same name, are
                // logged and turned into false.
                LogHelper.Logger(ee);
                return false;
            }
        }

        private static bool IsInsideDirectory(string directory, string entryName)
        {
            try
            {
                // Normalises the base to an absolute path ending in one separator; a null or empty
                // directory means the current directory. The trailing separator stops "C:\out2"
                // from counting as inside "C:\out".
                string baseDir = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                string target = Path.GetFullPath(Path.Combine(baseDir, entryName ?? string.Empty));
                // Example: base "C:\out\" with entry "..\x" resolves to "C:\x", which fails the
                // prefix test. Invalid path characters throw, and that case also returns false.
                return target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void AddFilesFromDirectoryToDictionary(Dictionary<string, string> filesDictionary, string pathToDirectory)
        {
            DirectoryInfo v = new DirectoryInfo(pathToDirectory);
            FileInfo[] files = v.GetFiles("*.*", SearchOption.AllDirectories);
            foreach (FileInfo fi in files)
            {
                // The key is the file path relative to the folder's parent, lowercased, so the
                // folder name itself is kept. For example, "C:\data\Logs\a\B.txt" becomes
                // "logs\a\b.txt". Dictionary.Add throws on a repeated key.
                filesDictionary.Add(fi.FullName.Replace(v.Parent.FullName + "\\", String.Empty).ToLower(), fi.FullName);
            }
        }
    }

}
