namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 软件更新的结果；11、12、15为升级程序写回的值
    /// </summary>
    public enum UpdateFailReason
    {
        /// <summary>
        /// The numbers are fixed. The update program writes back 11, 12 and 15, so renumbering
        /// members would misread its results.
        /// </summary>
        UpdateOK = 0,
        Undefine = 1,
        WrongCmdPara = 2,
        ConnServerErr = 3,
        Connection = 4,
        DownloadErr = 5,
        CannotFindDownLoadFile = 6,
        UserNameOrPwdErr = 7,
        MD5Err = 8,
        UnzipFailed = 9,
        AccessDeny = 10,
        /// <summary>
        /// 升级程序找不到更新信息文件
        /// </summary>
        GetUpdateInfoFailed = 11,
        /// <summary>
        /// 升级程序重命名文件夹失败
        /// </summary>
        RenameFailed = 12,
        Cancel = 13,
        ExeNotExist = 14,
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
