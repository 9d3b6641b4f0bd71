// Stand-in for the COM library "Windows Script Host Object Model" (IWshRuntimeLibrary), which does
// not exist off Windows. Only the members SystemHelper calls. A shortcut is a plain text file of
// key=value lines: Save writes its fields, and CreateShortcut on an existing file reads them back.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Here any path gives the same text-backed shortcut, whatever its extension. The Windows
        /// Script Host object accepts only paths ending in .lnk or .url, and for .url it gives a
        /// URL shortcut.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new Shortcut(PathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string mPath;
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public int WindowStyle { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }

            public Shortcut(string path)
            {
                mPath = path;
                if (!File.Exists(path)) return;
                var values = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    int i = line.IndexOf('=');
                    if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                }
                values.TryGetValue("TargetPath", out string target);
                values.TryGetValue("WorkingDirectory", out string dir);
                values.TryGetValue("Description", out string desc);
                values.TryGetValue("IconLocation", out string icon);
                values.TryGetValue("WindowStyle", out string style);
                TargetPath = target;
                WorkingDirectory = dir;
                Description = desc;
                IconLocation = icon;
                int.TryParse(style, out int ws);
                WindowStyle = ws;
            }

            public void Save()
            {
                File.WriteAllText(mPath, "TargetPath=" + TargetPath + "\nWorkingDirectory=" + WorkingDirectory + "\nWindowStyle=" + WindowStyle
                    + "\nDescription=" + Description + "\nIconLocation=" + IconLocation + "\n");
            }
        }
    }
}
