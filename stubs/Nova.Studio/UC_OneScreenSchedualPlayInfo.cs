// Stand-in for the player library's page that shows what one screen is playing
// (Nova.Studio.UI.UC_OneScreenSchedualPlayInfo, not available). It lists, once a second, the file
// each player of the stand-in PlayHelper is playing.
using System;
using System.IO;
using System.Windows.Forms;
using Nova.DrataVik.Player;

namespace Nova.Studio.UI
{
    public class UC_OneScreenSchedualPlayInfo : UserControl
    {
        private readonly Label _label = new Label();
        private readonly Timer _timer = new Timer();
        private string _screenName;
        private ListPlayer _programPlayer;
        private ListPlayer _listPlayer;
        private ListPlayer _insertListPlayer;

        public UC_OneScreenSchedualPlayInfo()
        {
            _label.Dock = DockStyle.Fill;
            Controls.Add(_label);
            _timer.Interval = 1000;
            _timer.Tick += delegate { ShowPlayInfo(); };
        }

        public void StartCaptureSchedualPlay(ListPlayer playProgramDispatcher, int screenIndex, string screenName,
            ListPlayer playerForList, ListPlayer playerForInsertList)
        {
            _screenName = screenName;
            _programPlayer = playProgramDispatcher;
            _listPlayer = playerForList;
            _insertListPlayer = playerForInsertList;
            ShowPlayInfo();
            _timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void ShowPlayInfo()
        {
            _label.Text = _screenName + Environment.NewLine
                + "Program: " + PlayingName(_programPlayer) + Environment.NewLine
                + "List: " + PlayingName(_listPlayer) + Environment.NewLine
                + "Insert list: " + PlayingName(_insertListPlayer);
        }

        private static string PlayingName(ListPlayer player)
        {
            return player.IsPlaying ? Path.GetFileName(player.ListPath) : "";
        }
    }
}
