/*
 * Runs an FTP server as a child process over a fresh temporary folder on the loopback address, so
 * update and log transfers have a real server to talk to. The constructor builds the expected
 * folders, finds a free port, starts the server and blocks until it accepts connections; Dispose
 * kills it and removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace ZalvoTec.Tests
{
    /// <summary>The update and log server's stand-in: Debian's pyftpdlib serving a temporary folder on 127.0.0.1.</summary>
    public class FtpServer : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "zalvo-ftp-" + Guid.NewGuid().ToString("N"));
        public readonly string Url;
        private readonly Process mProcess;

        public FtpServer()
        {
            Directory.CreateDirectory(this["upload/update/B-Belrevo-Product"]);
            Directory.CreateDirectory(this["upload/log"]);
            // Port 0 lets the system pick a free port; it is read and released so the server
            // process can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "ftp://127.0.0.1:" + port;
            // -w gives write access, so uploads into upload/log are accepted.
            mProcess = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d " + Root + " -w")
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            // Both redirected streams are drained in the background, so a full pipe never stalls
            // the server.
            mProcess.BeginErrorReadLine();
            mProcess.BeginOutputReadLine();
            // Polls for up to Layout.WaitFor's default 15 s until a TCP connect succeeds.
            Layout.WaitFor(() => { try { using (new TcpClient("127.0.0.1", port)) return true; } catch (SocketException) { return false; } });
        }

        public string this[string relative] => Path.Combine(Root, relative);

        /// <summary>Puts a 7z package of the given files (name, content) in the update folder.</summary>
        public void Package(string name, params string[] files)
        {
            string dir = Path.Combine(Root, "pkg-" + name);
            Directory.CreateDirectory(dir);
            // files alternates name and content; an odd count throws on the last name.
            for (int i = 0; i < files.Length; i += 2) File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
            // 7z archives "." from inside the staging folder, so entries carry no folder prefix.
            var p = Process.Start(new ProcessStartInfo("7z", "a -bd " + this["upload/update/B-Belrevo-Product/" + name] + " .") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true });
            // Output is read to the end before waiting, so 7z cannot block on a full pipe.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Directory.Delete(dir, true);
        }

        public void Dispose()
        {
            try { mProcess.Kill(); } catch (Exception) { }
            try { Directory.Delete(Root, true); } catch (Exception) { }
        }
    }
}
