/*
 * A settings dialog that reads one tax record from the database and shows it. The name, tax
 * number, device type and disk number appear as labels, and the device password, certificate
 * password, platform password and software path appear in text boxes. Either constructor builds
 * the layout and makes the title label drag the window through Win32.Move. It then loads the
 * record and calls LoadUI, which hides the input and output groups that the global configuration
 * leaves out. Each edit picture flips its Tag between "0" and "1", which switches its matching
 * text box in or out of edit state. Saving checks the required passwords, asks through
 * frmRestartTips, writes with DbOperation.SaveAll and restarts the program.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalvoTec.BusinessModule;
using ZalvoTec.ControlEx;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using ZalvoTec.Properties;
using TextBoxEx;
using Label = System.Windows.Forms.Label;

namespace ZalvoTec.FormUI
{
    public partial class frmAllSet : Form
    {
        /// <summary>
        /// Looks up the record by tax number and disk number. owner may be null, and saving then
        /// restarts through BelreVoHelp instead.
        /// </summary>
        public frmAllSet(frmMain owner, string strNsrsbh, string strSpbh)
        {
            InitializeComponent();
            Win32 win32 = new Win32();
            win32.Move(this, lblTitle);
            new SetTextBox.UpdFont(textbox_szkl);
            new SetTextBox.UpdFont(textbox_spkl);
            new SetTextBox.UpdFont(textbox_ptkl);
            new SetTextBox.UpdFont(textbox_kp_path);
            // owner is set only by this constructor and is used to restart after saving; without it
            // the open main window restarts.
            this.owner = owner;
            LoadData(strNsrsbh, strSpbh);
            LoadUI();
        }

        /// <summary>
        /// Set by LoadData. It stays null when no record matches, when a key is empty or when the
        /// read throws, and btnSave_Click then skips the device password check.
        /// </summary>
        private ZalvoTec.Model.SpInfo spinfo;
        private frmMain owner;
        /// <summary>
        /// Passed by ref to the DbOperation lookups; this form never reads it afterwards.
        /// </summary>
        private string errMsg = "";

        /// <summary>
        /// Loads through DbOperation.SelectData without keys and leaves owner null.
        /// </summary>
        public frmAllSet()
        {
            InitializeComponent();
            Win32 win32 = new Win32();
            win32.Move(this, lblTitle);
            new SetTextBox.UpdFont(textbox_szkl);
            new SetTextBox.UpdFont(textbox_spkl);
            new SetTextBox.UpdFont(textbox_ptkl);
            new SetTextBox.UpdFont(textbox_kp_path);
            LoadData();
            LoadUI();
        }

        private void LoadData(string strNsrsbh, string strSpbh)
        {
            try
            {
                // With a missing key the labels keep their designer "- - -" text and every edit
                // picture is disabled, so no box can enter edit state.
                if (string.IsNullOrEmpty(strNsrsbh) || string.IsNullOrEmpty(strSpbh))
                {
                    pic_ptkl.Enabled = false;
                    pic_spkl.Enabled = false;
                    pic_zskl.Enabled = false;
                    pic_kp_path.Enabled = false;
                    return;
                }

                spinfo = DbOperation.SelectDataByTaxNo(strNsrsbh, strSpbh, ref errMsg);
                if (spinfo != null)
                {
                    lab_nsrmc_val.Text = spinfo.mTaxname;
                    lab_nsrsbh_val.Text = spinfo.mTaxno;
                    lab_splx_val.Text = spinfo.mSplxName;
                    lab_sph_val.Text = spinfo.mSph;
                    textbox_spkl.TextValue = spinfo.msppwd;
                    textbox_szkl.TextValue = spinfo.mzspwd;
                    textbox_ptkl.TextValue = spinfo.mptpwd;
                    textbox_kp_path.TextValue = spinfo.mrjlj;
                    pic_ptkl.Enabled = true;
                    pic_spkl.Enabled = true;
                    pic_zskl.Enabled = true;
                    pic_kp_path.Enabled = true;
                    // A JSP device or an empty type hides the red asterisk, because btnSave_Click
                    // does not require this password then. Each label move keeps its right edge
                    // near x = 109: "税控盘密码：" is 86 wide at x = 23, and the shorter texts start at
                    // x = 36. A type that matches no branch keeps the designer layout, which is
                    // the SKP one.
                    if (spinfo.mSplx == SKDEV.DV_JSP || string.IsNullOrEmpty(spinfo.mSplx))
                    {
                        lab_spkl.Text = "税盘密码：";
                        lab_spkl.Location = new Point(36, 223);
                        label7.Visible = false;
                        label7.Location = new Point(23, 223);
                    }
                    else if (spinfo.mSplx == SKDEV.DV_SKP)
                    {
                        lab_spkl.Text = "税控盘密码：";
                        lab_spkl.Location = new Point(23, 223);
                        label7.Visible = true;
                        label7.Location = new Point(10, 223);
                    }
                    else if (spinfo.mSplx == SKDEV.DV_UKEY)
                    {
                        lab_spkl.Text = "设备口令：";
                        lab_spkl.Location = new Point(36, 223);
                        label7.Visible = true;
                        label7.Location = new Point(23, 223);
                    }
                }
                else
                {
                    pic_ptkl.Enabled = false;
                    pic_spkl.Enabled = false;
                    pic_zskl.Enabled = false;
                    pic_kp_path.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the form still opens with whatever fields were filled
                // before the throw.
                LogHelper.Logger(ex);
            }
        }

        /// <summary>
        /// Repeats the display logic of the keyed overload, so a change to either one must be made
        /// in both.
        /// </summary>
        private void LoadData()
        {
            try
            {
                spinfo = DbOperation.SelectData(ref errMsg);
                if (spinfo != null)
                {
                    lab_nsrmc_val.Text = spinfo.mTaxname;
                    lab_nsrsbh_val.Text = spinfo.mTaxno;
                    lab_splx_val.Text = spinfo.mSplxName;
                    lab_sph_val.Text = spinfo.mSph;
                    textbox_spkl.TextValue = spinfo.msppwd;
                    textbox_szkl.TextValue = spinfo.mzspwd;
                    textbox_ptkl.TextValue = spinfo.mptpwd;
                    textbox_kp_path.TextValue = spinfo.mrjlj;
                    pic_ptkl.Enabled = true;
                    pic_spkl.Enabled = true;
                    pic_zskl.Enabled = true;
                    pic_kp_path.Enabled = true;
                    if (spinfo.mSplx == SKDEV.DV_JSP || string.IsNullOrEmpty(spinfo.mSplx))
                    {
                        lab_spkl.Text = "税盘密码：";
                        lab_spkl.Location = new Point(36, 223);
                        label7.Visible = false;
                        label7.Location = new Point(23, 223);
                    }
                    else if (spinfo.mSplx == SKDEV.DV_SKP)
                    {
                        lab_spkl.Text = "税控盘密码：";
                        lab_spkl.Location = new Point(23, 223);
                        label7.Visible = true;
                        label7.Location = new Point(10, 223);
                    }
                    else if (spinfo.mSplx == SKDEV.DV_UKEY)
                    {
                        lab_spkl.Text = "设备口令：";
                        lab_spkl.Location = new Point(36, 223);
                        label7.Visible = true;
                        label7.Location = new Point(23, 223);
                    }
                }
                else
                {
                    pic_ptkl.Enabled = false;
                    pic_spkl.Enabled = false;
                    pic_zskl.Enabled = false;
                    pic_kp_path.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
        }

        /// <summary>
        /// Each hidden group takes its height plus 25 off the form and its height plus 20 off the
        /// buttons. Hiding output (83): form 611 → 503, buttons 560 → 457. Hiding input (72) as
        /// well: form 406, buttons 365.
        /// </summary>
        private void LoadUI()
        {
            try
            {
                // Point is a struct, so both shifts build up on these copies and are written back
                // once at the end.
                Point locSave = btn_save.Location;
                Point locCancel = btn_cancel.Location;

                if (GlobalInfo.GetInstance().mGysInfo.containXX != Constants.CONTAINS_XX)
                {
                    group_xxpz.Hide();
                    Height = Height - group_xxpz.Height - 25;
                    locSave.Y = locSave.Y - group_xxpz.Height - 20;
                    locCancel.Y = locCancel.Y - group_xxpz.Height - 20;
                }

                if (GlobalInfo.GetInstance().mGysInfo.containJX != Constants.CONTAINS_JX)
                {
                    group_jxpz.Hide();
                    Height = Height - group_jxpz.Height - 25;
                    // Moves the output group up into the freed input slot (31, 360); this only
                    // shows when the output group is visible.
                    group_xxpz.Location = group_jxpz.Location;
                    locSave.Y = locSave.Y - group_jxpz.Height - 20;
                    locCancel.Y = locCancel.Y - group_jxpz.Height - 20;
                }

                btn_save.Location = locSave;
                btn_cancel.Location = locCancel;
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
        }

        /// <summary>
        /// lab_select_path is visible only while the path box is in edit state; cancelling the
        /// dialog leaves the path unchanged.
        /// </summary>
        private void lab_select_path_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                textbox_kp_path.TextValue = fbd.SelectedPath;
            }
        }

        private void lblClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both restart paths receive the same "1" argument.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The device password is required unless the device type is "0" or empty, as LoadData
            // treats them, or no record was read; the certificate password is always required.
            // The platform password and the path are saved as they are, even when empty.
            if (!string.IsNullOrEmpty(spinfo?.mSplx) && spinfo.mSplx != SKDEV.DV_JSP && string.IsNullOrEmpty(textbox_spkl.TextValue))
            {
                MessageBoxEx.Show(DeviceMonitor.ReadSpmmName(spinfo.mSplx) + "不能为空", 10);
                return;
            }

            if (string.IsNullOrEmpty(textbox_szkl.TextValue))
            {
                MessageBoxEx.Show("证书口令不能为空", 10);
                return;
            }
            // Nothing is written unless the restart prompt returns Yes; any other answer keeps
            // this form open with its edits.
            if (new frmRestartTips().ShowDialog() == DialogResult.Yes)
            {
                LogHelper.Logger("保存密码，立即重启");
                // The key arguments come from the displayed labels, so they hold the "- - -"
                // placeholders when no record was loaded.
                DbOperation.SaveAll(lab_nsrsbh_val.Text, lab_sph_val.Text, textbox_kp_path.TextValue, textbox_spkl.TextValue, textbox_szkl.TextValue, textbox_ptkl.TextValue);
                if (owner != null)
                    owner.Restart("1");
                else
                    BelreVoHelp.Restart("1");
            }
        }

        /// <summary>
        /// The designer wires only the four UPictureBox edit icons here and starts each Tag at "0",
        /// so the cast and Tag are set. "0" means read-only and "1" means editing.
        /// </summary>
        private void Edit_Click(object sender, EventArgs e)
        {
            TextBoxEx.UPictureBox pic = sender as TextBoxEx.UPictureBox;
            if (pic.Tag.ToString() == "0")
            {
                pic.Tag = "1";
            }
            else
            {
                pic.Tag = "0";
                pic.ToolTipText = "编辑";
            }

            SetText(pic);
        }

        /// <summary>
        /// Matches the picture to its text box by control Name; a picture with any other name
        /// changes nothing.
        /// </summary>
        private void SetText(TextBoxEx.UPictureBox pic)
        {
            string tag = pic.Tag.ToString();
            if (pic.Name == pic_zskl.Name)
            {
                SetTextItem(textbox_szkl, tag);
            }
            else if (pic.Name == pic_kp_path.Name)
            {
                SetTextItem(textbox_kp_path, tag);
                // The folder chooser follows the path box, showing only while that box can be
                // edited.
                lab_select_path.Visible = textbox_kp_path.EditState;
            }
            else if (pic.Name == pic_ptkl.Name)
            {
                SetTextItem(textbox_ptkl, tag);
            }
            else if (pic.Name == pic_spkl.Name)
            {
                SetTextItem(textbox_spkl, tag);
            }
        }

        /// <summary>
        /// Any tag other than "0" turns editing and the border on.
        /// </summary>
        private void SetTextItem(TextBoxEx.UTextBox txtBox, string tag)
        {
            if (tag == "0")
            {
                txtBox.ShowBoder = false;
                txtBox.EditState = false;
            }
            else
            {
                txtBox.ShowBoder = true;
                txtBox.EditState = true;
            }
        }
    }
}
