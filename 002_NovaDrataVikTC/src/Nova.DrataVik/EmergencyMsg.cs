using System;
using System.Drawing;

namespace Nova.DrataVik
{
    /// <summary>
    /// 即时消息类型，为命令参数的第一个字符
    /// </summary>
    public enum MsgTypeEnum
    {
        MerryGoRound = 0,
        SingleLine = 1,
        Static = 2
    }

    /// <summary>
    /// 即时消息的播放位置
    /// </summary>
    public enum MsgPositonEnum
    {
        topScreen = 0,
        fullScreen = 1,
        bottomScreen = 2
    }

    /// <summary>
    /// 单行文本消息的播放方式：循环播放或按次数播放
    /// </summary>
    public enum PlayModeEnum
    {
        loop = 0,
        cycle = 1
    }

    /// <summary>
    /// 即时消息。命令参数以'+'分隔：
    /// 类型+位置+高度+背景色+文字颜色+背景透明(0/1)+字体名+字号+字形+播放秒数+各类型自己的字段+文本。
    /// 颜色写作"#RRGGBB"或颜色名，字形为 System.Drawing.FontStyle 的数值；文本在最后，可含'+'，以"\n"分行。
    /// </summary>
    public abstract class EmergencyMsgBase
    {
        /// <summary>
        /// 公共字段个数(文本除外)
        /// </summary>
        private const int CommonFieldCount = 10;

        /// <summary>
        /// 解析命令参数
        /// </summary>
        /// <param name="para">命令参数</param>
        /// <param name="ownFieldCount">该类型自己的字段个数</param>
        /// <param name="isSucceed">是否解析成功</param>
        protected EmergencyMsgBase(string para, int ownFieldCount, ref bool isSucceed)
        {
            isSucceed = false;
            try
            {
                string[] fields = para.Split(new char[] { '+' }, CommonFieldCount + ownFieldCount + 1);
                if (fields.Length != CommonFieldCount + ownFieldCount + 1)
                {
                    return;
                }
                MsgPosition = (MsgPositonEnum)int.Parse(fields[1]);
                MsgHeight = int.Parse(fields[2]);
                MsgBackColor = ColorTranslator.FromHtml(fields[3]);
                MsgFrontColor = ColorTranslator.FromHtml(fields[4]);
                IsBackColorTransparent = fields[5] == "1";
                MsgFont = new Font(fields[6], float.Parse(fields[7], System.Globalization.CultureInfo.InvariantCulture), (System.Drawing.FontStyle)int.Parse(fields[8]));
                MsgPlayTimeSpan = TimeSpan.FromSeconds(int.Parse(fields[9]));
                ParseOwnFields(fields, CommonFieldCount);
                MsgText = fields[fields.Length - 1];
                isSucceed = true;
            }
            catch (Exception)
            {
                isSucceed = false;
            }
        }

        /// <summary>
        /// 解析该类型自己的字段
        /// </summary>
        /// <param name="fields">全部字段</param>
        /// <param name="start">第一个自己字段的下标</param>
        protected abstract void ParseOwnFields(string[] fields, int start);

        public MsgPositonEnum MsgPosition { get; private set; }
        public int MsgHeight { get; private set; }
        public Color MsgBackColor { get; private set; }
        public Color MsgFrontColor { get; private set; }
        public bool IsBackColorTransparent { get; private set; }
        public Font MsgFont { get; private set; }
        public TimeSpan MsgPlayTimeSpan { get; private set; }
        public string MsgText { get; private set; }
    }

    /// <summary>
    /// 走马灯消息，自己的字段：速度+是否循环滚动(0/1)
    /// </summary>
    public class EmergencyMsgMerryGoRound : EmergencyMsgBase
    {
        public EmergencyMsgMerryGoRound(string para, ref bool isSucceed)
            : base(para, 2, ref isSucceed)
        {
        }

        protected override void ParseOwnFields(string[] fields, int start)
        {
            CycleSpeed = int.Parse(fields[start]);
            IsCycleRoll = fields[start + 1] == "1";
        }

        public int CycleSpeed { get; private set; }
        public bool IsCycleRoll { get; private set; }
    }

    /// <summary>
    /// 单行文本消息，自己的字段：有入场特效(0/1)+入场特效+入场速度+有出场特效(0/1)+出场特效+出场速度+停留秒数+播放方式+播放次数
    /// </summary>
    public class EmergencyMsgSingleLine : EmergencyMsgBase
    {
        public EmergencyMsgSingleLine(string para, ref bool isSucceed)
            : base(para, 9, ref isSucceed)
        {
        }

        protected override void ParseOwnFields(string[] fields, int start)
        {
            IsHasInEffect = fields[start] == "1";
            InEffectType = int.Parse(fields[start + 1]);
            InEffectSpeed = int.Parse(fields[start + 2]);
            IsHasOutEffect = fields[start + 3] == "1";
            OutEffectType = int.Parse(fields[start + 4]);
            OutEffectSpeed = int.Parse(fields[start + 5]);
            StaySeconds = int.Parse(fields[start + 6]);
            PlayMode = (PlayModeEnum)int.Parse(fields[start + 7]);
            CycleCount = int.Parse(fields[start + 8]);
        }

        public bool IsHasInEffect { get; private set; }
        public int InEffectType { get; private set; }
        public int InEffectSpeed { get; private set; }
        public bool IsHasOutEffect { get; private set; }
        public int OutEffectType { get; private set; }
        public int OutEffectSpeed { get; private set; }
        public int StaySeconds { get; private set; }
        public PlayModeEnum PlayMode { get; private set; }
        public int CycleCount { get; private set; }
    }

    /// <summary>
    /// 静态文本消息，自己的字段：对齐方式(Nova.MediaItem.TextAlignmentType 的名称或数值)+行间距+字间距
    /// </summary>
    public class EmergencyMsgStatic : EmergencyMsgBase
    {
        public EmergencyMsgStatic(string para, ref bool isSucceed)
            : base(para, 3, ref isSucceed)
        {
        }

        protected override void ParseOwnFields(string[] fields, int start)
        {
            TextAlignmentType = (Nova.MediaItem.TextAlignmentType)Enum.Parse(typeof(Nova.MediaItem.TextAlignmentType), fields[start]);
            RowInterval = int.Parse(fields[start + 1]);
            CharInterval = int.Parse(fields[start + 2]);
        }

        public Nova.MediaItem.TextAlignmentType TextAlignmentType { get; private set; }
        public int RowInterval { get; private set; }
        public int CharInterval { get; private set; }
    }
}
