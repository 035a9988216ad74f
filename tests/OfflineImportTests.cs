using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Nova.Algorithms.CheckCodes;
using Nova.DrataVik.OfflinePlayProgram;
using Nova.DrataVik.TC;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Offline import of an exported play program, run through the offline page on a display (xvfb).
    /// </summary>
    public class OfflineImportTests : IDisposable
    {
        private const string Mac = "00-11-22-33-44-55";
        private const string Pwd = "123456";
        private readonly string _root = Path.Combine(Path.GetTempPath(), "offline-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        private static string Md5(string path)
        {
            string md5 = "";
            MD5Helper.CreateMD5(path, ref md5);
            return md5;
        }

        /// <summary>
        /// Writes an export for the given terminal under drive/export: the program, two media, their .md5 files and the import setting.
        /// </summary>
        private static void WriteExport(string drive, string mac, string pwd)
        {
            string dir = Path.Combine(drive, "export");
            Directory.CreateDirectory(Path.Combine(dir, "Media"));
            File.WriteAllText(Path.Combine(dir, "ImportSetting.xml"),
                "<ImportSetting><Mac>" + mac + "</Mac><TerminalPwd>" + pwd + "</TerminalPwd><PlayProgram>show.xml</PlayProgram></ImportSetting>");
            string program = Path.Combine(dir, "show.xml");
            File.WriteAllText(program, "<PlayProgram />");
            // Each exported file has a .md5 file beside it holding that file's hash.
            File.WriteAllText(program + ".md5", Md5(program));
            foreach (string name in new[] { "a.jpg", "b.mp4" })
            {
                string media = Path.Combine(dir, "Media", name);
                File.WriteAllText(media, "media " + name);
                // Media are renamed to name.<md5 of content>.ext, for example a.jpg becomes
                // a.<hash>.jpg. The content does not change, so the .md5 written after renaming
                // holds the same hash.
                string named = Path.Combine(dir, "Media", Path.GetFileNameWithoutExtension(name) + "." + Md5(media) + Path.GetExtension(name));
                File.Move(media, named);
                File.WriteAllText(named + ".md5", Md5(named));
            }
        }

        private static ImportResult RunImport(UC_OfflinePlayProgramImport page, string drive)
        {
            // Nullable so the loop can tell "no completion yet" apart from any ImportResult value.
            ImportResult? result = null;
            ImportPlayProgramCompleteEventHandler done = (s, e) => result = e.ImportResult;
            page.ImportPlayProgramCompleteEvent += done;
            page.Import(drive);
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents pumps the form's message loop so completion work posted to the UI thread
            // can run. After 10 seconds the loop gives up and the NotNull assert fails.
            while (result == null && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Unsubscribe so a later import on the same page does not also set this result.
            page.ImportPlayProgramCompleteEvent -= done;
            Assert.NotNull(result);
            return result.Value;
        }

        private static string StatusText(UC_OfflinePlayProgramImport page)
        {
            // Controls are looked up by name through all children, so renaming a control breaks
            // these tests.
            return page.Controls.Find("label_ImportSchStatus", true)[0].Text;
        }

        private UC_OfflinePlayProgramImport ShowPage(Form form)
        {
            // The page is given this terminal's Mac and password and the two target folders the
            // assertions read.
            UC_OfflinePlayProgramImport page = new UC_OfflinePlayProgramImport(Mac, Pwd, Path.Combine(_root, "media"), Path.Combine(_root, "list"));
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            form.Show();
            Application.DoEvents();
            return page;
        }

        [Fact]
        public void ImportedProgramAndMediaLandInThePlayFolders()
        {
            string drive = Path.Combine(_root, "drive");
            WriteExport(drive, Mac, Pwd);
            using (Form form = new Form())
            {
                UC_OfflinePlayProgramImport page = ShowPage(form);

                ImportResult result = RunImport(page, drive);

                Assert.Equal(ImportResult.OK, result);
                // Status and grid texts are compared verbatim with the page's strings.
                Assert.Equal("成功", StatusText(page));
                DataGridView grid = (DataGridView)page.Controls.Find("doublebufferDataGridView_ImportSchedule", true)[0];
                Assert.Equal("show.xml", grid.Rows[0].Cells[0].Value);
                Assert.Equal("成功", grid.Rows[0].Cells[1].Value);
            }
            Assert.Equal("<PlayProgram />", File.ReadAllText(Path.Combine(_root, "list", "show.xml")));
            string[] media = Directory.GetFiles(Path.Combine(_root, "media"));
            Assert.Equal(2, media.Length);
            foreach (string path in media)
            {
                // Imported media keep their hashed names, and each one must match the exported
                // file with the same name.
                Assert.Equal(Md5(Path.Combine(drive, "export", "Media", Path.GetFileName(path))), Md5(path));
            }
        }

        [Fact]
        public void ImportStopsForAnotherTerminalAWrongPasswordAndARefusedConflict()
        {
            string other = Path.Combine(_root, "other");
            WriteExport(other, "66-77-88-99-AA-BB", Pwd);
            string wrongPwd = Path.Combine(_root, "wrongPwd");
            WriteExport(wrongPwd, Mac, "654321");
            string drive = Path.Combine(_root, "drive");
            WriteExport(drive, Mac, Pwd);
            // A different local file under a.jpg's hashed name makes the third import hit a media
            // conflict.
            string mediaName = Path.GetFileName(Directory.GetFiles(Path.Combine(drive, "export", "Media"), "a.*.jpg")[0]);
            string local = Path.Combine(_root, "media", mediaName);
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            File.WriteAllText(local, "local");
            using (Form form = new Form())
            {
                UC_OfflinePlayProgramImport page = ShowPage(form);

                // The same page is reused for all three imports, and each run reports its own
                // result and status text.
                Assert.Equal(ImportResult.MACErr, RunImport(page, other));
                Assert.Equal("Mac不匹配", StatusText(page));

                Assert.Equal(ImportResult.TerminalPwdErr, RunImport(page, wrongPwd));
                Assert.Equal("终端密码不匹配", StatusText(page));

                string asked = null;
                // The handler refuses overwriting and records the first conflicting path, which
                // must be the local file.
                page.ImportFileConflictEvent += (s, e) => { asked = e.ConflictMediaList[0]; e.IsOverWrite = false; };
                Assert.Equal(ImportResult.MediaCopyConflict, RunImport(page, drive));
                Assert.Equal("媒体冲突", StatusText(page));
                Assert.Equal(local, asked);
            }
            // A refused conflict leaves the local file as it was and copies no program into the
            // list folder.
            Assert.Equal("local", File.ReadAllText(local));
            Assert.False(File.Exists(Path.Combine(_root, "list", "show.xml")));
        }
    }
}
