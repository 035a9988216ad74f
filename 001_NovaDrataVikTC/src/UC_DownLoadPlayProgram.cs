using System;
using System.Collections;
using Nova.Resource.Language;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Nova.DrataVik.MarsSite;
using System.Diagnostics;
using Nova.DrataVik.Common;
using Nova.Xml.Files;
using Nova.Diagnostics;
using System.Threading;
using Nova.DrataVik.OfflinePlayProgram;
using Nova.DrataVik.Player;
using Nova.MediaItem;
using Nova.Xml;
using Nova.Studio.Codec;
using Nova.Windows;
using Nova.Windows.Forms;
using Nova.Control.DoubleBufferControl;
using Nova.DrataVik.TC.Properties;
using Nova.LCT.GigabitSystem.SupperDisplayConstruct;

namespace Nova.DrataVik.TC
{
    public class UC_DownLoadPlayProgram : Nova.Control.DoubleBufferControl.DoubleBufferUserControl
    {
        private enum DataGridViewColumnIndex
        {
            FileName = 0,
            ListName = 1,
            FileStatus = 2,
            RetryTime = 3,
            DownLoadProgress = 4,
            FileFullPath = 5,
        }

        /// <summary>
        /// data grid view 在线排期列 index 枚举
        /// </summary>
        private enum DateGridViewSchColumnIndex
        {
            plyStatrTime = 0,
            plyEndTime = 1,
            plyName = 2,
            plyPath = 3
        }

        /// <summary>
        /// Prefix for the Debug.WriteLine traces in the download and completion paths, built from
        /// the running app domain's friendly name.
        /// </summary>
        private readonly string DebugInfoHead = AppDomain.CurrentDomain.FriendlyName + "--UC_DownLoadSchedule.cs:>>>>";

        /// <summary>
        /// Row store behind doublebufferDataGridView_schDownLoad. The grid columns bind to its
        /// columns by DataPropertyName, so the column names added in the constructor must match the
        /// names set in InitializeComponent.
        /// </summary>
        private DataTable _downLoadDataGridViewDataTable = new DataTable();

        // dataGridView中 文件列表数据表 列名
        private const string RemoteFileName = "RemoteFileName";
        /// <summary>
        /// These names are the binding keys for the grid columns. Renaming one without changing the
        /// matching DataPropertyName in InitializeComponent leaves that grid column empty.
        /// </summary>
        private const string ListName = "ListName";
        private const string FileStatus = "FileStatus";
        private const string TransmitePercentage = "TransmitePercentage";
        private const string FileFullPath = "FileFullPath";

        /// <summary>
        /// The value is spelled "ReTryTime", which is the exact DataPropertyName of the retry-count
        /// grid column, so the casing matters for binding.
        /// </summary>
        private const string RetryTime = "ReTryTime";

        // 一次排期开始时间及结束时间 数据表 列名
        private const string plyStatrTime = "statrTime";
        private const string plyEndTime = "endTime";
        private const string plyName = "name";
        private const string plyPath = "path";

        /// <summary>
        /// Read only in DisplayDownLoadRes, where on Success it appends the "media already local"
        /// text to the result.
        /// </summary>
        private bool _bMediaListEmpty = false;      // 播放方案中无媒体文件标志

        /// <summary>
        /// Terminal password passed to the offline import control. It must be set before
        /// InitializeOfflineScheduleImport runs, because that method reads this field rather than
        /// taking a parameter.
        /// </summary>
        private string _terminalPwd;
        private string _mac;

        //  下载下载服务器类型
        private DownloadServerType _downloadServerType = DownloadServerType.HomeServer;

        private const int MODEM = 1;
        private const int LAN = 2;
        private const int PROXY = 4;
        /// <summary>
        /// Holds at most one queued downloader. RecordWaitingDownLoaderInfo overwrites it, so only
        /// the latest queued request survives, and CheckIfDownLoadAgain promotes it to
        /// _currentDownLoader when the running list completes.
        /// </summary>
        private PlayProgramDownloader2013 _waitingDownLoader;
        private DownLoadInfo _waitingDownLoadInfo;      // 待下载方案下载信息
        private string _curDownloadingListName = "";    // 当前正在下载的列表名
        /// <summary>
        /// Set in BeginDownLoad and not cleared on completion; CurDownLoadingPlayProgramName hides
        /// the stale value by checking _currentDownLoader instead.
        /// </summary>
        private string _curDownLoadingPlayProgramName = "";
        private string _curDownloadingFile = "";        // 当前正在下载的文件名

        /// <summary>
        /// The downloader whose events this control is subscribed to. After a completion,
        /// CheckIfDownLoadAgain replaces it with the queued downloader or with null, and
        /// BeginDownLoad returns immediately when it is null.
        /// </summary>
        private PlayProgramDownloader2013 _currentDownLoader;

        /// <summary>
        /// Language table loaded by ReLoadLanguage. GetLangInfoText looks keys up in lower case and
        /// falls back to the built-in default text while this is null or lacks the key.
        /// </summary>
        private System.Collections.Hashtable _infoTable;
        private ListTransmiteRes _playProgramDownLoadRes;      // 上次下载结果
        private string _schName;                            // 上次下载的方案名

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created by InitializeOfflineScheduleImport. Import, Cancel, UpdateTerInfo and
        /// DisposePlayProgramImport forward to it and do nothing while it is null.
        /// </summary>
        private UC_OfflinePlayProgramImport _ucOfflinePlayProgramImport;
        /// <summary>
        /// Kept from the constructor. The constructor reads DisplayScreenInfoList[0] from it, so at
        /// least one screen entry must exist.
        /// </summary>
        private PlayHelper _playHelper;

        /// <summary>
        /// Everything needed to start a queued download later. A default instance, with all fields
        /// null, is what CheckIfDownLoadAgain sees when nothing was queued, and it resets the field
        /// to that state after each use.
        /// </summary>
        private struct DownLoadInfo
        {
            public string PlayProgramName;
            public string PlayProgramDestDir;
            public string MediaDestDir;
            public object Token;

            /// <summary>
            /// Constructor
            /// </summary>
            public DownLoadInfo(string playProgramName, string playProgramDir, string mediaDir, Object token)
            {
                
                PlayProgramDestDir = playProgramDir;
                MediaDestDir = mediaDir;
                
                Token = token;

                PlayProgramName = playProgramName;
            }
        }

        //上一次排期开始下载时间
        private DateTime _lastDownLoadStartTime;

        public DownloadServerType DownloadServerType
        {
            get { return _downloadServerType; }
            set { _downloadServerType = value; }
        }

        /// <summary>
        /// 返回上一次排期开始下载时间
        /// </summary>
        public DateTime LastDownLoadStartTime
        {
            get
            {
                return _lastDownLoadStartTime;
            }
        }

        /// <summary>
        ///上一次排期下载完成时间
        /// </summary>
        DateTime _lastDownLoadEndTime;
        /// <summary>
        /// 返回上一次排期下载完成时间
        /// </summary>
        public DateTime LastDownLoadEndTime
        {
            get
            {
                return _lastDownLoadEndTime;
            }
        }

        /// <summary>
        /// 当前是否正在下载播放方案
        /// </summary>
        bool _bDownLoading = false;
        /// <summary>
        /// True from the moment DownLoadPlayProgram or BeginDownLoad starts a list until the
        /// list-complete handler runs. While it is true, the clear button refuses to clear the grid
        /// and new requests go down the busy branch.
        /// </summary>
        public bool IsDownLoading
        {
            get
            {
                return _bDownLoading;
            }
        }
       
        /// <summary>
        /// Command of the running download, compared by CommandId to detect duplicate and older
        /// requests. CheckIfDownLoadAgain sets it to the queued command, or to null when nothing
        /// was queued.
        /// </summary>
        private RequestCommand _currentCommand;

        /// <summary>
        /// 获取当前正在执行的下载命令
        /// </summary>
        public RequestCommand CurrentDownLoadingCommand
        {
            get
            {
                return _currentCommand;
            }
        }

        /// <summary>
        /// 获取当正在下载的播放方案名
        /// </summary>
        public string CurrentDownLoadingListName
        {
            get
            {
                // Returns "" whenever no downloader exists, even if the field still holds a name.
                if (_currentDownLoader == null)
                {
                    return "";
                }
                else
                    return _curDownloadingListName;
            }
        }

        /// <summary>
        /// 获取当前正在下载的播放方案名
        /// </summary>
        public string CurDownLoadingPlayProgramName
        {
            get
            {
                // The name field is never cleared on completion, so this null check is what makes
                // the property report "" once the control is idle.
                if (_currentDownLoader == null)
                {
                    return "";
                }
                else
                    return _curDownLoadingPlayProgramName;
            }
        }

        /// <summary>
        /// 获取当前正在下载的文件名
        /// </summary>
        public string CurDownLoadingFile
        {
            get
            {
                return _curDownloadingFile;
            }
        }

        /// <summary>
        /// 下载播放方案完成事件
        /// </summary>
        public event ListTransmiteCompleteEventHnadler DownLoadPlayProgramCompleteEvent;

