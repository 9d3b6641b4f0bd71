/*
 * Runs the tray-resident main window: it starts a background STA worker (MainWorker) and turns the
 * UI events that worker reports into changes to icons, labels, buttons and dialogs. Worker
 * callbacks arrive through UIChanged_Listener, which serializes them with a lock and marshals
 * display changes onto the UI thread with Invoke. Modal prompts are shown directly, and the user's
 * answer goes back to the worker through the return code and the fields of the shared SpInfo.
 * Which status rows appear depends on the GlobalInfo singleton's collection flags and on whether
 * invoicing software exists, and ComputePosition lays out whichever rows are visible. Load must
 * run LaunchUI before Worker, because the first callbacks use the lock object and mask that
 * LaunchUI creates. A one-shot timer restarts the program at 01:00, and closing either hides the
 * window to the tray or stops the worker and kills the process.
 */
using ZalvoTec.Helper;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ZalvoTec.Module;
using ZalvoTec.Model;
using ZalvoTec.FormUI;
using TextBoxEx;
using MaskEx;
using System.Threading;
using System.Diagnostics;
using SevenZip;

namespace ZalvoTec.FormUI
{
    public partial class frmMain : frmBaseNew
    {
        /// <summary>
        /// Windows message for system commands; the WParam carrying 0xF012 is the value WndProc
        /// filters.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// Only this exact WParam value is blocked; a move command carrying other low bits still
        /// reaches base.WndProc.
        /// </summary>
        public const int SC_MOVE = 0xF012;

        /// <summary>
        /// 保证可移动窗体的功能
        /// </summary> 
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // CanMove is cleared while the collection wait window is open (manual or full
            // collection) and set back to true in the listener's exception path, so the window
            // can't be dragged during collection.
            if (!GlobalInfo.GetInstance().CanMove && m.Msg == WM_SYSCOMMAND && (int)m.WParam == SC_MOVE)
            {
                //禁止移动窗体
                return;
            }
            //继续完成其他功能
            base.WndProc(ref m);
        }
        /// <summary>
        /// Created on the STA worker thread inside Worker, so it stays null until that thread has
        /// run; menu and button handlers that call it assume it exists.
        /// </summary>
        private MainWorker mMainWorker;
        /// <summary>
        /// Loading overlay drawn over palForm by ShowMask and removed by HideMask; created in
        /// LaunchUI, so it must exist before any worker event asks for the mask.
        /// </summary>
        MaskEx.OpaqueCommand mask;
        /// <summary>
        /// Static lock that serializes every UIChanged_Listener call; it is created in LaunchUI,
        /// and a lock on a null object would throw inside the listener's try, ending in the catch
        /// path.
        /// </summary>
        private static object lock_UICallback;

        /// <summary>
        /// 是否忙碌标记
        /// </summary>
        private bool isBusy = true;
        /// <summary>
        /// Holds the one-shot 01:00 timer; each scheduling replaces the reference with a new timer.
        /// </summary>
        private System.Threading.Timer mRestartTimer;

        /// <summary>
        /// 构造
        /// 
        /// </summary>
        public frmMain()
        {
            // Only builds the designer controls; all runtime setup waits for the Load event.
            InitializeComponent();
        }

