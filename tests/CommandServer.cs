using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Starts the command server stand-in (stubs/server/server.py) on a free port for one
    /// terminal, with its own queue folder and record file; Dispose stops it.
    /// </summary>
    public sealed class CommandServer : IDisposable
    {
        private readonly Process _process;

        public CommandServer(string mac, string password)
        {
            // Each server gets its own folder, so two servers never share a queue or a record.
            Dir = Path.Combine(Path.GetTempPath(), "tc-server-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(QueueDir);
            string script = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary folder until the script is found. TrimEnd is needed
            // because GetDirectoryName of a path ending in '/' returns the same folder.
            while (!File.Exists(Path.Combine(script, "stubs/server/server.py")))
            {
                script = Path.GetDirectoryName(script.TrimEnd('/'));
            }
            // Port 0 lets the server pick a free port. The real port is read back from its first
            // output line.
            ProcessStartInfo info = new ProcessStartInfo("python3", string.Format(
                "\"{0}\" --port 0 --mac {1} --password {2} --queue \"{3}\" --record \"{4}\"",
                Path.Combine(script, "stubs/server/server.py"), mac, password, QueueDir, RecordFile));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            _process = Process.Start(info);
            // The port is taken after the last ':' of the first line, so a line ending in ":43121"
            // gives 43121. The line is null if the process ends before printing anything.
            string line = _process.StandardOutput.ReadLine();
            if (line == null)
            {
                throw new InvalidOperationException("The command server did not start (is its certificate made? stubs/server/make_cert.sh)");
            }
            Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        }

        public string Dir { get; }
        public string QueueDir { get { return Path.Combine(Dir, "queue"); } }
        public string RecordFile { get { return Path.Combine(Dir, "record.xml"); } }
        public int Port { get; }

        /// <summary>The address TC's WebUrl takes: localhost:PORT.</summary>
        public string WebUrl { get { return "localhost:" + Port; } }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
            }
            // The test waits for the process to exit before deleting the folder, so the server no
            // longer holds its queue and record files.
            _process.WaitForExit();
            _process.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
