/*
 * Polls DeviceMonitor.EnumDevice every 200 ms on a background thread. It raises UsbPlugOut when
 * the returned count drops, and UsbPlugIn when the count rises or on the first poll. Star starts
 * the thread, Stop aborts it and prepares a fresh unstarted one, and Dispose calls Stop. Handlers
 * run on the polling thread and receive the new count, the device list text and whether this is
 * the first change.
 */
using ZalvoTec.Helper;
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace ZalvoTec.ControlEx
{
    /// <summary>
    /// 设备插拔监测
    /// </summary>
    public class UsbDrive:Component
    {
        private object _lock = new object();
        private int oldCount;
        private int newCount;
        private int oldTaxDevCont;
        private int newTaxDecCont;

        private Thread th;
        /// <summary>
        /// Starts true and is cleared after the first raised event. Stop does not reset it, so
        /// events after a restart report false.
        /// </summary>
        private bool isFistChange=true;

        public event _UsbPlug UsbPlugIn;
        public event _UsbPlug UsbPlugOut;

        public delegate void _UsbPlug(int count,string devList,bool IsFistChange);


        /// <summary>
        /// 构造函数
        /// </summary>
        public UsbDrive()
        {
            th =new Thread(CheckAllSimplify);
            th.IsBackground = true;
        }
        /// <summary>
        /// 启动监测线程
        /// </summary>
        public void Star()
        {
            // A thread that has ended is not alive but cannot be started again. Stop replaces th
            // with a new thread, which is what lets Star run after Stop.
            if (!th.IsAlive)
            {
                th.Start();
            }
        }
        /// <summary>
        /// 是否正在执行线程
        /// </summary>
        /// <returns></returns>
        public bool IsAlive()
        {
            return th.IsAlive;
        }
        /// <summary>
        /// 停止监测线程
        /// </summary>
        public void Stop()
        {
            // Abort raises ThreadAbortException inside the polling loop, whose catch logs the
            // message before the lock is released.
            th.Abort();
            th = new Thread(CheckAllSimplify);
            th.IsBackground = true;

        }

        /// <summary>
        /// 检验端口连接
        /// </summary>
        public void  CheckAllSimplify()
        {
            // The lock spans the whole loop. A second thread running CheckAllSimplify, such as one
            // started right after Stop, waits until the earlier loop has left.
            lock (_lock)
            {
                try
                {
                    while (true)
                    {
                        string devList = string.Empty;
                        Form.CheckForIllegalCrossThreadCalls = false;
                        //获取当前设备数

                        oldTaxDevCont = newTaxDecCont;
                        newTaxDecCont = ZalvoTec.Helper.DeviceMonitor.EnumDevice(ref devList);

                        // On the first poll oldTaxDevCont is still 0, so the first event is
                        // UsbPlugIn unless EnumDevice returns a negative count. Example: counts 2
                        // then 1 raise UsbPlugOut(1, ...); 1 then 3 raise UsbPlugIn(3, ...); equal
                        // counts raise nothing.
                        if (isFistChange || oldTaxDevCont != newTaxDecCont)
                        {
                            if (oldTaxDevCont > newTaxDecCont)
                            {
                                if (UsbPlugOut != null)
                                {
                                    UsbPlugOut(newTaxDecCont, devList,isFistChange);
                                }
                            }
                            else
                            {
                                if (UsbPlugIn != null)
                                {
                                    UsbPlugIn(newTaxDecCont, devList, isFistChange);
                                }
                            }
                            isFistChange = false;
                        }
                        Thread.Sleep(200);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the loop, and the thread then finishes.
                    ZalvoTec.Helper.LogHelper.logger.Debug(ex.Message);
                }
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
            base.Dispose(disposing);
        }


    }
}
