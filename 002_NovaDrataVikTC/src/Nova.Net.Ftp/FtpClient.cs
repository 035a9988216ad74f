using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Nova.Net.Ftp
{
    /// <summary>
    /// FTP操作的结果
    /// </summary>
    public enum OperateRes
    {
        Success,
        UriFormatErr,
        /// <summary>
        /// 连接不上服务器或传输中断
        /// </summary>
        ConnectionErr,
        RemoteFileOrDirNotFound,
        UserNameOrPwdErr,
        ExistingTransfer,
        /// <summary>
        /// 本地文件不能读写
        /// </summary>
        LocalFileErr,
        /// <summary>
        /// 服务器拒绝了其它请求
        /// </summary>
        TransferRefused,
        DirExist,
        PassiveModeErr,
        UnknownErr
    }

    /// <summary>
    /// 一次传输的信息
    /// </summary>
    public class TransfersInfoBase
    {
        /// <summary>
        /// 传输所用的请求，取消传输时中止它
        /// </summary>
        public FtpWebRequest TransferFtpWebRequest { get; set; }

        /// <summary>
        /// 服务器上的文件名
        /// </summary>
        public string FileNameInfo { get; set; }

        /// <summary>
        /// 本地文件路径
        /// </summary>
        public string FullPath { get; set; }
    }

    /// <summary>
    /// 下载进度；服务器不给文件大小时总字节数取已收到的字节数，总是大于0
    /// </summary>
    public class DownLoadProgressChangedEventArgs : EventArgs
    {
        public DownLoadProgressChangedEventArgs(long bytesReceived, long totalBytesToReceive)
        {
            BytesReceived = bytesReceived;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public long BytesReceived { get; private set; }
        public long TotalBytesToReceive { get; private set; }
    }

    public delegate void DownLoadProgressChangedEventHandler(object sender, DownLoadProgressChangedEventArgs e);

    /// <summary>
    /// 对服务器上一个目录的FTP操作（System.Net.FtpWebRequest）；各方法返回OperateRes的整数值，不抛出异常
    /// </summary>
    public class FtpClient
    {
        private readonly string _dir;

        /// <param name="dirUri">服务器上的目录</param>
        /// <param name="encoding">文件名编码；FtpWebRequest总按UTF-8发送文件名</param>
        public FtpClient(Uri dirUri, Encoding encoding)
        {
            _dir = dirUri.ToString().TrimEnd('/');
        }

        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// 是否用FTPS（显式TLS）
        /// </summary>
        public bool IsEnableSsl { get; set; }

        private FtpWebRequest CreateRequest(string url, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // Credentials are built per request from the current values, so changes apply from the
            // next call.
            request.Credentials = new NetworkCredential(UserName, Password);
            request.EnableSsl = IsEnableSsl;
            // Connections are not reused. Each request opens and closes its own control
            // connection.
            request.KeepAlive = false;
            // Binary type sends the bytes unchanged, with no line-ending translation.
            request.UseBinary = true;
            return request;
        }

        private static OperateRes GetOperateRes(Exception ex)
        {
            if (ex is UriFormatException)
            {
                return OperateRes.UriFormatErr;
            }
            WebException webEx = ex as WebException;
            FtpWebResponse response = webEx == null ? null : webEx.Response as FtpWebResponse;
            // With no FTP reply (name lookup, refused connection, timeout, broken stream),
            // WebException and IOException give ConnectionErr. Anything else gives UnknownErr.
            if (response == null || response.StatusCode == FtpStatusCode.Undefined)
            {
                return ex is WebException || ex is IOException ? OperateRes.ConnectionErr : OperateRes.UnknownErr;
            }
            switch (response.StatusCode)
            {
                // Reply 530.
                case FtpStatusCode.NotLoggedIn:
                    return OperateRes.UserNameOrPwdErr;
                // Replies 550 and 553. MakeDirectory relies on this mapping to pass over existing
                // directories.
                case FtpStatusCode.ActionNotTakenFileUnavailable:
                case FtpStatusCode.ActionNotTakenFilenameNotAllowed:
                    return OperateRes.RemoteFileOrDirNotFound;
                // Reply 425, no data connection.
                case FtpStatusCode.CantOpenData:
                    return OperateRes.PassiveModeErr;
                default:
                    // Any other reply code.
                    return OperateRes.TransferRefused;
            }
        }

        /// <summary>
        /// 执行不传数据的命令，读出回应中的文本
        /// </summary>
        private OperateRes Execute(string url, string method, string renameTo, out string text)
        {
            text = "";
            try
            {
                FtpWebRequest request = CreateRequest(url, method);
                if (renameTo != null)
                {
                    request.RenameTo = renameTo;
                }
                // Both the response and the reader are disposed, which closes the connection.
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    text = reader.ReadToEnd();
                }
                return OperateRes.Success;
            }
            catch (Exception ex)
            {
                return GetOperateRes(ex);
            }
        }

        /// <summary>
        /// 列出目录中的文件名
        /// </summary>
        public int ListDirectory(out List<string> names)
        {
            string text;
            names = new List<string>();
            // The trailing slash makes FtpWebRequest treat the URI as a directory. On failure text
            // is "", so names is empty; check the result before trusting the list.
            OperateRes res = Execute(_dir + "/", WebRequestMethods.Ftp.ListDirectory, null, out text);
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Some servers list paths. GetFileName keeps only the name.
                names.Add(Path.GetFileName(line));
            }
            return (int)res;
        }

        /// <summary>
        /// 目录中是否有该文件
        /// </summary>
        public int IsFileExist(string fileName, ref bool exist)
        {
            List<string> names;
            int res = ListDirectory(out names);
            // A listing failure also gives exist = false. Only the return value tells it apart
            // from a real absence.
            exist = names.Contains(fileName);
            return res;
        }

        /// <summary>
        /// 逐级创建该目录，已有的不算错
        /// </summary>
        public int MakeDirectory()
        {
            try
            {
                Uri uri = new Uri(_dir);
                string path = uri.GetLeftPart(UriPartial.Authority);
                string text;
                foreach (string segment in uri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    path += "/" + segment;
                    OperateRes res = Execute(path, WebRequestMethods.Ftp.MakeDirectory, null, out text);
                    // An existing directory answers 550, which maps to RemoteFileOrDirNotFound, so
                    // it is passed over. A 550 for any other cause is passed over too and shows up
                    // in a later operation.
                    if (res != OperateRes.Success && res != OperateRes.RemoteFileOrDirNotFound)
                    {
                        return (int)res;
                    }
                }
                // A URI with no path segments sends nothing and succeeds.
                return (int)OperateRes.Success;
            }
            catch (Exception ex)
            {
                return (int)GetOperateRes(ex);
            }
        }

        /// <summary>
        /// 重命名目录中的文件
        /// </summary>
        public int Rename(string fileName, string newFileName)
        {
            string text;
            // The new name is sent as RenameTo exactly as given. Callers here pass a bare file
            // name.
            return (int)Execute(_dir + "/" + fileName, WebRequestMethods.Ftp.Rename, newFileName, out text);
        }

        /// <summary>
        /// 把本地文件上传到目录中
        /// </summary>
        public int UploadFile(string localPath, string remoteFileName)
        {
            FileStream file;
            try
            {
                // The file is opened before contacting the server, so an unreadable local file
                // gives LocalFileErr without any network request.
                file = File.OpenRead(localPath);
            }
            catch (Exception)
            {
                return (int)OperateRes.LocalFileErr;
            }
            using (file)
            {
                try
                {
                    FtpWebRequest request = CreateRequest(_dir + "/" + remoteFileName, WebRequestMethods.Ftp.UploadFile);
                    using (Stream stream = request.GetRequestStream())
                    {
                        file.CopyTo(stream);
                    }
                    // The request stream is closed before GetResponse. The response carries the
                    // server's final reply, so a refused or broken upload surfaces here.
                    request.GetResponse().Close();
                    return (int)OperateRes.Success;
                }
                catch (Exception ex)
                {
                    return (int)GetOperateRes(ex);
                }
            }
        }

        /// <summary>
        /// 下载前的准备：检查本地路径，问文件大小，建好请求
        /// </summary>
        private OperateRes PrepareDownload(ref TransfersInfoBase info, string remoteFileName, string localDir, string localFileName, bool overwrite, out long total)
        {
            // -1 means the size is unknown.
            total = -1;
            if (info == null)
            {
                // The caller may pass null. The new info is returned through ref.
                info = new TransfersInfoBase();
            }
            info.FileNameInfo = remoteFileName;
            info.FullPath = Path.Combine(localDir, localFileName);
            try
            {
                // An existing file with overwrite false gives LocalFileErr, and nothing is sent to
                // the server.
                if (!overwrite && File.Exists(info.FullPath))
                {
                    return OperateRes.LocalFileErr;
                }
                Directory.CreateDirectory(localDir);
            }
            catch (Exception)
            {
                return OperateRes.LocalFileErr;
            }
            string url = _dir + "/" + remoteFileName;
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)CreateRequest(url, WebRequestMethods.Ftp.GetFileSize).GetResponse())
                {
                    total = response.ContentLength;
                }
            }
            catch (Exception ex)
            {
                // 有的服务器不回答文件大小（550），此时边收边算
                OperateRes res = GetOperateRes(ex);
                // total stays -1. If the file really is missing, the download itself reports it.
                if (res != OperateRes.RemoteFileOrDirNotFound)
                {
                    return res;
                }
            }
            try
            {
                // The request is only created here and nothing is sent until GetResponse in
                // Transfer. From this point the caller can abort info.TransferFtpWebRequest.
                info.TransferFtpWebRequest = CreateRequest(url, WebRequestMethods.Ftp.DownloadFile);
                return OperateRes.Success;
            }
            catch (Exception ex)
            {
                return GetOperateRes(ex);
            }
        }

        /// <summary>
        /// 收下文件：先写到临时文件，收完再换上
        /// </summary>
        private OperateRes Transfer(TransfersInfoBase info, long total, DownLoadProgressChangedEventHandler progress, out Exception error)
        {
            error = null;
            // Writing to ".part" means an existing file at FullPath is replaced only by a complete
            // download.
            string tempPath = info.FullPath + ".part";
            try
            {
                using (FtpWebResponse response = (FtpWebResponse)info.TransferFtpWebRequest.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream file = File.Create(tempPath))
                {
                    byte[] buffer = new byte[32768];
                    long received = 0;
                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        file.Write(buffer, 0, count);
                        received += count;
                        if (progress != null)
                        {
                            // Math.Max keeps total at least received. With an unknown size (-1)
                            // and 32768 bytes in, total is 32768, so a percentage never exceeds
                            // 100 or divides by zero.
                            progress(this, new DownLoadProgressChangedEventArgs(received, Math.Max(total, received)));
                        }
                    }
                }
                // File.Move fails if the target exists. File.Delete does nothing when the file is
                // missing.
                File.Delete(info.FullPath);
                File.Move(tempPath, info.FullPath);
                return OperateRes.Success;
            }
            catch (Exception ex)
            {
                error = ex;
                try
                {
                    // A cleanup failure is ignored so that the original error is returned.
                    File.Delete(tempPath);
                }
                catch (Exception)
                {
                }
                return GetOperateRes(ex);
            }
        }

        /// <summary>
        /// 下载文件，下完才返回
        /// </summary>
        public int DownloadFile(ref TransfersInfoBase info, string remoteFileName, string localDir, string localFileName, bool overwrite, DownLoadProgressChangedEventHandler progress)
        {
            long total;
            OperateRes res = PrepareDownload(ref info, remoteFileName, localDir, localFileName, overwrite, out total);
            Exception error;
            // Only Transfer's result is returned. Its exception is not used here.
            return (int)(res != OperateRes.Success ? res : Transfer(info, total, progress, out error));
        }

        /// <summary>
        /// 在后台线程下载文件；返回Success时info.TransferFtpWebRequest已建好，下完（或被中止）后激发completed一次
        /// </summary>
        public int DownloadFileAsync(ref TransfersInfoBase info, string remoteFileName, string localDir, string localFileName, bool overwrite,
            DownLoadProgressChangedEventHandler progress, AsyncCompletedEventHandler completed)
        {
            long total;
            OperateRes res = PrepareDownload(ref info, remoteFileName, localDir, localFileName, overwrite, out total);
            if (res != OperateRes.Success)
            {
                return (int)res;
            }
            // A ref parameter cannot be captured by an anonymous method, hence the local copy.
            TransfersInfoBase transfer = info;
            ThreadPool.QueueUserWorkItem(delegate
            {
                Exception error;
                Transfer(transfer, total, progress, out error);
                WebException webEx = error as WebException;
                // Aborting info.TransferFtpWebRequest ends in a WebException with RequestCanceled.
                // That is reported as Cancelled with a null Error.
                bool cancelled = webEx != null && webEx.Status == WebExceptionStatus.RequestCanceled;
                if (completed != null)
                {
                    // completed is raised on a thread-pool thread.
                    completed(this, new AsyncCompletedEventArgs(cancelled ? null : error, cancelled, null));
                }
            });
            // Success means only that the download was started.
            return (int)OperateRes.Success;
        }
    }
}
