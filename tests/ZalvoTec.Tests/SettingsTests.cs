/*
 * Tests the settings dialog frmAllSet on its own, with no main window, using SPINFO rows inserted
 * into the layout's database. Saving goes through the private click handler. The Save helper
 * answers the restart prompt from a timer and reports whether the prompt appeared. Toast reads the
 * latest toast text to show why a save was refused.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TextBoxEx;
using ZalvoTec.BusinessModule;
using ZalvoTec.FormUI;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>The settings dialog frmAllSet: its save handler with the restart prompt, and its checks.</summary>
    public class SettingsTests
    {
        private const string TAXNO = "91330100MA2ABCDE1X", SPBH = "6617DE1X";

        private static T Get<T>(frmAllSet form, string field) => ProgramUi.Get<T>(form, field);

        /// <summary>Clicks 保存 as the user does; the restart prompt, if it comes, is answered 确定. Returns whether it came.</summary>
        private static bool Save(frmAllSet form)
        {
            bool asked = false;
            // A Windows Forms timer ticks inside the modal prompt's message loop on this thread,
            // so it can close the prompt that would otherwise block the handler.
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (var tips in Application.OpenForms.OfType<frmRestartTips>().ToArray())
                {
                    asked = true;
                    // Setting DialogResult on the modal form ends its ShowDialog with Yes.
                    tips.DialogResult = DialogResult.Yes;
                }
            };
            answer.Start();
            // With no main window open, the restart that follows the save has nothing to restart.
            Assert.Empty(Application.OpenForms.OfType<frmMain>());
            typeof(frmAllSet).GetMethod("btnSave_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            answer.Dispose();
            return asked;
        }

        /// <summary>
        /// Reads the last open Toast form, so the most recent refusal is the one returned. Null
        /// comes back when no toast is open.
        /// </summary>
        private static string Toast() => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "Toast").Select(f => f.Controls[0].Text).LastOrDefault();

        [Fact]
        public void Save_StoresTheEnteredValuesAfterTheRestartPrompt()
        {
            using (var l = new Layout())
            using (l.InBin())
            {
                l.Sql("INSERT INTO SPINFO(NSRSBH,SPBH,SPTYPE,QYNAME,CERPWD,SPPWD,PATH,LASTTIME) VALUES('" + TAXNO + "','" + SPBH + "','1','示例科技有限公司','12345678','88888888','/opt/kp','2026-01-01 00:00:00')");
                using (var form = new frmAllSet(null, TAXNO, SPBH))
                {
                    Assert.Equal("示例科技有限公司", Get<Label>(form, "lab_nsrmc_val").Text);
                    // SPTYPE '1' is shown as 税控盘.
                    Assert.Equal("税控盘", Get<Label>(form, "lab_splx_val").Text);
                    Assert.Equal("12345678", Get<UTextBox>(form, "textbox_szkl").TextValue);
                    Get<UTextBox>(form, "textbox_szkl").TextValue = "newcert";
                    Get<UTextBox>(form, "textbox_ptkl").TextValue = "newpt";
                    Assert.True(Save(form));
                }
                string err = "";
                var saved = DbOperation.SelectDataByTaxNo(TAXNO, SPBH, ref err);
                // Only the two edited passwords change, while SPPWD and PATH keep their stored
                // values.
                Assert.Equal(new[] { "newcert", "88888888", "newpt", "/opt/kp" }, new[] { saved.mzspwd, saved.msppwd, saved.mptpwd, saved.mrjlj });
            }
        }

        [Fact]
        public void Save_RefusesEmptyPasswords_EditingToggles_NoRecordDisablesEditing()
        {
            using (var l = new Layout())
            using (l.InBin())
            {
                l.Sql("INSERT INTO SPINFO(NSRSBH,SPBH,SPTYPE,CERPWD,LASTTIME) VALUES('" + TAXNO + "','" + SPBH + "','1','12345678','2026-01-01 00:00:00')");
                using (var form = new frmAllSet(null, TAXNO, SPBH))
                {
                    // The row has no SPPWD, so the first save is refused with the device password
                    // message and no restart prompt appears.
                    Assert.False(Save(form));
                    Assert.Equal("税控盘密码不能为空", Toast());
                    Get<UTextBox>(form, "textbox_spkl").TextValue = "88888888";
                    Get<UTextBox>(form, "textbox_szkl").TextValue = "";
                    Assert.False(Save(form));
                    Assert.Equal("证书口令不能为空", Toast());
                    // Neither refused save wrote to the row: CERPWD keeps its value and SPPWD is
                    // still null.
                    Assert.Equal("[('12345678', None)]", l.Sql("select CERPWD,SPPWD from SPINFO"));

                    var edit = Get<UPictureBox>(form, "pic_zskl");
                    Assert.False(Get<UTextBox>(form, "textbox_szkl").EditState);
                    // Edit_Click on the certificate password icon switches its text box into
                    // editing.
                    typeof(frmAllSet).GetMethod("Edit_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { edit, EventArgs.Empty });
                    Assert.True(Get<UTextBox>(form, "textbox_szkl").EditState);
                }
                using (var form = new frmAllSet(null, "", ""))
                {
                    Assert.False(Get<UPictureBox>(form, "pic_zskl").Enabled);
                    Assert.False(Get<UPictureBox>(form, "pic_spkl").Enabled);
                    Assert.False(Save(form));
                    // With both passwords empty, the certificate message is the one shown, so that
                    // check runs before the device password check.
                    Assert.Equal("证书口令不能为空", Toast());
                }
            }
        }
    }
}
