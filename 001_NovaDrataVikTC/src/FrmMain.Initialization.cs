/*
 * Runs the main form's startup work: it opens the daily trace log, records why the program started
 * and any pending update result, registers with the software dog, prepares the player and connects
 * to the hardware monitor, and fills the language list and localized tab and status texts.
 * StartMonitor chooses a hardware helper by _sysData.HwController and tries to connect. A failed
 * connect is retried every 10 seconds by ReConnectTimer_Tick, and a working one gets its event
 * handlers from AddHwHelperEvent and then starts reading status. When the service closes or stops
 * responding, the handlers dispose the helper and call StartMonitor again. _startMonitorRes and
 * _readStatusRes feed UpdateConnectMonitorInfo, which shows them with texts looked up in
 * _infoTable by lowercased key, falling back to built-in Chinese text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Diagnostics;

using System.Threading;
using System.Timers;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Runtime.Remoting.Lifetime;
using System.Resources;
using System.Windows.Forms;

using Nova.Runtime.Serialization;
using Nova.Zip;
using Nova.Algorithms.CheckCodes;
using Nova.Assistant;
using Nova.Diagnostics;
using Nova.DrataVik.Player;
using Nova.Hardware;

namespace Nova.DrataVik.TC {
	public partial class FrmMain : Form {
		#region other

		/// <summary>
		/// 初始化终端配置界面
		/// </summary>
		private void InitialTerminalConfigUI(List<string> macList) {
			// The control is given the same _sysData and the _languageList that InitLanguageList
			// fills, so that list should be built before this runs. Its five events are routed to
			// handlers on this form.
			_ucConfigTerminate = new UC_ConfigTerminate(_sysData, macList, _languageList);
			_ucConfigTerminate.TerminateConfigInfoChangedEvent += new EventHandler(UCConfigTerminate_TerminateConfigInfoChangedEvent);
			_ucConfigTerminate.LanguageChangedEvent += new EventHandler(UcConfigTerminate_LanguageChangedEvent);
			_ucConfigTerminate.UpdateScreenInfoEvent += new EventHandler(UCConfigTerminate_UpdateScreenInfoEvent);
			_ucConfigTerminate.UpdateMonitorConfigEvent += new EventHandler(UcConfigTerminate_UpdateMonitorConfigEvent);
			_ucConfigTerminate.LockEvent += new EventHandler(OnLockEvent);

			// Setting Parent places the control inside panel_main, and DockStyle.Fill makes it
			// take the whole panel.
			_ucConfigTerminate.Parent = panel_main;
			_ucConfigTerminate.Dock = DockStyle.Fill;
			_ucConfigTerminate.BackColor = Color.Transparent;
		}

		/// <summary>
		/// 检查是否有更新TC配置文件，如果有更新，则先把更新结果写入TC配置文件首部。
		/// </summary>
		private void CheckIfUpdateConfigFileExist() {
			if (!File.Exists(UpdateSoftwareConfigPath)) return;

			// The update file is read as XML into an UpdateDrataVikTCInfo. A file of another type
			// makes the cast throw, and nothing here catches that.
			DataAccessor dataAccess = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), UpdateSoftwareConfigPath);

			UpdateDrataVikTCInfo updateInfo = (UpdateDrataVikTCInfo)dataAccess.LoadInfo();

			// A missing result text means no update result has been recorded, so the stored update
			// info is left as it is; so does a file that cannot be read.
			if (updateInfo == null || updateInfo.CmdResInfo == null)
				return;

			// A CmdRes of 0 counts as success and marks a new version. Any other value, such as 3,
			// counts as a failure and keeps CmdResInfo as the cause. Either way the update time is
			// set to now, and the result is saved through SaveSysConfigData.
			_sysData.UpdateInfo.UpdateTime = DateTime.Now;
			if (updateInfo.CmdRes == 0) {
				_sysData.UpdateInfo.IsUpdateOk = true;
				_sysData.UpdateInfo.IsNewVersion = true;
			} else {
				_sysData.UpdateInfo.IsUpdateOk = false;
				_sysData.UpdateInfo.UpdateFailCause = updateInfo.CmdResInfo;
			}
			SaveSysConfigData();
		}

		/// <summary>
		/// 处理日志，创建路径，初始化跟踪日志
		/// </summary>
		private void HandleLog() {
			//创建文件目录
			if (!Directory.Exists(LogPath)) {
				Directory.CreateDirectory(LogPath);
			}

			// The log file name is the current time formatted with LogNameFormat, followed by
			// OpereteLogPostFix. A new name is therefore produced each time this runs with a
			// different formatted time.
			_logName = string.Format(@"{0}{1}", DateTime.Now.ToString(LogNameFormat), OpereteLogPostFix);
			// The saver is created and initialized under _operareLogLockObj. Any code that locks
			// the same object therefore sees either the old saver or the fully initialized new
			// one.
			lock (_operareLogLockObj) {
				_traceSaver = new TextTraceSaver(Path.Combine(LogPath, _logName), true);
				_traceSaver.InitTextWrite();
			}
			ClearOperateLog();
		}

		/// <summary>
		/// 记录软件程序启动原因
		/// </summary>
		private void RecordApplicationStartReason() {
			// The empty entry comes first so that each start's record is set apart from earlier
			// entries in the same log.
			AddInfoToLog("");
			// The update file is checked first. When it exists, the exception-restart and
			// normal-start messages are never logged, even if _bExceptionStart is set.
			if (File.Exists(UpdateSoftwareConfigPath)) {
				DataAccessor dataAccess = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), UpdateSoftwareConfigPath);

				UpdateDrataVikTCInfo updateInfo = (UpdateDrataVikTCInfo)dataAccess.LoadInfo();

				// -1 marks a file with no finished update, so that case, like a file that cannot be
				// read, logs neither update nor normal start.
				if (updateInfo != null && updateInfo.CmdRes != -1) {
					AddInfoToLog("#######软件更新完毕重新启动");
				}
			}
			else if (_bExceptionStart) {
				AddInfoToLog("#######软件由于异常重新启动");
			}
			else {
				AddInfoToLog("#######软件正常启动");
			}
		}

		/// <summary>
		/// 启动查询监视器状态的定时器
		/// </summary>
		private void StartQueryTimer() {
			// A Windows Forms timer raises Tick on the UI thread, so QueryTimer_Tick can touch
			// controls directly.
			_queryTimer = new System.Windows.Forms.Timer();
			_queryTimer.Interval = QueryTimerInterval;
			_queryTimer.Tick += new EventHandler(QueryTimer_Tick);
			_queryTimer.Enabled = true;
		}

		/// <summary>
		/// 启动新日志定时器
		/// </summary>
		private void StartNewLogTimer() {
			_newLogTimer = new System.Windows.Forms.Timer();
			// The interval runs up to the next midnight. At 22:30:00, for example, the next day
			// gives 00:00:00, the gap is 1.5 hours, and the interval is 5,400,000 ms. The next
			// midnight is always later than now, so the interval is above zero.
			DateTime nowTime = DateTime.Now;
			DateTime nextdtTime = nowTime.AddDays(1);
			DateTime nextMidnight = new DateTime(nextdtTime.Year, nextdtTime.Month, nextdtTime.Day, 0, 0, 0);
			TimeSpan untilMidnight = nextMidnight - nowTime;
			_newLogTimer.Interval = (int)untilMidnight.TotalMilliseconds;

			_newLogTimer.Tick += new EventHandler(NewLogTimer_Tick);
			_newLogTimer.Enabled = true;
		}

		/// <summary>
		/// 向软件狗注册
		/// </summary>
		private void RegisterToDog() {
			Process currentProcess = Process.GetCurrentProcess();
			// The dog is identified by the window handle, the main module name, the process id and
			// the executable path. Reading Handle creates the window handle if it does not exist
			// yet.
			_monitorSoftware = new MonitoredSoftware(this.Handle.ToInt32(), currentProcess.MainModule.ModuleName, currentProcess.Id, currentProcess.MainModule.FileName);
			// MaxWaitReplySec is set to 60 and the DogNoExist handler is attached before
			// registering, so a missing dog is already handled by the time registration runs.
			_monitorSoftware.MaxWaitReplySec = 60;
			_monitorSoftware.DogNoExist += new SoftwareDogNoExistEventHandler(OnCurSoftware_DogNoExist);
			if (_monitorSoftware.RegisterToDog("NovaSoftwareDog")) {
				AddInfoToLog(DebugInfoHead + "向软件狗注册成功");
			}
			else {
				AddInfoToLog(DebugInfoHead + "向软件狗注册失败");
			}
		}

		/// <summary>
		/// 当前软件狗不存在时，则重新启动软件狗
		/// </summary>
		private void OnCurSoftware_DogNoExist(object sender) {
			// The dog is only restarted when its executable is present. Otherwise the missing path
			// is written to the log and nothing else happens.
			if (File.Exists(SoftwareDogPath)) {
				Process.Start(SoftwareDogPath);
			}
			else {
				AddInfoToLog(LogRowHead('*') + "软件狗不存在：" + SoftwareDogPath);
			}
		}

		/// <summary>
		/// 初始化PlayHelper
		/// </summary>
		private void InitializePlayHelper() {
			// Only ScreenList[0] is used, so _sysData.ScreenList must hold at least one entry
			// before this runs. That one location is the play window at index 0 that StartPlay and
			// StopPlay address.
			List<ScreenLocationInfo> screenLocationInfoList = new List<ScreenLocationInfo>();

			ScreenLocationInfo info = new ScreenLocationInfo(_sysData.ScreenList[0].X,
					_sysData.ScreenList[0].Y, _sysData.ScreenList[0].Width, _sysData.ScreenList[0].Height);
			screenLocationInfoList.Add(info);

			_playHelper = new PlayHelper(screenLocationInfoList, _playLogPath);
			_playHelper.IsEnableSyncMedia = _sysData.IsEnableSyncMedia;

			// The vertical-sync, normal-render and stuck-prevention switches are copied from
			// PlayerProperty. They are set only at creation here, so later changes to them in
			// _sysData do not reach this helper through this method.
			_playHelper.SetDrawEffectVerticalSync(_sysData.PlayerProperty.IsVsyncDrawEffect);
			_playHelper.SetDShowRenderInNormalMode(_sysData.PlayerProperty.IsNormalRender);
			_playHelper.SetVideoPreventStuck(_sysData.PlayerProperty.IsPreventVideoStuck);
		}
		private void StartPlay() {
			// The imported media directory is used only when the playlist sits on a different
			// drive root than MediaDownLoadPath and an import directory is set. For example, a
			// playlist on E:\ with downloads on D:\ and an import directory set plays from the
			// import directory. A playlist on D:\ plays from MediaDownLoadPath. An empty playlist
			// path plays nothing.
			if (_sysData.CurrentPlayingListPath != "" && Path.GetPathRoot(_sysData.CurrentPlayingListPath) != Path.GetPathRoot(_sysData.MediaDownLoadPath)
					&& _sysData.ImportPlayProgramMediaDir != null && _sysData.ImportPlayProgramMediaDir != "") {
				StartPlay(_sysData.CurrentPlayingListPath, _sysData.ImportPlayProgramMediaDir);
			}
			else if (_sysData.CurrentPlayingListPath != "") {
				StartPlay(_sysData.CurrentPlayingListPath, _sysData.MediaDownLoadPath);
			}
		}

		private void StartPlay(string filePath, string mediaPath) {
			// This returns quietly until InitializePlayHelper has created the helper. A false
			// result from the helper is written to the log rather than thrown.
			if (_playHelper == null) return;
			if (!_playHelper.StartPlay(0, filePath, true, mediaPath)) {
				AddInfoToLog("播放失败：" + _sysData.CurrentPlayingListPath);
			}
		}

		private void StopPlay() {
			if (_playHelper == null) return;
			if (!_playHelper.StopPlay(0)) {
				AddInfoToLog("停止播放失败：" + _sysData.CurrentPlayingListPath);
			}
		}
		/// <summary>
		/// 启动监视器
		/// </summary>
		private void StartMonitor() {
			try {
				// UpdateConnectMonitorInfo shows "connecting" before the connect attempt begins.
				_startMonitorRes = (int)StartMonitorStatus.connecting;
				UpdateConnectMonitorInfo();

				// The SecondHwController connects through the LCT server process. Every other
				// value uses ThirdHwHelper, which first rewrites the monitor configuration file
				// through UpdateMonitorConfigFile and then connects through the Mars server.
				if (_sysData.HwController == (int)HwControllerType.SecondHwController) {
					_iHwHelper = new SecondHwHelper();
					_iHwHelper.BeginConnectEquipEvent+=new EventHandler(HwHelper_BeginConnectEquipEvent);
					_iHwHelper.CompleteConnectEquipEvent += new CompleteConnectEquipEventHandler(Helper_CompleteConnectControllerEvent);
					_connectEquipProxyResult = _iHwHelper.ConnectEquipProxy(LCTServerProcessName, ServerPath);
				}
				else {
					_iHwHelper = new ThirdHwHelper();
					UpdateMonitorConfigFile();//更新监视信息的配置文件
					_iHwHelper.BeginConnectEquipEvent+=new EventHandler(HwHelper_BeginConnectEquipEvent);
					_iHwHelper.CompleteConnectEquipEvent += new CompleteConnectEquipEventHandler(Helper_CompleteConnectControllerEvent);
					_connectEquipProxyResult = _iHwHelper.ConnectEquipProxy(MarsServerProcessName, MarsServerFileName);
				}

				if (_connectEquipProxyResult != (int)DetectPointFailInfo.ConnectToEquipSucceed) {
					// The System.Threading timer is created stopped and then started with a due
					// time of 0 and a period of 10,000 ms. The first retry therefore runs at once
					// on a thread-pool thread, and further retries follow every 10 seconds.
					_reConnectTimer = new System.Threading.Timer(ReConnectTimer_Tick, null, Timeout.Infinite, Timeout.Infinite);
					_reConnectTimer.Change(0, 10000);
				}
				else {
					AddHwHelperEvent();
					// The read period and the StartMonitor argument are the same value,
					// HeartBeatInterval minus LogHeadCharacterCount. IsReadMonitorInfo decides
					// whether status is read in a cycle.
					_iHwHelper.ReadStatusPeriod = _sysData.HeartBeatInterval - LogHeadCharacterCount;
					_iHwHelper.IsReadStatusCycle = _sysData.IsReadMonitorInfo;
					_iHwHelper.StartMonitor(_sysData.HeartBeatInterval - LogHeadCharacterCount);
				}
			}
			catch (Exception exc) {
				AddInfoToLog("StartMonitor 异常：" + exc.Message);
			}
		}
		/// <summary>
		/// 重新连接服务定时器执行事件
		/// </summary>
		private void ReConnectTimer_Tick(object state) {
			try {
				// This runs off the UI thread. Each tick returns early while no helper exists or
				// while the software is closing, and the timer keeps firing.
				if (_iHwHelper == null) {
					return;
				}

				if (_bSoftwareClose) {
					return;
				}

				// The helper's concrete type picks the same server process and path that
				// StartMonitor used for it.
				if (_iHwHelper is SecondHwHelper) {
					_connectEquipProxyResult = _iHwHelper.ConnectEquipProxy(LCTServerProcessName, ServerPath);
				}
				else {
					_connectEquipProxyResult = _iHwHelper.ConnectEquipProxy(MarsServerProcessName, MarsServerFileName);
				}

				if (_connectEquipProxyResult != (int)DetectPointFailInfo.ConnectToEquipSucceed) {
					return;
				}
				
				// The timer is stopped before the events are wired, so later ticks do not connect
				// again once a connection holds.
				_reConnectTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);//首先停止定时器
				AddHwHelperEvent();
				_iHwHelper.ReadStatusPeriod = _sysData.HeartBeatInterval - LogHeadCharacterCount;
				_iHwHelper.IsReadStatusCycle = _sysData.IsReadMonitorInfo;
				_iHwHelper.StartMonitor(_sysData.HeartBeatInterval - LogHeadCharacterCount);
			}
			catch (Exception exc) {
				AddInfoToLog("ReConnectTimer_Tick 异常：" + exc.Message);
			}
		}

		/// <summary>
		/// 为硬件帮助添加事件
		/// </summary>
		private void AddHwHelperEvent() {
			try {
				if (_iHwHelper is SecondHwHelper) {
					// Each handler is removed before it is added. Removing a delegate that is not
					// attached does nothing, so repeated calls after reconnects leave every
					// handler attached exactly once. Only SecondHwHelper gets the detect-point
					// handler.
					_iHwHelper.CompleteDetectPointEvent -=new CompleteDetectPointEventHandler(HwHelper_CompleteDetectPointEvent);
					_iHwHelper.CompleteDetectPointEvent +=new CompleteDetectPointEventHandler(HwHelper_CompleteDetectPointEvent);
				}
				_iHwHelper.EquipProxyCloseEvent -= new EventHandler(Helper_EquipProxyCloseEvent);
				_iHwHelper.EquipProxyNoResponseEvent -=new EquipProxyNoResponseEventHandler(Helper_EquipProxyNoResponseEvent);
				_iHwHelper.CompleteSetScreenModeEvent -=new CompleteSetScreenModeEventHandler(IHwHelper_CompleteSetScreenModeEvent);
				_iHwHelper.CompletSetScreenPowerEvent -=new CompleteSetScreenPowerEventHandler(IHwHelper_CompletSetScreenPowerEvent);
				_iHwHelper.CompleteSetBrightnessEvent -=new CompleteSetBrightnessEventHandler(IHwHelper_CompleteSetBrightnessEvent);
				_iHwHelper.CompleteGetScreenInfoEvent -=new CompleteGetScreenInfoEventHandler( _iHwHelper_CompleteGetScreenInfoEvent);

				_iHwHelper.EquipProxyCloseEvent += new EventHandler(Helper_EquipProxyCloseEvent);
				_iHwHelper.EquipProxyNoResponseEvent += new EquipProxyNoResponseEventHandler(Helper_EquipProxyNoResponseEvent);
				_iHwHelper.CompleteSetScreenModeEvent += new CompleteSetScreenModeEventHandler(IHwHelper_CompleteSetScreenModeEvent);
				_iHwHelper.CompletSetScreenPowerEvent += new CompleteSetScreenPowerEventHandler(IHwHelper_CompletSetScreenPowerEvent);
				_iHwHelper.CompleteSetBrightnessEvent += new CompleteSetBrightnessEventHandler(IHwHelper_CompleteSetBrightnessEvent);
				_iHwHelper.CompleteGetScreenInfoEvent += new CompleteGetScreenInfoEventHandler(_iHwHelper_CompleteGetScreenInfoEvent);
			}
			catch (Exception exc) {
				AddInfoToLog("AddHwHelperEvent 异常：" + exc.Message);
			}
		}
		/// <summary>
		/// 获取屏体信息完成事件
		/// </summary>
		private void _iHwHelper_CompleteGetScreenInfoEvent(object sender, CompletGetScreenInfoEventArgs args) {
			// This handler acts only on a successful read, and the SecondHwController case does
			// nothing. For other controllers, the screen-info file is read, compressed to text,
			// and hashed from the UTF-8 bytes of that text.
			if (args.IsReadScreenInfoSuc) {
				if (_sysData.HwController == (int)HwControllerType.SecondHwController) {
					return;
				}

				string ledScreenInfoName = _iHwHelper.LedScreenInfoName;

				if (ledScreenInfoName == null || !File.Exists(ledScreenInfoName)) {
					AddInfoToLog(LogRowHead('@') + "屏体信息文件不存在");
					return;
				}
				else {
					string ledScreenInfoText = "";
					string md5Code = "";
					using (FileStream stream = File.OpenRead(ledScreenInfoName)) {
						byte[] bytes = new byte[stream.Length];
						stream.Read(bytes, 0, bytes.Length);
						ledScreenInfoText = CompressionText.Compress(bytes, Encoding.UTF8);
						MD5Helper.CreateMD5(Encoding.UTF8.GetBytes(ledScreenInfoText), 0, Encoding.UTF8.GetBytes(ledScreenInfoText).Length, ref md5Code);
						AddInfoToLog(LogRowHead(' ') + "屏体信息数据长度：" + ledScreenInfoText.Length);
					}

					// When the hash differs from the stored one, a LogicDevice demand carrying the
					// compressed text is added. The new hash is stored and NextUploadMonitorTime
					// is set to now so the upload becomes due at once, and then the configuration
					// is saved. An unchanged file queues nothing.
					if (_sysData.LedScreenInfoMD5Code != md5Code) {
						_xmlLocalDemandTypeFile.AddDemandType(Nova.DrataVik.Common.DemandTypes.LogicDevice.ToString(), false, ledScreenInfoText);
						_sysData.LedScreenInfoMD5Code = md5Code;
						_sysData.NextUploadMonitorTime = DateTime.Now;
						SaveSysConfigData();
					}
				}
			}
		}
		/// <summary>
		/// 开始启动硬件程序
		/// </summary>
		private void HwHelper_BeginConnectEquipEvent(object sender, EventArgs e)
		{
			// The helper raises this when it begins connecting, and it shows the same "connecting"
			// status that StartMonitor sets.
			_startMonitorRes = (int)StartMonitorStatus.connecting;
			UpdateConnectMonitorInfo();
		}
		/// <summary>
		/// 连接服务完毕的事件
		/// </summary>
		private void Helper_CompleteConnectControllerEvent(object sender, OperResultEventArgs args) {
			// The connect result maps to connected or connectFailed, and the status text is
			// refreshed at once.
			if (args.IsSuccess) {
				_startMonitorRes = (int)StartMonitorStatus.connected;
			}
			else {
				_startMonitorRes = (int)StartMonitorStatus.connectFailed;
			}
			UpdateConnectMonitorInfo();
		}

		/// <summary>
		/// 服务没有响应的事件
		/// </summary>
		private void Helper_EquipProxyNoResponseEvent(object sender, EquipProxyNoResponseEventArgs e) {
			// The helper may raise this off the UI thread. The call is replayed on the UI thread
			// through Invoke with a new args object holding the same two values.
			if (InvokeRequired) {
				this.Invoke(new EquipProxyNoResponseEventHandler(Helper_EquipProxyNoResponseEvent), sender, new EquipProxyNoResponseEventArgs(e.ServerNoResponseTimes, e.IsReconnectOK));
			}
			else {
				try {
					AddInfoToLog(DebugInfoHead + "进入服务无响应的事件，重新连接服务的结果为：" + e.IsReconnectOK.ToString());
					// A successful reconnect only logs. A failed one detaches this form's connect,
					// close and no-response handlers, disposes the helper, and calls StartMonitor
					// to build and connect a new one.
					if (!e.IsReconnectOK) {
						_iHwHelper.CompleteConnectEquipEvent -= new CompleteConnectEquipEventHandler(Helper_CompleteConnectControllerEvent);
						_iHwHelper.EquipProxyCloseEvent -= new EventHandler(Helper_EquipProxyCloseEvent);
						_iHwHelper.EquipProxyNoResponseEvent -= new EquipProxyNoResponseEventHandler(Helper_EquipProxyNoResponseEvent);

						_iHwHelper.Dispose();
						StartMonitor();
					}
				}
				catch (Exception exc) {
					AddInfoToLog("Helper_EquipProxyNoResponseEvent 异常：" + exc.Message);
				}
			}

		}

		/// <summary>
		/// 关闭服务的事件
		/// </summary>
		private void Helper_EquipProxyCloseEvent(object sender, EventArgs e) {
			if (InvokeRequired) {
				this.Invoke(new EventHandler(Helper_EquipProxyCloseEvent), sender, e);
			}
			else {
				try {
					// Unlike the no-response case, a close always detaches these handlers and
					// disposes the helper. A new connection is started only while the software is
					// not closing.
					_iHwHelper.CompleteConnectEquipEvent -= new CompleteConnectEquipEventHandler(Helper_CompleteConnectControllerEvent);
					_iHwHelper.EquipProxyCloseEvent -= new EventHandler(Helper_EquipProxyCloseEvent);
					_iHwHelper.EquipProxyNoResponseEvent -= new EquipProxyNoResponseEventHandler(Helper_EquipProxyNoResponseEvent);

					_iHwHelper.Dispose();
					if (!_bSoftwareClose) {
						StartMonitor();
					}
				}
				catch (Exception exc) {
					AddInfoToLog("Helper_EquipProxyCloseEvent 异常：" + exc.Message);
				}
			}
		}

		/// <summary>
		/// 读取产品的信息
		/// </summary>
		private void LoadProductInfo() {
			try {
				if (File.Exists(PRODUCT_INFOFILE)) {
					DataSet productInfoDataSet = new DataSet();
					productInfoDataSet.ReadXml(PRODUCT_INFOFILE);
					FormTitle = (string)productInfoDataSet.Tables["CopyRightInfo"].Rows[0].ItemArray[0];
				}
			}
			catch (Exception exc) {
				Debug.WriteLine(exc.Message);
			}
		}

		/// <summary>
		/// 初始化语言列表
		/// </summary>
		/// <param name="curLanguage">当前系统的语言</param>
		private void InitLanguageList(string curLanguage) {
			// A null stored language becomes "zh-CN". The match below uses the curLanguage
			// argument, not this field.
			if (_sysData.Language == null) {
				_sysData.Language = "zh-CN";
			}

			bool isListSysLanguage = false;
			try {
				string[] dirNameHaveLanguage = Directory.GetDirectories(SysConfig.LangPath);
				List<string> langFileList = new List<string>();
				foreach (string tmpDirString in dirNameHaveLanguage) {
					string[] fileNameList = Directory.GetFileSystemEntries(tmpDirString);
					if (fileNameList.Length == 0) {
						continue;
					}
					for (int i = 0; i < fileNameList.Length; ++i) {
						string fileNameLanFile = Path.GetFileName(fileNameList[i]);
						// The pattern has no anchors and its dots match any character. A name such
						// as NovaNebulaTC.en.resources.bak is still collected here, and the
						// extension check below drops it.
						if (Regex.IsMatch(fileNameLanFile, @"NovaNebulaTC.*.resources")) {
							langFileList.Add(fileNameList[i]);
						}
					}
				}
				foreach (string tmpPath in langFileList) {
					if (Path.GetExtension(tmpPath) != ".resources") {
						continue;
					}
					string languageStr = Path.GetFileNameWithoutExtension(tmpPath);
					//去掉文件名前缀
					languageStr = languageStr.Remove(0, (languageStr.IndexOf('.') + 1));

					// A culture name that CultureInfo rejects throws. The catch below then ends
					// the whole scan, so files after it are not listed.
					CultureInfo ci = new CultureInfo(languageStr);
					string showTmpDetail = ci.NativeName + "(" + languageStr + ")";
					_languageList.Add(showTmpDetail);

					if (languageStr == curLanguage) {
						isListSysLanguage = true;
					}
				}
			}
			catch (Exception exc) {
				AddInfoToLog(DebugInfoHead + "InitLanguageList出现异常：" + exc.Message);
			}

			// When no scanned file matched curLanguage, including after an exception,
			// SysConfig.DEFAULT_lANGUAGE is appended so the list always holds at least one entry.
			if (!isListSysLanguage) {
				_languageList.Add(SysConfig.DEFAULT_lANGUAGE);
			}
		}


		/// <summary>
		/// 获取中文语言信息表中信息名称为infoName所对应的文本，若不存在，则返回返回defaultInfoText
		/// </summary>
		/// <param name="infoName">用于查找的标识</param>
		/// <param name="defaultInfoText">如果未找到，则会返回该字符串</param>
		private string GetStudioLangInfoText(string infoName, string defaultInfoText) {
			// Keys are looked up in lowercase, so tables must store lowercase keys. The two
			// lookups below follow the same rule for _infoTable and _alarmInfoTable. A null
			// infoName throws at ToLower.
			if (_studioLangInfoTable != null && _studioLangInfoTable.Contains(infoName.ToLower())) {
				return (string)_studioLangInfoTable[infoName.ToLower()];
			}
			return defaultInfoText;
		}

		/// <summary>
		/// 获取语言信息表中信息名称为infoName所对应的文本，若不存在，则返回返回defaultInfoText
		/// </summary>
		/// <param name="infoName">用于查找的标识</param>
		/// <param name="defaultInfoText">如果未找到，则会返回该字符串</param>
		private string GetLangInfoText(string infoName, string defaultInfoText) {
			if (_infoTable != null && _infoTable.Contains(infoName.ToLower())) {
				return (string)_infoTable[infoName.ToLower()];
			}
			return defaultInfoText;
		}

		/// <summary>
		/// 获取报警语言信息表中信息名称为infoName所对应的文本，若不存在，则返回返回defaultInfoText
		/// </summary>
		/// <param name="infoName">用于查找的标识</param>
		/// <param name="defaultInfoText">如果未找到，则会返回该字符串</param>
		private string GetAlarmLangInfoToText(string infoName, string defaultInfoText) {
			if (_alarmInfoTable != null && _alarmInfoTable.Contains(infoName.ToLower())) {
				return (string)_alarmInfoTable[infoName.ToLower()];
			}
			return defaultInfoText;
		}

		/// <summary>
		/// 更新toolstripbutton字体风格，用来处理语言改变字体的问题
		/// </summary>
		private void UpdateToolStriptButtonFontStyle(string strTmpCulture) {
			Font defaultFont = null;
			Font selectFont = null;
			// FontStyle here is a type that supplies font names and a size, while
			// System.Drawing.FontStyle supplies Bold. Each case makes the unselected font bold and
			// one size up, and the selected font regular at the same size. Cultures not listed
			// leave the fonts unchanged.
			switch (strTmpCulture) {
				case "en":
					defaultFont = new Font(FontStyle.EN_FontType, FontStyle.FontSize + 1, System.Drawing.FontStyle.Bold);    //加粗相较于正常情况来说大一号
					selectFont = new Font(FontStyle.EN_FontType, FontStyle.FontSize + 1);
					UpdateTabStripButtonFontStyle(defaultFont, selectFont);
					return;
				case ("zh-CN"):
					defaultFont = new Font(FontStyle.zhCN_FontType, FontStyle.FontSize + 1, System.Drawing.FontStyle.Bold);
					selectFont = new Font(FontStyle.zhCN_FontType, FontStyle.FontSize + 1);
					UpdateTabStripButtonFontStyle(defaultFont, selectFont);
					return;
				case ("es"):
					defaultFont = new Font(FontStyle.ES_FontType, FontStyle.FontSize + 1, System.Drawing.FontStyle.Bold);
					// For es, pt and ru, the selected font uses the English font type, while the
					// bold unselected font uses the culture's own type.
					selectFont = new Font(FontStyle.EN_FontType, FontStyle.FontSize + 1);
					UpdateTabStripButtonFontStyle(defaultFont, selectFont);
					return;
				case ("pt"):
					defaultFont = new Font(FontStyle.PT_FontType, FontStyle.FontSize + 1, System.Drawing.FontStyle.Bold);
					selectFont = new Font(FontStyle.EN_FontType, FontStyle.FontSize + 1);
					UpdateTabStripButtonFontStyle(defaultFont, selectFont);
					return;
				case ("ru"):
					defaultFont = new Font(FontStyle.RU_FontType, FontStyle.FontSize + 1, System.Drawing.FontStyle.Bold);
					selectFont = new Font(FontStyle.EN_FontType, FontStyle.FontSize + 1);
					UpdateTabStripButtonFontStyle(defaultFont, selectFont);
					return;
				case ("zh-CHT"):
					defaultFont = new Font(FontStyle.zhCHT_FontType, FontStyle.FontSize + 1, System.Drawing.FontStyle.Bold);
					selectFont = new Font(FontStyle.zhCHT_FontType, FontStyle.FontSize + 1);
					UpdateTabStripButtonFontStyle(defaultFont, selectFont);
					return;
				default:
					return;
			}
		}
		/// <summary>
		/// 更新TabStripButton的字体
		/// </summary>
		/// <param name="defaultFont">未选中时的字体</param>
		/// <param name="selectFont">选中时的字体</param>
		private void UpdateTabStripButtonFontStyle(Font defaultFont, Font selectFont) {
			UpdateFormControlFont(tabStripButton_info, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_config, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_cameraConfig, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_playInfoConfig, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_VideoSwitch, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_downLoadStatus, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_upLoadStatus, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_Encrypt, defaultFont, selectFont);
			UpdateFormControlFont(tabStripButton_updateInfo, defaultFont, selectFont);
		}
		/// <summary>
		/// 更新TabStripButton的字体
		/// </summary>
		private void UpdateFormControlFont(Messir.Windows.Forms.TabStripButton ctl, Font defaultFont, Font selectFont) {
			// Every button gets blue selected text whatever the culture.
			ctl.Font = defaultFont;
			ctl.SelectedFont = selectFont;
			ctl.SelectedTextColor = Color.Blue;
		}
		
		/// <summary>
		/// 更新toolstripbutton语言
		/// </summary>
		private void UpDateToolStripButtonLanguage() {
			// Each button keeps its current text unless _infoTable has its lowercased name as a
			// key. A null table leaves every button unchanged.
			if (_infoTable != null) {	//检查控件是否存在于该表格中
				if (_infoTable.Contains("tabStripButton_info".ToLower())) {
					tabStripButton_info.Text = (string)_infoTable["tabStripButton_info".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_downLoadStatus".ToLower())) {
					tabStripButton_downLoadStatus.Text = (string)_infoTable["tabStripButton_downLoadStatus".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_upLoadStatus".ToLower())) {
					tabStripButton_upLoadStatus.Text = (string)_infoTable["tabStripButton_upLoadStatus".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_offlineSchedule".ToLower())) {
					tabStripButton_offlineSchedule.Text = (string)_infoTable["tabStripButton_offlineSchedule".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_config".ToLower())) {
					tabStripButton_config.Text = (string)_infoTable["tabStripButton_config".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_updateInfo".ToLower())) {
					tabStripButton_updateInfo.Text = (string)_infoTable["tabStripButton_updateInfo".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_playInfoConfig".ToLower())) {
					tabStripButton_playInfoConfig.Text = (string)_infoTable["tabStripButton_playInfoConfig".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_cameraConfig".ToLower())) {
					tabStripButton_cameraConfig.Text = (string)_infoTable["tabStripButton_cameraConfig".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_Encrypt".ToLower())) {
					tabStripButton_Encrypt.Text = (string)_infoTable["tabStripButton_Encrypt".ToLower()];
				}
				if (_infoTable.Contains("tabStripButton_VideoSwitch".ToLower())) {
					tabStripButton_VideoSwitch.Text = (string)_infoTable["tabStripButton_VideoSwitch".ToLower()];
				}
			}
		}

		/// <summary>
		/// 更新上传终端信息界面语言
		/// </summary>
		private void UpLoadTerminalInfoLanguage() {
			// Both status texts are redrawn so they show in the language that is now current.
			UpdateConnectMonitorInfo();
			UpdateHeartBeatResLanguage();
		}
		/// <summary>
		/// 更新监视器的连接信息
		/// </summary>
		private void UpdateConnectMonitorInfo() {
			// This is a no-op until the terminal info control exists. Calls made earlier, such as
			// the first one in StartMonitor, therefore show nothing.
			if (_ucTerminateInfo == null) {
				return;
			}

			string readStatusRes = "";
			if (_readStatusRes) {
				readStatusRes = "成功";
				if (_infoTable != null && _infoTable.Contains("Success".ToLower())) {
					readStatusRes = (string)_infoTable["Success".ToLower()];
				}
			}
			else {
				readStatusRes = "失败";
				if (_infoTable != null && _infoTable.Contains("Fail".ToLower())) {
					readStatusRes = (string)_infoTable["Fail".ToLower()];
				}
			}
			_ucTerminateInfo.ReadStatusRes = readStatusRes;

			// Only the three listed statuses change the text. Any other value of _startMonitorRes
			// leaves the previous connect status shown.
			switch ((StartMonitorStatus)_startMonitorRes) {
				case StartMonitorStatus.connected:
					string res1 = "连接成功";
					if (_infoTable != null && _infoTable.Contains("Connected".ToLower())) {
						res1 = (string)_infoTable["Connected".ToLower()];
					}
					_ucTerminateInfo.ControllerConnectStatus = res1;
					break;
				case StartMonitorStatus.connectFailed:
					string res2 = "连接到服务失败";
					if (_infoTable != null && _infoTable.Contains("ConnectServerFailed".ToLower())) {
						res2 = (string)_infoTable["ConnectServerFailed".ToLower()];
					}
					_ucTerminateInfo.ControllerConnectStatus = res2;
					break;
				case StartMonitorStatus.connecting:
					string res3 = "正在连接...";
					if (_infoTable != null && _infoTable.Contains("Connecting".ToLower())) {
						res3 = (string)_infoTable["Connecting".ToLower()];
					}
					_ucTerminateInfo.ControllerConnectStatus = res3;
					break;
			}
		}

		#endregion 
	}
}
