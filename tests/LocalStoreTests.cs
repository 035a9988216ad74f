using System;
using System.Collections.Generic;
using System.IO;
using Nova.DrataVik;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.DrataVik.TC;
using Nova.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The local XML stores as FrmMain opens them at start-up: load, and on failure delete and create.
    /// </summary>
    public class LocalStoreTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "stores-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// DateTimeKind.Utc is set so the tests can check that the stores keep the kind as well as
        /// the value.
        /// </summary>
        private static readonly DateTime Exec = new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc);

        public void Dispose()
        {
            if (Directory.Exists(_dir))
            {
                Directory.Delete(_dir, true);
            }
        }

        private string StorePath(string name)
        {
            return Path.Combine(_dir, "MarsSite", name);
        }

        /// <summary>
        /// loaded reports only whether Load succeeded, not Create. A false value therefore means
        /// the store was recreated empty.
        /// </summary>
        private static XmlLocalCommandFile OpenCommandFile(string path, out bool loaded)
        {
            XmlLocalCommandFile file = new XmlLocalCommandFile(path, XmlFile.XmlFileFlag.Load, out loaded);
            if (!loaded)
            {
                File.Delete(path);
                bool created;
                file = new XmlLocalCommandFile(path, XmlFile.XmlFileFlag.Create, out created);
            }
            return file;
        }

        [Fact]
        public void CommandIsStoredModifiedReloadedAfterRestartAndDeleted()
        {
            string path = StorePath("LocalCommand.xml");
            bool loaded;
            XmlLocalCommandFile file = OpenCommandFile(path, out loaded);
            // No file exists yet, so Load fails and Create writes a new store. Create also makes
            // the MarsSite folder, which nothing else creates.
            Assert.False(loaded);
            Assert.True(File.Exists(path));
            RequestCommand cmd = new RequestCommand(5, CmdTypes.SoftWareUpdate, CmdModeTypes.Daily, (CmdStatus)1, "tc.zip+1.2+md5", Exec, Exec.AddDays(3));
            Assert.True(file.AddCommand(cmd));
            Assert.True(file.AddCommand(new RequestCommand(6, CmdTypes.ReadScrResolution, CmdModeTypes.Now, 0, "", Exec, Exec.AddDays(1))));
            // Runtime state that ModifyCommand must persist along with the original fields.
            cmd.IsExecuting = true;
            cmd.RetryTime = 2;
            cmd.LastFailInfo = UpdateFailReason.DownLoadOvertime.ToString();
            cmd.NextExecuteTime = Exec.AddMinutes(30);
            Assert.True(file.ModifyCommand(5, cmd));
            // An unknown id returns false.
            Assert.False(file.ModifyCommand(99, cmd));

            // Reopening from disk stands in for a restart.
            file = OpenCommandFile(path, out loaded);
            Assert.True(loaded);
            List<RequestCommand> list = null;
            Assert.True(file.GetCommandList(ref list));
            Assert.Equal(2, list.Count);
            // Commands come back in the order they were added.
            RequestCommand read = list[0];
            Assert.Equal(5, read.CommandId);
            Assert.Equal(CmdTypes.SoftWareUpdate, read.CommandType);
            Assert.Equal(CmdModeTypes.Daily, read.CommandMode);
            Assert.Equal((CmdStatus)1, read.CommandStatus);
            Assert.Equal("tc.zip+1.2+md5", read.CommandPara);
            Assert.Equal(Exec, read.ExecuteDateTime);
            Assert.Equal(DateTimeKind.Utc, read.ExecuteDateTime.Kind);
            Assert.Equal(Exec.AddDays(3), read.OverDueDateTime);
            Assert.Equal(Exec.AddMinutes(30), read.NextExecuteTime);
            Assert.True(read.IsExecuting);
            Assert.Equal(2, read.RetryTime);
            Assert.Equal("DownLoadOvertime", read.LastFailInfo);
            // RetryTime and LastFailInfo were never set for command 6, so they read back as -1 and
            // null.
            Assert.Equal(-1, list[1].RetryTime);
            Assert.Null(list[1].LastFailInfo);

            Assert.True(file.DeleteCommandById(5));
            // A second delete of the same id returns false because the entry is already gone.
            Assert.False(file.DeleteCommandById(5));
            OpenCommandFile(path, out loaded).GetCommandList(ref list);
            Assert.Equal(6, Assert.Single(list).CommandId);
        }

        [Fact]
        public void DamagedStoreIsDetected()
        {
            string path = StorePath("LocalCommand.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The XML is truncated mid-element, so Load fails and the helper recreates the store.
            File.WriteAllText(path, "<CommandList><Command><CommandId>1</Comm");
            bool loaded;
            XmlLocalCommandFile file = OpenCommandFile(path, out loaded);
            Assert.False(loaded);
            List<RequestCommand> list = null;
            // A recreated store lists successfully, with no entries.
            Assert.True(file.GetCommandList(ref list));
            Assert.Empty(list);

            // Another store's file is not taken for this one.
            string replyPath = StorePath("LocalReply.xml");
            // The reply store writes a well-formed file, yet loading it as a command store must
            // still fail.
            new XmlLocalReplyCmdFile(replyPath, XmlFile.XmlFileFlag.Create, out loaded);
            new XmlLocalCommandFile(replyPath, XmlFile.XmlFileFlag.Load, out loaded);
            Assert.False(loaded);

            // A record that cannot be read makes the list fail.
            File.WriteAllText(path, "<CommandList><Command><CommandId>1</CommandId><CommandType>NoSuchType</CommandType></Command></CommandList>");
            file = OpenCommandFile(path, out loaded);
            Assert.True(loaded);
            Assert.False(file.GetCommandList(ref list));
        }

        [Fact]
        public void DemandsKeepTheLatestOfEachTypeUntilSent()
        {
            string path = StorePath("DemandType.xml");
            bool loaded;
            XmlLocalDemandTypeListFile file = new XmlLocalDemandTypeListFile(path, XmlFile.XmlFileFlag.Create, out loaded);
            Assert.True(file.AddDemandType(DemandTypes.ResulotionInfo.ToString(), false, "old"));
            // Adding the same demand type again replaces its info, so two types give two entries
            // and "old" is gone.
            Assert.True(file.AddDemandType(DemandTypes.ResulotionInfo.ToString(), false, "new"));
            Assert.True(file.AddDemandType(DemandTypes.SoftwareSupportInfo.ToString(), false, "1.0"));
            List<DemandTypeModel> list;
            file.GetDemandTypeList(out list);
            Assert.Equal(2, list.Count);
            DemandTypeModel resolution = list.Find(d => d.DemandType == DemandTypes.ResulotionInfo.ToString());
            Assert.Equal("new", resolution.DemandInfo);

            // SendSuc is a string, so it is set to the text of true.
            resolution.SendSuc = true.ToString();
            Assert.True(file.ModifyDemandType(resolution));
            // After reload, only the demand not marked as sent is listed.
            new XmlLocalDemandTypeListFile(path, XmlFile.XmlFileFlag.Load, out loaded).GetDemandTypeList(out list);
            Assert.True(loaded);
            Assert.Equal("1.0", Assert.Single(list).DemandInfo);
        }

        [Fact]
        public void EmergencyEntriesAndRepliesSurviveRestart()
        {
            string path = StorePath("EmergencyList.xml");
            bool loaded;
            EmergencyPlayParser emergency = new EmergencyPlayParser(path, XmlFile.XmlFileFlag.Create, out loaded);
            Assert.True(emergency.AddEmergency(new EmergencyModel(1, "/a.plst", "/media", Exec, TimeSpan.FromMinutes(10))));
            Assert.True(emergency.AddEmergency(new EmergencyModel(2, "/b.plst", "/media", Exec.AddHours(1), TimeSpan.FromSeconds(90))));
            Assert.True(emergency.DeleteEmergencyById(1));
            List<EmergencyModel> entries = null;
            // Read opens the existing file to list its entries.
            Assert.True(new EmergencyPlayParser(path, XmlFile.XmlFileFlag.Read, out loaded).GetEmergencyList(ref entries));
            EmergencyModel entry = Assert.Single(entries);
            Assert.Equal(2, entry.EmergencyId);
            Assert.Equal("/b.plst", entry.PlayPath);
            Assert.Equal(Exec.AddHours(1), entry.ExecutDateTime);
            Assert.Equal(TimeSpan.FromSeconds(90), entry.PlyDuration);

            string replyPath = StorePath("LocalReply.xml");
            XmlLocalReplyCmdFile replies = new XmlLocalReplyCmdFile(replyPath, XmlFile.XmlFileFlag.Create, out loaded);
            // CmdResInfo.Failed is stored as 1. The XML-looking info text comes back as the same
            // string.
            replies.AddCommand(new ReplyCommand(5, CmdResInfo.Failed, "<screenList />"));
            List<ReplyCommand> replyList = null;
            new XmlLocalReplyCmdFile(replyPath, XmlFile.XmlFileFlag.Load, out loaded).GetCommandList(ref replyList);
            ReplyCommand reply = Assert.Single(replyList);
            Assert.Equal(5, reply.CommandId);
            Assert.Equal(1, reply.cmdExcuteRes);
            Assert.Equal("<screenList />", reply.cmdExcuteResInfo);
        }

        [Fact]
        public void ResolutionReplyListsEveryScreen()
        {
            ScrResolutionReplyData data = new ScrResolutionReplyData();
            Assert.True(data.AddScreenInfo(0, 0, 1920, 1080));
            Assert.True(data.AddScreenInfo(1920, 0, 1280, 720));
            // The exact string has no declaration and no whitespace, and the screens appear in the
            // order they were added.
            Assert.Equal("<screenList><screen><x>0</x><y>0</y><width>1920</width><height>1080</height></screen>"
                + "<screen><x>1920</x><y>0</y><width>1280</width><height>720</height></screen></screenList>", data.GetXmlString());
        }
    }
}
