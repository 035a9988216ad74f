namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 播放日志保存方式，数值存于 SysConfig.PlayLogSaveType(默认2)
    /// </summary>
    public enum PlayLogSaveType
    {
        ThirtyDays = 0,
        SevenDays = 1,
        FouneenDays = 2
    }

    /// <summary>
    /// 操作日志保存时间，数值存于 SysConfig.OpereteLogSaveType(默认2)
    /// </summary>
    public enum OpereteLogSaveTime
    {
        OneWeek = 0,
        ThreeDays = 1,
        TwoWeeks = 2
    }
}
