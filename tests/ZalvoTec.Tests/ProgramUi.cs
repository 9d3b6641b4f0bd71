using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZalvoTec.FormUI;
using ZalvoTec.Module;

namespace ZalvoTec.Tests
{
    /// <summary>
    /// The program's main window, made and shown in this process as Program.Main does, with the
    /// working folder at the layout's bin, so its Load starts every worker. Dispose stops them.
    /// </summary>
    public class ProgramUi : IDisposable
    {
        static ProgramUi()
        {
            // The program's .exe.config redirects System.Resources.Extensions to the shipped version; the test host has no such config.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("System.Resources.Extensions,")
                ? Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Resources.Extensions.dll")) : null;
        }

        private readonly string mOldDir = Environment.CurrentDirectory;
        public readonly frmMain Main;

        public ProgramUi(Layout layout)
        {
            Environment.CurrentDirectory = layout["bin"];
            Main = new frmMain();
            Main.Show();
        }

        public T Get<T>(string field) => Get<T>(Main, field);

        public static T Get<T>(object owner, string field) =>
            (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        public object Call(string method, params object[] args) =>
            typeof(frmMain).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Main, args);

        public MainWorker Worker => Get<MainWorker>("mMainWorker");

        /// <summary>Runs the window's messages until condition holds.</summary>
        public bool Pump(Func<bool> condition, int ms = 15000)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Waits for Load's worker thread to finish MainWorker.Run, whose last step starts the device monitor, and for its first report.</summary>
        public void WaitStarted()
        {
            Pump(() => Worker != null && Get<object>(Worker.mSpztWorker, "mUsbDrive") != null);
            var sw = Stopwatch.StartNew();
            Pump(() => sw.ElapsedMilliseconds > 1000);
        }

        public void Dispose()
        {
            WaitStarted();
            Worker?.stop(null);
            Main.Dispose();
            Environment.CurrentDirectory = mOldDir;
        }
    }
}
