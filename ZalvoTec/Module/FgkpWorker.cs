/*
 * Starts and stops an external invoicing service for the current tax device, and turns the
 * service's callbacks into UI events. run checks that the device is online and asks through the
 * listener for missing or rejected certificate and device passwords. When the device type needs a
 * helper client, it installs one, then calls OnStartUp with a JSON parameter built by GetParaJosn.
 * The service reports back through two callbacks held in static fields, and these may stop or
 * restart it. The static Started and starting flags and a lock on a shared string literal order
 * run and stop across threads, and mparam.mFgkpListener carries every message and question to the
 * UI.
 */
using ZalvoTec.BusinessModule;
using ZalvoTec.FormUI;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using DxUpdate;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace ZalvoTec.Module
{
    /// <summary>
    /// Each constructor rebinds the static callbacks to its own instance, so the most recently
    /// constructed worker is the one whose mparam receives service messages.
    /// </summary>
    class FgkpWorker
    {
        /// <summary>
        /// Parameters of the latest run call; the callbacks, StopKPRJProcess and QueryRegisterForJD
        /// read the device info and the listener from here rather than from an argument.
        /// </summary>
        internal WorkParam mparam;
        /// <summary>
        /// Set true only after OnStartUp returns 0, and back to false on a failed start or at the
        /// end of stop; static, so all instances share it, and run returns early while it is true.
        /// </summary>
        static bool Started = false;
        /// <summary>
        /// True while a start thread holds the lock; stop reads it to decide whether to wait for
        /// that start to finish.
        /// </summary>
        static bool starting = false;
        /// <summary>
        /// Delegates handed to OnStartUp, kept in static fields so they stay reachable for as long
        /// as the service may call them.
        /// </summary>
        static ImportFunctions.CallBack CallBackMessage = null;
        static ImportFunctions.CallBack CallBackFormDialog = null;

        /// <summary>
        /// Builds a fresh WorkParam and replaces both static callback delegates with ones bound to
        /// this instance.
        /// </summary>
        public FgkpWorker()
        {
            mparam = new WorkParam();
            CallBackMessage = new ImportFunctions.CallBack(MessageCallback);
            CallBackFormDialog = new ImportFunctions.CallBack(MessageDialogCallback);
        }

        /// <summary>
        /// Downloads the named files from the fixed remote install folder into the local update
        /// folder. It returns true only when the response code is "0000"; any other code or an
        /// exception is logged and gives false.
        /// </summary>
        private bool Download51(List<string> mDownFileList)
        {
            string localpath = "../";
            DxUpdateCtl dxupdate = new DxUpdateCtl();
            try
            {
                DownloadRequestModel request = new DownloadRequestModel
                {
                    remoteFile = "/upload/update/B-Belrevo-Product/install/51/",
                    localFile = localpath + "\\update\\",
                    files = mDownFileList,
                    isCompressed = "0",
                    titleName = "51助手安装包"
                };
                // Clears any text left from an earlier download before the call.
                dxupdate.updateInfo = "";
                // The request goes out as JSON and the reply is parsed back into
                // CommonResponseModel; Progress receives the updates during the download.
                CommonResponseModel response = JsonHepler.parse<CommonResponseModel>(dxupdate.DownloadUpdateFile(JsonHepler.stringify(request), Progress));

                if (response.code == "0000")
                {
                    LogHelper.Logger("下载51......(成功)");
                    return true;
                }
                else
                {
                    LogHelper.logger.Debug("下载51......(失败)");
                }
            }
            catch (Exception ex)
            {
                LogHelper.logger.Debug("下载51......(失败) 失败原因: " + ex);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Progress callback for the download; each call updates the title and position on the
        /// shared progress form. A closeFg of 0 opens the form as a modal dialog on a new STA
        /// thread, because ShowDialog blocks its thread until the form closes and Windows Forms
        /// needs a single-threaded apartment.
        /// </summary>
        private void Progress(string title, int closeFg, long pro, long totalSize)
        {
            frmProgressBar.GetInstance().SetTitle(title);
            frmProgressBar.GetInstance().SetUpdate(Convert.ToInt32(pro), closeFg);
            if (closeFg == 0)
            {
                Thread newThread = new Thread(() =>
                {
                    frmProgressBar.GetInstance().ShowDialog();
                });
                newThread.SetApartmentState(ApartmentState.STA);
                newThread.Start();
            }
        }

        /// <summary>
        /// If result is given, it is copied into a fresh WorkResult on mparam before mparam goes to
        /// the listener, and the listener's answer is returned. Without result, whatever mResult
        /// already holds is sent.
        /// </summary>
        int FgKpListener(WorkParam mparam, WorkResult result = null)
        {
            if (result != null)
            {
                mparam.mResult = new WorkResult(result);
            }
            return mparam.mFgkpListener(mparam);
        }

        /// <summary>
        /// Return codes: 0 lets the start go on, -1 means the user cancelled a password prompt and
        /// run loops to check again, and -2 means the start must stop. At each password prompt a
        /// listener answer of 0 counts as "entered", and the entered value is then saved under the
        /// tax number and device number.
        /// </summary>
        int CheckParameter(ref WorkParam mparam)
        {
            string msg = string.Empty;
            int result = 0;
            // An offline device ends the check at once with a tip, and no password is asked for.
            if (!mparam.mSpInfo.mOnLine)
            {
                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_NO_DEVI, UIEvent.EVENT_POP_TIPS);
                mparam.mFgkpListener(mparam);
                return -2;
            }
            // The certificate password is checked only when the provider flag differs from
            // CONTAINS_JX and the device type is not Y51_COM.
            if (GlobalInfo.GetInstance().mGysInfo.containJX != Constants.CONTAINS_JX && mparam.mSpInfo.mSksbCode != Constants.Y51_COM)
            {
                result = CheckHelper.CheckCertpassword(mparam.mSpInfo, ref msg); // 检查证书口令
                // An empty password opens the entry dialog; a cancel clears the stored password
                // and returns -1, so run asks again.
                if (result == CheckHelper.ZSKL_NULL)
                {
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_NO_ZSKL, UIEvent.EVENT_SHOW_ZSKL);
                    if (mparam.mFgkpListener(mparam) == 0)
                    {
                        DbOperation.SaveCertPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mzspwd, ref msg);
                    }
                    else
                    {
                        mparam.mSpInfo.mzspwd = string.Empty;
                        return -1;
                    }
                }
                else if (result == CheckHelper.ZSKL_LOCK)
                {
                    // A locked password cannot be retried here, so only a tip is shown and the
                    // start ends with -2.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, "开票服务启动失败，" + msg, UIEvent.EVENT_POP_TIPS);
                    mparam.mFgkpListener(mparam);
                    return -2;
                }
                else if (result == CheckHelper.ZSKL_FAIL)
                {
                    // A rejected password shows the reason and reopens the entry dialog, and the
                    // answer is handled as in the empty case.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, "开票服务启动失败，" + msg, UIEvent.EVENT_SHOW_ZSKL);
                    if (mparam.mFgkpListener(mparam) == 0)
                    {
                        DbOperation.SaveCertPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mzspwd, ref msg);
                    }
                    else
                    {
                        mparam.mSpInfo.mzspwd = string.Empty;
                        return -1;
                    }
                }
                // Reached after a passing check or an accepted entry, so the current certificate
                // password is saved before the device password step.
                DbOperation.SaveCertPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mzspwd, ref msg);
            }
            // Devices of type DV_JSP skip the device password check entirely.
            if (mparam.mSpInfo.mSplx != SKDEV.DV_JSP) //UKey和税控盘有口令
            {
                // The device's password label fills both placeholders of the prompt text.
                string spmmName = DeviceMonitor.ReadSpmmName(mparam.mSpInfo.mSplx); // 金税盘Key盘口令
                result = CheckHelper.CheckSppassword(mparam.mSpInfo, ref msg);
                if (result == CheckHelper.SPKL_NULL)
                {
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Format(FGMESSAGE.FG_MSG_FGKP_NO_SPKL, spmmName, spmmName), UIEvent.EVENT_SHOW_SPKL);
                    if (mparam.mFgkpListener(mparam) == 0)
                    {
                        // After an entered device password the method returns 0 at once, so the
                        // new value is not rechecked here and OnStartUp is the first to use it.
                        DbOperation.SaveSpPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.msppwd, ref msg);
                        return 0;
                    }
                    else
                    {
                        mparam.mSpInfo.msppwd = string.Empty;
                        return -1;
                    }
                }
                else if (result == CheckHelper.SPKL_LOCK)
                {
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, "开票服务启动失败，" + msg, UIEvent.EVENT_POP_TIPS);
                    mparam.mFgkpListener(mparam);
                    return -2;
                }
                else if (result == CheckHelper.SPKL_FAIL)
                {
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, "开票服务启动失败，" + msg, UIEvent.EVENT_SHOW_SPKL);
                    if (mparam.mFgkpListener(mparam) == 0)
                    {
                        DbOperation.SaveSpPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.msppwd, ref msg);
                        return 0;
                    }
                    else
                    {
                        mparam.mSpInfo.msppwd = string.Empty;
                        return -1;
                    }
                }
                // A device password that passed the check is saved as well.
                DbOperation.SaveSpPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.msppwd, ref msg);
            }
            return 0;
        }

        /// <summary>
        /// Acts only for devices whose mSksbCode equals Y51_COM. OnHX51Check results of -3 and -1
        /// lead to a download and silent install of the helper client, any other negative result is
        /// reported as an error, and 0 or above passes. The method returns -1 when the start must
        /// stop, else 0.
        /// </summary>
        int Check51(ref WorkParam mparam)
        {
            // 金税盘平台类型检查51客户端版本
            if (mparam.mSpInfo.mSksbCode == Constants.Y51_COM)
            {
                int onHX51Check = ImportFunctions.OnHX51Check();
                string message = string.Empty;
                // -3 and -1 choose different reasons inside the same install prompt, which also
                // carries the product name.
                if (onHX51Check == -1 || onHX51Check == -3)
                {
                    if (onHX51Check == -3)
                    {
                        message = string.Format(FGMESSAGE.FG_MSG_FGKP_INSTALL51, FGMESSAGE.FG_MSG_FGKP_51_NOT_INSTALL, GlobalInfo.GetInstance().mGysInfo.mProName);
                    }
                    else if (onHX51Check == -1)
                    {
                        message = string.Format(FGMESSAGE.FG_MSG_FGKP_INSTALL51, FGMESSAGE.FG_MSG_FGKP_51_LOWER_VERSION, GlobalInfo.GetInstance().mGysInfo.mProName);
                    }
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, message, UIEvent.EVENT_SHOW_FPZS);
                    mparam.mFgkpListener(mparam);
                    // The install package is fetched under this fixed file name.
                    string exename = "51.upk";
                    List<string> mDownFileList = new List<string>() { exename };
                    // 下载安装包
                    bool downFg = Download51(mDownFileList);
                    if (downFg)
                    {
                        //安装51
                        string ScFilePath = "../employ/51发票助手.exe";
                        string ScNewFilePath = "../software/51发票助手.exe";
                        CmdHelper ch = new CmdHelper();
                        // Runs the installer with /S, then copies it to the software folder and
                        // deletes it from the employ folder.
                        ch.RunProcessCmd(ScFilePath, "/S");
                        FileHelper.CopyFile(ScFilePath, ScNewFilePath);
                        FileHelper.DeleteFile(ScFilePath);
                        // 查询确认
                        if (SoftCheckHelper.getAisino51Path() == "")
                        {
                            // An empty install path after installing counts as a failed install.
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_INSTALL51_FAIL, UIEvent.EVENT_POP_TIPS);
                            mparam.mFgkpListener(mparam);
                            return -1;
                        }
                        // Success is announced and the method falls through to return 0, so the
                        // start goes on.
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_INSTALL51_SUCESS, UIEvent.EVENT_POP_TIPS);
                        mparam.mFgkpListener(mparam);
                    }
                    else
                    {
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_INSTALL51_FAIL, UIEvent.EVENT_POP_TIPS);
                        mparam.mFgkpListener(mparam);
                        return -1;
                    }
                }
                else if (onHX51Check < 0)
                {
                    // Negative results other than -1 and -3 end the start without an install
                    // attempt.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_INSTALL51_EXCEPTION, UIEvent.EVENT_POP_TIPS);
                    mparam.mFgkpListener(mparam);
                    return -1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Starts the service on a background thread and returns at once; results reach the UI only
        /// through the listener. mparam is stored and its result reset before the Started check, so
        /// even a call that returns early sends later callback messages to this mparam.
        /// </summary>
        public void run(WorkParam mparam)
        {
            this.mparam = mparam;
            mparam.mResult = new WorkResult();
            if (Started)
            {
                return;
            }
            new Thread(() =>
            {
                // run and stop lock the same string literal, which C# interns, so they share one
                // lock object. Starts therefore run one at a time, and a waiting stop is held
                // until the start ends.
                lock ("fg_run")
                {
                    starting = true;
                    try
                    {
                        // A start that waited for another one finds the service already started.
                        if (!GlobalInfo.GetInstance().IsExistKp || Started)
                        {
                            starting = false;
                            return;
                        }
                        // The device lock is taken only for DV_SKP and is released after the outer
                        // catch below, so an exception after this line still unlocks.
                        if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP) // 税控盘模式加锁
                        {
                            LogHelper.Logger("开票启动模块......(加锁) 税控盘类型加锁");
                            ImportFunctions.OnEventLock(); // 加锁
                        }
                        // Shows the overlay and the starting state; the EVENT_HIDE_ZHEZ step after
                        // the loop removes the overlay on every path through the inner try.
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_SHOW_ZHEZ);
                        mparam.mFgkpListener(mparam);
                        mparam.mResult.Copy(MSGEvent.MSG_SHOW, FGMESSAGE.FG_MSG_KPFW_STARTING, string.Empty, UIEvent.EVENT_ING_KPFW);
                        mparam.mFgkpListener(mparam);
                        int result = 0;
                        bool retry;
                        // jdflag is true only for provider "jdwj" while jdIsActiva is still "0".
                        // It is cleared after the first passing check, so a retry does not query
                        // again.
                        bool jdflag = GlobalInfo.GetInstance().providerCode == "jdwj" && GlobalInfo.GetInstance().jdIsActiva == "0";

                        string msg = string.Empty;
                        try
                        {
                            // The loop repeats only when CheckParameter returns -1. continue in a
                            // do-while jumps to the while test, which sees retry true and starts
                            // over, so a cancelled password dialog is followed by the same checks
                            // again. Every other failure breaks out after sending EVENT_STOP_KPFW.
                            do
                            {
                                retry = false;
                                // 京东微电子是否已注册
                                if (jdflag)
                                {
                                    // A failed query or a refused registration ends the start.
                                    if (CheckGysJd(ref mparam) != 0)
                                    {
                                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_STOP_KPFW);
                                        mparam.mFgkpListener(mparam);
                                        break;
                                    }
                                    jdflag = false;
                                }
                                // 检查参数
                                result = CheckParameter(ref mparam);
                                if (result == -2)
                                {
                                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_STOP_KPFW);
                                    mparam.mFgkpListener(mparam);
                                    break;
                                }
                                else if (result == -1)
                                {
                                    retry = true;
                                    continue;
                                }

                                // 检查51客户端
                                result = Check51(ref mparam);
                                if (result < 0)
                                {
                                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_STOP_KPFW);
                                    mparam.mFgkpListener(mparam);
                                    break;
                                }

                                // 启动开票客户端
                                if (StartService(ref mparam, ref msg) == 0)
                                {
                                    // Sets the static flag and the global one together; jdIsActiva
                                    // becomes "1", so later starts skip the registration query.
                                    GlobalInfo.GetInstance().KpfwStarted = Started = true;
                                    GlobalInfo.GetInstance().jdIsActiva = "1";
                                    mparam.mResult.Copy(MSGEvent.MSG_SHOW, FGMESSAGE.FG_MSG_KPFW_START_SUCCESS, string.Empty, UIEvent.EVENT_OPEN_KPFW);
                                    mparam.mFgkpListener(mparam);
                                }
                                else
                                {
                                    // A failed start calls OnStopUp and ends the related
                                    // processes, so a partly started service is not left running.
                                    GlobalInfo.GetInstance().KpfwStarted = Started = false;
                                    ImportFunctions.OnStopUp();
                                    BelreVoHelp.AisionKill();
                                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_STOP_KPFW);
                                    mparam.mFgkpListener(mparam);
                                    break;
                                }
                            }
                            while (retry);
                        }
                        catch (Exception e)
                        {
                            // An exception inside the loop reports a start failure and then the
                            // stop event, in that order, before it is logged.
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_START_FAIL, UIEvent.EVENT_IDLE);
                            mparam.mFgkpListener(mparam);
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_STOP_KPFW);
                            mparam.mFgkpListener(mparam);
                            LogHelper.Logger(e);
                        }
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_HIDE_ZHEZ);
                        mparam.mFgkpListener(mparam);
                    }
                    catch (Exception e)
                    {
                        LogHelper.Logger("开票模块......(异常) " + e);
                    }
                    // Runs after both catches, so the DV_SKP lock taken above is released on the
                    // paths that took it; the early return for a missing service happens before
                    // the lock is taken.
                    if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP) // 税控盘模式解锁
                    {
                        LogHelper.Logger("开票启动模块......(解锁) 税控盘类型解锁");
                        ImportFunctions.OnEventUnLock(); // 解锁
                    }
                    starting = false;
                }
            }).Start();
        }

        /// <summary>
        /// Dialog callback from the service, whose return value goes back to the service. An empty
        /// message asks to stop the invoicing software; otherwise the JSON code selects the
        /// reaction. A code that is not listed and a message without the password words return 0
        /// with no UI. Malformed JSON, or a missing code, message or type key, throws, and the
        /// catch returns -1.
        /// </summary>
        private int MessageDialogCallback(string msg)
        {
            int result = 0;
            try
            {
                if ("" == msg) // 允许退出
                {
                    result = StopKPRJProcess();
                    return result;
                }

                JObject json = JObject.Parse(msg);
                if (null == json)
                {
                    LogHelper.Logger("开票模块......(操作) 底层业务接口返回消息格式错误 " + msg);
                    return -1;
                }

                var code = json["code"].ToString();
                var winTitle = json["message"].ToString();
                var desc = json["type"].ToString();
                // The password test comes last, so a password-like message that carries one of the
                // codes above is handled by that code's branch instead.
                if (code == FGCode.CODE_KPRJ_ERROR) // 开票软件提示
                {
                    result = StopKPRJProcess();
                }
                else if (code == FGCode.CODE_LXFP_ERROR)
                {
                    // An offline-invoice code opens the upload prompt, and the listener's answer
                    // is returned to the service.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FIND_WSCFP, UIEvent.EVENT_UPLOAD_LXFP);
                    result = mparam.mFgkpListener(mparam);
                }
                else if (code == FGCode.CODE_SPZC_ERROR)
                {
                    // 重签
                    if (winTitle.Contains(FGMESSAGE.FG_MSG_SPZC_51_FAIL1))
                    {
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_SPZC_51_NEW_FAIL1, UIEvent.EVENT_POP_TIPS);
                    }
                    // 税务端注销
                    else if (winTitle.Contains(FGMESSAGE.FG_MSG_SPZC_51_FAIL2))
                    {
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_SPZC_51_NEW_FAIL2, UIEvent.EVENT_POP_TIPS);
                    }
                    else
                    {
                        // Any other registration failure shows the service's message inside the
                        // generic failure text.
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Format(FGMESSAGE.FG_MSG_SPZC_FAIL, winTitle), UIEvent.EVENT_POP_TIPS);
                    }
                    result = mparam.mFgkpListener(mparam);
                }
                else if (code == FGCode.CODE_KPZJ_ERROR)
                {// 通讯失败
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Format(FGMESSAGE.FG_MSG_KPFW_START_FAIL, winTitle), UIEvent.EVENT_POP_TIPS);
                    result = mparam.mFgkpListener(mparam);
                }
                else if (code == "8700001" || winTitle.Contains("口令") || winTitle.Contains("密码") || winTitle.Contains("证书PIN码")) // 口令错误
                {
                    // Shows the service's own text, then stops the service on a new thread, so
                    // this callback returns the listener's answer without waiting for the stop,
                    // which may itself wait on the start lock.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, winTitle, UIEvent.EVENT_POP_TIPS);
                    result = mparam.mFgkpListener(mparam);
                    var th2 = new Thread(() => { stop(mparam, winTitle); });
                    th2.Start();
                }
                return result;
            }
            catch (Exception e)
            {
                LogHelper.Logger(e);
            }
            return -1;
        }

        // 停止开票软件进程
        int StopKPRJProcess()
        {
            // For DV_JSP with PYK_COM, nothing is asked or ended and 0 is returned. Otherwise the
            // listener is asked, and only an answer of 0 ends the processes that match the device
            // type; a DV_JSP with another platform code ends none. The listener's answer is
            // returned as it is.
            if (mparam.mSpInfo.mSplx == SKDEV.DV_JSP && mparam.mSpInfo.mSksbCode == Constants.PYK_COM)
            {
                return 0;
            }
            mparam.mResult.code = MSGEvent.MSG_HIDE;
            mparam.mResult.type = UIEvent.EVENT_STOP_KPRJ;
            mparam.mResult.tips = FGMESSAGE.FG_MSG_KPRJ_RUNNING;
            int result = mparam.mFgkpListener(mparam);
            if (result == 0)
            {
                if (mparam.mSpInfo.mSplx == SKDEV.DV_JSP && mparam.mSpInfo.mSksbCode == Constants.Y51_COM) // 金税盘平台
                {
                    BelreVoHelp.KpSoftKill();
                }
                else if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP) // 税控盘平台
                {
                    BelreVoHelp.BWKill();
                }
                else if (mparam.mSpInfo.mSplx == SKDEV.DV_UKEY) // UKEY平台
                {
                    BelreVoHelp.UkeyKill();
                }
            }
            return result;
        }

        /// <summary>
        /// Message callback: it logs the operation and its result, then handles the code on a new
        /// thread and returns 0 at once. This way the service is not held up by a stop, restart or
        /// listener call made here. In the log, an empty message field counts as success.
        /// </summary>
        private int MessageCallback(string msg)
        {
            try
            {
                JObject json = JObject.Parse(msg);
                if (null == json)
                {
                    LogHelper.Logger("开票模块......(操作) 底层业务接口返回消息格式错误 " + msg);
                    return 0;
                }

                string code = json["code"].ToString(); // 状态码
                string message = json["message"].ToString(); // 返回的信息
                string ywType = json["type"].ToString(); // 执行业务的标志
                LogHelper.Logger("开票模块......(接口) " + TransYwId(ywType) + ":" + (string.IsNullOrEmpty(message) ? "成功" : "失败 " + message));
                // Codes are tested in order. The restart code stops and then runs again with the
                // same mparam, the connection code only stops, and the remaining listed codes show
                // their message as a tip.
                new Thread(() =>
                {
                    // 重启51
                    if (code == FGCode.CODE_51TC_ERROR)
                    {
                        stop(mparam, FGMESSAGE.FG_MSG_FGKP_51FW_STOP); // 停止开票组件
                        // run launches its own thread, so this thread ends right after the call.
                        run(mparam); // 启动开票组件
                        return;
                    }
                    else if (code == FGCode.CODE_MQTT_ERROR)
                    {
                        stop(mparam, FGMESSAGE.FG_MSG_MQTT); // 停止开票组件
                        return;
                    }
                    else if (code == FGCode.CODE_DYJQ_ERROR)
                    {
                        mparam.mResult.Copy(MSGEvent.MSG_SHOW, message, string.Empty, UIEvent.EVENT_IDLE);
                        mparam.mFgkpListener(mparam);
                        return;
                    }
                    else if (code == FGCode.CODE_ZJLX_ERROR)
                    {
                        mparam.mResult.Copy(MSGEvent.MSG_SHOW, message, string.Empty, UIEvent.EVENT_IDLE);
                        mparam.mFgkpListener(mparam);
                        return;
                    }
                    else if (code == FGCode.CODE_LXFP_ERROR || code == FGCode.CODE_RJBB_ERROR)
                    {
                        // 上传离线发票提示或更新提示
                        string tips = TransYwId(ywType) + ":" + message;
                        mparam.mResult.Copy(MSGEvent.MSG_SHOW, tips, string.Empty, UIEvent.EVENT_IDLE);
                        mparam.mFgkpListener(mparam);
                        return;
                    }
                    // 发票上传查询有相应类型回调的地方不能直接返回
                    if (ywType != FGEvent.YW_ID_SPZC && ywType != FGEvent.YW_ID_LXFPCX && ywType != FGEvent.YW_ID_LXFPSC && ywType != FGEvent.YW_ID_FPSCJGCX && ywType != FGEvent.YW_ID_SJCB)
                    {
                        if (!string.IsNullOrEmpty(message))
                        {
                            string tips = TransYwId(ywType) + ":" + message;
                            mparam.mResult.Copy(MSGEvent.MSG_SHOW, tips, string.Empty, UIEvent.EVENT_IDLE);
                            mparam.mFgkpListener(mparam);
                            return;
                        }
                    }
                }).Start();
            }
            catch (Exception e)
            {
                LogHelper.Logger(e);
            }
            return 0;
        }

        /// <summary>
        /// Builds the parameter JSON from the device info and starts the service with both static
        /// callbacks; run treats a result of 0 as started. msg is not changed here.
        /// </summary>
        public int StartService(ref WorkParam mparam, ref string msg)
        {
            return ImportFunctions.OnStartUp(GetParaJosn(mparam.mSpInfo), CallBackMessage, CallBackFormDialog);
        }

        // 内部调用
        public void stop(WorkParam mparam = null, string message = "")
        {
            // A stop during a start waits for the start to end, then stops what it started.
            if (starting)
            {
                // Taking and releasing the shared lock with an empty body only waits for the
                // running start to leave it; the stop then sees the Started value that start left
                // behind.
                lock ("fg_run")
                {
                }
            }
            {
                try
                {
                    // Only a started service is stopped; otherwise nothing is sent to the
                    // listener.
                    if (Started)
                    {
                        if (mparam != null)
                        {
                            // Shows the in-progress state before the stop begins.
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_ING_KPFW);
                            mparam.mFgkpListener(mparam);
                        }

                        // With no mparam the device type is unknown, so the lock is taken as for
                        // DV_SKP, and it is released after OnStopUp under the same test.
                        if (mparam == null || mparam.mSpInfo.mSplx == SKDEV.DV_SKP) // 税控盘模式加锁
                        {
                            LogHelper.Logger("开票模块......(加锁) 停止组件接口，税控盘类型加锁");
                            ImportFunctions.OnEventLock(); // 加锁
                        }

                        LogHelper.Logger("开票模块......(停止)");
                        ImportFunctions.OnStopUp();
                        if (mparam == null || mparam.mSpInfo.mSplx == SKDEV.DV_SKP) // 税控盘模式解锁
                        {
                            LogHelper.Logger("开票模块......(解锁) 停止组件接口，税控盘类型解锁");
                            ImportFunctions.OnEventUnLock(); // 解锁
                        }

                        // 关闭开票软件相关服务
                        BelreVoHelp.AisionKill();
                        // KpfwStarted is cleared before the listener calls below, while Started
                        // stays true until the end, so a run made during these calls still returns
                        // early.
                        GlobalInfo.GetInstance().KpfwStarted = false;
                        if (mparam != null)
                        {
                            // A non-empty message is placed in front of the standard stop text.
                            if (message != "")
                            {
                                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, message + "，" + FGMESSAGE.FG_MSG_FGKP_STOP, UIEvent.EVENT_POP_TIPS);
                            }
                            else
                            {
                                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_STOP, UIEvent.EVENT_POP_TIPS);
                            }
                            mparam.mFgkpListener(mparam);
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_STOP_KPFW);
                            mparam.mFgkpListener(mparam);
                        }
                        // Reached only when nothing above threw, and both flags end false.
                        GlobalInfo.GetInstance().KpfwStarted = Started = false;
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Logger(e);
                }
            }
        }

        // 查询企业信息
        public static int RegisterResult(SpInfo spInfo, ref string msg)
        {
            // Queries enterprise info for spInfo and returns 0, 1 or 2, with 2 for every failure
            // and msg holding the reason. The EntryFlag setting chooses which of two response
            // formats is read.
            try
            {
                // mCxfsCode is read from the config first, so GetParaJosn sends it as "cxfs".
                spInfo.mCxfsCode = ConfigHelper.LoadFile(Constants.CONFIG_FLODER + Constants.FG_CONFIG_FILE).GetConfigValue("EntryFlag");
                string param = GetParaJosn(spInfo);
                // The service fills response and attach; 1024 is only their starting capacity.
                StringBuilder response = new StringBuilder(1024);
                StringBuilder attach = new StringBuilder(1024);
                int ret = ImportFunctions.OnQueryEnterprise(param, response, attach);
                // With EntryFlag "1" the reply holds flat fields: SKSBDM is mapped by TransSkdm
                // and the invoicing mode is fixed to "1". KTZT "1" gives 0, and any other or
                // missing value gives 1. For example, a reply with SKSBDM "SKP" and KTZT "0" sets
                // mSksbCode to SKP_COM and returns 1.
                if (spInfo.mCxfsCode == "1")
                {
                    if (ret != 0)
                    {
                        msg = attach.ToString();
                        return 2;
                    }
                    if (string.IsNullOrEmpty(response.ToString()))
                    {
                        msg = "查询企业信息失败";
                        return 2;
                    }
                    JObject rtn = JObject.Parse(response.ToString());
                    spInfo.mSksbCode = TransSkdm(rtn?["SKSBDM"]?.ToString());
                    spInfo.mKpfsCode = "1";
                    if (rtn?["KTZT"]?.ToString() == "1")
                    {
                        return 0;
                    }
                    return 1;
                }
                else
                {
                    // Otherwise the reply carries a responseStatus object. Code "0000" copies
                    // sksbCode and kpfs, with kpfs "0" when absent, and returns 0; "009668"
                    // returns 1. "0001" and "9999" return 2 with the service's message, and any
                    // other code returns 2 with a fixed failure text.
                    if (ret == 0)
                    {
                        if (string.IsNullOrEmpty(response.ToString()))
                        {
                            msg = "查询企业信息失败";
                            return 2;
                        }
                        JObject rtn = JObject.Parse(response.ToString());
                        JToken responseStatus = rtn["responseStatus"];
                        string code = responseStatus?["code"]?.ToString();
                        msg = responseStatus?["message"]?.ToString();
                        if (code == "0000")
                        {
                            spInfo.mSksbCode = responseStatus?["sksbCode"]?.ToString();
                            if (responseStatus["kpfs"] == null)
                            {
                                spInfo.mKpfsCode = "0";
                            }
                            else
                            {
                                spInfo.mKpfsCode = responseStatus?["kpfs"]?.ToString();
                            }
                            return 0;
                        }
                        else
                        {
                            if (code == "009668")
                            {
                                return 1;
                            }
                            else
                            {
                                if (code == "0001" || code == "9999")
                                {
                                    return 2;
                                }
                                else
                                {
                                    msg = "查询企业信息失败";
                                    return 2;
                                }
                            }
                        }
                    }
                    else
                    {
                        msg = attach.ToString();
                        return 2;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, malformed JSON included, gives 2 with the exception text in msg.
                msg = e.Message;
                LogHelper.Logger("开票模块......(鉴权) 失败 " + e);
            }
            return 2;
        }

        /// <summary>
        /// Returns -1 when the registration query fails or the user declines to register, and 0
        /// otherwise. A query result of 1 opens the registration dialog, and the start goes on only
        /// if the listener answers 0.
        /// </summary>
        private int CheckGysJd(ref WorkParam mparam)
        {
            string msg = string.Empty;
            int result = QueryRegisterForJD(ref msg);
            if (result < 0)
            {
                mparam.mResult.Copy(MSGEvent.MSG_SHOW, msg, string.Empty, UIEvent.EVENT_IDLE);
                mparam.mFgkpListener(mparam);
                return -1;
            }
            else if (result == 1)
            {
                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FGKP_JD_REGISTER, UIEvent.EVENT_SHOW_JDFF);
                if (mparam.mFgkpListener(mparam) != 0)
                {
                    mparam.mResult.Copy(MSGEvent.MSG_SHOW, FGMESSAGE.FG_MSG_FGKP_JD_START, string.Empty, UIEvent.EVENT_IDLE);
                    mparam.mFgkpListener(mparam);
                    return -1;
                }
            }
            return 0;
        }
        //JD
        private int QueryRegisterForJD(ref string msg)
        {
            // Queries registration only for provider "jdwj" while jdIsActiva is "0", and returns 0
            // otherwise. A service result of 1 is passed on with attach as msg, a negative one
            // gives -1 with attach as msg, and anything else gives 0. The device info comes from
            // this.mparam, that of the latest run.
            if (GlobalInfo.GetInstance().providerCode == "jdwj" && GlobalInfo.GetInstance().jdIsActiva == "0")
            {
                string param = GetParaJosn(mparam.mSpInfo);
                // The response buffer starts at 5120 characters, larger than the attach buffer.
                StringBuilder response = new StringBuilder(5120);
                StringBuilder attach = new StringBuilder(1024);
                LogHelper.Logger("开票模块......(京东) 企业信息查询");
                int result = ImportFunctions.OnQueryRegister(param, response, attach);
                LogHelper.Logger(response.ToString());
                if (result < 0)
                {
                    LogHelper.Logger("开票模块......(京东) " + attach.ToString());
                    msg = attach.ToString();
                }
                else if (result == 1)
                {
                    msg = attach.ToString();
                    LogHelper.Logger("开票模块......(京东) " + msg);
                    return 1;
                }
                else
                {
                    LogHelper.Logger("开票模块......(京东) 已注册开票组件");
                    return 0;
                }
            }
            else
            {
                return 0;
            }
            return -1;
        }

        // 参数转换
        static string GetParaJosn(SpInfo spInfo)
        {
            // For DV_JSP the invoicing software version is read through KpVersionHelper, which
            // leaves it in a static field; other device types send an empty version.
            string version = "";
            if (spInfo.mSplx == SKDEV.DV_JSP) // 金税盘版本
            {
                KpVersionHelper.GetVersion3(spInfo.mTaxno, spInfo.mFjh);
                version = KpVersionHelper.version;
            }

            // Both passwords go into the request, so the values CheckParameter saved are the ones
            // the service receives.
            JObject req_data = new JObject();
            req_data.Add("nsrsbh", spInfo.mTaxno);//税务登记证号/身份证号
            req_data.Add("fjh", spInfo.mFjh);
            req_data.Add("sptype", spInfo.mSplx);//税盘类型
            req_data.Add("spbh", spInfo.mSph);
            req_data.Add("swjgdm", spInfo.mSwjgdm);
            req_data.Add("sppwd", spInfo.msppwd);//税控盘口令
            req_data.Add("cerpwd", spInfo.mzspwd);//证书口令

            // A null name, platform code, mode or query flag becomes an empty string; the other
            // fields are added as they are.
            req_data.Add("qyname", spInfo.mTaxname == null ? "" : spInfo.mTaxname);
            req_data.Add("kpsoftver", version);
            req_data.Add("comtype", spInfo.mSksbCode == null ? "" : spInfo.mSksbCode);
            req_data.Add("kpms", spInfo.mKpfsCode == null ? "" : spInfo.mKpfsCode);
            // Set to "1" only for provider "jdwj" and left empty otherwise.
            req_data.Add("jdwj", GlobalInfo.GetInstance().providerCode == "jdwj" ? "1" : "");
            req_data.Add("cxfs", spInfo.mCxfsCode == null ? "" : spInfo.mCxfsCode);

            return JsonConvert.SerializeObject(req_data);
        }

        // 操作结果转化
        string TransYwId(string ywtype)
        {
            // Maps an operation type to a readable label for logs and tips. An empty type gets an
            // unknown-operation label, and an unmatched type gets the same label with the type in
            // parentheses.
            if (ywtype == "")
            {
                return "未知操作(null)";
            }
            else if (ywtype == FGEvent.YW_ID_SPZC)
            {
                return "税盘注册";
            }
            else if (ywtype == FGEvent.YW_ID_SPXXCX)
            {
                return "税盘信息查询";
            }
            else if (ywtype == FGEvent.YW_ID_JKXXCX)
            {
                return "监控信息查询";
            }
            else if (ywtype == FGEvent.YW_ID_FPKJ)
            {
                return "发票开具";
            }
            else if (ywtype == FGEvent.YW_ID_FPQM)
            {
                return "发票签名";
            }
            else if (ywtype == FGEvent.YW_ID_LXFPCX)
            {
                return "离线发票查询";
            }
            else if (ywtype == FGEvent.YW_ID_LXFPSC)
            {
                return "离线发票上传";
            }
            else if (ywtype == FGEvent.YW_ID_FPSCJGCX)
            {
                return "离线发票上传结果查询";
            }
            else if (ywtype == FGEvent.YW_ID_FPCX)
            {
                return "发票信息查询";
            }
            else if (ywtype == FGEvent.YW_ID_HQDMHMCX)
            {
                return "待开发票代码号码查询";
            }
            else if (ywtype == FGEvent.YW_ID_SJCB)
            {
                return "上报汇总";
            }
            else if (ywtype == FGEvent.YW_ID_KBZF)
            {
                return "空白发票作废";
            }
            else if (ywtype == FGEvent.YW_ID_FPZF)
            {
                return "发票作废";
            }
            else if (ywtype == FGEvent.YW_ID_YBJSZ)
            {
                return "页边距设置";
            }
            else if (ywtype == FGEvent.YW_ID_FPDY)
            {
                return "发票打印";
            }
            else if (ywtype == FGEvent.YW_ID_GPXXCX)
            {
                return "购票信息查询";
            }
            else if (ywtype == FGEvent.YW_ID_SQDSC)
            {
                return "红字申请单上传";
            }
            else if (ywtype == FGEvent.YW_ID_SQDXZ)
            {
                return "红字申请单下载";
            }
            else if (ywtype == FGEvent.YW_ID_BSWJXZ)
            {
                return "版式文件下载";
            }
            else if (ywtype == FGEvent.YW_ID_CPY_KXZKC)
            {
                return "成品油可下载库存查询";
            }
            else if (ywtype == FGEvent.YW_ID_CPY_YXZKC)
            {
                return "成品油已下载库存查询";
            }
            else if (ywtype == FGEvent.YW_ID_CPY_KCXZ)
            {
                return "成品油库存下载";
            }
            else if (ywtype == FGEvent.YW_ID_CPY_KCTH)
            {
                return "成品油库存退回";
            }
            else if (ywtype == FGEvent.YW_ID_CPY_SQBMCX)
            {
                return "成品油授权编码查询";
            }
            else if (ywtype == FGEvent.YW_ID_FPLY_KXZCX)
            {
                return "局端可下载票源查询";
            }
            else if (ywtype == FGEvent.YW_ID_FPLY_WLXZ)
            {
                return "主分机票源下载";
            }
            else if (ywtype == FGEvent.YW_ID_MQTT)
            {
                return "EMQX长连接";
            }
            else if (ywtype == FGEvent.YW_ID_LXFPSFSC)
            {
                return "检测离线发票";
            }
            return "未知操作(" + ywtype + ")";
        }

        // 转换三种开票方式为51认定的开票方式
        private static string TransSkdm(string sksbdm)
        {
            // Maps the three platform names in a query reply to the matching constants; any other
            // value, null included, is returned unchanged.
            if (sksbdm == "51ZJ")
            {
                return Constants.Y51_COM;
            }
            else if (sksbdm == "SKP")
            {
                return Constants.SKP_COM;
            }
            else if (sksbdm == "UKEY")
            {
                return Constants.UKEY_COM;
            }
            return sksbdm;
        }
    }
}
