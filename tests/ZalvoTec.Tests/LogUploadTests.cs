using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using ZalvoTec.Helper;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>Log upload (上传日志): MainWorker.LoggerRun packs the log folder and sends it to the FTP stand-in.</summary>
    public class LogUploadTests
    {
        [Fact]
        public void Upload_SendsAZipOfTheLogFilesNamedForTheTaxpayer()
        {
            using (var ftp = new FtpServer())
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                l.SetConfig("UpdateServer", ftp.Url);
                Directory.CreateDirectory(l["log"]);
                File.WriteAllText(l["log/20261213.log"], "INFO - 页面加载......(成功)");
                w.Run();
                // The device's tax number is the prefix checked on the uploaded archive's name
                // below.
                l.Plug("dev1", "91330100MA2ABCDE1X");
                Assert.NotNull(w.WaitFor("F1000001"));

                w.Main.LoggerRun();
                // The success message is polled for rather than checked at once, because it
                // arrives through the Workers message listener.
                Assert.True(Layout.WaitFor(() => w.Messages.Contains("日志模块:" + FGMESSAGE.FG_MSG_SCRZ_UPLOAD_SUCCESS)));
                Assert.Contains("日志模块:" + FGMESSAGE.FG_MSG_SCRZ_UPLOADING, w.Messages);
                // Single also proves that exactly one archive reached upload/log.
                string zip = Directory.GetFiles(ftp["upload/log"]).Single();
                Assert.StartsWith("91330100MA2ABCDE1X_", Path.GetFileName(zip));
                using (var z = new ZipFile(zip))
                {
                    // Entries carry bare file names, so the log folder is not part of the paths
                    // inside the archive.
                    Assert.Equal(new[] { "20261213.log" }, z.Cast<ZipEntry>().Select(e => e.Name).ToArray());
                }

                // Packed with a password, the files can be read only with it.
                ZipHelper.MultiZip(new[] { l["log/20261213.log"] }, l["log.zip"], "pw123");
                using (var z = new ZipFile(l["log.zip"]))
                {
                    Assert.True(z.GetEntry("20261213.log").IsCrypted);
                    z.Password = "pw123";
                    using (var reader = new StreamReader(z.GetInputStream(z.GetEntry("20261213.log"))))
                        Assert.Equal("INFO - 页面加载......(成功)", reader.ReadToEnd());
                }
            }
        }

        [Fact]
        public void Upload_FailsWithTheServerDown_AndNeedsADevice()
        {
            using (var l = new Layout())
            {
                using (var w = new Workers(l))
                {
                    w.Run();
                    Assert.NotNull(w.WaitFor("F1000003"));
                    w.Main.LoggerRun();
                    Assert.True(Layout.WaitFor(() => w.Messages.Contains("日志模块:" + FGMESSAGE.FG_MSG_SCRZ_CHECK_ERROR)));
                    l.Plug("dev1", "91330100MA2ABCDE1X");
                    Assert.NotNull(w.WaitFor("F1000001"));
                    w.Main.LoggerRun();
                    Assert.True(Layout.WaitFor(() => w.Messages.Contains("日志模块:" + FGMESSAGE.FG_MSG_SCRZ_UPLOAD_FAILED)));
                }
            }
        }
    }
}
