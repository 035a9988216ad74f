/*
 * Runs playlist downloads one at a time and shows their progress, start and finish times and final
 * result text inside a tabbed grid control. DownLoadPlaylist first asks wininet whether any
 * connection exists. If offline, it reports a failure at once. If idle, it builds a
 * PlaylistDownloader2013 and starts BeginDownLoad on a thread-pool thread. If busy, it parks the
 * request in a single waiting slot. The downloader's completion event is moved onto the UI thread,
 * where the result is mapped, the owner is notified through DownLoadCompleteEvent, the localized
 * result text is shown, and the waiting request is promoted. ModifyPlaylistMediaPath separately
 * rewrites a saved playlist's media paths to point at local copies named with their MD5 codes.
 */
using System;
using System.Collections;
using Nova.Resource.Language;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Nova.Control.DoubleBufferControl;
using Nova.MediaItem;
using Nova.DrataVik.MarsSite;
using Nova.Studio.Codec;
using Nova.Xml;
using Nova.Xml.Files;

namespace Nova.DrataVik.TC
{
    public partial class UC_DownLoadPlaylist :DoubleBufferUserControl
    {
        #region DataGridViewColumnIndex enum
        /// <summary>
        /// UC_DownLoadPlaylist控件中DatagridView包含的列的索引
        /// </summary>
        enum DataGridViewColumnIndex
        {
            /// <summary>
            /// These indices must follow the order of the grid's Columns.AddRange list (file name,
            /// list name, status, retries, progress, path), because UpdateDataGridViewLanguage
            /// finds columns by these numbers rather than by name.
            /// </summary>
            FileName = 0,               //文件名
            ListName = 1,               //列表名
            FileStatus = 2,             //文件状态
            RetryTime = 3,              //重试次数
            DownLoadProgress=4,         //下载进度
            FileFullPath=5,             //下载的目的路径
        };
        #endregion
        /// <summary>
        /// Arguments for the one queued request, paired with _waitingDownLoader. A second request
        /// arriving while busy overwrites both, so only the most recent queued request ever runs.
        /// </summary>
        private DownLoadInfo _waitingDownLoadInfo;
        /// <summary>
        /// Language strings keyed by lowercase names. While this is null, every lookup falls back
        /// to the built-in Chinese text.
        /// </summary>
        private Hashtable _infoTable = null;
        /// <summary>
        /// Set by the list-info event to whether the downloader reported a non-empty file list. It
        /// is reset to false when a request arrives and again when a download completes.
        /// </summary>
        private bool _bDownloadedList = false;

        /// <summary>
        /// A default DateTime here means no download has been recorded yet; SetRecordTime relies on
        /// this to leave the labels blank.
        /// </summary>
        private DateTime _lastDownLoadStartTime;
        private DateTime _lastDownLoadEndTime;

        private DownloadServerType _downloadServerType = DownloadServerType.HomeServer;

        /// <summary>
        /// Prefix for Debug output that includes the application domain name, so messages from this
        /// control can be picked out.
        /// </summary>
        private readonly string DebugInfoHead = AppDomain.CurrentDomain.FriendlyName + "--UC_DownLoadPlaylist.cs:>>>>";
        /// <summary>
        /// Bit values matching the connection-type flags wininet writes to the lpdwFlags argument
        /// of InternetGetConnectedState.
        /// </summary>
        private const int MODEM = 1;
        private const int LAN = 2;
        private const int PROXY = 4;

        #region 属性
        /// <summary>
        /// 播放列表下载的服务器类型
        /// </summary>
        public DownloadServerType DownloadServerType
        {
            get
            {
                return this._downloadServerType;
            }
            set
            {
                this._downloadServerType = value;
            }
        }
        /// <summary>
        /// 最后一次下载的起始时间
        /// </summary>
        public DateTime LastDownLoadStartTime
        {
            get
            {
                return _lastDownLoadStartTime;
            }
        }
        /// <summary>
        /// 最后一次下载的终止时间
        /// </summary>
        public DateTime LastDownLoadEndTime
        {
            get
            {
                return _lastDownLoadEndTime;
            }
        }
        /// <summary>
        /// True from the moment a request is accepted until OnDownLoadComplete runs. This includes
        /// the short gap before the background start actually calls the downloader.
        /// </summary>
        public bool IsDownLoading
        {
            get
            {
                return _bDownLoading;
            }
        }
        /// <summary>
        /// Token of the active request. DownLoadPlaylist compares its CommandId to drop a repeat of
        /// the request already running.
        /// </summary>
        public RequestCommand CurrentDownLoadingCommand
        {
            get
            {
                return _currentCommand;
            }
        }
        /// <summary>
        /// Assigned in BeginDownLoad after DownLoadList returns and never cleared on completion, so
        /// after a download ends it still names the last list started.
        /// </summary>
        public string CurrentDownLoadingListName
        {
            get
            {
                return _currentDownLoadingListName;
            }
        }
        #endregion
        #region 数据类型
        /// <summary>
        /// A value type, so a default instance has every field null. CheckIfDownLoadAgain resets
        /// the waiting slot to such an instance, and a null Token then yields a null
        /// _currentCommand.
        /// </summary>
        private struct DownLoadInfo
        {

