namespace Nova.DrataVik.OfflinePlayProgram
{
    /// <summary>
    /// 离线导入的结果
    /// </summary>
    public enum ImportResult
    {
        /// <summary>
        /// 成功
        /// </summary>
        OK = 0,
        /// <summary>
        /// 导入目录异常：盘符或目录不存在，或其中没有导出的播放方案
        /// </summary>
        ImportDirctoryNoExsit = 1,
        /// <summary>
        /// 播放方案MD5校验失败
        /// </summary>
        CheckScheduleMD5Fail = 2,
        /// <summary>
        /// 读取导入设置失败
        /// </summary>
        ReadImportSetErr = 3,
        /// <summary>
        /// 媒体冲突检查异常
        /// </summary>
        MediaConflict = 4,
        /// <summary>
        /// 导入文件异常
        /// </summary>
        CopyFileErr = 5,
        /// <summary>
        /// Mac不匹配：盘上没有导出给本终端的播放方案
        /// </summary>
        MACErr = 6,
        /// <summary>
        /// 终端密码不匹配
        /// </summary>
        TerminalPwdErr = 7,
        /// <summary>
        /// U盘媒体目录不存在
        /// </summary>
        DriveNotExsit = 8,
        /// <summary>
        /// 媒体冲突：会覆盖本地媒体，且未同意覆盖
        /// </summary>
        MediaCopyConflict = 9,
        DriveNotMatch = 10,
        ImportNamePWdErr = 11,
        JiangLongPubPwd = 12,
        TerminalTypeErr = 13,
        ImportResultFilePwdErr = 14,
        SetPwdFileLockedErr = 15,
        ImportInfoFileLockedErr = 16,
        TerminalFileLockedErr = 17,
        /// <summary>
        /// 播放方案文件不存在
        /// </summary>
        DrivePlayProgramNotExist = 18,
        /// <summary>
        /// 播放方案文件后缀错误（不是.xml）
        /// </summary>
        DrivePlayProgramSuffixError = 19,
        /// <summary>
        /// 播放方案文件解析失败
        /// </summary>
        InitializePlayProgramErr = 20,
        /// <summary>
        /// 播放方案MD5文件不存在
        /// </summary>
        DrivePlayProgramMD5NotExist = 21,
        /// <summary>
        /// 播放方案MD5文件校验失败（读不出）
        /// </summary>
        CheckDrivePlayProgramMD5Fail = 22,
        /// <summary>
        /// 播放方案MD5不匹配
        /// </summary>
        DrivePlayProgramMD5NotMatch = 23,
        /// <summary>
        /// 媒体文件不存在
        /// </summary>
        PlayProgramFileNotEnough = 24,
        /// <summary>
        /// 媒体MD5文件校验失败（读不出）
        /// </summary>
        MediaMd5FileNotFound = 25,
        /// <summary>
        /// 媒体MD5文件不存在
        /// </summary>
        SchMd5FileNotFind = 26,
        /// <summary>
        /// 媒体MD5文件不匹配
        /// </summary>
        MediaMd5FileNotMatch = 27,
        /// <summary>
        /// 未知错误
        /// </summary>
        UnKonwErr = 28,
        SetResultErr = 29,
        CreateOrLoadImportResultFileErr = 30,
        /// <summary>
        /// 导入被取消
        /// </summary>
        Cancel = 31,
        Enum_VersionNoIsInconsistent = 32,
        Enum_Success_WithConflictFILES = 33,
        Enum_Success_WithMissingFILES = 34,
        Enum_Success_WithConflictAndMissingFILES = 35
    }

    /// <summary>
    /// 离线导入的当前阶段
    /// </summary>
    public enum ImportStatus
    {
        /// <summary>
        /// 导入目录检查
        /// </summary>
        PreImport = 0,
        /// <summary>
        /// 读取导入设置
        /// </summary>
        Setting = 1,
        /// <summary>
        /// 检查终端信息（MAC、终端密码）
        /// </summary>
        Info = 2,
        /// <summary>
        /// 播放方案MD5校验
        /// </summary>
        ScheduleMD5Check = 3,
        /// <summary>
        /// 获取导入文件列表
        /// </summary>
        LoadImportFile = 4,
        /// <summary>
        /// 媒体冲突检查
        /// </summary>
        MediaConflict = 5,
        /// <summary>
        /// 创建或加载导入结果文件
        /// </summary>
        InitializeImportResult = 6,
        /// <summary>
        /// 拷贝文件
        /// </summary>
        Sending = 7
    }
}
