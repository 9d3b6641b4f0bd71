using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;

namespace ZalvoTec.Tests
{
    /// <summary>
    /// A temporary copy of the built install layout (dist/), with a fresh database from the shipped
    /// schema, so a test can run the programs as their users do.
    /// </summary>
    public class Layout : IDisposable
    {
        public static readonly string Dist = Environment.GetEnvironmentVariable("ZALVO_DIST")
            ?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../dist"));

        public readonly string Root = Path.Combine(Path.GetTempPath(), "zalvo-" + Guid.NewGuid().ToString("N"));
        public readonly string Home;

        public Layout()
        {
            Copy(Dist, Root);
            // What a run of the built layout left behind is not part of it.
            foreach (var left in new[] { "devices", "employ", "platform", "log", "update" })
            {
                if (Directory.Exists(this[left])) Directory.Delete(this[left], true);
            }
            Directory.CreateDirectory(this["devices"]);
            Directory.CreateDirectory(this["employ"]);
            File.Delete(this["ReadMe"]);
            File.Delete(Path.Combine(Root, "fg4600.dll"));
            Run("python3", "-c \"import sqlite3,sys; sqlite3.connect(sys.argv[1]).executescript(open(sys.argv[2]).read())\" fg4600.dll "
                + Path.Combine(Dist, "../ZalvoTec/config/fg4600.sql"), Root);
            File.WriteAllText(this["version"], "1.0.0");
            SetConfig("UpdateServer", "ftp://127.0.0.1:1");
            Home = Path.Combine(Root, "home");
            Directory.CreateDirectory(Path.Combine(Home, "Desktop"));
        }

        public string this[string relative] => Path.Combine(Root, relative);

        /// <summary>Makes the layout's bin the working folder, as the program has it, until disposed.</summary>
        public IDisposable InBin()
        {
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = this["bin"];
            return new Restore(() => Environment.CurrentDirectory = old);
        }

        private class Restore : IDisposable
        {
            private readonly Action mAction;
            public Restore(Action action) { mAction = action; }
            public void Dispose() => mAction();
        }

        /// <summary>
        /// Sets a key of config/config.xml, and puts the file where code reading it relative to
        /// Application.StartupPath (the test runner's folder) finds it too.
        /// </summary>
        public void SetConfig(string key, string value)
        {
            var doc = new System.Xml.XmlDocument();
            doc.Load(this["config/config.xml"]);
            doc.SelectSingleNode("Config/Properties/Property[@key='" + key + "']").InnerText = value;
            doc.Save(this["config/config.xml"]);
            string shared = Path.Combine(System.Windows.Forms.Application.StartupPath, "../config");
            Directory.CreateDirectory(shared);
            File.Copy(this["config/config.xml"], Path.Combine(shared, "config.xml"), true);
        }

        /// <summary>Puts a small program at bin/B-BelreVo.exe that records the working folder of each start in bin/started.</summary>
        public void FakeMainProgram() => CompileProgram(this["bin/B-BelreVo.exe"], "System.IO.File.AppendAllText(\"started\", System.Environment.CurrentDirectory + \"\\n\");");

        /// <summary>Compiles a small program whose Main runs these statements.</summary>
        public static void CompileProgram(string path, string main)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters(new[] { "System.dll" }) { GenerateExecutable = true, OutputAssembly = path },
                "class P { static void Main() { " + main + " } }");
            if (result.Errors.HasErrors) throw new Exception(result.Errors[0].ToString());
        }

        /// <summary>Plugs in a tax device: its key=value file appears in devices/.</summary>
        public void Plug(string name, string taxno, string splx = "1", params string[] invoices)
        {
            File.WriteAllText(this["devices/" + name], "NSRSBH=" + taxno + "\nQYNAME=示例科技有限公司" + name + "\nSPBH=6617" + taxno.Substring(taxno.Length - 4)
                + "\nSPTYPE=" + splx + "\nFJH=0\nSWJGDM=13301060000\nCERPWD=12345678\nSPPWD=88888888\nPTPWD=pt123456\n" + string.Join("\n", invoices) + "\n");
        }

        public void Unplug(string name) => File.Delete(this["devices/" + name]);

        /// <summary>The rows of a query on the layout's database, as Python prints them.</summary>
        public string Sql(string sql)
        {
            var psi = new ProcessStartInfo("python3", "-c \"import sqlite3,sys; c = sqlite3.connect('fg4600.dll'); print(c.execute(sys.argv[1]).fetchall()); c.commit()\" \"" + sql + "\"")
                { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return output;
            }
        }

        public string[] Started => File.Exists(this["bin/started"]) ? File.ReadAllLines(this["bin/started"]) : new string[0];

        /// <summary>Runs a program of the layout under mono, as its start command does, and waits for it.</summary>
        public int Mono(string exe, string args, string dir)
        {
            return Run("mono", exe + " " + args, Path.Combine(Root, dir));
        }

        public int Run(string file, string args, string dir)
        {
            var psi = new ProcessStartInfo(file, args) { WorkingDirectory = dir, UseShellExecute = false };
            psi.EnvironmentVariables["HOME"] = Home;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi))
            {
                if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException(file + " " + args); }
                return p.ExitCode;
            }
        }

        public static bool WaitFor(Func<bool> condition, int ms = 15000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition()) { if (sw.ElapsedMilliseconds > ms) return false; System.Threading.Thread.Sleep(100); }
            return true;
        }

        private static void Copy(string src, string dst)
        {
            Directory.CreateDirectory(dst);
            foreach (var f in Directory.GetFiles(src)) File.Copy(f, Path.Combine(dst, Path.GetFileName(f)));
            foreach (var d in Directory.GetDirectories(src)) Copy(d, Path.Combine(dst, Path.GetFileName(d)));
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (Exception) { }
        }
    }
}