            public string ListName;
            public string ListDestDir;
            public string MediaDestDir;
            public object Token;
            public DownLoadInfo(string listName, string listDir, string mediaDir, object token)
            {
                ListDestDir = listDir;
                MediaDestDir = mediaDir;
                Token = token;
                ListName = listName;
            }
        };
        #endregion
        /// <summary>
        /// Downloader for the active transfer, which CancelCurrentDownLoad acts on. On completion
        /// it is replaced by the waiting downloader, which may be null.
        /// </summary>
        private PlaylistDownloader2013 _currentDownLoader = null;
        private PlaylistDownloader2013 _waitingDownLoader = null;

        /// <summary>
        /// Cleared each time a new download is about to start, so the grid data belongs to one
        /// download at a time.
        /// </summary>
        private DataTable _downLoadDataGridViewDataTable = new DataTable();
        private RequestCommand _currentCommand;

        private int _mediaDownloadNum = 0;


        /// <summary>
        /// Result of the last finished download. GetDownLoadRes writes it, then OnDownLoadComplete
        /// and DisplayListDownLoadRes read it in that order.
        /// </summary>
        private DownLoadPlayListResInfo _listRes = DownLoadPlayListResInfo.Undefine;

        private bool _bDownLoading = false;

        private string _currentDownLoadingListName = "";
        #region 自定义事件处理
        private DownLoadCompleteEventHandler downLoadCompleteEvent;
        /// <summary>
        /// Subscription changes lock the control instance, so handlers added or removed from
        /// different threads are not lost. The raise in OnDownLoadComplete reads the field without
        /// this lock.
        /// </summary>
        public event DownLoadCompleteEventHandler DownLoadCompleteEvent
        {
            add
            {
                lock (this)
                {
                    downLoadCompleteEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    downLoadCompleteEvent -= value;
                }
            }
        }

        #endregion
        /// <summary>
        /// Builds the designer controls, then shows the previous download's start and end times
        /// handed in by the owner.
        /// </summary>
        public UC_DownLoadPlaylist(DateTime lastDownLoadStartTime, DateTime lastDownLoadEndTime,bool bOverWrite,string listDir,string mediaDir)
        {
            this.InitializeComponent();
            
            SetRecordTime(lastDownLoadStartTime, lastDownLoadEndTime);
        }
        #region 修改界面控件及文字显示
        /// <summary>
        /// DateTime's default value (zero ticks) stands for "not recorded". For example, passing
        /// new DateTime() as the end time leaves the finish label empty while the start label is
        /// filled.
        /// </summary>
        private void SetRecordTime(DateTime lastDownLoadStartTime,DateTime lastDownLoadEndTime)
        {
            DateTime nullTime = new DateTime();
            if (lastDownLoadStartTime != nullTime)
            {
                this.label_startDownLoadTime.Text = lastDownLoadStartTime.ToString();
            }
            if (lastDownLoadEndTime != nullTime)
            {
                this.label_finishDownLoadTime.Text = lastDownLoadEndTime.ToString();
            }
        }
        #endregion
        private void UC_DownLoadPlaylist_Load(object sender, EventArgs e)
        {
        }
   
        /// <summary>
        /// 用语言包(.resources)更新运行时文字和表头；语言包不存在(内置中文)时用内置中文
        /// </summary>
        public void ReLoadLanguage(string langPath)
        {
            // The new table affects later result messages as well. Column headers are refreshed
            // right away because they are set only here.
            _infoTable = MultiLanguageUtils.GetLanguageTable(langPath);
            UpdateDataGridViewLanguage();
        }

