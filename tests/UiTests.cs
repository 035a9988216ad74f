using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Messir.Windows.Forms;
using Nova.Control;
using Nova.DrataVik.TC;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The UI parts that the pages are built on, run on a display (xvfb).
    /// </summary>
    public class UiTests
    {
        /// <summary>
        /// Searches all nested children; indexing [0] throws if no control has that name.
        /// </summary>
        private static string LabelText(System.Windows.Forms.Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0].Text;
        }

        /// <summary>
        /// Runs queued UI messages until the condition holds or 5 seconds pass. It never fails on
        /// timeout, so the caller must assert afterwards.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void TabStripButtonClickSelectsItAndRaisesClick()
        {
            TabStrip strip = new TabStrip();
            TabStripButton info = new TabStripButton();
            TabStripButton config = new TabStripButton();
            config.CheckOnClick = true;
            strip.Items.AddRange(new ToolStripItem[] { info, config });
            strip.SelectedTab = info;
            int clicks = 0;
            // Asserting inside the handler checks that selection has already moved when Click is
            // raised.
            config.Click += delegate { clicks++; Assert.True(config.IsSelected); };

            config.PerformClick();

            Assert.Equal(1, clicks);
            Assert.Same(config, strip.SelectedTab);
            Assert.False(info.IsSelected);
            Assert.True(config.Checked);
            Assert.False(info.Checked);
        }

        [Fact]
        public void ProgressColumnPaintsTheValueItIsGiven()
        {
            DataTable table = new DataTable();
            table.Columns.Add("TransmitePercentage", typeof(int));
            table.Rows.Add(50);
            DataGridViewProgressBarColumn column = new DataGridViewProgressBarColumn();
            column.DataPropertyName = "TransmitePercentage";
            column.Maximum = 100;
            column.Mimimum = 0;
            using (Form form = new Form())
            {
                DataGridView grid = new DataGridView();
                grid.AutoGenerateColumns = false;
                grid.Columns.Add(column);
                grid.Dock = DockStyle.Fill;
                form.Controls.Add(grid);
                form.Show();
                // The data source is set after Show, so rows appear only once messages are pumped.
                grid.DataSource = table;
                PumpUntil(() => grid.Rows.Count > 0);

                Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
                using (Bitmap bmp = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bmp, new Rectangle(Point.Empty, grid.Size));
                    // Five pixels below the cell top falls inside the drawn bar.
                    int y = cell.Y + 5;
                    // A value of 50 on 0..100 fills half the width: the point at 1/5 is filled and
                    // the point at 4/5 is not.
                    Assert.Equal(Color.LimeGreen.ToArgb(), bmp.GetPixel(cell.X + cell.Width / 5, y).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(cell.X + cell.Width * 4 / 5, y).ToArgb());
                }
            }
        }

        [Fact]
        public void FontChangeSetsTheCultureFontOnEveryControlAndKeepsBold()
        {
            using (Form form = new Form())
            {
                Panel panel = new Panel();
                Label label = new Label();
                label.Font = new Font(label.Font, System.Drawing.FontStyle.Bold);
                panel.Controls.Add(label);
                form.Controls.Add(panel);
                Font before = label.Font;

                // With "en-US" the font object must be left untouched, not just replaced with an
                // equal one.
                Nova.DrataVik.TC.FontStyle.FontChange("en-US", form, AutoScaleMode.None);
                Assert.Same(before, label.Font);

                Nova.DrataVik.TC.FontStyle.FontChange("en", form, AutoScaleMode.None);
                // Any other culture switches to Arial 8, keeping the existing style.
                Assert.Equal(new Font("Arial", 8f).Name, label.Font.Name);
                Assert.Equal(8f, label.Font.Size);
                Assert.True(label.Font.Bold);
                Assert.Equal(AutoScaleMode.None, form.AutoScaleMode);
            }
        }

        [Fact]
        public void TerminalInfoShowsItsValuesAndTakesHeartBeatTimesFromAnotherThread()
        {
            using (Form form = new Form())
            {
                UC_TerminateInfo page = new UC_TerminateInfo("00-11-22-33-44-55", 30);
                page.Dock = DockStyle.Fill;
                form.Controls.Add(page);
                form.Show();
                // Lets the page finish loading before its labels are read.
                Application.DoEvents();
                Assert.Equal("00-11-22-33-44-55", LabelText(page, "label_macAddress"));
                Assert.Equal("30", LabelText(page, "label_heartBeatInterval"));

                // The heartbeat thread sets the times while the UI thread keeps running.
                Thread beat = new Thread(() => page.NextHeartBeatTime = new DateTime(2024, 3, 3, 14, 5, 9));
                beat.Start();
                beat.Join();
                // The label is checked only after messages are pumped, so an update the setter
                // posts to the UI thread gets to run.
                PumpUntil(() => LabelText(page, "label_nextIntervalTime") == "2024-03-03 14:05:09");
                Assert.Equal("2024-03-03 14:05:09", LabelText(page, "label_nextIntervalTime"));
            }
        }
    }
}
