using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.DrataVik.TC;
using Nova.Runtime.Serialization;
using Nova.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Server commands through TC's main window as Program starts it: a command put into the
    /// command server stand-in's queue (or left in the local store) runs, and its reply reaches
    /// the server with a following heartbeat (the server's record shows it).
    /// </summary>
    public class CommandTests : IClassFixture<FtpServer>
    {
        private const string Mac = "00-11-22-33-44-55";
        private const string Pwd = "123456";
        /// <summary>
        /// Home and ConfigDir are the current user's real folders, and NewHome deletes parts of
        /// them.
        /// </summary>
        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        private static readonly string ConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MarsSite");
        private static readonly string Media = Path.Combine(Home, "media");
        private readonly FtpServer _ftp;

        public CommandTests(FtpServer ftp)
        {
            _ftp = ftp;
        }

        /// <summary>A fresh home whose config points TC at the server and the FTP server, heartbeat every second.</summary>
        private SysConfig NewHome(string webUrl)
        {
            // Removes the config, TC's own folder and the media folder. This way no config,
            // command, reply or log from an earlier test is carried over.
            foreach (string dir in new string[] { ConfigDir, Path.Combine(Home, "NovaNebulaTC"), Media })
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            SysConfig config = new SysConfig();
            config.WebUrl = webUrl;
            config.MacAddress = Mac;
            config.Password = Pwd;
            config.HeartBeatInterval = 1;
            config.IsEnableSsl = false;
            config.MediaDownLoadPath = Media;
            // Six '+'-separated parts: the same FTP address, user and password, given twice.
            config.downLoadDir = _ftp.Uri("dl") + "+" + FtpServer.User + "+" + FtpServer.Password + "+" + _ftp.Uri("dl") + "+" + FtpServer.User + "+" + FtpServer.Password;
            Save(config);
            return config;
        }

        private static void Save(SysConfig config)
        {
            new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), Path.Combine(ConfigDir, "config.xml")).SaveInfo(config);
        }

        private static SysConfig Saved()
        {
            return (SysConfig)new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), Path.Combine(ConfigDir, "config.xml")).LoadInfo();
        }

        private static FrmMain Start()
        {
            FrmMain form = new FrmMain();
            form.Show();
            // Handles pending window messages so the form has finished coming up before the test
            // goes on.
            Application.DoEvents();
            return form;
        }

        private static bool PumpUntil(Func<bool> done, int ms = 60000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // TC's window work runs on this thread, so waiting has to keep pumping messages.
            // Sleep(10) keeps the loop from spinning.
            while (!done() && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // done() is checked once more, so a condition met just as the time runs out still
            // counts.
            return done();
        }

        private static void Queue(CommandServer server, int id, CmdTypes type, string para)
        {
            // There is one file per command id, so queuing the same id again replaces the earlier
            // command.
            new XElement("Command", new XElement("CommandId", id), new XElement("CommandType", type), new XElement("CommandMode", "Now"),
                new XElement("CommandStatus", 0), new XElement("CommandPara", para),
                new XElement("ExecuteDateTime", DateTime.UtcNow.AddHours(1)), new XElement("OverDueDateTime", DateTime.UtcNow.AddDays(1)))
                .Save(Path.Combine(server.QueueDir, id + ".xml"));
        }

        /// <summary>The heartbeats the server recorded (none while it is writing the record).</summary>
        private static List<XElement> Beats(CommandServer server)
        {
            try
            {
                return XDocument.Load(server.RecordFile).Root.Elements("Beat").ToList();
            }
            catch (Exception)
            {
                // The record may not exist yet or may be half-written. Either way it counts as no
                // beats, and the caller simply polls again.
                return new List<XElement>();
            }
        }

        /// <summary>Waits for the reply to a command in the server's record; returns the beat that carried it.</summary>
        private static XElement ReplyBeat(CommandServer server, int id, int ms = 60000)
        {
            XElement beat = null;
            // Takes the first recorded beat that carried a reply with this id.
            PumpUntil(() => (beat = Beats(server).FirstOrDefault(b => b.Descendants("Reply").Any(r => (int)r.Element("CommandId") == id))) != null, ms);
            Assert.True(beat != null, "no reply to command " + id);
            return beat;
        }

        private static XElement Reply(CommandServer server, int id)
        {
            return ReplyBeat(server, id).Descendants("Reply").First(r => (int)r.Element("CommandId") == id);
        }

        private static XmlLocalCommandFile CommandStore()
        {
            bool loaded;
            return new XmlLocalCommandFile(Path.Combine(ConfigDir, "LocalCommand.xml"), XmlFile.XmlFileFlag.Create, out loaded);
        }

        [Fact]
        public void ReadAndSetCommandsAreRepliedAndDeliveredRepliesDropped()
        {
            using (CommandServer server = new CommandServer(Mac, Pwd))
            {
                NewHome(server.WebUrl);
                // Two server moves in one heartbeat: the later one replaces the pending earlier one, and both are answered.
                Queue(server, 21, CmdTypes.SetTerminalConfig, server.WebUrl + "+Cloud+" + Pwd + "+0");
                // Both commands point back at this same server, so TC keeps reporting to it after
                // the move.
                Queue(server, 22, CmdTypes.SetTerminalConfig, server.WebUrl + "+Cloud+" + Pwd + "+0");
                using (FrmMain form = Start())
                {
                    // These commands are queued after TC has started, so they are picked up with a
                    // heartbeat.
                    Queue(server, 1, CmdTypes.HeartBeatPeriodRead, "");
                    Queue(server, 2, CmdTypes.CleanMediasPeriodSet, "4");

                    XElement read = Reply(server, 1), set = Reply(server, 2);
                    Assert.Equal("0", read.Element("Result").Value);
                    // "1" is the heartbeat period that NewHome saved.
                    Assert.Equal("1", read.Element("Info").Value);
                    Assert.Equal("0", set.Element("Result").Value);
                    // The clean-media period "4" is stored as ClearMediaTypes.twoMonthe.
                    Assert.Equal(ClearMediaTypes.twoMonthe, Saved().ClearMediaType);
                    // The version demand queued at the first start goes out under the name the heartbeat forwards.
                    Assert.Contains(Beats(server).Descendants("Demand"), d => d.Element("Type").Value == "SoftwareSupportInfo" && d.Element("Info").Value.StartsWith("t"));
                    // Replies the server has received are dropped from the local store.
                    Assert.True(PumpUntil(() => !File.ReadAllText(Path.Combine(ConfigDir, "LocalReplyCommand.xml")).Contains("<Reply>"), 10000));
                    // Exactly one beat carried reply 1, which shows a delivered reply is not sent
                    // again.
                    Assert.Equal(1, Beats(server).Count(b => b.Descendants("Reply").Any(r => r.Element("CommandId").Value == "1")));
                    Assert.Equal("0", Reply(server, 21).Element("Result").Value);
                    Assert.Equal("0", Reply(server, 22).Element("Result").Value);
                    form.Close();
                }
            }
        }

        [Fact]
        public void ScheduleDownloadAndPlayLogUploadRunAgainstTheFtpServer()
        {
            // The media is 3000 bytes of a fixed pattern. Its lowercase hex MD5 appears in the FTP
            // file name and in the program's MediaFileMd5Code.
            byte[] media = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            string md5 = string.Concat(MD5.Create().ComputeHash(media).Select(b => b.ToString("x2")));
            _ftp.Put("dl/a." + md5 + ".jpg", media);
            _ftp.Put("dl/week.xml", Encoding.UTF8.GetBytes("<PlayProgram><Playlist><BasicPage><Window><Media Type=\"File\" Path=\"a.jpg\"><MediaMd5Code><MediaFileMd5Code>"
                + md5 + "</MediaFileMd5Code></MediaMd5Code></Media></Window></BasicPage></Playlist></PlayProgram>"));
            using (CommandServer server = new CommandServer(Mac, Pwd))
            {
                NewHome(server.WebUrl);
                // The date uses the format yyyy-M-d, with no leading zeros (for example 2024-3-5).
                // The log is dated two days back.
                string day = DateTime.Now.AddDays(-2).ToString("yyyy-M-d");
                string log = Path.Combine(Media, "MarsSite/PlayLog/Screen0/" + day + ".plylog");
                Directory.CreateDirectory(Path.GetDirectoryName(log));
                File.WriteAllText(log, "played a.jpg");
                using (FrmMain form = Start())
                {
                    Queue(server, 3, CmdTypes.DownLoadPlaySchedule, "week.xml+x+2024-1-1+0+0");
                    // The parameter holds the upload address, the user, the password, then the
                    // first and last log day.
                    Queue(server, 4, CmdTypes.UpLoadLog, _ftp.Uri("logs") + "+" + FtpServer.User + "+" + FtpServer.Password + "+" + day + "+" + day);

                    Assert.Equal("0", Reply(server, 3).Element("Result").Value);
                    Assert.Equal("0", Reply(server, 4).Element("Result").Value);
                    // The media is stored under its name with the MD5 inside it, as on the FTP
                    // server.
                    Assert.Equal(media, File.ReadAllBytes(Path.Combine(Media, "a." + md5 + ".jpg")));
                    Assert.Equal(Path.Combine(Media, "MarsSite/PlayingProgram/week/week.xml"), Saved().CurrentPlayingListPath);
                    Assert.Equal("played a.jpg", File.ReadAllText(Path.Combine(_ftp.Root, "logs/Screen0/" + day + ".plylog")));
                    // An uploaded log is removed locally.
                    Assert.False(File.Exists(log));

                    // A program that cannot be copied into its play folder leaves the playing one in place.
                    _ftp.Put("dl/day.xml", Encoding.UTF8.GetBytes("<PlayProgram><Playlist><BasicPage></BasicPage></Playlist></PlayProgram>"));
                    // A plain file named "day" sits where the play folder would go, so the program
                    // cannot be copied there.
                    File.WriteAllText(Path.Combine(Media, "MarsSite/PlayingProgram/day"), "");
                    Queue(server, 13, CmdTypes.DownLoadPlaySchedule, "day.xml+x+2024-1-1+0+0");
                    Reply(server, 13);
                    string playing = Path.Combine(Media, "MarsSite/PlayingProgram/week/week.xml");
                    // The playing path must stay unchanged for the whole 2 seconds.
                    Assert.False(PumpUntil(() => Saved().CurrentPlayingListPath != playing, 2000));
                    Assert.True(File.Exists(playing));
                    form.Close();
                }
            }
        }

        [Fact]
        public void UpdateClosesTCForTheUpdaterAndItsResultIsRepliedAtTheNextStart()
        {
            // TC looks for the updater in an Update folder beside its own folder; here a stand-in
            // that notes its arguments takes the real updater's place.
            string updateDir = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "Update");
            string tempDir = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "MarsSite_temp");
            string ran = Path.Combine(updateDir, "ran.txt");
            Directory.CreateDirectory(updateDir);
            CompilerParameters cp = new CompilerParameters();
            cp.GenerateExecutable = true;
            cp.OutputAssembly = Path.Combine(updateDir, "UpdateDrataVikTC.exe");
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(cp, "class P { static void Main(string[] a) { "
                + "System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"/ran.txt\", string.Join(\" \", a)); } }").Errors);
            // The package holds one 3-byte entry named like TC's executable.
            MemoryStream zip = new MemoryStream();
            using (ZipOutputStream zipStream = new ZipOutputStream(zip))
            {
                zipStream.PutNextEntry(new ZipEntry(Path.GetFileName(Application.ExecutablePath)));
                zipStream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            }
            byte[] package = zip.ToArray();
            _ftp.Put("dl/Update/tc.zip", package);
            try
            {
                using (CommandServer server = new CommandServer(Mac, Pwd))
                {
                    NewHome(server.WebUrl);
                    using (FrmMain form = Start())
                    {
                        // The parameter holds the package name, a version and the package's
                        // lowercase hex MD5.
                        Queue(server, 5, CmdTypes.SoftWareUpdate, "tc.zip+9.9.9+" + string.Concat(MD5.Create().ComputeHash(package).Select(b => b.ToString("x2"))));
                        // Waiting for non-empty content, not just the file, covers the moment
                        // between the file being created and being written.
                        Assert.True(PumpUntil(() => File.Exists(ran) && File.ReadAllText(ran) != ""), "the updater was not started");
                        Assert.True(form.IsDisposed);
                    }
                    // The updater receives only the language argument.
                    Assert.Equal("zh-CN", File.ReadAllText(ran));
                    // The package was unpacked into the temp folder beside the application folder.
                    Assert.True(File.Exists(Path.Combine(tempDir, Path.GetFileName(Application.ExecutablePath))));
                    DataAccessor accessor = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), Path.Combine(updateDir, "UpdateConfigInfo"));
                    UpdateDrataVikTCInfo info = (UpdateDrataVikTCInfo)accessor.LoadInfo();
                    Assert.Equal(5, info.CommandId);
                    Assert.Equal(tempDir, info.TempDirPath);
                    Assert.Equal(Application.ExecutablePath, info.ExecutePath);

                    // The updater has swapped the folders and written its result; TC starts again.
                    info.CmdRes = (int)CmdExcuteRes.Success;
                    info.CmdResInfo = "0";
                    accessor.SaveInfo(info);
                    using (FrmMain form = Start())
                    {
                        XElement reply = Reply(server, 5);
                        Assert.Equal("0", reply.Element("Result").Value);
                        Assert.StartsWith("t", reply.Element("Info").Value);
                        form.Close();
                    }
                    // After the result is replied, the result file is deleted and no command stays
                    // in the local store.
                    Assert.False(File.Exists(Path.Combine(updateDir, "UpdateConfigInfo")));
                    List<RequestCommand> left = null;
                    CommandStore().GetCommandList(ref left);
                    Assert.Empty(left);

                    // A result file that cannot be read does not stop the next start, and is removed.
                    File.WriteAllText(Path.Combine(updateDir, "UpdateConfigInfo"), "damaged");
                    using (FrmMain form = Start())
                    {
                        Assert.False(File.Exists(Path.Combine(updateDir, "UpdateConfigInfo")));
                        form.Close();
                    }
                }
            }
            finally
            {
                // These folders lie beside the application folder, outside the per-test temp
                // folders, so they are removed even when an assert fails.
                Directory.Delete(updateDir, true);
                if (Directory.Exists(tempDir))
                {
                    Directory.Delete(tempDir, true);
                }
            }
        }

        [Fact]
        public void WrongPasswordIsShownOnTheInfoPageAndLeavesDemandsUnsent()
        {
            // (An unreachable server is shown as a communication failure: TcStartTests.)
            using (CommandServer server = new CommandServer(Mac, "another"))
            {
                NewHome(server.WebUrl);
                using (FrmMain form = Start())
                {
                    Label result = (Label)form.Controls.Find("label_lastHeartBeatRes", true)[0];
                    Assert.True(PumpUntil(() => result.Text == "密码错误"), result.Text);
                    Assert.Contains(Beats(server), b => b.Attribute("errorCode").Value == "PasswordError");
                    form.Close();
                }
                bool loaded;
                List<DemandTypeModel> unsent;
                new XmlLocalDemandTypeListFile(Path.Combine(ConfigDir, "Demand/LocalDemandType.xml"), XmlFile.XmlFileFlag.Load, out loaded).GetDemandTypeList(out unsent);
                Assert.Contains(unsent, d => d.DemandType == "SoftwareSupportInfo");
            }
        }

        [Fact]
        public void FailedCommandsAreRetriedWhenDueUpToTheLimitAndAnsweredExpiredAfterTheirDeadline()
        {
            // Takes a free port and stops listening at once, so connecting to that address fails.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            string unreachable = "ftp://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/logs";
            closed.Stop();
            using (CommandServer server = new CommandServer(Mac, Pwd))
            {
                SysConfig config = NewHome(server.WebUrl);
                // Retry interval 0 makes retries due at once. With CmdRetryTime 2, command 8 runs
                // 1 + 2 = 3 times.
                config.CmdRetryInterval = 0;
                config.CmdRetryTime = 2;
                Save(config);
                string day = DateTime.Now.AddDays(-2).ToString("yyyy-M-d");
                Directory.CreateDirectory(Path.Combine(Media, "MarsSite/PlayLog/Screen0"));
                File.WriteAllText(Path.Combine(Media, "MarsSite/PlayLog/Screen0/" + day + ".plylog"), "played");
                // A command that failed once waits for its retry time; another's retry time lies past its deadline.
                DateTime retryAt = DateTime.UtcNow.AddSeconds(4);
                // These commands are written straight into the local store, as if left from an
                // earlier run.
                RequestCommand retried = new RequestCommand(6, CmdTypes.HeartBeatPeriodRead, CmdModeTypes.Marked, new CmdStatus(), "", DateTime.UtcNow, DateTime.UtcNow.AddDays(1));
                retried.RetryTime = 0;
                retried.LastFailInfo = "failed";
                retried.NextExecuteTime = retryAt;
                // Its deadline is 1 minute away but its retry is 1 hour away, so it gets the
                // expired answer instead of running again.
                RequestCommand expired = new RequestCommand(7, CmdTypes.HeartBeatPeriodRead, CmdModeTypes.Marked, new CmdStatus(), "", DateTime.UtcNow, DateTime.UtcNow.AddMinutes(1));
                expired.RetryTime = 0;
                expired.NextExecuteTime = DateTime.UtcNow.AddHours(1);
                // NewHome deleted ConfigDir, so it is made again before the store file is created
                // in it.
                Directory.CreateDirectory(ConfigDir);
                Assert.True(CommandStore().AddCommand(retried) && CommandStore().AddCommand(expired));
                using (FrmMain form = Start())
                {
                    Queue(server, 8, CmdTypes.UpLoadLog, unreachable + "+" + FtpServer.User + "+" + FtpServer.Password + "+" + day + "+" + day);
                    // No upload folder set: retried, then answered 1.
                    Queue(server, 9, CmdTypes.UploadSysLog, DateTime.Now.ToString("yyyy-MM-dd") + "+" + DateTime.Now.ToString("yyyy-MM-dd"));

                    XElement beat = ReplyBeat(server, 6);
                    // The reply's beat is no earlier than the retry time. The one-second margin
                    // allows for time resolution.
                    Assert.True(DateTime.Parse(beat.Attribute("time").Value).ToUniversalTime() >= retryAt.AddSeconds(-1));
                    Assert.Equal("0", Reply(server, 6).Element("Result").Value);
                    Assert.Equal(((int)CmdExcuteResVal.Expired).ToString(), Reply(server, 7).Element("Result").Value);
                    // Unreachable server: run once and retried CmdRetryTime times, then answered with its failure code.
                    Assert.Equal("39", Reply(server, 8).Element("Result").Value);
                    Assert.Equal("1", Reply(server, 9).Element("Result").Value);
                    form.Close();
                }
                string log = File.ReadAllText(Path.Combine(Home, "NovaNebulaTC/Log/" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
                // Splitting gives one more piece than there are matches, so 3 means three start
                // lines for command 8. The trailing space keeps ids such as 80 from matching.
                Assert.Equal(3, log.Split(new string[] { "开始执行Command，CmdId:8 " }, StringSplitOptions.None).Length - 1);
            }
        }
    }
}