        /// <summary>
        /// Each header is found by its enum index. A key missing from the language table keeps the
        /// built-in Chinese header.
        /// </summary>
        private void UpdateDataGridViewLanguage()
        {
            this.doublebufferDataGridView_downLoad.Columns[(int)DataGridViewColumnIndex.FileName].HeaderText = GetLangInfoText("fileName", "文件名");
            this.doublebufferDataGridView_downLoad.Columns[(int)DataGridViewColumnIndex.ListName].HeaderText = GetLangInfoText("listName", "列表名");
            this.doublebufferDataGridView_downLoad.Columns[(int)DataGridViewColumnIndex.FileStatus].HeaderText = GetLangInfoText("fileStatus", "文件状态");
            this.doublebufferDataGridView_downLoad.Columns[(int)DataGridViewColumnIndex.RetryTime].HeaderText = GetLangInfoText("retryCount", "重试次数");
            this.doublebufferDataGridView_downLoad.Columns[(int)DataGridViewColumnIndex.DownLoadProgress].HeaderText = GetLangInfoText("downLoadProgress", "下载进度");
            this.doublebufferDataGridView_downLoad.Columns[(int)DataGridViewColumnIndex.FileFullPath].HeaderText = GetLangInfoText("filePath", "文件路径");
        }
        private delegate void BeginDownLoadDelegate(string listName, string listSaveDir, string mediaSaveDir, object token);
        #region 列表下载执行
        /// <summary>
        /// Reached through delegate BeginInvoke, so this runs on a thread-pool thread. Every label
        /// change therefore goes through SetControlText, which posts it to the UI thread.
        /// </summary>
        private void BeginDownLoad(string listName,string listSaveDir,string mediaSaveDir,object token)
        {
            if (_currentDownLoader == null) return;
            this._bDownLoading = true;
            this._lastDownLoadStartTime = DateTime.Now;//记录下载列表时间
            // Handlers are attached before DownLoadList is called, so an event raised during that
            // call still reaches this control. A fresh downloader instance is used per request, so
            // handlers do not pile up on one object.
            this._currentDownLoader.ListDownloadCompleteEvent +=
                new ListTransmiteCompleteEventHnadler(DownLoader_ListDownLoadCompleteEvent);
            this._currentDownLoader.ListDownloadInfoEvent += new TransmitFileListEventHandler(CurrentDownLoader_ListDownloadInfoEvent);
            // The token passes through the downloader unchanged and comes back as e.Token in the
            // completion event, which forwards it to the owner.
            _currentDownLoader.DownLoadList(listName, new List<string>(), listSaveDir, mediaSaveDir, token);
            this._currentDownLoadingListName = listName;
             
            SetControlText(label_startDownLoadTime, _lastDownLoadStartTime.ToString());
            // The finish label is blanked so the display does not pair the new start time with the
            // previous download's end time.
            SetControlText(label_finishDownLoadTime, "");
            SetControlText(label_listName, listName);
        }
        #endregion
        #region Events
        /// <summary>
        /// Sets the flag true only when the reported list exists and has at least one entry. A null
        /// or empty list sets it false.
        /// </summary>
        private void CurrentDownLoader_ListDownloadInfoEvent(object sender, TransmitFileListArgs e)
        {
            if ((e.FileList == null) || (e.FileList.Count == 0))
            {
                _bDownloadedList = false;
            }
            else
                _bDownloadedList = true;
        }
       
