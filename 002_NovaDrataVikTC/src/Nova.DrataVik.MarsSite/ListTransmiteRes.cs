using System;
using System.Collections.Generic;
using Nova.Net.Ftp;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 列表（播放方案、播放列表）及其媒体的下载结果
    /// </summary>
    public enum ListTransmiteRes
    {
        /// <summary>
        /// Values are implicit, so inserting a member renumbers every later one; append new results
        /// at the end.
        /// </summary>
        Success = 0,
        Cancelled,
        /// <summary>
        /// 连接不上服务器（换备用服务器重试）
        /// </summary>
        ConnServerErr,
        /// <summary>
        /// 传输超时（换备用服务器重试）
        /// </summary>
        Timeout,
        /// <summary>
        /// 连上后传输失败（换备用服务器重试）
        /// </summary>
        DownloadFail,
        UserNameOrPwdWrong,
        UnknownErr,
        /// <summary>
        /// 服务器上没有该列表文件
        /// </summary>
        ListNotExistInServer,
        ListPathNotExistInServer,
        /// <summary>
        /// 列表文件无法解析
        /// </summary>
        ListInvalid,
        PlayProgramInvalid,
        ListSizeConflict,
        ListSizeErr,
        ListMD5Err,
        MediaPathNotExistInServer,
        /// <summary>
        /// 服务器上缺少列表中的媒体
        /// </summary>
        NotAllMediaExistInServer,
        MediaSizeConflict,
        MediaListSizeConflict,
        MediaMD5Err,
        DestMediaInvalid,
        InsufficientHarddiskSpaceLocal,
        InsufficientHarddiskSpaceServer,
        DeleteLocalListErr,
        CreateListDestDirErr,
        CreateMediaDestDirErr,
        UpdateMediaInfoErr,
        UpdateMediaInfoErr_IllegalAccount,
        UpdateLstInfoErr,
        UpdateListInfoErr_IllegalAccount,
        UpdateListInfoErr_InvalidEquipment,
        Fail,
        ConnectFailOnPort,
        ConnectFailOnLogin,
        ServerResponseRGError,
        ServerResponseErrorCode,
        ServerParamError,
        UsbDeviceExisted,
        UsbDeviceNotExisted,
        FileIsExisted,
        FileNotExisted,
        CopyFileSuccessful,
        GetPlayStatusSuccessful,
        GetPlayStatusFailed,
        TermNumNotMatch
    }

    /// <summary>
    /// 列表下载完毕
    /// </summary>
    public class ListTransmiteCompleteEventArgs : EventArgs
    {
        public ListTransmiteCompleteEventArgs(ListTransmiteRes res, string listName, string listSaveDir, string mediaSaveDir, object token)
        {
            TransmiteRes = res;
            ListName = listName;
            ListSaveDir = listSaveDir;
            MediaSaveDir = mediaSaveDir;
            Token = token;
        }

        /// <summary>
        /// All values are fixed at construction.
        /// </summary>
        public ListTransmiteRes TransmiteRes { get; private set; }
        public string ListName { get; private set; }
        public string ListSaveDir { get; private set; }
        public string MediaSaveDir { get; private set; }

        /// <summary>
        /// 调用者的令牌（下载命令）
        /// </summary>
        public object Token { get; private set; }
    }

    public delegate void ListTransmiteCompleteEventHnadler(object sender, ListTransmiteCompleteEventArgs e);

    /// <summary>
    /// 将要下载的文件
    /// </summary>
    public class TransmitFileListArgs : EventArgs
    {
        public TransmitFileListArgs(List<string> fileList)
        {
            FileList = fileList;
        }

        /// <summary>
        /// DownLoad passes a fresh list here, so a handler cannot change what is downloaded.
        /// </summary>
        public List<string> FileList { get; private set; }
    }

    public delegate void TransmitFileListEventHandler(object sender, TransmitFileListArgs e);

    /// <summary>
    /// 一个文件下载完毕，Token为文件名
    /// </summary>
    public class TransmiteSingleFileEventArgs : EventArgs
    {
        public TransmiteSingleFileEventArgs(object token)
        {
            Token = token;
        }

        /// <summary>
        /// Set to the media file name for single-file completion.
        /// </summary>
        public object Token { get; private set; }
    }

    public delegate void TransmiteSingleFileCompleteEventHnadler(object sender, TransmiteSingleFileEventArgs e);

    /// <summary>
    /// 一个文件的传输进度
    /// </summary>
    public class FileSetTransmitProgressChangedEventArgs : EventArgs
    {
        public FileSetTransmitProgressChangedEventArgs(TransmiteFileInfo fileInfo)
        {
            FileInfo = fileInfo;
        }

        /// <summary>
        /// The same instance is updated in place during one download, so a handler that keeps it
        /// sees later progress.
        /// </summary>
        public TransmiteFileInfo FileInfo { get; private set; }
    }

    public delegate void FileSetTransmitProgressChangedEventHandler(object sender, FileSetTransmitProgressChangedEventArgs e);
}