        /// <summary>
        /// 启动STA线程
        /// </summary>
        private void Worker()
        {
            // A failure to create the lock or start the thread is only logged, so the window stays
            // up without a worker.
            try
            {
                //创建开票软件树形菜单打开后变为灰色
                ImportFunctions.OnCreateEventLock("FangeGeSxb_Lock");
                LogHelper.Logger($"建互斥锁......(成功)");

                // The worker gets its own thread so its blocking calls into the listener, through
                // Invoke and modal prompts, never run on the UI thread itself.
                Thread mThread = new Thread(() =>
                {
                    WorkParam mResult = new WorkParam();

                    // Both listeners are passed in here, so every UI change the worker requests
                    // comes back through UIChanged_Listener and every middleware message through
                    // MgRecived_Listener.
                    mMainWorker = new MainWorker(this.UIChanged_Listener, MgRecived_Listener);
                    mMainWorker.Run(mResult, Constants.INIT_WORKER);
                })
                {
                    // Background thread, so it does not keep the process alive when the UI ends.
                    IsBackground = true,
                };
                // Apartment state must be set before Start; setting it afterwards throws.
                mThread.SetApartmentState(ApartmentState.STA);
                mThread.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
        }

        private void LaunchUI()
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            this.SetFormRegion(8);
            // Created here because Load calls LaunchUI before Worker starts the thread that raises
            // the first callbacks.
            lock_UICallback = new object();
            mask = new OpaqueCommand();
            mask.LoadImage = ZalvoTec.Properties.Resources.loading;

            try
            {
                // mGysInfo must already be filled in GlobalInfo; a null name throws here and only
                // the catch's log runs, leaving the designer title and version text.
                string proName = GlobalInfo.GetInstance().mGysInfo.mProName;
                // Each character beyond four widens the title by 20 px and shifts the version
                // label right by the same amount. For example, a 7-character name gives len 3, the
                // title grows from 82 to 142 px, and the version label moves from x 136 to 196;
                // names of up to 4 characters change nothing.
                int len = proName.Length > 4 ? proName.Length - 4 : 0;
                int w1 = this.lab_title.Size.Width;
                this.lab_title.Width = w1 + len * 20;

                int x = this.lab_version.Location.X + len * 20;
                int y = this.lab_version.Location.Y;
                this.lab_version.Location = new System.Drawing.Point(x, y);

                this.lab_title.Text = proName;
                this.notifyIcon1.Text = proName;
                this.Text = proName;

                // The version text is read from a file one directory above the working directory
                // and prefixed with "V"; if the read fails, the exception lands in the same catch
                // and the designer's text stays.
                this.lab_version.Text = "V" + File.ReadAllText("../version");
            }
            catch (Exception ex) { LogHelper.Logger(ex); }

            // Runs with no SpInfo, so the tax disk row starts as disconnected until a disk event
            // arrives.
            InitUIComponent();

            try
            {
                //日志上传开关
                if (ConfigHelper.LoadFile("..\\config\\config.xml").GetConfigValue("LogCount") == "0")
                {
                    // The value "0" for LogCount in the config file hides the log upload menu
                    // item; any other value, a missing key or a read failure leaves it visible,
                    // because the catch ignores all errors.
                    this.ToolUpadLog.Visible = false;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitUIComponent(SpInfo spinfo = null)
        {
            // Picks one of four layouts from the collection flags in GlobalInfo: both input and
            // output collection, input only, output only, or neither. Only the last shows the
            // invoicing service row, and only when IsExistKp says invoicing software exists.
            if (GlobalInfo.GetInstance().mGysInfo.containJX == Constants.CONTAINS_JX && GlobalInfo.GetInstance().mGysInfo.containXX == Constants.CONTAINS_XX)
            {
                // A null spinfo, as from LaunchUI, counts as offline.
                UpdateSpztIcon(true, spinfo != null ? spinfo.mOnLine : false);
                UpdateKpfwBtns(false);
                UpdateKpfwIcon(false);

                //显示销项采集
                UpdateXxcjIcon(true);
                //显示进项采集
                UpdateJxcjIcon(true);

                // Each branch ends here because ComputePosition reads the Visible flags the Update
                // calls just set, so it must run after them.
                ComputePosition();
            }
            #region
            else if (GlobalInfo.GetInstance().mGysInfo.containJX == Constants.CONTAINS_JX)
            {
                //显示税盘信息
                UpdateSpztIcon(true, spinfo != null ? spinfo.mOnLine : false);
                //隐藏开票服务
                UpdateKpfwBtns(false);
                UpdateKpfwIcon(false);
                //隐藏销项采集
                UpdateXxcjIcon(false);
                //显示进项采集
                UpdateJxcjIcon(true);

                ComputePosition();
            }
            else if (GlobalInfo.GetInstance().mGysInfo.containXX == Constants.CONTAINS_XX)
            {
                //显示税盘信息
                UpdateSpztIcon(true, spinfo != null ? spinfo.mOnLine : false);
                //隐藏开票服务
                UpdateKpfwBtns(false);
                UpdateKpfwIcon(false);
                //隐藏进项采集
                UpdateJxcjIcon(false);
                //显示销项采集
                UpdateXxcjIcon(true);

                ComputePosition();
            }
            else
            {
                //显示税盘信息
                UpdateSpztIcon(true, spinfo != null ? spinfo.mOnLine : false);
                //有开票软件时显示开票服务
                UpdateKpfwBtns(GlobalInfo.GetInstance().IsExistKp);
                // The same flag drives the buttons and the status icon, so the two always appear
                // or hide together in this branch.
                UpdateKpfwIcon(GlobalInfo.GetInstance().IsExistKp);
                //隐藏发票采集
                UpdateXxcjIcon(false);
                //隐藏进项采集
                UpdateJxcjIcon(false);

                ComputePosition();
            }
            #endregion
            // Logs the final visibility, position and text of every status row for diagnosis after
            // each rebuild.
            LogHelper.Logger($"税盘状态显示：{pic_spzt.Visible} 位置：{pic_spzt.Location} 文案：{lab_spzt.Text}");
            LogHelper.Logger($"销项采集显示：{pic_xxcj.Visible} 位置：{pic_xxcj.Location} 文案：{lab_xxcj.Text}");
            LogHelper.Logger($"进项采集显示：{pic_jxcj.Visible} 位置：{pic_jxcj.Location} 文案：{lab_jxcj.Text}");
            LogHelper.Logger($"开票状态显示：{pic_kpfw.Visible} 位置：{pic_kpfw.Location} 文案：{lab_kpfw.Text}");
        }

        /// <summary>
        /// 定时执行函数
        /// </summary>
        private void setTaskAtFixedTime()
        {
            // Works out the delay to the next 01:00. For example, at 00:30 the target is today's
            // 01:00 and the delay is 1,800,000 ms; at 14:00 today's 01:00 has passed, so a day is
            // added and the delay is 39,600,000 ms.
            DateTime today = DateTime.Now;
            LogHelper.Logger($"窗口模块......(定时) " + today.ToLongDateString() + " " + today.ToLongTimeString());
            // DateTime.Today is local midnight, so this is 01:00 of the current local day.
            DateTime t = DateTime.Today.AddHours(1);
            LogHelper.Logger($"窗口模块......(定时) " + t.ToLongDateString() + " " + t.ToLongTimeString());
            // At exactly 01:00 the comparison is false and the delay becomes 0, so the timer fires
            // at once.
            if (today > t)
            {
                LogHelper.Logger($"窗口模块......(定时) 增加1天");
                t = t.AddDays(1);
            }
            LogHelper.Logger($"窗口模块......(定时) " + t.ToLongDateString() + " " + t.ToLongTimeString());
            // The delay never exceeds one day, about 86,400,000 ms, so it fits in an int.
            int msUntil = (int)(t - today).TotalMilliseconds;

            // The timer is kept in a field so it is not collected before it fires, and has no
            // period, so it fires only once. doAt1AM calls setTaskAtFixedTime again to schedule
            // the next run.
            mRestartTimer = new System.Threading.Timer(doAt1AM);
            mRestartTimer.Change(msUntil, -1);
        }
        /// <summary>
        /// 动作函数
        /// </summary>
        /// <param name="state"></param>
        private void doAt1AM(object state)
        {
            // Runs on a thread-pool thread, not the UI thread.
            LogHelper.Logger($"窗口模块......(定时) 动作执行了");
            // Passes "1" so Restart logs a plain restart rather than an upgrade and hands "1" on
            // to the launcher as its argument.
            Restart("1");
            // Schedules the next 01:00 through the same path, replacing mRestartTimer.
            setTaskAtFixedTime();
        }

        private void UpdateUILabels(SpInfo mSpInfo)
        {
            // Copies the four SpInfo fields straight into the value labels of the information
            // table; the setup dialog later reads the taxpayer number and disk number back from
            // these labels.
            lab_nsrmc_val.Text = mSpInfo.mTaxname;
            lab_nsrsbh_val.Text = mSpInfo.mTaxno;
            lab_sph_val.Text = mSpInfo.mSph;
            lab_sksblx_val.Text = mSpInfo.mSplxName;
        }
        /// <summary>
        /// 更新税盘状态占位
        /// </summary>
        /// <param name="show"></param>
        /// <param name="online"></param>
        private void UpdateSpztIcon(bool show, bool online = false)
        {
            //若有开票软件
            pic_spzt.Visible = show;
            lab_spzt.Visible = show;
            // The icon image, tooltip and caption always change together, so the row shows one
            // consistent state.
            if (online)
            {
                //税盘已连接
                pic_spzt.Image = Properties.Resources.connect;
                pic_spzt.ToolTipText = "税盘已连接";
                lab_spzt.Text = "税盘已连接";
            }
            else
            {
                //税盘未连接
                pic_spzt.Image = Properties.Resources.disconnect;
                pic_spzt.ToolTipText = "税盘未连接";
                lab_spzt.Text = "税盘未连接";
            }
        }
        /// <summary>
        /// 销项采集状态
        /// </summary>
        /// <param name="type"></param>
        private void UpdateXxcjIcon(bool show, int type = 0)
        {
            //若有销项采集
            pic_xxcj.Visible = show;
            lab_xxcj.Visible = show;
            // The manual output-collection menu entry follows the row's visibility, so it is
            // hidden whenever output collection is off.
            this.ToolHandCollect.Visible = show;
            //fpcj_ing:销项采集进行中
            //fpcj_success:销项采集已成功
            //fpcj_fail:销项采集失败
            if (type == 1)
            {
                // type 1 means collection is running; disabling the menu entry stops a second
                // manual run from being started meanwhile. Types 2 and 3 enable it again.
                this.ToolHandCollect.Enabled = false;
                this.pic_xxcj.Image = Properties.Resources.fpcj_ing;
                this.pic_xxcj.ToolTipText = "销项采集中";
                this.lab_xxcj.Text = "销项采集中";
            }
            else if (type == 2)
            {
                this.ToolHandCollect.Enabled = true;
                this.pic_xxcj.Image = Properties.Resources.fpcj_success;
                this.pic_xxcj.ToolTipText = "销项采集成功";
                this.lab_xxcj.Text = "销项采集成功";
            }
            else if (type == 3)
            {
                this.ToolHandCollect.Enabled = true;
                this.pic_xxcj.Image = Properties.Resources.fpcj_fail;
                this.pic_xxcj.ToolTipText = "销项采集失败";
                this.lab_xxcj.Text = "销项采集失败";
            }
            else
            {
                // Any other type, including the default 0, shows the not-collected state, and the
                // menu entry is usable only when the row is shown.
                this.ToolHandCollect.Enabled = show;
                this.pic_xxcj.Image = Properties.Resources.fpcj_fail;
                this.pic_xxcj.ToolTipText = "销项未采集";
                this.lab_xxcj.Text = "销项未采集";
            }
        }

        /// <summary>
        /// 进项采集状态
        /// </summary>
        /// <param name="type"></param>
        private void UpdateJxcjIcon(bool show, int type = 0)
        {
            //若有进项采集
            this.pic_jxcj.Visible = show;
            this.lab_jxcj.Visible = show;
            // The manual input-collection menu entry follows the row's visibility, like the output
            // one in UpdateXxcjIcon.
            this.ToolInputMenuItem.Visible = show;

            // Same type codes as UpdateXxcjIcon: 1 running, 2 succeeded, 3 failed, anything else
            // not collected.
            if (type == 1)
            {
                ToolInputMenuItem.Enabled = false;
                this.pic_jxcj.Image = Properties.Resources.fpcj_ing;
                this.pic_jxcj.ToolTipText = "进项采集中";
                this.lab_jxcj.Text = "进项采集中";
            }
            else if (type == 2)
            {
                ToolInputMenuItem.Enabled = true;
                this.pic_jxcj.Image = Properties.Resources.fpcj_success;
                this.pic_jxcj.ToolTipText = "进项采集成功";
                this.lab_jxcj.Text = "进项采集成功";
            }
            else if (type == 3)
            {
                ToolInputMenuItem.Enabled = true;
                this.pic_jxcj.Image = Properties.Resources.fpcj_fail;
                this.pic_jxcj.ToolTipText = "进项采集失败";
                this.lab_jxcj.Text = "进项采集失败";
            }
            else
            {
                // With type 0 the entry is enabled only when the row is shown.
                ToolInputMenuItem.Enabled = show;
                this.pic_jxcj.Image = Properties.Resources.fpcj_fail;
                this.pic_jxcj.ToolTipText = "进项未采集";
                this.lab_jxcj.Text = "进项未采集";
            }
        }

        /// <summary>
        /// 更新开票服务
        /// </summary>
        /// <param name="show"></param>
        /// <param name="run"></param>
        private void UpdateKpfwBtns(bool show, int run = 0)
        {
            // Both buttons are always shown or hidden together.
            this.btn_stop_kpfw.Visible = show;
            this.btn_open_kpfw.Visible = show;

            // The background image also acts as the enabled state: the click handlers compare
            // against these exact resources to decide whether to ignore a click.
            // run 1: started; run 0: as KpfwStarted says; run 2: starting or stopping, both disabled.
            if (run == 1 || run == 0 && GlobalInfo.GetInstance().KpfwStarted)
            {
                //开启中
                this.btn_open_kpfw.BackgroundImage = Properties.Resources.btn_open_disabled;
                this.btn_stop_kpfw.BackgroundImage = Properties.Resources.btn_stop_enabled;
            }
            else if (run == 0)
            {
                //已停止
                this.btn_open_kpfw.BackgroundImage = Properties.Resources.btn_open_enabled;
                this.btn_stop_kpfw.BackgroundImage = Properties.Resources.btn_stop_disabled;
            }
            else
            {
                //不可操作
                this.btn_open_kpfw.BackgroundImage = Properties.Resources.btn_open_disabled;
                this.btn_stop_kpfw.BackgroundImage = Properties.Resources.btn_stop_disabled;
            }
        }

        /// <summary>
        /// 更新开票服务状态
        /// </summary>
        /// <param name="show"></param>
        /// <param name="run"></param>
        private void UpdateKpfwIcon(bool show, bool run = false)
        {
            //若有开票软件
            this.pic_kpfw.Visible = show;
            this.lab_kpfw.Visible = show;
            // A true run argument forces the started state; otherwise the global KpfwStarted flag
            // decides. So UpdateKpfwIcon(show) with run false still shows started while the
            // service runs.
            if (run || GlobalInfo.GetInstance().KpfwStarted)
            {
                //开票运行中
                this.pic_kpfw.Image = Properties.Resources.fpkj_success;
                this.pic_kpfw.ToolTipText = "服务已启动";
                this.lab_kpfw.Text = "服务已启动";
            }
            else
            {
                //开票停止
                this.pic_kpfw.Image = Properties.Resources.fpkj_fail;
                this.pic_kpfw.ToolTipText = "服务已停止";
                this.lab_kpfw.Text = "服务已停止";
            }
        }

        /// <summary>
        /// 重置位置信息
        /// </summary>
        private void ResetPosition()
        {
            // Fixed coordinates for each status icon and caption; each caption sits about 32 px
            // right of its icon and 4 px lower (icon 382, caption 386).
            this.pic_spzt.Location = new System.Drawing.Point(351, 382);
            this.lab_spzt.Location = new System.Drawing.Point(383, 386);

            pic_kpfw.Location = new System.Drawing.Point(198, 382);
            lab_kpfw.Location = new System.Drawing.Point(230, 386);

            this.pic_xxcj.Location = new System.Drawing.Point(27, 382);
            this.lab_xxcj.Location = new System.Drawing.Point(59, 386);

            this.pic_jxcj.Location = new System.Drawing.Point(142, 382);
            this.lab_jxcj.Location = new System.Drawing.Point(173, 386);
        }
        /// <summary>
        /// 计算位置信息
        /// 1 、4、7
        /// 2 、5
        /// 3
        /// 6
        /// </summary>
        private void ComputePosition()
        {
            // Chooses a layout from the four Visible flags. Every branch requires the tax disk row
            // to be visible; with it hidden no branch matches and the positions stay as they were.
            // Visible rows fill the bottom line from the right: one row sits at x 198, two rows at
            // 198 and 351, three at 27, 198 and 351, and four at 16, 142, 268 and 378. Hidden rows
            // are parked at fixed spots such as x 0.
            if (pic_spzt.Visible == true && pic_kpfw.Visible == false && pic_xxcj.Visible == false && pic_jxcj.Visible == false)
            {
                pic_spzt.Location = new System.Drawing.Point(198, 382);
                lab_spzt.Location = new System.Drawing.Point(230, 386);

                pic_kpfw.Location = new System.Drawing.Point(198, 382);
                lab_kpfw.Location = new System.Drawing.Point(230, 386);

                pic_xxcj.Location = new System.Drawing.Point(27, 382);
                lab_xxcj.Location = new System.Drawing.Point(59, 386);

                pic_jxcj.Location = new System.Drawing.Point(0, 382);
                lab_jxcj.Location = new System.Drawing.Point(0, 386);
            }
            else if (pic_spzt.Visible == true && pic_kpfw.Visible == true && pic_xxcj.Visible == false && pic_jxcj.Visible == false)
            {
                pic_spzt.Location = new System.Drawing.Point(351, 382);
                lab_spzt.Location = new System.Drawing.Point(383, 386);

                pic_kpfw.Location = new System.Drawing.Point(198, 382);
                lab_kpfw.Location = new System.Drawing.Point(230, 386);

                pic_xxcj.Location = new System.Drawing.Point(27, 382);
                lab_xxcj.Location = new System.Drawing.Point(59, 386);

                pic_jxcj.Location = new System.Drawing.Point(0, 382);
                lab_jxcj.Location = new System.Drawing.Point(0, 386);
            }
            else if (pic_spzt.Visible == true && pic_kpfw.Visible == false && pic_xxcj.Visible == true && pic_jxcj.Visible == false)
            {
                pic_spzt.Location = new System.Drawing.Point(351, 382);
                lab_spzt.Location = new System.Drawing.Point(383, 386);

                pic_kpfw.Location = new System.Drawing.Point(198, 382);
                lab_kpfw.Location = new System.Drawing.Point(230, 386);

                pic_xxcj.Location = new System.Drawing.Point(198, 382);
                lab_xxcj.Location = new System.Drawing.Point(230, 386);

                pic_jxcj.Location = new System.Drawing.Point(0, 382);
                lab_jxcj.Location = new System.Drawing.Point(0, 386);
            }
            else if (pic_spzt.Visible == true && pic_kpfw.Visible == false && pic_xxcj.Visible == false && pic_jxcj.Visible == true)
            {
                pic_spzt.Location = new System.Drawing.Point(351, 382);
                lab_spzt.Location = new System.Drawing.Point(383, 386);

                pic_kpfw.Location = new System.Drawing.Point(198, 382);
                lab_kpfw.Location = new System.Drawing.Point(230, 386);

                pic_xxcj.Location = new System.Drawing.Point(27, 382);
                lab_xxcj.Location = new System.Drawing.Point(59, 386);

                pic_jxcj.Location = new System.Drawing.Point(198, 382);
                lab_jxcj.Location = new System.Drawing.Point(230, 386);

            }
            else if (pic_spzt.Visible == true && pic_kpfw.Visible == true && pic_xxcj.Visible == true && pic_jxcj.Visible == false)
            {
                pic_spzt.Location = new System.Drawing.Point(351, 382);
                lab_spzt.Location = new System.Drawing.Point(383, 386);

                pic_kpfw.Location = new System.Drawing.Point(198, 382);
                lab_kpfw.Location = new System.Drawing.Point(231, 386);

                pic_xxcj.Location = new System.Drawing.Point(27, 382);
                lab_xxcj.Location = new System.Drawing.Point(59, 386);

                pic_jxcj.Location = new System.Drawing.Point(0, 382);
                lab_jxcj.Location = new System.Drawing.Point(0, 386);
            }
            else if (pic_spzt.Visible == true && pic_kpfw.Visible == true && pic_xxcj.Visible == false && pic_jxcj.Visible == true)
            {
                pic_spzt.Location = new System.Drawing.Point(351, 382);
                lab_spzt.Location = new System.Drawing.Point(383, 386);

                pic_kpfw.Location = new System.Drawing.Point(198, 382);
                lab_kpfw.Location = new System.Drawing.Point(231, 386);

                pic_xxcj.Location = new System.Drawing.Point(27, 382);
                lab_xxcj.Location = new System.Drawing.Point(59, 386);

                pic_jxcj.Location = new System.Drawing.Point(27, 382);
                lab_jxcj.Location = new System.Drawing.Point(59, 386);
            }
            else if (pic_spzt.Visible == true && pic_kpfw.Visible == false && pic_xxcj.Visible == true && pic_jxcj.Visible == true)
            {
                pic_spzt.Location = new System.Drawing.Point(351, 382);
                lab_spzt.Location = new System.Drawing.Point(383, 386);

                pic_kpfw.Location = new System.Drawing.Point(198, 382);
                lab_kpfw.Location = new System.Drawing.Point(230, 386);

                pic_xxcj.Location = new System.Drawing.Point(27, 382);
                lab_xxcj.Location = new System.Drawing.Point(59, 386);

                pic_jxcj.Location = new System.Drawing.Point(198, 382);
                lab_jxcj.Location = new System.Drawing.Point(230, 386);
            }
            else if (pic_spzt.Visible == true && pic_kpfw.Visible == true && pic_xxcj.Visible == true && pic_jxcj.Visible == true)
            {
                // All four rows visible: the spacing shrinks to about 110–126 px to fit the 489 px
                // wide form.
                pic_spzt.Location = new System.Drawing.Point(378, 382);
                lab_spzt.Location = new System.Drawing.Point(410, 386);

                pic_kpfw.Location = new System.Drawing.Point(268, 382);
                lab_kpfw.Location = new System.Drawing.Point(301, 386);

                pic_xxcj.Location = new System.Drawing.Point(16, 382);
                lab_xxcj.Location = new System.Drawing.Point(48, 386);

                pic_jxcj.Location = new System.Drawing.Point(142, 382);
                lab_jxcj.Location = new System.Drawing.Point(173, 386);
            }
        }

        /// <summary>
        /// 开票UI状态解释
        /// </summary>
        /// <param name="uiType"></param>
        /// <returns></returns>
        private string UIEventExplain(String uiType)
        {
            // Gives a readable name for each event type, used only for logging; an empty type
            // gives the unknown-operation text.
            if (uiType == "") return "未知操作";
            #region
            //F状态严禁更改
            if (uiType == UIEvent.EVENT_IDLE) return "空闲无操作";

            // The mask show and hide events map to empty text; UIChanged_Listener does not log
            // them.
            if (uiType == UIEvent.EVENT_SHOW_ZHEZ) return "";

            if (uiType == UIEvent.EVENT_HIDE_ZHEZ) return "";

            if (uiType == UIEvent.EVENT_SHOW_FORM) return "更新页面";

            if (uiType == UIEvent.EVENT_SHOW_KPBT) return "有开票权限，展示启动按钮";

            if (uiType == UIEvent.EVENT_HIDE_KPBT) return "无开票权限，隐藏启动按钮";

            if (uiType == UIEvent.EVENT_LINK_DISK) return "检测插入税盘，税盘已连接";

            if (uiType == UIEvent.EVENT_READ_DISK) return "检测无税盘，读缓存";

            if (uiType == UIEvent.EVENT_NULL_DISK) return "检测无税盘，无缓存";

            if (uiType == UIEvent.EVENT_PULL_DISK) return "检测拔出税盘，税盘未连接";

            if (uiType == UIEvent.EVENT_SHOW_XZLJ) return "开票软件路径弹窗";

            if (uiType == UIEvent.EVENT_SHOW_PTKL) return "设置平台口令弹窗";

            if (uiType == UIEvent.EVENT_SHOW_SPKL) return "设置税盘密码弹窗";

            if (uiType == UIEvent.EVENT_SHOW_ZSKL) return "设置证书口令弹窗";

            if (uiType == UIEvent.EVENT_SHOW_RJSJ) return "软件升级提示弹窗";

            if (uiType == UIEvent.EVENT_SHOW_JDFF) return "京东付费提示弹窗";

            if (uiType == UIEvent.EVENT_SHOW_FPZS) return "安装发票助手弹窗";

            if (uiType == UIEvent.EVENT_STOP_KPRJ) return "提示关闭开票软件弹窗";

            if (uiType == UIEvent.EVENT_STOP_CJ_KPRJ) return "采集提示关闭开票软件弹窗";

            if (uiType == UIEvent.EVENT_POP_TIPS) return "弹窗提示";

            if (uiType == UIEvent.EVENT_SHOW_ZZCJ) return "销项发票正在采集";

            if (uiType == UIEvent.EVENT_SHOW_CJCG) return "销项发票采集成功";

            if (uiType == UIEvent.EVENT_SHOW_CJSB) return "销项发票采集失败";

            if (uiType == UIEvent.EVENT_SHOW_KLCW) return "税盘密码错误，销项发票采集失败";

            if (uiType == UIEvent.EVENT_HAND_XXCJ) return "销项发票手动采集";

            if (uiType == UIEvent.EVENT_SHOW_XXCJJD) return "销项发票采集进度";

            if (uiType == UIEvent.EVENT_HAND_JXCJ) return "进项发票手动采集";

            if (uiType == UIEvent.EVENT_SHOW_JX_ZZCJ) return "进项项发票正在采集";

            if (uiType == UIEvent.EVENT_SHOW_JX_CJCG) return "进项发票采集成功";

            if (uiType == UIEvent.EVENT_SHOW_JX_CJSB) return "进项发票采集失败";

            if (uiType == UIEvent.EVENT_SHOW_JXCJJD) return "进项发票采集进度";

            if (uiType == UIEvent.EVENT_OPEN_KPFW) return "开票服务已启动";

            if (uiType == UIEvent.EVENT_STOP_KPFW) return "开票服务已停止";

            if (uiType == UIEvent.EVENT_ING_KPFW) return "开票服务正在启动/停止";
            #endregion

            // Any type not listed is logged as its raw value.
            return uiType;
        }

        /// <summary>
        /// 更新UI回调
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public int UIChanged_Listener(object result)
        {
            // Every path returns an int the worker reads as the outcome: 0 where a branch returns
            // it directly, 1 or -1 for the declined prompts shown below, and -1 after any break or
            // exception.
            try
            {
                //锁定
                lock (lock_UICallback)
                {
                    //界面对象释放后返回
                    if (!this.IsHandleCreated)
                    {
                        // Before the window handle exists, or after the form is disposed, the
                        // event is dropped with 0 and its fields are left untouched.
                        return 0;
                    }

                    // If the argument is not a WorkParam, mResult is null, the next line throws,
                    // and the catch below hides the mask and returns -1.
                    WorkParam mResult = result as WorkParam;

                    //UI状态为空闲跳出
                    if (mResult.mResult.type == UIEvent.EVENT_IDLE)
                    {
                        // An idle event means nothing to do and returns 0 without resetting
                        // fields.
                        return 0;
                    }
                    //非解盘
                    if (mResult.mResult.type != UIEvent.EVENT_SHOW_ZHEZ && mResult.mResult.type != UIEvent.EVENT_HIDE_ZHEZ)
                    {
                        // Mask show and hide events are not logged; every other event is logged
                        // with its explanation from UIEventExplain.
                        LogHelper.Logger($"窗口模块......(事件) " + UIEventExplain(mResult.mResult.type));
                    }

                    // Display changes go through this.Invoke, which blocks the worker thread until
                    // the UI thread has applied them; prompts further down call ShowDialog on the
                    // calling thread and block it until the user answers.
                    switch (mResult.mResult.type)
                    {
                        case UIEvent.EVENT_SHOW_ZHEZ:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                ShowMask();
                            }));
                            break;
                        case UIEvent.EVENT_HIDE_ZHEZ:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                HideMask();
                            }));
                            break;

                        // Rebuilds every status row from the event's SpInfo and returns 0 without
                        // marking the event idle.
                        case UIEvent.EVENT_SHOW_FORM:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                InitUIComponent(mResult.mSpInfo);
                            }));
                            return 0;

                        case UIEvent.EVENT_SHOW_KPBT:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                //税盘类型可能会变更
                                lab_sksblx_val.Text = mResult.mSpInfo.mSplxName;

                                // The buttons are always shown here; an online disk leaves their
                                // state to KpfwStarted, an offline disk disables both with run 2.
                                if (mResult.mSpInfo.mOnLine)
                                    UpdateKpfwBtns(true);
                                else
                                    UpdateKpfwBtns(true, 2);

                                UpdateKpfwIcon(true);

                                // Layout is recomputed because the invoicing service row may have
                                // just appeared.
                                ComputePosition();
                            }));
                            break;

                        case UIEvent.EVENT_HIDE_KPBT:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateKpfwBtns(false);
                                UpdateKpfwIcon(false);

                                ComputePosition();
                            }));
                            break;
                        #region
                        // Only a connected disk fills the information table with its name,
                        // taxpayer number, disk number and type.
                        case UIEvent.EVENT_LINK_DISK:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateSpztIcon(true, mResult.mSpInfo.mOnLine);
                                //检测到插入税盘后需要更新UI
                                UpdateUILabels(mResult.mSpInfo);
                            }));
                            break;
                        case UIEvent.EVENT_READ_DISK:
                        case UIEvent.EVENT_NULL_DISK:
                        case UIEvent.EVENT_PULL_DISK:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateSpztIcon(true, mResult.mSpInfo.mOnLine);
                                // For read, empty or pulled disks the service buttons are hidden.
                                UpdateKpfwBtns(false);//兼容只配置销项采集的情况
                                // When a collection module is configured the labels still show the
                                // event's SpInfo, so cached disk data stays visible; otherwise
                                // they are reset from a fresh SpInfo.
                                if (BelreVoHelp.IsContainCJModule())
                                    UpdateUILabels(mResult.mSpInfo);
                                else
                                    UpdateUILabels(new SpInfo());
                            }));
                            break;
                        #endregion
                        case UIEvent.EVENT_POP_TIPS:
                            // formCount in GlobalInfo is raised before and lowered after every
                            // modal prompt here, so other code can tell a dialog is open.
                            GlobalInfo.GetInstance().formCount++;
                            // The tips text comes from the worker in mResult.mResult.tips; the
                            // dialog uses the main form's icon.
                            new frmMessageBox(frmMessageBox.TIPS_BOX, true, mResult.mResult.tips) { Icon = this.Icon }.ShowDialog();
                            GlobalInfo.GetInstance().formCount--;
                            return 0;
                        // The worker learns the choice from mSpInfo.mrjlj, which is the chosen
                        // path after Yes and empty otherwise; the case then breaks, so the
                        // listener returns -1 in both cases.
                        case UIEvent.EVENT_SHOW_XZLJ:
                            GlobalInfo.GetInstance().formCount++;
                            frmSetPath setPath = new frmSetPath("");
                            setPath.Icon = this.Icon;
                            if (setPath.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 保存开票软件路径 " + setPath.path);
                                mResult.mSpInfo.mrjlj = setPath.path;
                            }
                            else
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 关闭开票软件路径");
                                mResult.mSpInfo.mrjlj = "";
                            }
                            break;
                        // Yes stores the entered platform password in mSpInfo.mptpwd and returns
                        // 0; any other result stores an empty string and returns 1.
                        case UIEvent.EVENT_SHOW_PTKL:
                            GlobalInfo.GetInstance().formCount++;
                            frmSetPtPwd ptPwd = new frmSetPtPwd(mResult.mResult.tips);
                            ptPwd.Icon = this.Icon;
                            if (ptPwd.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 保存平台口令");
                                mResult.mSpInfo.mptpwd = ptPwd.ptPwd;

                                return 0;
                            }
                            else
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 关闭平台口令");
                                mResult.mSpInfo.mptpwd = "";

                                return 1;
                            }
                        // Yes stores the entered disk password in mSpInfo.msppwd and returns 0;
                        // otherwise it stores an empty string and returns -1.
                        case UIEvent.EVENT_SHOW_SPKL:
                            GlobalInfo.GetInstance().formCount++;
                            frmSetSpPwd spPwd = new frmSetSpPwd(mResult.mSpInfo, mResult.mResult.tips);
                            spPwd.Icon = this.Icon;
                            if (spPwd.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 保存税盘密码");
                                mResult.mSpInfo.msppwd = spPwd.spPwd;

                                return 0;
                            }
                            else
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 关闭税盘密码");
                                mResult.mSpInfo.msppwd = "";

                                return -1;
                            }
                        // Yes stores the certificate password in mSpInfo.mzspwd and returns 0;
                        // otherwise it stores an empty string and returns -1.
                        case UIEvent.EVENT_SHOW_ZSKL:
                            GlobalInfo.GetInstance().formCount++;
                            frmSetCerPwd cerPwd = new frmSetCerPwd(mResult.mSpInfo, mResult.mResult.tips);
                            if (cerPwd.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 保存证书口令");
                                mResult.mSpInfo.mzspwd = cerPwd.cerPwd;

                                return 0;
                            }
                            else
                            {
                                GlobalInfo.GetInstance().formCount--;
                                LogHelper.Logger($"窗口模块......(操作) 关闭证书口令窗口");
                                mResult.mSpInfo.mzspwd = "";

                                return -1;
                            }
                        // The singleton upgrade dialog is opened only if it is not already
                        // visible, and the mask is hidden after it closes; the counter still goes
                        // up and down even when no dialog opens.
                        case UIEvent.EVENT_SHOW_RJSJ:
                            GlobalInfo.GetInstance().formCount++;
                            if (!frmUpd.GetInstance().Visible)
                            {
                                frmUpd.GetInstance().ShowDialog();
                                HideMask();
                            }
                            GlobalInfo.GetInstance().formCount--;
                            break;
                        // Yes gives 0 and any other dialog result gives -1.
                        case UIEvent.EVENT_SHOW_JDFF:
                            {
                                int result1 = -1;
                                if (new frmMessageBox(frmMessageBox.JDWJ_BOX, false, mResult.mResult.tips) { Icon = this.Icon }.ShowDialog() == DialogResult.Yes)
                                {
                                    result1 = 0;
                                }
                                return result1;
                            }
                        // Same Yes/other mapping as the previous prompt, using the plain tips
                        // dialog.
                        case UIEvent.EVENT_UPLOAD_LXFP:
                            {
                                int result1 = -1;
                                frmMessageBox frmMB = new frmMessageBox(frmMessageBox.TIPS_BOX, false, mResult.mResult.tips) { Icon = this.Icon };
                                if (frmMB.ShowDialog() == DialogResult.Yes)
                                {
                                    result1 = 0;
                                }
                                return result1;
                            }
                        // Information only: the answer is ignored and 0 is always returned.
                        case UIEvent.EVENT_SHOW_FPZS:
                            new frmMessageBox(frmMessageBox.TIPS_BOX, true, mResult.mResult.tips) { Icon = this.Icon }.ShowDialog();
                            return 0;
                        // The worker acts on the answer: 0 when the user agrees to close the
                        // invoicing software, -1 when they decline.
                        case UIEvent.EVENT_STOP_KPRJ:
                            if (new frmMessageBox(frmMessageBox.TIPS_BOX, false, mResult.mResult.tips) { Icon = this.Icon }.ShowDialog() == DialogResult.Yes)
                            {
                                LogHelper.Logger($"窗口模块......(操作) 关闭开票软件进程");
                                return 0;
                            }
                            else
                            {
                                LogHelper.Logger($"窗口模块......(操作) 取消关闭开票软件进程");
                                return -1;
                            }
                        // Returns 0 at once without asking the user.
                        case UIEvent.EVENT_STOP_CJ_KPRJ:
                            return 0;
                        #region
                        // Output collection running: icon type 1 also disables the manual menu
                        // entry until success or failure arrives.
                        case UIEvent.EVENT_SHOW_ZZCJ:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateXxcjIcon(true, 1);
                            }));
                            break;
                        // On success or failure the wait window, if open, gets its final progress
                        // of 100 or 0 on the xx_timer key before the status row changes.
                        case UIEvent.EVENT_SHOW_CJCG:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                if (frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().updateProgress("xx_timer", "销项采集成功", true, false, 100);
                                }
                                UpdateXxcjIcon(true, 2);
                            }));
                            break;
                        case UIEvent.EVENT_SHOW_CJSB:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                if (frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().updateProgress("xx_timer", "销项采集失败", false, false, 0);
                                }
                                UpdateXxcjIcon(true, 3);
                            }));
                            break;
                        case UIEvent.EVENT_SHOW_JX_ZZCJ:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateJxcjIcon(true, 1);
                            }));
                            break;
                        // Same pattern as output collection, on the jx_timer key of the wait
                        // window.
                        case UIEvent.EVENT_SHOW_JX_CJCG:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                if (frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().updateProgress("jx_timer", "进项采集成功", true, false, 100);
                                }
                                UpdateJxcjIcon(true, 2);
                            }));
                            break;
                        case UIEvent.EVENT_SHOW_JX_CJSB:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                if (frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().updateProgress("jx_timer", "进项采集失败", false, false, 0);
                                }
                                UpdateJxcjIcon(true, 3);
                            }));
                            break;
                        case UIEvent.EVENT_HAND_JXCJ:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                // rate is a percentage that may be fractional; its whole part is
                                // drawn.
                                int jxRate = (int)mResult.mResult.rate;
                                // Progress updates are dropped while the wait window is not
                                // visible.
                                if (frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().updateProgress("jx_timer", "进项采集中...", true, false, jxRate);
                                }
                            }));
                            break;
                        case UIEvent.EVENT_HAND_XXCJ:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                // Same truncation as for input progress: a rate of 37.8 draws 37.
                                int xxRate = (int)mResult.mResult.rate;
                                if (frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().updateProgress("xx_timer", "销项采集中...", true, false, xxRate);
                                }
                            }));
                            break;
                        // Full collection opens the shared wait window if it is not open, locks
                        // window moving through CanMove, and starts its progress at 0; it returns
                        // 0 without marking the event idle.
                        case UIEvent.EVENT_SHOW_XXCJJD:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                //打开采集弹窗和进度条
                                if (!frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().Show();
                                    GlobalInfo.GetInstance().CanMove = false;
                                }
                                LogHelper.Logger($"销项全量采集......(进度) " + 0 + "%");
                                frmCollectionWait.GetInstance().updateProgress("xx_timer", "销项采集中...", true, true, 0);
                            }));
                            return 0;
                        case UIEvent.EVENT_SHOW_JXCJJD:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                //打开采集弹窗和进度条
                                if (!frmCollectionWait.GetInstance().Visible)
                                {
                                    frmCollectionWait.GetInstance().Show();
                                    GlobalInfo.GetInstance().CanMove = false;
                                }
                                LogHelper.Logger($"进项全量采集......(进度) " + 0 + "%");
                                frmCollectionWait.GetInstance().updateProgress("jx_timer", "进项采集中...", true, true, 0);
                            }));
                            return 0;
                        #endregion
                        // Service started: the icon is forced to started and the buttons to run 1
                        // (start disabled, stop enabled).
                        case UIEvent.EVENT_OPEN_KPFW:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateKpfwIcon(true, true);
                                UpdateKpfwBtns(true, 1);
                            }));
                            break;
                        // The mask from EVENT_ING_KPFW is removed here. The buttons return to the
                        // idle state only if a taxpayer number is shown and the disk is online;
                        // otherwise they are hidden with both disabled.
                        case UIEvent.EVENT_STOP_KPFW:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateKpfwIcon(true, false);
                                HideMask();

                                if (!string.IsNullOrEmpty(lab_nsrsbh_val.Text) && mResult.mSpInfo.mOnLine == true)
                                    UpdateKpfwBtns(true, 0);
                                else
                                    UpdateKpfwBtns(false, 2);
                            }));
                            break;
                        // Starting or stopping: both buttons are disabled with run 2 and the mask
                        // covers the form until EVENT_STOP_KPFW or another hide arrives.
                        case UIEvent.EVENT_ING_KPFW:
                            this.Invoke(new MethodInvoker(() =>
                            {
                                UpdateKpfwBtns(true, 2);
                                ShowMask();
                            }));
                            break;
                        default:
                            break;
                    }
                    // After a break the event is marked handled, so the same WorkParam reads as
                    // idle next time; branches that returned early skip this reset.
                    mResult.mResult.code = MSGEvent.MSG_HIDE;
                    mResult.mResult.type = UIEvent.EVENT_IDLE;
                }
            }
            catch (Exception ex)
            {
                // Any failure clears the mask and allows moving again, so the window is not left
                // locked.
                HideMask();
                GlobalInfo.GetInstance().CanMove = true;
                LogHelper.Logger($"窗口模块......(异常)" + ex);
            }

            // Reached after every break and after exceptions.
            return -1;
        }

        /// <summary>
        /// 中间件消息监听
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public int MgRecived_Listener(object result)
        {
            // Shows each non-empty message from the middleware; a null result gives a null string
            // and is ignored.
            try
            {
                //单发请求回应消息
                if (!String.IsNullOrEmpty(result?.ToString()))
                {
                    // BeginInvoke queues the message box on the UI thread and returns at once, so
                    // the caller never waits for the box.
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        MessageBoxEx.Show(result.ToString(), 10);
                    }));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
            return 0;
        }

        private void btn_open_kpfw_Click(object sender, EventArgs e)
        {
            // A click is ignored while the button shows its disabled image, the state that
            // UpdateKpfwBtns sets.
            if (this.btn_open_kpfw.BackgroundImage == ZalvoTec.Properties.Resources.btn_open_disabled)
            {
                LogHelper.Logger($"窗口模块......(状态)启动按钮禁用状态");
                return;
            }
            //启动开票服务
            this.mMainWorker.FgkpRun();
        }

        private void btn_stop_kpfw_Click(object sender, EventArgs e)
        {
            //禁用取消开票服务按钮
            //禁止连续点击
            if (this.btn_stop_kpfw.BackgroundImage == ZalvoTec.Properties.Resources.btn_stop_disabled)
            {
                LogHelper.Logger($"窗口模块......(状态)停止按钮禁用状态");
                return;
            }
            // Stopping runs on a new thread so the UI thread stays free to process the Invoke
            // calls the worker makes while stopping.
            new Thread(() =>
            {
                this.mMainWorker.FgkpStop();
            }).Start();
        }

        private void frmMainNew_Load(object sender, EventArgs e)
        {
            // The order matters: LaunchUI creates the lock and the mask, then the 01:00 timer is
            // armed, and only then does Worker start the thread whose callbacks use them.
            this.LaunchUI();

            //定时执行
            setTaskAtFixedTime();
            LogHelper.Logger($"页面加载......(成功)");
            //方格配置后，启动STA线程
            this.Worker();
        }

        //退出
        private void ToolClose_Click(object sender, EventArgs e)
        {
            // The tray Exit item takes the same shutdown path as a real close, skipping the wait
            // loop in FormClosing.
            FormCloseProcessKill();
        }


        //手动采集
        private void ToolHandCollect_Click(object sender, EventArgs e)
        {
            // Starts a manual output collection only when the shared wait window is closed, so
            // clicks during any running collection do nothing.
            if (!frmCollectionWait.GetInstance().Visible)
            {
                frmCollectionWait.GetInstance().Show();
                LogHelper.Logger($"销项手动采集......(进度) " + 0 + "%");
                frmCollectionWait.GetInstance().updateProgress("xx_timer", "销项采集中...", true, true, 0);
                GlobalInfo.GetInstance().CanMove = false;
                // The wait window is shown and moving is locked before the worker is asked to
                // collect, so its first progress updates find the window visible.
                mMainWorker.ManualCollectRun();
            }

        }
        //手动采集
        private void ToolHandInputCollect_Click(object sender, EventArgs e)
        {
            if (!frmCollectionWait.GetInstance().Visible)
            {
                frmCollectionWait.GetInstance().Show();
                LogHelper.Logger($"进项手动采集......(进度) " + 0 + "%");
                frmCollectionWait.GetInstance().updateProgress("jx_timer", "进项采集中...", true, true, 0);
                GlobalInfo.GetInstance().CanMove = false;
                // Same steps as manual output collection, on the jx_timer key.
                mMainWorker.ManualInputCollectRun();
            }
        }
        //上传日志
        private void ToolUpadLog_Click(object sender, EventArgs e)
        {
            // Hands log upload to the worker; this item is hidden when the config switch is "0".
            mMainWorker.LoggerRun();
        }
        //设置
        private void ToolSet_Click(object sender, EventArgs e)
        {
            // The setup dialog receives the taxpayer number and disk number currently shown in the
            // labels, which are empty before any disk has been read.
            new frmAllSet(this, lab_nsrsbh_val.Text, lab_sph_val.Text).ShowDialog();
        }

        #region 遮罩层
        /// <summary>
        /// 显示遮罩
        /// </summary>
        private void ShowMask()
        {
            // Draws the overlay over palForm with 125 as its opacity argument and resets the
            // loading image.
            this.mask.ShowOpaqueLayer(this.palForm, 125);
            mask.LoadImage = ZalvoTec.Properties.Resources.loading;
        }
        /// <summary>
        /// 隐藏遮罩
        /// </summary>
        private void HideMask()
        {
            this.mask.HideOpaqueLayer();
        }
        #endregion
        
        /// <summary>
        /// Two cases reach here: a Cancel already set to true, as lblClose_Click passes, hides the
        /// window to the tray; any other close runs the full shutdown.
        /// </summary>
        private void frmMainNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                //点击右上角x，最小化托盘
                if (e.Cancel == true)
                {
                    // A notice names the product before the window hides, and Cancel stays true so
                    // the form is not closed.
                    MessageBoxEx.Show($"{GlobalInfo.GetInstance().mGysInfo.mProName}已最小化到托盘", 10);
                    this.Hide();
                    e.Cancel = true;
                }
                else
                {
                    // isBusy is set just before shutdown starts, and the loop below waits while it
                    // stays true.
                    isBusy = true;
                    this.TopMost = true;
                    SplashScreenManager manager = new SplashScreenManager(new WaitingForm(this));
                    try
                    {
                        manager.ShowLoading();

                        //进程kill操作
                        FormCloseProcessKill();
                        //循环等待线程处理结束
                        int count = 1;
                        // Waits one second per pass. count starts at 1, so after 29 sleeps, about
                        // 29 s, it reaches 30 and the process is ended here as well.
                        while (isBusy)
                        {
                            // This branch repeats the final steps of FormCloseProcessKill: dispose
                            // the tray icon and form, kill the signing and helper processes, then
                            // kill the current process.
                            if (count >= 30)
                            {
                                //直接断开notify
                                this.notifyIcon1.Dispose();
                                this.Dispose(true);
                                //异常写卡停止
                                BelreVoHelp.AisionKill();

                                HideMask();
                                LogHelper.Logger($"窗口模块......(退出) 方格程序退出");
                                ProcessHelper.KillProcess("B-BelreVo");
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                            }
                            else
                            {
                                LogHelper.Logger($"窗口模块......(退出) 等待线程处理");
                                Thread.Sleep(1000);
                                count++;
                            }
                        }
                        // Reached only if isBusy becomes false before the 30th pass.
                        manager.CloseWaitForm();
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
        }

        //关闭监控并退出程序
        private void FormCloseProcessKill()
        {
            // The mask shows on the UI thread before the shutdown thread starts.
            ShowMask();
            // The tray icon is hidden here, on the UI thread: removing a shown one from the
            // shutdown thread waits forever under Mono.
            this.notifyIcon1.Visible = false;
            // Shutdown runs on its own thread so stopping the worker, which may still call back
            // through Invoke, does not block the UI thread.
            new Thread(() =>
            {
                // A failure while stopping the worker is only logged; the finally block still ends
                // the process.
                try
                {
                    //关闭状态监控模块
                    this.mMainWorker.stop(null);
                }
                catch (Exception e)
                {
                    LogHelper.Logger(e);
                }
                finally
                {
                    //直接断开notify
                    this.notifyIcon1.Dispose();
                    // Disposing the form and tray icon first, then killing the helper processes,
                    // leaves no tray icon or child process behind when the current process is
                    // killed.
                    this.Dispose(true);
                    //异常写卡停止
                    BelreVoHelp.AisionKill();

                    HideMask();
                    LogHelper.Logger($"窗口模块......(退出) 方格程序退出");
                    ProcessHelper.KillProcess("B-BelreVo");
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }


            }).Start();
        }

        public override void lblClose_Click(object sender, EventArgs e)
        {
            // Raises the closing event with Cancel already true, so the title-bar close button
            // hides the window to the tray instead of closing it.
            FormClosingEventArgs fee = new FormClosingEventArgs(CloseReason.None, true);
            this.OnFormClosing(fee);
        }

        // 定义托盘的鼠标单击事件
        private void notify_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click restores and activates the window; the right click opens the tray
            // menu wired in the designer.
            if (e.Button == MouseButtons.Left)  // 如果是左键按下
            {
                this.Show();  // 调用Form的Show方法，将Form显示出来
                this.Activate(); //调用Activate方法，激活窗口
            }
        }

        private void frmMainNew_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        //定时器清理windows占用内存
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Runs every 5 s from the designer timer: forces a full collection and finalizer
                // pass, then passes the handle of each "B-BelreVo" process to
                // ImportFunctions.EmptyWorkingSet.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // No matching process means an empty array and nothing happens.
                System.Diagnostics.Process[] p = System.Diagnostics.Process.GetProcessesByName("B-BelreVo");
                foreach (Process item in p)
                {
                    // Reading Handle or the native call can throw; the first exception is logged
                    // and ends the loop for this tick.
                    ImportFunctions.EmptyWorkingSet(item.Handle);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex.ToString());
                return;
            }
        }
        //方格管理
        private void lbManage_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) // 左键
            {
                // Opens the same menu as the tray icon, at the current mouse position.
                this.contextMenuStrip1.Show(MousePosition.X, MousePosition.Y);
            }
        }
        /// <summary>
        /// 重启方格
        /// </summary>
        public void Restart(string type)
        {
            // "0" is the upgrade restart and "1" the daily one from doAt1AM; only the log line
            // differs here, and the value is passed on to the launcher.
            if (type == "0")
            {
                LogHelper.Logger($"窗口模块......(操作) 确定升级，重新启动方格程序");
            }
            else
            {
                LogHelper.Logger($"窗口模块......(操作) 重新启动方格程序");
            }
            // Taken before shutdown so the same process object can be killed at the end.
            Process p = Process.GetCurrentProcess();
            try
            {
                // A failure while stopping or killing the signing processes is logged and the
                // restart still goes on.
                this.mMainWorker.stop(null);
                //清空所有方格签名进程
                BelreVoHelp.AisionKill();
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
            string appDirPath = Directory.GetCurrentDirectory();
            // MainExecute.exe is looked for in the parent of the current directory. For example,
            // C:\App\bin gives C:\App\MainExecute.exe. The code assumes the path contains a
            // separator.
            appDirPath = appDirPath.Substring(0, appDirPath.LastIndexOf(Path.DirectorySeparatorChar));
            // The launcher runs with its own directory as working directory and gets type as its
            // only argument.
            ProcessStartInfo start = new ProcessStartInfo(appDirPath + "/MainExecute.exe");
            start.WorkingDirectory = appDirPath;
            start.Arguments = type;
            // The new launcher is started before this process is killed, so there is no gap with
            // neither running.
            Process.Start(start);
            LogHelper.Logger($"窗口模块......(退出) 方格程序退出");
            // Kill ends the process, so the Application.Exit after it has no visible effect in
            // that case.
            p.Kill();
            Application.Exit();
        }
    }
}