        private delegate void DownLoadCompleteDelegate(object sender, ListTransmiteCompleteEventArgs e);
        /// <summary>
        /// The downloader may raise this on its own thread. The handler re-posts itself with
        /// BeginInvoke so that every state change and owner notification happens on the UI thread,
        /// without blocking the downloader.
        /// </summary>
        private void DownLoader_ListDownLoadCompleteEvent(object sender, ListTransmiteCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                DownLoadCompleteDelegate dl = DownLoader_ListDownLoadCompleteEvent;
                this.BeginInvoke(dl, new object[] { sender, e });
            }
            else
            {
                // GetDownLoadRes must run first. OnDownLoadComplete copies _listRes into the event
                // args, and DisplayListDownLoadRes reads it; running them earlier would report the
                // previous download's result. The waiting request starts once the owner has been
                // notified (OnDownLoadComplete clears the busy flag), unless a handler has already
                // started another download.
                GetDownLoadRes(e.TransmiteRes);//获取下载结果
                OnDownLoadComplete(e.ListName, e.Token);
                DisplayListDownLoadRes();//显示下载结果详细信息
                if (!_bDownLoading)
                {
                    CheckIfDownLoadAgain();
                }
            }

        }
        #region 修改列表中xml文件的媒体文件路径
        /// <summary>
        /// 修改播放列表中媒体路径
        /// </summary>
        /// <param name="playlistPath"></param>
        /// <param name="mediaSaveDir"></param>
        /// <returns></returns>
        public bool ModifyPlaylistMediaPath(string playlistPath, string mediaSaveDir)
        {
            // Opens the playlist as a UTF-8 XML file. When the load flag comes back false, the
            // method returns false before touching anything.
            bool bRes = false;
            PagePlaylistFile playlist = new PagePlaylistFile(playlistPath, XmlFile.XmlFileFlag.UTF8, ref bRes);
            IMedia media;
            if (!bRes) return false;
            //修改页播放列表中的媒体路径文件
            for(int i=0;i<playlist.BasicPageCount;i++)
            {
                // Walks every basic page, each window in it, and each media item in that window.
                // Items are read with MediaMd5Code as the custom-object type that ModifyMedia
                // later casts to.
                for(int j=0;j<playlist.BasicPage_GetWindowCount(i);j++)
                {
                    for(int k=0;k<playlist.BasicPage_GetMediaItemCountInWindow(i,j);k++)
                    {
                        // Any read, rewrite or write-back failure returns false at once. Because
                        // SaveXmlFile is never reached in that case, edits made to earlier items
                        // are not written to disk.
                        if(!playlist.BasicPage_GetMediaItemInWindow(i,j,k,typeof(MediaMd5Code),out media))
                        {
                            return false;
                        }
                        FileMedia fileMda=media as FileMedia;
                        StaticFileMedia staticfileMda=media as StaticFileMedia;
                        // Only file media, static file media and URL media carry a path to
                        // relocate. Every other kind is left as it is.
                        if((fileMda==null) 
                            &&(staticfileMda==null)
                            &&(media.Type!=MediaType.Url))
                            continue;
                        // ModifyMedia returns a changed clone through the same variable, and that
                        // clone is what gets written back into the same page, window and item
                        // slot.
                        if(! ModifyMedia(media,mediaSaveDir,out media))
                        {
                            return false;
                        }
                        if(!playlist.BasicPage_ModifyMediaItem(i,j,k,false,media))
                        {
                            return false;
                        }
                    }
                }
            }
            //修改全局页中的媒体路径
            for (int i = 0; i < playlist.GlobalPage_GetWindowCount(); i++)
            {
                // The global page has no page index, so its items are addressed by window and item
                // alone. The same filtering and abort rules apply here.
                for (int j = 0; j < playlist.GlobalPage_GetMediaItemCountInWindow(i); j++)
                {
                    if (!playlist.GlobalPage_GetMediaItemInWindow(i, j, typeof(MediaMd5Code), out media))
                    {
                        return false;
                    }
                    FileMedia fileMda = media as FileMedia;
                    StaticFileMedia staticfileMda=media as StaticFileMedia;
                    if ((fileMda == null)
                        && (staticfileMda == null)
                        && (media.Type != MediaType.Url))
                        continue;
                    if (!ModifyMedia(media, mediaSaveDir, out media))
                    {
                        return false;
                    }
                    if (!playlist.GlobalPage_ModifyMediaItem(i, j, false, media))
                    {
                        return false;
                    }
                }
            }
            // Saving happens only after every item on both the basic and global pages has been
            // handled.
            playlist.SaveXmlFile();
            return true;
        }
        /// <summary>
        /// 将远程播放列表的媒体文件路径修改为本地的媒体文件路径
        /// </summary>
        /// <param name="media"></param>
        /// <param name="mediaSaveDir"></param>
        /// <returns></returns>
        public bool ModifyMedia(IMedia media, string mediaSaveDir, out IMedia outMedia)
        {
            // Works on a deep clone so the caller's item is unchanged. The new path is
            // mediaSaveDir plus the old name without its extension, then "." and the MD5 code,
            // then the old extension. For example, a path of D:\remote\clip.mp4 with code abc and
            // directory C:\media becomes C:\media\clip.abc.mp4.
            outMedia = media.DeepClone();
            FileMedia fileMda=media as FileMedia;
            FileMedia outFileMda=outMedia as FileMedia;
            // For a URL, an empty address or an empty MD5 code returns true with the clone
            // unchanged, so such items are written back as they were.
            if(media.Type==MediaType.Url)
            {
                URLMedia urlMda=media as URLMedia; 
                URLMedia clone=outMedia as URLMedia;
                string urlAddress=urlMda.UrlAddress;
                if((urlAddress==null)
                    ||(urlAddress==""))
                {
                    return true;
                }
                if((((clone.CustomObj) as MediaMd5Code).MediaFileMd5Code==null)
                    ||(((clone.CustomObj) as MediaMd5Code).MediaFileMd5Code==""))
                {
                    return true;
                }
                clone.UrlAddress = Path.Combine(mediaSaveDir, Path.GetFileNameWithoutExtension(clone.UrlAddress) + "." +
                    ((clone.CustomObj) as MediaMd5Code).MediaFileMd5Code
                    + Path.GetExtension(clone.UrlAddress));
                outMedia = clone;
                return true;
            }
            else if(fileMda!=null)
            {
                // The name and code are taken from the source item, but only the clone's Path is
                // assigned.
                outFileMda.Path = Path.Combine(mediaSaveDir, Path.GetFileNameWithoutExtension(fileMda.Path) + "." +
                    ((fileMda.CustomObj) as MediaMd5Code).MediaFileMd5Code
                    + Path.GetExtension(fileMda.Path));
                outMedia = outFileMda;
                return true;
            }
            else
            {
                // Returns false for any kind other than URL, file or static file media.
                // ModifyPlaylistMediaPath filters those kinds out before calling, so they never
                // reach this point from there.
                StaticFileMedia staticFileMda=media as StaticFileMedia;
                StaticFileMedia staticFileMdaOut=outMedia as StaticFileMedia;
                if (staticFileMda != null)
                {
                    staticFileMdaOut.Path = Path.Combine(mediaSaveDir, Path.GetFileNameWithoutExtension(staticFileMda.Path) + "." +
                        ((staticFileMda.CustomObj) as MediaMd5Code).MediaFileMd5Code
                        + Path.GetExtension(staticFileMda.Path));
                    outMedia = staticFileMdaOut;
                    return true;
                }
                else
                    return false;
            }
            
        }
        #endregion
        #endregion

