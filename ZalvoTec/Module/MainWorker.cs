/*
 * Coordinates several worker objects and relays their results to two UI callbacks given at
 * construction: one takes a WorkParam to change the form, the other takes a text message. Run is
 * the entry point. It fills any missing listener on the WorkParam with this class's own handlers,
 * runs a one-off update check and shows the form. Depending on mode, it then starts the update and
 * Spzt workers or the sales collection. Workers report back through these listeners, which log,
 * forward to the UI and can chain further steps: a Spzt EVENT_LINK_DISK result re-enters Run in
 * fire mode and may then check invoicing permission and start FgkpWorker. The last SpInfo reported
 * is cached in mSpinfo, and the manual and Fgkp entry points build fresh parameters from it.
 */
using ZalvoTec.Helper;
using ZalvoTec.Model;
using System.Threading;
using System.Windows.Forms;

namespace ZalvoTec.Module
{
    public class MainWorker
    {
        //操作子类
        internal SpztWorker mSpztWorker;
        internal FgkpWorker mFgkpWorker;
        internal SaleWorker mSaleWorker;
        internal LogWorker mLogWorker;
        internal UpdateWorker mUpdateWorker;

        //缓存税盘上下文环境
        private SpInfo mSpinfo;

        //UI监听
        internal WorkerDelegate mUIChangedListener;

        //提示信息监听
        internal WorkerDelegate mMsgRecvicedListener;


        /// <summary>
        /// Both delegates are stored as given and are invoked by ShowFrm and ShowMsg with no null
        /// check, so callers must pass non-null delegates.
        /// </summary>
        public MainWorker(WorkerDelegate UIChanged_Listener, WorkerDelegate MsgRecived_Listener)
        {
            // mSpinfo starts as an empty SpInfo, so the manual entry points can read mTaxno before
            // any Spzt result has arrived.
            mSpinfo = new SpInfo();
            mSpztWorker = new SpztWorker();
            mFgkpWorker = new FgkpWorker();
            mSaleWorker = new SaleWorker();
            mLogWorker = new LogWorker();
            mUpdateWorker = new UpdateWorker();
            mUIChangedListener = UIChanged_Listener;
            mMsgRecvicedListener = MsgRecived_Listener;
        }

        #region 公用
        /// <summary>
        /// 展示子窗口
        /// </summary>
        /// <param name="mparam"></param>
        /// <param name="type">根据传值参数，若无则代码中规定</param>
        private int ShowFrm(WorkParam mparam, string type = "")
        {
            #region 给新窗口进行赋值操作
            // An empty type keeps the type already in mparam, which is how listeners forward a
            // worker's own event unchanged; a non-empty type is written into the caller's mResult
            // and stays there after the call.
            if (type != "")
            {
                mparam.mResult.type = type;
            }
            #endregion

            // The UI callback's return value becomes ShowFrm's result, which Fgkp_Listener and
            // Token_Listener hand back to the worker.
            return mUIChangedListener(mparam);
        }

        /// <summary>
        /// 显示反馈消息
        /// </summary>
        /// <param name="mparam"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        private int ShowMsg(WorkParam mparam, string title)
        {
            // Only results coded MSG_SHOW reach the message callback, as title, colon, message;
            // for example title "A" and mesg "B" give "A:B". The method returns 0 in every case.
            if (mparam.mResult.code == MSGEvent.MSG_SHOW)
            {
                mMsgRecvicedListener(title + ":" + mparam.mResult.mesg);
            }
            return 0;
        }
        #endregion


        #region 外部接口

