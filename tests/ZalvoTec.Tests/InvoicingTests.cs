/*
 * Exercises the invoicing service through the main worker and, in one test, through the window.
 * The permission check answers "not activated" for a plugged device, so tests that go further set
 * the shared GlobalInfo.IsExistKp flag and reset it in finally, because the singleton outlives the
 * test. Prompts are answered through w.Answer, and results are matched by type in the Workers
 * snapshot, with a saved count so that later waits only look at what a later call reports. The
 * last two tests call the permission and password checks directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using ZalvoTec.Module;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>The invoicing service: the permission check (always "not activated"), then, behind it, passwords, start and stop.</summary>
    public class InvoicingTests
    {
        private const string TAXNO = "91330100MA2ABCDE1X";

        [Fact]
        public void PluggedDevice_IsNotActivated_ServiceButtonsStayHidden()
        {
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                w.Run();
                l.Plug("dev1", TAXNO);
                // The tips name the device as 【company,tax number】, taken from the plugged file,
                // ahead of the not-authorised message.
                Assert.Equal("【示例科技有限公司dev1," + TAXNO + "】" + FGMESSAGE.FG_MSG_FGKP_NO_AUTH, w.WaitFor("F2000010").tips);
                Assert.NotNull(w.WaitFor("F0000005"));
                // IsExistKp stays false, which keeps the service buttons hidden.
                Assert.False(GlobalInfo.GetInstance().IsExistKp);
            }
        }

        [Fact]
        public void BehindTheCheck_AsksForPasswordsStartsReportsAndStops()
        {
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                // Answers for successive certificate prompts: first a wrong one, then the right
                // one.
                var certAnswers = new Queue<string>(new[] { "wrong", "12345678" });
                w.Answer = p =>
                {
                    // Any prompt other than the certificate and device passwords returns 1 and
                    // gets no value.
                    if (p.mResult.type == "F2000004") p.mSpInfo.mzspwd = certAnswers.Dequeue();
                    else if (p.mResult.type == "F2000003") p.mSpInfo.msppwd = "88888888";
                    else return 1;
                    return 0;
                };
                w.Run();
                l.Plug("dev1", TAXNO);
                Assert.NotNull(w.WaitFor("F0000005"));
                // Forces the start past the permission check; the finally block resets it because
                // GlobalInfo is one shared instance.
                GlobalInfo.GetInstance().IsExistKp = true;
                try
                {
                    // First start: both passwords asked for; the service refuses the wrong certificate password.
                    int seen = w.Snapshot().Length;
                    w.Main.FgkpRun();
                    Assert.Equal(FGMESSAGE.FG_MSG_FGKP_NO_ZSKL, w.WaitFor("F2000004", seen).tips);
                    Assert.Equal(string.Format(FGMESSAGE.FG_MSG_FGKP_NO_SPKL, "税控盘密码", "税控盘密码"), w.WaitFor("F2000003", seen).tips);
                    // The wrong certificate password only fails at the service itself, which
                    // reports the refusal and then the stop.
                    Assert.Equal("证书口令错误", w.WaitFor("F2000010", seen).tips);
                    Assert.NotNull(w.WaitFor("F4000002", seen));
                    // Second start: the stored wrong password is checked first, with the tries left.
                    seen = w.Snapshot().Length;
                    w.Main.FgkpRun();
                    // The stored "wrong" is now checked before asking. The failed start above
                    // already used one try, so this check says 3 left where a first failure says 4
                    // (see the last test).
                    Assert.Contains("重试机会剩余3次", w.WaitFor("F2000004", seen).tips);
                    Assert.NotNull(w.WaitFor("F4000001", seen));
                    Assert.True(GlobalInfo.GetInstance().KpfwStarted);
                    // The second queued answer and the device password are both kept.
                    Assert.Equal("[('12345678', '88888888')]", l.Sql("select CERPWD,SPPWD from SPINFO"));
                    Assert.True(Layout.WaitFor(() => w.Messages.Contains("开票模块:税盘信息查询:开票服务已就绪")));

                    seen = w.Snapshot().Length;
                    w.Main.FgkpStop();
                    Assert.NotNull(w.WaitFor("F4000002", seen));
                    Assert.False(GlobalInfo.GetInstance().KpfwStarted);

                    // A stop asked for while a start waits for the certificate password stops the
                    // service once it has started.
                    ProgramUi.Get<SpInfo>(w.Main, "mSpinfo").mzspwd = "";
                    // Clearing the worker's stored certificate password makes the next start
                    // prompt again, and this queued answer satisfies that prompt.
                    certAnswers.Enqueue("12345678");
                    // Kept so the wrapper below can hand each prompt on to the normal answers.
                    var answer = w.Answer;
                    Thread stopper = null;
                    w.Answer = p =>
                    {
                        // Only on the first prompt: the stop starts on its own thread and gets 500
                        // ms to be requested while the start still waits for the answer.
                        if (stopper == null)
                        {
                            stopper = new Thread(w.Main.FgkpStop);
                            stopper.Start();
                            Thread.Sleep(500);
                        }
                        return answer(p);
                    };
                    seen = w.Snapshot().Length;
                    w.Main.FgkpRun();
                    Assert.NotNull(w.WaitFor("F4000001", seen));
                    Assert.NotNull(w.WaitFor("F4000002", seen));
                    // The stopper's FgkpStop call has returned within 15 s.
                    Assert.True(stopper.Join(15000));
                    Assert.False(GlobalInfo.GetInstance().KpfwStarted);

                    // A second start asked for during the first starts nothing more.
                    w.Answer = answer;
                    seen = w.Snapshot().Length;
                    w.Main.FgkpRun();
                    w.Main.FgkpRun();
                    Assert.NotNull(w.WaitFor("F4000001", seen));
                    // Layout.WaitFor returns false when a second F4000003 never appears within 3
                    // s, so the two runs together produced at most one.
                    Assert.False(Layout.WaitFor(() => w.Snapshot().Skip(seen).Count(s => s.type == "F4000003") > 1, 3000));
                }
                finally
                {
                    GlobalInfo.GetInstance().IsExistKp = false;
                }
            }
        }

        [Fact]
        public void StartedAndStopped_SwitchTheWindowsServiceButtons()
        {
            using (var l = new Layout())
            using (var ui = new ProgramUi(l))
            {
                ui.WaitStarted();
                var open = ui.Get<System.Windows.Forms.Control>("btn_open_kpfw");
                var stop = ui.Get<System.Windows.Forms.Control>("btn_stop_kpfw");
                // A taxpayer is shown, so the stopped service goes back to the enabled start button.
                ui.Get<System.Windows.Forms.Control>("lab_nsrsbh_val").Text = TAXNO;
                // Each result type goes through UIChanged_Listener off the UI thread, while Pump
                // keeps the window's messages moving until the call returns.
                foreach (string type in new[] { "F4000001", "F4000002" })
                {
                    var param = new WorkParam { mSpInfo = new SpInfo { mOnLine = true } };
                    param.mResult.type = type;
                    var worker = new System.Threading.Thread(() => ui.Main.UIChanged_Listener(param));
                    worker.Start();
                    Assert.True(ui.Pump(() => !worker.IsAlive));
                    // Started means start disabled and stop enabled; stopped is the reverse.
                    bool started = type == "F4000001";
                    Assert.Same(started ? Properties.Resources.btn_open_disabled : Properties.Resources.btn_open_enabled, open.BackgroundImage);
                    Assert.Same(started ? Properties.Resources.btn_stop_enabled : Properties.Resources.btn_stop_disabled, stop.BackgroundImage);
                }
            }
        }

        [Fact]
        public void BehindTheCheck_A51DeviceWithoutTheAssistantDownloadsAndInstallsIt()
        {
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                // EntryFlag "1" and device type "0" lead the start to the assistant program's
                // download.
                l.SetConfig("EntryFlag", "1");
                w.Run();
                l.Plug("dev1", TAXNO, "0");
                Assert.NotNull(w.WaitFor("F0000005"));
                GlobalInfo.GetInstance().IsExistKp = true;
                try
                {
                    w.Main.FgkpRun();
                    Assert.Contains("正在为您下载并自动安装51助手", w.WaitFor("F2000007").tips);
                    Assert.NotNull(w.WaitFor("F4000002"));
                    Assert.Contains(w.Snapshot(), s => s.tips == FGMESSAGE.FG_MSG_FGKP_INSTALL51_FAIL);

                    // Served, the package is unpacked into employ, run with /S and kept in software.
                    using (var ftp = new FtpServer())
                    {
                        l.SetConfig("UpdateServer", ftp.Url);
                        // An empty program with the assistant's file name, packed below as the
                        // .upk the start fetches.
                        Layout.CompileProgram(ftp["pkg/51发票助手.exe"], "");
                        // Packs the pkg folder's contents into the path under upload/update that
                        // the start downloads from.
                        l.Run("7z", "a -bd -bso0 " + ftp["upload/update/B-Belrevo-Product/install/51/51.upk"] + " .", ftp["pkg"]);
                        int seen = w.Snapshot().Length;
                        w.Main.FgkpRun();
                        Assert.True(Layout.WaitFor(() => w.Snapshot().Skip(seen).Any(s => s.type == "F2000010" && s.tips == FGMESSAGE.FG_MSG_FGKP_INSTALL51_SUCESS)));
                        Assert.True(File.Exists(l["software/51发票助手.exe"]));
                        Assert.False(File.Exists(l["employ/51发票助手.exe"]));
                    }
                }
                finally
                {
                    GlobalInfo.GetInstance().IsExistKp = false;
                }
            }
        }

        [Fact]
        public void PermissionAnswers_BothFormatsSayNotActivated_DeviceCodesTranslate()
        {
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                string msg = "";
                var device = new SpInfo { mTaxno = TAXNO, mSplx = "1" };
                // In the default format the call returns 1 with the not-activated message.
                Assert.Equal(1, FgkpWorker.RegisterResult(device, ref msg));
                Assert.Equal("未开通销项开票服务", msg);
                l.SetConfig("EntryFlag", "1");
                // With EntryFlag "1" the answer is read in the other format, which also sets
                // mSksbCode and mKpfsCode.
                Assert.Equal(1, FgkpWorker.RegisterResult(device, ref msg));
                Assert.Equal(Constants.SKP_COM, device.mSksbCode);
                Assert.Equal("1", device.mKpfsCode);

                // TransSkdm is private and static, hence the reflection; an unknown code passes
                // through unchanged.
                MethodInfo trans = typeof(FgkpWorker).GetMethod("TransSkdm", BindingFlags.Static | BindingFlags.NonPublic);
                Assert.Equal(Constants.Y51_COM, trans.Invoke(null, new object[] { "51ZJ" }));
                Assert.Equal(Constants.UKEY_COM, trans.Invoke(null, new object[] { "UKEY" }));
                Assert.Equal("XYZ", trans.Invoke(null, new object[] { "XYZ" }));
            }
        }

        [Fact]
        public void PasswordChecks_EmptyWrongWithTriesLeftLockedAndRight()
        {
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                // The plugged file carries SPPWD=88888888, the value the device-password check
                // accepts below.
                l.Plug("dev1", TAXNO);
                string msg = "";
                var device = new SpInfo { mTaxno = TAXNO, mSplx = "2" };
                // Empty passwords are caught before any comparison, each with its own code.
                Assert.Equal(CheckHelper.ZSKL_NULL, CheckHelper.CheckCertpassword(device, ref msg));
                Assert.Equal(CheckHelper.SPKL_NULL, CheckHelper.CheckSppassword(device, ref msg));
                Assert.Equal("设备口令不能为空", msg);
                device.msppwd = "88888888";
                Assert.Equal(CheckHelper.CHECK_OK, CheckHelper.CheckSppassword(device, ref msg));
                device.mzspwd = "bad";
                // Four wrong certificate passwords count the tries down 4, 3, 2, 1; the fifth call
                // locks.
                for (int left = 4; left > 0; left--)
                {
                    Assert.Equal(CheckHelper.ZSKL_FAIL, CheckHelper.CheckCertpassword(device, ref msg));
                    Assert.Equal(string.Format(FGMESSAGE.FG_MSG_ZSKL_FAIL, left), msg);
                }
                Assert.Equal(CheckHelper.ZSKL_LOCK, CheckHelper.CheckCertpassword(device, ref msg));
                device.mzspwd = "12345678";
                // Once locked, even the device file's certificate password is refused.
                Assert.Equal(CheckHelper.ZSKL_LOCK, CheckHelper.CheckCertpassword(device, ref msg));
                Assert.Equal(FGMESSAGE.FG_MSG_ZSKL_LOCK, msg);
                device.msppwd = "bad";
                // The device password keeps its own count: its first failure still says 4 left.
                Assert.Equal(CheckHelper.SPKL_FAIL, CheckHelper.CheckSppassword(device, ref msg));
                Assert.Equal("设备口令错误，重试机会剩余4次，请录入正确的设备口令", msg);
            }
        }
    }
}