        /// <summary>
        /// 导入离线播放方案完毕事件
        /// </summary>
        public event ImportPlayProgramCompleteEventHandler ImportOfflinePlayProgramCompleteEvent;
        /// <summary>
        /// 导入离线播放方案完毕事件
        /// </summary>
        public void OnImportOfflinePlayProgramCompleteEvent(object sender, ImportPlayProgramCompleteEventArgs e)
        {
            // Raised on whatever thread the import control raised its own event on; there is no
            // marshalling here.
            if (ImportOfflinePlayProgramCompleteEvent != null)
            {
                ImportOfflinePlayProgramCompleteEvent(sender, e);
            }
        }
        /// <summary>
        /// 导入文件冲突事件
        /// </summary>
        public event ImportFileConflictEventHandler ImportFileConflictEvent;

        /// <summary>
        /// 导入文件冲突事件
        /// </summary>
        public void OnImportFileConflictEvent(object sender, ImportFileConflictEventArgs e)
        {
            if (ImportFileConflictEvent != null)
            {
                ImportFileConflictEvent(sender, e);
            }
        }

        /// <summary>
        /// 导入状态变化事件
        /// </summary>
        public event ImportStatusChangeEventHandler ImportStatusChangeEvent;
        /// <summary>
        /// 导入状态变化事件
        /// </summary>
        public void OnImportStatusChangeEvent(object sender, ImportStatusChangeEventArgs e)
        {
            if (ImportStatusChangeEvent != null)
            {
                ImportStatusChangeEvent(sender, e);
            }
        }

        #region 构造函数， 析构函数

