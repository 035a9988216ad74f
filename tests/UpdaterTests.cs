using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Nova.DrataVik.TC;
using Nova.Runtime.Serialization;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the updater as TC starts it: its own exe, beside the UpdateConfigInfo that TC writes.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// Each test gets a fresh instance and so its own folder, which Dispose removes.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "updater-" + Guid.NewGuid().ToString("N"));
        private readonly string _updaterDir;

        public UpdaterTests()
        {
            // The updater runs from _root/Update. The install and temp folders are created beside
            // it under _root, which is where the backup folder is expected.
            _updaterDir = Path.Combine(_root, "Update");
            Directory.CreateDirectory(_updaterDir);
            string binDir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(binDir))
            {
                string name = Path.GetFileName(file);
                // Only the updater, its library and System.* assemblies are copied, so it runs
                // without the rest of the test output.
                if (name == "UpdateDrataVikTC.exe" || name == "NovaDrataVikLib.dll" || name.StartsWith("System."))
                {
                    File.Copy(file, Path.Combine(_updaterDir, name));
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private string ConfigInfoPath
        {
            get { return Path.Combine(_updaterDir, "UpdateConfigInfo"); }
        }

        private DataAccessor Accessor()
        {
            // The same XML formatter writes the hand-off and reads back the result the updater
            // stores in the same file.
            return new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), ConfigInfoPath);
        }

        private void RunUpdater()
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "UpdateDrataVikTC.exe zh-CN");
            info.WorkingDirectory = _updaterDir;
            info.UseShellExecute = false;
            // Makes Mono path lookups ignore case and accept backslashes.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                // Stderr is read to the end before waiting, so a full pipe cannot block the child.
                string err = p.StandardError.ReadToEnd();
                Assert.True(p.WaitForExit(90000), "updater did not exit");
                Assert.True(p.ExitCode == 0, err);
            }
        }

        [Fact]
        public void SwapsFoldersRecordsSuccessAndRestartsTC()
        {
            string install = Path.Combine(_root, "MarsSite");
            string temp = Path.Combine(_root, "TCTemp");
            Directory.CreateDirectory(install);
            Directory.CreateDirectory(temp);
            File.WriteAllText(Path.Combine(install, "old.txt"), "old");
            File.WriteAllText(Path.Combine(temp, "new.txt"), "new");
            // The new TC writes a marker beside itself when it starts.
            CompilerParameters cp = new CompilerParameters();
            cp.GenerateExecutable = true;
            // The stub is built inside temp so that after the swap it sits at ExecutePath.
            cp.OutputAssembly = Path.Combine(temp, "NovaDrataVikTC.exe");
            CompilerResults cr = new CSharpCodeProvider().CompileAssemblyFromSource(cp,
                "class P { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"/started.txt\", \"\"); } }");
            Assert.Empty(cr.Errors);
            UpdateDrataVikTCInfo handOff = new UpdateDrataVikTCInfo();
            handOff.CommandId = 7;
            handOff.TempDirPath = temp;
            handOff.ExecutePath = Path.Combine(install, "NovaDrataVikTC.exe");
            Accessor().SaveInfo(handOff);

            RunUpdater();

            Assert.True(File.Exists(Path.Combine(install, "new.txt")));
            // The old install folder is kept as a sibling named with a "_backup" suffix.
            Assert.True(File.Exists(Path.Combine(_root, "MarsSite_backup", "old.txt")));
            Assert.False(Directory.Exists(temp));
            UpdateDrataVikTCInfo result = (UpdateDrataVikTCInfo)Accessor().LoadInfo();
            Assert.Equal(0, result.CmdRes);
            Assert.Equal("0", result.CmdResInfo);
            Assert.Equal(7, result.CommandId);
            string started = Path.Combine(install, "started.txt");
            // TC is started without waiting, so poll for up to 100 × 100 ms = 10 s.
            for (int i = 0; i < 100 && !File.Exists(started); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(File.Exists(started));
            string log = File.ReadAllText(Path.Combine(_updaterDir, "Log", "updateLog.txt"));
            Assert.Contains("重命名文件夹成功", log);
        }

        [Theory]
        [InlineData(null, "11")]
        [InlineData("damaged", "15")]
        public void RecordsFailureWhenHandOffIsMissingOrUnreadable(string content, string code)
        {
            // A null case leaves no hand-off file at all. The updater must still write a result
            // file.
            if (content != null)
            {
                File.WriteAllText(ConfigInfoPath, content);
            }

            RunUpdater();

            UpdateDrataVikTCInfo result = (UpdateDrataVikTCInfo)Accessor().LoadInfo();
            Assert.Equal((int)CmdExcuteRes.Fail, result.CmdRes);
            Assert.Equal(code, result.CmdResInfo);
        }
    }
}
