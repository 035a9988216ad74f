using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Nova.Algorithms.CheckCodes;
using Nova.MediaItem;
using Nova.Net.Ftp;
using Nova.Studio.Codec;
using Nova.Xml;
using Nova.Xml.Files;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 从FTP下载播放列表及其媒体：列表文件下到列表目录，媒体按"原名.MD5码.扩展名"从媒体目录下到媒体目录，
    /// 本地已有的媒体不再下载；媒体的MD5按FileMd5Caculator的设置校验
    /// </summary>
    public class PlaylistDownloader2013
    {
        /// <summary>
        /// Separate clients because lists and media may use different servers and accounts.
        /// </summary>
        private readonly FtpClient _listClient;
        private readonly FtpClient _mediaClient;
        /// <summary>
        /// Never reset, so after a cancel every later DownLoadList on this instance reports
        /// Cancelled.
        /// </summary>
        private volatile bool _bCancel;
        /// <summary>
        /// Volatile so CancelTransmite on another thread sees the transfer currently in progress.
        /// </summary>
        private volatile TransfersInfoBase _currentTransfer;

        /// <param name="listUri">服务器上列表所在目录</param>
        /// <param name="mediaUri">服务器上媒体所在目录</param>
        public PlaylistDownloader2013(Uri listUri, string listUserName, string listPwd, Uri mediaUri, string mediaUserName, string mediaPwd, Encoding encoding)
        {
            _listClient = new FtpClient(listUri, encoding) { UserName = listUserName, Password = listPwd };
            _mediaClient = new FtpClient(mediaUri, encoding) { UserName = mediaUserName, Password = mediaPwd };
        }

        public bool IsEnableSsl
        {
            set
            {
                _listClient.IsEnableSsl = value;
                _mediaClient.IsEnableSsl = value;
            }
        }

        /// <summary>
        /// 要下载的列表文件
        /// </summary>
        public event TransmitFileListEventHandler ListDownloadInfoEvent;

        /// <summary>
        /// 要下载的媒体（本地没有的），为空表示媒体都在本地
        /// </summary>
        public event TransmitFileListEventHandler MediaDownloadInfoEvent;

        public event FileSetTransmitProgressChangedEventHandler SingleFileDownloader_ProgressChangedEvent;

        public event TransmiteSingleFileCompleteEventHnadler SingleFileDownloadCompleteEvent;

        /// <summary>
        /// 每次DownLoadList结束时激发一次，取消时也激发
        /// </summary>
        public event ListTransmiteCompleteEventHnadler ListDownloadCompleteEvent;

        /// <summary>
        /// 取消下载，正在传的文件立即中止
        /// </summary>
        public void CancelTransmite()
        {
            _bCancel = true;
            TransfersInfoBase transfer = _currentTransfer;
            // Aborting the request in flight ends the blocking download, which DownLoadList then
            // reports as Cancelled.
            if (transfer != null && transfer.TransferFtpWebRequest != null)
            {
                transfer.TransferFtpWebRequest.Abort();
            }
        }

        /// <summary>
        /// 下载列表及其媒体，下完才返回
        /// </summary>
        /// <param name="listName">列表文件名</param>
        /// <param name="fileList">不用</param>
        /// <param name="listSaveDir">列表保存目录</param>
        /// <param name="mediaSaveDir">媒体保存目录</param>
        /// <param name="token">调用者的令牌，随完成事件带回</param>
        public void DownLoadList(string listName, List<string> fileList, string listSaveDir, string mediaSaveDir, object token)
        {
            ListTransmiteRes res;
            try
            {
                res = DownLoad(listName, listSaveDir, mediaSaveDir);
            }
            catch (Exception)
            {
                // Unexpected exceptions become UnknownErr, and the complete event still fires.
                res = ListTransmiteRes.UnknownErr;
            }
            // A cancel overrides any result, even Success.
            if (_bCancel)
            {
                res = ListTransmiteRes.Cancelled;
            }
            if (ListDownloadCompleteEvent != null)
            {
                ListDownloadCompleteEvent(this, new ListTransmiteCompleteEventArgs(res, listName, listSaveDir, mediaSaveDir, token));
            }
        }

        /// <summary>
        /// 读出列表中的媒体
        /// </summary>
        protected virtual bool GetMediaList(string listPath, List<IMedia> mediaList)
        {
            bool ok = false;
            PagePlaylistFile playlist = new PagePlaylistFile(listPath, XmlFile.XmlFileFlag.UTF8, ref ok);
            return ok && playlist.GetAllMedia(typeof(MediaMd5Code), mediaList);
        }

        private static ListTransmiteRes ToListTransmiteRes(OperateRes res, ListTransmiteRes notFound)
        {
            switch (res)
            {
                case OperateRes.Success:
                    return ListTransmiteRes.Success;
                case OperateRes.UriFormatErr:
                case OperateRes.ConnectionErr:
                    return ListTransmiteRes.ConnServerErr;
                case OperateRes.UserNameOrPwdErr:
                    return ListTransmiteRes.UserNameOrPwdWrong;
                case OperateRes.RemoteFileOrDirNotFound:
                    return notFound;
                default:
                    return ListTransmiteRes.DownloadFail;
            }
        }

        private ListTransmiteRes DownLoad(string listName, string listSaveDir, string mediaSaveDir)
        {
            try
            {
                Directory.CreateDirectory(listSaveDir);
            }
            catch (Exception)
            {
                return ListTransmiteRes.CreateListDestDirErr;
            }
            if (ListDownloadInfoEvent != null)
            {
                ListDownloadInfoEvent(this, new TransmitFileListArgs(new List<string> { listName }));
            }
            TransfersInfoBase transfer = new TransfersInfoBase();
            _currentTransfer = transfer;
            // Cancel is checked before starting; a missing remote file maps to
            // ListNotExistInServer.
            ListTransmiteRes res = _bCancel ? ListTransmiteRes.Cancelled : ToListTransmiteRes(
                (OperateRes)_listClient.DownloadFile(ref transfer, listName, listSaveDir, listName, true, null), ListTransmiteRes.ListNotExistInServer);
            if (res != ListTransmiteRes.Success)
            {
                return res;
            }
            List<IMedia> mediaList = new List<IMedia>();
            // The list is parsed from the local copy that was just downloaded.
            if (!GetMediaList(Path.Combine(listSaveDir, listName), mediaList))
            {
                return ListTransmiteRes.ListInvalid;
            }
            try
            {
                Directory.CreateDirectory(mediaSaveDir);
            }
            catch (Exception)
            {
                return ListTransmiteRes.CreateMediaDestDirErr;
            }

            // 本地没有的媒体文件名及其MD5码
            List<string> names = new List<string>();
            List<string> md5Codes = new List<string>();
            foreach (IMedia media in mediaList)
            {
                // Only file, static-file and URL media have a path; other kinds are skipped.
                string path = media is FileMedia ? ((FileMedia)media).Path
                    : media is StaticFileMedia ? ((StaticFileMedia)media).Path
                    : media is URLMedia ? ((URLMedia)media).UrlAddress : null;
                // GetAllMedia was given MediaMd5Code, so CustomObj is expected to be that type;
                // anything else throws and ends as UnknownErr.
                string md5 = ((MediaMd5Code)((MediaItemBase)media).CustomObj).MediaFileMd5Code;
                if (string.IsNullOrEmpty(path) || (media is URLMedia && string.IsNullOrEmpty(md5)))
                {
                    continue;
                }
                // Example: clip.mp4 with MD5 ab12 becomes clip.ab12.mp4, so each content version
                // has its own name.
                string name = Path.GetFileNameWithoutExtension(path) + "." + md5 + Path.GetExtension(path);
                // A local file with the same name counts as present without its contents being
                // checked; media repeated in the list are fetched once.
                if (!names.Contains(name) && !File.Exists(Path.Combine(mediaSaveDir, name)))
                {
                    names.Add(name);
                    md5Codes.Add(md5);
                }
            }
            if (MediaDownloadInfoEvent != null)
            {
                MediaDownloadInfoEvent(this, new TransmitFileListArgs(new List<string>(names)));
            }

            // Stops at the first failure; later media are not tried.
            for (int i = 0; i < names.Count; i++)
            {
                res = DownLoadMedia(names[i], md5Codes[i], mediaSaveDir);
                if (res != ListTransmiteRes.Success)
                {
                    return res;
                }
            }
            return ListTransmiteRes.Success;
        }

        private ListTransmiteRes DownLoadMedia(string name, string md5, string mediaSaveDir)
        {
            TransmiteFileInfo fileInfo = new TransmiteFileInfo();
            fileInfo.Token = name;
            fileInfo.TransfersInfo = new TransfersInfoBase { FileNameInfo = name, FullPath = Path.Combine(mediaSaveDir, name) };
            fileInfo.FileStatus = FileTransmiteStatus.Transmitting;
            TransfersInfoBase transfer = fileInfo.TransfersInfo;
            // Set before the cancel check so CancelTransmite can abort this transfer.
            _currentTransfer = transfer;
            if (_bCancel)
            {
                return ListTransmiteRes.Cancelled;
            }
            ListTransmiteRes res = ToListTransmiteRes((OperateRes)_mediaClient.DownloadFile(ref transfer, name, mediaSaveDir, name, true,
                delegate (object sender, DownLoadProgressChangedEventArgs e)
                {
                    // Example: 512 of 2048 bytes gives 25.
                    fileInfo.TransmitePercentage = (int)(e.BytesReceived * 100 / e.TotalBytesToReceive);
                    if (SingleFileDownloader_ProgressChangedEvent != null)
                    {
                        SingleFileDownloader_ProgressChangedEvent(this, new FileSetTransmitProgressChangedEventArgs(fileInfo));
                    }
                }), ListTransmiteRes.NotAllMediaExistInServer);
            // The check only runs when an MD5 is given. A mismatched file is deleted so the next
            // run downloads it again instead of taking it as present.
            if (res == ListTransmiteRes.Success && !string.IsNullOrEmpty(md5))
            {
                string localMd5 = "";
                // Uses the mode and length from FileMd5Caculator, so it must match how the
                // server's code was made.
                MD5Helper.CreateMD5(fileInfo.TransfersInfo.FullPath, FileMd5Caculator.Md5CaculateMode, FileMd5Caculator.Md5CaculateLength, ref localMd5);
                if (!string.Equals(localMd5, md5, StringComparison.OrdinalIgnoreCase))
                {
                    File.Delete(fileInfo.TransfersInfo.FullPath);
                    res = ListTransmiteRes.MediaMD5Err;
                }
            }
            fileInfo.FileStatus = res == ListTransmiteRes.Success ? FileTransmiteStatus.Complete : FileTransmiteStatus.Failed;
            // The completion event fires only for successful files.
            if (res == ListTransmiteRes.Success && SingleFileDownloadCompleteEvent != null)
            {
                SingleFileDownloadCompleteEvent(this, new TransmiteSingleFileEventArgs(name));
            }
            return res;
        }
    }
}
