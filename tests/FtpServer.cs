using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A local FTP server (Debian's pyftpdlib) on 127.0.0.1 and a free port, serving a temporary
    /// folder with one writable user, for as long as the fixture lives.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        public const string User = "tc";
        public const string Password = "tcpwd";

        private readonly Process _process;

        public FtpServer()
        {
            Root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // Port 0 lets the OS pick a free port. The listener is stopped at once so pyftpdlib
            // can bind that port, and another process could take it in between.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // -w makes the single user's folder writable, and -d serves Root.
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -w -d \"{1}\" -u {2} -P {3}", Port, Root, User, Password));
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            info.RedirectStandardOutput = true;
            _process = Process.Start(info);
            // Both redirected pipes are drained asynchronously so the server cannot stall on a
            // full pipe.
            _process.BeginErrorReadLine();
            _process.BeginOutputReadLine();
            // Up to 100 attempts 100 ms apart, about 10 seconds, until the server accepts a
            // connection.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("pyftpdlib did not start");
        }

        /// <summary>The served folder.</summary>
        public string Root { get; private set; }

        public int Port { get; private set; }

        /// <summary>The ftp:// address of a folder under Root.</summary>
        public Uri Uri(string dir)
        {
            // dir is appended as given, without escaping.
            return new Uri("ftp://127.0.0.1:" + Port + "/" + dir);
        }

        /// <summary>Puts a file into the served folder.</summary>
        public string Put(string relativePath, byte[] content)
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
            return path;
        }

        public void Dispose()
        {
            try
            {
                // Kill throws InvalidOperationException if the process has already exited. That is
                // ignored so the served folder is still deleted.
                _process.Kill();
                _process.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            Directory.Delete(Root, true);
        }
    }
}
