/*
 * A borderless waiting window showing progress for up to two collection tasks, reached through a
 * shared static instance that GetInstance recreates once it is disposed. Each call to
 * updateProgress carries a task key: the first new key is bound to progressBar1/label1 and later
 * new keys to progressBar2/label2, and the layout then either centres one bar or shows both side
 * by side. When a lone task reaches 100, or the "xx_timer" and "jx_timer" flags are both set, the
 * state is reset and the window hides and closes. Both that path and Cancel set HandCollect to "0"
 * and CanMove to true in GlobalInfo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Serialization;
using ZalvoTec.Helper;
using ZalvoTec.ControlEx;
using ZalvoTec.Model;


namespace ZalvoTec.FormUI
{
    /// <summary>
    /// 这是采集界面
    /// </summary>
    public partial class frmCollectionWait : Form
    {
        //如果是直接new，将会创建一个新的实例
        public static frmCollectionWait _frmCollectionWait = new frmCollectionWait();

        //获取窗口的静态实例
        public static frmCollectionWait GetInstance()
        {
            //若_frmCollectionWait为空或其中对象的值已经被释放
            if (_frmCollectionWait == null || _frmCollectionWait.IsDisposed)
            {
                //则新建一个窗口对象
                _frmCollectionWait = new frmCollectionWait();
            }

            //返回窗口实例
            return _frmCollectionWait;
        }

        /// <summary>
        /// 存放每一个进度条类及标签类的信息
        /// </summary>
        private Dictionary<String, CommonCollect> pros = new Dictionary<String, CommonCollect>();

        /// <summary>
        /// Completion flags for the keys "xx_timer" and "jx_timer"; once both are true,
        /// updateProgress tears the window down and clears them again.
        /// </summary>
        private bool is_xx_finished;
        private bool is_jx_finished;

        /// <summary>
        /// 作用：初始化窗体及进度条状态
        /// </summary>
        public frmCollectionWait()
        {
            //初始化属性、事件
            InitializeComponent();
            //隐藏滚动条
            progressBar1.Visible = false;
            progressBar2.Visible = false;
            //隐藏提示“发票采集中”提示标签
            label1.Visible = false;
            label2.Visible = false;
            //对圆圈颜色进行设置
            progressBar1.CircleColor = Color.FromArgb(39, 196, 65);
            progressBar2.CircleColor = Color.FromArgb(39, 196, 65);
            //清空进度条集合
            pros.Clear();
            //两个参数设为false
            is_xx_finished = false;
            is_jx_finished = false;
        }

        //代表一次采集批次下可能有多个任务，比如又采销项又采进项，此处是将两个标题对应的进度条分别指定
        public void updateProgress(String lx, String title, bool isOk, bool isAdd, int per)
        {
            // String literals are interned, so every call on every instance locks the same object,
            // and updates from different threads run one at a time.
            lock ("updateProgress")//确保同一时刻只有一个线程更新进度
            {
                //下面根据参数传入对所有进度条及对应的标签进行设置
                if (isAdd)
                {
                    LogHelper.Logger("============== " + lx.ToString());
                    //若集合类对象中没有对象的时候或没有对象对应的键的时候
                    if (pros.Count() <= 0 && !pros.ContainsKey(lx))
                    {
                       
                        // The map is empty, so this key becomes the first task and takes the left
                        // bar and label.
                        CommonCollect common = new CommonCollect();
                        common.pro = progressBar1;
                        common.lab = label1;
                        if (isAdd)
                        {
                            pros.Add(lx, common);
                        }
                    }//若集合类对象中有对象且没有对象对应的键的时候
                    else if (pros.Count() > 0 && !pros.ContainsKey(lx))
                    {
                        // Any new key arriving while entries already exist is bound to the second
                        // bar and label, including a third distinct key.
                        CommonCollect common = new CommonCollect();
                        common.pro = progressBar2;
                        common.lab = label2;
                        if (isAdd)
                        {
                            pros.Add(lx, common);
                        }
                    }
                    LogHelper.Logger("============== " + pros.Count().ToString());
                }

                ////////////////// 此处进行UI显示更改 //////////////
                // 若集合类对象对象数小于等于1
                if (pros.Count() <= 1)
                {
                    //这里的this是窗体this，也是可以直接用的，什么也不加
                    //委托后面的参数可以出现this关键字
                    this.Invoke((MethodInvoker)delegate {
                        
                        //滚动条一左一右放在合适的位置
                        progressBar1.Location = new Point(72, 3);
                        // With one task the 150-pixel bar at x 72 spans 72 to 222 of the 298-pixel
                        // window, roughly centred. The second pair is hidden in case an earlier
                        // two-task layout showed it.
                        progressBar1.Visible = true;
                        //标签一左一右放在合适的位置
                        label1.Location = new Point(112, 155);
                        label1.Visible = true;
                        //隐藏第二个滚动条与标签
                        progressBar2.Visible = false;
                        label2.Visible = false;

                    });
                }//若集合类对象对象数大于1
                else if (pros.Count() > 1)
                {
                    // With two or more entries both pairs are shown at the same positions the
                    // Designer sets.
                    this.Invoke((MethodInvoker)delegate {
                        //滚动条一左一右放在合适的位置
                        progressBar1.Location = new Point(5, 3);
                        progressBar1.Visible = true;
                        //标签一左一右放在合适的位置
                        label1.Location = new Point(45, 155);
                        label1.Visible = true;

                        progressBar2.Location = new Point(143, 3);
                        progressBar2.Visible = true;
                        label2.Location = new Point(184, 155);
                        label2.Visible = true;
                    });
                }

                // Only registered keys update a bar; a call with isAdd false for an unknown key
                // changes nothing here.
                if (pros.ContainsKey(lx))
                {
                    pros[lx].lab.Text = title;
                    pros[lx].pro.updateProgress(per);
                }
                //如果更新进度的值大于等于100
                if (per >= 100)
                {
                    if (lx == "xx_timer")
                    {
                        is_xx_finished = true;
                    }
                    if (lx == "jx_timer")
                    {
                        is_jx_finished = true;
                    }
                    //如果集合类的对象数为1
                    if (pros.Count() == 1 && pros.ContainsKey(lx))
                    {
                        //停一秒
                        Thread.Sleep(1000);
                        //清空集合类
                        pros.Clear();
                        //将更新进度的布尔设为假
                        is_xx_finished = false;
                        is_jx_finished = false;
                        //更新进度值设为0
                        progressBar1.updateProgress(0);
                        progressBar2.updateProgress(0);
                        //重置手动采集标志
                        GlobalInfo.GetInstance().HandCollect = "0";
                        //隐藏进度条窗口
                        this.Hide();
                        //调用关闭窗口方法
                        Close();
                        //隐藏界面上的进度条及提示标签
                        progressBar1.Visible = false;
                        progressBar2.Visible = false;
                        label1.Visible = false;
                        label2.Visible = false;
                        //将CanMove设为true
                        GlobalInfo.GetInstance().CanMove = true; 
                    }
                }

                //异常采集                
                if (!isOk && pros.ContainsKey(lx))
                {
                    // A failed task shows its title and drops its bar to 0 before the flags decide
                    // whether collection is over.
                    pros[lx].lab.Text = title;
                    pros[lx].pro.updateProgress(0);

                    // With a single task, both flags are forced so the teardown below runs on this
                    // same call. With two tasks, only the failing key's own flag is set, and a key
                    // other than these two sets none.
                    if (pros.Count() == 1)
                    {
                        is_xx_finished = true;
                        is_jx_finished = true;
                    }
                    else if (lx == "xx_timer")
                    {
                        is_xx_finished = true;
                    }
                    else if (lx == "jx_timer")
                    {
                        is_jx_finished = true;
                    }
                }
                
                //如果销项采集与进项采集都已结束
                if (is_xx_finished && is_jx_finished)
                {
                    //所有对象清除、采集更新状态位设为false、进度条归0、停1秒钟
                    pros.Clear();
                    // Flags and bars are reset before hiding, so the next batch starts from an
                    // empty map at 0 percent.
                    is_xx_finished = false;
                    is_jx_finished = false;
                    progressBar1.updateProgress(0);
                    progressBar2.updateProgress(0);
                    // The calling thread waits one second while still holding the lock, so other
                    // progress updates wait as well.
                    Thread.Sleep(1000);
                    //命令信号量设为0
                    GlobalInfo.GetInstance().HandCollect = "0";
                    //隐藏进度条窗体
                    this.Hide();
                    //关闭进度条窗口，后面是隐藏两个进度条及标签
                    Close();
                    progressBar1.Visible = false;
                    progressBar2.Visible = false;
                    label1.Visible = false;
                    label2.Visible = false;
                    //将CanMove设为true
                    GlobalInfo.GetInstance().CanMove = true;
                }
            }
        }

        //取消采集进度显示
        public void Cancel()
        {
            // Runs the same teardown as a completed batch but leaves pros and the completion flags
            // as they are.
            GlobalInfo.GetInstance().HandCollect = "0";
            this.Hide();
            Close();
            progressBar1.Visible = false;
            progressBar2.Visible = false;
            label1.Visible = false;
            label2.Visible = false;
            GlobalInfo.GetInstance().CanMove = true;
        }

        //设置进度条窗体的区域样式
        private void frmCollectionWait_Load(object sender, EventArgs e)
        {
            // 设置窗口区域
            Win32.SetWindowRegion(this, 4);
        }

        /// <summary>
        /// 设置定时器每两秒钟判断是否为窗体的置顶显示
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 2000 ms, as set in the Designer; the window is raised to top-most only
            // while formCount is 0, and it is never set back here.
            if (GlobalInfo.GetInstance().formCount == 0)
            {
                TopMost = true;
            }
        }

        //进度条与对应标签的信息
        [DataContract]
        private class CommonCollect
        {
            /// <summary>获取或设置进度条</summary>
            [DataMember]
            public ZalvoTec.ControlEx.ProgressBar pro { get; set; }
            /// <summary>
            /// The label paired with pro; updateProgress writes the task title into it.
            /// </summary>
            [DataMember]
            public Label lab { get; set; }
        }
    }
}
