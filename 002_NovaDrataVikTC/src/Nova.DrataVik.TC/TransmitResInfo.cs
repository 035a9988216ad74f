namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 下载（上传）所用的服务器
    /// </summary>
    public enum DownloadServerType
    {
        /// <summary>
        /// Values count from 0 in declaration order, so HomeServer is the default. Inserting a
        /// member shifts any value stored as a number.
        /// </summary>
        HomeServer,
        BackupServer
    }

    /// <summary>
    /// 紧急播放列表的下载结果
    /// </summary>
    public enum DownLoadPlayListResInfo
    {
        /// <summary>
        /// Undefine is 0, the value of an unset field. New members belong at the end, or stored
        /// numbers would change meaning.
        /// </summary>
        Undefine,
        DownLoadSucceed,
        ConnectToServerFailed,
        InvalidPlaylist,
        MediaSizeConflict,
        NotAllMediaExistInServer,
        ListPathNotExistInServer,
        MediaPathNotExistInServer,
        TransmiteBeCancelled,
        WrongUserNameOrPwd,
        UnKnownErr,
        ListNotExistInServer,
        DeleteLocalListFailed,
        CreateListDestDirErr,
        CreateMediaDestDirErr,
        ModifyMediaPathErr,
        InsufficientHarddiskSpaceLocal,
        InsufficientHarddiskSpaceServer,
        MediaMD5Err,
        PlayListMD5Err,
        AlreadyExistInLocalAndPlaying,
        GetCurrnetPlayingListFailed,
        NotExistDriver
    }

    /// <summary>
    /// 播放日志的上传结果
    /// </summary>
    public enum PlayLogUpLoadResInfo
    {
        /// <summary>
        /// Undefine is 0, the value of an unset field. New members belong at the end to keep
        /// existing numbers.
        /// </summary>
        Undefine,
        OK,
        ConnectToServerFailed,
        WrongUserNameOrPwd,
        TransmiteBeCancelled,
        InvalidPara,
        LogPathNotExistInServer,
        LogPathNotExistInLocal,
        LogUpLoadUnknownErr,
        NoLogInSpecifiedTimeSpan
    }
}
