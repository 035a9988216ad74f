/*
 * A WinForms user control that uploads play logs over FTP and shows each file's progress in a
 * grid. UpLoadLog checks for a network connection, creates a PlayLogUpLoader, starts the refresh
 * timer and runs the upload on a thread-pool thread. Each timer tick polls the uploader's
 * LogTransmiteList: rows are appended when a new batch appears, then progress, status and retry
 * count are copied into the DataTable bound to the grid. The completion event is marshalled back
 * to the UI thread, maps the result onto UpLoadCompleteEvent and the status label, and clears
 * _currentLogUpLoader, which is what marks the control as idle.
 */
using System;
using Nova.Resource.Language;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Nova.Windows.Forms;
using Nova.Net.Ftp;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace Nova.DrataVik.TC
{
	public class UC_UpLoadLog :  Nova.Control.DoubleBufferControl.DoubleBufferUserControl
	{
		private Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel tableLayoutPanel_main;
		private Nova.Control.DoubleBufferControl.DoubleBufferPanel panel3;
		private System.Windows.Forms.Label label_finishUpLoadTime;
		private System.Windows.Forms.Label label_finishUpLoadTimeText;
		private Nova.Control.DoubleBufferControl.DoublebufferDataGridView doublebufferDataGridView_upLoad;
		private Nova.Control.DoubleBufferControl.DoubleBufferPanel panel1;
		private System.Windows.Forms.Label label_startUpLoadTime;
		private System.Windows.Forms.Label label_startUpLoadTimeText;
		private System.Windows.Forms.Timer timer_updateUpLoad;
		private Nova.Control.DoubleBufferControl.DoubleBufferPanel panel2;
		private System.Windows.Forms.Label label_logUpLoadStatus;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_fileName;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_screen;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_retryTime;
		private Nova.Control.DataGridViewProgressBarColumn Column4;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Language lookup table, null until ReLoadLanguage runs; every lookup checks for null and
		/// a lower-cased key and otherwise keeps the built-in Chinese text.
		/// </summary>
		private System.Collections.Hashtable _infoTable;
		/// <summary>
		/// Holds the uploader's file entries in the same order as the DataTable rows, so entry i
		/// feeds row i in RebingdingUpLoadDataTable; the list and the table are always cleared
		/// together.
		/// </summary>
		private List<TransmiteFileInfo> _logInfoList = new List<TransmiteFileInfo>();
		/// <summary>
		/// Bound as the grid's DataSource in UC_UpLoadLog_Load; cell values are written here rather
		/// than to the grid.
		/// </summary>
		private DataTable _upLoadDataGridViewDataTable = new DataTable();
		private string _playLogTempDir;
		private System.DateTime _lastUpLoadStartTime;
		private System.DateTime _lastUpLoadEndTime;
		/// <summary>
		/// Column names of the DataTable; the designer columns bind to them through
		/// DataPropertyName.
		/// </summary>
		private const string RemoteFileName = "RemoteFileName";
		private const string FileStatus = "FileStatus";
		private const string RetryTime = "RetryTime";
		private const string TransmitePercentage = "TransmitePercentage";
		private const string FileFullPath = "FileFullPath";
		private const string ScreenName = "Screen";
		/// <summary>
		/// Non-null from a successful start in UpLoadLog until OnUpLoadLogCompete finishes;
		/// IsUpLoadingLog and the clear button read it as the busy flag.
		/// </summary>
		private DrataVik.PlayLogUpLoader _currentLogUpLoader = null;
		/// <summary>
		/// Last mapped upload result; DisplayUpLoadRes turns it into status text, and the clear
		/// button resets it to Undefine.
		/// </summary>
		private PlayLogUpLoadResInfo _upLoadRes = PlayLogUpLoadResInfo.Undefine;
		private DownloadServerType _downloadServerType = Nova.DrataVik.TC.DownloadServerType.HomeServer; 
		private Nova.Control.CrystalButton crystalButton_clear;
        private UpLoadLogCompleteEventHandler m_UpLoadCompleteEvent;
		/// <summary>
		/// 当日志完成上传时发生
		/// </summary>
		public event UpLoadLogCompleteEventHandler UpLoadCompleteEvent
		{
			add { m_UpLoadCompleteEvent += value; }
			remove { m_UpLoadCompleteEvent -= value; }
		}
		/// <summary>
		/// True from the start of an upload until its completion has been handled, including the
		/// case where no completion handler is attached.
		/// </summary>
		public bool IsUpLoadingLog
		{
			get
			{
				if (_currentLogUpLoader == null) return false;
				return true;
			}
		}
		/// <summary>
		/// 页面上显示的上一次上传开始时间，如果添加了新上传任务，该值会自动更新为当前时间
		/// </summary>
		public DateTime LastUpLoadStartTime
		{
			get { return _lastUpLoadStartTime; }
		}
		/// <summary>
		/// 页面上显示的上一次上传结束时间，如果添加了新上传任务，该值会自动更新为最后一个文件完成上传的时间
		/// </summary>
		public DateTime LastUpLoadEndTime
		{
			get { return _lastUpLoadEndTime; }
		}
		 /// <summary>
		/// 当前要下载的服务器类型
		/// </summary>
		public DownloadServerType DownloadServerType
		{
			get { return _downloadServerType; }
			set { _downloadServerType = value; }
		}


		/// <summary>
		/// Win32 API that returns false when the machine has no Internet connection; the flags it
		/// writes are not read afterwards.
		/// </summary>
		[DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
		private extern static bool InternetGetConnectedState(ref IntPtr lpdwFlags, int dwReserved);

		private const int MODEM = 0x01;
		private const int LAN = 0x02;
		private const int PROXY = 0x04;
		private readonly string DebugInfoHead = AppDomain.CurrentDomain.FriendlyName + "--UC_UpLoadLog.cs:>>>>";
		/// <summary>
		/// A default DateTime passed for either time means "none", so the matching label stays
		/// blank. These labels use the default DateTime format, while labels written during an
		/// upload use yyyy-MM-dd HH:mm:ss.
		/// </summary>
		public UC_UpLoadLog(DateTime lastUpLoadStartTime, DateTime lastUpLoadEndTime,string logTempDir)
		{
			InitializeComponent();
			_playLogTempDir  = logTempDir;
			if (lastUpLoadStartTime != new DateTime())
			{
				label_startUpLoadTime.Text = lastUpLoadStartTime.ToString();
			}
			if (lastUpLoadEndTime != new DateTime())
			{
				label_finishUpLoadTime.Text = lastUpLoadEndTime.ToString();
			}
		}

		
		/// <summary>
		/// Indexes into the grid's designer columns in the order AddRange adds them;
		/// UpdateDataGridViewLanguage depends on this order matching.
		/// </summary>
		private enum DataGridViewColumnIndex
		{
			FileName = 0,Screen,FileStatus, RetryTime, UploadProgress, FilePath
		}
		/// <summary>
		/// 上传过程中用到的信息
		/// </summary>
		private struct UpLoadInfo
		{
			public DateTime StartTime;
			public DateTime EndTime;
			public string LogSrcDir;
			public Object Token;
			public UpLoadInfo(DateTime startTime, DateTime endTime, string logSrcDir, Object token)
			{
				StartTime = startTime;
				EndTime = endTime;
				LogSrcDir = logSrcDir;
				Token = token;
			}

		}

		/// <summary>
		/// Builds the DataTable schema before anything is bound to the grid; TransmitePercentage is
		/// typed int so the progress-bar column receives numbers between 0 and 100.
		/// </summary>
		private void UC_UpLoadLog_Load(object sender, EventArgs e)
		{			
			//添加列
			_upLoadDataGridViewDataTable.Columns.Add(RemoteFileName);
			_upLoadDataGridViewDataTable.Columns.Add(ScreenName);
			_upLoadDataGridViewDataTable.Columns.Add(FileStatus);
			_upLoadDataGridViewDataTable.Columns.Add(RetryTime);
			_upLoadDataGridViewDataTable.Columns.Add(TransmitePercentage, typeof(int));
			_upLoadDataGridViewDataTable.Columns.Add(FileFullPath);
			doublebufferDataGridView_upLoad.DataSource = _upLoadDataGridViewDataTable;
		}
		/// <summary>
		/// 用语言包(.resources)更新运行时文字和表头；语言包不存在(内置中文)时用内置中文
		/// </summary>
		public void ReLoadLanguage(string langPath)
		{
			// Replaces the lookup table and refreshes the grid headers at once; other texts pick
			// up the new table the next time they are written.
			_infoTable = MultiLanguageUtils.GetLanguageTable(langPath);
			UpdateDataGridViewLanguage();
		}

		private void UpdateDataGridViewLanguage()
		{
			// With no table loaded, the headers set by the designer stay as they are.
			if (_infoTable == null)
				return;
			string fileNameColumnHeaderText = "文件名";
			string screenColumnHeaderText = "屏体";
			string fileStatusColumnHeaderText = "文件状态";
			string retryTimeColumnHeaderText = "重试次数";
			string transmitePercentageColumnHeaderText = "上传进度";
			string filePathColumnHeaderText = "文件路径";
			// Keys are compared lower-cased, so a language table must store "retryCount" as
			// "retrycount".
			if (_infoTable.Contains("fileName".ToLower()))
			{
				fileNameColumnHeaderText = (string)_infoTable["fileName".ToLower()];
			}
			if (_infoTable.Contains("screen".ToLower()))
			{
				screenColumnHeaderText = (string)_infoTable["screen".ToLower()];
			}
			if (_infoTable.Contains("fileStatus".ToLower()))
			{
				fileStatusColumnHeaderText = (string)_infoTable["fileStatus".ToLower()];
			}
			if (_infoTable.Contains("retryCount".ToLower()))
			{
				retryTimeColumnHeaderText = (string)_infoTable["retryCount".ToLower()];
			}
			if (_infoTable.Contains("upLoadProgress".ToLower()))
			{
				transmitePercentageColumnHeaderText = (string)_infoTable["upLoadProgress".ToLower()];
			}
			if (_infoTable.Contains("filePath".ToLower()))
			{
				filePathColumnHeaderText = (string)_infoTable["filePath".ToLower()];
			}
			doublebufferDataGridView_upLoad.Columns[(int)DataGridViewColumnIndex.FileName].HeaderText = fileNameColumnHeaderText;
			doublebufferDataGridView_upLoad.Columns[(int)DataGridViewColumnIndex.Screen].HeaderText = screenColumnHeaderText;
			doublebufferDataGridView_upLoad.Columns[(int)DataGridViewColumnIndex.FileStatus].HeaderText = fileStatusColumnHeaderText;
			doublebufferDataGridView_upLoad.Columns[(int)DataGridViewColumnIndex.RetryTime].HeaderText = retryTimeColumnHeaderText;
			doublebufferDataGridView_upLoad.Columns[(int)DataGridViewColumnIndex.UploadProgress].HeaderText = transmitePercentageColumnHeaderText;
			doublebufferDataGridView_upLoad.Columns[(int)DataGridViewColumnIndex.FilePath].HeaderText = filePathColumnHeaderText;
		}
		/// <summary>
		/// 上传日志
		/// </summary>
		/// <param name="uri"></param>
		/// <param name="ftpUserName"></param>
		/// <param name="ftpPassword"></param>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <param name="logSrcDir"></param>
		/// <param name="token">任务令牌，用于取消上传任务</param>
		public void UpLoadLog(Uri uri,string ftpUserName, string ftpPassword,DateTime startTime,DateTime endTime,string logSrcDir,Object token,bool bEnableSsl)
		{
			// If the connectivity check fails, completion is reported with TransFailedConnectError
			// and no uploader is created, so OnUpLoadLogCompete passes an empty file list.
			IntPtr lpflag = new IntPtr(0);
			if (!UC_UpLoadLog.InternetGetConnectedState(ref lpflag,0))
			{
				Debug.WriteLine("###########################UpLoadLog 网络连接异常");
				OnUpLoadLogCompete(new PlayLogTransmiteCompleteEventArgs(PlayLogTransmiteRes.TransFailedConnectError,"",token));
				return;
			}
			// The uploader is assigned before the timer is enabled, so the first tick already sees
			// it.
			_currentLogUpLoader = new DrataVik.PlayLogUpLoader(uri, ftpUserName, ftpPassword, Encoding.UTF8);
			_currentLogUpLoader.IsEnableSsl = bEnableSsl;
			timer_updateUpLoad.Enabled = true;
			_lastUpLoadStartTime = DateTime.Now;
			label_startUpLoadTime.Text = _lastUpLoadStartTime.ToString("yyyy-MM-dd HH:mm:ss");
			label_finishUpLoadTime.Text = "";
			// Rows and entries are cleared together so row and list indexes stay aligned for the
			// new upload.
			_upLoadDataGridViewDataTable.Clear();
			_logInfoList.Clear();
			BeginUpLoadDelegate beginUpLoad = new BeginUpLoadDelegate(BeginUpLoad);
			// Delegate BeginInvoke runs BeginUpLoad on a thread-pool thread, so a blocking
			// UpLoadPlayLog does not freeze the UI; nothing waits for its result.
			beginUpLoad.BeginInvoke(startTime, endTime, logSrcDir, token, null, null);
		}
		private delegate void BeginUpLoadDelegate(System.DateTime startTime,System.DateTime endTime,
			string logSrcDir,Object token);
		private void BeginUpLoad(System.DateTime startTime, System.DateTime endTime, string logSrcDir,Object token)
		{
			// Removing the handler before adding it keeps exactly one subscription, even if the
			// handler was already attached.
			_currentLogUpLoader.LogUpLoadCompleteEvent -= LogUpLoader_UpLoadLogCompleteEvent;
			_currentLogUpLoader.LogUpLoadCompleteEvent += LogUpLoader_UpLoadLogCompleteEvent;
			_currentLogUpLoader.UpLoadPlayLog(logSrcDir,_playLogTempDir,startTime,endTime,token);
		}
		/// <summary>
		/// Polls on the UI thread while an upload runs; it returns early while the uploader has not
		/// yet filled LogTransmiteList.
		/// </summary>
		private void timer_updateUpLoad_Tick(object sender, EventArgs e)
		{
			if (_currentLogUpLoader == null)
				return;
			//防止开始时，_currentLogUpLoader.TransList还没初始化好
			if (_currentLogUpLoader.LogTransmiteList == null || _currentLogUpLoader.LogTransmiteList.Count == 0) 
				return;
			//_logInfoList.Count == 0，第一次添加需要添加一个日志列表
			//_logInfoList[_logInfoList.Count - 1].Token!=_currentLogUpLoader.LogTransmiteList[0].Token表示之前已经添加了日志列表，但日志列表更新了，需要重新添加新的日志列表
			if (_logInfoList.Count == 0 || _logInfoList[_logInfoList.Count - 1].Token != _currentLogUpLoader.LogTransmiteList[0].Token)
			{
				// New rows are appended, not substituted, so a later batch with a different token
				// appears below the earlier ones. The status label becomes, for example, "正在上传" +
				// token + "的播放日志".
				AddRowsToDataGridView();
				string isUpLoading = "正在上传";
				string playLog = "的播放日志";
				if(_infoTable!=null && _infoTable.Contains("isUpLoading".ToLower()))
				{
					isUpLoading = (string)_infoTable["isUpLoading".ToLower()];
				}
				if(_infoTable!=null && _infoTable.Contains("playLog".ToLower()))
				{
					playLog = (string)_infoTable["playLog".ToLower()];
				}
				label_logUpLoadStatus.Text = isUpLoading + _currentLogUpLoader.LogTransmiteList[0].Token.ToString() + playLog;
			}
			// Runs on every tick, including the tick that appended rows, so new rows get their
			// retry count and translated status straight away.
			RebingdingUpLoadDataTable();
		}
		private void AddRowsToDataGridView()
		{
			if (_currentLogUpLoader == null || _currentLogUpLoader.LogTransmiteList.Count == 0)
				return;
			// Row count before the append. For example, with 3 existing rows and 2 new entries,
			// the current cell moves to row 3, the first new row.
			int rowStartIndex = doublebufferDataGridView_upLoad.Rows.Count;
			for (int i = 0; i < _currentLogUpLoader.LogTransmiteList.Count; i++)
			{
				TransmiteFileInfo logInfo = _currentLogUpLoader.LogTransmiteList[i];
				_logInfoList.Add(logInfo);
				DataRow dr = _upLoadDataGridViewDataTable.NewRow();
				dr[RemoteFileName] = System.IO.Path.GetFileName(logInfo.TransfersInfo.FileNameInfo);
				dr[ScreenName] = logInfo.Token.ToString();
				dr[FileFullPath] = logInfo.TransfersInfo.FullPath;
				dr[FileStatus] = logInfo.FileStatus;
				dr[TransmitePercentage] = logInfo.TransmitePercentage;
				_upLoadDataGridViewDataTable.Rows.Add(dr);
			}
		
			//添加数据源完毕后要刷新DataGridView以让它显示更新
			if (doublebufferDataGridView_upLoad.Rows.Count > 0)
			{
				// Setting CurrentCell also scrolls the grid so the new batch is visible.
				doublebufferDataGridView_upLoad.CurrentCell = doublebufferDataGridView_upLoad.Rows[rowStartIndex].Cells[0];
			}
			doublebufferDataGridView_upLoad.Refresh();
			
		}
		private void RebingdingUpLoadDataTable()
		{
			if (_upLoadDataGridViewDataTable.Rows.Count == 0)
				return;
			// Walks _logInfoList by index and writes into the row with the same index, relying on
			// both having been filled together in AddRowsToDataGridView.
			for (int i = 0; i < _logInfoList.Count; i++)
			{	
				//注意：在直接操作DataRow中的数据时，不会通知到BindingSource进而更新视图，
				//需要下一步手动刷新
				DataRow dr = _upLoadDataGridViewDataTable.Rows[i];
				dr[TransmitePercentage] = _logInfoList[i].TransmitePercentage;
				dr[FileStatus] = _logInfoList[i].FileStatus;
				// The raw enum value is written first and then replaced by translated text when
				// the lower-cased enum name exists as a key.
				if(_infoTable!=null && _infoTable.Contains(_logInfoList[i].FileStatus.ToString().ToLower()))
				{
					dr[FileStatus] = (string)_infoTable[_logInfoList[i].FileStatus.ToString().ToLower()];
				}
				dr[RetryTime] = _logInfoList[i].ReTryTime.ToString();
			}
		}
		private delegate void LogUpLoader_UpLoadLogCompleteEventDelegate(object sender, PlayLogTransmiteCompleteEventArgs e);
		/// <summary>
		/// The uploader raises this event on its own thread; BeginInvoke queues the same method on
		/// the UI thread, where InvokeRequired is false and the else branch runs.
		/// </summary>
		private void LogUpLoader_UpLoadLogCompleteEvent(object sender, PlayLogTransmiteCompleteEventArgs e)
		{
			//这里此对象处于上传的线程中，不允许直接操作界面控件
			if (base.InvokeRequired == true)
			{
				LogUpLoader_UpLoadLogCompleteEventDelegate d = new LogUpLoader_UpLoadLogCompleteEventDelegate(LogUpLoader_UpLoadLogCompleteEvent);
				this.BeginInvoke(d, new object[] { sender, e });
			}
			else
			{
				// A last copy of progress is made before the timer stops, so the final percentages
				// and statuses are shown.
				RebingdingUpLoadDataTable();
				timer_updateUpLoad.Enabled = false;
				_lastUpLoadEndTime = DateTime.Now;
				label_finishUpLoadTime.Text = _lastUpLoadEndTime.ToString("yyyy-MM-dd HH:mm:ss");
				OnUpLoadLogCompete(e);
			}
		}
		
		/// <summary>
		/// Sets the built-in Chinese text for the current result, then overrides it with the
		/// language table's text keyed by the lower-cased enum name. Results not listed in the
		/// switch leave the label unchanged.
		/// </summary>
		private void DisplayUpLoadRes()
		{
			switch (_upLoadRes)
			{
				case PlayLogUpLoadResInfo.Undefine:
					label_logUpLoadStatus.Text = "";
					break;
				case PlayLogUpLoadResInfo.OK:
					label_logUpLoadStatus.Text = "上传成功";
					break;
				case PlayLogUpLoadResInfo.LogPathNotExistInServer:
					label_logUpLoadStatus.Text = "服务器上不存在指定的上传路径，上传失败!";
					break;
				case PlayLogUpLoadResInfo.ConnectToServerFailed:
					label_logUpLoadStatus.Text = "与服务器连接失败，上传失败!";
					break;
				case PlayLogUpLoadResInfo.WrongUserNameOrPwd:
					label_logUpLoadStatus.Text = "用户名或密码错误，上传失败!";
					break;
				case PlayLogUpLoadResInfo.TransmiteBeCancelled:
					label_logUpLoadStatus.Text = "日志上传被取消!";
					break;
				case PlayLogUpLoadResInfo.LogUpLoadUnknownErr:
					label_logUpLoadStatus.Text = "日志上传过程中出现了未知错误，上传失败!";
					break;
				case PlayLogUpLoadResInfo.NoLogInSpecifiedTimeSpan:
					label_logUpLoadStatus.Text = "在指定的时间段内没有日志!";
					break;
				default:
					break;
			}
			if (_infoTable != null && _infoTable.Contains(_upLoadRes.ToString().ToLower()))
			{
				label_logUpLoadStatus.Text = (string)_infoTable[_upLoadRes.ToString().ToLower()];
			}

		}
		/// <summary>
		/// 日志已经上传完毕，触发UpLoadLogCompleteEvent事件
		/// </summary>
		/// <param name="e"></param>
		private void OnUpLoadLogCompete(PlayLogTransmiteCompleteEventArgs e)
		{
			// With no subscriber, the uploader is still released, but _upLoadRes and the status
			// label keep their previous values.
			if (m_UpLoadCompleteEvent == null)
			{
				System.Diagnostics.Debug.WriteLine(DebugInfoHead + "上传完毕事件为空");
				_currentLogUpLoader = null;
				return;
			}
			System.Diagnostics.Debug.WriteLine(DebugInfoHead + "触发上传完毕事件，上传结果：" + e.TransmiteRes.ToString());
			// The default empty list is used when no uploader exists, for example after the
			// offline path in UpLoadLog.
			List<String> logFileList = new List<string>();
			if(_currentLogUpLoader!=null)
			{
				logFileList = _currentLogUpLoader.LogList;
			}
			// Each transfer result is raised to subscribers as a PlayLogUpLoadResInfo and stored
			// for DisplayUpLoadRes; a result not listed here raises no event and leaves _upLoadRes
			// unchanged.
			switch (e.TransmiteRes)
			{
				case PlayLogTransmiteRes.OK:
					m_UpLoadCompleteEvent(null, new UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo.OK,_currentLogUpLoader.LogList,e.Token));
					_upLoadRes = PlayLogUpLoadResInfo.OK;
					break;
				case PlayLogTransmiteRes.TransFailedConnectError:
					m_UpLoadCompleteEvent(null, new UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo.ConnectToServerFailed, logFileList, e.Token));
					_upLoadRes = PlayLogUpLoadResInfo.ConnectToServerFailed;
					break;
				case PlayLogTransmiteRes.TransFailedSourceNotExist:
					m_UpLoadCompleteEvent(null, new UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo.LogPathNotExistInServer, logFileList, e.Token));
					_upLoadRes = PlayLogUpLoadResInfo.LogPathNotExistInServer;
					break;
				case PlayLogTransmiteRes.Canceled:
					m_UpLoadCompleteEvent(null, new UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo.TransmiteBeCancelled,logFileList,e.Token));
					_upLoadRes = PlayLogUpLoadResInfo.TransmiteBeCancelled;
					break;
				case PlayLogTransmiteRes.TransFailedForInvalidAccount:
					m_UpLoadCompleteEvent(null, new UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo.WrongUserNameOrPwd, logFileList, e.Token));
					_upLoadRes = PlayLogUpLoadResInfo.WrongUserNameOrPwd;
					break;
				case PlayLogTransmiteRes.TransFailedForInvalidFile:
					m_UpLoadCompleteEvent(null, new UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo.LogUpLoadUnknownErr, logFileList, e.Token));
					_upLoadRes = PlayLogUpLoadResInfo.LogUpLoadUnknownErr;
					break;
				case PlayLogTransmiteRes.TransFailedSourceIsEmpty:
					m_UpLoadCompleteEvent(null, new UpLoadLogCompleteEventArgs(PlayLogUpLoadResInfo.NoLogInSpecifiedTimeSpan, logFileList, e.Token));
					_upLoadRes = PlayLogUpLoadResInfo.NoLogInSpecifiedTimeSpan;
					break;
			}
			// Runs after the event handlers have returned, so the label shows the result even if a
			// handler changed it.
			DisplayUpLoadRes();
			// Clearing the uploader last makes IsUpLoadingLog false and lets the clear button work
			// again.
			_currentLogUpLoader = null;
		}

		/// <summary>
		/// Clearing is refused while an upload is in progress, because the timer would otherwise
		/// keep writing into rows that no longer exist.
		/// </summary>
		private void crystalButton_clear_Click(object sender, EventArgs e)
		{
			if(_currentLogUpLoader!=null)
			{
				string content = "播放日志尚未上传完成，无法清空!";
				string title = "提示";
				if(_infoTable!=null)
				{
					if(_infoTable.Contains("notice".ToLower()))
					{
						title = (string)_infoTable["notice".ToLower()];
					}
					if(_infoTable.Contains("UpLoadCannotClear".ToLower()))
					{
						content = (string)_infoTable["UpLoadCannotClear".ToLower()];
					}
				}
				CustomMessageBox.ShowCustomMessageBox(base.ParentForm,content,title,MessageBoxButtons.OK);
					
				return;
			}
			_upLoadDataGridViewDataTable.Clear();
			_logInfoList.Clear();
			label_logUpLoadStatus.Text = "";
			label_startUpLoadTime.Text = "";
			label_finishUpLoadTime.Text = "";
			// Resets the stored result so a later DisplayUpLoadRes shows an empty status.
			_upLoadRes = PlayLogUpLoadResInfo.Undefine;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container, which holds the refresh timer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel_main = new Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel();
			this.panel3 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
			this.label_finishUpLoadTime = new System.Windows.Forms.Label();
			this.label_finishUpLoadTimeText = new System.Windows.Forms.Label();
			this.doublebufferDataGridView_upLoad = new Nova.Control.DoubleBufferControl.DoublebufferDataGridView();
			this.Column_fileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_screen = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_retryTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column4 = new Nova.Control.DataGridViewProgressBarColumn();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.panel1 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
			this.label_startUpLoadTime = new System.Windows.Forms.Label();
			this.label_startUpLoadTimeText = new System.Windows.Forms.Label();
			this.panel2 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
			this.crystalButton_clear = new Nova.Control.CrystalButton();
			this.label_logUpLoadStatus = new System.Windows.Forms.Label();
			this.timer_updateUpLoad = new System.Windows.Forms.Timer(this.components);
			this.tableLayoutPanel_main.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_upLoad)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel_main
			// 
			this.tableLayoutPanel_main.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel_main.ColumnCount = 2;
			this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.87719F));
			this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.12281F));
			this.tableLayoutPanel_main.Controls.Add(this.panel3, 1, 0);
			this.tableLayoutPanel_main.Controls.Add(this.doublebufferDataGridView_upLoad, 0, 1);
			this.tableLayoutPanel_main.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel_main.Controls.Add(this.panel2, 0, 2);
			this.tableLayoutPanel_main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel_main.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel_main.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tableLayoutPanel_main.Name = "tableLayoutPanel_main";
			this.tableLayoutPanel_main.RowCount = 3;
			this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel_main.Size = new System.Drawing.Size(570, 480);
			this.tableLayoutPanel_main.TabIndex = 1;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label_finishUpLoadTime);
			this.panel3.Controls.Add(this.label_finishUpLoadTimeText);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(292, 2);
			this.panel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(275, 36);
			this.panel3.TabIndex = 121;
			// 
			// label_finishUpLoadTime
			// 
			this.label_finishUpLoadTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label_finishUpLoadTime.BackColor = System.Drawing.Color.Transparent;
			this.label_finishUpLoadTime.Location = new System.Drawing.Point(119, 4);
			this.label_finishUpLoadTime.Name = "label_finishUpLoadTime";
			this.label_finishUpLoadTime.Size = new System.Drawing.Size(153, 29);
			this.label_finishUpLoadTime.TabIndex = 125;
			// 
			// label_finishUpLoadTimeText
			// 
			this.label_finishUpLoadTimeText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label_finishUpLoadTimeText.BackColor = System.Drawing.Color.Transparent;
			this.label_finishUpLoadTimeText.Location = new System.Drawing.Point(8, 2);
			this.label_finishUpLoadTimeText.Name = "label_finishUpLoadTimeText";
			this.label_finishUpLoadTimeText.Size = new System.Drawing.Size(105, 31);
			this.label_finishUpLoadTimeText.TabIndex = 124;
			this.label_finishUpLoadTimeText.Text = "完成上传时间:";
			// 
			// doublebufferDataGridView_upLoad
			// 
			this.doublebufferDataGridView_upLoad.AllowUserToAddRows = false;
			this.doublebufferDataGridView_upLoad.AllowUserToResizeRows = false;
			this.doublebufferDataGridView_upLoad.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.doublebufferDataGridView_upLoad.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.doublebufferDataGridView_upLoad.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_fileName,
            this.Column_screen,
            this.Column3,
            this.Column_retryTime,
            this.Column4,
            this.Column1});
			this.tableLayoutPanel_main.SetColumnSpan(this.doublebufferDataGridView_upLoad, 2);
			this.doublebufferDataGridView_upLoad.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doublebufferDataGridView_upLoad.Location = new System.Drawing.Point(3, 42);
			this.doublebufferDataGridView_upLoad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.doublebufferDataGridView_upLoad.Name = "doublebufferDataGridView_upLoad";
			this.doublebufferDataGridView_upLoad.RowHeadersVisible = false;
			this.doublebufferDataGridView_upLoad.RowTemplate.Height = 23;
			this.doublebufferDataGridView_upLoad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.doublebufferDataGridView_upLoad.Size = new System.Drawing.Size(564, 376);
			this.doublebufferDataGridView_upLoad.TabIndex = 120;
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
			// Column_screen
			// 
			this.Column_screen.DataPropertyName = "Screen";
			this.Column_screen.FillWeight = 60F;
			this.Column_screen.HeaderText = "屏体";
			this.Column_screen.Name = "Column_screen";
			this.Column_screen.ReadOnly = true;
			// 
			// Column3
			// 
			this.Column3.DataPropertyName = "FileStatus";
			this.Column3.FillWeight = 65F;
			this.Column3.HeaderText = "文件状态";
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
			// Column4
			// 
			this.Column4.DataPropertyName = "TransmitePercentage";
			this.Column4.HeaderText = "上传进度";
			this.Column4.Maximum = 100;
			this.Column4.Mimimum = 0;
			this.Column4.Name = "Column4";
			this.Column4.ReadOnly = true;
			this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column1.DataPropertyName = "FileFullPath";
			this.Column1.HeaderText = "文件路径";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label_startUpLoadTime);
			this.panel1.Controls.Add(this.label_startUpLoadTimeText);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 2);
			this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(283, 36);
			this.panel1.TabIndex = 0;
			// 
			// label_startUpLoadTime
			// 
			this.label_startUpLoadTime.BackColor = System.Drawing.Color.Transparent;
			this.label_startUpLoadTime.Location = new System.Drawing.Point(104, 4);
			this.label_startUpLoadTime.Name = "label_startUpLoadTime";
			this.label_startUpLoadTime.Size = new System.Drawing.Size(176, 29);
			this.label_startUpLoadTime.TabIndex = 123;
			// 
			// label_startUpLoadTimeText
			// 
			this.label_startUpLoadTimeText.BackColor = System.Drawing.Color.Transparent;
			this.label_startUpLoadTimeText.Location = new System.Drawing.Point(3, 4);
			this.label_startUpLoadTimeText.Name = "label_startUpLoadTimeText";
			this.label_startUpLoadTimeText.Size = new System.Drawing.Size(95, 31);
			this.label_startUpLoadTimeText.TabIndex = 122;
			this.label_startUpLoadTimeText.Text = "开始上传时间:";
			// 
			// panel2
			// 
			this.tableLayoutPanel_main.SetColumnSpan(this.panel2, 2);
			this.panel2.Controls.Add(this.crystalButton_clear);
			this.panel2.Controls.Add(this.label_logUpLoadStatus);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(3, 422);
			this.panel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(564, 56);
			this.panel2.TabIndex = 1;
			// 
			// crystalButton_clear
			// 
			this.crystalButton_clear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.crystalButton_clear.BackColor = System.Drawing.Color.DodgerBlue;
			this.crystalButton_clear.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
			this.crystalButton_clear.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
			this.crystalButton_clear.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.crystalButton_clear.ButtonCornorRadius = 3;
			this.crystalButton_clear.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
			this.crystalButton_clear.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
			this.crystalButton_clear.ForeColor = System.Drawing.Color.MidnightBlue;
			this.crystalButton_clear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.crystalButton_clear.IsButtonFoucs = false;
			this.crystalButton_clear.Location = new System.Drawing.Point(505, 14);
			this.crystalButton_clear.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.crystalButton_clear.Name = "crystalButton_clear";
			this.crystalButton_clear.Size = new System.Drawing.Size(57, 30);
			this.crystalButton_clear.TabIndex = 18;
			this.crystalButton_clear.Text = "清空";
			this.crystalButton_clear.Transparency = 50;
			this.crystalButton_clear.UseVisualStyleBackColor = false;
			this.crystalButton_clear.Click += new System.EventHandler(this.crystalButton_clear_Click);
			// 
			// label_logUpLoadStatus
			// 
			this.label_logUpLoadStatus.AutoSize = true;
			this.label_logUpLoadStatus.BackColor = System.Drawing.Color.Transparent;
			this.label_logUpLoadStatus.Location = new System.Drawing.Point(3, 24);
			this.label_logUpLoadStatus.Name = "label_logUpLoadStatus";
			this.label_logUpLoadStatus.Size = new System.Drawing.Size(53, 12);
			this.label_logUpLoadStatus.TabIndex = 119;
			this.label_logUpLoadStatus.Text = "上传成功";
			this.label_logUpLoadStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// timer_updateUpLoad
			// 
			this.timer_updateUpLoad.Tick += new System.EventHandler(this.timer_updateUpLoad_Tick);
			// 
			// UC_UpLoadLog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Controls.Add(this.tableLayoutPanel_main);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "UC_UpLoadLog";
			this.Size = new System.Drawing.Size(570, 480);
			this.Load += new System.EventHandler(this.UC_UpLoadLog_Load);
			this.tableLayoutPanel_main.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_upLoad)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}



}
