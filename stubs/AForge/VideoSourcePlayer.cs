// Stand-in for AForge.NET's video player control (AForge.Controls.VideoSourcePlayer, not served on
// NuGet): a plain control the camera pages preview into; it plays no video source.
namespace AForge.Controls
{
    public class VideoSourcePlayer : System.Windows.Forms.Control
    {
        public object VideoSource { get; set; }
    }
}
