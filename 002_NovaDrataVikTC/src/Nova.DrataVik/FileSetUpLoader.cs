using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Nova.Net.Ftp;

namespace Nova.DrataVik
{
    /// <summary>
    /// 文件集的传输结果
    /// </summary>
    public enum FileSetTransmiteRes
    {
        Succeed = 0,
        InvalidPara,
        /// <summary>
        /// 连接不上服务器或连接中断（可重试）
        /// </summary>
        ConnectToServerFailed,
        /// <summary>
        /// 服务器上的目标目录建不成（可重试）
        /// </summary>
        CreateDestDirErr,
        DownLoadFileFailed,
        TransmiteBeCancelled,
        FileNotExistInServer,
        InsufficientHarddiskSpaceLocal,
        InsufficientHarddiskSpaceServer,
        UpLoadFileFailed,
        FileNotExistInLocal,
        NotExistDriver,
        FileMD5Err,
        UnKnownErr,
        WrongUserNameOrPwd
    }

    /// <summary>
    /// 文件集传输完毕
    /// </summary>
    public class FileSetTransmiteCompleteEventArgs : EventArgs
    {
        public FileSetTransmiteCompleteEventArgs(FileSetTransmiteRes res, object token)
        {
            TransmiteRes = res;
            Token = token;
        }

        public FileSetTransmiteRes TransmiteRes { get; private set; }

        /// <summary>
        /// 调用者的令牌
        /// </summary>
        public object Token { get; private set; }
    }

    public delegate void FileSetTransmiteCompleteEventHnadler(object sender, FileSetTransmiteCompleteEventArgs e);

    /// <summary>
    /// 把一组文件上传到FTP目录（目录不存在时逐级创建）：每个文件先以"文件名+临时后缀"上传，传完再改回原名
    /// </summary>
    public class FileSetUpLoader
    {
        private readonly FtpClient _client;

        public FileSetUpLoader(Uri remoteDir, string userName, string password, Encoding encoding)
        {
            _client = new FtpClient(remoteDir, encoding) { UserName = userName, Password = password };
        }

        public bool IsEnableSsl
        {
            get { return _client.IsEnableSsl; }
            set { _client.IsEnableSsl = value; }
        }

        /// <summary>
        /// 上传结束时激发一次（在后台线程）
        /// </summary>
        public event FileSetTransmiteCompleteEventHnadler FileSetUpLoadCompleteEvent;

        /// <summary>
        /// 在后台线程上传文件集
        /// </summary>
        /// <param name="fileList">本地文件</param>
        /// <param name="tempPostfix">上传中的临时后缀</param>
        /// <param name="bDeleteSrcFile">传完是否删除本地文件</param>
        /// <param name="bOverWrite">服务器上已有同名文件时是否覆盖，不覆盖时保留服务器上的</param>
        /// <param name="token">调用者的令牌，随完成事件带回</param>
        public void UpLoadFileSet(List<string> fileList, string tempPostfix, bool bDeleteSrcFile, bool bOverWrite, object token)
        {
            // This returns at once. The result arrives only through the event, on a thread-pool
            // thread, so UI handlers must marshal back.
            ThreadPool.QueueUserWorkItem(delegate
            {
                FileSetTransmiteRes res;
                try
                {
                    res = UpLoad(fileList, tempPostfix, bDeleteSrcFile, bOverWrite);
                }
                catch (Exception)
                {
                    // Any exception becomes UnKnownErr, so the event is still raised exactly once.
                    res = FileSetTransmiteRes.UnKnownErr;
                }
                if (FileSetUpLoadCompleteEvent != null)
                {
                    FileSetUpLoadCompleteEvent(this, new FileSetTransmiteCompleteEventArgs(res, token));
                }
            });
        }

        private FileSetTransmiteRes UpLoad(List<string> fileList, string tempPostfix, bool bDeleteSrcFile, bool bOverWrite)
        {
            OperateRes res = (OperateRes)_client.MakeDirectory();
            List<string> remoteFiles = new List<string>();
            // The server is listed only when not overwriting. With overwrite, remoteFiles stays
            // empty and every file is sent.
            if (res == OperateRes.Success && !bOverWrite)
            {
                res = (OperateRes)_client.ListDirectory(out remoteFiles);
            }
            foreach (string file in fileList)
            {
                // This is checked at the top of each pass. A failed directory, listing or previous
                // file stops the rest, and res carries that failure into the switch.
                if (res != OperateRes.Success)
                {
                    break;
                }
                if (!File.Exists(file))
                {
                    // A missing local file ends the call at once. Files before it are already
                    // uploaded, and deleted if bDeleteSrcFile is set.
                    return FileSetTransmiteRes.FileNotExistInLocal;
                }
                string name = Path.GetFileName(file);
                // This is a case-sensitive match on the bare name. Skipped files are not deleted
                // locally, even with bDeleteSrcFile.
                if (remoteFiles.Contains(name))
                {
                    continue;
                }
                // The file goes up under the temporary name and is renamed after. The final name
                // therefore appears only for a fully sent file.
                res = (OperateRes)_client.UploadFile(file, name + tempPostfix);
                if (res == OperateRes.Success)
                {
                    res = (OperateRes)_client.Rename(name + tempPostfix, name);
                }
                // The local file is deleted only after both the upload and the rename succeed.
                if (res == OperateRes.Success && bDeleteSrcFile)
                {
                    File.Delete(file);
                }
            }
            switch (res)
            {
                // With an empty fileList, the result is that of MakeDirectory or ListDirectory.
                case OperateRes.Success:
                    return FileSetTransmiteRes.Succeed;
                case OperateRes.UriFormatErr:
                case OperateRes.ConnectionErr:
                    return FileSetTransmiteRes.ConnectToServerFailed;
                case OperateRes.UserNameOrPwdErr:
                    return FileSetTransmiteRes.WrongUserNameOrPwd;
                // This is also reached when an upload or rename got a 550/553 reply, not only from
                // the directory.
                case OperateRes.RemoteFileOrDirNotFound:
                    return FileSetTransmiteRes.CreateDestDirErr;
                default:
                    return FileSetTransmiteRes.UpLoadFileFailed;
            }
        }
    }
}
