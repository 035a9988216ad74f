namespace Nova.DrataVik.Common
{
    /// <summary>
    /// 上报服务器的终端时区信息，偏差以分钟计（UTC = 本地时间 + 偏差）
    /// </summary>
    public class TimeZoneInfo
    {
        public int Bias { get; set; }
        public int DaylightBias { get; set; }
        public string DaylightDate { get; set; }
        public string DaylightName { get; set; }
        public string DisplayName { get; set; }
        public string Id { get; set; }
        public int StandardBias { get; set; }
        public string StandardDate { get; set; }
        public string StandardName { get; set; }
    }
}
