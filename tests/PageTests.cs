using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Nova.DrataVik.MarsSite;
using Nova.DrataVik.Player;
using Nova.DrataVik.TC;
using Nova.Resource.Language;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The settings, monitoring and screen pages, and the language pack in every page, driven
    /// through their own controls as FrmMain joins them, on a display (xvfb).
    /// </summary>
    public class PageTests
    {
        /// <summary>
        /// Searches all descendants, not only direct children, and takes the first match. A missing
        /// name throws and fails the test.
        /// </summary>
        private static T Find<T>(System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The page must sit on a shown form to have its handles. DoEvents lets pending load and
        /// layout work run before the test touches controls.
        /// </summary>
        private static Form Host(System.Windows.Forms.Control page)
        {
            Form form = new Form();
            form.ClientSize = page.Size;
            form.Controls.Add(page);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Answers the modal message box that a page shows after OK, as a user would.
        /// </summary>
        private static void CloseMessageBoxOver(Form host)
        {
            // A WinForms timer ticks on the UI thread, so it still fires inside the modal box's
            // own message loop while PerformClick is blocked. It checks every 100 ms until some
            // form other than the host appears.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // ToArray takes a snapshot first, because closing a form removes it from OpenForms
                // while the loop runs.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != host).ToArray())
                {
                    timer.Stop();
                    form.Close();
                }
            };
            timer.Start();
        }

        [Fact]
        public void ConfigPageApplyRaisesItsChangeEventCarryingWhatWasTyped()
        {
            SysConfig sysData = new SysConfig();
            sysData.MacAddress = "00-11-22-33-44-55";
            sysData.MediaDownLoadPath = "/srv/media";
            List<string> macs = new List<string> { "66-77-88-99-AA-BB" };
            UC_ConfigTerminate page = new UC_ConfigTerminate(sysData, macs, new List<string> { SysConfig.DEFAULT_lANGUAGE });
            using (Form form = Host(page))
            {
                // The spaces are typed on purpose: the applied WebUri comes back trimmed.
                Find<TextBox>(page, "textBox_webUri").Text = " localhost:8443 ";
                Find<TextBox>(page, "textBox_password").Text = "secret";
                Find<CheckBox>(page, "checkBox_useProxy").Checked = true;
                Find<NumericUpDown>(page, "numericUpDown_proxyPort").Value = 3128;
                // Index 0 comes out as HwController 1 in the expected string below.
                Find<ComboBox>(page, "comboBox_hwController").SelectedIndex = 0;
                string applied = null;
                // The event is raised synchronously inside PerformClick, so it must be attached
                // before the click.
                page.TerminateConfigInfoChangedEvent += delegate
                {
                    // The order here matches the expected string. Fields not typed show their
                    // defaults: user identifier "Cloud", heartbeat 300, log save type 2, close
                    // time 22:00.
                    applied = string.Join("|", page.WebUri, page.Password, page.UserIdentifier, page.MacAddress,
                        page.MediaDownLoadPath, page.HeartInterval, (int)page.HwController, page.IsUseProxy, page.ProxyPort,
                        (int)page.PlayLogSaveType, page.CloseTime);
                };

                Find<Button>(page, "crystalButton_apply").PerformClick();

                // The stored MAC is kept although it is not among this machine's addresses.
                Assert.Equal("localhost:8443|secret|Cloud|00-11-22-33-44-55|/srv/media|300|1|True|3128|2|22:00:00", applied);
            }
        }

        [Fact]
        public void ChoosingEnglishThenChineseOnTheConfigPageLoadsEachPackIntoThePages()
        {
            SysConfig sysData = new SysConfig();
            UC_ConfigTerminate config = new UC_ConfigTerminate(sysData, new List<string>(),
                new List<string> { "English(en)", SysConfig.DEFAULT_lANGUAGE });
            UC_ScreenConfig screen = new UC_ScreenConfig(new List<ScreenInfo> { new ScreenInfo() }, new PlaySetting(), null);
            // A GUID in "N" format gives every run its own folder, with no dashes in the name.
            string dir = Path.Combine(Path.GetTempPath(), "lang-" + Guid.NewGuid().ToString("N"));
            PlayHelper player = new PlayHelper(new List<ScreenLocationInfo> { new ScreenLocationInfo(0, 0, 64, 32) }, dir);
            System.Windows.Forms.Control[] pages = {
                new UC_DownLoadPlayProgram("mac", "pwd", dir, dir, new DateTime(), new DateTime(), true, "", "", ref player),
                new UC_UpLoadLog(new DateTime(), new DateTime(), dir),
                new UC_UpdateInfo(new UpdateInfoStruct(), dir, Path.Combine(dir, "UpdateDrataVikTC.exe"), "1.0") };
            using (Form form = Host(screen))
            {
                // The pages are added to the same form as the screen page, so UpdateLanguage on
                // the form walks them as well as ReLoadLanguage.
                form.Controls.AddRange(pages);
                // No pack is loaded yet, so the tab shows its built-in Chinese text.
                Assert.Equal("屏体1", screen.Controls.Find("tabControl_DispScreen", true)[0].Controls[0].Text);
                // SysConfig.LangPath is the Lang folder beside the running program; under the test
                // host the pack is beside the tests. FrmMain loads the pack into its whole window
                // and hands it on to the screen, programs, logs and about pages.
                string langPath = AppDomain.CurrentDomain.BaseDirectory + "\\Lang\\";
                // Selecting an item writes sysData.Language before this event fires, and the
                // handler builds the file name from it. So the handler must be attached before the
                // selection.
                config.LanguageChangedEvent += delegate
                {
                    // For "en" this gives langPath + "en\NovaNebulaTC.en.resources". The
                    // separators are backslashes whatever the platform.
                    string langFile = langPath + sysData.Language + "\\NovaNebulaTC." + sysData.Language + ".resources";
                    MultiLanguageUtils.UpdateLanguage(langFile, form);
                    screen.ReLoadLanguage(langFile);
                    ((UC_DownLoadPlayProgram)pages[0]).ReLoadLanguage(langFile);
                    ((UC_UpLoadLog)pages[1]).ReLoadLanguage(langFile);
                    ((UC_UpdateInfo)pages[2]).ReLoadLanguage(langFile);
                };

                // The combo shows "English(en)", but sysData.Language receives only the code "en".
                Find<ComboBox>(config, "comboBox_language").SelectedItem = "English(en)";

                Assert.Equal("en", sysData.Language);
                Assert.Equal("Screen1", screen.Controls.Find("tabControl_DispScreen", true)[0].Controls[0].Text);
                Assert.Equal("OK", Find<Button>(screen, "crystalButton_ok").Text);
                Assert.Equal("Offline programs", Find<System.Windows.Forms.Control>(pages[0], "tabPage3").Text);
                Assert.Equal("Refresh drives", Find<System.Windows.Forms.Control>(pages[0], "crystalButton_Refresh1").Text);
                Assert.Equal("Upload started:", Find<System.Windows.Forms.Control>(pages[1], "label_startUpLoadTimeText").Text);
                Assert.Equal("Software version", Find<System.Windows.Forms.Control>(pages[2], "doublebufferGroupBox_versionInfo").Text);
                Assert.Equal("File name", Find<DataGridView>(pages[0], "doublebufferDataGridView_schDownLoad").Columns[0].HeaderText);
                Assert.Equal("File path", Find<DataGridView>(pages[1], "doublebufferDataGridView_upLoad").Columns[5].HeaderText);
                ((UC_UpdateInfo)pages[2]).OnUpdateComplete(false, UpdateFailReason.Cancel);
                Assert.Equal("Update cancelled", Find<System.Windows.Forms.Control>(pages[2], "label_failRes").Text);

                // Chinese is a pack too, naming no text: every page falls back to its built-in Chinese.
                Find<ComboBox>(config, "comboBox_language").SelectedItem = SysConfig.DEFAULT_lANGUAGE;
                Assert.Equal("文件路径", Find<DataGridView>(pages[1], "doublebufferDataGridView_upLoad").Columns[5].HeaderText);
            }
        }

        [Fact]
        public void ScreenPageOkRaisesTheEditedRectangle()
        {
            List<ScreenInfo> screens = new List<ScreenInfo> { new ScreenInfo() };
            UC_ScreenConfig page = new UC_ScreenConfig(screens, new PlaySetting(), null);
            using (Form form = Host(page))
            {
                // The editor for screen one is the first control on the first tab page.
                UC_ScreenInfo editor = (UC_ScreenInfo)Find<TabControl>(page, "tabControl_DispScreen").TabPages[0].Controls[0];
                editor.StartX = 10;
                editor.ScreenWidth = 800;
                string raised = null;
                page.ScreenListChangedEvent += delegate
                {
                    ScreenInfo s = page.NewScreenList[0];
                    raised = s.X + "," + s.Y + "," + s.Width + "," + s.Height;
                };
                // This must be armed before the click, because PerformClick does not return until
                // the message box is closed.
                CloseMessageBoxOver(form);

                Find<Button>(page, "crystalButton_ok").PerformClick();

                // Y and Height were not edited, so they keep the defaults 0 and 1080 of a new
                // ScreenInfo.
                Assert.Equal("10,0,800,1080", raised);
                // The list handed to the page changes too, not only NewScreenList.
                Assert.Equal(800, screens[0].Width);
            }
        }

        [Fact]
        public void CameraPageCapturesTheScreenKeepsTheNewestAndUploads()
        {
            string root = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid().ToString("N"));
            // The capture folder as FrmMain builds it from ConfigDir, with a backslash in it.
            string captureDir = Path.Combine(root + "\\" + "MarsSite", "CameraCapture");
            string ftpDir = Path.Combine(root, "ftp");
            Directory.CreateDirectory(captureDir);
            Directory.CreateDirectory(ftpDir);
            // The files are dated 10, 9 and 8 days back (i - 10), all older than any capture. With
            // MaxPicCount 2, keeping the newest leaves at most old2 beside a capture.
            for (int i = 0; i < 3; i++)
            {
                File.WriteAllText(Path.Combine(captureDir, "old" + i + ".jpg"), "");
                File.SetLastWriteTime(Path.Combine(captureDir, "old" + i + ".jpg"), DateTime.Now.AddDays(i - 10));
            }
            // Binding to port 0 lets the system pick a free port. The listener is stopped so the
            // FTP server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // pyftpdlib: -i bind address, -p port, -w allow writes, -d root folder, -u and -P the
            // login. The upload URI's path therefore lands under ftpDir.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d " + ftpDir + " -u tc -P pw") { UseShellExecute = false });
            UC_CameraInfo page = null;
            try
            {
                IpCameraCaptureInfo info = new IpCameraCaptureInfo();
                info.ScreenCaptureRegion = new ScreenInfo();
                info.ScreenCaptureRegion.Width = 64;
                info.ScreenCaptureRegion.Height = 48;
                info.IsScreenCapture = true;
                info.CaptureInterval = 1;
                info.MaxPicCount = 2;
                info.UpLoadUri = new Uri("ftp://127.0.0.1:" + port + "/MAC/Pic");
                info.UpLoadUserName = "tc";
                info.UpLoadPwd = "pw";
                // The page starts from an empty capture setting. The setting with screen capture
                // on arrives afterwards through ChangeCaptureInterval.
                page = new UC_CameraInfo(new IpCameraCaptureInfo(), captureDir, root, null, new object(), false, "zh-CN");

                page.ChangeCaptureInterval(info);

                string uploaded = Path.Combine(ftpDir, "MAC", "Pic");
                Stopwatch watch = Stopwatch.StartNew();
                // Polls for up to 15 s for the first uploaded capture. The Exists test comes first
                // because GetFiles throws on a missing folder.
                while (!(Directory.Exists(uploaded) && Directory.GetFiles(uploaded, "Screen_*.jpg").Length > 0) && watch.ElapsedMilliseconds < 15000)
                {
                    Thread.Sleep(100);
                }
                // Capture is stopped before the folder is listed, so no new file lands while the
                // count is checked.
                page.CloseCamera();
                Assert.NotEmpty(Directory.GetFiles(uploaded, "Screen_*.jpg"));
                string[] kept = Directory.GetFiles(captureDir, "*.jpg").Select(Path.GetFileName).OrderBy(n => n).ToArray();
                Assert.Equal(2, kept.Length);
                Assert.StartsWith("Screen_", kept[kept.Length - 1]);
                Assert.DoesNotContain("old1.jpg", kept);
            }
            finally
            {
                // page is still null if the constructor threw.
                if (page != null)
                {
                    page.CloseCamera();
                }
                // WaitForExit makes sure the server has let go of ftpDir before the folder is
                // deleted.
                ftp.Kill();
                ftp.WaitForExit();
                Directory.Delete(root, true);
            }
        }
    }
}
