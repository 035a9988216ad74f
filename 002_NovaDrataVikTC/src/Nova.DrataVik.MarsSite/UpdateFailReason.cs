namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 软件更新的结果；同一结果在各处有不同的名字，取相同的值。11、12、15为升级程序写回的值
    /// </summary>
    public enum UpdateFailReason
    {
        UpdateOK = 0,
        Undefine = 1,
        WrongCmdPara = 2,
        CannotConnectFtpServer = 3,
        ConnServerErr = CannotConnectFtpServer,
        ConnectToServerFailed = CannotConnectFtpServer,
        Connection = 4,
        BadNetwork = Connection,
        DownLoadErr = 5,
        DownloadErr = DownLoadErr,
        DownloadFailed = DownLoadErr,
        CannotFindDownLoadFile = 6,
        FileNotExistInServer = CannotFindDownLoadFile,
        UserNameOrPwdErr = 7,
        MD5Err = 8,
        MD5Check_Wrong = MD5Err,
        FileMD5Err = MD5Err,
        ExtractErr = 9,
        UnZipfileErr = ExtractErr,
        UnzipFailed = ExtractErr,
        AccessDeny = 10,
        /// <summary>
        /// 升级程序找不到更新信息文件
        /// </summary>
        GetUpdateInfoFailed = 11,
        /// <summary>
        /// 升级程序重命名文件夹失败
        /// </summary>
        RenameFailed = 12,
        ReplaceFileFailed = RenameFailed,
        Cancel = 13,
        UpdateBeCancelled = Cancel,
        ExeNotExist = 14,
        AbsentNecessaryFile = ExeNotExist,
        /// <summary>
        /// 升级程序读不出更新信息
        /// </summary>
        UpdateInfoErr = 15,
        NoNeedToUpdate = 16,
        SoftwareNotExist = 17,
        VersionNotMatch = 18,
        StartUpdateProcessFailed = 19,
        BackupFailed = 20,
        CopyFileFailed = 21,
        InsufficientHarddiskSpace = 22,
        RestartFailed = 23,
        UnKnownErr = 24,
        UpdateSoftwareInfoFileParseErr = 25,
        DownLoadOvertime = 26
    }
}
