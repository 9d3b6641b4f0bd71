/*
 * Drives the main worker's invoice collection through plugged device files, then checks what
 * reaches the platform folder and the database. Each test builds a Layout, starts Workers with
 * collection switched on, plugs a device whose file lists invoice lines, and waits for results of
 * a given type in the snapshot Workers records. Prompts are answered through w.Answer, which
 * writes the asked-for value into the SpInfo it is given and returns 0. A second Workers on the
 * same Layout sees the first one's database rows and the device file still in devices/, which is
 * how repeat runs and stored passwords are tested.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TextBoxEx;
using ZalvoTec.FormUI;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>Sales (销项) and purchase (进项) invoice collection to the data platforms' stand-ins, through MainWorker.</summary>
    public class CollectionTests
    {
        /// <summary>
        /// Plug turns this into SPBH "6617" plus its last four characters, "DE1X", which gives the
        /// "6617DE1X" passed to is_complete below.
        /// </summary>
        private const string TAXNO = "91330100MA2ABCDE1X";
        /// <summary>
        /// Plug writes each entry as its own line of the device file, so a full collection uploads
        /// three invoices: three lines in the platform file and a count of 3.
        /// </summary>
        private static readonly string[] SALES = { "XXFP=033001900111,00000001", "XXFP=033001900111,00000002", "XXFP=033001900111,00000003" };

        [Fact]
        public void Sales_FirstCollectionIsFullWithProgressTo100_ManualRunsItAgain_TheNextStartChecksTheDevicePassword()
        {
            using (var l = new Layout())
            {
                using (var w = new Workers(l, containXX: "1"))
                {
                    w.Run();
                    l.Plug("dev1", TAXNO, "1", SALES);
                    Assert.NotNull(w.WaitFor("F3000006"));
                    Assert.Equal(FGMESSAGE.FG_MSG_FPCJ_SUCCESS, w.WaitFor("F3000002").mesg);
                    var rates = w.Snapshot().Where(s => s.type == "F3000005").Select(s => s.rate).ToArray();
                    Assert.Equal(100, rates.Last());
                    // At least one progress value has a fraction. For 12.5, (int)12.5 is 12, so
                    // the check passes; steps that were all whole numbers would fail it.
                    Assert.Contains(rates, r => r != (int)r);
                    Assert.Equal(3, File.ReadAllLines(l["platform/sales/" + TAXNO + ".txt"]).Length);
                    // Sql returns Python's printed fetchall, so one row holding the count 3 reads
                    // "[(3,)]".
                    Assert.Equal("[(3,)]", l.Sql("select count(*) from DATA_SALES_UPLOAD"));
                    // After the full collection the device is marked for increments; the
                    // StringBuilder is the output buffer the call fills.
                    Assert.Equal(Constants.COLLECT_INCREASE, ImportFunctions.is_complete(TAXNO, "6617DE1X", new StringBuilder(64)));

                    // Results so far are counted, so the waits and Skip(seen) below only see what
                    // the manual run reports, not the first run's F3000002.
                    int seen = w.Snapshot().Length;
                    w.Main.ManualCollectRun();
                    Assert.NotNull(w.WaitFor("F3000002", seen));
                    var manual = w.Snapshot().Skip(seen).Where(s => s.type == "F3000005").Select(s => s.rate).ToArray();
                    // The manual run starts over at 0 rather than continuing from the first run's
                    // 100.
                    Assert.Equal(0, manual.First());
                    Assert.Equal(100, manual.Last());
                    // The same three invoices are appended again, 3 + 3 = 6 lines, so the manual
                    // run collects in full despite the increase mark.
                    Assert.Equal(6, File.ReadAllLines(l["platform/sales/" + TAXNO + ".txt"]).Length);
                }
                // With the invoicing software's registration stored and invoices uploaded, the next
                // start checks the device password first, asks for it and keeps it.
                l.Sql("update SPINFO set ZCM='ZC6617DE1X'");
                // There is no Plug here: the dev1 file from the first block is still in devices/,
                // so this start finds the device at once.
                using (var w = new Workers(l, containXX: "1"))
                {
                    // Only the device-password prompt gets an answer; the value goes into the
                    // SpInfo the prompt carries and ends up in SPINFO.SPPWD.
                    w.Answer = p => { if (p.mResult.type == "F2000003") p.mSpInfo.msppwd = "88888888"; return 0; };
                    w.Run();
                    Assert.Equal(string.Format(FGMESSAGE.FG_MSG_FPCJ_NO_SPKL, "税控盘密码", "税控盘密码"), w.WaitFor("F2000003").tips);
                    Assert.NotNull(w.WaitFor("F3000002"));
                    Assert.Equal("[('88888888',)]", l.Sql("select SPPWD from SPINFO"));
                }
            }
        }

        [Fact]
        public void Sales_UkeyWithoutSoftwarePathAsksForIt()
        {
            using (var l = new Layout())
            using (var w = new Workers(l, containXX: "1"))
            {
                // The software-path prompt is answered with a folder, which the worker then stores
                // in SPINFO.PATH.
                w.Answer = p => { if (p.mResult.type == "F2000001") p.mSpInfo.mrjlj = "/opt/ukey"; return 0; };
                w.Run();
                // Device type "2" (the Ukey case this test names) comes with no software path, so
                // the pass stops to ask for one before reporting F3000002.
                l.Plug("dev1", TAXNO, "2", SALES);
                Assert.Equal(FGMESSAGE.FG_MSG_FPCJ_NO_KPLJ, w.WaitFor("F2000001").tips);
                Assert.NotNull(w.WaitFor("F3000002"));
                Assert.Equal("[('/opt/ukey',)]", l.Sql("select PATH from SPINFO"));
            }
        }

        [Fact]
        public void Purchase_AsksForThePlatformPasswordCollectsOnceADay_ManualRunsAnyway()
        {
            using (var l = new Layout())
            {
                // The stored record has a certificate password but no platform password, and a
                // last time in the past, so this start both asks for the platform password and
                // collects.
                l.Sql("INSERT INTO SPINFO(NSRSBH,SPBH,SPTYPE,CERPWD,LASTTIME) VALUES('" + TAXNO + "','6617DE1X','1','12345678','2026-01-01 00:00:00')");
                using (var w = new Workers(l, containJX: "1"))
                {
                    w.Answer = p => { if (p.mResult.type == "F2000002") p.mSpInfo.mptpwd = "pt123456"; return 0; };
                    w.Run();
                    // The two purchase invoice lines become the two DATA_INPUT_UPLOAD rows checked
                    // below.
                    l.Plug("dev1", TAXNO, "1", "JXFP=044001900222,10000001", "JXFP=044001900222,10000002");
                    Assert.Equal(FGMESSAGE.FG_MSG_PTKL_FAIL, w.WaitFor("F2000002").tips);
                    Assert.NotNull(w.WaitFor("F3000009"));
                    Assert.Equal(100, w.Snapshot().Where(s => s.type == "F3000007").Select(s => s.rate).Last());
                    string today = System.DateTime.Now.ToString("yyyy-MM-dd");
                    // Each row carries today's date as its collection time; the second start on
                    // the same day then skips collection.
                    Assert.Equal("[('10000001', '" + today + "'), ('10000002', '" + today + "')]", l.Sql("select FPHM,CJTIME from DATA_INPUT_UPLOAD order by FPHM"));
                    Assert.Equal("[('pt123456',)]", l.Sql("select PTPWD from SPINFO"));
                }
                using (var w = new Workers(l, containJX: "1"))
                {
                    // Same day, same database: the pass still ends with F3000009, but no F3000008
                    // appears, so the daily collection was skipped.
                    w.Run();
                    Assert.NotNull(w.WaitFor("F3000009"));
                    Assert.DoesNotContain(w.Snapshot(), s => s.type == "F3000008");
                    int seen = w.Snapshot().Length;
                    // The manual run ignores the once-a-day rule and collects again.
                    w.Main.ManualInputCollectRun();
                    Assert.NotNull(w.WaitFor("F3000008", seen));
                    Assert.NotNull(w.WaitFor("F3000009", seen));
                }
            }
        }

        [Fact]
        public void Token_AsksForTheCertificateAndPlatformPasswords_UploadsKeepsThemAndReports()
        {
            using (var l = new Layout())
            {
                // A wrong platform password is stored and no certificate password, so both prompts
                // appear; inputType "0" selects the path whose upload writes
                // platform/token/<taxno>.
                l.Sql("INSERT INTO SPINFO(NSRSBH,SPBH,SPTYPE,PTPWD,LASTTIME) VALUES('" + TAXNO + "','6617DE1X','1','wrong','2026-01-01 00:00:00')");
                using (var w = new Workers(l, containJX: "1", inputType: "0"))
                {
                    w.Answer = p =>
                    {
                        if (p.mResult.type == "F2000004") p.mSpInfo.mzspwd = "12345678";
                        if (p.mResult.type == "F2000002") p.mSpInfo.mptpwd = "pt123456";
                        return 0;
                    };
                    // The device lock, made as the window makes it when it loads (called once the
                    // working folder is bin, where the library's path starts).
                    typeof(ImportFunctions).GetMethod("OnCreateEventLock").Invoke(null, new object[] { "FangeGeSxb_Lock" });
                    w.Run();
                    // Timing starts at the plug, so the check below measures the whole pass,
                    // prompts and retry included.
                    var sw = Stopwatch.StartNew();
                    // No invoice lines are plugged, because this pass is about passwords and the
                    // token upload, not invoice rows.
                    l.Plug("dev1", TAXNO, "1");
                    Assert.Equal(FGMESSAGE.FG_MSG_FPCJ_NO_ZSKL, w.WaitFor("F2000004").tips);
                    Assert.Equal(FGMESSAGE.FG_MSG_PTKL_FAIL, w.WaitFor("F2000002").tips);
                    Assert.NotNull(w.WaitFor("F3000009"));
                    // The device lock is given back on every way out of a pass (no device at the
                    // start, the retry after the platform password), so no lock waits out its 10 s.
                    Assert.True(sw.ElapsedMilliseconds < 10000, sw.ElapsedMilliseconds + " ms");
                    Assert.True(File.Exists(l["platform/token/" + TAXNO]));
                    // Both answers replace what was stored, including the earlier 'wrong'.
                    Assert.Equal("[('12345678', 'pt123456')]", l.Sql("select CERPWD,PTPWD from SPINFO"));
                }
            }
        }

        [Fact]
        public void CertificatePasswordDialog_ThePointerLeavingTheBoxLeavesItReadyForTheClickThatLetsTheUserType()
        {
            using (var dlg = new frmSetCerPwd(new SpInfo { mSplx = "1" }))
            {
                dlg.Show();
                var box = ProgramUi.Get<UTextBox>(dlg, "textbox_szkl");
                // The pointer is put at the screen's corner, away from the dialog, before the
                // leave is raised.
                Cursor.Position = new Point(0, 0);
                // OnMouseLeave is protected on Control, so it is reached by reflection with
                // Instance and NonPublic; invoking it runs the box's MouseLeave handlers as a real
                // leave would.
                typeof(Control).GetMethod("OnMouseLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
                Assert.True(box.Enabled);
                // After the leave the box stays enabled but is not yet editable.
                Assert.False(box.EditState);
                // The click goes to Controls[0], the inner TextBox; UTextBox forwards that click
                // to its own OnClick, and the click turns EditState on.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box.Controls[0], new object[] { EventArgs.Empty });
                Assert.True(box.EditState);
            }
        }
    }
}
