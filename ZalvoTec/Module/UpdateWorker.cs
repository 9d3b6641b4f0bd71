/*
 * Finds upgrade packages on the update server that are newer than the local version file,
 * downloads them into the local update folder and raises the upgrade prompt through the update
 * listener. CheckOnce checks on the caller's thread. run starts a background loop that sleeps an
 * hour before every check, and stop aborts it. DownloadConfig fetches one configuration file on
 * its own. Errors in a check or download are logged and not passed on.
 */
using DxUpdate;
using ZalvoTec.Helper;
using ZalvoTec.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace ZalvoTec.Module
{
    /// <summary>
    /// 软件升级模块：升级服务器上比 ..\version 新的升级包（版本_1.7z 强制升级，版本_0.7z 非强制）
    /// 下载到 ..\update，解压到 ..\employ（ReadMe 解压到上级目录），再以 F2000005 弹出升级提示，
    /// 确定后由 MainExecute.exe 0 完成升级。
    /// </summary>
    internal class UpdateWorker
    {
        private const string UPDATE_REMOTE = "/upload/update/B-Belrevo-Product/";
        private const string UPDATE_LOCAL = "..\\update\\";
        /// <summary>
        /// One hour in milliseconds: 60 × 60 × 1000 = 3,600,000.
        /// </summary>
        private const int CHECK_INTERVAL = 60 * 60 * 1000;
        private Thread mUpdate_thread;

        /// <summary>
        /// 初始化下载配置：进项地区配置 Area.xml 下载到配置目录
        /// </summary>
        public static void DownloadConfig()
        {
            try
            {
                DownloadRequestModel request = new DownloadRequestModel
                {
                    remoteFile = Constants.TOKEN_AERA_REMOTE,
                    localFile = Constants.CONFIG_FLODER,
                    files = new List<string> { Constants.TOKEN_AERA },
                    isCompressed = "1",
                    titleName = Constants.TOKEN_AERA
                };
                // The returned text is only logged and never parsed.
                string result = new DxUpdateCtl().DownloadUpdateFile(JsonHepler.stringify(request), null);
                LogHelper.Logger("升级模块......(下载配置) " + result);
            }
            catch (Exception ex)
            {
                LogHelper.Logger("升级模块......(下载配置) 失败 " + ex.Message);
            }
        }

        /// <summary>
        /// 启动时检查一次：有新的升级包即弹出升级提示，mResult.type 留为 F2000005
        /// </summary>
        public void CheckOnce(ref WorkParam mparam)
        {
            // The ref parameter is only read, never reassigned, so the caller sees just the
            // changes Check makes to mparam.mResult.
            Check(mparam, true);
        }

        /// <summary>
        /// 定时检查升级
        /// </summary>
        public void run(WorkParam mparam)
        {
            mUpdate_thread = new Thread(() =>
            {
                while (true)
                {
                    // Sleeping first means the first timed check comes an hour after run is
                    // called.
                    Thread.Sleep(CHECK_INTERVAL);
                    Check(mparam, false);
                }
            });
            mUpdate_thread.IsBackground = true;
            mUpdate_thread.SetApartmentState(ApartmentState.STA);
            mUpdate_thread.Start();
            LogHelper.Logger("升级模块......(启动)");
        }

        public void stop()
        {
            if (mUpdate_thread != null && mUpdate_thread.IsAlive)
            {
                mUpdate_thread.Abort();
                LogHelper.Logger("升级模块......(停止)");
            }
        }

        /// <summary>
        /// Downloads and unpacks every newer package. The upgrade prompt follows at start and for a
        /// forced package; a package found later that isn't forced only waits in employ, and the
        /// next start prompts for it.
        /// </summary>
        internal void Check(WorkParam mparam, bool atStart)
        {
            try
            {
                string isForse = "0";
                string lastVersion = string.Empty;
                // A missing version file throws here, and the check is only logged as failed.
                string version = File.ReadAllText(Constants.VERSION_FILE).Trim();
                DxUpdateCtl dxupdate = new DxUpdateCtl();
                // FilterFileOrderBy returns the newer package names and can set isForse through
                // ref. isForse stays "0" unless that call changes it.
                List<string> files = FileHelper.FilterFileOrderBy(dxupdate.GetFileList(UPDATE_REMOTE), version, ref isForse, ref lastVersion);
                // When there is no newer package, the check ends without logging or calling a
                // listener.
                if (files.Count == 0)
                {
                    return;
                }
                LogHelper.Logger($"升级模块......{FGMESSAGE.FG_MSG_RJSJ_CHECK}：{string.Join(",", files)}");
                DownloadRequestModel request = new DownloadRequestModel
                {
                    remoteFile = UPDATE_REMOTE,
                    localFile = UPDATE_LOCAL,
                    files = files,
                    isCompressed = "0",
                    titleName = "软件升级包"
                };
                // Cleared before the download. Whatever it holds afterwards is logged and used as
                // the prompt's popup text.
                dxupdate.updateInfo = "";
                bool success = JsonHepler.parse<CommonResponseModel>(dxupdate.DownloadUpdateFile(JsonHepler.stringify(request), null)).code == "0000";
                if (!success)
                {
                    LogHelper.Logger("升级模块......" + FGMESSAGE.FG_MSG_RJSJ_DOWNLOAD_FAILED);
                    return;
                }
                LogHelper.Logger("升级模块......" + FGMESSAGE.FG_MSG_RJSJ_DOWNLOAD_SUCCESS + "\r\n" + dxupdate.updateInfo);
                // At start, any downloaded package prompts. On a timed check only a forced one
                // does: with isForse "0", the download is logged as a success but no listener is
                // called.
                if (atStart || isForse == "1")
                {
                    mparam.mResult.Copy(MSGEvent.MSG_SHOW, FGMESSAGE.FG_MSG_RJSJ_DOWNLOAD_SUCCESS, dxupdate.updateInfo, UIEvent.EVENT_SHOW_RJSJ);
                    mparam.mUpdategListener(mparam);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger("升级模块......(检查) 失败 " + ex.Message);
            }
        }
    }
}
