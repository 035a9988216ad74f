using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Nova.DrataVik.TC;
using Nova.Runtime.Serialization;
using Xunit;

namespace Tests
{
    public class DataAccessorTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, and Dispose
        /// removes that folder with everything in it.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "accessor-" + Guid.NewGuid().ToString("N"), "UpdateConfigInfo");

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(_path), true);
        }

        private DataAccessor Accessor()
        {
            return new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), _path);
        }

        [Fact]
        public void HandOffRoundTripsWithItsType()
        {
            UpdateDrataVikTCInfo info = new UpdateDrataVikTCInfo();
            info.CommandId = 3;
            info.CmdPara = "tc.zip+1.2+abc";
            info.ExecuteTime = new DateTime(2026, 12, 1, 8, 0, 0);
            info.ExecutePath = "/opt/MarsSite/NovaDrataVikTC.exe";

            Accessor().SaveInfo(info);
            UpdateDrataVikTCInfo read = Accessor().LoadInfo() as UpdateDrataVikTCInfo;

            Assert.NotNull(read);
            Assert.Equal(3, read.CommandId);
            Assert.Equal("tc.zip+1.2+abc", read.CmdPara);
            Assert.Equal(info.ExecuteTime, read.ExecuteTime);
            Assert.Equal(info.ExecutePath, read.ExecutePath);
            // CmdRes and CmdResInfo were never set, so a plain round trip reads them back as -1
            // and null.
            Assert.Equal(-1, read.CmdRes);
            Assert.Null(read.CmdResInfo);
        }

        [Fact]
        public void LoadInfoIsNullForMissingOrDamagedFile()
        {
            Assert.Null(Accessor().LoadInfo());
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            // The root element is never closed, so the file is not well-formed XML and LoadInfo
            // must give null instead of throwing.
            File.WriteAllText(_path, "<UpdateDrataVikTCInfo>");
            Assert.Null(Accessor().LoadInfo());
        }

        [Fact]
        public async Task SavesOfOneFileFromSeveralThreadsAtOnceDoNotCollide()
        {
            DataAccessor shared = Accessor();
            Task[] saves = Enumerable.Range(0, 8).Select(t => Task.Factory.StartNew(() =>
            {
                for (int i = 0; i < 50; i++)
                {
                    UpdateDrataVikTCInfo info = new UpdateDrataVikTCInfo();
                    // A 4000-character payload makes each write long enough for writes from
                    // different threads to overlap.
                    info.CmdPara = new string('x', 4000);
                    (t % 2 == 0 ? shared : Accessor()).SaveInfo(info);
                }
            }, TaskCreationOptions.LongRunning)).ToArray();

            await Task.WhenAll(saves);
            // After all 400 saves the file must still parse.
            Assert.NotNull(Accessor().LoadInfo());
        }
    }
}
