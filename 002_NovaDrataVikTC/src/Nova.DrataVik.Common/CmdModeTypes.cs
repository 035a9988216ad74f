namespace Nova.DrataVik.Common
{
    /// <summary>
    /// 命令的执行模式
    /// </summary>
    public enum CmdModeTypes
    {
        Now,
        FirstPlay,
        DownLoad,
        Marked,
        WakeUp,
        Emergency,
        Daily,
        Weekly,
        Monthly,
        Yearly,
        /// <summary>
        /// 只在允许下载的时段内执行
        /// </summary>
        DayPeriod,
        Time,
        TimePeriod,
        ConventionalCmd,
        EmergencyCmd,
        Real,
        Periodic
    }

    /// <summary>
    /// 命令执行结果
    /// </summary>
    public enum CmdResInfo
    {
        Success = 0,
        Failed = 1,
        NotSupport,
        Executing,
        ExecutingSameTypeCmd
    }

    /// <summary>
    /// 媒体资源清除周期，序号即服务器设置命令中的代码
    /// </summary>
    public enum ClearMediaTypes
    {
        oneDay,
        threeDay,
        oneWeek,
        oneMonthe,
        twoMonthe,
        threeMonth
    }

    /// <summary>
    /// 智能控制部分的设备类型
    /// </summary>
    public enum VideoDevType
    {
        None
    }

    /// <summary>
    /// 屏体通断电类型
    /// </summary>
    public enum SwitchLedType
    {
        off
    }
}
