/*
 * Opens the main window through ProgramUi and checks what it builds from the shipped product
 * settings: the title, tray text, version label, status icons and log upload menu item. Icon
 * positions depend on the containXX and containJX flags of the GlobalInfo singleton. Every test
 * shares that singleton, so these tests change the flags and restore them in finally blocks. The
 * tips box countdown and the product lookup through config/gys are tested as well.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZalvoTec.FormUI;
using ZalvoTec.Model;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>The program's start: the main window built from the shipped settings.</summary>
    public class ProgramStartTests
    {
        [Fact]
        public void Start_ShowsProductVersionAndTheConfiguredStatusIcons()
        {
            using (var l = new Layout())
            using (var ui = new ProgramUi(l))
            {
                // The device status text is pumped for, because the workers that Load starts set
                // it from another thread.
                Assert.True(ui.Pump(() => ui.Get<Label>("lab_spzt").Text == "税盘未连接"));
                Assert.Equal("ZalvoTec开票助手", ui.Main.Text);
                Assert.Equal("ZalvoTec开票助手", ui.Get<NotifyIcon>("notifyIcon1").Text);
                Assert.Equal("V1.0.0", ui.Get<Label>("lab_version").Text);
                // containXX and containJX are both "1": sales, purchase and device icons, no service icon
                Assert.Equal(new Point(27, 382), ui.Get<Control>("pic_xxcj").Location);
                Assert.Equal(new Point(198, 382), ui.Get<Control>("pic_jxcj").Location);
                Assert.Equal(new Point(351, 382), ui.Get<Control>("pic_spzt").Location);
                Assert.False(ui.Get<Control>("pic_kpfw").Visible);
                Assert.True(ui.Get<ToolStripItem>("ToolUpadLog").Available);
            }
        }

        [Fact]
        public void TipsBox_ClosesItselfAfterItsCountdown_NotOnceAButtonClosedIt()
        {
            using (var l = new Layout())
            using (l.InBin())
            {
                GysInfo gys = GlobalInfo.GetInstance().mGysInfo;
                int time = gys.WmputTime;
                // A one-second countdown keeps the test short, and the shared value is put back in
                // finally.
                gys.WmputTime = 1;
                try
                {
                    using (var box = new frmMessageBox(frmMessageBox.TIPS_BOX, false, "提示"))
                        Assert.Equal(DialogResult.Yes, box.ShowDialog());
                    using (var box = new frmMessageBox(frmMessageBox.TIPS_BOX, false, "提示"))
                    {
                        box.Shown += (s, e) => typeof(frmMessageBox).GetMethod("btnCancel_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { null, EventArgs.Empty });
                        Assert.Equal(DialogResult.No, box.ShowDialog());
                        var sw = Stopwatch.StartNew();
                        // The loop outlasts the one-second countdown and keeps pumping messages,
                        // so any late timer tick would get the chance to change the result.
                        while (sw.ElapsedMilliseconds < 2500)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(50);
                        }
                        Assert.Equal(DialogResult.No, box.DialogResult);
                    }
                }
                finally
                {
                    gys.WmputTime = time;
                }
            }
        }

        [Fact]
        public void Settings_ProductLookupIgnoresCaseAndFallsBackToDefault_LayoutFollowsModulesAndLogCount()
        {
            using (var l = new Layout())
            {
                string dir = Environment.CurrentDirectory;
                try
                {
                    Environment.CurrentDirectory = l["bin"];
                    File.WriteAllText(l["config/gys"], "FG");
                    // GlobalInfo has a non-public constructor and is read with bin as the working
                    // folder. That is why the folder is switched and fresh instances are made
                    // here.
                    var found = (GlobalInfo)Activator.CreateInstance(typeof(GlobalInfo), true);
                    Assert.Equal("ZalvoTec开票助手", found.mGysInfo.mProName);
                    Assert.Equal("FG", found.providerCode);
                    // An unknown provider code falls back to the default entry, whose containXX is
                    // 0.
                    File.WriteAllText(l["config/gys"], "none");
                    var missing = (GlobalInfo)Activator.CreateInstance(typeof(GlobalInfo), true);
                    Assert.Equal("方格开票", missing.mGysInfo.mProName);
                    Assert.Equal("0", missing.mGysInfo.containXX);
                }
                finally
                {
                    Environment.CurrentDirectory = dir;
                }

                using (var ui = new ProgramUi(l))
                {
                    ui.WaitStarted();
                    GysInfo gys = GlobalInfo.GetInstance().mGysInfo;
                    string xx = gys.containXX, jx = gys.containJX;
                    try
                    {
                        gys.containJX = "0";
                        // InitUIComponent lays the icons out again from the current flags. With
                        // the purchase icon hidden, the sales icon takes its slot at x 198.
                        ui.Call("InitUIComponent", new object[] { null });
                        Assert.False(ui.Get<Control>("pic_jxcj").Visible);
                        Assert.Equal(new Point(198, 382), ui.Get<Control>("pic_xxcj").Location);
                        Assert.Equal(new Point(351, 382), ui.Get<Control>("pic_spzt").Location);
                        gys.containXX = "0";
                        ui.Call("InitUIComponent", new object[] { null });
                        Assert.False(ui.Get<Control>("pic_xxcj").Visible);
                        // With both collection icons hidden, the device icon moves left to x 198.
                        Assert.Equal(new Point(198, 382), ui.Get<Control>("pic_spzt").Location);
                        // After LogCount is set to 0, LaunchUI makes the log upload item
                        // unavailable.
                        l.SetConfig("LogCount", "0");
                        ui.Call("LaunchUI");
                        Assert.False(ui.Get<ToolStripItem>("ToolUpadLog").Available);
                    }
                    finally
                    {
                        gys.containXX = xx;
                        gys.containJX = jx;
                    }
                }
            }
        }
    }
}
