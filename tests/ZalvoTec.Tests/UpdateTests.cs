using System.Collections.Generic;
using System.IO;
using RalnoNix.HELPER;
using ZalvoTec.Model;
using ZalvoTec.Module;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>Software upgrade: the check at start, download from the FTP stand-in, unpacking into employ.</summary>
    public class UpdateTests
    {
        [Fact]
        public void StartCheck_DownloadsAndUnpacksTheNewerPackage_PromptsAndStartsNoWorker()
        {
            using (var ftp = new FtpServer())
            using (var l = new Layout())
            {
                l.SetConfig("UpdateServer", ftp.Url);
                // Package takes the archive name, then pairs of file name and content.
                ftp.Package("1.0.1_0.7z", "ReadMe", "版本升级内容 V1.0.1\n修复问题\n", "version", "1.0.1", "changed.txt", "new");
                using (var w = new Workers(l))
                {
                    w.Run();
                    var prompt = w.WaitFor("F2000005");
                    Assert.Contains("修复问题", prompt.tips);
                    // The prompt's tips hold the ReadMe text and the names of the packaged files.
                    Assert.Contains("changed.txt", prompt.tips);
                    Assert.Contains("升级模块:升级包下载到本地成功", w.Messages);
                    // No F1000003 screen arrives within two seconds of the prompt.
                    Assert.Null(w.WaitFor("F1000003", 0, 2000));
                }
                Assert.Equal("1.0.1", File.ReadAllText(l["employ/version"]));
                Assert.Equal("new", File.ReadAllText(l["employ/changed.txt"]));
                Assert.Contains("修复问题", File.ReadAllText(l["ReadMe"]));
            }
        }

        [Fact]
        public void NewerNames_OrderedByVersionWithTheForcedFlag()
        {
            string isForse = "0", last = "";
            var names = new List<string> { "0.9.9_1.7z", "1.0.0_1.7z", "1.0.2_0.7z", "1.0.1_1.7z", "ReadMe.txt" };
            // Only names newer than 1.0.0 are kept, and ReadMe.txt is dropped. isForse becomes 1
            // because the kept 1.0.1_1 ends in _1. 0.9.9_1 and 1.0.0_1 are not newer, so they do
            // not count.
            Assert.Equal(new[] { "1.0.1_1.7z", "1.0.2_0.7z" }, FileHelper.FilterFileOrderBy(names, "1.0.0", ref isForse, ref last));
            Assert.Equal("1", isForse);
            // isForse is reset so the next call's effect is seen on its own. A package equal to
            // the current version is neither kept nor counted.
            isForse = "0";
            Assert.Empty(FileHelper.FilterFileOrderBy(new List<string> { "1.0.0_1.7z" }, "1.0.0", ref isForse, ref last));
            Assert.Equal("0", isForse);
            // Ordering compares versions numerically part by part, so 1.0.9 comes before 1.0.10.
            // last holds the highest kept version.
            Assert.Equal(new[] { "1.0.9_0.7z", "1.0.10_0.7z" }, FileHelper.FilterFileOrderBy(new List<string> { "1.0.10_0.7z", "1.0.9_0.7z" }, "1.0.0", ref isForse, ref last));
            Assert.Equal("1.0.10", last);
            // The second variant takes bare versions and returns each with a _1.upk suffix,
            // ordered the same way.
            Assert.Equal(new[] { "1.9_1.upk", "1.10_1.upk" }, FileHelper.FilterFileOrderBy2(new List<string> { "1.10", "ReadMe", "1.9" }, "1.0", ref isForse, ref last));
            Assert.Equal("1.10", last);
        }

        [Fact]
        public void LibraryFiles_ANewSettingsFileTakesReadsAndDeletesKeys_TextReadsBackAsWritten()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zalvo-files-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "settings.xml");
                var created = ConfigHelper.LoadOrCreateFile(file);
                // A newly created file comes with default keys, EWMKPDomain among them.
                Assert.Equal("invoice.service.example", created["EWMKPDomain"]);
                created["LogCount"] = "0";
                // A value written through the indexer is saved to the file, so a fresh load sees
                // it.
                var reopened = ConfigHelper.LoadOrCreateFile(file);
                Assert.Equal("0", reopened["LogCount"]);
                reopened.DeleteConfigKey("LogCount");
                // A deleted key reads back as an empty string, and other keys stay.
                Assert.Equal("", reopened["LogCount"]);
                Assert.Equal("invoice.service.example", reopened["EWMKPDomain"]);
                File.WriteAllText(Path.Combine(dir, "bare.xml"), "<Config />");
                var bare = ConfigHelper.LoadOrCreateFile(Path.Combine(dir, "bare.xml"));
                // A file holding only a bare root element still accepts new keys.
                bare["OpenLog"] = "1";
                Assert.Equal("1", bare["OpenLog"]);

                FileHelper.WriteFile(Path.Combine(dir, "ReadMe"), "版本升级内容 V1.0.1");
                Assert.Equal("版本升级内容 V1.0.1", FileHelper.ReadFile(Path.Combine(dir, "ReadMe")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LaterCheck_PromptsOnlyForAForcedPackage_AFailedDownloadNeither()
        {
            using (var ftp = new FtpServer())
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                l.SetConfig("UpdateServer", ftp.Url);
                var param = new WorkParam { mUpdategListener = p => { w.Screens.Add(new Workers.Seen { type = ((WorkParam)p).mResult.type }); return 0; } };
                var worker = new UpdateWorker();

                ftp.Package("1.0.1_0.7z", "version", "1.0.1");
                // On a later check a package not ending in _1 is still downloaded and unpacked,
                // but it reaches no listener.
                worker.Check(param, false);
                Assert.Equal("1.0.1", File.ReadAllText(l["employ/version"]));
                Assert.Empty(w.Snapshot());

                ftp.Package("1.0.2_1.7z", "version", "1.0.2");
                worker.Check(param, false);
                Assert.Equal("1.0.2", File.ReadAllText(l["employ/version"]));
                Assert.Single(w.Snapshot());

                // A folder in the package's place makes that download fail: employ keeps 1.0.2 and
                // nothing new is reported.
                Directory.CreateDirectory(ftp["upload/update/B-Belrevo-Product/1.0.3_1.7z"]);
                worker.Check(param, false);
                Assert.Equal("1.0.2", File.ReadAllText(l["employ/version"]));
                Assert.Single(w.Snapshot());
            }
        }
    }
}
