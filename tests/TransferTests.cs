using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Nova.Algorithms.CheckCodes;
using Nova.DrataVik;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.DrataVik.Player;
using Nova.DrataVik.TC;
using Nova.MediaItem;
using Nova.Studio.Codec;
using Nova.Xml;
using Nova.Xml.Files;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each transfer started through its page's own method, as FrmMain starts it, against a local
    /// FTP server; the results are the values FrmMain's handlers test.
    /// </summary>
    public class TransferTests : IClassFixture<FtpServer>, IDisposable
    {
        /// <summary>
        /// One FTP server serves every test in the class. Each test uses its own server folders
        /// ("sch", "sch2", "emg", "bad", "logs", "site") so their files do not mix.
        /// </summary>
        private readonly FtpServer _ftp;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tc-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Pages are hosted on a shown form so they have window handles. Their results come in
        /// while Wait pumps messages.
        /// </summary>
        private readonly Form _form = new Form();

        public TransferTests(FtpServer ftp)
        {
            _ftp = ftp;
            Directory.CreateDirectory(_dir);
            _form.Show();
        }

        public void Dispose()
        {
            // Disposing the form disposes every page hosted on it.
            _form.Dispose();
            Directory.Delete(_dir, true);
        }

        private T Host<T>(T page) where T : System.Windows.Forms.Control
        {
            _form.Controls.Add(page);
            // Creates the page's handle now, not on first paint.
            page.CreateControl();
            return page;
        }

        /// <summary>Pumps the page's messages until the result is there.</summary>
        private static T Wait<T>(Func<T> result) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Calls result() on every pass, so it must be cheap and change nothing. After 60 s,
            // Assert.NotNull fails the test.
            while (result() == null && watch.ElapsedMilliseconds < 60000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.NotNull(result());
            return result();
        }

        private static RequestCommand Cmd(int id, CmdTypes type, string para)
        {
            // The command is valid from now until one day ahead, both in UTC.
            return new RequestCommand(id, type, CmdModeTypes.Now, new CmdStatus(), para, DateTime.UtcNow, DateTime.UtcNow.AddDays(1));
        }

        /// <summary>Media bytes and their MD5 as the command sets it: over the first 16 bytes.</summary>
        private static byte[] Media(byte seed, out string md5)
        {
            // 5000 bytes of i * seed, wrapping at 256. With seed 3: 0, 3, 6, … 255, then 258
            // becomes 2. Different seeds give different content.
            byte[] media = Enumerable.Range(0, 5000).Select(i => (byte)(i * seed)).ToArray();
            // These settings are static. They must be set before any transfer checks an MD5, and
            // they stay set for the rest of the test process. Only the first 16 bytes count: 16
            // from offset 0.
            FileMd5Caculator.Md5CaculateMode = MD5Helper.CaculateMode.OnlyCalculateForward;
            FileMd5Caculator.Md5CaculateLength = 16;
            md5 = "";
            MD5Helper.CreateMD5(media, 0, 16, ref md5);
            return media;
        }

        /// <summary>
        /// Path holds the bare name. On the server and on disk the file is name.md5.ext, e.g.
        /// "a.jpg" with MD5 m is "a.m.jpg".
        /// </summary>
        private static string MediaXml(string name, string md5, string type = "File")
        {
            return "<Window><Media Type=\"" + type + "\" Path=\"" + name + "\"><MediaMd5Code><MediaFileMd5Code>" + md5
                + "</MediaFileMd5Code></MediaMd5Code></Media></Window>";
        }

        #region 排期

        private ListTransmiteCompleteEventArgs DownLoadPlayProgram(UC_DownLoadPlayProgram page, Uri dir, bool cancel)
        {
            ListTransmiteCompleteEventArgs done = null;
            ListTransmiteCompleteEventHnadler handler = (s, e) => done = e;
            page.DownLoadPlayProgramCompleteEvent += handler;
            RequestCommand cmd = Cmd(11, CmdTypes.DownLoadPlaySchedule, "week.xml+x+2024-1-1+16+1");
            page.DownLoadPlayProgram("week.xml", dir, FtpServer.User, FtpServer.Password, Path.Combine(_dir, "list"), Path.Combine(_dir, "media"), cmd, false);
            // Cancelling straight after the start, before any result, must end the download as
            // Cancelled.
            if (cancel)
            {
                page.CancelDownLoadPlayProgram();
            }
            Wait(() => done);
            page.DownLoadPlayProgramCompleteEvent -= handler;
            // The completion carries back the very command object that was passed in.
            Assert.Same(cmd, done.Token);
            Assert.False(page.IsDownLoading);
            return done;
        }

        private UC_DownLoadPlayProgram PlayProgramPage()
        {
            PlayHelper player = new PlayHelper(new List<ScreenLocationInfo> { new ScreenLocationInfo(0, 0, 64, 32) }, _dir);
            return Host(new UC_DownLoadPlayProgram("mac", "pwd", Path.Combine(_dir, "media"), Path.Combine(_dir, "list"),
                new DateTime(), new DateTime(), true, "", "", ref player));
        }

        [Fact]
        public void ScheduleDownloadBringsTheProgramAndBothMediaIntoPlace()
        {
            string md5a, md5b;
            byte[] a = Media(3, out md5a), b = Media(7, out md5b);
            _ftp.Put("sch/a." + md5a + ".jpg", a);
            _ftp.Put("sch/b." + md5b + ".mp4", b);
            _ftp.Put("sch/week.xml", Encoding.UTF8.GetBytes("<PlayProgram><Playlist><BasicPage>" + MediaXml("a.jpg", md5a)
                + "</BasicPage></Playlist><Playlist><GlobalPage>" + MediaXml("b.mp4", md5b, "StaticFile") + "</GlobalPage></Playlist></PlayProgram>"));
            UC_DownLoadPlayProgram page = PlayProgramPage();

            ListTransmiteCompleteEventArgs done = DownLoadPlayProgram(page, _ftp.Uri("sch"), false);

            Assert.Equal(ListTransmiteRes.Success, done.TransmiteRes);
            Assert.Equal("week.xml", done.ListName);
            string mediaA = Path.Combine(done.MediaSaveDir, "a." + md5a + ".jpg"), mediaB = Path.Combine(done.MediaSaveDir, "b." + md5b + ".mp4");
            Assert.Equal(a, File.ReadAllBytes(mediaA));
            Assert.Equal(b, File.ReadAllBytes(mediaB));

            // FrmMain's success handler copies the program into its play folder and points it at the media.
            string playing = Path.Combine(_dir, "playing", "week", "week.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(playing));
            File.Copy(Path.Combine(done.ListSaveDir, done.ListName), playing);
            Assert.True(page.ModifyPlayProgramMediaPath(playing, done.MediaSaveDir));
            bool ok = false;
            List<string> files;
            Assert.True(new PlayProgramXml(playing, XmlFile.XmlFileFlag.File, ref ok).GetAllFileListInPlaylist(out files));
            Assert.Equal(new[] { mediaA, mediaB }, files);
        }

        [Fact]
        public void ScheduleDownloadGoesToTheBackupServerWhenTheServerIsUnreachableAndAnswersACancel()
        {
            UC_DownLoadPlayProgram page = PlayProgramPage();
            // A port just freed: connections are refused, and the download reports ConnServerErr.
            System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            Uri unreachable = new Uri("ftp://127.0.0.1:" + ((System.Net.IPEndPoint)closed.LocalEndpoint).Port + "/sch");
            closed.Stop();

            Assert.Equal(ListTransmiteRes.ConnServerErr, DownLoadPlayProgram(page, unreachable, false).TransmiteRes);
            Assert.Equal(ListTransmiteRes.Cancelled, DownLoadPlayProgram(page, _ftp.Uri("sch"), true).TransmiteRes);

            // A newer command while one runs cancels it and runs next; afterwards no command is current.
            _ftp.Put("sch2/week.xml", Encoding.UTF8.GetBytes("<PlayProgram><Playlist><BasicPage></BasicPage></Playlist></PlayProgram>"));
            List<ListTransmiteCompleteEventArgs> ends = new List<ListTransmiteCompleteEventArgs>();
            page.DownLoadPlayProgramCompleteEvent += (s, e) => ends.Add(e);
            RequestCommand first = Cmd(12, CmdTypes.DownLoadPlaySchedule, "week.xml+x+2024-1-1+0+0"), second = Cmd(13, CmdTypes.DownLoadPlaySchedule, "week.xml+x+2024-1-1+0+0");
            // The second command starts while the first is still running.
            foreach (RequestCommand cmd in new[] { first, second })
            {
                page.DownLoadPlayProgram("week.xml", _ftp.Uri("sch2"), FtpServer.User, FtpServer.Password, Path.Combine(_dir, "list"), Path.Combine(_dir, "media"), cmd, false);
            }
            Wait(() => ends.Count == 2 ? ends : null);
            // Both completions arrive, in command order: the first cancelled, the second
            // successful.
            Assert.Equal(new object[] { first, second }, ends.Select(e => e.Token));
            Assert.Equal(ListTransmiteRes.Cancelled, ends[0].TransmiteRes);
            Assert.Equal(ListTransmiteRes.Success, ends[1].TransmiteRes);
            // Once both have ended, no command is left current.
            Assert.Null(page.CurrentDownLoadingCommand);
        }

        #endregion

        #region 紧急播放列表

        private DownLoadCompleteEventArgs DownLoadPlaylist(UC_DownLoadPlaylist page, string dir, string password, string listDir, string mediaDir)
        {
            DownLoadCompleteEventArgs done = null;
            DownLoadCompleteEventHandler handler = (s, e) => done = e;
            page.DownLoadCompleteEvent += handler;
            RequestCommand cmd = Cmd(7, CmdTypes.DownLoadPlaylist, "");
            page.DownLoadPlaylist("emg.xml", _ftp.Uri(dir), FtpServer.User, password, listDir, mediaDir, cmd, false);
            Wait(() => done);
            page.DownLoadCompleteEvent -= handler;
            Assert.Same(cmd, done.Token);
            return done;
        }

        [Fact]
        public void PlaylistDownloadBringsTheListAndItsMediaAndThenPointsTheListAtThem()
        {
            string md5;
            byte[] media = Media(3, out md5);
            _ftp.Put("emg/a." + md5 + ".jpg", media);
            _ftp.Put("emg/emg.xml", Encoding.UTF8.GetBytes("<Playlist><BasicPage>" + MediaXml("a.jpg", md5) + "</BasicPage></Playlist>"));
            string listDir = Path.Combine(_dir, "list"), mediaDir = Path.Combine(_dir, "media");
            UC_DownLoadPlaylist page = Host(new UC_DownLoadPlaylist(new DateTime(), new DateTime(), true, "", ""));

            DownLoadCompleteEventArgs done = DownLoadPlaylist(page, "emg", FtpServer.Password, listDir, mediaDir);

            Assert.Equal(DownLoadPlayListResInfo.DownLoadSucceed, done.DownLoadInfo);
            Assert.Equal("emg.xml", done.ListName);
            Assert.False(page.IsDownLoading);
            string localMedia = Path.Combine(mediaDir, "a." + md5 + ".jpg");
            Assert.Equal(media, File.ReadAllBytes(localMedia));

            // FrmMain's success handler then points the list at the downloaded media.
            string list = Path.Combine(listDir, "emg.xml");
            Assert.True(page.ModifyPlaylistMediaPath(list, mediaDir));
            bool ok = false;
            IMedia item;
            // Reads back the first media item. Its path now names the local file, and its MD5
            // object is kept.
            Assert.True(new PagePlaylistFile(list, XmlFile.XmlFileFlag.UTF8, ref ok).BasicPage_GetMediaItemInWindow(0, 0, 0, typeof(MediaMd5Code), out item));
            Assert.Equal(localMedia, ((FileMedia)item).Path);
            Assert.Equal(md5, ((MediaMd5Code)((FileMedia)item).CustomObj).MediaFileMd5Code);

            // A second request while one runs waits and runs once that one has ended.
            _ftp.Put("emg/emg2.xml", Encoding.UTF8.GetBytes("<Playlist><BasicPage>" + MediaXml("a.jpg", md5) + "</BasicPage></Playlist>"));
            List<DownLoadCompleteEventArgs> ends = new List<DownLoadCompleteEventArgs>();
            page.DownLoadCompleteEvent += (s, e) => ends.Add(e);
            RequestCommand first = Cmd(8, CmdTypes.DownLoadPlaylist, ""), second = Cmd(9, CmdTypes.DownLoadPlaylist, "");
            // Started back to back. Unlike the schedule download, both lists succeed, in order.
            page.DownLoadPlaylist("emg.xml", _ftp.Uri("emg"), FtpServer.User, FtpServer.Password, listDir, mediaDir, first, false);
            page.DownLoadPlaylist("emg2.xml", _ftp.Uri("emg"), FtpServer.User, FtpServer.Password, listDir, mediaDir, second, false);
            Wait(() => ends.Count == 2 ? ends : null);
            Assert.Equal(new object[] { first, second }, ends.Select(e => e.Token));
            Assert.Equal(new[] { "emg.xml", "emg2.xml" }, ends.Select(e => e.ListName));
            Assert.All(ends, e => Assert.Equal(DownLoadPlayListResInfo.DownLoadSucceed, e.DownLoadInfo));
            Assert.True(File.Exists(Path.Combine(listDir, "emg2.xml")));
            Assert.False(page.IsDownLoading);
            Assert.Null(page.CurrentDownLoadingCommand);
        }

        [Fact]
        public void PlaylistDownloadFailuresAreReportedAsFrmMainRepliesThem()
        {
            string md5;
            byte[] media = Media(5, out md5);
            // Reversed bytes put the tail of the media first, so the first 16 bytes, and with them
            // the MD5, no longer match.
            _ftp.Put("bad/a." + md5 + ".jpg", media.Reverse().ToArray());
            _ftp.Put("bad/emg.xml", Encoding.UTF8.GetBytes("<Playlist><GlobalPage>" + MediaXml("a.jpg", md5) + "</GlobalPage></Playlist>"));
            string listDir = Path.Combine(_dir, "list"), mediaDir = Path.Combine(_dir, "media");
            UC_DownLoadPlaylist page = Host(new UC_DownLoadPlaylist(new DateTime(), new DateTime(), true, "", ""));

            // A wrong password is reported before the list is even looked for.
            Assert.Equal(DownLoadPlayListResInfo.WrongUserNameOrPwd, DownLoadPlaylist(page, "bad", "wrong", listDir, mediaDir).DownLoadInfo);
            // Folder "none" was never put on the server.
            Assert.Equal(DownLoadPlayListResInfo.ListNotExistInServer, DownLoadPlaylist(page, "none", FtpServer.Password, listDir, mediaDir).DownLoadInfo);
            Assert.Equal(DownLoadPlayListResInfo.MediaMD5Err, DownLoadPlaylist(page, "bad", FtpServer.Password, listDir, mediaDir).DownLoadInfo);
            // A media file that fails its MD5 check is not left in the media folder.
            Assert.False(File.Exists(Path.Combine(mediaDir, "a." + md5 + ".jpg")));
        }

        #endregion

        #region 播放日志、系统日志

        private static string LogName(DateTime date)
        {
            // No zero padding: 5 January 2024 gives "2024-1-5.plylog".
            return date.Year + "-" + date.Month + "-" + date.Day + ".plylog";
        }

        private UpLoadLogCompleteEventArgs UpLoadLog(UC_UpLoadLog page, string password, DateTime start, DateTime end, string logDir, RequestCommand cmd)
        {
            UpLoadLogCompleteEventArgs done = null;
            UpLoadLogCompleteEventHandler handler = (s, e) => done = e;
            page.UpLoadCompleteEvent += handler;
            page.UpLoadLog(_ftp.Uri("logs/MAC/PlayLog"), FtpServer.User, password, start, end, logDir, cmd, false);
            Wait(() => done);
            page.UpLoadCompleteEvent -= handler;
            Assert.Same(cmd, done.Token);
            Assert.False(page.IsUpLoadingLog);
            return done;
        }

        [Fact]
        public void PlayLogUploadSendsTheLogsOfTheDateRangePerScreen()
        {
            string logDir = Path.Combine(_dir, "PlayLog");
            // The range is 3 and 2 days back. The logs from 10 days back and today lie outside it.
            DateTime first = DateTime.Today.AddDays(-3), last = DateTime.Today.AddDays(-2);
            List<string> inRange = new List<string>();
            foreach (DateTime day in new[] { DateTime.Today.AddDays(-10), first, last, DateTime.Today })
            {
                string log = Path.Combine(logDir, "Screen1", LogName(day));
                Directory.CreateDirectory(Path.GetDirectoryName(log));
                File.WriteAllText(log, "played " + day);
                if (day == first || day == last)
                {
                    inRange.Add(log);
                }
            }
            // Screen2 holds only the last day's log, so inRange[2] is its path.
            inRange.Add(Path.Combine(logDir, "Screen2", LogName(last)));
            Directory.CreateDirectory(Path.Combine(logDir, "Screen2"));
            File.WriteAllText(inRange[2], "screen 2");
            UC_UpLoadLog page = Host(new UC_UpLoadLog(new DateTime(), new DateTime(), Path.Combine(_dir, "temp")));
            RequestCommand cmd = Cmd(8, CmdTypes.UpLoadLog, "");

            // The range runs from 20:00 on the first day to 01:00 on the last. Both days' whole
            // logs are still sent, so days are matched by date, not by time.
            UpLoadLogCompleteEventArgs done = UpLoadLog(page, FtpServer.Password, first.AddHours(20), last.AddHours(1), logDir, cmd);

            Assert.Equal(PlayLogUpLoadResInfo.OK, done.UpLoadResInfo);
            Assert.Equal(inRange.OrderBy(p => p), done.LogList.OrderBy(p => p));
            string serverDir = Path.Combine(_ftp.Root, "logs", "MAC", "PlayLog");
            Assert.Equal(new[] { LogName(first), LogName(last) }.OrderBy(n => n), Directory.GetFiles(Path.Combine(serverDir, "Screen1")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("screen 2", File.ReadAllText(Path.Combine(serverDir, "Screen2", LogName(last))));
        }

        [Fact]
        public void PlayLogUploadFailuresAreReportedAsFrmMainRepliesThem()
        {
            string logDir = Path.Combine(_dir, "PlayLog");
            Directory.CreateDirectory(Path.Combine(logDir, "Screen1"));
            File.WriteAllText(Path.Combine(logDir, "Screen1", LogName(DateTime.Today.AddDays(-1))), "x");
            UC_UpLoadLog page = Host(new UC_UpLoadLog(new DateTime(), new DateTime(), Path.Combine(_dir, "temp")));

            Assert.Equal(PlayLogUpLoadResInfo.WrongUserNameOrPwd,
                UpLoadLog(page, "wrong", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(-1), logDir, null).UpLoadResInfo);
            // The only log is 1 day back, outside 9 to 2 days back. LogList comes back empty, not
            // null.
            UpLoadLogCompleteEventArgs none = UpLoadLog(page, FtpServer.Password, DateTime.Today.AddDays(-9), DateTime.Today.AddDays(-2), logDir, null);
            Assert.Equal(PlayLogUpLoadResInfo.NoLogInSpecifiedTimeSpan, none.UpLoadResInfo);
            Assert.Empty(none.LogList);
        }

        private FileSetTransmiteCompleteEventArgs UpLoadSysLog(List<string> files, string password, RequestCommand cmd)
        {
            FileSetUpLoader upLoader = new FileSetUpLoader(_ftp.Uri("logs/MAC/SysLog"), FtpServer.User, password, Encoding.UTF8);
            // The local server offers no TLS.
            upLoader.IsEnableSsl = false;
            FileSetTransmiteCompleteEventArgs done = null;
            upLoader.FileSetUpLoadCompleteEvent += (s, e) => done = e;
            upLoader.UpLoadFileSet(files, ".temp", false, true, cmd);
            Wait(() => done);
            Assert.Same(cmd, done.Token);
            return done;
        }

        [Fact]
        public void SystemLogUploadPutsEveryFileUnderItsOwnName()
        {
            List<string> files = new List<string> { Path.Combine(_dir, "error.text"), Path.Combine(_dir, "20240105.log") };
            File.WriteAllText(files[0], "errors");
            File.WriteAllText(files[1], "operations");
            RequestCommand cmd = Cmd(9, CmdTypes.UploadSysLog, "");

            Assert.Equal(FileSetTransmiteRes.Succeed, UpLoadSysLog(files, FtpServer.Password, cmd).TransmiteRes);

            string serverDir = Path.Combine(_ftp.Root, "logs", "MAC", "SysLog");
            // Exactly two names are on the server, so no ".temp" file remains after the upload.
            Assert.Equal(new[] { "20240105.log", "error.text" }, Directory.GetFiles(serverDir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("operations", File.ReadAllText(Path.Combine(serverDir, "20240105.log")));
            // Uploading leaves the local files in place.
            Assert.True(File.Exists(files[0]));
            Assert.Equal(FileSetTransmiteRes.WrongUserNameOrPwd, UpLoadSysLog(files, "wrong", cmd).TransmiteRes);
        }

        #endregion

        #region 软件更新

        /// <summary>
        /// A field, because each page's handler is attached once and BeginUpdate clears it before
        /// every run.
        /// </summary>
        private UpdateCompleteEventArgs _updateDone;

        private UC_UpdateInfo UpdatePage(string tempDir)
        {
            string updater = Path.Combine(_dir, "UpdateDrataVikTC.exe");
            File.WriteAllText(updater, "");
            UC_UpdateInfo page = Host(new UC_UpdateInfo(new UpdateInfoStruct(), tempDir, updater, "1.0"));
            page.UpdateCompleteEvent += (s, e) => _updateDone = e;
            return page;
        }

        private UpdateCompleteEventArgs BeginUpdate(UC_UpdateInfo page, string file, string md5, string password)
        {
            _updateDone = null;
            RequestCommand cmd = Cmd(10, CmdTypes.SoftWareUpdate, file + "+9.9.9.9+" + md5);
            page.BeginUpdate(cmd, _ftp.Uri("site"), FtpServer.User, password);
            // Waits until the event has fired and UpdateCmd is cleared. Otherwise the next
            // BeginUpdate on this page would count as a second command during a running one.
            Wait(() => page.UpdateCmd == null ? _updateDone : null);
            Assert.Same(cmd, _updateDone.UpdateCmd);
            return _updateDone;
        }

        /// <summary>Puts a zip of the given files on the server and gives its MD5.</summary>
        private string PutPackage(string name, params string[] files)
        {
            string source = Path.Combine(_dir, "pkg-" + name);
            foreach (string file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(source, file)));
                File.WriteAllText(Path.Combine(source, file), file);
            }
            string zip = Path.Combine(_dir, name);
            // Recurses with an empty filter, so every file under source goes into the zip with its
            // relative path.
            new FastZip().CreateZip(zip, source, true, "");
            _ftp.Put("site/Update/" + name, File.ReadAllBytes(zip));
            string md5 = "";
            MD5Helper.CreateMD5(zip, ref md5);
            return md5;
        }

        [Fact]
        public void UpdatePackageIsDownloadedCheckedAndUnpacked()
        {
            // The package must hold a file named like the running program. Without it the update
            // ends with ExeNotExist (below).
            string exe = Path.GetFileName(Application.ExecutablePath);
            string md5 = PutPackage("tc.zip", exe, "Lang/zh-CN.resources");
            string temp = Path.Combine(_dir, "UpdateTemp");

            UpdateCompleteEventArgs done = BeginUpdate(UpdatePage(temp), "tc.zip", md5, FtpServer.Password);

            Assert.True(done.IsUpdateOk);
            Assert.Equal(UpdateFailReason.UpdateOK, done.FailReason);
            Assert.Equal(exe, File.ReadAllText(Path.Combine(temp, exe)));
            Assert.True(File.Exists(Path.Combine(temp, "Lang", "zh-CN.resources")));
            // The downloaded zip is removed once it has been unpacked.
            Assert.False(File.Exists(Path.Combine(temp, "tc.zip")));

            // A second command while one runs cancels it, and runs once that one has ended.
            UC_UpdateInfo page = Host(new UC_UpdateInfo(new UpdateInfoStruct(), Path.Combine(_dir, "UpdateTemp2"), Path.Combine(_dir, "UpdateDrataVikTC.exe"), "1.0"));
            List<UpdateCompleteEventArgs> ends = new List<UpdateCompleteEventArgs>();
            // The list is written and read under one lock, because completions need not come on
            // the test thread.
            page.UpdateCompleteEvent += (s, e) => { lock (ends) ends.Add(e); };
            RequestCommand first = Cmd(12, CmdTypes.SoftWareUpdate, "tc.zip+9.9.9.9+" + md5), second = Cmd(13, CmdTypes.SoftWareUpdate, "tc.zip+9.9.9.9+" + md5);
            page.BeginUpdate(first, _ftp.Uri("site"), FtpServer.User, FtpServer.Password);
            page.BeginUpdate(second, _ftp.Uri("site"), FtpServer.User, FtpServer.Password);
            Wait(() => { lock (ends) return ends.Count == 2 && page.UpdateCmd == null ? ends : null; });
            Assert.Equal(new object[] { first, second }, ends.Select(e => e.UpdateCmd));
            // The first command is cancelled by the second, which then runs to success.
            Assert.Equal(UpdateFailReason.Cancel, ends[0].FailReason);
            Assert.Equal(UpdateFailReason.UpdateOK, ends[1].FailReason);
        }

        [Fact]
        public void UpdateFailuresGiveTheReasonsFrmMainRetriesOrReplies()
        {
            string md5 = PutPackage("tc.zip", Path.GetFileName(Application.ExecutablePath));
            string noExeMd5 = PutPackage("noexe.zip", "readme.txt");
            UC_UpdateInfo page = UpdatePage(Path.Combine(_dir, "UpdateTemp"));

            // A well-formed MD5 that does not match the package.
            UpdateCompleteEventArgs done = BeginUpdate(page, "tc.zip", "0123456789abcdef0123456789abcdef", FtpServer.Password);
            Assert.False(done.IsUpdateOk);
            Assert.Equal(UpdateFailReason.MD5Err, done.FailReason);
            Assert.Equal(UpdateFailReason.CannotFindDownLoadFile, BeginUpdate(page, "none.zip", md5, FtpServer.Password).FailReason);
            Assert.Equal(UpdateFailReason.UserNameOrPwdErr, BeginUpdate(page, "tc.zip", md5, "wrong").FailReason);
            done = BeginUpdate(page, "noexe.zip", noExeMd5, FtpServer.Password);
            Assert.False(done.IsUpdateOk);
            Assert.Equal(UpdateFailReason.ExeNotExist, done.FailReason);
            // A temp folder that cannot be made ends the update as a download error.
            string notAFolder = Path.Combine(_dir, "file");
            File.WriteAllText(notAFolder, "");
            // The temp folder would sit under a file, so it cannot be created.
            Assert.Equal(UpdateFailReason.DownloadErr, BeginUpdate(UpdatePage(Path.Combine(notAFolder, "UpdateTemp")), "tc.zip", md5, FtpServer.Password).FailReason);
        }

        #endregion
    }
}
