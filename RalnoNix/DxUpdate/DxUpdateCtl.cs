using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using RalnoNix.HELPER;
using SevenZip;

namespace DxUpdate
{
    /// <summary>
    /// Progress of a download: closeFg 0 while it goes on and 1 once it has ended; pro is the
    /// percentage done of totalSize bytes.
    /// </summary>
    public delegate void ProgressDelegate(string title, int closeFg, long pro, long totalSize);

    /// <summary>
    /// The update library's entry point. Files are fetched from and sent to the update server,
    /// an FTP server whose address is config.xml's UpdateServer (for example ftp://127.0.0.1:2121).
    /// Every call that takes JSON answers a CommonResponseModel as JSON.
    /// </summary>
    public class DxUpdateCtl
    {
        /// <summary>
        /// Release notes of the package last unpacked; the caller resets it.
        /// </summary>
        public string updateInfo = "";

        private readonly string mServer = ConfigHelper.LoadFile("..\\config\\config.xml")?.GetConfigValue("UpdateServer");

        /// <summary>
        /// Names of the files in a folder of the server.
        /// </summary>
        public List<string> GetFileList(string remoteFolder)
        {
            List<string> names = new List<string>();
            using (WebResponse response = Request(remoteFolder, WebRequestMethods.Ftp.ListDirectory).GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0)
                    {
                        names.Add(Path.GetFileName(line.Trim()));
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Downloads the request's files from its remote folder into its local folder, and unpacks
        /// each one when the request marks them as packages (isCompressed "0").
        /// </summary>
        public string DownloadUpdateFile(string requestJson, ProgressDelegate progress)
        {
            CommonResponseModel result = new CommonResponseModel { code = "0000", msg = "" };
            DownloadRequestModel request = null;
            try
            {
                request = JsonConvert.DeserializeObject<DownloadRequestModel>(requestJson);
                Directory.CreateDirectory(request.localFile);
                foreach (string file in request.files)
                {
                    using (WebResponse response = Request(request.remoteFile + file, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                    using (Stream input = response.GetResponseStream())
                    using (FileStream output = File.Create(Path.Combine(request.localFile, file)))
                    {
                        // The size is known only when the server tells it with the transfer.
                        long total = response.ContentLength, done = 0;
                        progress?.Invoke(request.titleName, 0, 0, total);
                        byte[] buffer = new byte[65536];
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            done += read;
                            progress?.Invoke(request.titleName, 0, total > 0 ? done * 100 / total : 0, total);
                        }
                        progress?.Invoke(request.titleName, 1, 100, total);
                    }
                    if (request.isCompressed == "0")
                    {
                        Unpack(Path.Combine(request.localFile, file), Path.Combine(request.localFile, ".."));
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
                result.code = "9999";
                result.msg = ex.Message;
                progress?.Invoke(request?.titleName, 1, 0, 0);
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>
        /// Unpacks a package as the program lays packages out: ReadMe into directory, every other
        /// entry into employ inside it. Its release notes (name, ReadMe, files) go to updateInfo.
        /// </summary>
        private void Unpack(string package, string directory)
        {
            string files = "";
            updateInfo += "版本号 ：" + Path.GetFileNameWithoutExtension(package) + "  更新时间" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n";
            using (SevenZipExtractor extractor = new SevenZipExtractor(package))
            {
                foreach (ArchiveFileInfo entry in extractor.ArchiveFileData)
                {
                    if (entry.FileName == "ReadMe")
                    {
                        extractor.ExtractFiles(directory, entry.Index);
                        updateInfo += "[更新内容]\r\n" + File.ReadAllText(Path.Combine(directory, entry.FileName), Encoding.Default);
                    }
                    else
                    {
                        extractor.ExtractFiles(Path.Combine(directory, "employ"), entry.Index);
                        files += entry.FileName == "version" ? "" : "\r\n" + entry.FileName;
                    }
                }
            }
            updateInfo += "\r\n[更新文件]" + files + "\r\n";
        }

        /// <summary>
        /// Sends a local file into a folder of the server.
        /// </summary>
        public string UploadFile(string localFile, string remoteFolder)
        {
            CommonResponseModel result = new CommonResponseModel { code = "0000", msg = "" };
            try
            {
                FtpWebRequest request = Request(remoteFolder + Path.GetFileName(localFile), WebRequestMethods.Ftp.UploadFile);
                using (Stream output = request.GetRequestStream())
                using (FileStream input = File.OpenRead(localFile))
                {
                    input.CopyTo(output);
                }
                request.GetResponse().Close();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
                result.code = "9999";
                result.msg = ex.Message;
            }
            return JsonConvert.SerializeObject(result);
        }

        private FtpWebRequest Request(string remotePath, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(mServer + remotePath);
            request.Method = method;
            request.UseBinary = true;
            request.Timeout = 10000;
            return request;
        }
    }
}
