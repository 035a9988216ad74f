using System;

namespace Nova.Class
{
    /// <summary>
    /// 温湿度探头的位置
    /// </summary>
    public enum SensorLocType
    {
        位于串口上的多功能卡上,
        位于网线上的多功能卡上
    }

    /// <summary>
    /// 温湿度探头的连接方式
    /// </summary>
    public interface ITemerAndHumiditySensor
    {
        /// <summary>
        /// 探头位置
        /// </summary>
        SensorLocType Type { get; }
    }

    /// <summary>
    /// 接在串口上的多功能卡上的探头，序号从0起
    /// </summary>
    [Serializable]
    public class SensorOnComFunctionCard : ITemerAndHumiditySensor
    {
        public string ComName;
        public byte ConnectIndex;

        public SensorLocType Type
        {
            get { return SensorLocType.位于串口上的多功能卡上; }
        }
    }

    /// <summary>
    /// 接在网线上（发送卡网口）的多功能卡上的探头，序号从0起
    /// </summary>
    [Serializable]
    public class SensorOnPortFunctionCard : ITemerAndHumiditySensor
    {
        public string ComName;
        public byte ConnectIndex;
        public byte SendingCardNo;
        public byte PortIndex;
        public ushort FunctionCardNo;

        public SensorLocType Type
        {
            get { return SensorLocType.位于网线上的多功能卡上; }
        }
    }
}
