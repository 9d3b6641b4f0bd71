/*
 * Zips the log folder into a temp file named by tax number and timestamp, uploads it on a
 * background thread and reports each stage through the parameter's log listener. run returns at
 * once. Upload then reports either a check failure alone, or an uploading notice followed by
 * success or failure. Each report overwrites mparam.mResult before it calls the listener.
 */
using DxUpdate;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using System;
using System.IO;
using System.Threading;

namespace ZalvoTec.Module
{
    /// <summary>
    /// 日志上传模块：把 ..\log 打包为“税号_时间.zip”上传到日志服务器，结果通过 mLogListener 上报。
    /// </summary>
    internal class LogWorker
    {
        private const string LOG_FOLDER = "..\\log";
        private const string LOG_REMOTE = "/upload/log/";

        public void run(WorkParam mparam)
        {
            Thread thread = new Thread(() => Upload(mparam));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Upload(WorkParam mparam)
        {
            if (mparam.mSpInfo == null || string.IsNullOrEmpty(mparam.mSpInfo.mTaxno))
            {
                Report(mparam, FGMESSAGE.FG_MSG_SCRZ_CHECK_ERROR);
                return;
            }
            Report(mparam, FGMESSAGE.FG_MSG_SCRZ_UPLOADING);
            string zipFile = Path.Combine(Path.GetTempPath(), mparam.mSpInfo.mTaxno + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
            // Failure is the default, so an exception or a response code other than "0000" ends in
            // the failure message.
            string message = FGMESSAGE.FG_MSG_SCRZ_UPLOAD_FAILED;
            try
            {
                ZipHelper.PackFiles(zipFile, LOG_FOLDER);
                if (JsonHepler.parse<CommonResponseModel>(new DxUpdateCtl().UploadFile(zipFile, LOG_REMOTE)).code == "0000")
                {
                    message = FGMESSAGE.FG_MSG_SCRZ_UPLOAD_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger(ex);
            }
            // The zip is deleted whether or not the upload worked, and this happens before the
            // final report.
            FileHelper.DeleteFile(zipFile);
            Report(mparam, message);
        }

        private void Report(WorkParam mparam, string message)
        {
            LogHelper.Logger("日志模块......" + message);
            mparam.mResult.Copy(MSGEvent.MSG_SHOW, message, string.Empty, string.Empty);
            mparam.mLogListener(mparam);
        }
    }
}
