using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalvoTec.Model;
using ZalvoTec.Module;

namespace ZalvoTec.Tests
{
    /// <summary>
    /// The program's MainWorker, joined as frmMain joins it but with listeners that record what
    /// reaches the window (each WorkParam's type, texts and device) and answer its dialogs. The working folder is the layout's bin; the collection modules are set
    /// as asked, and restored by Dispose.
    /// </summary>
    public class Workers : IDisposable
    {
        public class Seen
        {
            public string type, code, mesg, tips;
            public double rate;
            public SpInfo spInfo;
        }

        private readonly string mOldDir = Environment.CurrentDirectory;
        private readonly string mXX, mJX, mInputType;
        public readonly List<Seen> Screens = new List<Seen>();
        public readonly List<string> Messages = new List<string>();
        public readonly MainWorker Main;
        /// <summary>Answers a dialog (F2...) as the user would; by default declines it.</summary>
        public Func<WorkParam, int> Answer = p => 1;

        public Workers(Layout layout, string containXX = "0", string containJX = "0", string inputType = "1")
        {
            Environment.CurrentDirectory = layout["bin"];
            GysInfo gys = GlobalInfo.GetInstance().mGysInfo;
            mXX = gys.containXX;
            mJX = gys.containJX;
            mInputType = gys.InputType;
            gys.containXX = containXX;
            gys.containJX = containJX;
            gys.InputType = inputType;
            Main = new MainWorker(Screen, msg => { lock (Messages) Messages.Add((string)msg); return 0; });
        }

        private int Screen(object args)
        {
            var p = (WorkParam)args;
            lock (Screens) Screens.Add(new Seen { type = p.mResult.type, code = p.mResult.code, mesg = p.mResult.mesg, tips = p.mResult.tips, rate = p.mResult.rate, spInfo = p.mSpInfo == null ? null : new SpInfo(p.mSpInfo) });
            return p.mResult.type.StartsWith("F2") ? Answer(p) : 0;
        }

        public void Run() => Main.Run(new WorkParam(), Constants.INIT_WORKER);

        /// <summary>The first screen of this type seen after the first `after` ones, waiting for it.</summary>
        public Seen WaitFor(string type, int after = 0, int ms = 15000)
        {
            Seen seen = null;
            Layout.WaitFor(() => (seen = Snapshot().Skip(after).FirstOrDefault(s => s.type == type)) != null, ms);
            return seen;
        }

        public Seen[] Snapshot()
        {
            lock (Screens) return Screens.ToArray();
        }

        public void Dispose()
        {
            Main.stop(null);
            GysInfo gys = GlobalInfo.GetInstance().mGysInfo;
            gys.containXX = mXX;
            gys.containJX = mJX;
            gys.InputType = mInputType;
            Environment.CurrentDirectory = mOldDir;
        }
    }
}
