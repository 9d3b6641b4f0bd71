/*
 * Turns USB plug-in and pull-out events into tax device status reports. run attaches one handler
 * to both events, only once, and starts the watcher. Each event fills a new WorkParam built from
 * mparam with device info and a result, writes that device info back to mparam and calls the
 * status listener. mOnLine decides whether a lost device counts as pulled out or as never
 * connected.
 */
using ZalvoTec.BusinessModule;
using ZalvoTec.ControlEx;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using Newtonsoft.Json.Linq;
using System;

namespace ZalvoTec.Module
{
    /// <summary>
    /// 税盘状态模块：监测税控设备的插拔，插入时读取设备信息并登记到 SPINFO，
    /// 无设备时读取最近使用的税盘缓存，通过 mSpztListener 上报 F1000001~F1000004。
    /// </summary>
    internal class SpztWorker
    {
        private UsbDrive mUsbDrive;
        private WorkParam mparam;
        /// <summary>
        /// Set when exactly one device is seen, and cleared by the next event with any other count.
        /// </summary>
        private bool mOnLine = false;

        public void run(WorkParam mparam)
        {
            this.mparam = mparam;
            // Handlers are attached only on the first run, so calling run after stop restarts
            // watching without doubling the events.
            if (mUsbDrive == null)
            {
                mUsbDrive = new UsbDrive();
                mUsbDrive.UsbPlugIn += Usb_Changed;
                mUsbDrive.UsbPlugOut += Usb_Changed;
            }
            LogHelper.Logger("税盘模块......(启动)");
            mUsbDrive.Star();
        }

        public void stop()
        {
            if (mUsbDrive != null && mUsbDrive.IsAlive())
            {
                mUsbDrive.Stop();
                LogHelper.Logger("税盘模块......(停止)");
            }
        }

        /// <summary>
        /// Plugging in and pulling out are told apart by the count, so both events end here: one
        /// device is connected, several are not supported, none is pulled out (when one was
        /// connected) or not connected (cached record or none).
        /// </summary>
        private void Usb_Changed(int count, string devList, bool isFirstChange)
        {
            try
            {
                WorkParam param = new WorkParam(mparam);
                string errMsg = string.Empty;
                if (count == 1)
                {
                    // Only the first entry is read. An empty or non-array devList throws here, and
                    // the error is only logged, with no report.
                    JToken dev = JArray.Parse(devList)[0];
                    SpInfo spInfo = new SpInfo
                    {
                        mTaxno = dev["NSRSBH"]?.ToString(),
                        mTaxname = dev["QYNAME"]?.ToString(),
                        mSph = dev["SPBH"]?.ToString(),
                        mSplx = dev["SPTYPE"]?.ToString(),
                        mFjh = dev["FJH"]?.ToString(),
                        mSwjgdm = dev["SWJGDM"]?.ToString()
                    };
                    // The stored row brings back the passwords and path saved for this device.
                    param.mSpInfo = DbOperation.InsertSpInfo(spInfo, ref errMsg) ?? spInfo;
                    param.mSpInfo.mOnLine = mOnLine = true;
                    param.mResult.Copy(MSGEvent.MSG_SHOW, FGMESSAGE.FG_MSG_SPZT_HAD_CONNECT, string.Empty, UIEvent.EVENT_LINK_DISK);
                }
                else if (count > 1 || mOnLine)
                {
                    // Keeps the last known device fields but marks them offline. Without earlier
                    // info, an empty record is used.
                    param.mSpInfo = new SpInfo(mparam.mSpInfo ?? new SpInfo()) { mOnLine = false };
                    // The event is picked before mOnLine is cleared. A device that was online
                    // gives the pull-out event; otherwise the no-disk event is used, even with
                    // several devices.
                    param.mResult.Copy(MSGEvent.MSG_SHOW, count > 1 ? FGMESSAGE.FG_MSG_SPZT_FIND_DEVICES : FGMESSAGE.FG_MSG_SPZT_DIS_CONNECT, string.Empty, mOnLine ? UIEvent.EVENT_PULL_DISK : UIEvent.EVENT_NULL_DISK);
                    mOnLine = false;
                }
                else
                {
                    SpInfo cache = DbOperation.SelectData(ref errMsg);
                    param.mSpInfo = cache ?? new SpInfo();
                    param.mResult.Copy(MSGEvent.MSG_SHOW, FGMESSAGE.FG_MSG_SPZT_NOT_CONNECT, string.Empty, cache != null ? UIEvent.EVENT_READ_DISK : UIEvent.EVENT_NULL_DISK);
                }
                // Only the device info is carried back, so the next event's offline copy starts
                // from it.
                mparam.mSpInfo = param.mSpInfo;
                LogHelper.Logger($"税盘模块......(检测) 设备数：{count}，{param.mResult.mesg}");
                param.mSpztListener(param);
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
        }
    }
}
