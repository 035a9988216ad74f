using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Nova.Camera.Common;
using Nova.Class;
using Nova.DrataVik.Common;
using Nova.DrataVik.TC;
using Nova.Runtime.Serialization;
using Nova.Systems;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings as LoadSysConfigData (FrmMain.cs) keeps them: the main file, else the backup,
    /// else the defaults, with at least one screen; SaveSysConfigData writes both files.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The runner is written beside the test binaries so it can load the two referenced
        /// assemblies from its own folder when it runs.
        /// </summary>
        private readonly string _runner = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigRun-" + Guid.NewGuid().ToString("N") + ".exe");

        public void Dispose()
        {
            Directory.Delete(_dir, true);
            File.Delete(_runner);
        }

        private string ConfigPath
        {
            get { return Path.Combine(_dir, "config.xml"); }
        }

        private string BackupConfigPath
        {
            get { return Path.Combine(_dir, "Backup", "config.xml"); }
        }

        private static DataAccessor Accessor(string path)
        {
            return new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), path);
        }

        /// <summary>
        /// Same order as the program: main file, then backup, then defaults. An unreadable file
        /// must make LoadInfo return null for the fallback to happen, which the damage test relies
        /// on.
        /// </summary>
        private SysConfig Load()
        {
            SysConfig data = (SysConfig)Accessor(ConfigPath).LoadInfo();
            if (data == null)
            {
                data = (SysConfig)Accessor(BackupConfigPath).LoadInfo();
            }
            if (data == null)
            {
                data = new SysConfig();
            }
            // Even a file that loads may hold no screens. Callers can always use ScreenList[0].
            if (data.ScreenList.Count == 0)
            {
                data.ScreenList.Add(new ScreenInfo());
            }
            return data;
        }

        private void Save(SysConfig data)
        {
            // Both files get the same data, main file first.
            Accessor(ConfigPath).SaveInfo(data);
            Accessor(BackupConfigPath).SaveInfo(data);
        }

        private static SysConfig Changed()
        {
            SysConfig data = new SysConfig();
            data.WebUrl = "localhost:8443";
            data.ScreenList.Add(new ScreenInfo { X = 10, Y = 20, Width = 640, Height = 480 });
            // A derived sensor type. The read-back must still be this type (IsType below).
            data.iTemerAndHumiditySensor = new SensorOnPortFunctionCard { ComName = "/dev/ttyS0", PortIndex = 2, FunctionCardNo = 3 };
            data.CameraCaptureInfo = new IpCameraCaptureInfo
            {
                UpLoadUri = new Uri("ftp://localhost/pic"),
                ScreenCaptureRegion = new ScreenInfo(),
                CameraInfoList = new List<CameraInfo> { new CameraInfo("cam1", 8000) }
            };
            data.UpdateInfo.CurrentVersion = "1.2.3";
            data.CurrentTimeZoneInfo = new TimeZoneInformation { id = "Asia/Shanghai", bias = -480 };
            data.ClearMediaType = ClearMediaTypes.twoMonthe;
            data.ReStartTime = new TimeSpan(3, 30, 0);
            data.LastAlarmInfoList = new List<AlarmInfo> { new AlarmInfo { Type = AlarmTypes.bwahumidity_t } };
            return data;
        }

        /// <summary>
        /// A separate process loads the config, checks its type and saves it elsewhere, as the next
        /// start of TC would.
        /// </summary>
        private void LoadAndSaveInNextRun(string copyPath)
        {
            // The config is loaded in a freshly compiled program run under mono, so nothing from
            // this process's loaded types can help the read.
            CompilerParameters cp = new CompilerParameters();
            cp.GenerateExecutable = true;
            cp.OutputAssembly = _runner;
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            cp.ReferencedAssemblies.Add(Path.Combine(bin, "NovaDrataVikLib.dll"));
            cp.ReferencedAssemblies.Add(Path.Combine(bin, "NovaDrataVikTC.exe"));
            cp.ReferencedAssemblies.Add("System.Runtime.Serialization.dll");
            // Exit code 1 means the file loaded as something other than SysConfig. Exit code 0
            // means it was saved to the second path.
            CompilerResults cr = new CSharpCodeProvider().CompileAssemblyFromSource(cp,
                "using Nova.Runtime.Serialization; class P { static int Main(string[] a) {" +
                " object o = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), a[0]).LoadInfo();" +
                " if (!(o is Nova.DrataVik.TC.SysConfig)) return 1;" +
                " new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), a[1]).SaveInfo(o); return 0; } }");
            Assert.Empty(cr.Errors);
            // Each path is quoted so folders with spaces stay one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + _runner + "\" \"" + ConfigPath + "\" \"" + copyPath + "\"");
            info.UseShellExecute = false;
            using (Process p = Process.Start(info))
            {
                // WaitForExit returns false if the runner is still going after 60 s.
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(0, p.ExitCode);
            }
        }

        [Fact]
        public void ConfigIsReadBackWholeByTheNextRun()
        {
            Save(Changed());
            string copy = Path.Combine(_dir, "copy.xml");

            LoadAndSaveInNextRun(copy);

            // Text equality shows that the next run writes back exactly what this run saved, with
            // no field dropped or reordered.
            Assert.Equal(File.ReadAllText(ConfigPath), File.ReadAllText(copy));
            SysConfig read = Load();
            SensorOnPortFunctionCard sensor = Assert.IsType<SensorOnPortFunctionCard>(read.iTemerAndHumiditySensor);
            // Changed never sets Type, so the value comes from the sensor class itself.
            Assert.Equal(SensorLocType.位于网线上的多功能卡上, sensor.Type);
            Assert.Equal(3, sensor.FunctionCardNo);
            Assert.Equal(640, Assert.Single(read.ScreenList).Width);
            Assert.Equal("ftp://localhost/pic", read.CameraCaptureInfo.UpLoadUri.ToString());
            Assert.Equal("cam1", Assert.Single(read.CameraCaptureInfo.CameraInfoList).ID);
            Assert.Equal("1.2.3", read.UpdateInfo.CurrentVersion);
            Assert.Equal(new TimeZoneInformation { id = "Asia/Shanghai", bias = -480 }, read.CurrentTimeZoneInfo);
            Assert.Equal(ClearMediaTypes.twoMonthe, read.ClearMediaType);
        }

        [Fact]
        public void DamagedConfigIsRepairedFromBackupThenDefaults()
        {
            Save(Changed());
            // The truncated XML leaves the main file unreadable while the backup is still whole.
            File.WriteAllText(ConfigPath, "<SysConfig");

            SysConfig read = Load();
            Assert.Equal("localhost:8443", read.WebUrl);
            Assert.IsType<SensorOnPortFunctionCard>(read.iTemerAndHumiditySensor);

            // With both files unreadable, the defaults apply: no sensor, and the single added
            // screen has a positive size.
            File.WriteAllText(BackupConfigPath, "");
            read = Load();
            Assert.Equal(new SysConfig().WebUrl, read.WebUrl);
            Assert.Null(read.iTemerAndHumiditySensor);
            ScreenInfo screen = Assert.Single(read.ScreenList);
            Assert.True(screen.Width > 0 && screen.Height > 0);
        }
    }
}
