// Stand-in for the player library's notification description (Nova.Studio.Player, not available):
// a message shown over the playing program, where, how and for how long.
using System;
using System.Drawing;

namespace Nova.Studio.Player
{
    public enum NotificationPlayModeType
    {
        DirectReturnToProgram,
        LoopPlay,
        CyclePlay,
    }

    public enum NotificationLocationType
    {
        UnSupport,
        TopScreen,
        FullScreen,
        BottomScreen,
    }

    public class NotificationInfo
    {
        /// <param name="media">The message's media item (the program's MerryGoRoundMedia, SingleLineCharacterMedia or StaticCharacterMedia).</param>
        public NotificationInfo(object media, Rectangle region, NotificationPlayModeType playMode, int cycleCount, TimeSpan playTime, NotificationLocationType location)
        {
            Media = media;
            Region = region;
            PlayMode = playMode;
            CycleCount = cycleCount;
            PlayTime = playTime;
            Location = location;
        }

        internal object Media { get; private set; }
        internal Rectangle Region { get; private set; }
        internal NotificationPlayModeType PlayMode { get; private set; }
        internal int CycleCount { get; private set; }
        internal TimeSpan PlayTime { get; private set; }
        internal NotificationLocationType Location { get; private set; }
    }
}
