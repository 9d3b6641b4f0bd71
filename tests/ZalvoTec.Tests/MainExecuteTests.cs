/*
 * Runs MainExecute.exe under Mono on a temporary layout in both of its modes and checks the files
 * it leaves behind. Mode 0 moves the staged employ tree into the root, runs the root's .sql
 * scripts and deletes them, writes the desktop shortcut, and starts the program from bin. Mode 1
 * only starts the program. When an upgrade step fails, the exception goes to info.txt and the
 * restart still happens. CopyDirectory and CheckFileEx are also tested directly.
 */
using System;
using System.IO;
using MainExecute.Helper;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>The upgrade launcher, run as MainExecute.exe 0|1 on a temporary layout.</summary>
    public class MainExecuteTests
    {
        [Fact]
        public void Upgrade_InstallsStagedFilesRunsScriptsInOrderAndRestarts()
        {
            using (var l = new Layout())
            {
                l.FakeMainProgram();
                Directory.CreateDirectory(l["employ/sub"]);
                File.WriteAllText(l["employ/a.txt"], "new");
                File.WriteAllText(l["employ/sub/b.txt"], "sub");
                File.WriteAllText(l["employ/version"], "9.9.9");
                File.WriteAllText(l["2.sql"], "INSERT INTO T VALUES('ok');");
                // The scripts are written in reverse order and the insert needs the table, so the
                // final query succeeding shows that 1.sql ran before 2.sql.
                File.WriteAllText(l["1.sql"], "CREATE TABLE T(x TEXT);");

                l.Mono("MainExecute.exe", "0", ".");

                Assert.Equal("new", File.ReadAllText(l["a.txt"]));
                Assert.Equal("sub", File.ReadAllText(l["sub/b.txt"]));
                // The version file reaches the root here even though CopyDirectory on its own
                // skips version files, as the last test shows.
                Assert.Equal("9.9.9", File.ReadAllText(l["version"]));
                Assert.Empty(Directory.GetFileSystemEntries(l["employ"]));
                Assert.Empty(Directory.GetFiles(l.Root, "*.sql"));
                Assert.Equal("[('ok',)]", l.Sql("select x from T"));
                // No info.txt means no upgrade step failed.
                Assert.False(File.Exists(l["info.txt"]));
                var lnk = File.ReadAllText(Path.Combine(l.Home, "Desktop", "ZalvoTec开票助手.lnk"));
                // Read as text, the shortcut must name the program copy inside bin, written with
                // Windows separators.
                Assert.Contains("TargetPath=" + l.Root + "\\bin\\B-BelreVo.exe", lnk);
                Assert.True(Layout.WaitFor(() => l.Started.Length == 1));
                Assert.EndsWith("/bin", l.Started[0]);
            }
        }

        [Fact]
        public void Restart_StartsTheProgramAgainTouchingNothing()
        {
            using (var l = new Layout())
            {
                l.FakeMainProgram();
                File.WriteAllText(l["employ/a.txt"], "new");
                File.WriteAllText(l["employ/version"], "9.9.9");
                File.WriteAllText(l["1.sql"], "CREATE TABLE T(x TEXT);");

                l.Mono("MainExecute.exe", "1", ".");

                Assert.True(Layout.WaitFor(() => l.Started.Length == 1));
                Assert.False(File.Exists(l["a.txt"]));
                Assert.True(File.Exists(l["employ/a.txt"]) && File.Exists(l["1.sql"]));
                // The version stays at the layout's 1.0.0, and together with the checks above this
                // shows mode 1 leaves the staged files and scripts untouched.
                Assert.Equal("1.0.0", File.ReadAllText(l["version"]));
                Assert.False(File.Exists(Path.Combine(l.Home, "Desktop", "ZalvoTec开票助手.lnk")));
            }
        }

        [Fact]
        public void Upgrade_FailingStepLogsAndStillRestarts_OldShortcutRewritten()
        {
            using (var l = new Layout())
            {
                l.FakeMainProgram();
                // With employ gone the copy step throws, and the exception type ends up in
                // info.txt.
                Directory.Delete(l["employ"]);
                var lnk = Path.Combine(l.Home, "Desktop", "ZalvoTec开票助手.lnk");
                // An existing shortcut that points at the root instead of bin gets rewritten to
                // the bin target.
                File.WriteAllText(lnk, "TargetPath=" + l.Root + "\\B-BelreVo.exe\nDescription=old\n");

                l.Mono("MainExecute.exe", "0", ".");

                Assert.Contains("DirectoryNotFoundException", File.ReadAllText(l["info.txt"]));
                Assert.Equal("1.0.0", File.ReadAllText(l["version"]));
                Assert.Contains("TargetPath=" + l.Root + "\\bin\\B-BelreVo.exe", File.ReadAllText(lnk));
                Assert.True(Layout.WaitFor(() => l.Started.Length == 1));
            }
        }

        [Fact]
        public void CopyDirectory_SkipsVersionFilesAtEveryDepth_CheckFileExSkipsOfficeTempFiles()
        {
            using (var l = new Layout())
            {
                Directory.CreateDirectory(l["employ/sub"]);
                File.WriteAllText(l["employ/version"], "9");
                File.WriteAllText(l["employ/sub/version"], "9");
                File.WriteAllText(l["employ/sub/c.txt"], "c");

                FileHelper.CopyDirectory(l["employ"], l.Root);

                Assert.Equal("1.0.0", File.ReadAllText(l["version"]));
                Assert.False(File.Exists(l["sub/version"]));
                Assert.Equal("c", File.ReadAllText(l["sub/c.txt"]));

                File.WriteAllText(l["a.sql"], "");
                File.WriteAllText(l["~$b.sql"], "");
                // The ~$-prefixed name is left out of the .sql matches.
                Assert.Equal(new[] { l["a.sql"] }, FileHelper.CheckFileEx(l.Root, ".sql"));
            }
        }
    }
}
