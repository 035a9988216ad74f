/*
 * Shows the result of the last software update in a user control and runs a new update when a
 * request command arrives. BeginUpdate checks the network connection, the updater path and the
 * '+'-separated command parameters, then runs DownLoad on a thread-pool thread. DownLoad confirms
 * the file exists on the FTP server and starts an asynchronous download; its progress and
 * completion callbacks drive the status labels, an MD5 check and ZIP extraction into the temporary
 * directory. Every outcome ends in OnUpdateComplete, which raises UpdateCompleteEvent, writes the
 * result and reason, clears the current command and may start a command that arrived in the
 * meantime. Label texts go through SetControlText because the callbacks run off the UI thread, and
 * ReLoadLanguage re-reads the language table and rewrites every runtime text.
 */
#define DEBUG  //需在TraceSwitch之前定义
using System;
using System.Collections;
using Nova.Resource.Language;
using System.Text;
using System.Net;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Nova.DrataVik.MarsSite;
using Nova.Net.Ftp;
using System.Diagnostics;
using Nova.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;   //增加对语言库的支持
using System.IO;
using Nova.Algorithms.CheckCodes;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// UC_UpdateInfo 的摘要说明。
    /// </summary>
    public class UC_UpdateInfo : Nova.Control.DoubleBufferControl.DoubleBufferUserControl
    {
        /// <summary>
        /// Prefix for every trace line written by this control: the application domain's friendly
        /// name followed by this file's tag.
        /// </summary>
        private readonly string DebugInfoHead = AppDomain.CurrentDomain.FriendlyName + "--UC_UpdateInfo.cs:>>>>";

        #region 该类使用的变量定义
        /// <summary>
        /// The version the running update moves to, taken from the command's second '+' field and
        /// inserted into the 'will update to' status line.
        /// </summary>
        private string _newVersion = "";
        /// <summary>
        /// Local folder that receives the downloaded archive and its extracted files; the whole
        /// folder is deleted recursively if extraction throws.
        /// </summary>
        private string _tempDirectoryPath;
        private const int MODEM = 1;
        private const int LAN = 2;
        private const int PROXY = 4;

        #region 与服务器通信要用到的变量，这些变量可能需要由程序设置
        /// <summary>
        /// BeginUpdate only checks that a file exists at this path, and fails with SoftwareNotExist
        /// when it does not.
        /// </summary>
        private string _updateSoftwarePath = "";

        /// <summary>
        /// A command received while another update was running. OnUpdateComplete starts it, with
        /// the three fields below, only when the running update did not succeed.
        /// </summary>
        private RequestCommand _waitReqCmd;  //正在等待最后更新信息的命令,
        private Uri _waitServerDir;          //等待中命令的服务器目录、用户名、密码
        private string _waitUserName;
        private string _waitPwd;
        /// <summary>
        /// Non-null from BeginUpdate until OnUpdateComplete. While it is set, a command with the
        /// same CommandId is ignored and any other command is queued in the wait fields.
        /// </summary>
        private RequestCommand _updateCmd;  //目前正在发出的最后更新命令

        /// <summary>
        /// Set only when an update was found unnecessary, either from the stored info or from the
        /// command, and exposed through VersionInServer.
        /// </summary>
        private string _versionInServer = "";
        /// <summary>
        /// Used by the server existence check when that check runs; the download itself gets the
        /// value BeginUpdate passed along.
        /// </summary>
        private bool _isEnableSsl;
        #endregion

        #region 更新设备信息要用到的变量


        /// <summary>
        /// File name taken from the command. It is the remote name inside the server's Update
        /// folder and, combined with _tempDirectoryPath, the local archive path.
        /// </summary>
        private string _downLoadFileName;

        /// <summary>
        /// Language texts keyed by lower-case names, because every lookup calls ToLower on its key.
        /// The table is null until ReLoadLanguage runs, and while it is null the built-in Chinese
        /// defaults are used.
        /// </summary>
        private Hashtable _infoTable;  //保存单项信息与语言对应的表格

        /// <summary>
        /// Stored result of the previous update; ReLoadLanguage reads it again each time it runs.
        /// </summary>
        private UpdateInfoStruct _updateInfo;

        /// <summary>
        /// Reason shown in the fail-reason label. The constructor sets it from the stored info, and
        /// OnUpdateComplete replaces it with each new outcome.
        /// </summary>
        private UpdateFailReason _updateFailReason = UpdateFailReason.UpdateOK;  //更新失败原因
        /// <summary>
        /// Chooses which text UpdateCurrentStatus writes. Progress events set it to downloading,
        /// ExtractZip sets extracting, and OnUpdateComplete sets finished.
        /// </summary>
        private CurrnetUpdateStatus _currentStatus = CurrnetUpdateStatus.undefine;
        #endregion
        /// <summary>
        /// 下载请求，用于取消下载
        /// </summary>
        private FtpWebRequest _downLoadRequest;

        /// <summary>
        /// Expected MD5 from the command's third field, compared as a plain string with the hash
        /// computed after the download.
        /// </summary>
        private string _md5;


        /// <summary>
        /// 处理更新请求
        /// </summary>
        private bool _bCancelled = false;


        #endregion

        private DownloadServerType _downloadServerType = DownloadServerType.HomeServer;

        #region 界面控件
        private System.Windows.Forms.Label label_curUpdateStatusText;
        private System.Windows.Forms.Label label_curUpdateStatusTwo;
        private System.Windows.Forms.Label label_curUpdateStatusOne;
        private System.Windows.Forms.Label label_updateTime;
        private System.Windows.Forms.Label label_updateResText;
        private System.Windows.Forms.Label label_updateTimeText;
        private System.Windows.Forms.Label label_updateRes;
        private System.Windows.Forms.Label label_failRes;
        private System.Windows.Forms.Label label_failResText;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_versionInfo;
        private System.Windows.Forms.Label label_currentVersionText;
        private System.Windows.Forms.Label label_beforeUpdateVersion;
        private System.Windows.Forms.Label label_beforeUpdateVersionText;
        private System.Windows.Forms.Label label_initialVersion;
        private System.Windows.Forms.Label label_currentVersion;
        private Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel doubleBufferTableLayoutPanel_main;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel_main;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_updateInfo;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 定义该类使用的代理
        //如果指定url的设备软硬件信息已更新则激发该事件,参数一为该事件对应的更新命令,参数二为更新是否成功
        public delegate void UpdateCompleteEventHandler(object sender, UpdateCompleteEventArgs e);
        /// <summary>
        /// Raised from OnUpdateComplete through delegate BeginInvoke, so handlers run on a
        /// thread-pool thread with a null sender and must marshal to the UI themselves.
        /// </summary>
        public event UpdateCompleteEventHandler UpdateCompleteEvent;

        //由于调用异步调用，DownLoad方法不会获得该代理类的引用
        /// <summary>
        /// 下载文件的委托，用于异步调用
        /// </summary>
        /// <param name="homeServerDir"></param>
        /// <param name="homeServerUserName"></param>
        /// <param name="homeServerPwd"></param>
        /// <param name="isEnableSsl"></param>
        private delegate void DownLoadDelegate(Uri homeServerDir, string homeServerUserName, string homeServerPwd, bool isEnableSsl);

        ///下载文件的进度条改变时，事件参数中包含下载进度
        private delegate void DownLoadProgressChangedDelegate(object sender, DownLoadProgressChangedEventArgs e);
        ///提供外部调用，修改界面上的文字
        private delegate void UpdateToolDelegate(System.Windows.Forms.Control control, string text);
        #endregion

        /// <summary>
        /// 目前正在发出的最后更新命令中的命令参数顺序
        /// </summary>
        enum UpdateSoftwareCmdParaIndex
        {
            fileUrl,
            userName,
            password,
            version,
            MD5,
        }

        /// <summary>
        /// 当前更新状态，每个状态对应界面上一个print
        /// </summary>
        enum CurrnetUpdateStatus
        {
            /// <summary>
            /// undefine clears the second status line, and finished shows the finished text.
            /// downloading and extracting show the target version plus either the percentage or the
            /// extraction text.
            /// </summary>
            undefine,
            downloading,
            extracting,
            finished

        }

        #region 公共属性

        /// <summary>
        /// Holds the server version once a 'no need to update' case has occurred; it stays empty
        /// until then.
        /// </summary>
        public string VersionInServer
        {
            get { return _versionInServer; }
        }
        /// <summary>
        /// The command of the update in progress, or null when none is running.
        /// </summary>
        public RequestCommand UpdateCmd
        {
            get { return _updateCmd; }
        }

        public bool IsEnableSsl
        {
            get { return _isEnableSsl; }
            // BeginUpdate hands the value current at that moment to the download, while the server
            // check reads the field only when it actually runs.
            set { _isEnableSsl = value; }
        }

        /// <summary>
        /// These setters go through SetControlText, so they may be called from any thread.
        /// </summary>
        public string UpdateStatusOne
        {
            set { SetControlText(label_curUpdateStatusOne, value); }
        }

        public string UpdateStatusTwo
        {
            set { SetControlText(label_curUpdateStatusTwo, value); }
        }

        public DateTime UpDateTime
        {
            set { SetControlText(label_updateTime, value.ToString("yyyy-MM-dd HH:mm:ss")); }
        }


        public DownloadServerType DownloadServerType
        {
            get { return _downloadServerType; }

            set { _downloadServerType = value; }
        }

        #endregion

        #region 构造器
        /// <summary>
        /// Fills the labels from the stored result of the previous update. _infoTable is still null
        /// at this point, so the built-in Chinese texts are shown until ReLoadLanguage runs.
        /// </summary>
        public UC_UpdateInfo(UpdateInfoStruct updateInfo, string tempDirPath, string updateSoftwarePath, string currentVersion)
        {
            InitializeComponent();

            #region 处理最后更新信息，界面文字由多语言支持
            _updateInfo = updateInfo;

            _tempDirectoryPath = tempDirPath;
            _updateSoftwarePath = updateSoftwarePath;
            // Caller-supplied text, shown exactly as given.
            label_currentVersion.Text = currentVersion;
            if (updateInfo.IsNewVersion)
            {
                label_initialVersion.Visible = false;
            }
            // With no previous update the designer defaults stay on screen, including their
            // placeholder texts.
            if (!updateInfo.IsUpdated)
            {
                //什么都不做
            }
            else //已经进行过升级
            {
                if (updateInfo.IsUpdateOk)  //如果升级成功
                {
                    label_beforeUpdateVersion.Text = updateInfo.VersionBeforeUpdate;
                    string strSucced = "成功";
                    //判断是否有语言库
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("UpdateSucceed".ToLower()))
                        {
                            strSucced = _infoTable["UpdateSucceed".ToLower()].ToString();
                        }
                    }
                    label_updateRes.Text = strSucced;
                }
                else
                {
                    // UpdateFailCause must be the name of an UpdateFailReason member; Enum.Parse
                    // throws for any other string.
                    _updateFailReason = (UpdateFailReason)Enum.Parse(typeof(UpdateFailReason), updateInfo.UpdateFailCause);
                    //如果是自动更新文件已经是最新的，则版本信息直接从服务器上获取，后面的处理不需要本地执行下载和更新
                    if (_updateFailReason == UpdateFailReason.NoNeedToUpdate)  //不需要更新
                    {
                        // Kept so that VersionInServer reports the server version even though no
                        // download runs in this session.
                        _versionInServer = updateInfo.VersionInServer;
                    }


                    string strRes = "失败";
                    //判断是否有语言库
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("UpdateFailed".ToLower()))
                        {
                            strRes = _infoTable["UpdateFailed".ToLower()].ToString();
                        }
                    }
                    label_updateRes.Text = strRes;
                    DisplayUpdateRes(_updateFailReason);
                }
                label_updateTime.Text = updateInfo.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss");
                // Marks the status finished so that UpdateCurrentStatus shows the finished text
                // rather than an empty status.
                _currentStatus = CurrnetUpdateStatus.finished;
                UpdateCurrentStatus(0);

            }

            #endregion


        }
        #endregion

        /// <summary>
        /// 用语言包(.resources)更新运行时文字和最后更新信息；语言包不存在(内置中文)时用内置中文
        /// </summary>
        public void ReLoadLanguage(string langPath)
        {
            // The order matters. UpdateResultInfo first writes the pack's texts onto the result
            // labels, and UpdateResLang then overwrites them with the actual stored result.
            // Finally the time and status lines are rewritten so that pack placeholders do not
            // remain on them.
            _infoTable = MultiLanguageUtils.GetLanguageTable(langPath);
            UpdateResultInfo();
            UpdateResLang();
            // The pack also names label_updateTime, which FrmMain's pass over its whole window
            // has set to the pack's text, so the last update time is written again.
            if (_updateInfo.IsUpdated)
            {
                label_updateTime.Text = _updateInfo.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            UpdateCurrentStatus(0);
        }

        //更新界面语言
        private void UpdateResLang()
        {
            // Repeats the constructor's result display using the loaded texts. In the failure
            // branch it shows _updateFailReason rather than parsing the stored cause again, and
            // OnUpdateComplete may have replaced that reason during this session.
            if (!_updateInfo.IsUpdated)
            {
                //什么都不做
            }
            else //已经进行过升级
            {
                if (_updateInfo.IsUpdateOk)  //如果升级成功
                {
                    label_beforeUpdateVersion.Text = _updateInfo.VersionBeforeUpdate;
                    string strSucced = "成功";
                    //判断是否有语言库
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("UpdateSucceed".ToLower()))
                        {
                            strSucced = _infoTable["UpdateSucceed".ToLower()].ToString();
                        }
                    }
                    label_updateRes.Text = strSucced;
                }
                else
                {
                    //如果是自动更新文件已经是最新的，则版本信息直接从服务器上获取，后面的处理不需要本地执行下载和更新
                    if (_updateFailReason == UpdateFailReason.NoNeedToUpdate)  //不需要更新
                    {
                        _versionInServer = _updateInfo.VersionInServer;
                    }


                    string strRes = "失败";
                    //判断是否有语言库
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("UpdateFailed".ToLower()))
                        {
                            strRes = _infoTable["UpdateFailed".ToLower()].ToString();
                        }
                    }
                    label_updateRes.Text = strRes;
                    DisplayUpdateRes(_updateFailReason);
                }

            }



        }


        #region 当前状态更改方法
        /// <summary>
        /// downLoadPercent is used only while downloading; callers pass 0 otherwise. With default
        /// texts at 38 percent, line one becomes '即将更新到版本' + _newVersion + ',' and line two becomes
        /// '正在下载更新文件，已下载 38%...'. All writes go through SetControlText because this method runs on
        /// download callbacks.
        /// </summary>
        private void UpdateCurrentStatus(int downLoadPercent)
        {
            //没有占用流量时什么都不做，没有更新事件
            if (_currentStatus == CurrnetUpdateStatus.undefine)
            {
                SetControlText(label_curUpdateStatusTwo, "");
            }
            else if (_currentStatus == CurrnetUpdateStatus.finished)  //更新已经执行完毕   比较特殊
            {
                string strOneTmp = "更新完毕";
                if (null != _infoTable)
                {
                    //判断是否有语言库
                    if (_infoTable.Contains("UpdateFinished".ToLower()))
                    {
                        strOneTmp = _infoTable["UpdateFinished".ToLower()].ToString();
                    }
                }
                SetControlText(label_curUpdateStatusOne, strOneTmp);       //防止重新赋值
                SetControlText(label_curUpdateStatusTwo, "");
            }
            else//正在下载或更新
            {
                string strOne = "即将更新到版本";
                //从信息表格中获取文字
                if (null != _infoTable)
                {
                    if (_infoTable.Contains("WillUpdateToVersion".ToLower()))
                    {
                        strOne = (string)_infoTable["WillUpdateToVersion".ToLower()];
                    }
                }

                if (_currentStatus == CurrnetUpdateStatus.downloading)   //正在下载
                {
                    string strTwo = "正在下载更新文件，已下载";
                    //从信息表格中获取文字
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("IsDownloading".ToLower()))
                        {
                            strTwo = (string)_infoTable["IsDownloading".ToLower()];
                        }
                    }
                    SetControlText(label_curUpdateStatusOne, strOne + _newVersion + ",");
                    SetControlText(label_curUpdateStatusTwo, strTwo + " " + downLoadPercent.ToString() + "%...");
                }
                else if (_currentStatus == CurrnetUpdateStatus.extracting)    //正在解压缩
                {
                    string strTwo = "正在解压缩更新文件...";
                    //从信息表格中获取文字
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("ExtractingFile".ToLower()))
                        {
                            strTwo = _infoTable["ExtractingFile".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_curUpdateStatusOne, strOne + _newVersion + ",");
                    SetControlText(label_curUpdateStatusTwo, strTwo);
                }
            }
        }
        #endregion
        //从语言库中更新最后更新界面的信息
        private void UpdateResultInfo()
        {
            // Copies the pack's texts onto the labels the table names. The time and fail-reason
            // labels are replaced only while their text is shorter than 5 characters, so a real
            // timestamp (19 characters) or a written reason survives. The other three labels are
            // replaced whenever their key exists, and the callers rewrite them afterwards.
            if (null != _infoTable)
            {
                if (_infoTable.Contains("label_curUpdateStatusOne".ToLower()))
                {
                    label_curUpdateStatusOne.Text = _infoTable["label_curUpdateStatusOne".ToLower()].ToString();
                }

                if (_infoTable.Contains("label_updateTime".ToLower()))
                {
                    if (label_updateTime.Text.Length < 5)
                        label_updateTime.Text = _infoTable["label_updateTime".ToLower()].ToString();
                }
                if (_infoTable.Contains("label_updateRes".ToLower()))
                {
                    label_updateRes.Text = _infoTable["label_updateRes".ToLower()].ToString();
                }
                if (_infoTable.Contains("label_failRes".ToLower()))
                {
                    if (label_failRes.Text.Length < 5)
                        label_failRes.Text = _infoTable["label_failRes".ToLower()].ToString();
                }

                if (_infoTable.Contains("label_beforeUpdateVersion".ToLower()))
                {
                    label_beforeUpdateVersion.Text = _infoTable["label_beforeUpdateVersion".ToLower()].ToString();
                }


            }

        }

        #region 对外提供的方法

        /// <summary>
        /// 处理UpdateCommand，如果系统有可用的网络通道，则开始从指定ftp地址获取更新信息
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cmd"></param>
        public void BeginUpdate(RequestCommand cmd, Uri homeServerDir, string homeServerUserName, string homeServerPwd)
        {
            // When an update is already running, the same command is ignored. A different command
            // is stored in the wait fields and the running update is cancelled; OnUpdateComplete
            // later starts the stored command if the running update did not succeed. A further
            // different command arriving before then replaces the stored one.
            if (null != this._updateCmd)   //如果命令不为空
            {
                //如果是与正在执行的命令相同的最后更新命令

                if (this._updateCmd.CommandId == cmd.CommandId)
                {
                    return;
                }

                //替换存储的最后更新命令重新更新
                _waitReqCmd = cmd;
                _waitServerDir = homeServerDir;
                _waitUserName = homeServerUserName;
                _waitPwd = homeServerPwd;
                this.CancelUpdate();
                return;
            }

            // Resets state for the new run: there is no request to abort yet and no pending
            // cancel. _updateCmd is set before any check so that the failure events below carry
            // this command. _waitReqCmd is cleared so that OnUpdateComplete does not start it a
            // second time.
            _downLoadRequest = null;
            _bCancelled = false;
            this._updateCmd = cmd;
            _waitReqCmd = null;

            IntPtr ptrFlag = new IntPtr(0);

            // wininet reports whether any internet connection exists; the connection-type flags it
            // writes to ptrFlag are not read.
            bool bConnected = InternetGetConnectedState(ref ptrFlag, 0);

            if (!bConnected)
            {
                Debug.WriteLine("########################### SF Update 网络连接异常");
                this.OnUpdateComplete(false, UpdateFailReason.ConnServerErr);
                return;
            }
            if (!File.Exists(_updateSoftwarePath))
            {
                Debug.WriteLine(DebugInfoHead + "更新程序不存在，路径：" + _updateSoftwarePath + "更新失败");

                this.OnUpdateComplete(false, UpdateFailReason.SoftwareNotExist);
                return;
            }

            string[] cmdParas;
            string versionInServer;
            string md5 = "";
            try  //取得命令中给出的下载路径
            {
                // The expected form is name+version+md5: for example 'pkg.zip+v2+ab' gives file
                // 'pkg.zip', version 'v2' and md5 'ab', and any fields after the third are
                // ignored. Fewer than three fields, a null parameter or a null homeServerDir
                // throws and is reported as WrongCmdPara.
                cmdParas = cmd.CommandPara.Split('+');  //目前只有mars中用到该命令，+代表空格
                _downLoadFileName = cmdParas[(int)UpdateSoftwareCmdParaIndex.fileUrl];
                versionInServer = cmdParas[1];
                md5 = cmdParas[2];
                // The update file is looked up in the 'Update' folder under the given server
                // directory.
                homeServerDir = new Uri(Path.Combine(homeServerDir.ToString(), "Update"));
            }
            catch
            {
                this.OnUpdateComplete(false, UpdateFailReason.WrongCmdPara);
                return;
            }
            // Rejects names such as '..\x.zip', or an absolute path, that would place the archive
            // outside the temporary directory.
            if (!IsPathInsideDirectory(_tempDirectoryPath, _downLoadFileName))  //下载文件必须保存在临时目录内
            {
                this.OnUpdateComplete(false, UpdateFailReason.WrongCmdPara);
                return;
            }
            // Only an exact string match with the running product version stops the update; for
            // example, '1.0' against '1.0.0' still counts as different.
            if (!IsNeedUpdate(Application.ProductVersion, versionInServer))  //如果本地程序不需要更新时
            {
                // Recorded so that VersionInServer exposes it; the outcome is then reported as a
                // NoNeedToUpdate failure.
                this._versionInServer = versionInServer;
                this.OnUpdateComplete(false, UpdateFailReason.NoNeedToUpdate);
                return;
            }

            // Stored only after every check has passed, for DownloadCompleted's hash comparison
            // and for the status text.
            _md5 = md5;
            _newVersion = versionInServer;

            DownLoadDelegate downLoad = new DownLoadDelegate(DownLoad);

            // DownLoad runs on a thread-pool thread, and its delegate is passed as the state so
            // that DownLoadEnded can call EndInvoke on it. BeginUpdate returns at once, and the
            // outcome arrives later through OnUpdateComplete.
            downLoad.BeginInvoke(homeServerDir, homeServerUserName, homeServerPwd, _isEnableSsl, DownLoadEnded, downLoad);
        }

        /// <summary>
        /// DownLoad异步调用结束：其中抛出的异常（如无法创建临时目录）使更新以下载错误结束
        /// </summary>
        private void DownLoadEnded(IAsyncResult result)
        {
            // EndInvoke rethrows any exception that escaped DownLoad, such as a failed
            // CreateDirectory, so that it becomes a DownloadErr outcome rather than being lost on
            // the worker thread.
            try
            {
                ((DownLoadDelegate)result.AsyncState).EndInvoke(result);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(DebugInfoHead + "下载更新文件时出现异常：" + ex.Message);
                OnUpdateComplete(false, UpdateFailReason.DownloadErr);
            }
        }




        /// <summary>
        /// 停止更新
        /// </summary>
        public void CancelUpdate()
        {
            // Only sets a flag. The next download progress event acts on it by aborting the
            // request, and ExtractZip checks it after extraction; before either point the update
            // keeps running.
            _bCancelled = true;
        }

        #endregion


        #region Private Methods


        #region 与服务器的操作方法
        /// <summary>
        /// 与服务器交互，验证确定服务器上存在对应的更新文件和所需的版本，version表示指定版本是该命令中指定的
        /// </summary>
        /// <param name="areUrl">服务器上资源文件夹的路径</param>
        /// <param name="errMsg">描述交互错误信息</param>

        private bool CommunicateWithServerRes(Uri updateFileUrl, string userName, string pwd, out UpdateFailReason errMsg)
        {
            // Returns true only when the FTP existence check succeeded and reported the file as
            // present; otherwise errMsg holds the mapped reason. updateFileUrl is the server's
            // Update folder, and the file name comes from _downLoadFileName.
            Debug.WriteLine(DebugInfoHead + "进入CommunicateWithServerRes");

            errMsg = UpdateFailReason.UpdateOK;

            FtpClient ftpClient = new FtpClient(updateFileUrl, System.Text.Encoding.UTF8);
            ftpClient.IsEnableSsl = _isEnableSsl;

            ftpClient.UserName = userName;
            ftpClient.Password = pwd;

            bool bfileExist = false;
            OperateRes fileExistRes = (OperateRes)ftpClient.IsFileExist(_downLoadFileName, ref bfileExist);

            Debug.WriteLine(DebugInfoHead + "fileExistRes:" + fileExistRes.ToString());
            if (fileExistRes != OperateRes.Success)                 //没有获得与FTP服务器的交互信息
            {
                Debug.WriteLine(DebugInfoHead + "与服务器交互失败：" + fileExistRes.ToString() + ",更新失败");
                // Known failures map to their own reasons. Any other result falls through to the
                // existence check below, where a flag that is still false yields
                // CannotFindDownLoadFile.
                switch (fileExistRes)
                {
                    case OperateRes.UriFormatErr:
                        errMsg = UpdateFailReason.ConnServerErr;
                        return false;

                    case OperateRes.ConnectionErr:
                        errMsg = UpdateFailReason.Connection;
                        return false;

                    case OperateRes.RemoteFileOrDirNotFound:
                        errMsg = UpdateFailReason.CannotFindDownLoadFile;
                        return false;

                    case OperateRes.UserNameOrPwdErr:
                        errMsg = UpdateFailReason.UserNameOrPwdErr;
                        return false;

                    default://OperateRes.UnknownErr
                        break;
                }
            }

            // Reached after a successful check or after an unmapped failure.
            if (!bfileExist)  //服务器上是否存在指定的更新文件
            {
                Debug.WriteLine(DebugInfoHead + "服务器上不存在该文件：" + _downLoadFileName + ",更新失败");

                errMsg = UpdateFailReason.CannotFindDownLoadFile;
                return false;
            }
            return true;
        }
        /// <summary>
        /// 当前镜像服务器的版本是否小于服务器批定的版本，该判断不保证客户要求的服务器版本总是大于当前镜像服务器版本
        /// </summary>
        /// <param name="serVer"></param>
        /// <returns></returns>
        private bool IsNeedUpdate(string oldVersion, string newVersion)
        {
            // Plain ordinal string comparison with no version parsing, so any difference,
            // including a lower server version, counts as needing an update.
            if (oldVersion == newVersion)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断文件名与目录组合后的路径是否位于该目录之内
        /// </summary>
        private static bool IsPathInsideDirectory(string baseDir, string fileName)
        {
            // Resolves both paths to absolute form and compares their prefixes. With baseDir
            // C:\tmp, 'a\b.zip' resolves to C:\tmp\a\b.zip and is inside, while '..\b.zip'
            // resolves to C:\b.zip and is outside. An absolute fileName replaces the base in
            // Path.Combine and is judged by its own location.
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            try
            {
                // An empty base directory means the current directory.
                string dir = string.IsNullOrEmpty(baseDir) ? "." : baseDir;
                string basePath = Path.GetFullPath(dir);
                // The trailing separator stops a sibling such as C:\tmp2\x.zip from passing as
                // inside C:\tmp.
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }
                string fullPath = Path.GetFullPath(Path.Combine(dir, fileName));
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Invalid characters or an over-long path make GetFullPath throw, and that counts
                // as outside.
                return false;
            }
        }
        #endregion


        #region 文件下载，解压方法
        /// <summary>
        ///  下载更新文件
        /// </summary>
        /// <param name="downLoadFileUrlStr">资源压缩文件的url</param>
        private void DownLoad(Uri homeServerDir, string homeServerUserName, string homeServerPwd, bool isEnableSsl)
        {
            // Runs on a thread-pool thread. After the server check it creates the temporary folder
            // if needed and starts an asynchronous download into it. The method returns right
            // away, and the update continues in DownloadProgressChanged and DownloadCompleted.
            UpdateFailReason errMsg;
            if (false == CommunicateWithServerRes(homeServerDir, homeServerUserName, homeServerPwd, out errMsg))  //如果与服务器交互失败
            {
                OnUpdateComplete(false, errMsg);
                return;
            }

            //检验目的路径是否存在，不存在时创建路径
            if (!Directory.Exists(_tempDirectoryPath))
            {
                // An exception here escapes to DownLoadEnded, which reports it as DownloadErr.
                Directory.CreateDirectory(_tempDirectoryPath);
            }

            //文件在该计算机上的存储位置
            string filePath = Path.Combine(_tempDirectoryPath, _downLoadFileName);

            //执行下载
            FtpClient ftpClient = new FtpClient(homeServerDir, System.Text.Encoding.UTF8);
            ftpClient.IsEnableSsl = isEnableSsl;
            ftpClient.UserName = homeServerUserName;
            ftpClient.Password = homeServerPwd;

            TransfersInfoBase transferInfo = null;  //下载过程中交互信息   
            Debug.WriteLine(DebugInfoHead + "开始下载压缩文件：" + _downLoadFileName + "目的路径：" + filePath);
            // The local folder and file name are split from filePath. The two callbacks passed
            // here drive the progress display and the completion handling.
            int res = ftpClient.DownloadFileAsync(ref transferInfo, _downLoadFileName, Path.GetDirectoryName(filePath), Path.GetFileName(filePath), true, DownloadProgressChanged, DownloadCompleted);
            Debug.WriteLine(DebugInfoHead + "DownloadFileAsync：" + res.ToString());
            if (res != (int)OperateRes.Success)
            {
                DownLoadErr((OperateRes)res);
                return;
            }
            // Kept so that a later cancel can abort the running transfer from the progress
            // callback.
            _downLoadRequest = transferInfo.TransferFtpWebRequest;
            return;                   ///等待事件DownloadCompleted
        }



        /// <summary>
        /// 下载时间出现错误
        /// </summary>
        /// <param name="res"></param>
        private void DownLoadErr(OperateRes res)
        {
            // Maps a start failure of DownloadFileAsync to a reason. URI errors become
            // ConnServerErr, connection errors become Connection, a missing remote file becomes
            // CannotFindDownLoadFile and credential errors become UserNameOrPwdErr. Every other
            // result becomes DownloadErr.
            switch (res)
            {
                case OperateRes.UriFormatErr:
                    OnUpdateComplete(false, UpdateFailReason.ConnServerErr);
                    break;

                case OperateRes.ExistingTransfer:
                    OnUpdateComplete(false, UpdateFailReason.DownloadErr);
                    break;

                case OperateRes.LocalFileErr:
                    OnUpdateComplete(false, UpdateFailReason.DownloadErr);
                    break;

                case OperateRes.ConnectionErr:
                    OnUpdateComplete(false, UpdateFailReason.Connection);
                    break;

                case OperateRes.TransferRefused:
                    OnUpdateComplete(false, UpdateFailReason.DownloadErr);
                    break;

                case OperateRes.DirExist:
                    OnUpdateComplete(false, UpdateFailReason.DownloadErr);
                    break;

                case OperateRes.RemoteFileOrDirNotFound:
                    OnUpdateComplete(false, UpdateFailReason.CannotFindDownLoadFile);
                    break;

                case OperateRes.PassiveModeErr:
                    OnUpdateComplete(false, UpdateFailReason.DownloadErr);
                    break;

                case OperateRes.UserNameOrPwdErr:
                    OnUpdateComplete(false, UpdateFailReason.UserNameOrPwdErr);
                    break;

                default:
                    OnUpdateComplete(false, UpdateFailReason.DownloadErr);
                    break;
            }
            return;
        }
        /// <summary>
        /// 文件变化处理事件
        /// </summary>
        private void DownloadProgressChanged(object sender, DownLoadProgressChangedEventArgs e)
        {
            Debug.WriteLine(DebugInfoHead + "软件更新进入下载进度事件");
            // The cancel flag is checked on each progress event, and the abort happens only once
            // DownLoad has stored the request.
            if (_bCancelled && _downLoadRequest != null)
            {
                //正常情况需要在下载完毕事件中处理相关问题
                _downLoadRequest.Abort();
                return;
            }


            _currentStatus = CurrnetUpdateStatus.downloading;
            // The percentage is the received fraction rounded to two decimals and then multiplied
            // by 100: 1000 of 3000 bytes gives 0.33, shown as 33.
            UpdateCurrentStatus((int)(Math.Round((decimal)e.BytesReceived / (decimal)e.TotalBytesToReceive, 2) * 100));
            return;
        }

        /// <summary>
        /// 文件下载完成处理事件，对取消，出现异常等情况做处理
        /// </summary>
        private void DownloadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Handles the outcome in order. A cancelled transfer removes the partial file and
            // reports Cancel, and an error removes the file and reports DownloadErr. Otherwise the
            // file's MD5 must equal _md5 before extraction starts.
            Debug.WriteLine(DebugInfoHead + "进入,DownloadCompleted");

            string md5 = null;
            if (e.Cancelled)
            {
                Debug.WriteLine(DebugInfoHead + "软件更新下载被取消");
                try
                {
                    // Delete failures are swallowed so that the Cancel outcome is still reported.
                    if (File.Exists(Path.Combine(_tempDirectoryPath, _downLoadFileName)))
                    {
                        File.Delete(Path.Combine(_tempDirectoryPath, _downLoadFileName));
                    }
                }
                catch { }
                OnUpdateComplete(false, UpdateFailReason.Cancel);
                return;
            }

            if (null != e.Error)//如果下载过程中发生异常
            {
                Debug.WriteLine(DebugInfoHead + "更新文件下载完成,下载过程中出现异常：" + e.Error.Message);
                if (File.Exists(Path.Combine(_tempDirectoryPath, _downLoadFileName)))
                {
                    File.Delete(Path.Combine(_tempDirectoryPath, _downLoadFileName));
                }
                this.OnUpdateComplete(false, UpdateFailReason.DownloadErr);
                return;
            }


            MD5Helper.FileMD5ErrorMode res = MD5Helper.FileMD5ErrorMode.OK;
            res = MD5Helper.CreateMD5(Path.Combine(_tempDirectoryPath, _downLoadFileName), ref md5);
            if (res != MD5Helper.FileMD5ErrorMode.OK)
            {
                this.OnUpdateComplete(false, UpdateFailReason.MD5Err);
                return;
            }
            else
            {
                // The comparison is an exact string match, so the case and format of the command's
                // MD5 must match what MD5Helper produces. On a mismatch the hash is computed once
                // more, and only a second mismatch fails with MD5Err.
                if (_md5 != md5)
                {
                    res = MD5Helper.CreateMD5(Path.Combine(_tempDirectoryPath, _downLoadFileName), ref md5);
                    if (res != MD5Helper.FileMD5ErrorMode.OK)
                    {
                        this.OnUpdateComplete(false, UpdateFailReason.MD5Err);
                        return;
                    }
                    else
                    {
                        if (_md5 != md5)
                        {
                            this.OnUpdateComplete(false, UpdateFailReason.MD5Err);
                            return;
                        }
                    }

                }
            }

            Debug.WriteLine(DebugInfoHead + "更新文件下载完成");
            //下载完成执行解压缩操作
            this.ExtractZip(Path.Combine(_tempDirectoryPath, _downLoadFileName), _tempDirectoryPath);
        }

        /// <summary>
        /// Runs on the download callback's thread. It shows the extracting status, unpacks the
        /// archive into destDir and deletes the archive. It then reports Cancel if a cancel arrived
        /// meanwhile, ExeNotExist if destDir has no file named like the running executable, and
        /// success otherwise.
        /// </summary>
        private void ExtractZip(string zipFilePath, string destDir)
        {
            try
            {
                _currentStatus = CurrnetUpdateStatus.extracting;
                UpdateCurrentStatus(0);
                Debug.WriteLine(DebugInfoHead + "开始解压缩");
                FastZip z = new FastZip();
                z.ExtractZip(zipFilePath, destDir, "");
                // The archive is deleted right after extraction, before the cancel and executable
                // checks.
                File.Delete(zipFilePath);
                if (_bCancelled)
                {
                    this.OnUpdateComplete(false, UpdateFailReason.Cancel);
                    return;
                }
                // Only the top level of destDir is checked, using the running program's own file
                // name.
                if (!File.Exists(Path.Combine(destDir, Path.GetFileName(Application.ExecutablePath))))
                {
                    OnUpdateComplete(false, UpdateFailReason.ExeNotExist);
                    return;
                }
                this.OnUpdateComplete(true, UpdateFailReason.UpdateOK);
                return;
            }
            catch (Exception ex)
            {

                Debug.WriteLine(DebugInfoHead + "解压缩文件时出现异常，异常信息为：" + ex.Message);
                // Any failure removes the whole temporary folder, extracted files included, before
                // the outcome is reported.
                if (Directory.Exists(_tempDirectoryPath))
                {
                    Directory.Delete(_tempDirectoryPath, true);
                }
                // Access denied is reported as AccessDeny; every other exception becomes
                // UnzipFailed.
                if (ex is UnauthorizedAccessException)
                {
                    Debug.WriteLine(DebugInfoHead + "******异常类型为：UnauthorizedAccessException");
                    this.OnUpdateComplete(false, UpdateFailReason.AccessDeny);
                }
                else
                {
                    this.OnUpdateComplete(false, UpdateFailReason.UnzipFailed);
                }
                return;
            }

        }

        #endregion

        #region 界面显示操作
        /// <summary>
        /// Off the UI thread, the call re-posts itself with BeginInvoke and returns without
        /// waiting, so the text appears later; posted calls run in the order they were posted. On
        /// the UI thread the text is set directly.
        /// </summary>
        private void SetControlText(System.Windows.Forms.Control control, string text)
        {
            if (this.InvokeRequired)////用于判断是否需要invoke
            {
                UpdateToolDelegate ud = new UpdateToolDelegate(SetControlText);
                this.BeginInvoke(ud, control, text);
            }
            else
            {
                control.Text = text; //主线程执行UpdateCurrentStatus
            }
        }

        #endregion

        #endregion

        #region Public Evnets 该类要激发的事件
        /// <summary>
        /// Single exit for every update path, called from the UI thread or from worker threads. It
        /// raises the event without waiting, marks the status finished, writes the failure text and
        /// the reason, and stamps the current time. On success, DisplayUpdateRes empties both the
        /// result and reason labels.
        /// </summary>
        public void OnUpdateComplete(bool bUpdateOk, UpdateFailReason errMsg)
        {
            _currentStatus = CurrnetUpdateStatus.undefine;
            _updateFailReason = errMsg;
            if (null != UpdateCompleteEvent)
            {
                UpdateCompleteEvent.BeginInvoke(null, new UpdateCompleteEventArgs(_updateCmd, bUpdateOk, errMsg), null, null);
            }
            // finished makes UpdateCurrentStatus show the finished text; the 0 percent is not used
            // in that case.
            _currentStatus = CurrnetUpdateStatus.finished;
            UpdateCurrentStatus(0);
            if (errMsg != UpdateFailReason.UpdateOK)
            {

                string strRetTmp = "失败";
                //判断是否有语言库
                if (null != _infoTable)
                {
                    if (_infoTable.Contains("UpdateFailed".ToLower()))
                    {
                        strRetTmp = (string)_infoTable["UpdateFailed".ToLower()];
                    }
                }
                SetControlText(label_updateRes, strRetTmp);
            }
            // Shows when this outcome was reached, in the same format as the stored update time.
            SetControlText(label_updateTime, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            DisplayUpdateRes(errMsg);
            // Must be cleared before the pending command starts, because BeginUpdate would
            // otherwise see an update in progress and only queue and cancel.
            _updateCmd = null;
            //更新期间收到的另一条更新命令在此开始；本次更新成功时TC将为其关闭，不再开始
            if (_waitReqCmd != null && !bUpdateOk)
            {
                // BeginUpdate clears _waitReqCmd, so the pending command is started only once.
                BeginUpdate(_waitReqCmd, _waitServerDir, _waitUserName, _waitPwd);
            }
        }

        /// <summary>
        /// 显示上次更新结果
        /// </summary>
        /// <param name="failRes"></param>
        private void DisplayUpdateRes(UpdateFailReason failRes)
        {
            // Writes the localized text for the reason into the fail-reason label, falling back to
            // the built-in Chinese text when the table or key is missing. UpdateOK empties both
            // the result and reason labels, and a reason without a case here leaves the labels
            // unchanged.
            switch (failRes)
            {
                case UpdateFailReason.Cancel:
                    string strTmp = "更新被取消";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("cancelled".ToLower()))
                        {
                            strTmp = _infoTable["cancelled".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmp);
                    break;

                case UpdateFailReason.WrongCmdPara:
                    string strTmpPar = "命令参数格式错误";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("WrongCmdPara".ToLower()))
                        {
                            strTmpPar = _infoTable["WrongCmdPara".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpPar);
                    break;

                case UpdateFailReason.ConnServerErr:
                    string strTmpFtp = "无法连接到ftp服务器";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("CannotConnectToFtpServer".ToLower()))
                        {
                            strTmpFtp = _infoTable["CannotConnectToFtpServer".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpFtp);
                    break;

                case UpdateFailReason.DownloadErr:
                    string strTmpDown = "下载更新文件时出现异常";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("ExceptionWhenDownLoad".ToLower()))
                        {
                            strTmpDown = _infoTable["ExceptionWhenDownLoad".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpDown);
                    break;

                case UpdateFailReason.UnzipFailed:
                    string strTmpExt = "解压缩文件时出现异常";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("ExceptionWhenExtract".ToLower()))
                        {
                            strTmpExt = _infoTable["ExceptionWhenExtract".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpExt);
                    break;

                case UpdateFailReason.AccessDeny:
                    string strTmpAccDen = "解压缩文件时路径访问被拒绝";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("ExtractZipUnAuthorize".ToLower()))
                        {
                            strTmpAccDen = _infoTable["ExtractZipUnAuthorize".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpAccDen);
                    break;

                case UpdateFailReason.CannotFindDownLoadFile:
                    string strTmpDwnFile = "未在服务器上找到指定的更新文件";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("NotFindUpdateFile".ToLower()))
                        {
                            strTmpDwnFile = _infoTable["NotFindUpdateFile".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpDwnFile);
                    break;

                case UpdateFailReason.UpdateOK:
                    SetControlText(label_updateRes, "");
                    SetControlText(label_failRes, "");
                    break;

                case UpdateFailReason.Connection:
                    string strTmpCon = "与ftp服务器交互时出现未知错误";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("UnknownErrHappenedWithFtp".ToLower()))
                        {
                            strTmpCon = _infoTable["UnknownErrHappenedWithFtp".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpCon);
                    break;

                case UpdateFailReason.UserNameOrPwdErr:
                    string strTmpUNP = "ftp用户名或密码错误";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("UserNameOrPwdWrong".ToLower()))
                        {
                            strTmpUNP = _infoTable["UserNameOrPwdWrong".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpUNP);
                    break;

                case UpdateFailReason.NoNeedToUpdate:
                    string strTmpNeed = "当前程序版与服务器上更新包版本相同，无需更新";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("NoNeedToUpdate".ToLower()))
                        {
                            strTmpNeed = _infoTable["NoNeedToUpdate".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpNeed);
                    break;

                case UpdateFailReason.RenameFailed:
                    string strTmpRena = "重命名文件夹失败";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("renameFailed".ToLower()))
                        {
                            strTmpRena = _infoTable["renameFailed".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpRena);
                    break;

                case UpdateFailReason.SoftwareNotExist:
                    string strTmpNoSoft = "更新程序不存在";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("softwareNotExist".ToLower()))
                        {
                            strTmpNoSoft = _infoTable["softwareNotExist".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpNoSoft);
                    break;
                // This is the outcome ExtractZip reports when the extracted files lack the running
                // executable's file name.
                case UpdateFailReason.ExeNotExist:
                    string strTmpNoExe = "压缩包中不存在NovaNebulaTC的可执行文件";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("exeNotExist".ToLower()))
                        {
                            strTmpNoExe = _infoTable["exeNotExist".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpNoExe);
                    break;
                case UpdateFailReason.UpdateInfoErr:
                    string strTmpNoUpdate = "配置文件中更新信息为空";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("updateInfoNull".ToLower()))
                        {
                            strTmpNoUpdate = _infoTable["updateInfoNull".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpNoUpdate);
                    break;
                case UpdateFailReason.MD5Err:
                    string strTmpNoMD5 = "文件MD5不匹配";
                    if (null != _infoTable)
                    {
                        if (_infoTable.Contains("fileMD5Err".ToLower()))
                        {
                            strTmpNoMD5 = _infoTable["fileMD5Err".ToLower()].ToString();
                        }
                    }
                    SetControlText(label_failRes, strTmpNoMD5);
                    break;
            }

        }
        #endregion Public Evnets


        #region windows Token
        /// <summary>
        /// The Windows wininet function BeginUpdate calls to check for an internet connection
        /// before any FTP work.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(ref IntPtr lpdwFlags, int dwReserved);

        #endregion

        private void label_currentVersionText_DoubleClick(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Counts clicks on the current-version caption and is reset after the message box is
        /// shown.
        /// </summary>
        int clickCount = 0;
        /// <summary>
        /// The first five clicks only count up. The sixth click shows a message box with a fixed
        /// version text and starts the count again.
        /// </summary>
        private void label_currentVersionText_Click(object sender, EventArgs e)
        {
            if (clickCount < 5)
            {
                clickCount++;
                return;
            }
            else
            {
                clickCount = 0;
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, "V4.0T07", "Version",
                    MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container's components before the base control is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_curUpdateStatusText = new System.Windows.Forms.Label();
            this.label_curUpdateStatusTwo = new System.Windows.Forms.Label();
            this.label_curUpdateStatusOne = new System.Windows.Forms.Label();
            this.label_updateTime = new System.Windows.Forms.Label();
            this.label_updateResText = new System.Windows.Forms.Label();
            this.label_updateTimeText = new System.Windows.Forms.Label();
            this.label_updateRes = new System.Windows.Forms.Label();
            this.label_failRes = new System.Windows.Forms.Label();
            this.label_failResText = new System.Windows.Forms.Label();
            this.doublebufferGroupBox_versionInfo = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.label_currentVersionText = new System.Windows.Forms.Label();
            this.label_beforeUpdateVersion = new System.Windows.Forms.Label();
            this.label_beforeUpdateVersionText = new System.Windows.Forms.Label();
            this.label_initialVersion = new System.Windows.Forms.Label();
            this.label_currentVersion = new System.Windows.Forms.Label();
            this.doubleBufferTableLayoutPanel_main = new Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel();
            this.doubleBufferPanel_main = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.doublebufferGroupBox_updateInfo = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.doublebufferGroupBox_versionInfo.SuspendLayout();
            this.doubleBufferTableLayoutPanel_main.SuspendLayout();
            this.doubleBufferPanel_main.SuspendLayout();
            this.doublebufferGroupBox_updateInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_curUpdateStatusText
            // 
            this.label_curUpdateStatusText.BackColor = System.Drawing.Color.Transparent;
            this.label_curUpdateStatusText.Location = new System.Drawing.Point(15, 33);
            this.label_curUpdateStatusText.Name = "label_curUpdateStatusText";
            this.label_curUpdateStatusText.Size = new System.Drawing.Size(137, 22);
            this.label_curUpdateStatusText.TabIndex = 5;
            this.label_curUpdateStatusText.Text = "当前更新状态:";
            this.label_curUpdateStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_curUpdateStatusTwo
            // 
            this.label_curUpdateStatusTwo.AutoSize = true;
            this.label_curUpdateStatusTwo.BackColor = System.Drawing.Color.Transparent;
            this.label_curUpdateStatusTwo.Location = new System.Drawing.Point(188, 62);
            this.label_curUpdateStatusTwo.Name = "label_curUpdateStatusTwo";
            this.label_curUpdateStatusTwo.Size = new System.Drawing.Size(0, 12);
            this.label_curUpdateStatusTwo.TabIndex = 13;
            this.label_curUpdateStatusTwo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_curUpdateStatusOne
            // 
            this.label_curUpdateStatusOne.AutoSize = true;
            this.label_curUpdateStatusOne.BackColor = System.Drawing.Color.Transparent;
            this.label_curUpdateStatusOne.Location = new System.Drawing.Point(188, 37);
            this.label_curUpdateStatusOne.Name = "label_curUpdateStatusOne";
            this.label_curUpdateStatusOne.Size = new System.Drawing.Size(17, 12);
            this.label_curUpdateStatusOne.TabIndex = 6;
            this.label_curUpdateStatusOne.Text = "无";
            this.label_curUpdateStatusOne.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_updateTime
            // 
            this.label_updateTime.AutoSize = true;
            this.label_updateTime.BackColor = System.Drawing.Color.Transparent;
            this.label_updateTime.Location = new System.Drawing.Point(188, 96);
            this.label_updateTime.Name = "label_updateTime";
            this.label_updateTime.Size = new System.Drawing.Size(0, 12);
            this.label_updateTime.TabIndex = 12;
            this.label_updateTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_updateResText
            // 
            this.label_updateResText.BackColor = System.Drawing.Color.Transparent;
            this.label_updateResText.Location = new System.Drawing.Point(18, 154);
            this.label_updateResText.Name = "label_updateResText";
            this.label_updateResText.Size = new System.Drawing.Size(134, 22);
            this.label_updateResText.TabIndex = 7;
            this.label_updateResText.Text = "上次更新结果:";
            this.label_updateResText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_updateTimeText
            // 
            this.label_updateTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_updateTimeText.Location = new System.Drawing.Point(7, 92);
            this.label_updateTimeText.Name = "label_updateTimeText";
            this.label_updateTimeText.Size = new System.Drawing.Size(145, 22);
            this.label_updateTimeText.TabIndex = 11;
            this.label_updateTimeText.Text = "上次更新时间:";
            this.label_updateTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_updateRes
            // 
            this.label_updateRes.AutoSize = true;
            this.label_updateRes.BackColor = System.Drawing.Color.Transparent;
            this.label_updateRes.Location = new System.Drawing.Point(188, 158);
            this.label_updateRes.Name = "label_updateRes";
            this.label_updateRes.Size = new System.Drawing.Size(17, 12);
            this.label_updateRes.TabIndex = 8;
            this.label_updateRes.Text = "无";
            this.label_updateRes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_failRes
            // 
            this.label_failRes.BackColor = System.Drawing.Color.Transparent;
            this.label_failRes.Location = new System.Drawing.Point(188, 220);
            this.label_failRes.Name = "label_failRes";
            this.label_failRes.Size = new System.Drawing.Size(367, 91);
            this.label_failRes.TabIndex = 10;
            // 
            // label_failResText
            // 
            this.label_failResText.BackColor = System.Drawing.Color.Transparent;
            this.label_failResText.Location = new System.Drawing.Point(12, 215);
            this.label_failResText.Name = "label_failResText";
            this.label_failResText.Size = new System.Drawing.Size(140, 22);
            this.label_failResText.TabIndex = 9;
            this.label_failResText.Text = "上次更新失败原因:";
            this.label_failResText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // doublebufferGroupBox_versionInfo
            // 
            this.doublebufferGroupBox_versionInfo.Controls.Add(this.label_currentVersionText);
            this.doublebufferGroupBox_versionInfo.Controls.Add(this.label_beforeUpdateVersion);
            this.doublebufferGroupBox_versionInfo.Controls.Add(this.label_beforeUpdateVersionText);
            this.doublebufferGroupBox_versionInfo.Controls.Add(this.label_initialVersion);
            this.doublebufferGroupBox_versionInfo.Controls.Add(this.label_currentVersion);
            this.doublebufferGroupBox_versionInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.doublebufferGroupBox_versionInfo.Location = new System.Drawing.Point(3, 2);
            this.doublebufferGroupBox_versionInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_versionInfo.Name = "doublebufferGroupBox_versionInfo";
            this.doublebufferGroupBox_versionInfo.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_versionInfo.Size = new System.Drawing.Size(558, 94);
            this.doublebufferGroupBox_versionInfo.TabIndex = 14;
            this.doublebufferGroupBox_versionInfo.TabStop = false;
            this.doublebufferGroupBox_versionInfo.Text = "软件版本信息";
            // 
            // label_currentVersionText
            // 
            this.label_currentVersionText.BackColor = System.Drawing.Color.Transparent;
            this.label_currentVersionText.Location = new System.Drawing.Point(12, 31);
            this.label_currentVersionText.Name = "label_currentVersionText";
            this.label_currentVersionText.Size = new System.Drawing.Size(142, 12);
            this.label_currentVersionText.TabIndex = 0;
            this.label_currentVersionText.Text = "当前版本:";
            this.label_currentVersionText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label_currentVersionText.Click += new System.EventHandler(this.label_currentVersionText_Click);
            this.label_currentVersionText.DoubleClick += new System.EventHandler(this.label_currentVersionText_DoubleClick);
            // 
            // label_beforeUpdateVersion
            // 
            this.label_beforeUpdateVersion.AutoSize = true;
            this.label_beforeUpdateVersion.BackColor = System.Drawing.Color.Transparent;
            this.label_beforeUpdateVersion.Location = new System.Drawing.Point(190, 66);
            this.label_beforeUpdateVersion.Name = "label_beforeUpdateVersion";
            this.label_beforeUpdateVersion.Size = new System.Drawing.Size(17, 12);
            this.label_beforeUpdateVersion.TabIndex = 4;
            this.label_beforeUpdateVersion.Text = "无";
            this.label_beforeUpdateVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_beforeUpdateVersionText
            // 
            this.label_beforeUpdateVersionText.BackColor = System.Drawing.Color.Transparent;
            this.label_beforeUpdateVersionText.Location = new System.Drawing.Point(15, 66);
            this.label_beforeUpdateVersionText.Name = "label_beforeUpdateVersionText";
            this.label_beforeUpdateVersionText.Size = new System.Drawing.Size(139, 12);
            this.label_beforeUpdateVersionText.TabIndex = 3;
            this.label_beforeUpdateVersionText.Text = "更新前版本:";
            this.label_beforeUpdateVersionText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_initialVersion
            // 
            this.label_initialVersion.AutoSize = true;
            this.label_initialVersion.BackColor = System.Drawing.Color.Transparent;
            this.label_initialVersion.Location = new System.Drawing.Point(295, 31);
            this.label_initialVersion.Name = "label_initialVersion";
            this.label_initialVersion.Size = new System.Drawing.Size(65, 12);
            this.label_initialVersion.TabIndex = 2;
            this.label_initialVersion.Text = "(初始版本)";
            this.label_initialVersion.Visible = false;
            // 
            // label_currentVersion
            // 
            this.label_currentVersion.AutoSize = true;
            this.label_currentVersion.BackColor = System.Drawing.Color.Transparent;
            this.label_currentVersion.Location = new System.Drawing.Point(190, 30);
            this.label_currentVersion.Name = "label_currentVersion";
            this.label_currentVersion.Size = new System.Drawing.Size(89, 12);
            this.label_currentVersion.TabIndex = 1;
            this.label_currentVersion.Text = "V1.0.1108.3102";
            this.label_currentVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // doubleBufferTableLayoutPanel_main
            // 
            this.doubleBufferTableLayoutPanel_main.AutoSize = true;
            this.doubleBufferTableLayoutPanel_main.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferTableLayoutPanel_main.ColumnCount = 1;
            this.doubleBufferTableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferTableLayoutPanel_main.Controls.Add(this.doubleBufferPanel_main, 0, 0);
            this.doubleBufferTableLayoutPanel_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferTableLayoutPanel_main.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferTableLayoutPanel_main.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferTableLayoutPanel_main.Name = "doubleBufferTableLayoutPanel_main";
            this.doubleBufferTableLayoutPanel_main.RowCount = 1;
            this.doubleBufferTableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferTableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferTableLayoutPanel_main.Size = new System.Drawing.Size(570, 480);
            this.doubleBufferTableLayoutPanel_main.TabIndex = 15;
            // 
            // doubleBufferPanel_main
            // 
            this.doubleBufferPanel_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferPanel_main.Controls.Add(this.doublebufferGroupBox_versionInfo);
            this.doubleBufferPanel_main.Controls.Add(this.doublebufferGroupBox_updateInfo);
            this.doubleBufferPanel_main.Location = new System.Drawing.Point(3, 2);
            this.doubleBufferPanel_main.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel_main.Name = "doubleBufferPanel_main";
            this.doubleBufferPanel_main.Size = new System.Drawing.Size(564, 476);
            this.doubleBufferPanel_main.TabIndex = 0;
            // 
            // doublebufferGroupBox_updateInfo
            // 
            this.doublebufferGroupBox_updateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_curUpdateStatusText);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_curUpdateStatusTwo);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_curUpdateStatusOne);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_updateTime);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_updateResText);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_updateTimeText);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_updateRes);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_failRes);
            this.doublebufferGroupBox_updateInfo.Controls.Add(this.label_failResText);
            this.doublebufferGroupBox_updateInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.doublebufferGroupBox_updateInfo.Location = new System.Drawing.Point(5, 103);
            this.doublebufferGroupBox_updateInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_updateInfo.Name = "doublebufferGroupBox_updateInfo";
            this.doublebufferGroupBox_updateInfo.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_updateInfo.Size = new System.Drawing.Size(556, 319);
            this.doublebufferGroupBox_updateInfo.TabIndex = 14;
            this.doublebufferGroupBox_updateInfo.TabStop = false;
            this.doublebufferGroupBox_updateInfo.Text = "软件更新信息";
            // 
            // UC_UpdateInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.doubleBufferTableLayoutPanel_main);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_UpdateInfo";
            this.Size = new System.Drawing.Size(570, 480);
            this.doublebufferGroupBox_versionInfo.ResumeLayout(false);
            this.doublebufferGroupBox_versionInfo.PerformLayout();
            this.doubleBufferTableLayoutPanel_main.ResumeLayout(false);
            this.doubleBufferPanel_main.ResumeLayout(false);
            this.doublebufferGroupBox_updateInfo.ResumeLayout(false);
            this.doublebufferGroupBox_updateInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
