using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Nova.Net.Ftp;

namespace Nova.DrataVik
{
    /// <summary>
    /// 播放日志的上传结果
    /// </summary>
    public enum PlayLogTransmiteRes
    {
        OK,
        /// <summary>
        /// 连接不上服务器
        /// </summary>
        TransFailedConnectError,
        /// <summary>
        /// 服务器上的日志目录不可用
        /// </summary>
        TransFailedSourceNotExist,
        Canceled,
        TransFailedForInvalidAccount,
        /// <summary>
        /// 其它错误
        /// </summary>
        TransFailedForInvalidFile,
        /// <summary>
        /// 时间段内没有日志
        /// </summary>
        TransFailedSourceIsEmpty
    }

    /// <summary>
    /// 播放日志上传完毕
    /// </summary>
    public class PlayLogTransmiteCompleteEventArgs : EventArgs
    {
        public PlayLogTransmiteCompleteEventArgs(PlayLogTransmiteRes res, string fileName, object token)
        {
            TransmiteRes = res;
            FileName = fileName;
            Token = token;
        }

        public PlayLogTransmiteRes TransmiteRes { get; private set; }

        /// <summary>
        /// 出错的文件名，没有时为""
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// 调用者的令牌
        /// </summary>
        public object Token { get; private set; }
    }

    public delegate void PlayLogTransmiteCompleteEventHandler(object sender, PlayLogTransmiteCompleteEventArgs e);

    /// <summary>
    /// 上传播放日志：日志目录下每个屏体子目录中日期在时间段内（不含今天）的"yyyy-M-d.plylog"，
    /// 先复制到临时目录，再传到服务器目录下同名的屏体子目录
    /// </summary>
    public class PlayLogUpLoader
    {
        private const string LogFilePostfix = ".plylog";
        private readonly Uri _dirUri;
        private readonly string _userName;
        private readonly string _password;
        private readonly Encoding _encoding;

        public PlayLogUpLoader(Uri dirUri, string userName, string password, Encoding encoding)
        {
            _dirUri = dirUri;
            _userName = userName;
            _password = password;
            _encoding = encoding;
        }

        public bool IsEnableSsl { get; set; }

        /// <summary>
        /// 已上传的日志（本地原路径）
        /// </summary>
        public List<string> LogList { get; private set; } = new List<string>();

        /// <summary>
        /// 正在上传的一个屏体的日志，换屏体时换成新的列表
        /// </summary>
        public List<TransmiteFileInfo> LogTransmiteList { get; private set; }

        /// <summary>
        /// 上传结束时激发一次
        /// </summary>
        public event PlayLogTransmiteCompleteEventHandler LogUpLoadCompleteEvent;

        /// <summary>
        /// 上传时间段内的日志，传完才返回
        /// </summary>
        /// <param name="logSrcDir">日志目录</param>
        /// <param name="tempDir">临时目录</param>
        /// <param name="startTime">起始日期</param>
        /// <param name="endTime">结束日期</param>
        /// <param name="token">调用者的令牌，随完成事件带回</param>
        public void UpLoadPlayLog(string logSrcDir, string tempDir, DateTime startTime, DateTime endTime, object token)
        {
            // This blocks until done. The event is raised on the caller's thread before returning.
            string fileName = "";
            PlayLogTransmiteRes res;
            try
            {
                // Times are cut to dates, so the whole end day is included.
                res = UpLoad(logSrcDir, tempDir, startTime.Date, endTime.Date, ref fileName);
            }
            catch (Exception)
            {
                // Exceptions such as copy failures map here. fileName then holds the file being
                // handled, if one was reached.
                res = PlayLogTransmiteRes.TransFailedForInvalidFile;
            }
            if (LogUpLoadCompleteEvent != null)
            {
                LogUpLoadCompleteEvent(this, new PlayLogTransmiteCompleteEventArgs(res, fileName, token));
            }
        }