        /// <summary>
        /// 输入参数|投递Work Thread
        /// </summary>
        /// <param name="mparam"></param>
        /// <param name="mode"></param>
        public void Run(WorkParam mparam,string mode)
        {

            // Listeners are filled in first so the update check and the workers started below can
            // report back.
            ListenerRegsitry(ref mparam);
            // Passing a non-null param to stop stops only mSaleWorker before collection is started
            // again at the end of Run.
            if (mode == Constants.FIRE_WORKER)
            {
                stop(mparam);
            }
            // Because ShowFrm writes its type into mparam, mResult.type here becomes
            // EVENT_SHOW_ZHEZ until CheckOnce runs.
            ShowFrm(mparam, UIEvent.EVENT_SHOW_ZHEZ);
            if (mode == Constants.INIT_WORKER)
            {
                //初始化下载LOGO
                UpdateWorker.DownloadConfig();
            }
            #region 升级优先
            // CheckOnce takes mparam by ref and may set mResult.type; the value is captured on the
            // next line, before the ShowFrm calls below overwrite it.
            mUpdateWorker.CheckOnce(ref mparam);
            string type = mparam.mResult.type;
            #endregion

            #region 启动相关服务
            ShowFrm(mparam, UIEvent.EVENT_HIDE_ZHEZ);
            //执行命令流程
            ShowFrm(mparam, UIEvent.EVENT_SHOW_FORM);
            #endregion
            #region 启动服务
            // When the check produced EVENT_SHOW_RJSJ, Run returns after showing the form and
            // starts no worker.
            if (type == UIEvent.EVENT_SHOW_RJSJ)
            {
                return;
            }
            if (mode == Constants.INIT_WORKER)
            {
                // Each worker receives its own new WorkParam built from mparam instead of sharing
                // mparam itself.
                mUpdateWorker.run(new WorkParam(mparam));
                mSpztWorker.run(new WorkParam(mparam));
            }
            if (mode==Constants.FIRE_WORKER)
            {
                #region 启动销项征集
                TimingCollectRun(new WorkParam(mparam));
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Only null listeners are replaced, so a delegate the caller already set is kept.
        /// </summary>
        private void ListenerRegsitry(ref WorkParam mparam)
        {
            #region 统一监听器引用配置中心
            if (mparam.mSpztListener == null)
            {
                mparam.mSpztListener = Spzt_Listener;
            }
            if (mparam.mFgkpListener == null)
            {
                mparam.mFgkpListener = Fgkp_Listener;
            }
            if (mparam.mSalesListener == null)
            {
                mparam.mSalesListener = Sales_Listener;
            }
            if (mparam.mTokenListener == null)
            {
                mparam.mTokenListener = Token_Listener;
            }
            if (mparam.mLogListener == null)
            {
                mparam.mLogListener = Log_Listener;
            }

            if (mparam.mUpdategListener == null)
            {
                mparam.mUpdategListener = Update_Listener;
            }
            #endregion
        }

        #region 核对开票权限
        /// <summary>
        /// 核对开票权限
        /// </summary>
        /// <param name="mparam"></param>
        /// <returns></returns>
        private bool VerifyKpPermission(WorkParam mparam)
        {
            LogHelper.Tail("Order");

            //克隆参数
            WorkParam clone_mparam = new WorkParam(mparam);

            //启动开票
            ShowFrm(clone_mparam, UIEvent.EVENT_SHOW_ZHEZ);

            #region 识别是否具有开票权
            // A missing SpInfo or an empty tax number means no invoicing permission, and
            // FgkpWorker is not consulted.
            if (mparam.mSpInfo == null || string.IsNullOrEmpty(mparam.mSpInfo.mTaxno))
            {
                GlobalInfo.GetInstance().IsExistKp = false;
                mparam.mResult.type = UIEvent.EVENT_HIDE_KPBT;
                mparam.mResult.code = MSGEvent.MSG_HIDE;
            }
            else
            {
                // A return of 0 counts as registered; RegisterResult may write a message into
                // mResult.mesg through ref. mSpinfo is updated only in this branch.
                if (FgkpWorker.RegisterResult(mparam.mSpInfo, ref mparam.mResult.mesg) == 0)
                {
                    mSpinfo = mparam.mSpInfo;
                    GlobalInfo.GetInstance().IsExistKp = true;
                    mparam.mResult.type = UIEvent.EVENT_SHOW_KPBT;
                    mparam.mResult.code = MSGEvent.MSG_HIDE;
                }
                else
                {
                    //重置开票权限，城建通自带销项直接同步开票
                    if (GlobalInfo.GetInstance().providerCode != "cjt" || GlobalInfo.GetInstance().mGysInfo.containXX != Constants.CONTAINS_XX)
                    {
                        #region 未分配全值账号
                        mparam.mResult.type = UIEvent.EVENT_POP_TIPS;
                        mparam.mResult.tips = "【" + mparam.mSpInfo.mTaxname + "," + mparam.mSpInfo.mTaxno + "】" + FGMESSAGE.FG_MSG_FGKP_NO_AUTH;
                        ShowFrm(mparam, "");
                        #endregion                        
                    }                


                    // After the optional popup, the type is reset, so the final ShowFrm below
                    // hides the invoicing button instead of repeating the tip.
                    GlobalInfo.GetInstance().IsExistKp = false;
                    mparam.mResult.type = UIEvent.EVENT_HIDE_KPBT;
                    mparam.mResult.code = MSGEvent.MSG_HIDE;
                }
            }
            #endregion
            
            #region  启动检查完成
            ShowFrm(clone_mparam, UIEvent.EVENT_HIDE_ZHEZ);
            #endregion

            #region 展示子窗口或者异常消息
            ShowFrm(mparam, "");
            ShowMsg(mparam, MODULE.FGKP_MODULE);
            #endregion

            // The result is read back from the global flag, which every branch above sets.
            return GlobalInfo.GetInstance().IsExistKp;
        }
        #endregion


        #region 监听事件接口
        private int Spzt_Listener(object args)
        {
            WorkParam mparam = args as WorkParam;
            // The cached SpInfo is replaced on every Spzt result, whatever its type, so the manual
            // entry points use the latest one.
            mSpinfo = mparam.mSpInfo;

            string ret_code = mparam.mResult.code;
            string ret_msg = mparam.mResult.mesg;
            string ret_type = mparam.mResult.type;

            LogHelper.Logger("税盘模块......(监听) (" + ret_code + "," + ret_msg + "," + ret_type + ")");
            // The message and form update happen before the switch, so the UI reflects the event
            // even when it also starts further work.
            ShowMsg(mparam, MODULE.SPZT_MODULE);
            ShowFrm(mparam, "");

            #region 状态码
            switch (ret_type)
            {
                case UIEvent.EVENT_READ_DISK:  //执行销项征集
                    TimingCollectRun(new WorkParam(mparam));
                    break;
                case UIEvent.EVENT_LINK_DISK:  //启动开票模块
                    // Run in fire mode stops and restarts sales collection. The permission check
                    // and Fgkp start follow only when IsContainCJModule is false.
                    Run(mparam, Constants.FIRE_WORKER);
                    if (ZalvoTec.Helper.BelreVoHelp.IsContainCJModule()==false)
                    {
                        // FgkpRun is called whatever VerifyKpPermission returns.
                        VerifyKpPermission(mparam);
                        //启动开票
                        FgkpRun();
                    }                    
                    break;
                case UIEvent.EVENT_PULL_DISK:  //关闭开票模块
                    #region 关闭开票模块
                    // On removal, mIsFirstXXCJ is set back to true, so the next EVENT_SHOW_CJCG or
                    // EVENT_SHOW_CJSB in Sales_Listener again triggers the permission check and
                    // FgkpRun.
                    ImportFunctions.OnEventUnLock();
                    //去除第一次征集销项参数
                    mSaleWorker.mIsFirstXXCJ = true;

                    //停止开票
                    FgkpStop();
                    #endregion
                    break;
                case UIEvent.EVENT_NULL_DISK:  //展示开票监控信息
                    break;
            }
            #endregion
            return 0;
        }

        private int Fgkp_Listener(object args)
        {
            WorkParam mparam = args as WorkParam;

            string ret_code = mparam.mResult.code;
            string ret_msg = mparam.mResult.mesg;
            string ret_type = mparam.mResult.type;

            // Overlay show and hide events and MSG_SHOW results are not logged here, but ShowMsg
            // still forwards MSG_SHOW text.
            if (ret_type != UIEvent.EVENT_SHOW_ZHEZ && ret_type != UIEvent.EVENT_HIDE_ZHEZ && ret_code != MSGEvent.MSG_SHOW)
            {
                LogHelper.Logger("开票模块......(监听) (" + ret_code + "," + ret_msg + "," + ret_type + ")");
            }
            ShowMsg(mparam, MODULE.FGKP_MODULE);
            return ShowFrm(mparam, "");
        }

        private int Sales_Listener(object args)
        {
            WorkParam mparam = args as WorkParam;
            string ret_code = mparam.mResult.code;
            string ret_msg = mparam.mResult.mesg;
            string ret_type = mparam.mResult.type;

            LogHelper.Logger("销项模块......(监听) (" + ret_code + "," + ret_msg + "," + ret_type + ")");
            ShowMsg(mparam, MODULE.XXCJ_MODULE);
            #region 展示子窗口或者异常消息
            ShowFrm(mparam, "");
            #endregion

            // For either of these two types, and only while mSaleWorker.mIsFirstXXCJ is true, the
            // permission check and Fgkp start run after the result is shown.
            if (ret_type == UIEvent.EVENT_SHOW_CJCG || ret_type == UIEvent.EVENT_SHOW_CJSB)
            {
                //启动开票模块
                if (mSaleWorker.mIsFirstXXCJ)
                {
                    VerifyKpPermission(mparam);
                    FgkpRun();
                }
            }
            return 0;
        }


        private int Token_Listener(object args)
        {
            WorkParam mparam = args as WorkParam;

            string ret_code = mparam.mResult.code;
            string ret_msg = mparam.mResult.mesg;
            string ret_type = mparam.mResult.type;

            LogHelper.Logger("进项模块......(监听) (" + ret_code + "," + ret_msg + "," + ret_type + ")");
            ShowMsg(mparam, MODULE.JXCJ_MODULE);
            return ShowFrm(mparam, "");
        }

        /// <summary>
        /// Any update result stops the sales, Spzt and Fgkp workers before it is shown;
        /// mUpdateWorker itself is not stopped here.
        /// </summary>
        private int Update_Listener(object args)
        {
            WorkParam mparam = args as WorkParam;
            string ret_code = mparam.mResult.code;
            string ret_msg = mparam.mResult.mesg;
            string ret_type = mparam.mResult.type;

            //停止
            stop(mparam);
            mSpztWorker.stop();
            // FgkpWorker.stop is passed null here, whereas FgkpStop passes a parameter built from
            // the cached SpInfo.
            mFgkpWorker.stop(null);

            LogHelper.Logger("升级模块......(监听) (" + ret_code + "," + ret_msg + "," + ret_type + ")");
            ShowMsg(mparam, MODULE.RJSJ_MODULE);
            #region 展示子窗口或者异常消息
            ShowFrm(mparam, "");
            #endregion

            return 0;
        }
        private int Log_Listener(object args)
        {
            WorkParam mparam = args as WorkParam;
            string ret_code = mparam.mResult.code;
            string ret_msg = mparam.mResult.mesg;
            string ret_type = mparam.mResult.type;

            LogHelper.Logger("日志模块......(监听) (" + ret_code + "," + ret_msg + "," + ret_type + ")");
            ShowMsg(mparam, MODULE.LOGR_MODELE);
            #region 展示子窗口或者异常消息
            ShowFrm(mparam, "");
            #endregion

            return 0;
        }

        #endregion

        #region 调用子模块服务

        #region 运行销项征集任务
        /// <summary>
        /// 启动销项管理类目
        /// </summary>
        public void ManualCollectRun()
        {
            #region 运行销项征集【前置】条件判断
            // mSpinfo is never null after construction, so only an empty tax number blocks the
            // run.
            if (!string.IsNullOrEmpty(mSpinfo.mTaxno))
            {

                // A fresh WorkParam carries only the cached SpInfo and the manual event type;
                // ListenerRegsitry then adds all six listeners.
                WorkParam cloneparam = new WorkParam();
                cloneparam.mSpInfo = mSpinfo;
                cloneparam.mResult.type = UIEvent.EVENT_HAND_XXCJ;

                ListenerRegsitry(ref cloneparam);
                mSaleWorker.run(cloneparam);
            }
            #endregion

        }
        #endregion


        #region 人工征集进项
        /// <summary>
        /// Builds the same kind of parameter as ManualCollectRun, but with type EVENT_HAND_JXCJ,
        /// and hands it to mSaleWorker.
        /// </summary>
        public void ManualInputCollectRun()
        {
            #region 运行进项征集【前置】条件判断
            if (!string.IsNullOrEmpty(mSpinfo.mTaxno))
            {
                WorkParam cloneparam = new WorkParam();
                cloneparam.mSpInfo = mSpinfo;
                cloneparam.mResult.type = UIEvent.EVENT_HAND_JXCJ;

                ListenerRegsitry(ref cloneparam);
                mSaleWorker.run(cloneparam);
            }
            #endregion

        }
        #endregion


        #region 定时征集销项
        /// <summary>
        /// 定时征集销项
        /// </summary>
        public void TimingCollectRun(WorkParam mparam)
        {
            #region 运行销项征集【前置】条件判断
            // mparam.mSpInfo itself must be non-null; the check guards only against an empty tax
            // number.
            if (!string.IsNullOrEmpty(mparam.mSpInfo.mTaxno))
            {
                mSaleWorker.run(mparam);
            }
            #endregion
        }
        #endregion

        #region 运行开票任务
        /// <summary>
        /// Uses the cached mSpinfo rather than any caller parameter, so it runs with the SpInfo
        /// from the latest Spzt result or successful registration.
        /// </summary>
        public void FgkpRun()
        {
            WorkParam cloneParam = new WorkParam();
            cloneParam.mSpInfo = mSpinfo;
            ListenerRegsitry(ref cloneParam);
            mFgkpWorker.run(cloneParam);
        }
        #endregion

        #region 停止开票任务
        /// <summary>
        /// Builds its parameter the same way as FgkpRun, so the stop carries the same cached SpInfo
        /// and listeners.
        /// </summary>
        public void FgkpStop()
        {
            WorkParam cloneParam = new WorkParam();
            cloneParam.mSpInfo = mSpinfo;
            ListenerRegsitry(ref cloneParam);
            mFgkpWorker.stop(cloneParam);
        }
        #endregion

        #region 运行日志模块
        /// <summary>
        /// Starts the log worker with the cached SpInfo; its results come back through
        /// Log_Listener.
        /// </summary>
        public void LoggerRun()
        {
            WorkParam cloneParam = new WorkParam();
            cloneParam.mSpInfo = mSpinfo;
            ListenerRegsitry(ref cloneParam);
            mLogWorker.run(cloneParam);
        }
        #endregion

        /// <summary>
        /// 停止所有
        /// </summary>
        public void stop(WorkParam mparam = null)
        {
            // With null, all four of update, Spzt, sales and Fgkp are stopped, with null passed on
            // to FgkpWorker. With a parameter, only the sales worker stops, as Run does in fire
            // mode and Update_Listener does.
            if (mparam == null)
            {
                mUpdateWorker.stop();
                mSpztWorker.stop();
                mSaleWorker.stop();
                mFgkpWorker.stop(mparam);                
            }
            else
            {
                mSaleWorker.stop();
            }
        }
        #endregion

        #endregion
    }
}