        //是否已经下载过一次播放方案，区分播放方案现在状态是等待下载还是正在下载，
        // 若下载播放方案开始没有响应，则其在主界面上显示状态依然为正在下载，而不是等待下载（因为 _currentDownLoader 已创建）
        private bool _bDownloadedList = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UC_DownLoadPlayProgram(string mac, string terminalPwd, string destMediaDir, string destSchDir, DateTime lastDownLoadStartTime, DateTime lastDownLoadEndTime, bool bOverWrite, string listDir, string mediaDir,ref PlayHelper playHelper)
        {
            // Stored before InitializeComponent, though only the constructor's last statement uses
            // the parameter.
            _playHelper = playHelper;
            // Creates the grid, labels and panel1; every line below touches those controls, so
            // this call must come first.
            this.InitializeComponent();

            // Must be assigned before InitializeOfflineScheduleImport at the end of the
            // constructor, which passes _terminalPwd to the import control.
            _terminalPwd = terminalPwd;
            _mac = mac;

            // 配置 data grid view数据表
            _downLoadDataGridViewDataTable.Columns.Add(RemoteFileName);
            _downLoadDataGridViewDataTable.Columns.Add(ListName);
            _downLoadDataGridViewDataTable.Columns.Add(FileStatus);
            _downLoadDataGridViewDataTable.Columns.Add(RetryTime);
            // The progress column is typed int so the progress-bar column receives a number (0 to
            // 100); the other columns default to string.
            _downLoadDataGridViewDataTable.Columns.Add(TransmitePercentage, typeof(int));
            // Bound after the columns exist; the grid's five designer columns pick their data by
            // name from this table.
            doublebufferDataGridView_schDownLoad.DataSource = _downLoadDataGridViewDataTable;

            //  记录开始下载 和 下载完成时间
            SetControlText(label_schDownLoadStartTime, lastDownLoadStartTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // Both times use the 24-hour "yyyy-MM-dd HH:mm:ss" format, the same format
            // BeginDownLoad and the completion handler use later.
            SetControlText(label_schDownLoadEndTime, lastDownLoadEndTime.ToString("yyyy-MM-dd HH:mm:ss"));

            // Uses the constructor's mac, which was copied into _mac just above.
            InitializeOfflineScheduleImport(this._mac, destMediaDir, destSchDir);

            // Only the first screen (index 0) is tracked, using that screen's dispatcher and its
            // two players.
            uC_OneScreenSchedualPlayInfo1.StartCaptureSchedualPlay(
                playHelper.DisplayScreenInfoList[0].PlayProgramDispatcher,
                0, // first screen's Index is zero
                "Screen1",
                playHelper.DisplayScreenInfoList[0].PlayerForList,
                playHelper.DisplayScreenInfoList[0].PlayerForInsertList);
        }

        #endregion 构造函数， 析构函数

        #region 公有方法
        /// <summary>
        /// 导入播放方案
        /// </summary>
        /// <param name="driveName">盘符名</param>
        public void Import(string driveName)
        {
            if (_ucOfflinePlayProgramImport != null)
            {
                _ucOfflinePlayProgramImport.Import(driveName);
            }
        }

        /// <summary>
        /// 更新终端信息
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="pwd"></param>
        /// <param name="destMediaDir"></param>
        /// <param name="destSchDir"></param>
        public void UpdateTerInfo(string mac, string pwd, string destMediaDir, string destSchDir)
        {
            // Only mac and pwd are kept here; the two directories are just passed on to the import
            // control.
            _mac = mac;
            _terminalPwd = pwd;
            if (_ucOfflinePlayProgramImport != null)
            {
                _ucOfflinePlayProgramImport.UpdateTerInfo(mac, pwd, destMediaDir, destSchDir);
            }
        }

        /// <summary>
        /// 取消导入
        /// </summary>
        public void Cancel()
        {
            if (_ucOfflinePlayProgramImport != null)
            {
                _ucOfflinePlayProgramImport.Cancel();
            }
        }

        /// <summary>
        /// 初始化离线播放方案导入控件
        /// </summary>
        /// <param name="mac">播出器MAC</param>
        /// <param name="destMediaDir">媒体文件目标目录</param>
        /// <param name="destSchDir">播放方案导入文件目标目录</param>
        public void InitializeOfflineScheduleImport(string mac, string destMediaDir, string destSchDir)
        {
            // Each call creates a fresh import control from the current _mac argument and the
            // stored _terminalPwd.
            _ucOfflinePlayProgramImport = new UC_OfflinePlayProgramImport(mac, _terminalPwd, destMediaDir, destSchDir);
            // The import control's three events are re-raised through the On... methods, so
            // subscribers of this control receive the import control as sender.
            _ucOfflinePlayProgramImport.ImportFileConflictEvent += new ImportFileConflictEventHandler(UC_OfflinePlayProgramImport_ImportFileConflictEvent);
            _ucOfflinePlayProgramImport.ImportPlayProgramCompleteEvent += new ImportPlayProgramCompleteEventHandler(UC_OfflinePlayProgramImport_ImportPlayProgramCompleteEvent);
            _ucOfflinePlayProgramImport.ImportPlatProgramStatusChangeEvent += new ImportStatusChangeEventHandler(UC_OfflinePlayProgramImport_ImportPlatProgramStatusChangeEvent);


            // Parenting to panel1 places the import UI on the offline tab, filling it.
            _ucOfflinePlayProgramImport.Parent = panel1;
            _ucOfflinePlayProgramImport.Dock = DockStyle.Fill;
            _ucOfflinePlayProgramImport.BackColor = System.Drawing.Color.Transparent;

        }
        #endregion 公有方法

        #region 私有方法

        /// <summary>
        /// 导入文件冲突事件
        /// </summary>
        private void UC_OfflinePlayProgramImport_ImportFileConflictEvent(object sender, ImportFileConflictEventArgs e)
        {
            OnImportFileConflictEvent(sender, e);
        }

        /// <summary>
        /// 导入播放方案完成事件
        /// </summary>
        private void UC_OfflinePlayProgramImport_ImportPlayProgramCompleteEvent(object sender, Nova.DrataVik.OfflinePlayProgram.ImportPlayProgramCompleteEventArgs e)
        {
            OnImportOfflinePlayProgramCompleteEvent(sender, e);
        }

        /// <summary>
        /// 导入状态变化事件
        /// </summary>
        private void UC_OfflinePlayProgramImport_ImportPlatProgramStatusChangeEvent(object sender, Nova.DrataVik.OfflinePlayProgram.ImportStatusChangeEventArgs e)
        {
            OnImportStatusChangeEvent(sender, e);
        }

        #region 供需要排期下载模块调用的公有方法

        /// <summary>
        /// 下载播放方案
        /// </summary>
        /// <param name="downloadUri">播放方案下载地址</param>
        /// <param name="userName">帐户名</param>
        /// <param name="pwd">帐户密码</param>
        /// <param name="playProgramSaveDir">排期保存目录</param>
        /// <param name="mediaSaveDir">媒体保存目录</param>
        /// <param name="token"></param>
        public void DownLoadPlayProgram(
            string playProgramName,
            Uri downloadUri,
            string userName,
            string pwd,
            string playProgramSaveDir,
            string mediaSaveDir,
            RequestCommand token, bool bEnableSsl)
        {
            // 擦除播放方案已下载标志
            _bDownloadedList = false;

            // Receives the connection-type bits from wininet; only the boolean return value is
            // used here.
            IntPtr flags = new IntPtr(0);
            bool bConnected = InternetGetConnectedState(ref flags, 0);

            // 网络分断时，不下载排期及媒体，也不等待播放方案下载，立即反馈网络分断提示信息
            if (bConnected == false)
            {
                // Offline path. It reports ConnServerErr at once, both to subscribers and in the
                // status label, and leaves _bDownLoading, the current downloader and any queue
                // untouched, so a download that is already running continues.
                Debug.WriteLine("###########################DownLoadShedule 网络连接异常");
                SetControlText(label_downloadSchStatus, GetLangInfoText("downLoadingSch", "正在下载排期文件：") + playProgramName + "...");
                ListTransmiteRes res = ListTransmiteRes.ConnServerErr;
                DownLoadPlayProgramCompleteEvent(null, new ListTransmiteCompleteEventArgs(res, playProgramName, playProgramSaveDir, mediaSaveDir, token));
                // Stored so DisplayDownLoadRes selects the connection-failure text.
                // DisplayDownLoadRes writes the label directly, without marshalling.
                _playProgramDownLoadRes = ListTransmiteRes.ConnServerErr;
                DisplayDownLoadRes(playProgramName);
                return;
            }

            // 若当前下载器正在下载播放方案
            if (_bDownLoading)
            {
                // 若下载请求来自于同一命令（可能为排期下载保留时间到达，以及终端发现播放方案更新发出两次请求，此处去重）
                if (_currentCommand != null && _currentCommand.CommandId == token.CommandId)
                {
                    // Same CommandId as the running command means a repeated request. It is
                    // dropped silently and gets no completion event of its own.
                    return;
                }
                // The running command is newer. For example, with current 7 and incoming 5,
                // request 5 is answered with Cancelled at once and download 7 keeps going.
                if (_currentCommand != null && _currentCommand.CommandId > token.CommandId)
                {
                    DownLoadPlayProgramCompleteEvent(null, new ListTransmiteCompleteEventArgs(ListTransmiteRes.Cancelled, playProgramName, playProgramSaveDir, mediaSaveDir, token));
                }
                else
                {
                    //保存待下载方案下载信息
                    RecordWaitingDownLoaderInfo(downloadUri, userName, pwd, playProgramSaveDir, downloadUri, userName, pwd, mediaSaveDir, token, bEnableSsl);
                    // The incoming command is newer, or there is no current command. It is queued
                    // and the running download is cancelled; the cancelled list's completion
                    // handler then starts the queued one. The queued download's list URI and name
                    // come from token via GetPlayProgramUriAndName, not from playProgramName.
                    _currentDownLoader.CancelTransmite();
                    return;
                }

            }
            else
            {
                // Set synchronously, before the worker starts, so a second call that arrives
                // before BeginDownLoad runs already takes the busy branch.
                _bDownLoading = true;

                _downLoadDataGridViewDataTable.Clear();

                // A fresh start discards any queued downloader.
                _waitingDownLoader = null;
                // Becomes the reference for the CommandId checks above on later requests.
                _currentCommand = token;
                _curDownloadingListName = playProgramName;

                // The list and the media are fetched from the same URI with the same credentials,
                // reading text as UTF-8.
                _currentDownLoader = new PlayProgramDownloader2013(downloadUri, userName, pwd, downloadUri, userName, pwd, System.Text.Encoding.UTF8);

                _currentDownLoader.IsEnableSsl = bEnableSsl;
                SetControlText(label_downloadSchStatus, GetLangInfoText("downLoadingSch", "正在下载排期文件：") + playProgramName + "...");

                BeginDownLoadDelegate downLoadDelegate = new BeginDownLoadDelegate(BeginDownLoad);
                // Delegate BeginInvoke runs BeginDownLoad on a thread-pool thread (supported on
                // .NET Framework), so this method returns before the download begins.
                downLoadDelegate.BeginInvoke(playProgramName, playProgramSaveDir, mediaSaveDir, token, null, null);
            }

        }
        #endregion

        /// <summary>
        /// 终止播放方案下载
        /// </summary>
        public void CancelDownLoadPlayProgram()
        {
            // Does nothing when no downloader exists.
            if (this._currentDownLoader != null)
            {
                this._currentDownLoader.CancelTransmite();
            }
        }

        /// <summary>
        /// 用语言包(.resources)更新运行时文字和表头；语言包不存在(内置中文)时用内置中文
        /// </summary>
        public void ReLoadLanguage(string langPath)
        {
            // Only the grid headers change immediately; labels and status texts pick up the new
            // language the next time they are set.
            _infoTable = MultiLanguageUtils.GetLanguageTable(langPath);
            UpdateDataGridViewLanguage();
        }

        private void UpdateDataGridViewLanguage()
        {
            // Columns are addressed by position 0 to 4 in the designer order: file name, list
            // name, status, retry count, progress.
            doublebufferDataGridView_schDownLoad.Columns[0].HeaderText = GetLangInfoText("fileName", "文件名");
            doublebufferDataGridView_schDownLoad.Columns[1].HeaderText = GetLangInfoText("listName", "列表名");
            doublebufferDataGridView_schDownLoad.Columns[2].HeaderText = GetLangInfoText("fileStatus", "文件状态");
            doublebufferDataGridView_schDownLoad.Columns[3].HeaderText = GetLangInfoText("retryCount", "重试次数");
            doublebufferDataGridView_schDownLoad.Columns[4].HeaderText = GetLangInfoText("downLoadProgress", "下载进度");

        }
        private string GetLangInfoText(string infoName, string defaultInfoText)
        {
            // The key is lowered before lookup, so the table's keys must be lower case. For
            // example, "Complete" is looked up as "complete". A missing key returns the default
            // text.
            if (_infoTable != null && _infoTable.Contains(infoName.ToLower()))
            {
                return (string)_infoTable[infoName.ToLower()];
            }

            return defaultInfoText;
        }

        public void DisposePlayProgramImport()
        {
            if (_ucOfflinePlayProgramImport == null)
            {
                return;
            }
            _ucOfflinePlayProgramImport.DisposePlayProgramImport();
        }

        #region 开始下载
        /// <summary>
        /// Signature used to run BeginDownLoad asynchronously, both for new downloads and for
        /// queued ones promoted by CheckIfDownLoadAgain.
        /// </summary>
        private delegate void BeginDownLoadDelegate(string schName, string schSaveDir, string mediaSaveDir, object token);

        /// <summary>
        /// These delegate types let each downloader event handler re-post itself onto the UI thread
        /// with BeginInvoke.
        /// </summary>
        private delegate void PlayProgramDownLoader_MediaDownloadInfoEventDel(object sender, TransmitFileListArgs e);
        private delegate void PlayProgramDownLoader_ProgressChangedEventDel(object sender, FileSetTransmitProgressChangedEventArgs e);
        private delegate void PlayProgramDownLoader_SingleFileDownloadCompleteEventDel(object sender, TransmiteSingleFileEventArgs e);
        private delegate void PlayProgramDownloader_PlayProgramDownloadListInfoEventDel(object sender, TransmitFileListArgs e);

        /// <summary>
        /// Runs on a thread-pool thread, so every control update here goes through the marshalling
        /// helpers.
        /// </summary>
        private void BeginDownLoad(string playProgramName, string playProgramSaveDir, string mediaSaveDir, object token)
        {
            // 若已响应取消下载播放方案命令，则直接返还
            if (_currentDownLoader == null)
            {
                return;
            }

            //开始下载时，更新各种基本显示信息
            ClearDataTable(_downLoadDataGridViewDataTable);
            // Set again here because a queued download promoted by CheckIfDownLoadAgain reaches
            // this point without passing through DownLoadPlayProgram's idle branch.
            _curDownloadingListName = playProgramName;
            _curDownLoadingPlayProgramName = playProgramName;
            // Needed for promoted downloads, since the completion handler sets the flag to false
            // just before promoting.
            _bDownLoading = true;

            //  记录下载播放方案开始时间
            _lastDownLoadStartTime = DateTime.Now;
            // Posted asynchronously; the label may update after this method has moved on.
            SetControlText(label_schDownLoadStartTime, _lastDownLoadStartTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // Clearing the end-time label marks the list as still running.
            SetControlText(label_schDownLoadEndTime, "");


            //  添加要用到的下载器事件
            _currentDownLoader.ListDownloadCompleteEvent += new ListTransmiteCompleteEventHnadler(CurrentDownLoader_ListDownloadCompleteEvent);
            // All five handlers are attached before DownLoadList is called, so no early event from
            // this downloader is missed. Each downloader is a new instance, so handlers are
            // attached once per instance.
            _currentDownLoader.ListDownloadInfoEvent += new TransmitFileListEventHandler(CurrentDownLoader_PlayProgramDownLoadInfoEvent);
            _currentDownLoader.MediaDownloadInfoEvent += new TransmitFileListEventHandler(CurrentDownLoader_MediaDownloadInfoEvent);
            _currentDownLoader.SingleFileDownloadCompleteEvent += new TransmiteSingleFileCompleteEventHnadler(CurrentDownLoader_SingleFileDownloadCompleteEvent);
            _currentDownLoader.SingleFileDownloader_ProgressChangedEvent += new FileSetTransmitProgressChangedEventHandler(CurrentDownLoader_SingleFileDownloader_ProgressChangedEvent);

            // 下载方案
            _currentDownLoader.DownLoadList(playProgramName, null, playProgramSaveDir, mediaSaveDir, token);
        }

        private void CurrentDownLoader_SingleFileDownloader_ProgressChangedEvent(object sender, FileSetTransmitProgressChangedEventArgs e)
        {
            // Re-posts the call to the UI thread and returns; only the UI-thread call updates the
            // grid.
            if (InvokeRequired)
            {
                PlayProgramDownLoader_ProgressChangedEventDel del = CurrentDownLoader_SingleFileDownloader_ProgressChangedEvent;
                this.BeginInvoke(del, sender, e);
                return;
            }

            // Rows hold bare file names, so the reported path is reduced with Path.GetFileName.
            // For example, a path ending in "\a.mp4" matches the row "a.mp4".
            string curDownloadingFile = e.FileInfo.TransfersInfo.FileNameInfo;
            for (int i = 0; i < doublebufferDataGridView_schDownLoad.Rows.Count; i++)
            {
                // Only the first matching row is updated; a file with no row is ignored.
                if (doublebufferDataGridView_schDownLoad.Rows[i].Cells[0].Value.ToString() == Path.GetFileName(curDownloadingFile))
                {
                    doublebufferDataGridView_schDownLoad.Rows[i].Cells[1].Value = GetPlayProgramNameWithoutMD5(_curDownloadingListName);
                    doublebufferDataGridView_schDownLoad.Rows[i].Cells[3].Value = e.FileInfo.ReTryTime;
                    // The status text is looked up by the FileStatus enum name, with an empty
                    // default, so an untranslated status shows blank.
                    doublebufferDataGridView_schDownLoad.Rows[i].Cells[2].Value = GetLangInfoText(e.FileInfo.FileStatus.ToString(), "");
                    // Writing to the cells updates the bound DataTable row as well.
                    doublebufferDataGridView_schDownLoad.Rows[i].Cells[4].Value = e.FileInfo.TransmitePercentage;

                    return;
                }
            }
        }

        private void CurrentDownLoader_SingleFileDownloadCompleteEvent(object sender, TransmiteSingleFileEventArgs e)
        {
            if (InvokeRequired)
            {
                PlayProgramDownLoader_SingleFileDownloadCompleteEventDel del = CurrentDownLoader_SingleFileDownloadCompleteEvent;
                this.BeginInvoke(del, sender, e);
                return;
            }

            // The finished file is identified from e.Token's string form, reduced to its file
            // name.
            string curDownloadingFile = Path.GetFileName(e.Token.ToString());

            for (int i = 0; i < doublebufferDataGridView_schDownLoad.Rows.Count; i++)
            {
                if (doublebufferDataGridView_schDownLoad.Rows[i].Cells[0].Value.ToString() == Path.GetFileName(curDownloadingFile))
                {
                    doublebufferDataGridView_schDownLoad.Rows[i].Cells[1].Value = GetPlayProgramNameWithoutMD5(_curDownloadingListName);
                    // Forced to 100 with the "complete" text whatever percentage was last
                    // reported.
                    doublebufferDataGridView_schDownLoad.Rows[i].Cells[4].Value = 100;
                    doublebufferDataGridView_schDownLoad.Rows[i].Cells[2].Value = GetLangInfoText("Complete", "下载完毕");

                    return;
                }
            }
        }

        private void CurrentDownLoader_MediaDownloadInfoEvent(object sender, TransmitFileListArgs e)
        {
            if (InvokeRequired)
            {
                PlayProgramDownLoader_MediaDownloadInfoEventDel del = CurrentDownLoader_MediaDownloadInfoEvent;
                // Re-posted to the UI thread; the else branch below runs only on that thread.
                this.BeginInvoke(del, sender, e);
            }
            else
            {
                // 若媒体文件列表为空
                if (e.FileList.Count == 0)
                {
                    // An empty media list means there is nothing to fetch, so no rows are added.
                    SetControlText(label_downloadSchStatus, GetLangInfoText("MeidaInLocal", "媒体存在本地"));
                }
                else
                {
                    SetControlText(label_downloadSchStatus, GetLangInfoText("downLoadingList", "正在下载媒体...")
                        + " " + GetPlayProgramNameWithoutMD5(_curDownloadingListName) + " "
                        + GetLangInfoText("downLoadingMedia", "中的媒体"));

                    for (int i = 0; i < e.FileList.Count; i++)
                    {
                        // One row per media file, starting at 0 retries, 0% and the waiting text;
                        // later progress events find these rows by file name.
                        DataRow dr = _downLoadDataGridViewDataTable.NewRow();
                        dr[RemoteFileName] = Path.GetFileName(e.FileList[i]);
                        dr[ListName] = GetPlayProgramNameWithoutMD5(_curDownloadingListName);
                        dr[RetryTime] = 0;
                        dr[TransmitePercentage] = 0;
                        dr[FileStatus] = GetLangInfoText("Waiting", "等待下载");
                        _downLoadDataGridViewDataTable.Rows.Add(dr);
                    }
                }
            }
        }

        private void CurrentDownLoader_PlayProgramDownLoadInfoEvent(object sender, TransmitFileListArgs e)
        {
            if (InvokeRequired)
            {
                PlayProgramDownloader_PlayProgramDownloadListInfoEventDel del = CurrentDownLoader_PlayProgramDownLoadInfoEvent;
                this.BeginInvoke(del, sender, e);
            }
            else
            {
                // 若播放方案在本地不存在，则显示“正在下载播放方案”
                if (e.FileList.Count != 0)
                {

                    // A non-empty list means the play program file will be fetched; only the first
                    // entry's name is shown, with the MD5 part removed.
                    SetControlText(label_downloadSchStatus, GetLangInfoText("downLoadingList", "正在下载播放列表:") + " " + GetPlayProgramNameWithoutMD5(Path.GetFileName(e.FileList[0])));

                    _bDownloadedList = true;


                }
                // 若播放方案在本地存在，则显示“播放方案已存在本地”
                else
                {
                    // An empty list means the play program already exists locally.
                    _bDownloadedList = false;
                    SetControlText(label_downloadSchStatus, GetLangInfoText("ListExistInLocal", "播放方案已存在本地"));
                }

            }

        }

        private void CurrentDownLoader_ListDownloadCompleteEvent(object sender, ListTransmiteCompleteEventArgs e)
        {
            if (InvokeRequired)
            {
                ListTransmiteCompleteEventHnadler del = CurrentDownLoader_ListDownloadCompleteEvent;
                this.BeginInvoke(del, sender, e);
                return;
            }

            // Runs before _curDownloadingListName is cleared below, so every row still gets the
            // list name; each row's status is set to the complete text.
            for (int i = 0; i < doublebufferDataGridView_schDownLoad.Rows.Count; i++)
            {
                doublebufferDataGridView_schDownLoad.Rows[i].Cells[1].Value = GetPlayProgramNameWithoutMD5(_curDownloadingListName);
                doublebufferDataGridView_schDownLoad.Rows[i].Cells[2].Value = GetLangInfoText("Complete", "下载完毕");
            }

            _curDownloadingFile = "";
            _curDownloadingListName = "";

            // Kept for DisplayDownLoadRes, which chooses its message from this value.
            _playProgramDownLoadRes = e.TransmiteRes;

            Debug.WriteLine(this.DebugInfoHead + "进入排期下载完毕事件");

            _bDownloadedList = false;

            // Cleared before CheckIfDownLoadAgain; a promoted download sets it to true again in
            // BeginDownLoad on its worker thread.
            _bDownLoading = false;

            //  记录下载播放方案完毕时间
            _lastDownLoadEndTime = DateTime.Now;

            // Set directly because this handler is already on the UI thread at this point.
            label_schDownLoadEndTime.Text = _lastDownLoadEndTime.ToString("yyyy-MM-dd HH:mm:ss");

            _schName = e.ListName;
            // Shows the result text, unless the status label was emptied by the clear button
            // (UserNameOrPwdWrong still shows).
            DisplayDownLoadRes(e.ListName);

            Debug.WriteLine(this.DebugInfoHead + "CheckIfDownLoadAgain");

            // Promotes the queued download before subscribers are told, so when they see this
            // completion, CurrentDownLoadingCommand already refers to the queued command, or is
            // null.
            CheckIfDownLoadAgain();

            Debug.WriteLine(this.DebugInfoHead + "判断并触发下载完毕");

            // 通知终端，排期下载完毕
            if (DownLoadPlayProgramCompleteEvent != null)
            {
                // Forwards the downloader's own arguments, including the result and the token, and
                // the event is raised on the UI thread.
                DownLoadPlayProgramCompleteEvent(sender, e);
            }

        }

        /// <summary>
        /// 更新播放方案中 媒体文件 路径
        /// </summary>
        /// <param name="playProgramPath"></param>
        /// <param name="mediaDir"></param>
        /// <returns></returns>
        public bool ModifyPlayProgramMediaPath(string playProgramPath, string mediaDir)
        {
            // Returns false if the file cannot be loaded or any item fails to read, rewrite or
            // store. Returns true without saving when there are no playlists; otherwise saves once
            // at the end. An early false return leaves the file on disk unchanged.
            bool bLoaded = false;

            PlayProgramXml playProgramXml = new PlayProgramXml(playProgramPath, XmlFile.XmlFileFlag.File, ref bLoaded);
            if (!bLoaded)
            {
                return false;
            }

            if (playProgramXml.PlaylistCount == 0)
            {
                return true;
            }

            PagePlaylistFile playlistFile;
            IMedia nm;
            for (int j = 0; j < playProgramXml.PlaylistCount; j++)
            {
                playlistFile = playProgramXml.PlaylistCollection[j];

                // 基本页面（轮播）
                for (int i = 0; i < playlistFile.BasicPageCount; i++)
                {
                    for (int k = 0; k < playlistFile.BasicPage_GetWindowCount(i); k++)
                    {
                        for (int m = 0; m < playlistFile.BasicPage_GetMediaItemCountInWindow(i, k); m++) /* at Least 1 MediaItem */
                        {
                            if (!playlistFile.BasicPage_GetMediaItemInWindow(i, k, m, typeof(MediaMd5Code), out nm))
                            {
                                return false;
                            }

                            // Only file, static-file and URL items carry a path to rewrite; every
                            // other media kind is skipped.
                            FileMedia fm = nm as FileMedia;
                            StaticFileMedia sfm = nm as StaticFileMedia;
                            if (fm == null && sfm == null && nm.Type != MediaType.Url)
                            {
                                continue;
                            }

                            // The out argument replaces nm with the rewritten clone, which is then
                            // stored back at the same page, window and item position.
                            if (!ModifyMedia(mediaDir, nm, out nm))
                            {
                                return false;
                            }

                            if (!playlistFile.BasicPage_ModifyMediaItem(i, k, m, false, nm))
                            {
                                return false;
                            }
                        }
                    }
                }

                // 浮动页面
                for (int i = 0; i < playlistFile.GlobalPage_GetWindowCount(); i++)
                {
                    for (int k = 0; k < playlistFile.GlobalPage_GetMediaItemCountInWindow(i); k++)
                    {
                        if (!playlistFile.GlobalPage_GetMediaItemInWindow(i, k, typeof(MediaMd5Code), out nm))
                        {
                            return false;
                        }

                        FileMedia fm = nm as FileMedia;
                        StaticFileMedia sfm = nm as StaticFileMedia;
                        if (fm == null && sfm == null && nm.Type!=MediaType.Url)
                        {
                            continue;
                        }
                        if (!ModifyMedia(mediaDir, nm, out nm))
                        {
                            return false;
                        }

                        if (!playlistFile.GlobalPage_ModifyMediaItem(i, k, false, nm))
                        {
                            return false;
                        }
                    }
                }
            }

            // The result of saving becomes the method's result.
            return playProgramXml.SaveXmlFile();
        }

        /// <summary>
        /// 修改媒体路径
        /// </summary>
        /// <param name="mediaDir"></param>
        /// <param name="media"></param>
        /// <param name="outMedia"></param>
        /// <returns></returns>
        public bool ModifyMedia(string mediaDir, IMedia media, out IMedia outMedia)
        {
            // Works on a deep clone, so the caller's item is not modified; if no branch applies,
            // outMedia stays the unmodified clone.
            outMedia = media.DeepClone();
            FileMedia fm = media as FileMedia;
            FileMedia outFm = outMedia as FileMedia;
            

            // URL items are recognised by Type before the FileMedia cast. An empty address or an
            // empty MD5 code returns true and leaves the clone unchanged.
            if (media.Type == MediaType.Url)
            {
                URLMedia nm = media as URLMedia;
                URLMedia outNm = outMedia as URLMedia;

                string urlAddress = nm.UrlAddress;
                if (null == urlAddress || urlAddress == "") //不应该出现此种情况
                    return true;
                if (null == (outNm.CustomObj as MediaMd5Code).MediaFileMd5Code || (outNm.CustomObj as MediaMd5Code).MediaFileMd5Code == "")
                {
                    return true;
                }
                // The new path is the media folder plus name, ".", MD5 code and extension. For
                // example, "clip.mp4" with code "abc" and folder "E:\m" becomes
                // "E:\m\clip.abc.mp4".
                outNm.UrlAddress = Path.Combine(mediaDir, Path.GetFileNameWithoutExtension(outNm.UrlAddress) + "." + (outNm.CustomObj as MediaMd5Code).MediaFileMd5Code + Path.GetExtension(outNm.UrlAddress));
                outMedia = outNm;
                return true;
            }

            if (fm != null)
            {
                // Same naming rule for file media; CustomObj must be a MediaMd5Code carrying the
                // code.
                outFm.Path = Path.Combine(mediaDir, Path.GetFileNameWithoutExtension(fm.Path) + "."+(outFm.CustomObj as MediaMd5Code).MediaFileMd5Code + Path.GetExtension(fm.Path));
                outMedia = outFm;
                return true;
            }

            StaticFileMedia sfm = media as StaticFileMedia;
            StaticFileMedia outSfm = outMedia as StaticFileMedia;
            if (sfm != null)
            {
                outSfm.Path = Path.Combine(mediaDir, Path.GetFileNameWithoutExtension(sfm.Path) + "." + (outSfm.CustomObj as MediaMd5Code).MediaFileMd5Code + Path.GetExtension(sfm.Path));
                outMedia = outSfm;
                return true;
            }

            // False only for media that is not a URL, file or static-file item.
            return false;
        }
        #endregion

        /// <summary>
        /// 显示最近的下载方案结果
        /// （用于当前时刻下载器不在下载播放方案情况下）
        /// </summary>
        /// <param name="schName"></param>
        private void DisplayDownLoadRes(string schName)
        {
            // A wrong-credentials result puts non-empty text in the label so the empty check below
            // does not suppress the message.
            if (_playProgramDownLoadRes == ListTransmiteRes.UserNameOrPwdWrong)
            {
                label_downloadSchStatus.Text = "schFile";
            }
            // An empty status label, for example after the clear button, means no result message
            // is shown.
            if (label_downloadSchStatus.Text == "")
            {
                return;
            }

            string downLoadRes = "";

            // Maps each result to a language key with a built-in default. Some results share a
            // key: ListSizeConflict and ListSizeErr share one, MediaListSizeConflict reuses the
            // missing-media text, and the three list-info update errors share one.
            switch (_playProgramDownLoadRes)
            {
                case ListTransmiteRes.Cancelled:
                    downLoadRes = GetLangInfoText("downloadCancelled", "已取消");
                    break;
                case ListTransmiteRes.Timeout:
                    downLoadRes = GetLangInfoText("Timeout", "下载超时");
                    break;
                case ListTransmiteRes.ConnServerErr:
                    downLoadRes = GetLangInfoText("connectServerFailed", "连接到服务器失败，下载失败！");
                    break;
                case ListTransmiteRes.UserNameOrPwdWrong:
                    downLoadRes = GetLangInfoText("wrongUserOrPwd", "用户名或密码错误，下载失败！");
                    break;
                case ListTransmiteRes.PlayProgramInvalid:
                    downLoadRes = GetLangInfoText("InvalidPlayProgram", "InvalidPlayProgram");
                    break;
                case ListTransmiteRes.UnknownErr:
                    downLoadRes = GetLangInfoText("unknownErr", "下载过程中出现未知错误，下载失败！");
                    break;
                case ListTransmiteRes.ListPathNotExistInServer:
                    downLoadRes = GetLangInfoText("schPathNotExistInServer", "服务器上不存在指定的排期文件下载路径，下载失败！");
                    break;
                case ListTransmiteRes.ListInvalid:
                    downLoadRes = GetLangInfoText("InvalidPlayProgram", "无效的播放方案！");
                    break;
                case ListTransmiteRes.ListSizeConflict:
                    downLoadRes = GetLangInfoText("SizeConfilict", "文件大小冲突！");
                    break;
                case ListTransmiteRes.MediaPathNotExistInServer:
                    downLoadRes = GetLangInfoText("mediaPathNotExistInServer", "服务器上不存在指定的媒体文件下载路径，下载失败！");
                    break;
                case ListTransmiteRes.MediaSizeConflict:
                    downLoadRes = GetLangInfoText("mediaSizeConflict", "服务器上媒体文件与本地文件大小冲突，下载失败！");
                    break;
                case ListTransmiteRes.ListNotExistInServer:
                    downLoadRes = GetLangInfoText("schNotExistInServer", "服务器上不存在指定的排期文件，下载失败！");
                    break;
                case ListTransmiteRes.ListMD5Err:
                    downLoadRes = GetLangInfoText("SchedulaMD5Err", "已取消下载，排期MD5校验失败！");
                    break;
                case ListTransmiteRes.ListSizeErr:
                    downLoadRes = GetLangInfoText("SizeConfilict", "文件大小冲突！");
                    break;
                case ListTransmiteRes.InsufficientHarddiskSpaceLocal:
                    downLoadRes = GetLangInfoText("InsufficientHarddiskSpaceLocal", "磁盘空间不足！");
                    break;
                case ListTransmiteRes.DeleteLocalListErr:
                    downLoadRes = GetLangInfoText("DeleteLocalListFailed", "删除本地列表错误");
                    break;
                case ListTransmiteRes.CreateMediaDestDirErr:
                    downLoadRes = GetLangInfoText("CreateMediaDestDirErr", "创建媒体目录错误");
                    break;
                case ListTransmiteRes.CreateListDestDirErr:
                    downLoadRes = GetLangInfoText("CreateListDestDirErr", "创建本地目录错误");
                    break;
                case ListTransmiteRes.MediaMD5Err:
                    downLoadRes = GetLangInfoText("mediaMD5Err", "已取消下载，媒体MD5校验失败！");
                    break;
                case ListTransmiteRes.NotAllMediaExistInServer:
                    downLoadRes = GetLangInfoText("notAllMediaExistInServer", "部分媒体文件不存在于服务器，下载失败！");
                    break;
                case ListTransmiteRes.MediaListSizeConflict:
                    downLoadRes = GetLangInfoText("notAllMediaExistInServer", "部分媒体文件不存在于服务器，下载失败！");
                    break;
                case ListTransmiteRes.DestMediaInvalid:
                    downLoadRes = GetLangInfoText("NotAllMediaExistInLocal", "部分媒体文件不存在！");
                    break;
                case ListTransmiteRes.UpdateMediaInfoErr:
                    downLoadRes = GetLangInfoText("UpdateMediaInfoErr", "更新媒体信息异常");
                    break;
                case ListTransmiteRes.UpdateMediaInfoErr_IllegalAccount:
                    downLoadRes = GetLangInfoText("UpdateMediaInfoErr_IllegalAccount", "更新媒体信息异常，非法帐号");
                    break;
                case ListTransmiteRes.UpdateLstInfoErr:
                    downLoadRes = GetLangInfoText("UpdateListInfoErr", "更新播放方案信息异常");
                    break;
                case ListTransmiteRes.UpdateListInfoErr_IllegalAccount:
                    downLoadRes = GetLangInfoText("UpdateListInfoErr", "更新播放方案信息异常");
                    break;
                case ListTransmiteRes.UpdateListInfoErr_InvalidEquipment:
                    downLoadRes = GetLangInfoText("UpdateListInfoErr", "更新播放方案信息异常");
                    break;
                case ListTransmiteRes.Success:
                    downLoadRes = GetLangInfoText("succeed", "成功！");

                    // On success, the "media already local" note is appended when _bMediaListEmpty
                    // is set.
                    if (_bMediaListEmpty)
                    {
                        downLoadRes += GetLangInfoText("MeidaInLocal", " 媒体文件已存在于本地！");
                    }

                    break;
                default:
                    downLoadRes = GetLangInfoText("unknownErr", "下载过程中出现未知错误，下载失败！");
                    break;

            }

            // Final text: "schFile" prefix, list name without its MD5 part, then the
            // "downloadFinish" text and the result. The label is written directly, so this must
            // run on the UI thread.
            label_downloadSchStatus.Text = GetLangInfoText("schFile", "排期文件：") + GetPlayProgramNameWithoutMD5(schName) + GetLangInfoText("downloadFinish", "下载完毕，下载结果：") + downLoadRes;
        }

        /// <summary>
        /// 检查是否要再次下载一次
        /// </summary>
        private void CheckIfDownLoadAgain()
        {
            if (_waitingDownLoader != null)
            {
                Debug.WriteLine(this.DebugInfoHead + "_waitingDownLoader不为空");
            }

            // Promotes the queued downloader, or clears _currentDownLoader to null when nothing
            // was queued.
            _currentDownLoader = _waitingDownLoader;
            _waitingDownLoader = null;
            // When nothing is queued, _waitingDownLoadInfo holds its default value, since it is
            // cleared once promoted: Token is null and _currentCommand becomes null. The
            // queued command becomes current here even before its download starts.
            _currentCommand = _waitingDownLoadInfo.Token as RequestCommand;
            if (_currentDownLoader != null)
            {
                BeginDownLoadDelegate downLoadDelegate = new BeginDownLoadDelegate(BeginDownLoad);
                // The queued arguments are captured by BeginInvoke now, so resetting
                // _waitingDownLoadInfo on the next line does not affect the started download.
                downLoadDelegate.BeginInvoke(_waitingDownLoadInfo.PlayProgramName, _waitingDownLoadInfo.PlayProgramDestDir, _waitingDownLoadInfo.MediaDestDir, _waitingDownLoadInfo.Token, null, null);
            }
            _waitingDownLoadInfo = new DownLoadInfo();
        }
        #endregion

        #region 工具
        //com++函数，检测网络是否连通  

        [System.Runtime.InteropServices.DllImport("wininet.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private extern static bool InternetGetConnectedState(ref IntPtr lpdwFlags, int dwReserved);

        /// <summary>
        /// 将播放方案中不需要的%md5code%字符串去掉
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        string GetPlayProgramNameWithoutMD5(string fileName)
        {
            // Removes the inserted MD5 part by keeping only the text before the first dot plus the
            // final extension. For example, "clip.abc.mp4" becomes "clip.mp4", and
            // "my.clip.abc.mp4" becomes "my.mp4".
            try
            {
                // Null or empty input gives "".
                if (fileName == null || fileName == "")
                    return "";
                return fileName.Split('.')[0] + Path.GetExtension(fileName);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("获取播放方案名称异常，去除MD5时：" + ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// 记录待下载方案下载信息
        /// </summary>
        private void RecordWaitingDownLoaderInfo(Uri playProgramUri, string playProgramUserName, string playProgramPwd, string playProgramSaveDir, Uri mediaUri, string mediaUserName, string mediaPwd, string mediaSaveDir, RequestCommand token, bool bEnableSsl)
        {
            // Builds a downloader that is stored but not started; nothing runs until
            // CheckIfDownLoadAgain promotes it.
            Debug.WriteLine(this.DebugInfoHead + "new waiting sch DownLoader");

            // 构造带播放方案名参数的下载Uri
            Uri playProgramDestUri;
            string playProgramName;
            // The list URI is reduced to its folder form and the list name is taken from the
            // command parameters.
            GetPlayProgramUriAndName(token, playProgramUri, out playProgramDestUri, out playProgramName);


            // The list uses the folder URI, while the media keeps the URI it was given.
            _waitingDownLoader = new PlayProgramDownloader2013(playProgramDestUri, playProgramUserName, playProgramPwd, mediaUri, mediaUserName, mediaPwd, System.Text.Encoding.UTF8);

            _waitingDownLoader.IsEnableSsl = bEnableSsl;

            _waitingDownLoadInfo = new DownLoadInfo(playProgramName, playProgramSaveDir, mediaSaveDir, token);
        }

        /// <summary>
        /// 在 下载播放方案命令 中获取 播放方案名 和 包含播放方案名的下载URL
        /// </summary>
        private void GetPlayProgramUriAndName(RequestCommand cmd, Uri playProgramUri, out Uri playProgramDestUri, out string playProgramName)
        {


            // CommandPara is split on '+' and its first part is the play program name. For
            // example, "list.xml+x" gives "list.xml", and a value with no '+' is used whole.
            string[] paras = cmd.CommandPara.Split('+');

            // The folder keeps its last segment whether or not it ends with '/', as on the direct
            // download path.
            string uriText = playProgramUri.ToString().TrimEnd('/') + "/";

            playProgramDestUri = new Uri(uriText.Substring(0, uriText.LastIndexOf(@"/") + 1));
            playProgramName = paras[0];
        }

        //  collect string displayed in control
        private void SetControlText(System.Windows.Forms.Control control, string text)
        {
            // Off the UI thread the update is posted with BeginInvoke and applied later; callers
            // do not wait for it.
            if (this.InvokeRequired)
            {
                SetControlTextDelegate d = SetControlText;
                this.BeginInvoke(d, control, text);
            }
            else
                control.Text = text;
        }
        delegate void SetControlTextDelegate(System.Windows.Forms.Control control, string text);

        //  clear dataTable
        private delegate void ClearDataTableDelegate(DataTable dataTable);
        /// <summary>
        /// Unlike SetControlText, this uses the blocking Invoke, so the table is already cleared
        /// when the call returns.
        /// </summary>
        private void ClearDataTable(DataTable dataTable)
        {
            if (this.InvokeRequired)
            {
                ClearDataTableDelegate d = ClearDataTable;
                this.Invoke(d, dataTable);
            }
            else
                dataTable.Clear();
        }

        //  enable timer
        private delegate void EnableTimerDelegate(System.Windows.Forms.Timer enableTimer, bool bEnable);
        private void EnableTimer(System.Windows.Forms.Timer enableTimer, bool bEnable)
        {
            if (this.InvokeRequired)
            {
                EnableTimerDelegate d = EnableTimer;
                this.BeginInvoke(d, enableTimer, bEnable);
            }
            else
                enableTimer.Enabled = bEnable;
        }


        #endregion

        #region 清空按钮单击事件
        //  清空采集结果按钮单击事件
        private void crystalButton_clearSchDownLoadInfo_Click(object sender, EventArgs e)
        {
            // Clearing is refused while a list is downloading, because running downloads keep
            // updating these rows and labels.
            if (_bDownLoading)
            {
                CustomMessageBox.ShowCustomMessageBox(
                    this.ParentForm,
                    GetLangInfoText("CannotClear", "排期文件尚未下载完成，无法清空!"),
                    GetLangInfoText("notice", "提示"),
                    MessageBoxButtons.OK);
                return;
            }
            _downLoadDataGridViewDataTable.Clear();
            label_schDownLoadEndTime.Text = "";
            label_schDownLoadStartTime.Text = "";
            // An empty status label also stops DisplayDownLoadRes from writing a later result,
            // except for wrong credentials.
            label_downloadSchStatus.Text = "";
        }

        //  enable control
        private delegate void EnableControlDelegate(System.Windows.Forms.Control enableControl, bool bEnable);
        private void EnableControl(System.Windows.Forms.Control enableControl, bool bEnable)
        {
            if (this.InvokeRequired)
            {
                EnableControlDelegate d = EnableControl;
                this.Invoke(d, enableControl, bEnable);
            }
            else
            {
                enableControl.Enabled = bEnable;
            }
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout with three tabs: download status, offline programs (panel1 hosts the
        /// import control) and play info. The status tab's table has a 40-pixel time row, a filling
        /// grid row and a 57-pixel status-and-clear-button row. The grid does not let users add
        /// rows, so rows come only from the bound DataTable.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl_listDownLoad = new System.Windows.Forms.TabControl();
            this.tabPage_onlineSchDownLoad = new System.Windows.Forms.TabPage();
            this.doubleBufferTableLayoutPanel1 = new Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel();
            this.doublebufferDataGridView_schDownLoad = new Nova.Control.DoubleBufferControl.DoublebufferDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewProgressBarColumn1 = new Nova.Control.DataGridViewProgressBarColumn();
            this.doubleBufferPanel1 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.label_schDownLoadEndTime = new System.Windows.Forms.Label();
            this.label_schDownLoadEndTimeText = new System.Windows.Forms.Label();
            this.doubleBufferPanel3 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.label_schDownLoadStartTime = new System.Windows.Forms.Label();
            this.label_schDownLoadStartTimeText = new System.Windows.Forms.Label();
            this.doubleBufferPanel4 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.label_downloadSchStatus = new System.Windows.Forms.Label();
            this.crystalButton_clearSchDownLoadInfo = new Nova.Control.CrystalButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabPage_PlayProgramInfo = new System.Windows.Forms.TabPage();
            this.uC_OneScreenSchedualPlayInfo1 = new Nova.Studio.UI.UC_OneScreenSchedualPlayInfo();
            this.Column_progress = new Nova.Control.DataGridViewProgressBarColumn();
            this.Column_fileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_filePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_retryTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_listName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_fileStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl_listDownLoad.SuspendLayout();
            this.tabPage_onlineSchDownLoad.SuspendLayout();
            this.doubleBufferTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_schDownLoad)).BeginInit();
            this.doubleBufferPanel1.SuspendLayout();
            this.doubleBufferPanel3.SuspendLayout();
            this.doubleBufferPanel4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage_PlayProgramInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl_listDownLoad
            // 
            this.tabControl_listDownLoad.Controls.Add(this.tabPage_onlineSchDownLoad);
            this.tabControl_listDownLoad.Controls.Add(this.tabPage3);
            this.tabControl_listDownLoad.Controls.Add(this.tabPage_PlayProgramInfo);
            this.tabControl_listDownLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_listDownLoad.Location = new System.Drawing.Point(0, 0);
            this.tabControl_listDownLoad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControl_listDownLoad.Name = "tabControl_listDownLoad";
            this.tabControl_listDownLoad.SelectedIndex = 0;
            this.tabControl_listDownLoad.Size = new System.Drawing.Size(570, 480);
            this.tabControl_listDownLoad.TabIndex = 125;
            // 
            // tabPage_onlineSchDownLoad
            // 
            this.tabPage_onlineSchDownLoad.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.tabPage_onlineSchDownLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabPage_onlineSchDownLoad.Controls.Add(this.doubleBufferTableLayoutPanel1);
            this.tabPage_onlineSchDownLoad.Location = new System.Drawing.Point(4, 22);
            this.tabPage_onlineSchDownLoad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage_onlineSchDownLoad.Name = "tabPage_onlineSchDownLoad";
            this.tabPage_onlineSchDownLoad.Size = new System.Drawing.Size(562, 454);
            this.tabPage_onlineSchDownLoad.TabIndex = 2;
            this.tabPage_onlineSchDownLoad.Text = "在线排期下载状态";
            this.tabPage_onlineSchDownLoad.UseVisualStyleBackColor = true;
            // 
            // doubleBufferTableLayoutPanel1
            // 
            this.doubleBufferTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferTableLayoutPanel1.Controls.Add(this.doublebufferDataGridView_schDownLoad, 0, 1);
            this.doubleBufferTableLayoutPanel1.Controls.Add(this.doubleBufferPanel1, 1, 0);
            this.doubleBufferTableLayoutPanel1.Controls.Add(this.doubleBufferPanel3, 0, 0);
            this.doubleBufferTableLayoutPanel1.Controls.Add(this.doubleBufferPanel4, 0, 2);
            this.doubleBufferTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferTableLayoutPanel1.Name = "doubleBufferTableLayoutPanel1";
            this.doubleBufferTableLayoutPanel1.RowCount = 3;
            this.doubleBufferTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.doubleBufferTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.doubleBufferTableLayoutPanel1.Size = new System.Drawing.Size(562, 454);
            this.doubleBufferTableLayoutPanel1.TabIndex = 3;
            // 
            // doublebufferDataGridView_schDownLoad
            // 
            this.doublebufferDataGridView_schDownLoad.AllowUserToAddRows = false;
            this.doublebufferDataGridView_schDownLoad.AllowUserToResizeRows = false;
            this.doublebufferDataGridView_schDownLoad.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.doublebufferDataGridView_schDownLoad.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.doublebufferDataGridView_schDownLoad.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewProgressBarColumn1});
            this.doubleBufferTableLayoutPanel1.SetColumnSpan(this.doublebufferDataGridView_schDownLoad, 2);
            this.doublebufferDataGridView_schDownLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doublebufferDataGridView_schDownLoad.Location = new System.Drawing.Point(3, 42);
            this.doublebufferDataGridView_schDownLoad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferDataGridView_schDownLoad.Name = "doublebufferDataGridView_schDownLoad";
            this.doublebufferDataGridView_schDownLoad.RowHeadersVisible = false;
            this.doublebufferDataGridView_schDownLoad.RowTemplate.Height = 23;
            this.doublebufferDataGridView_schDownLoad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.doublebufferDataGridView_schDownLoad.Size = new System.Drawing.Size(556, 353);
            this.doublebufferDataGridView_schDownLoad.TabIndex = 120;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "RemoteFileName";
            this.dataGridViewTextBoxColumn1.FillWeight = 65F;
            this.dataGridViewTextBoxColumn1.HeaderText = "文件名";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ListName";
            this.dataGridViewTextBoxColumn2.FillWeight = 65F;
            this.dataGridViewTextBoxColumn2.HeaderText = "列表名";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "FileStatus";
            this.dataGridViewTextBoxColumn3.FillWeight = 65F;
            this.dataGridViewTextBoxColumn3.HeaderText = "文件状态";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ReTryTime";
            this.dataGridViewTextBoxColumn4.FillWeight = 65F;
            this.dataGridViewTextBoxColumn4.HeaderText = "重试次数";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewProgressBarColumn1
            // 
            this.dataGridViewProgressBarColumn1.DataPropertyName = "TransmitePercentage";
            this.dataGridViewProgressBarColumn1.HeaderText = "下载进度";
            this.dataGridViewProgressBarColumn1.Maximum = 100;
            this.dataGridViewProgressBarColumn1.Mimimum = 0;
            this.dataGridViewProgressBarColumn1.Name = "dataGridViewProgressBarColumn1";
            this.dataGridViewProgressBarColumn1.ReadOnly = true;
            this.dataGridViewProgressBarColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // doubleBufferPanel1
            // 
            this.doubleBufferPanel1.Controls.Add(this.label_schDownLoadEndTime);
            this.doubleBufferPanel1.Controls.Add(this.label_schDownLoadEndTimeText);
            this.doubleBufferPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel1.Location = new System.Drawing.Point(284, 2);
            this.doubleBufferPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new System.Drawing.Size(275, 36);
            this.doubleBufferPanel1.TabIndex = 121;
            // 
            // label_schDownLoadEndTime
            // 
            this.label_schDownLoadEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_schDownLoadEndTime.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadEndTime.Location = new System.Drawing.Point(103, 4);
            this.label_schDownLoadEndTime.Name = "label_schDownLoadEndTime";
            this.label_schDownLoadEndTime.Size = new System.Drawing.Size(169, 31);
            this.label_schDownLoadEndTime.TabIndex = 125;
            // 
            // label_schDownLoadEndTimeText
            // 
            this.label_schDownLoadEndTimeText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_schDownLoadEndTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadEndTimeText.Location = new System.Drawing.Point(4, 4);
            this.label_schDownLoadEndTimeText.Name = "label_schDownLoadEndTimeText";
            this.label_schDownLoadEndTimeText.Size = new System.Drawing.Size(93, 31);
            this.label_schDownLoadEndTimeText.TabIndex = 124;
            this.label_schDownLoadEndTimeText.Text = "完成下载时间：";
            // 
            // doubleBufferPanel3
            // 
            this.doubleBufferPanel3.Controls.Add(this.label_schDownLoadStartTime);
            this.doubleBufferPanel3.Controls.Add(this.label_schDownLoadStartTimeText);
            this.doubleBufferPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel3.Location = new System.Drawing.Point(3, 2);
            this.doubleBufferPanel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel3.Name = "doubleBufferPanel3";
            this.doubleBufferPanel3.Size = new System.Drawing.Size(275, 36);
            this.doubleBufferPanel3.TabIndex = 0;
            // 
            // label_schDownLoadStartTime
            // 
            this.label_schDownLoadStartTime.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadStartTime.Location = new System.Drawing.Point(106, 4);
            this.label_schDownLoadStartTime.Name = "label_schDownLoadStartTime";
            this.label_schDownLoadStartTime.Size = new System.Drawing.Size(166, 31);
            this.label_schDownLoadStartTime.TabIndex = 123;
            // 
            // label_schDownLoadStartTimeText
            // 
            this.label_schDownLoadStartTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadStartTimeText.Location = new System.Drawing.Point(-1, 4);
            this.label_schDownLoadStartTimeText.Name = "label_schDownLoadStartTimeText";
            this.label_schDownLoadStartTimeText.Size = new System.Drawing.Size(101, 31);
            this.label_schDownLoadStartTimeText.TabIndex = 122;
            this.label_schDownLoadStartTimeText.Text = "开始下载时间：";
            // 
            // doubleBufferPanel4
            // 
            this.doubleBufferTableLayoutPanel1.SetColumnSpan(this.doubleBufferPanel4, 2);
            this.doubleBufferPanel4.Controls.Add(this.label_downloadSchStatus);
            this.doubleBufferPanel4.Controls.Add(this.crystalButton_clearSchDownLoadInfo);
            this.doubleBufferPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel4.Location = new System.Drawing.Point(3, 399);
            this.doubleBufferPanel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel4.Name = "doubleBufferPanel4";
            this.doubleBufferPanel4.Size = new System.Drawing.Size(556, 53);
            this.doubleBufferPanel4.TabIndex = 123;
            // 
            // label_downloadSchStatus
            // 
            this.label_downloadSchStatus.Location = new System.Drawing.Point(3, 6);
            this.label_downloadSchStatus.Name = "label_downloadSchStatus";
            this.label_downloadSchStatus.Size = new System.Drawing.Size(478, 38);
            this.label_downloadSchStatus.TabIndex = 20;
            this.label_downloadSchStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // crystalButton_clearSchDownLoadInfo
            // 
            this.crystalButton_clearSchDownLoadInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_clearSchDownLoadInfo.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_clearSchDownLoadInfo.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_clearSchDownLoadInfo.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_clearSchDownLoadInfo.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.crystalButton_clearSchDownLoadInfo.ButtonCornorRadius = 3;
            this.crystalButton_clearSchDownLoadInfo.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_clearSchDownLoadInfo.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.crystalButton_clearSchDownLoadInfo.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_clearSchDownLoadInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_clearSchDownLoadInfo.IsButtonFoucs = false;
            this.crystalButton_clearSchDownLoadInfo.Location = new System.Drawing.Point(498, 17);
            this.crystalButton_clearSchDownLoadInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_clearSchDownLoadInfo.Name = "crystalButton_clearSchDownLoadInfo";
            this.crystalButton_clearSchDownLoadInfo.Size = new System.Drawing.Size(57, 30);
            this.crystalButton_clearSchDownLoadInfo.TabIndex = 18;
            this.crystalButton_clearSchDownLoadInfo.Text = "清空";
            this.crystalButton_clearSchDownLoadInfo.Transparency = 50;
            this.crystalButton_clearSchDownLoadInfo.UseVisualStyleBackColor = false;
            this.crystalButton_clearSchDownLoadInfo.Click += new System.EventHandler(this.crystalButton_clearSchDownLoadInfo_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage3.Size = new System.Drawing.Size(562, 454);
            this.tabPage3.TabIndex = 5;
            this.tabPage3.Text = "离线节目";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(556, 450);
            this.panel1.TabIndex = 0;
            // 
            // tabPage_PlayProgramInfo
            // 
            this.tabPage_PlayProgramInfo.Controls.Add(this.uC_OneScreenSchedualPlayInfo1);
            this.tabPage_PlayProgramInfo.Location = new System.Drawing.Point(4, 22);
            this.tabPage_PlayProgramInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage_PlayProgramInfo.Name = "tabPage_PlayProgramInfo";
            this.tabPage_PlayProgramInfo.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabPage_PlayProgramInfo.Size = new System.Drawing.Size(562, 454);
            this.tabPage_PlayProgramInfo.TabIndex = 6;
            this.tabPage_PlayProgramInfo.Text = "播放信息";
            this.tabPage_PlayProgramInfo.UseVisualStyleBackColor = true;
            // 
            // uC_OneScreenSchedualPlayInfo1
            // 
            this.uC_OneScreenSchedualPlayInfo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uC_OneScreenSchedualPlayInfo1.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.uC_OneScreenSchedualPlayInfo1.Location = new System.Drawing.Point(3, 2);
            this.uC_OneScreenSchedualPlayInfo1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.uC_OneScreenSchedualPlayInfo1.Name = "uC_OneScreenSchedualPlayInfo1";
            this.uC_OneScreenSchedualPlayInfo1.Size = new System.Drawing.Size(556, 450);
            this.uC_OneScreenSchedualPlayInfo1.TabIndex = 0;
            // 
            // Column_progress
            // 
            this.Column_progress.DataPropertyName = "TransmitePercentage";
            this.Column_progress.HeaderText = "下载进度";
            this.Column_progress.Maximum = 100;
            this.Column_progress.Mimimum = 0;
            this.Column_progress.Name = "Column_progress";
            this.Column_progress.ReadOnly = true;
            this.Column_progress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_fileName
            // 
            this.Column_fileName.DataPropertyName = "RemoteFileName";
            this.Column_fileName.FillWeight = 65F;
            this.Column_fileName.HeaderText = "文件名";
            this.Column_fileName.Name = "Column_fileName";
            this.Column_fileName.ReadOnly = true;
            this.Column_fileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_filePath
            // 
            this.Column_filePath.DataPropertyName = "FileFullPath";
            this.Column_filePath.HeaderText = "文件路径";
            this.Column_filePath.Name = "Column_filePath";
            this.Column_filePath.ReadOnly = true;
            this.Column_filePath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_retryTime
            // 
            this.Column_retryTime.DataPropertyName = "ReTryTime";
            this.Column_retryTime.FillWeight = 65F;
            this.Column_retryTime.HeaderText = "重试次数";
            this.Column_retryTime.Name = "Column_retryTime";
            this.Column_retryTime.ReadOnly = true;
            this.Column_retryTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_listName
            // 
            this.Column_listName.DataPropertyName = "ListName";
            this.Column_listName.FillWeight = 65F;
            this.Column_listName.HeaderText = "列表名";
            this.Column_listName.Name = "Column_listName";
            this.Column_listName.ReadOnly = true;
            this.Column_listName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_fileStatus
            // 
            this.Column_fileStatus.DataPropertyName = "FileStatus";
            this.Column_fileStatus.FillWeight = 65F;
            this.Column_fileStatus.HeaderText = "文件状态";
            this.Column_fileStatus.Name = "Column_fileStatus";
            this.Column_fileStatus.ReadOnly = true;
            this.Column_fileStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // UC_DownLoadPlayProgram
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.tabControl_listDownLoad);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_DownLoadPlayProgram";
            this.Size = new System.Drawing.Size(570, 480);
            this.tabControl_listDownLoad.ResumeLayout(false);
            this.tabPage_onlineSchDownLoad.ResumeLayout(false);
            this.doubleBufferTableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_schDownLoad)).EndInit();
            this.doubleBufferPanel1.ResumeLayout(false);
            this.doubleBufferPanel3.ResumeLayout(false);
            this.doubleBufferPanel4.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage_PlayProgramInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private DoubleBufferTableLayoutPanel doubleBufferTableLayoutPanel1;
        private DoubleBufferPanel doubleBufferPanel1;
        private TabControl tabControl_listDownLoad;
        private DoubleBufferPanel doubleBufferPanel3;
        private DoubleBufferPanel doubleBufferPanel4;
        /// <summary>
        /// Written both through SetControlText from workers and directly on the UI thread; its
        /// emptiness decides whether DisplayDownLoadRes shows a result.
        /// </summary>
        private Label label_downloadSchStatus;
        private TabPage tabPage3;
        private Panel panel1;
        private TabPage tabPage_onlineSchDownLoad;
        /// <summary>
        /// Bound to _downLoadDataGridViewDataTable; the event handlers index its cells by position
        /// 0 to 4, so the designer column order must stay the same.
        /// </summary>
        private Nova.Control.DoubleBufferControl.DoublebufferDataGridView doublebufferDataGridView_schDownLoad;
        private Nova.Control.DataGridViewProgressBarColumn Column_progress;
        private DataGridViewTextBoxColumn Column_fileName;
        private DataGridViewTextBoxColumn Column_filePath;
        private DataGridViewTextBoxColumn Column_retryTime;
        private DataGridViewTextBoxColumn Column_listName;
        private DataGridViewTextBoxColumn Column_fileStatus;
        private Nova.Control.CrystalButton crystalButton_clearSchDownLoadInfo;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private Nova.Control.DataGridViewProgressBarColumn dataGridViewProgressBarColumn1;
        private TabPage tabPage_PlayProgramInfo;
        private Label label_schDownLoadStartTimeText;
        private Label label_schDownLoadEndTime;
        private Label label_schDownLoadEndTimeText;
        private Label label_schDownLoadStartTime;
        private Nova.Studio.UI.UC_OneScreenSchedualPlayInfo uC_OneScreenSchedualPlayInfo1;
    }
}