        private PlayLogTransmiteRes UpLoad(string logSrcDir, string tempDir, DateTime startDate, DateTime endDate, ref string fileName)
        {
            SortedDictionary<string, List<string>> screenLogs = new SortedDictionary<string, List<string>>();
            // A missing log directory ends as TransFailedSourceIsEmpty, not as an exception.
            string[] screenDirs = Directory.Exists(logSrcDir) ? Directory.GetDirectories(logSrcDir) : new string[0];
            foreach (string screenDir in screenDirs)
            {
                List<string> logs = new List<string>();
                // Only direct subdirectories are searched. Log files lying directly in logSrcDir
                // are ignored.
                foreach (string log in Directory.GetFiles(screenDir, "*" + LogFilePostfix))
                {
                    DateTime date;
                    // The name is parsed with the current culture, and names that do not parse are
                    // skipped. Today's log is never uploaded, even inside the range.
                    if (DateTime.TryParse(Path.GetFileNameWithoutExtension(log), out date)
                        && date.Date >= startDate && date.Date <= endDate && date.Date != DateTime.Today)
                    {
                        logs.Add(log);
                    }
                }
                if (logs.Count > 0)
                {
                    // This sorts the full paths as strings, not in date order. With unpadded
                    // months, "-10-" sorts before "-9-".
                    logs.Sort();
                    // The subdirectory name names both the server subdirectory and the temp
                    // subdirectory.
                    screenLogs.Add(Path.GetFileName(screenDir), logs);
                }
            }
            if (screenLogs.Count == 0)
            {
                return PlayLogTransmiteRes.TransFailedSourceIsEmpty;
            }

            // Screens run in sorted key order. A failure stops all later screens, and earlier ones
            // stay uploaded and listed in LogList.
            foreach (KeyValuePair<string, List<string>> screen in screenLogs)
            {
                List<TransmiteFileInfo> infos = new List<TransmiteFileInfo>();
                foreach (string log in screen.Value)
                {
                    TransmiteFileInfo info = new TransmiteFileInfo();
                    info.Token = screen.Key;
                    info.TransfersInfo = new TransfersInfoBase { FileNameInfo = Path.GetFileName(log), FullPath = log };
                    infos.Add(info);
                }
                // The list is replaced for each screen, so observers see only the current screen's
                // files.
                LogTransmiteList = infos;

                FtpClient client = new FtpClient(new Uri(_dirUri.ToString().TrimEnd('/') + "/" + screen.Key), _encoding);
                client.UserName = _userName;
                client.Password = _password;
                client.IsEnableSsl = IsEnableSsl;
                OperateRes res = (OperateRes)client.MakeDirectory();
                if (res != OperateRes.Success)
                {
                    return ToPlayLogTransmiteRes(res);
                }
                foreach (TransmiteFileInfo info in infos)
                {
                    // fileName is set before each file, so a failure or exception reports this
                    // file's name.
                    fileName = info.TransfersInfo.FileNameInfo;
                    info.FileStatus = FileTransmiteStatus.Transmitting;
                    string copy = Path.Combine(Path.Combine(tempDir, screen.Key), fileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    // Overwrite is true, so a copy left by an earlier run does not make the copy
                    // fail.
                    File.Copy(info.TransfersInfo.FullPath, copy, true);
                    res = (OperateRes)client.UploadFile(copy, fileName);
                    // The copy is removed before the result is checked, so a failed upload leaves
                    // no copy either.
                    File.Delete(copy);
                    if (res != OperateRes.Success)
                    {
                        info.FileStatus = FileTransmiteStatus.Failed;
                        return ToPlayLogTransmiteRes(res);
                    }
                    info.FileStatus = FileTransmiteStatus.Complete;
                    info.TransmitePercentage = 100;
                    // LogList is never cleared in this class. It grows across repeated calls.
                    LogList.Add(info.TransfersInfo.FullPath);
                }
            }
            // fileName is cleared so that success reports "", as the event argument promises.
            fileName = "";
            return PlayLogTransmiteRes.OK;
        }

        private static PlayLogTransmiteRes ToPlayLogTransmiteRes(OperateRes res)
        {
            switch (res)
            {
                case OperateRes.UriFormatErr:
                case OperateRes.ConnectionErr:
                    return PlayLogTransmiteRes.TransFailedConnectError;
                case OperateRes.UserNameOrPwdErr:
                    return PlayLogTransmiteRes.TransFailedForInvalidAccount;
                case OperateRes.RemoteFileOrDirNotFound:
                    return PlayLogTransmiteRes.TransFailedSourceNotExist;
                default:
                    return PlayLogTransmiteRes.TransFailedForInvalidFile;
            }
        }
    }
}
