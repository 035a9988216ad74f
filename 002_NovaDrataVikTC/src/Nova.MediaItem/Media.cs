using System;
using Nova.Xml.Serialization;

namespace Nova.MediaItem
{
    /// <summary>
    /// 媒体类型，播放列表文件中Media节点的Type属性
    /// </summary>
    public enum MediaType
    {
        File,
        StaticFile,
        Url,
        MerryGoRound,
        SingleLineCharacter,
        StaticCharacter
    }

    /// <summary>
    /// 静态文字的对齐方式
    /// </summary>
    public enum TextAlignmentType
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// 媒体项
    /// </summary>
    public interface IMedia
    {
        MediaType Type { get; }

        /// <summary>
        /// 深拷贝，附加对象一并拷贝
        /// </summary>
        IMedia DeepClone();
    }

    /// <summary>
    /// 媒体项的公共部分
    /// </summary>
    public abstract class MediaItemBase : IMedia
    {
        public abstract MediaType Type { get; }

        public string Name { get; set; }

        /// <summary>
        /// 附加对象（如MediaMd5Code），在播放列表文件中存为Media节点的子节点
        /// </summary>
        public object CustomObj { get; set; }

        public IMedia DeepClone()
        {
            MediaItemBase clone = (MediaItemBase)MemberwiseClone();
            ICloneable custom = CustomObj as ICloneable;
            clone.CustomObj = custom == null ? CustomObj : custom.Clone();
            return clone;
        }
    }

    /// <summary>
    /// 文件媒体（视频、图片等）
    /// </summary>
    public class FileMedia : MediaItemBase
    {
        public override MediaType Type { get { return MediaType.File; } }

        public string Path { get; set; }
    }

    /// <summary>
    /// 静态文件媒体
    /// </summary>
    public class StaticFileMedia : MediaItemBase
    {
        public override MediaType Type { get { return MediaType.StaticFile; } }

        public string Path { get; set; }
    }

    /// <summary>
    /// 网址媒体
    /// </summary>
    public class URLMedia : MediaItemBase
    {
        public override MediaType Type { get { return MediaType.Url; } }

        public string UrlAddress { get; set; }
    }

    /// <summary>
    /// 媒体文件的MD5码，下载时按它校验并命名本地文件
    /// </summary>
    public class MediaMd5Code : ICloneable
    {
        public string MediaFileMd5Code { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// 文字媒体的公共部分（插播消息）
    /// </summary>
    public abstract class CharacterMedia : MediaItemBase
    {
        public SerializebleColor BackColor { get; set; }
        public SerializebleColor TextFontColor { get; set; }
        public SerializableFont TextFont { get; set; }
        public SerializebleTimeSpan PlayDuration { get; set; }

        /// <summary>
        /// 每行文字
        /// </summary>
        public string[] Text { get; set; }

        public bool IsTransparent { get; set; }
    }

    /// <summary>
    /// 走马灯文字
    /// </summary>
    public class MerryGoRoundMedia : CharacterMedia
    {
        public override MediaType Type { get { return MediaType.MerryGoRound; } }

        public int GoSpeed { get; set; }
        public bool IsCycle { get; set; }
    }

    /// <summary>
    /// 单行文字
    /// </summary>
    public class SingleLineCharacterMedia : CharacterMedia
    {
        public override MediaType Type { get { return MediaType.SingleLineCharacter; } }

        public int InEffectSpeed { get; set; }
        public int InEffectType { get; set; }
        public int OutEffectSpeed { get; set; }
        public int OutEffectType { get; set; }
        public bool IsHasInEffect { get; set; }
        public bool IsHasOutEffect { get; set; }
    }

    /// <summary>
    /// 静态文字
    /// </summary>
    public class StaticCharacterMedia : CharacterMedia
    {
        public override MediaType Type { get { return MediaType.StaticCharacter; } }

        public TextAlignmentType AlignType { get; set; }

        /// <summary>
        /// 行间距
        /// </summary>
        public int RowInteval { get; set; }

        /// <summary>
        /// 字间距
        /// </summary>
        public int TextInterval { get; set; }
    }
}
