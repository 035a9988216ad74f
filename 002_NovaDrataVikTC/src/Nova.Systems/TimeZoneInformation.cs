using System;

namespace Nova.Systems
{
    /// <summary>
    /// 时区信息，偏差以分钟计（UTC = 本地时间 + 偏差）；按值比较
    /// </summary>
    [Serializable]
    public struct TimeZoneInformation
    {
        /// <summary>
        /// Minutes, so a local zone eight hours ahead of UTC has a bias of -480.
        /// </summary>
        public int bias;
        public string standardName;
        public DateTime standardDate;
        public int standardBias;
        public string daylightName;
        public DateTime daylightDate;
        public int daylightBias;
        public string displayName;
        public string id;
    }
}