        #region 获取列表下载的结果
        /// <summary>
        /// Translates the downloader's result into the result kind shown to the user and passed to
        /// the owner. Any value not listed maps to UnKnownErr. DisplayListDownLoadRes also handles
        /// ModifyMediaPathErr and PlayListMD5Err, which this mapping never produces.
        /// </summary>
        private void GetDownLoadRes(ListTransmiteRes res)
        {
            switch (res)
            {
                case ListTransmiteRes.Cancelled:
                    _listRes = DownLoadPlayListResInfo.TransmiteBeCancelled;
                    break;
                case ListTransmiteRes.ConnServerErr:
                    _listRes = DownLoadPlayListResInfo.ConnectToServerFailed;
                    break;
                case ListTransmiteRes.CreateListDestDirErr:
                    _listRes = DownLoadPlayListResInfo.CreateListDestDirErr;
                    break;
                case ListTransmiteRes.CreateMediaDestDirErr:
                    _listRes = DownLoadPlayListResInfo.CreateMediaDestDirErr;
                    break;
                case ListTransmiteRes.DeleteLocalListErr:
                    _listRes = DownLoadPlayListResInfo.DeleteLocalListFailed;
                    break;
                case ListTransmiteRes.InsufficientHarddiskSpaceLocal:
                    _listRes = DownLoadPlayListResInfo.InsufficientHarddiskSpaceLocal;
                    break;
                case ListTransmiteRes.InsufficientHarddiskSpaceServer:
                    _listRes = DownLoadPlayListResInfo.InsufficientHarddiskSpaceServer;
                    break;
                case ListTransmiteRes.ListInvalid:
                    _listRes = DownLoadPlayListResInfo.InvalidPlaylist;
                    break;
                case ListTransmiteRes.ListNotExistInServer:
                    _listRes = DownLoadPlayListResInfo.ListNotExistInServer;
                    break;
                case ListTransmiteRes.ListPathNotExistInServer:
                    _listRes = DownLoadPlayListResInfo.ListPathNotExistInServer;
                    break;
                case ListTransmiteRes.MediaMD5Err:
                    _listRes = DownLoadPlayListResInfo.MediaMD5Err;
                    break;
                case ListTransmiteRes.MediaPathNotExistInServer:
                    _listRes = DownLoadPlayListResInfo.MediaPathNotExistInServer;
                    break;
                case ListTransmiteRes.MediaSizeConflict:
                    _listRes = DownLoadPlayListResInfo.MediaSizeConflict;
                    break;
                case ListTransmiteRes.NotAllMediaExistInServer:
                    _listRes = DownLoadPlayListResInfo.NotAllMediaExistInServer;
                    break;
                case ListTransmiteRes.Success:
                    _listRes = DownLoadPlayListResInfo.DownLoadSucceed;
                    break;
                case ListTransmiteRes.UnknownErr:
                    _listRes = DownLoadPlayListResInfo.UnKnownErr;
                    break;
                case ListTransmiteRes.UserNameOrPwdWrong:
                    _listRes = DownLoadPlayListResInfo.WrongUserNameOrPwd;
                    break;
                default:
                    _listRes = DownLoadPlayListResInfo.UnKnownErr;
                    break;
            }
        }
        #endregion
        #region 显示列表下载的结果
        /// <summary>
        /// 显示列表下载结果
        /// </summary>
        private void DisplayListDownLoadRes()
        {
            // Each case starts from built-in Chinese text and swaps in the language entry when the
            // table has its lowercase key. Undefine or any unhandled kind leaves the text null,
            // which clears the status label.
            string displayStr=null;

            switch (_listRes)
            {
                case DownLoadPlayListResInfo.DownLoadSucceed:
                    displayStr = @"下载成功!";
                    if ((_infoTable != null) && (_infoTable.Contains("downloadComplete".ToLower())))
                    {
                        displayStr = (string)_infoTable["downloadComplete".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.ConnectToServerFailed:
                    displayStr = "连接到服务器失败,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("connectServerFailed".ToLower())))
                    {
                        displayStr = (string)_infoTable["connectServerFailed".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.InvalidPlaylist:
                    displayStr = "播放列表格式错误,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("invalidPlaylist".ToLower())))
                    {
                        displayStr = (string)_infoTable["invalidPlaylist".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.MediaSizeConflict:
                    displayStr = "服务器上媒体文件与本地文件大小冲突,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("mediaSizeConflict".ToLower())))
                    {
                        displayStr = (string)_infoTable["mediaSizeConflict".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.NotAllMediaExistInServer:
                    displayStr = "部分媒体文件不存在于服务器,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("notAllMediaExistInServer".ToLower())))
                    {
                        displayStr = (string)_infoTable["notAllMediaExistInServer".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.ListPathNotExistInServer:
                    displayStr = "服务器上不存在指定的播放列表下载路径,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("pathNotExistInServer".ToLower())))
                    {
                        displayStr = (string)_infoTable["pathNotExistInServer".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.MediaPathNotExistInServer:
                    displayStr = "服务器上不存在指定的媒体文件下载路径,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("mediaPathNotExistInServer".ToLower())))
                    {
                        displayStr = (string)_infoTable["mediaPathNotExistInServer".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.TransmiteBeCancelled:
                    displayStr = "下载被取消";
                    if ((_infoTable != null) && (_infoTable.Contains("transmiteBeCancelled".ToLower())))
                    {
                        displayStr = (string)_infoTable["transmiteBeCancelled".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.WrongUserNameOrPwd:
                    displayStr = "用户名或密码错误,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("wrongUserOrPwd".ToLower())))
                    {
                        displayStr = (string)_infoTable["wrongUserOrPwd".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.UnKnownErr:
                    displayStr = "下载过程中出现未知错误,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("unknownErr".ToLower())))
                    {
                        displayStr = (string)_infoTable["unknownErr".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.ListNotExistInServer:
                    displayStr = "指定的播放列表在服务器上不存在,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("listNotExist".ToLower())))
                    {
                        displayStr = (string)_infoTable["listNotExist".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.DeleteLocalListFailed:
                    displayStr = "删除本地同名播放列表失败,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("deleteSameListFailed".ToLower())))
                    {
                        displayStr = (string)_infoTable["deleteSameListFailed".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.CreateListDestDirErr:
                    displayStr = "创建播放列表的目的文件夹失败,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("createListDestDirErr".ToLower())))
                    {
                        displayStr = (string)_infoTable["createListDestDirErr".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.CreateMediaDestDirErr:
                    displayStr = "创建媒体文件的目的文件夹失败,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("createMediaDestDirErr".ToLower())))
                    {
                        displayStr = (string)_infoTable["createMediaDestDirErr".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.ModifyMediaPathErr:
                    displayStr = "修改媒体文件路径失败,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("modifyMediaPathErr".ToLower())))
                    {
                        displayStr = (string)_infoTable["modifyMediaPathErr".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.InsufficientHarddiskSpaceLocal:
                    displayStr = "本地磁盘空间不足,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("insufficientHarddiskSpaceLocal".ToLower())))
                    {
                        displayStr = (string)_infoTable["insufficientHarddiskSpaceLocal".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.InsufficientHarddiskSpaceServer:
                    displayStr = "服务器磁盘空间不足,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("insufficientHarddiskSpaceServer".ToLower())))
                    {
                        displayStr = (string)_infoTable["insufficientHarddiskSpaceServer".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.MediaMD5Err:
                    displayStr = "媒体MD5校验失败,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("mediaMD5Err".ToLower())))
                    {
                        displayStr = (string)_infoTable["mediaMD5Err".ToLower()];
                    }
                    break;
                case DownLoadPlayListResInfo.PlayListMD5Err:
                    displayStr = "清单MD5校验失败,下载失败";
                    if ((_infoTable != null) && (_infoTable.Contains("playListMD5Err".ToLower())))
                    {
                        displayStr = (string)_infoTable["playListMD5Err".ToLower()];
                    }
                    break;
                default:
                    break;
            }
            SetControlText(label_listDownLoadStatus, displayStr);
        }
        #endregion
        #region 列表下载完毕
        /// <summary>
        /// Runs on the UI thread when called from the completion handler. When DownLoadPlaylist
        /// finds no connection, it runs on whatever thread called that method instead.
        /// </summary>
        private void OnDownLoadComplete(string listName,object token)
        {
            _bDownloadedList = false;

            // The busy flag is cleared before the owner is notified. This lets an owner handler
            // start a new download directly instead of having it queued.
            _bDownLoading = false;
            //记录当前下载列表结束时间

            this._lastDownLoadEndTime = DateTime.Now;

            SetControlText(label_finishDownLoadTime, _lastDownLoadEndTime.ToString());

            //调用下载完毕事件处理函数
            if (downLoadCompleteEvent != null)
            {
                System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入下载完毕事件:" + _listRes.ToString());
                DownLoadCompleteEventArgs args = new DownLoadCompleteEventArgs(listName, _listRes, token);
                // Handlers run synchronously with a null sender, so they finish before the result
                // text is displayed and before the waiting request is considered.
                downLoadCompleteEvent(null, args);
            }
            
        }
        /// <summary>
        /// Promotes the waiting request unconditionally. When nothing is waiting, the current
        /// downloader and _currentCommand both become null, so CancelCurrentDownLoad does nothing
        /// and no CommandId is matched as a repeat.
        /// </summary>
        private void CheckIfDownLoadAgain()
        {
            if (_waitingDownLoader != null)
                System.Diagnostics.Debug.WriteLine(DebugInfoHead + "_waitingDownLoader不为空");
            _currentDownLoader = _waitingDownLoader;
            
            _waitingDownLoader = null;
            _currentCommand = _waitingDownLoadInfo.Token as RequestCommand;
            if (_currentDownLoader != null)
            {
                _downLoadDataGridViewDataTable.Clear();
                // The busy flag is set before the background start, just as in DownLoadPlaylist,
                // so a request arriving in between is queued rather than started alongside this
                // one.
                _bDownLoading = true;
                BeginDownLoadDelegate listDownLoader=new BeginDownLoadDelegate(BeginDownLoad);
                // The waiting-slot values are passed as arguments now, so resetting the slot right
                // afterwards does not change what the background call receives.
                listDownLoader.BeginInvoke(_waitingDownLoadInfo.ListName, _waitingDownLoadInfo.ListDestDir, _waitingDownLoadInfo.MediaDestDir, _waitingDownLoadInfo.Token, null, null);
            }
            // The promoted request leaves the slot, so a later finish finds nothing waiting.
            _waitingDownLoadInfo = new DownLoadInfo();
        }
        #endregion
        #region 获取界面信息函数
        /// <summary>
        /// Looks up the lowercase form of the key; for example, "retryCount" is searched as
        /// "retrycount". A missing table or key returns the given default.
        /// </summary>
        private string GetLangInfoText(string infoName,string defaultInfoText)
        {
             if ((_infoTable != null) && (_infoTable.Contains(infoName.ToLower())))
            {
                return (string)_infoTable[infoName.ToLower()];
            }
             return defaultInfoText;
        }
        #endregion
        #region 跨线程调用
        private delegate void EnableControlDelegate(System.Windows.Forms.Control enableControl,bool bEnable);
        /// <summary>
        /// Uses the blocking Invoke, so a worker-thread caller waits until the UI thread has
        /// changed the Enabled state.
        /// </summary>
        private void EnableControl(System.Windows.Forms.Control enableControl,bool bEnable)
        {
            if (this.InvokeRequired)
            {
                EnableControlDelegate ecd = EnableControl;
                this.Invoke(ecd, new object[] { enableControl, bEnable });
            }
            else
            {
                enableControl.Enabled = bEnable;
            }
        }
        private delegate void SetControlTextDelegate(System.Windows.Forms.Control control,string text);
        /// <summary>
        /// From a worker thread the update is queued with BeginInvoke and applied later in call
        /// order. On the UI thread it is applied immediately.
        /// </summary>
        private void SetControlText(System.Windows.Forms.Control control, string text)
        {
            if (this.InvokeRequired)
            {
                SetControlTextDelegate sct = new SetControlTextDelegate(SetControlText);
                this.BeginInvoke(sct, new object[] { control, text });
            }
            else
            {
                control.Text = text;
            }

        }
        #endregion
        #region 下载清单
        /// <summary>
        /// Public entry point with three outcomes: an immediate failure when offline, queuing when
        /// a download is running, or an immediate background start when idle.
        /// </summary>
        public void DownLoadPlaylist(string playlistName, Uri listUri, string listUserName, string listPassword, string listSaveDir, string mediaSaveDir, RequestCommand token, bool bEnableSsl)
        {
            _bDownloadedList = false;
            // Receives wininet's connection-type bits. Only the function's true or false result
            // decides the path taken.
            IntPtr flags = new IntPtr(0);
            // wininet reports no connection, so the download fails at once as ConnServerErr.
            // No downloader is created. The completion event is raised on the caller's thread,
            // before this method returns.
            if (!InternetGetConnectedState(ref flags, 0))
            {
                System.Diagnostics.Debug.WriteLine("###########################DownLoadPlaylist 网络连接异常");
                this.GetDownLoadRes(ListTransmiteRes.ConnServerErr);
                this.OnDownLoadComplete(playlistName, token);
                this.DisplayListDownLoadRes();
            }
            else
            {
                if (_bDownLoading)
                {
                    // A request whose CommandId matches the active one is silently ignored. A
                    // repeat of the waiting request is not checked; it simply replaces the waiting
                    // request.
                    if ((_currentCommand != null) && (_currentCommand.CommandId == token.CommandId))
                        return;
                   
                    System.Diagnostics.Debug.WriteLine(DebugInfoHead + "new  waitingDownLoader");
                    DownLoadInfo info = new DownLoadInfo(playlistName, listSaveDir, mediaSaveDir, token);
                    // The same URI and credentials are passed for both the playlist and media
                    // arguments, with UTF-8 encoding. This downloader is built now but started
                    // only by CheckIfDownLoadAgain.
                    _waitingDownLoader = new PlaylistDownloader2013(listUri,listUserName,listPassword,listUri,listUserName,listPassword, Encoding.UTF8);
                    _waitingDownLoader.IsEnableSsl = bEnableSsl;
                    // Overwrites any request that was already waiting.
                    _waitingDownLoadInfo = info;
                }
                else
                {
                    _downLoadDataGridViewDataTable.Clear();
                    // The flag is set before the background start, so a second request arriving at
                    // once is queued.
                    _bDownLoading = true;
                    _waitingDownLoader = null;
                    _currentCommand = token;
                    // A new downloader is built for every request, which keeps one request's event
                    // subscriptions separate from another's.
                    _currentDownLoader = new PlaylistDownloader2013(listUri, listUserName, listPassword,listUri,listUserName,listPassword, Encoding.UTF8);
                    _currentDownLoader.IsEnableSsl = bEnableSsl;
                    BeginDownLoadDelegate listDownLoader = new BeginDownLoadDelegate(BeginDownLoad);
                    listDownLoader.BeginInvoke(playlistName, listSaveDir, mediaSaveDir, token, null, null);//第一次下载不需要其余参数
                }
            }
        }
        /// <summary>
        /// Acts only on the active downloader; the waiting request is left in place. It starts once
        /// the current download's completion event arrives.
        /// </summary>
        public void CancelCurrentDownLoad()
        {
            if (_currentDownLoader != null)
            {
                _currentDownLoader.CancelTransmite();
            }
        }
        #endregion
        #region DLL连接
        /// <summary>
        /// Asks Windows whether any internet connection is configured. The reserved argument must
        /// be zero.
        /// </summary>
        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(ref IntPtr lpdwFlags, int dwReserved);
        #endregion
    }
}
