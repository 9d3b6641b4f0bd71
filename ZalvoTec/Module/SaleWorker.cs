/*
 * Runs the background jobs of invoice collection for one tax device: a sales loop, an incoming
 * loop (either token uploads or a single comprehensive-service collection), and a heartbeat loop.
 * run registers the tax number, gives each job its own WorkParam built from the request, and
 * starts the threads the request type calls for; stop and the *_Kill methods abort them. Each job
 * first checks device and password state through Check_Sales_Params or Check_Token_Params, which
 * return -2 to end, -1 to retry and 0 to go on. Results and prompts reach the window through the
 * listener delegates on the WorkParam. Password flags, mparam and mJxparam are shared across the
 * threads and read by the progress callbacks, and device work is bracketed by
 * ImportFunctions.OnEventLock and OnEventUnLock.
 */
using ZalvoTec.BusinessModule;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using log4net;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ZalvoTec.Module
{
    /// <summary>
    /// Holds one thread per job. The constructor creates them unstarted, and the *_Start methods
    /// replace them with fresh Thread objects, because a Thread can be started only once.
    /// </summary>
    class SaleWorker
    {
        /// <summary>
        /// The *_Kill methods read IsAlive on whichever instance each field holds at that moment,
        /// so they rely on the constructor having filled every field.
        /// </summary>
        private Thread mSales_thread;
        private Thread mToken_thread;
        private Thread mHeart_thread;
        private Thread mInputZf_thread;
        /// <summary>
        /// Set once the certificate password has passed Check_Token_Params. Token_timer and
        /// InputZf_timer reset it at start, so each new incoming thread checks the password again.
        /// </summary>
        private bool mIszspwdOK;
        private bool mIsptpwdOK;
        /// <summary>
        /// Set once the sales password passes its check or needs none. No thread start resets it,
        /// so later sales passes and restarted sales threads skip the check until a failed check
        /// clears it.
        /// </summary>
        private bool mIssppwdOK;
        // Whether ZfInputCollect holds the device lock, so InputZf_timer can release it after an exception.
        private bool mIsZfLocked;
        /// <summary>
        /// Sales request that HandsCallback reports progress on. Many methods take a parameter of
        /// the same name that hides this field, so they reach it only through this.mparam.
        /// </summary>
        private WorkParam mparam;
        /// <summary>
        /// Incoming request whose rate HandsInputCallback accumulates. ZfInputCollect and
        /// InputZf_timer replace it with a new WorkParam built from the current request before a
        /// collection.
        /// </summary>
        private WorkParam mJxparam;
        /// <summary>
        /// Gateway for the platform calls used here: RegTaxno, Register_zcpt, SalesCollect, Token,
        /// Heart and ErrorUpload.
        /// </summary>
        private DataPlatParm mDataparam;
        /// <summary>
        /// Cleared after the first sales pass that reaches the normal unlock and sleep.
        /// </summary>
        public bool mIsFirstXXCJ = true;
        /// <summary>
        /// Cleared by HandsInputCallback when a callback reports EXCEPTION. InputZf_timer then
        /// skips saving today's collect date, so Check_Is_Collected lets the next run collect
        /// again.
        /// </summary>
        public bool mInputCollectState = true;
        /// <summary>
        /// The constructor builds the threads without starting them. The sales thread gets STA
        /// apartment state, which must be set before Start, and all threads are background threads,
        /// so they don't keep the process alive on exit.
        /// </summary>
        public SaleWorker()
        {
            mparam = new WorkParam();
            mJxparam = new WorkParam();
            mDataparam = new DataPlatParm();  
            mSales_thread = new Thread(Sales_timer);
            mSales_thread.SetApartmentState(ApartmentState.STA); 
            mToken_thread = new Thread(Token_timer);
            mHeart_thread = new Thread(Heart_timer);
            mInputZf_thread = new Thread(InputZf_timer);
            mSales_thread.IsBackground = true;
            mToken_thread.IsBackground = true;
            mHeart_thread.IsBackground = true;
            mInputZf_thread.IsBackground = true;
        }

        /// <summary>
        /// True only when the stored collect date for the tax number equals today's date in
        /// yyyy-MM-dd, the format InputZf_timer saves. Any exception gives false, so the caller
        /// collects.
        /// </summary>
        private bool Check_Is_Collected(WorkParam mparam)
        {
            try
            {
                string collectdate = "";
                DbOperation.SelectInputCjDate(mparam.mSpInfo.mTaxno, ref collectdate);
                string nowdate = DateTime.Now.ToString("yyyy-MM-dd");
                if (collectdate == nowdate)//今天已经采集过了
                {
                    return true;
                }
            }
            catch (Exception)
            { }
            return false;
        }
        /// <summary>
        /// 检查 销项采集 参数正确性 
        /// -2 - 中止任务
        /// -1 - 重试一次
        /// 0 - 成功
        /// </summary>
        /// <returns></returns>
        private int Check_Sales_Params(ref WorkParam mparam)
        {
            // Each failure below reports through mSalesListener before returning, so Sales_timer
            // only has to act on the code.
            string msg = string.Empty;
            // Without the device online nothing can be collected, so the task ends (-2) instead of
            // retrying.
            if (!mparam.mSpInfo.mOnLine)//判断是否有盘
            {
                mparam.mResult.Copy(MSGEvent.MSG_HIDE, FGMESSAGE.FG_MSG_XXCJ_NO_DEVI, FGMESSAGE.FG_MSG_XXCJ_NO_DEVI, UIEvent.EVENT_POP_TIPS);
                mparam.mSalesListener(mparam);
                return -2;
            }
            if (string.IsNullOrEmpty(mparam.mSpInfo.mTaxno))
            {
                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FPCJ_NO_QYSH, UIEvent.EVENT_POP_TIPS);
                mparam.mSalesListener(mparam);
                return -2;
            }
            //检查UKEY路径
            if (mparam.mSpInfo.mSplx == SKDEV.DV_UKEY && string.IsNullOrEmpty(mparam.mSpInfo.mrjlj))
            {
                //检查UKEY设备
                string ukeypath = SoftCheckHelper.getUkeyPath();

                // A UKEY device with no stored software path gets its path from SoftCheckHelper.
                // An empty result asks the window to pick a path (EVENT_SHOW_XZLJ) and returns -1,
                // so Sales_timer runs this check again at once.
                if (string.IsNullOrEmpty(ukeypath))//检查失败
                {
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FPCJ_NO_KPLJ, UIEvent.EVENT_SHOW_XZLJ);
                    mparam.mSalesListener(mparam);
                    return -1;
                }
                // Storing the found path on mSpInfo lets later passes skip the lookup.
                mparam.mSpInfo.mrjlj = ukeypath;
            }
            // The path is saved on every pass, even when it was already known.
            DbOperation.SavePath(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mrjlj);
            // The sales password is checked until it has been found right once; each path below
            // sets mIssppwdOK.
            if (!mIssppwdOK)
            {
                // The sales password is checked only when Check_Kp_Collect finds stored invoicing
                // info and the device type is not DV_JSP. Any other case marks the password as
                // fine without a check.
                if (Check_Kp_Collect(mparam) && mparam.mSpInfo.mSplx != SKDEV.DV_JSP)
                {
                    string spmmName = DeviceMonitor.ReadSpmmName(mparam.mSpInfo.mSplx);
                    // CheckSppassword's code picks the branch: SPKL_NULL and SPKL_FAIL prompt,
                    // SPKL_LOCK ends the task, and every other code counts as success.
                    int retval = CheckHelper.CheckSppassword(mparam.mSpInfo, ref msg);
                    if (retval == CheckHelper.SPKL_NULL)
                    {
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Format(FGMESSAGE.FG_MSG_FPCJ_NO_SPKL, spmmName, spmmName), UIEvent.EVENT_SHOW_SPKL);
                        // A listener return of 0 saves the msppwd now on mSpInfo and marks it good
                        // without checking it again. Any other return clears the password and
                        // returns -1, which checks again on the next loop.
                        if (mparam.mSalesListener(mparam) == 0)
                        {
                            DbOperation.SaveSpPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.msppwd, ref msg);
                            mIssppwdOK = true;
                            return 0;
                        }
                        mparam.mSpInfo.msppwd = string.Empty;
                        mIssppwdOK = false;
                        return -1;
                    }
                    else if (retval == CheckHelper.SPKL_LOCK)//被锁定
                    {
                        // A locked password ends the task (-2) rather than prompting, because
                        // retrying can't succeed.
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, "销项发票采集失败，" + msg, UIEvent.EVENT_POP_TIPS);
                        mparam.mSalesListener(mparam);
                        mIssppwdOK = false;
                        return -2;
                    }
                    else if (retval == CheckHelper.SPKL_FAIL)
                    {
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, "销项发票采集失败，" + msg, UIEvent.EVENT_SHOW_SPKL);
                        if (mparam.mSalesListener(mparam) == 0)
                        {
                            DbOperation.SaveSpPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.msppwd, ref msg);
                            mIssppwdOK = true;
                            return 0;
                        }
                        mparam.mSpInfo.msppwd = string.Empty;
                        mIssppwdOK = false;
                        return -1;
                    }
                    else
                    {
                        // Codes other than the three handled above are treated as a valid password
                        // and saved.
                        DbOperation.SaveSpPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.msppwd, ref msg);
                        mIssppwdOK = true;
                        return 0;
                    }
                }
                else
                {
                    mIssppwdOK = true;
                }
            }
            return 0;
        }
        /// <summary>
        /// 检查 TOKEN 参数正确性
        /// -2 - 中止任务
        /// -1 - 重试一次
        /// 0 - 成功
        /// </summary>
        /// <returns></returns>
        private int Check_Token_Params(ref WorkParam mparam)
        {
            string msg = string.Empty;
            StringBuilder kplx = new StringBuilder(1024);
            // Same device test as the sales check, but reported through mTokenListener, because
            // the incoming jobs call this method.
            if (!mparam.mSpInfo.mOnLine)//判断是否有盘
            {
                mparam.mResult.Copy(MSGEvent.MSG_HIDE, FGMESSAGE.FG_MSG_FPCJ_NO_DEVI, FGMESSAGE.FG_MSG_FPCJ_NO_DEVI, UIEvent.EVENT_POP_TIPS);
                mparam.mTokenListener(mparam);
                return -2;
            }
            // Only the certificate password is checked here, and only until mIszspwdOK is set; the
            // platform password is dealt with by the callers.
            if (!mIszspwdOK)
            {
                int retval = CheckHelper.CheckCertpassword(mparam.mSpInfo, ref msg);
                if (retval == CheckHelper.ZSKL_NULL)
                {
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_FPCJ_NO_ZSKL, UIEvent.EVENT_SHOW_ZSKL);
                    if (mparam.mTokenListener(mparam) == 0)
                    {
                        DbOperation.SaveCertPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mzspwd, ref msg);
                        mIszspwdOK = true;
                        return 0;
                    }
                    mparam.mSpInfo.mzspwd = string.Empty;
                    mIszspwdOK = false;
                    return -1;
                }
                else if (retval == CheckHelper.ZSKL_LOCK)//被锁定
                {
                    // A locked certificate password ends the task (-2) and leaves mIszspwdOK
                    // false, so a later thread checks it again.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, msg, UIEvent.EVENT_POP_TIPS);
                    mparam.mTokenListener(mparam);
                    return -2;
                }
                else if (retval == CheckHelper.ZSKL_FAIL)
                {
                    // A wrong password shows the password dialog with the library's message. As
                    // with SPKL_FAIL, a listener return of 0 saves the new value without checking
                    // it again.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, msg, UIEvent.EVENT_SHOW_ZSKL);
                    if (mparam.mTokenListener(mparam) == 0)
                    {
                        DbOperation.SaveCertPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mzspwd, ref msg);
                        mIszspwdOK = true;
                        return 0;
                    }
                    mparam.mSpInfo.mzspwd = string.Empty;
                    mIszspwdOK = false;
                    return -1;
                }
                else
                {
                    // Any other code is a valid password. It is saved and control falls through to
                    // return 0.
                    DbOperation.SaveCertPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mzspwd, ref msg);
                    mIszspwdOK = true;
                }
            }

            return 0;
        }
        /// <summary>
        /// 用于进项综服部分
        /// </summary>
        /// <returns></returns>
        private int ZfInputCollect(WorkParam mparam, ImportFunctions.CallBack mCallback, ref string error)
        {
            // One buffer is shared by all calls below, so error holds the text of whichever call
            // failed last.
            StringBuilder result = new StringBuilder(1024);
            int retval = 0;
            int retval1;
            // The loop repeats only when fpdk_zhfw_taxinfo fails with the platform-password
            // message. Each repeat prompts the window and then retries with whatever mptpwd the
            // WorkParam holds by then.
            while (true)
            {
                // When no incoming data is stored for this tax number, mJxparam is replaced with a
                // copy of this request. HandsInputCallback then reports progress under type
                // UIEvent.EVENT_SHOW_JXCJJD.
                if (!DbOperation.SelectInput(mparam.mSpInfo.mTaxno))
                {
                    mparam.mResult.code = MSGEvent.MSG_HIDE;
                    mparam.mResult.type = UIEvent.EVENT_SHOW_JXCJJD;
                    mJxparam = new WorkParam(mparam);
                    mparam.mTokenListener(mparam);
                }
                #region 全量采集
                // For DV_SKP devices the device lock is held across the library calls, and
                // mIsZfLocked records this so InputZf_timer's catch can release it.
                if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP)
                {
                    LogHelper.Logger("进项模块......(加锁) 税控盘类型加锁");
                    ImportFunctions.OnEventLock();
                    mIsZfLocked = true;
                }
                // Tax info is fetched first, and invoices and customs data are fetched only when
                // it returns 0.
                retval1 = ImportFunctions.fpdk_zhfw_taxinfo(
                mparam.mSpInfo.mArea,
                mparam.mSpInfo.mTaxno,
                mparam.mSpInfo.mzspwd,
                mparam.mSpInfo.mptpwd,
                mparam.mSpInfo.mSplx,
                result, mCallback);
                if (retval1 == 0)
                {
                    // The platform password is saved as soon as taxinfo accepts it, before the
                    // other two calls.
                    DbOperation.SavePtPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mptpwd, ref error);
                    retval1 = ImportFunctions.fpdk_zhfw_invoice(
                    mparam.mSpInfo.mArea,
                    mparam.mSpInfo.mTaxno,
                    mparam.mSpInfo.mzspwd,
                    mparam.mSpInfo.mptpwd,
                    mparam.mSpInfo.mSplx,
                    result, mCallback);
                    // Invoice and customs both run even if one fails, and retval keeps the later
                    // failure. For example, invoice -3 with customs 0 returns -3, and invoice -3
                    // with customs -5 returns -5.
                    if (retval1 != 0)
                    {
                        retval = retval1;
                        error = result.ToString();
                    }
                    retval1 = ImportFunctions.fpdk_zhfw_customs(
                    mparam.mSpInfo.mArea,
                    mparam.mSpInfo.mTaxno,
                    mparam.mSpInfo.mzspwd,
                    mparam.mSpInfo.mptpwd,
                    mparam.mSpInfo.mSplx,
                    result, mCallback);
                    if (retval1 != 0)
                    {
                        retval = retval1;
                        error = result.ToString();
                    }
                    // Success of taxinfo always ends the loop, whatever the other two calls
                    // returned.
                    break;
                }
                else if ("平台密码为空或错误" == result.ToString())
                {
                    // The window is asked for the platform password before the retry. The lock is
                    // released first, so another job can use the device while the user answers.
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_PTKL_FAIL, UIEvent.EVENT_SHOW_PTKL);
                    mparam.mTokenListener(mparam);
                    if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP || mparam.mSpInfo.mSplx == SKDEV.DV_JSP)
                    {
                        LogHelper.Logger("进项模块......(解锁) 税控盘类型解锁");
                        ImportFunctions.OnEventUnLock();
                        mIsZfLocked = false;
                        // Waiting one second before relocking gives other jobs a chance to take
                        // the device.
                        Thread.Sleep(1000);
                    }
                }
                else
                {
                    // Any other taxinfo failure returns its code without a retry.
                    retval = retval1;
                    break;
                }
                #endregion
            }
            // Normal exit releases the DV_SKP lock taken in the last loop pass.
            if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP)
            {
                LogHelper.Logger("进项模块......(解锁) 税控盘类型解锁");
                ImportFunctions.OnEventUnLock();
                mIsZfLocked = false;
            }

            return retval;
        }
        /// <summary>
        /// Runs one comprehensive-service incoming collection on its own thread. It returns without
        /// collecting when the conditions below fail, and otherwise makes one pass that only
        /// repeats when the password check asks for a retry.
        /// </summary>
        private void InputZf_timer(object args)
        {
            // Each run starts with a clean state: no callback error seen yet, and the certificate
            // password not yet checked.
            mInputCollectState = true;
            mIszspwdOK = false;
            mIsptpwdOK = false;
            StringBuilder result = new StringBuilder(1024);

            WorkParam mparam = args as WorkParam;
            // The callback captures this thread's request for error uploads, while its progress
            // goes through the shared field mJxparam.
            ImportFunctions.CallBack mCallback = new ImportFunctions.CallBack(parm => HandsInputCallback(parm, mparam));
            // The thread exits early unless incoming collection through the comprehensive service
            // is enabled and nothing was collected today. A manual request of type UIEvent.EVENT_HAND_JXCJ
            // bypasses both tests.
            if (!(GlobalInfo.GetInstance().mGysInfo.containJX == Constants.CONTAINS_JX && GlobalInfo.GetInstance().mGysInfo.InputType == "1") ||
                 Check_Is_Collected(mparam))
            {
                // A skipped automatic run still reports success (EVENT_SHOW_JX_CJCG), so the
                // window shows the incoming step as done.
                if (mparam.mResult.type != UIEvent.EVENT_HAND_JXCJ)
                {
                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_SHOW_JX_CJCG);
                    mparam.mTokenListener(mparam);
                    return;
                }
            }
            // Only a -1 from Check_Token_Params repeats this loop; every other path breaks after
            // one pass.
            while (true)
            {
                // Locking the same string literal keeps two InputZf_timer threads from running
                // passes at the same time.
                lock ("inputZf")
                {
                    try
                    {
                        string error = string.Empty;
                        int retval = Check_Token_Params(ref mparam);
                        if (retval == -2)
                            break;
                        else if (retval == -1)//重新检测
                            continue;
                        if (mparam.mResult.type == UIEvent.EVENT_HAND_JXCJ)//手动采集
                        {
                            // A manual request deletes the stored incoming data for the tax number
                            // and starts mJxparam from this request, so HandsInputCallback reports
                            // progress for it.
                            DbOperation.DeleteInput(mparam.mSpInfo.mTaxno);
                            mJxparam = new WorkParam(mparam);
                        }
                        // Tells the window that collection is under way before the long library
                        // calls start.
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_SHOW_JX_ZZCJ);
                        mparam.mTokenListener(mparam);
                        // fpdk_zhfw_init runs while InputInit is "0" and sets it to "1" only on
                        // success, so a failed init is tried again on the next run. Its return
                        // code is then overwritten by ZfInputCollect's.
                        if (GlobalInfo.GetInstance().mGysInfo.InputInit == "0")
                        {
                            retval = ImportFunctions.fpdk_zhfw_init(result);
                            if (retval == 0)
                            {
                                GlobalInfo.GetInstance().mGysInfo.InputInit = "1";
                            }
                        }
                        retval = ZfInputCollect(mparam, mCallback, ref error);
                        if (retval == 0)
                        {
                            LogHelper.Logger("进项(综服)模块......(上传) 上传进项数据成功");
                            // Today's date is saved only if no callback reported EXCEPTION during
                            // the collection, so a partial collection is repeated on the next run.
                            if (mInputCollectState)
                            {
                                DbOperation.SaveCollectDate(mparam.mSpInfo.mTaxno, System.DateTime.Now.ToString("yyyy-MM-dd"));
                            }
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_SHOW_JX_CJCG);
                            mparam.mTokenListener(mparam);
                        }
                        else
                        {
                            LogHelper.Logger("进项(综服)模块......(校验) 上传进项数据失败：" + error);
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_SHOW_JX_CJSB);
                            mparam.mTokenListener(mparam);
                        }

                        // One pass is all this thread does; a new run starts a new thread.
                        break;
                    }
                    catch (Exception ex)
                    {
                        // An exception inside ZfInputCollect skips its unlock, so the lock is released here.
                        if (mIsZfLocked)
                        {
                            LogHelper.Logger("进项模块......(解锁) 税控盘类型解锁");
                            ImportFunctions.OnEventUnLock();
                            mIsZfLocked = false;
                        }
                        // Any exception ends this run with a failure shown to the window.
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, UIEvent.EVENT_SHOW_JX_CJSB);
                        mparam.mTokenListener(mparam);
                        if (!ex.ToString().Contains("正在中止线程"))
                        {
                            LogHelper.Logger("进项模块......(异常) " + ex);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the heartbeat only when incoming or sales collection is configured, and only when
        /// no heartbeat thread is alive, so repeated automatic run calls keep a single heartbeat.
        /// </summary>
        private int Heart_Start(WorkParam mparam)
        {
            if (GlobalInfo.GetInstance().mGysInfo.containJX != Constants.CONTAINS_JX &&
                GlobalInfo.GetInstance().mGysInfo.containXX != Constants.CONTAINS_XX)
            {
                return 0;
            }
            if (mHeart_thread == null || !mHeart_thread.IsAlive)
            {
                LogHelper.Logger("定时心跳......(启动)");
                mHeart_thread = new Thread(Heart_timer);
                mHeart_thread.IsBackground = true;
                mHeart_thread.Start(mparam);
            }
            return 0;
        }
        /// <summary>
        /// Nulling the field after the abort makes the next Heart_Start create a new thread.
        /// </summary>
        private void Heart_Kill()
        {
            if (mHeart_thread != null && mHeart_thread.IsAlive)
            {
                LogHelper.Logger("定时心跳......(停止)");
                mHeart_thread.Abort();
                mHeart_thread = null;
            }
        }
        /// <summary>
        /// Each call with sales collection configured creates and starts a new STA thread. The
        /// field then holds the newest thread, which is the one Sales_Kill aborts.
        /// </summary>
        private int Sales_Start(WorkParam mparam)
        {
            if (GlobalInfo.GetInstance().mGysInfo.containXX == Constants.CONTAINS_XX)
            {
                LogHelper.Logger("销项模块......(启动)");
                mSales_thread = new Thread(Sales_timer);
                mSales_thread.SetApartmentState(ApartmentState.STA);
                mSales_thread.IsBackground = true;
                mSales_thread.Start(mparam);
            }
            return 0;
        }
        /// <summary>
        /// Abort raises a thread-abort exception inside Sales_timer, which its catch blocks
        /// recognise by the message text and don't log.
        /// </summary>
        public void Sales_Kill()
        {
            if (mSales_thread.IsAlive)
            {
                mSales_thread.Abort();
                LogHelper.Logger("销项模块......(停止) ");
            }
        }
        /// <summary>
        /// With incoming collection configured, InputType "0" picks the periodic token loop and any
        /// other value picks the one-pass comprehensive-service collection.
        /// </summary>
        private int Token_Start(WorkParam mparam)
        {
            if (GlobalInfo.GetInstance().mGysInfo.containJX == Constants.CONTAINS_JX)
            {
                if (GlobalInfo.GetInstance().mGysInfo.InputType == "0")
                {
                    LogHelper.Logger("进项模块......(启动)");
                    mToken_thread = new Thread(Token_timer);
                    mToken_thread.IsBackground = true;
                    mToken_thread.Start(mparam);
                }
                else
                {
                    LogHelper.Logger("进项(综服)模块......(启动)");
                    mInputZf_thread = new Thread(InputZf_timer);
                    mInputZf_thread.IsBackground = true;
                    mInputZf_thread.Start(mparam);
                }
            }
            return 0;
        }
        /// <summary>
        /// Both incoming threads are checked, because Token_Start may have started either one.
        /// </summary>
        public void Token_Kill()
        {
            if (mToken_thread.IsAlive)
            {
                mToken_thread.Abort();
                LogHelper.Logger("进项模块......(停止)");
            }
            if (mInputZf_thread.IsAlive)
            {
                mInputZf_thread.Abort();
                LogHelper.Logger("进项(综服)模块......(停止)");
            }
        }
        /// <summary>
        /// Entry point for both automatic and manual requests. It returns silently when the
        /// collection module is missing. If RegTaxno fails, it reports the message and a failure
        /// through the sales listener and starts nothing.
        /// </summary>
        public void run(WorkParam mparam)
        {
            string msg = string.Empty;
            if (!BelreVoHelp.IsContainCJModule())
            {
                return;
            }
            if (mDataparam.RegTaxno(mparam.mSpInfo, ref msg) != 0)
            {
                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, msg, UIEvent.EVENT_POP_TIPS);
                mparam.mSalesListener(mparam);
                mparam.mResult.Copy(MSGEvent.MSG_HIDE, FGMESSAGE.FG_MSG_FPCJ_FAIL, string.Empty, UIEvent.EVENT_SHOW_CJSB);
                mparam.mSalesListener(mparam);
                return;
            }
            // Each job gets its own WorkParam built from the request, so each thread works on its
            // own instance.
            WorkParam param = new WorkParam(mparam);
            WorkParam param1 = new WorkParam(mparam);
            WorkParam param2 = new WorkParam(mparam);
           
            // A manual sales request restarts only the sales thread, and a manual incoming request
            // restarts only the incoming thread. Any other type starts the incoming, heartbeat and
            // sales jobs without stopping earlier threads.
            if (mparam.mResult.type == UIEvent.EVENT_HAND_XXCJ)//手动采集
            {
                LogHelper.Logger("手动采集......(启动)");
                Sales_Kill();
                Sales_Start(param);
            }
            else if (mparam.mResult.type == UIEvent.EVENT_HAND_JXCJ)//手动进项采集
            {
                LogHelper.Logger("手动进项采集......(启动)");
                Token_Kill();
                Token_Start(param1);
            }
            else 
            {
                Token_Start(param1);
                Heart_Start(param2);
                Sales_Start(param);
               
            }
        }

        /// <summary>
        /// Aborts every job. Token_Kill covers both incoming variants.
        /// </summary>
        public void stop()
        {
            Heart_Kill();
            Sales_Kill();
            Token_Kill();
        }
        /// <summary>
        /// Runs sales collection until Check_Sales_Params returns -2. A -1 or an exception from
        /// that check retries at once without sleeping; a finished pass sleeps SalesTime minutes.
        /// </summary>
        private void Sales_timer(object args)
        {
            WorkParam mparam = args as WorkParam;
            if (GlobalInfo.GetInstance().mGysInfo.containXX != Constants.CONTAINS_XX)
                return;
            while (true)//销项采集
            {
                // The literal lock keeps two sales threads from running passes at once, for
                // example during a manual restart before the old thread has stopped.
                lock ("xx")
                {
                    try
                    {
                        int ret = Check_Sales_Params(ref mparam);
                        if (ret == -2)//退出采集
                            break;
                        else if (ret == -1)//重新检测一遍
                            continue;
                        string kp_result = string.Empty;
                        string msg = string.Empty;
                        WorkerDelegateSalesBack callback = null;
                        // The type is read before the listener calls below overwrite mResult.type.
                        // After a normal pass the type holds the last reported result, so a manual
                        // request deletes and re-collects only on its first pass.
                        string requestType = mparam.mResult.type;
                        string processname = DeviceMonitor.KprjProcessName(mparam.mSpInfo.mSplx);
                        // Whether this pass holds the device lock, so that an exception releases it
                        // only then.
                        bool locked = false;
                        try
                        {
                            // The device lock is held for the whole pass, including user prompts,
                            // and released before the sleep. The locked flag tells the catch
                            // whether to release it.
                            ImportFunctions.OnEventLock();
                            locked = true;
                            StringBuilder detail = new StringBuilder(1024);
                            mparam.mResult.Copy(MSGEvent.MSG_HIDE, FGMESSAGE.FG_MSG_FPCJ_COLLECTING, string.Empty, UIEvent.EVENT_SHOW_ZZCJ);
                            mparam.mSalesListener(mparam);
                            bool kprjClosed = true;
                            // When the invoicing software process for this device type is running
                            // (not checked for DV_JSP), the user is asked to close it. A listener
                            // return of 0 kills the process; any other return reports a failure
                            // and skips collection for this pass, which still sleeps.
                            if (mparam.mSpInfo.mSplx != SKDEV.DV_JSP && ProcessHelper.findProcess(processname))
                            {
                                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_KPRJ_RUNNING, UIEvent.EVENT_STOP_KPRJ);
                                if (mparam.mSalesListener(mparam) == 0)
                                {
                                    ProcessHelper.KillProcess(processname);
                                }
                                else
                                {
                                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, FGMESSAGE.FG_MSG_FPCJ_FAIL, string.Empty, UIEvent.EVENT_SHOW_CJSB);
                                    mparam.mSalesListener(mparam);
                                    mDataparam.ErrorUpload("Sales_timer", "销项数据采集开票软件打开中无法采集", mparam.mSpInfo);
                                    kprjClosed = false;
                                }
                            }

                            if (kprjClosed)
                            {
                                #region 注册平台
                                // A negative result from platform registration reports the error
                                // twice: as a tip, and as a visible failure carrying kp_result.
                                if (mDataparam.Register_zcpt(mparam, ref mparam.mSpInfo.mZcm, ref kp_result) < 0)
                                {
                                    mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, kp_result, UIEvent.EVENT_POP_TIPS);
                                    mparam.mSalesListener(mparam);
                                    mparam.mResult.Copy(MSGEvent.MSG_SHOW, kp_result, string.Empty, UIEvent.EVENT_SHOW_CJSB);
                                    mparam.mSalesListener(mparam);
                                }
                                #endregion 注册平台
                                else
                                {
                                    #region 判断手动采集

                                    // A manual request deletes the stored sales data and collects
                                    // everything again, with progress sent through HandsCallback
                                    // starting at 0%.
                                    if (requestType == UIEvent.EVENT_HAND_XXCJ)
                                    {
                                        DbOperation.DeleteSales(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph);
                                        callback = HandsCallback;
                                        // HandsCallback reads the field, so it must point at this
                                        // thread's request before SalesCollect starts calling
                                        // back.
                                        this.mparam = mparam;

                                        LogHelper.Logger("销项手动采集......(进度) " + 0 + "%");
                                        mparam.mResult.rate = 0;
                                        mparam.mResult.code = MSGEvent.MSG_HIDE;
                                        mparam.mResult.type = UIEvent.EVENT_HAND_XXCJ;
                                        mparam.mSalesListener(mparam);
                                    }
                                    #endregion
                                    else if (ImportFunctions.is_complete(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, detail) == Constants.COLLECT_COMPLETE)
                                    {
                                        LogHelper.Logger("判断是否是全量采集，如果是全量采集，显示采集进度条");
                                        // A COLLECT_COMPLETE answer from is_complete also gets
                                        // progress callbacks, shown as EVENT_SHOW_XXCJJD.
                                        // Otherwise callback stays null and SalesCollect runs
                                        // without progress.
                                        callback = HandsCallback;
                                        this.mparam = mparam;
                                        mparam.mResult.code = MSGEvent.MSG_HIDE;
                                        mparam.mResult.type = UIEvent.EVENT_SHOW_XXCJJD;
                                        mparam.mSalesListener(mparam);
                                    }
                                    if (mDataparam.SalesCollect(mparam, callback, ref kp_result, ref msg) < 0)
                                    {
                                        // This particular kp_result is not shown as a failure in
                                        // the window, but it is still uploaded as an error below.
                                        if (kp_result != "上传可能存在明细缺失")
                                        {
                                            mparam.mResult.Copy(MSGEvent.MSG_SHOW, kp_result, string.Empty, UIEvent.EVENT_SHOW_CJSB);
                                            mparam.mSalesListener(mparam);
                                        }
                                        mDataparam.ErrorUpload("Sales_timer", "销项发票上传：" + kp_result, mparam.mSpInfo);
                                        // msg carries the extra invoice details that SalesCollect
                                        // returned and is uploaded as a separate error record.
                                        if (msg != "" && msg != string.Empty)
                                        {
                                            LogHelper.logger.Debug("异常发票上报" + msg);
                                            mDataparam.ErrorUpload("Sales_timer", "销项发票(金额税额小数点异常发票上报)：" + msg, mparam.mSpInfo);
                                        }
                                    }
                                    else
                                    {
                                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, FGMESSAGE.FG_MSG_FPCJ_SUCCESS, string.Empty, UIEvent.EVENT_SHOW_CJCG);
                                        mparam.mSalesListener(mparam);
                                    }
                                    // After a DV_JSP pass, the software process matching mrjbb
                                    // ("V2" or "V3") is killed. When GlobalInfo.PYKState is set,
                                    // AisionRunCheck is then called with kp_result.
                                    if (mparam.mSpInfo.mSplx == SKDEV.DV_JSP)
                                    {
                                        if (mparam.mSpInfo.mrjbb == "V2")
                                        {
                                            ProcessHelper.KillProcess("Aisino.Framework.Startup");
                                        }
                                        if (mparam.mSpInfo.mrjbb == "V3")
                                        {
                                            ProcessHelper.KillProcess("skfp");
                                        }
                                        if (GlobalInfo.PYKState)
                                            BelreVoHelp.AisionRunCheck(mparam.mSpInfo, ref kp_result, 1);
                                    }
                                }
                            }
                            // Releasing the lock before the sleep lets the incoming jobs use the
                            // device during the wait.
                            ImportFunctions.OnEventUnLock();
                            locked = false;
                            mIsFirstXXCJ = false;
                            // SalesTime is in minutes. For example, 30 gives 60000 × 30 =
                            // 1,800,000 ms. A value of 0 starts the next pass at once.
                            Thread.Sleep(60000 * GlobalInfo.GetInstance().mGysInfo.SalesTime);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions whose text contains the localized "thread is being
                            // aborted" message come from Sales_Kill aborting this thread. They are
                            // not logged. The lock is released whenever the pass still holds it.
                            if (!ex.ToString().Contains("正在中止线程"))
                            {
                                LogHelper.Logger("销项模块......(异常) " + ex);
                            }
                            if (locked)
                            {
                                ImportFunctions.OnEventUnLock();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions outside the inner try, such as from Check_Sales_Params, retry
                        // immediately without a sleep.
                        if (!ex.ToString().Contains("正在中止线程"))
                        {
                            LogHelper.Logger("销项模块......(异常) " + ex);

                        }
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Uploads the incoming token every InputTime minutes until Check_Token_Params returns -2.
        /// A password-check retry, a -9911 result or an exception loops again at once without
        /// sleeping.
        /// </summary>
        private void Token_timer(object args)
        {

            // A new thread checks the certificate password again.
            mIszspwdOK = false;
            mIsptpwdOK = false;
            // The first accepted upload uses token_cp and later ones use token_ds. Only a result
            // of 0 clears the flag, so a 1 (token still valid) keeps the next request at token_cp.
            bool isFirst = true;

            WorkParam mparam = args as WorkParam;
            if (GlobalInfo.GetInstance().mGysInfo.containJX != Constants.CONTAINS_JX)
                return;
            while (true)
            {
                lock ("token")
                {
                    // Whether this pass holds the device lock; the finally below releases it on
                    // every way out of the pass that does not release it first.
                    bool locked = false;
                    try
                    {
                        #region 全量采集
                        // Device type "1" holds the device lock for the token upload and releases
                        // it before sleeping, before a retry and before the task ends.
                        if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP)
                        {
                            LogHelper.Logger("进项模块......(加锁) 税控盘类型加锁");
                            ImportFunctions.OnEventLock();
                            locked = true;
                        }
                        #endregion
                        string result = string.Empty;
                        // The check runs while the DV_SKP lock is held. Its break and continue
                        // leave through the finally, which releases the lock.
                        int retval = Check_Token_Params(ref mparam);
                        if (retval == -2)
                            break;
                        else if (retval == -1)//重新检测
                            continue;
                        int ret = mDataparam.Token(mparam.mSpInfo, isFirst ? Constants.token_cp : Constants.token_ds, ref result);
                        if (ret == 0)
                        {
                            LogHelper.Logger("进项模块......(校验) 上传进项TOKEN成功");
                            isFirst = false;
                        }
                        else if (ret == 1)
                        { 
                            LogHelper.Logger("进项模块......(校验) 当前TOKEN有效，不再生成新TOKEN");
                        }
                        else
                        {
                            // A result of -9911 is reported as a platform password failure. The
                            // loop then releases the lock and continues at once, without the sleep.
                            if (ret == -9911)
                            {
                                mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, FGMESSAGE.FG_MSG_PTKL_FAIL, UIEvent.EVENT_SHOW_PTKL);
                                mparam.mTokenListener(mparam);
                                continue;
                            }
                            LogHelper.Logger("进项模块......(校验) 上传进项TOKEN失败：" + result);
                            mDataparam.ErrorUpload("Token", result, mparam.mSpInfo);
                        }
                        // An accepted upload keeps the platform password, as the comprehensive
                        // service does; the window hears how each upload ended.
                        if (ret == 0 || ret == 1)
                            DbOperation.SavePtPwd(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, mparam.mSpInfo.mptpwd, ref result);
                        #region 全量采集
                        if (mparam.mSpInfo.mSplx == SKDEV.DV_SKP)
                        {
                            LogHelper.Logger("进项模块......(解锁) 税控盘类型解锁");
                            ImportFunctions.OnEventUnLock();
                            locked = false;
                        }
                        #endregion
                        // Results 0 and 1 show success and any other result shows failure. Either
                        // way the thread then sleeps.
                        mparam.mResult.Copy(MSGEvent.MSG_HIDE, string.Empty, string.Empty, ret == 0 || ret == 1 ? UIEvent.EVENT_SHOW_JX_CJCG : UIEvent.EVENT_SHOW_JX_CJSB);
                        mparam.mTokenListener(mparam);
                        // The lock was released just above, so for DV_SKP the device is free
                        // during the wait.
                        Thread.Sleep(60000 * GlobalInfo.GetInstance().mGysInfo.InputTime);
                    }
                    catch (Exception ex)
                    {
                        // Aborts are not logged.
                        if (!ex.ToString().Contains("正在中止线程"))
                        {
                            LogHelper.Logger("进项模块......(异常) " + ex);
                        }
                        // Retrying immediately after an exception skips the sleep; the finally
                        // still releases any held lock first.
                        continue;
                    }
                    finally
                    {
                        // A retry, the end of the task, an error or an abort gives the lock back.
                        if (locked)
                        {
                            LogHelper.Logger("进项模块......(解锁) 税控盘类型解锁");
                            ImportFunctions.OnEventUnLock();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sends a heartbeat with heart_ds every HeartTime minutes until Heart_Kill aborts the
        /// thread.
        /// </summary>
        private void Heart_timer(object args)
        {
            WorkParam mparam = args as WorkParam;
            while (true)
            {
                mDataparam.Heart(mparam.mSpInfo, Constants.heart_ds);
                Thread.Sleep(60000 * GlobalInfo.GetInstance().mGysInfo.HeartTime);
            }
        }
        /// <summary>
        /// Progress callback for sales collection. It reports on the field this.mparam, which
        /// Sales_timer sets before SalesCollect, and always uses type EVENT_HAND_XXCJ, even in the
        /// EVENT_SHOW_XXCJJD case.
        /// </summary>
        private int HandsCallback(double args)
        {
            LogHelper.Logger("销项全量采集......(进度) " + args + "%");
            mparam.mResult.rate = args;
            mparam.mResult.code = MSGEvent.MSG_HIDE;
            mparam.mResult.type = UIEvent.EVENT_HAND_XXCJ;
            mparam.mSalesListener(mparam);
            return 0;
        }
        private int HandsInputCallback(string parm, WorkParam mparam)
        {
            // parm is JSON with "key" and "value". An EXCEPTION key carries an error message, and
            // any other key carries a progress step in "value".
            string key = JsonHepler.getJsonValue(parm, "key");
            if (key == "EXCEPTION")
            {
                string errmsg = JsonHepler.getJsonValue(parm, "value");
                // Clearing the flag makes InputZf_timer skip saving today's date, so a collection
                // that reported an error runs again on the next run.
                mInputCollectState = false;
                mDataparam.ErrorUpload("InputZf", errmsg, mparam.mSpInfo);

            }
            else if (this.mJxparam.mResult.type == UIEvent.EVENT_HAND_JXCJ || this.mJxparam.mResult.type == UIEvent.EVENT_SHOW_JXCJJD)//手动采集
            {
                double rate = Convert.ToDouble(JsonHepler.getJsonValue(parm, "value"));
                mJxparam.mResult.rate += rate;
                LogHelper.Logger("进项全量采集......(进度) " + mJxparam.mResult.rate + "%");
                WorkParam param = new WorkParam(mJxparam);
                param.mResult.code = MSGEvent.MSG_HIDE;
                // Progress is always reported as UIEvent.EVENT_HAND_JXCJ on a copy, so mJxparam itself keeps
                // UIEvent.EVENT_SHOW_JXCJJD when that was its type.
                param.mResult.type = UIEvent.EVENT_HAND_JXCJ;
                param.mTokenListener(param);
            }
            return 0;
        }

        //检查开票软件是否已收集销项数据     
        private bool Check_Kp_Collect(WorkParam mparam)
        {
            // True only when both the stored zcm and the stored last time for this tax number and
            // device are non-empty. Check_Sales_Params checks the sales password only in that
            // case.
            string zcm="";
            string lastTime = "";
            DbOperation.SelectKpInfo(mparam.mSpInfo.mTaxno, mparam.mSpInfo.mSph, ref zcm, ref lastTime);
            if (zcm != "" && lastTime != "")
            {
                return true;
            }
            return false;
        }
    }
}
