using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Messir.Windows.Forms;
using Nova.DrataVik.TC;
using Nova.Runtime.Serialization;
using Xunit;

namespace Tests
{
    /// <summary>
    /// TC's main window started and loaded as Program starts it, in the test run's own home
    /// (Tests.csproj points HOME at a folder of its own); the heartbeat goes to a closed local port.
    /// </summary>
    public class TcStartTests
    {
        /// <summary>
        /// These are resolved once, when the type loads, from the folders Environment reports. HOME
        /// must already point at the test folder by then.
        /// </summary>
        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        private static readonly string ConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MarsSite");
        private static readonly string ConfigFile = Path.Combine(ConfigDir, "config.xml");
        private static readonly string LogDir = Path.Combine(Path.Combine(Home, "NovaNebulaTC"), "Log");

        private static DataAccessor Accessor()
        {
            return new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), ConfigFile);
        }

        /// <summary>A fresh home whose config names a local port nobody listens on and a download folder inside it.</summary>
        private static void NewHome()
        {
            // Guard: nothing is deleted unless this home lies under the temp folder.
            Assert.StartsWith(Path.GetTempPath(), Home);
            foreach (string dir in new string[] { ConfigDir, LogDir, Path.Combine(Home, "media"), Path.Combine(Home, "media2") })
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            // The port is freed again, so connections to it are refused and the heartbeat fails.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            SysConfig config = new SysConfig();
            config.WebUrl = "localhost:" + closedPort;
            config.MediaDownLoadPath = Path.Combine(Home, "media");
            // Only this config exists at start; everything else is what a first start creates.
            Accessor().SaveInfo(config);
        }

        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Gives up after 10 s without failing; the caller asserts afterwards.
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static FrmMain Start()
        {
            FrmMain form = new FrmMain();
            form.Show();
            // Lets the window's load handlers and first paint run before the test reads controls.
            Application.DoEvents();
            return form;
        }

        private static T Find<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static TabStripButton Tab(FrmMain form, string name)
        {
            // TabStrip items are looked up by control name.
            return (TabStripButton)Find<TabStrip>(form, "tabStrip_main").Items[name];
        }

        [Fact]
        public void FirstStartLeavesConfigStoresAndLogAndEachTabShowsItsPage()
        {
            NewHome();
            using (FrmMain form = Start())
            {
                // The heartbeat to the closed port fails, and the info page says so.
                PumpUntil(() => Find<Label>(form, "label_lastHeartBeatRes").Text == "与服务器通讯失败");
                // PumpUntil ends silently on timeout, so the text is asserted again.
                Assert.Equal("与服务器通讯失败", Find<Label>(form, "label_lastHeartBeatRes").Text);

                System.Windows.Forms.Control pages = Find<System.Windows.Forms.Control>(form, "panel_main");
                string[,] tabs = {
                    { "tabStripButton_config", "UC_ConfigTerminate" }, { "tabStripButton_cameraConfig", "UC_CameraInfo" },
                    { "tabStripButton_playInfoConfig", "UC_ScreenConfig" }, { "tabStripButton_downLoadStatus", "UC_DownLoadPlayProgram" },
                    { "tabStripButton_upLoadStatus", "UC_UpLoadLog" }, { "tabStripButton_updateInfo", "UC_UpdateInfo" },
                    { "tabStripButton_info", "UC_TerminateInfo" } };
                for (int i = 0; i < tabs.GetLength(0); i++)
                {
                    Tab(form, tabs[i, 0]).PerformClick();
                    Application.DoEvents();
                    // Each tab replaces panel_main's content, so its first child is the page that
                    // tab shows.
                    Assert.Equal(tabs[i, 1], pages.Controls[0].GetType().Name);
                }
                // The checks below run after Close, which ends the session the log's closing line
                // records.
                form.Close();
            }

            SysConfig saved = (SysConfig)Accessor().LoadInfo();
            // The first start fills in a MAC address where the saved config had none.
            Assert.NotEqual("", saved.MacAddress);
            Assert.True(File.Exists(Path.Combine(ConfigDir, "Backup/config.xml")));
            foreach (string store in new string[] { "LocalCommand.xml", "LocalReplyCommand.xml", "Demand/LocalDemandType.xml", "EmergencyPlayList.xml" })
            {
                Assert.True(File.Exists(Path.Combine(ConfigDir, store)), store);
            }
            // The log is named by today's date, e.g. 2024-01-05.log.
            string log = File.ReadAllText(Path.Combine(LogDir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
            Assert.Contains("#######软件正常启动", log);
            Assert.Contains("#######软件正常关闭", log);
            // The work folders are created under the download folder, in MarsSite/PlayLog.
            Assert.True(Directory.Exists(Path.Combine(Home, "media/MarsSite/PlayLog")));
        }

        [Fact]
        public void ApplySavesWhatWasTypedAndTheNextStartReadsItBack()
        {
            NewHome();
            using (FrmMain form = Start())
            {
                Find<TextBox>(form, "textBox_userIdentifier").Text = "Site7";
                Find<NumericUpDown>(form, "numericUpDown_heartInterval").Value = 45;
                Find<TextBox>(form, "textBox_downloadPath").Text = Path.Combine(Home, "media2");
                // The saved values are only read after Close below.
                Find<Button>(form, "crystalButton_apply").PerformClick();

                // The work folders and the download pages move to the new download folder.
                Assert.True(Directory.Exists(Path.Combine(Home, "media2/MarsSite/PlayLog")));
                Tab(form, "tabStripButton_downLoadStatus").PerformClick();
                Assert.Equal("UC_DownLoadPlayProgram", Find<System.Windows.Forms.Control>(form, "panel_main").Controls[0].GetType().Name);
                form.Close();
            }
            SysConfig saved = (SysConfig)Accessor().LoadInfo();
            Assert.Equal("Site7", saved.UserIdentifier);
            Assert.Equal(45, saved.HeartBeatInterval);
            Assert.Equal(Path.Combine(Home, "media2"), saved.MediaDownLoadPath);

            // A second start reads the saved config. The heartbeat label shows 45 as plain text.
            using (FrmMain form = Start())
            {
                Assert.Equal("Site7", Find<TextBox>(form, "textBox_userIdentifier").Text);
                Assert.Equal("45", Find<Label>(form, "label_heartBeatInterval").Text);
                form.Close();
            }
        }
    }
}
