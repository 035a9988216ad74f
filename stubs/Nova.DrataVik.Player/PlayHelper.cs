// Stand-in for the player program TC drives (Nova.DrataVik.Player.PlayHelper, not available), which
// plays play programs, insert lists and notifications in one window per screen. No window is shown
// here: the helper keeps, per screen, where the screen is, whether it is shown and what is playing
// on it, and answers from that. A file that does not exist is not played.
using System;
using System.Collections.Generic;
using System.IO;
using Nova.Studio.Player;

namespace Nova.DrataVik.Player
{
    public class ScreenLocationInfo
    {
        public ScreenLocationInfo(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    /// <summary>What one player of a screen plays: a play program or list file with its media folder, until EndTime.</summary>
    public class ListPlayer
    {
        internal string ListPath { get; private set; }
        internal string MediaDir { get; private set; }
        internal DateTime EndTime { get; private set; }

        internal bool IsPlaying
        {
            get { return ListPath != null && DateTime.Now < EndTime; }
        }

        internal void Play(string listPath, string mediaDir, DateTime endTime)
        {
            ListPath = listPath;
            MediaDir = mediaDir;
            EndTime = endTime;
        }

        internal void Stop()
        {
            ListPath = null;
            MediaDir = null;
        }
    }

    /// <summary>One screen: its place, whether it is shown, and its players.</summary>
    public class DisplayScreenInfo
    {
        internal DisplayScreenInfo(ScreenLocationInfo location)
        {
            Location = location;
            Visible = true;
            PlayProgramDispatcher = new ListPlayer();
            PlayerForList = new ListPlayer();
            PlayerForInsertList = new ListPlayer();
        }

        /// <summary>Plays the play program started with StartPlay.</summary>
        public ListPlayer PlayProgramDispatcher { get; private set; }
        /// <summary>Plays a plain list started with StartPlay.</summary>
        public ListPlayer PlayerForList { get; private set; }
        /// <summary>Plays an insert (emergency) list for its duration.</summary>
        public ListPlayer PlayerForInsertList { get; private set; }

        internal ScreenLocationInfo Location { get; private set; }
        internal bool Visible { get; set; }
        internal NotificationInfo Notification { get; set; }
        internal DateTime NotificationEndTime { get; set; }
    }

    public class PlayHelper : IDisposable
    {
        private readonly string _playLogPath;
        private bool _verticalSync;
        private bool _normalRender;
        private bool _preventVideoStuck;

        public PlayHelper(List<ScreenLocationInfo> screens, string playLogPath)
        {
            DisplayScreenInfoList = screens.ConvertAll(s => new DisplayScreenInfo(s));
            _playLogPath = playLogPath;
        }

        public List<DisplayScreenInfo> DisplayScreenInfoList { get; private set; }

        public bool IsEnableSyncMedia { get; set; }

        public void SetDrawEffectVerticalSync(bool enable)
        {
            _verticalSync = enable;
        }

        public void SetDShowRenderInNormalMode(bool enable)
        {
            _normalRender = enable;
        }

        public void SetVideoPreventStuck(bool enable)
        {
            _preventVideoStuck = enable;
        }

        /// <summary>Plays a play program (or, with isPlayProgram false, a plain list) on the screen until stopped.</summary>
        public bool StartPlay(int screen, string listPath, bool isPlayProgram, string mediaDir)
        {
            DisplayScreenInfo info = GetScreen(screen);
            if (info == null || !File.Exists(listPath))
            {
                return false;
            }
            info.PlayProgramDispatcher.Stop();
            info.PlayerForList.Stop();
            (isPlayProgram ? info.PlayProgramDispatcher : info.PlayerForList).Play(listPath, mediaDir, DateTime.MaxValue);
            return true;
        }

        public bool StopPlay(int screen)
        {
            DisplayScreenInfo info = GetScreen(screen);
            if (info == null)
            {
                return false;
            }
            info.PlayProgramDispatcher.Stop();
            info.PlayerForList.Stop();
            return true;
        }

        public bool EnabletSyncPlayMedia(int screen, bool enable)
        {
            if (GetScreen(screen) == null)
            {
                return false;
            }
            IsEnableSyncMedia = enable;
            return true;
        }

        /// <summary>Plays an insert list over the program for the given time; isResume marks a list taken up part-way.</summary>
        public bool StartPlayEmergencyPlylistFile(int screen, string listPath, bool isResume, string mediaDir, TimeSpan duration)
        {
            DisplayScreenInfo info = GetScreen(screen);
            if (info == null || !File.Exists(listPath))
            {
                return false;
            }
            info.PlayerForInsertList.Play(listPath, mediaDir, DateTime.Now + duration);
            return true;
        }

        public bool StartPlayNotification(int screen, NotificationInfo notificationInfo)
        {
            DisplayScreenInfo info = GetScreen(screen);
            if (info == null || notificationInfo == null)
            {
                return false;
            }
            info.Notification = notificationInfo;
            info.NotificationEndTime = DateTime.Now + notificationInfo.PlayTime;
            return true;
        }

        /// <summary>Ends the screen's notification; false when there is no such screen.</summary>
        public bool StopPlayNotification(int screen)
        {
            DisplayScreenInfo info = GetScreen(screen);
            if (info == null)
            {
                return false;
            }
            info.Notification = null;
            return true;
        }

        public void SetScreenLocationAndSize(int screen, int x, int y, int width, int height)
        {
            DisplayScreenInfo info = GetScreen(screen);
            if (info != null)
            {
                info.Location.X = x;
                info.Location.Y = y;
                info.Location.Width = width;
                info.Location.Height = height;
            }
        }

        /// <summary>Shows the screen's window when visible is true, hides it when false.</summary>
        public void SetScreenHide(int screen, bool visible)
        {
            DisplayScreenInfo info = GetScreen(screen);
            if (info != null)
            {
                info.Visible = visible;
            }
        }

        public void Dispose()
        {
            foreach (DisplayScreenInfo info in DisplayScreenInfoList)
            {
                info.PlayProgramDispatcher.Stop();
                info.PlayerForList.Stop();
                info.PlayerForInsertList.Stop();
                info.Notification = null;
            }
        }

        private DisplayScreenInfo GetScreen(int screen)
        {
            return screen >= 0 && screen < DisplayScreenInfoList.Count ? DisplayScreenInfoList[screen] : null;
        }
    }
}
