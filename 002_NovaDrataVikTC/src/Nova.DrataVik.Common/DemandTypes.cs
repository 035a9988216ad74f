namespace Nova.DrataVik.Common
{
    /// <summary>
    /// 终端需求类型；同一需求在各处有不同的名字，取相同的值
    /// </summary>
    public enum DemandTypes
    {
        TerminalInfo,
        TerminalVersion,
        DisplayType,
        DownloadType,
        WaitDownloadPlayList,
        LockStatus,
        SetEncryption = LockStatus,
        VideoSetting,
        VideoList,
        LogicDevice,
        SoftwareSupportInfo,
        CameraInfo,
        SaveCameraInfo = CameraInfo,
        ResulotionInfo,
        Resolution = ResulotionInfo,
        ScreenInfo = ResulotionInfo,
        DviEncryptInfo,
        DviEncryptFileInfo,
        GetSslStatus,
        DownloadLogDirRead,
        TerminalTransfered,
        DisplayStatus,
        DownloadStatus,
        UpdateEqupCode,
        EquipCode = UpdateEqupCode,
        DownloadDirRead,
        TimeZoneUpdate,
        MonitorAlarmInfo,
        MonitorAlarmStatus,
        LedScreenInfo,
        NetworkNoteCmd,
        CommandParaInvalid,
        AppPara,
        PlayProgram
    }
}
