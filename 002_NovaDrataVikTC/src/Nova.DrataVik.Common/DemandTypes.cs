namespace Nova.DrataVik.Common
{
    /// <summary>
    /// 终端需求类型，名字即心跳中发出的类型名
    /// </summary>
    public enum DemandTypes
    {
        DisplayType,
        DownloadType,
        WaitDownloadPlayList,
        LockStatus,
        VideoSetting,
        VideoList,
        LogicDevice,
        SoftwareSupportInfo,
        CameraInfo,
        ResulotionInfo,
        DviEncryptInfo,
        DviEncryptFileInfo,
        GetSslStatus,
        DownloadLogDirRead,
        TerminalTransfered,
        DisplayStatus,
        DownloadStatus,
        UpdateEqupCode,
        DownloadDirRead,
        TimeZoneUpdate,
        MonitorAlarmInfo,
        MonitorAlarmStatus
    }
}
