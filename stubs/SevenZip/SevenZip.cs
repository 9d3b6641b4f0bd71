// Stand-in for the outside library SevenZipSharp (namespace SevenZip), which no registry serves.
// Written from its callers (ZalvoTec/Helper/ZipHelper.cs, RalnoNix/DxUpdate/DxUpdateCtl.cs): only the members
// they use. The work is done by the 7z command (Debian package p7zip-full) run as a child process; its
// arguments are quoted for Mono's Unix argument splitting.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace SevenZip
{
    /// <summary>The value is the 7z -mx level.</summary>
    public enum CompressionLevel { Normal = 5, High = 7 }

    public enum CompressionMethod { Lzma }

    /// <summary>Create replaces an existing archive; Append adds to it.</summary>
    public enum CompressionMode { Create, Append }

    public enum OutArchiveFormat { SevenZip }

    internal static class SevenZipRunner
    {
        /// <summary>The full path 7z is given: the program's backslash paths in this system's form.</summary>
        internal static string FullPath(string path)
        {
            return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
        }

        internal static string Quote(string s)
        {
            return "'" + s.Replace("'", "'\\''") + "'";
        }

        /// <summary>An entry name as 7z stores it: '/' separators, no root, "." or ".." parts.</summary>
        internal static string EntryPath(string name)
        {
            return string.Join("/", name.Replace('\\', '/').Split('/').Where(s => s.Length > 0 && s != "." && s != ".."));
        }

        /// <summary>Runs "7z command args" and returns its output; a non-zero exit code throws with 7z's messages.</summary>
        internal static string Run(string command, string args, string workDir = null)
        {
            ProcessStartInfo psi = new ProcessStartInfo("7z", command + " -bd -y " + args)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
                WorkingDirectory = workDir ?? Environment.CurrentDirectory
            };
            psi.EnvironmentVariables["LC_ALL"] = "C.UTF-8";
            using (Process p = Process.Start(psi))
            {
                // A closed stdin makes a password prompt fail instead of waiting.
                p.StandardInput.Close();
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new IOException("7z " + command + " failed (exit code " + p.ExitCode + "): " + (err.Result + output).Trim());
                }
                return output;
            }
        }

        /// <summary>Runs 7z with a UTF-8 list file of names, taken literally (no wildcards).</summary>
        internal static void RunWithList(string command, string args, IEnumerable<string> names, string workDir = null)
        {
            string list = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(list, names, new UTF8Encoding(false));
                Run(command, "-spd -scsUTF-8 " + args + " " + Quote("@" + list), workDir);
            }
            finally
            {
                File.Delete(list);
            }
        }
    }

    public struct ArchiveFileInfo
    {
        public int Index { get; internal set; }

        public string FileName { get; internal set; }

        internal bool IsDirectory;
    }

    /// <summary>Reads an archive. The entry list is read once, by "7z l -slt", in the archive's index order.</summary>
    public sealed class SevenZipExtractor : IDisposable
    {
        private readonly string mArchive;

        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData { get; }

        public SevenZipExtractor(string archiveFullName)
        {
            if (!File.Exists(archiveFullName))
            {
                throw new ArgumentException("The archive \"" + archiveFullName + "\" does not exist.");
            }
            mArchive = SevenZipRunner.FullPath(archiveFullName);
            // The archive's own properties come first, then a "----------" line, then one block per entry.
            List<ArchiveFileInfo> items = new List<ArchiveFileInfo>();
            bool inEntries = false;
            foreach (string line in SevenZipRunner.Run("l", "-slt " + SevenZipRunner.Quote(mArchive)).Split('\n'))
            {
                string l = line.TrimEnd('\r');
                if (l == "----------")
                {
                    inEntries = true;
                }
                else if (inEntries && l.StartsWith("Path = "))
                {
                    items.Add(new ArchiveFileInfo { Index = items.Count, FileName = l.Substring(7) });
                }
                else if (inEntries && items.Count > 0 && (l == "Folder = +" || l.StartsWith("Attributes = ") && l.Substring(13).Split(' ')[0].Contains("D")))
                {
                    ArchiveFileInfo last = items[items.Count - 1];
                    last.IsDirectory = true;
                    items[items.Count - 1] = last;
                }
            }
            ArchiveFileData = items.AsReadOnly();
        }

        /// <summary>Extracts the entries with these indexes into directory, keeping their paths, overwriting files.</summary>
        public void ExtractFiles(string directory, params int[] indexes)
        {
            string dir = SevenZipRunner.FullPath(directory);
            Directory.CreateDirectory(dir);
            List<string> names = new List<string>();
            foreach (int i in indexes)
            {
                ArchiveFileInfo f = ArchiveFileData[i];
                // A folder is made here: named to 7z, it would bring everything inside it.
                if (f.IsDirectory)
                {
                    Directory.CreateDirectory(Path.Combine(dir, SevenZipRunner.EntryPath(f.FileName)));
                }
                else
                {
                    names.Add(f.FileName);
                }
            }
            if (names.Count > 0)
            {
                SevenZipRunner.RunWithList("x", "-r- " + SevenZipRunner.Quote("-o" + dir) + " " + SevenZipRunner.Quote(mArchive), names);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Writes 7z archives (LZMA). Relative paths are always kept (DirectoryStructure = true, as callers set it).</summary>
    public class SevenZipCompressor
    {
        public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Normal;

        public CompressionMethod CompressionMethod { get; set; } = CompressionMethod.Lzma;

        public CompressionMode CompressionMode { get; set; } = CompressionMode.Create;

        public bool DirectoryStructure { get; set; } = true;

        public bool PreserveDirectoryRoot { get; set; }

        public OutArchiveFormat ArchiveFormat { get; set; } = OutArchiveFormat.SevenZip;

        /// <summary>Archives the contents of directory (or, with PreserveDirectoryRoot, the folder itself) into archiveName.</summary>
        public void CompressDirectory(string directory, string archiveName)
        {
            string dir = SevenZipRunner.FullPath(directory).TrimEnd('/', Path.DirectorySeparatorChar);
            if (!Directory.Exists(dir))
            {
                throw new DirectoryNotFoundException("The directory \"" + directory + "\" does not exist.");
            }
            if (PreserveDirectoryRoot)
            {
                Add(SevenZipRunner.FullPath(archiveName), Path.GetDirectoryName(dir), new[] { Path.GetFileName(dir) });
            }
            else
            {
                Add(SevenZipRunner.FullPath(archiveName), dir, Directory.GetFileSystemEntries(dir).Select(Path.GetFileName));
            }
        }

        /// <summary>Archives each file (value) under its entry name (key) and writes the archive to archiveStream.</summary>
        public void CompressFileDictionary(Dictionary<string, string> fileDictionary, Stream archiveStream)
        {
            string tmp = Path.Combine(Path.GetTempPath(), "SevenZip." + Guid.NewGuid().ToString("N"));
            string stage = Path.Combine(tmp, "files"), archive = Path.Combine(tmp, "out.7z");
            try
            {
                Directory.CreateDirectory(stage);
                foreach (KeyValuePair<string, string> e in fileDictionary)
                {
                    string target = Path.Combine(stage, SevenZipRunner.EntryPath(e.Key));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(e.Value, target, true);
                }
                Add(archive, stage, Directory.GetFileSystemEntries(stage).Select(Path.GetFileName));
                using (FileStream fs = File.OpenRead(archive))
                {
                    fs.CopyTo(archiveStream);
                }
            }
            finally
            {
                try
                {
                    Directory.Delete(tmp, true);
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>"7z a": names are relative to workDir. Only 7z/LZMA exist in the enums, so -t7z -m0=LZMA.</summary>
        private void Add(string archive, string workDir, IEnumerable<string> names)
        {
            if (CompressionMode == CompressionMode.Create && File.Exists(archive))
            {
                File.Delete(archive);
            }
            SevenZipRunner.RunWithList("a", "-t7z -m0=LZMA -mx=" + (int)CompressionLevel + " " + SevenZipRunner.Quote(archive), names, workDir);
        }
    }
}
