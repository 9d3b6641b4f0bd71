using ZalvoTec.FormUI;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using ZalvoTec.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    public partial class frmSetCerPwd : frmBaseNew
    {
        private SpInfo mSpinfo;
        public string cerPwd = "";
        public frmSetCerPwd(SpInfo mspinfo, string tips = "")
        {
            this.InitializeComponent();
            base.SetFormRegion(8);
            new SetTextBox.UpdFont(this.textbox_szkl);
            // Works on a copy, so the password written into mzspwd on save never reaches the
            // caller's SpInfo.
            this.mSpinfo = new SpInfo(mspinfo);
            this.lab_message.Text = tips;
            this.ChangePicTip(mspinfo.mSplx, mspinfo.mrjbb);
        }

        /// <summary>
        /// Type "0" picks the V2 image only for exactly "V2" and the V3 image for any other
        /// version; other types leave pic_tip empty.
        /// </summary>
        private void ChangePicTip(string type, string rjbb)
        {
            if (type == SKDEV.DV_JSP)
            {
                if (rjbb == "V2")
                {
                    this.pic_tip.Image = Resources.kprj_hx_v2_zskl_pic;
                }
                else
                {
                    this.pic_tip.Image = Resources.kprj_hx_v3_zskl_pic;
                }
            }
            else if (type == SKDEV.DV_SKP)
            {
                this.pic_tip.Image = Resources.kprj_bw_zskl_pic;
            }
            else if (type == SKDEV.DV_UKEY)
            {
                this.pic_tip.Image = Resources.kprj_ukey_zskl_pic;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string text = string.Empty;
            this.mSpinfo.mzspwd = this.textbox_szkl.TextValue.ToString();
            int num = CheckHelper.CheckCertpassword(this.mSpinfo, ref text);
            if (num == CheckHelper.ZSKL_NULL)
            {
                this.lab_message.Text = FGMESSAGE.FG_MSG_ZSKL_NULL;
            }
            else if (num == CheckHelper.ZSKL_FAIL)
            {
                this.lab_message.Text = text;
            }
            else
            {
                // cerPwd stays "" unless the check returns neither ZSKL_NULL nor ZSKL_FAIL.
                this.cerPwd = this.textbox_szkl.TextValue;
                base.DialogResult = DialogResult.Yes;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.lblClose_Click(sender, e);
        }

        /// <summary>
        /// Fires every second once the timer starts enabled, putting the dialog back on top in case
        /// another window took TopMost.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            base.TopMost = true;
        }

        /// <summary>
        /// Editing follows the pointer: the box turns read-only whenever the cursor leaves its
        /// client area and stays editable while the cursor is still inside it. It stays enabled,
        /// so it still takes the click that makes it editable again.
        /// </summary>
        private void textbox_szkl_MouseLeave(object sender, EventArgs e)
        {
            if(this.textbox_szkl.ClientRectangle.Contains(this.textbox_szkl.PointToClient(Control.MousePosition)))
            {
                this.textbox_szkl.EditState = true;
            }
            else
            {
                this.textbox_szkl.EditState = false;
            }
        }

        /// <summary>
        /// A click makes the box editable again, so the password can only be typed while the box
        /// has been clicked or the pointer rests on it.
        /// </summary>
        private void textbox_szkl_Click(object sender, EventArgs e)
        {
            this.textbox_szkl.EditState = true;
        }
    }
}
