/*
 * Shows a given Form as a modal wait dialog on a separate thread while the caller keeps running,
 * and closes it later from the caller. ShowLoading starts the dialog, waits for its window handle
 * and brings it forward. CloseWaitForm marshals Close onto the dialog's thread. TopMost is set
 * when the manager is built and again once the dialog appears.
 */
using System;
using System.Windows.Forms;

namespace ZalvoTec.FormUI
{
    class SplashScreenManager
    {
        System.Windows.Forms.Form LoadingForm;
        #region 方法
        /// <summary>
        /// SplashScreenManager类的构造函数
        /// </summary>
        /// <param name="LoadingForm">继承窗体Form的父窗口的实例名称</param>
        public SplashScreenManager(Form LoadingForm)
        {
            this.LoadingForm = LoadingForm;
            this.LoadingForm.TopMost = true;
        }
            /// <summary>
            /// 显示等待窗口，
            /// </summary>
        void ShowWaitForm()
        {
            LoadingForm.BringToFront();
            LoadingForm.Activate();
            // ShowDialog blocks this background call until the form closes, so the dialog's
            // message loop lives on that thread.
            LoadingForm.ShowDialog();
        }
        /// <summary>
        /// 显示等待窗口，该窗口会一直显示到调到CloseWaitForm为止
        /// </summary>
        public void ShowLoading()
        {
            MethodInvoker method = new MethodInvoker(ShowWaitForm);   //new出方法.启用线程显示等待窗口
            // BeginInvoke on the delegate runs ShowWaitForm on a thread-pool thread and returns at
            // once.
            method.BeginInvoke(null, null);
            // Spins on the calling thread until the dialog's window exists, because Invoke needs a
            // created handle.
            do { ; }
            while (!LoadingForm.IsHandleCreated);           //等待窗口句柄生成完毕
            LoadingForm.Invoke(new MethodInvoker(delegate   //在线程所在控件上调用方法  
            {
                LoadingForm.TopMost = true;
                LoadingForm.BringToFront();
                LoadingForm.Activate();
            }));

           
        }
        /// <summary>
        /// 关闭父线程启用的等待窗口
        /// </summary>
        public void CloseWaitForm()
        {
            int TryOutTime = 0;
            //在线程所在控件上调用方法  
            try
            {
                this.LoadingForm.Invoke(new MethodInvoker(delegate
                {
                    this.LoadingForm.Close();
                }));
            }

            catch (Exception ex)
            {
                bool isClosed = false;
                TryOutTime++;
                // The first failure counts as 1. The loop retries until one Invoke succeeds or 20
                // failures have occurred in total, which allows at most 19 retries. Every
                // exception is swallowed, so a close that never succeeds goes unreported.
                while (!isClosed && TryOutTime < 20)
                {
                    try
                    {
                        isClosed = true;
                        this.LoadingForm.Invoke(new MethodInvoker(delegate
                        {
                            this.LoadingForm.Close();
                        }));
                    }
                    catch (Exception err)
                    {
                        isClosed = false;
                        TryOutTime++;
                    }
                }
            }
            finally
            {
            }
        }
        #endregion
    }
}
