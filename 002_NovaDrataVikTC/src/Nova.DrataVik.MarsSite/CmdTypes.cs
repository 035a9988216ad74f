namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 命令类型，每种对应一个处理函数
    /// </summary>
    public enum CmdTypes
    {
        /// <summary>
        /// Parsed by name from the server's CommandType text, so renaming a member breaks parsing
        /// of that command.
        /// </summary>
        PlaySchedule,
        PlayScheduleV15,
        RefreshCmdList,
        OperArea,
        SoftWareUpdate,
        DownLoadPlaySchedule,
        DownLoadPlaylist,
        DownLoadPlayProgram,
        AutoRestartTerminalRead,
        ReStartTerminal,
        MediaSync,
        UpdateServerTimeZone,
        UpdateTcTimeZone,
        CleanMediasPeriodRead,
        CleanMediasPeriodSet,
        UploadLogParaRead,
        UploadLogParaSet,
        UploadDirSet,
        UpdateSSL,
        UploadSysLog,
        SetTerminalConfig,
        SetEncryption,
        UpLoadLog,
        SetVolumns,
        PlayListSync,
        DetectPoint,
        ReadMonitorInfoOrNot,
        HeartBeatPeriodRead,
        SetHeartBeatPeriod,
        BrightnessSet,
        EmergencyMessage,
        StopPlayNotification,
        ReadLedInfo,
        ReadScrResolution,
        ReadSoftwareVersion,
        SwitchLed,
        ScreenShotPeriodSet,
        ReadCameraInfo
    }

    /// <summary>
    /// 命令状态，取值由服务器给出
    /// </summary>
    public enum CmdStatus
    {
    }

    /// <summary>
    /// 命令执行结果码
    /// </summary>
    public enum CmdExcuteResVal
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 命令已过截止时间
        /// </summary>
        Expired = 8
    }

    /// <summary>
    /// 心跳应答的错误码
    /// </summary>
    public enum SysErrorCode
    {
        /// <summary>
        /// Parsed by name from the ErrorCode element. OK is also the default, so a failed response
        /// carries OK too; check IsCommunicateOk first.
        /// </summary>
        OK,
        TerminateNotExist,
        UnknowTerminate,
        XmlTextIllegal,
        PasswordError,
        ServerAuthorizeTimeout
    }
}
