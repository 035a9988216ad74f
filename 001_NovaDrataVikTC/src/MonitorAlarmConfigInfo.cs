namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 一类报警的设置
    /// </summary>
    public class AlarmConfigItem
    {
        /// <summary>
        /// 报警次数达到该值才发送报警
        /// </summary>
        public int AlarmCount;
    }

    /// <summary>
    /// 监控报警设置，由服务器下发的报警参数(SysConfig.MonitorAlarmParams)解析而来
    /// </summary>
    public class MonitorAlarmConfigInfo
    {
        /// <summary>
        /// 湿度报警
        /// </summary>
        public AlarmConfigItem HumidityAlarm = new AlarmConfigItem();

        /// <summary>
        /// 温度报警
        /// </summary>
        public AlarmConfigItem TempeAlarm = new AlarmConfigItem();
    }
}
