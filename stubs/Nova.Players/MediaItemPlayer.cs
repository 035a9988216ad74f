// Stand-in for the player library's media-item player parts (Nova.Players, not available): the
// temperature/humidity reader the player shows readings from, and the watch on a hanging player.
// The stand-in player (see Nova.DrataVik.Player.PlayHelper) never hangs, so no hang is reported.
using System;
using Nova.LCT.TemAndHumReader;

namespace Nova.Players
{
    public delegate void NoResponsePlayerEventHandler(object sender, EventArgs e);

    public static class MediaItemPlayer
    {
        public static HumitureReader HumitureReader { get; set; }
    }

    /// <summary>Watches the player for hangs; with nothing that hangs, there is nothing to stop.</summary>
    public class MediaItemPlayerMonitor
    {
        public event NoResponsePlayerEventHandler NoResponseEvent;

        public void StopMonitorPlayer()
        {
        }
    }
}
