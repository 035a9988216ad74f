using System;
using System.Drawing;

namespace Nova.Xml.Serialization
{
    /// <summary>
    /// 可XML序列化的颜色（ARGB）
    /// </summary>
    public class SerializebleColor
    {
        /// <summary>
        /// XmlSerializer needs the public parameterless constructors in these classes.
        /// </summary>
        public SerializebleColor()
        {
        }

        public SerializebleColor(Color color)
        {
            // Alpha is in the high byte, so opaque red is 0xFFFF0000, which is -65536 as an int.
            Argb = color.ToArgb();
        }

        public int Argb { get; set; }
    }

    /// <summary>
    /// 可XML序列化的字体
    /// </summary>
    public class SerializableFont
    {
        public SerializableFont()
        {
        }

        public SerializableFont(Font font)
        {
            FontFamily = font.FontFamily.Name;
            // Size is in the font's own Unit, and the unit itself is not stored.
            Size = font.Size;
            Style = font.Style;
        }

        public string FontFamily { get; set; }
        public float Size { get; set; }
        public FontStyle Style { get; set; }
    }

    /// <summary>
    /// 可XML序列化的时间长度（毫秒）
    /// </summary>
    public class SerializebleTimeSpan
    {
        public SerializebleTimeSpan()
        {
        }

        public SerializebleTimeSpan(TimeSpan span)
        {
            // The cast truncates toward zero, so 1.9 ms is stored as 1.
            Milliseconds = (long)span.TotalMilliseconds;
        }

        public long Milliseconds { get; set; }
    }
}
