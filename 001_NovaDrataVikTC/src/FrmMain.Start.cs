using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Nova.Class;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.LCT.TemAndHumReader;
using Nova.Resource.Language;

namespace Nova.DrataVik.TC
{
    public partial class FrmMain
    {
        #region 构造与启动
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="startArg">"exceptionRestart"表示软件因异常而重启</param>
        public FrmMain(string startArg)
            : this()
        {
            // Any other argument, or none, is a normal start.
            _bExceptionStart = (startArg == "exceptionRestart");
        }

        /// <summary>
        /// 窗口加载：按各步骤所用数据的先后顺序初始化
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Order matters. Config must load before the work paths (MediaDownLoadPath) and the
            // language list (Language), and exception handling comes first so later steps are
            // covered.
            InitialExceptionHandle();
            LoadSysConfigData();
            InitialWorkPath();
            HandleLog();
            RecordApplicationStartReason();
            CheckIfUpdateConfigFileExist();
            LoadProductInfo();
            this.Text = FormTitle;
            InitLanguageList(_sysData.Language);

            List<string> macList;
            _bReadMacSucceed = GetMacAddress(out macList);
            // 首次启动时配置中没有mac地址，取本机的第一个
            if (_sysData.MacAddress == "" && macList.Count > 0)
            {
                _sysData.MacAddress = macList[0];
                SaveSysConfigData();
            }
            GetLocalMacAndSave(macList);

            CreateOrLoadLocalCmdFile();
            CreateOrLoadLocalDemandTypeFile();
            CreateOrLoadLocalEmergencyFile();
            ModifyAllCommandExecutStatus();

            InitializePlayHelper();
            InitialUI(macList);
            // Tab texts are recorded before the first language pass below, so Chinese can be
            // restored on every switch.
            foreach (ToolStripItem item in tabStrip_main.Items)
            {
                _builtInTexts[item] = item.Text;
            }
            // Called once at startup, with no sender, to apply the saved language.
            UcConfigTerminate_LanguageChangedEvent(null, null);
            GetLocalReplyList();
            StartPlay();

            InitialPlayHT();
            _mediaItemPlayerMonitor = new Nova.Players.MediaItemPlayerMonitor();
            _mediaItemPlayerMonitor.NoResponseEvent += MediaItemPlayerMonitor_NoResponseEvent;
            StartMonitor();
            InitialAndStartHeartBeat();
            InitializeVpnHelper();
            if (_sysData.bConnectionVPN)
            {
                VpnCreateOrConnectionDel vpnDel = new VpnCreateOrConnectionDel(VPNCreateOrConnection);
                // Runs on a thread pool thread, so a slow VPN connect does not hold up Load.
                vpnDel.BeginInvoke(false, _sysData.WebUrl, VpnName, _sysData.MacAddress, _sysData.Password, _sysData.UserIdentifier, null, null);
            }

            // Local commands are loaded before the query timer starts running them.
            GetLocalCmdList();
            StartQueryTimer();
            StartNewLogTimer();
            RegisterToDog();
        }

        /// <summary>
        /// 根据下载目录设置各工作目录，并创建之
        /// </summary>
        private void InitialWorkPath()
        {
            // Example: MediaDownLoadPath D:\Media gives D:\Media\MarsSite\ListDownLoad\PlayList.
            string marsSiteDir = Path.Combine(_sysData.MediaDownLoadPath, "MarsSite");
            _listDestDir = Path.Combine(marsSiteDir, "ListDownLoad");
            PlayListDestDir = Path.Combine(_listDestDir, "PlayList");
            PgstDir = Path.Combine(marsSiteDir, "Pgst");
            PlayingProgDir = Path.Combine(marsSiteDir, "PlayingProgram");
            _playLogPath = Path.Combine(marsSiteDir, "PlayLog");
            foreach (string dir in new string[] { PlayListDestDir, PgstDir, PlayingProgDir, _playLogPath, LogPathTempDir, PlayLogTempDir, CameraCaptureDestDir })
            {
                // CreateDirectory leaves existing folders untouched.
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// 下载目录改变后，重建用到工作目录的播放器和下载页面
        /// </summary>
        private void InitializeComponents()
        {
            if (_playHelper != null)
            {
                _playHelper.Dispose();
            }
            InitializePlayHelper();

            // Unsubscribe before disposing, so the old page cannot raise completion into the form.
            _ucDownLoadPlaylist.DownLoadCompleteEvent -= UcDownLoadPlaylist_DownLoadCompleteEvent;
            _ucDownLoadPlaylist.Dispose();
            InitialDownLoadPlayListListUI();

            _ucDownLoadPlayProgram.DisposePlayProgramImport();
            _ucDownLoadPlayProgram.Dispose();
            InitialDownLoadListUI();
        }

        /// <summary>
        /// 初始化温湿度读取，并交给播放器显示
        /// </summary>
        private void InitialPlayHT()
        {
            _humReader = new HumitureReader();
            _humReader.Sensor = _sysData.iTemerAndHumiditySensor;
            _humReader.BeginRead();
            // This static property is shared by every player instance.
            Nova.Players.MediaItemPlayer.HumitureReader = _humReader;
        }

        /// <summary>
        /// 播放器无响应时重新播放当前节目
        /// </summary>
        private void MediaItemPlayerMonitor_NoResponseEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // BeginInvoke does not block the monitor thread while playback restarts.
                BeginInvoke(new Nova.Players.NoResponsePlayerEventHandler(MediaItemPlayerMonitor_NoResponseEvent), sender, e);
                return;
            }
            AddInfoToLog(LogRowHead('*') + "播放器无响应，重新播放：" + _sysData.CurrentPlayingListPath);
            StopPlay();
            StartPlay();
        }

        /// <summary>
        /// 关闭时释放锁定终端时占用的设备（键盘鼠标钩子、任务管理器）
        /// </summary>
        private void UnInitDev()
        {
            _hook.KeyboardHookStop();
            _hook.MouseHookStop();
            if (_taskMgrStream != null)
            {
                _taskMgrStream.Close();
                _taskMgrStream = null;
            }
        }
        #endregion

        #region 音量
        /// <summary>
        /// 设置系统音量（0-100）
        /// </summary>
        private bool SetVolume(int volume)
        {
            return MainVolumnControl.SetVolume(volume);
        }

        /// <summary>
        /// 获取系统音量（0-100）
        /// </summary>
        private int GetVolume()
        {
            return MainVolumnControl.GetVolume();
        }
        #endregion

        #region 语言
        /// <summary>
        /// 内置中文的界面文字（控件或按钮 → 文字），切换语言时先恢复
        /// </summary>
        private Dictionary<object, string> _builtInTexts = new Dictionary<object, string>();

        /// <summary>
        /// 语言改变（启动时也调用一次）：保存_sysData.Language，恢复内置中文的文字后套用该语言的资源文件，
        /// 重新加载语言表，更新页面、按钮的文字和字体
        /// </summary>
        private void UcConfigTerminate_LanguageChangedEvent(object sender, EventArgs e)
        {
            SaveSysConfigData();
            // Built-in Chinese is restored first. A key missing from the new language then shows
            // Chinese, not the previous language's text.
            foreach (KeyValuePair<object, string> builtInText in _builtInTexts)
            {
                if (builtInText.Key is ToolStripItem)
                {
                    ((ToolStripItem)builtInText.Key).Text = builtInText.Value;
                }
                else
                {
                    ((System.Windows.Forms.Control)builtInText.Key).Text = builtInText.Value;
                }
            }

            // Null when there is no resource file, and the built-in Chinese stays.
            _infoTable = null;
            string langFile = GetLanguageFile(_sysData.Language);
            if (langFile != null)
            {
                _infoTable = new Hashtable();
                using (ResourceReader reader = new ResourceReader(langFile))
                {
                    foreach (DictionaryEntry entry in reader)
                    {
                        // Keys are stored lower-case. Lookups must lower-case too.
                        _infoTable[((string)entry.Key).ToLower()] = entry.Value;
                        // 第一次被翻译的控件先记下其内置文字
                        foreach (System.Windows.Forms.Control ctrl in Controls.Find((string)entry.Key, true))
                        {
                            if (!_builtInTexts.ContainsKey(ctrl))
                            {
                                _builtInTexts[ctrl] = ctrl.Text;
                            }
                        }
                    }
                }
                MultiLanguageUtils.UpdateLanguage(langFile, this);
                _ucScreenConfig.ReLoadLanguage(langFile);
            }
            _ucDownLoadPlayProgram.ReLoadLanguage(langFile);
            _ucDownLoadPlaylist.ReLoadLanguage(langFile);
            _ucUpLoadLog.ReLoadLanguage(langFile);
            _ucUpdateInfo.ReLoadLanguage(langFile);
            // The studio and alarm texts use the same table as the info texts.
            _studioLangInfoTable = _infoTable;
            _alarmInfoTable = _infoTable;

            UpDateToolStripButtonLanguage();
            UpdateToolStriptButtonFontStyle(_sysData.Language);
            FontStyle.FontChange(_sysData.Language, panel_main, AutoScaleMode.None);
            UpLoadTerminalInfoLanguage();
        }

        /// <summary>
        /// 在语言目录的各子目录中找指定语言的资源文件
        /// </summary>
        /// <returns>文件路径；没有时为null（使用内置中文）</returns>
        private string GetLanguageFile(string language)
        {
            if (!Directory.Exists(SysConfig.LangPath))
            {
                return null;
            }
            foreach (string dir in Directory.GetDirectories(SysConfig.LangPath))
            {
                // Example: language "en" looks for NovaNebulaTC.en.resources. The first subfolder
                // holding it wins.
                string file = Path.Combine(dir, "NovaNebulaTC." + language + ".resources");
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }
        #endregion

        #region 锁定
        /// <summary>
        /// 配置页的锁定按钮：锁定或解锁终端（与服务器的锁定命令作用相同，但不回复），并记下锁定状态需求
        /// </summary>
        private void OnLockEvent(object sender, EventArgs e)
        {
            _sysData.lockUnlockTC = !_sysData.lockUnlockTC;
            AddInfoToLog(LogRowHead('@') + (_sysData.lockUnlockTC ? "配置页锁定终端" : "配置页解锁终端"));
            try
            {
                // An earlier stream is closed first. Reopening with FileShare.None while it is
                // still held would fail.
                if (_taskMgrStream != null)
                {
                    _taskMgrStream.Close();
                    _taskMgrStream = null;
                }
                if (_sysData.lockUnlockTC)
                {
                    _hook.KeyboardHookStart();
                    _hook.MouseHookStart();
                    _taskMgrStream = File.Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), TASKMGR_NAME),
                        FileMode.Open, FileAccess.Read, FileShare.None);
                }
                else
                {
                    if (_toolTip_Mouse != null)
                    {
                        _toolTip_Mouse.Hide();
                    }
                    _hook.KeyboardHookStop();
                    _hook.MouseHookStop();
                }
                //移动磁盘：USBSTOR的Start为4时禁用，为3时按需启动
                Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\USBSTOR", true)
                    .SetValue("Start", _sysData.lockUnlockTC ? 4 : 3);
            }
            catch (Exception ex)
            {
                AddInfoToLog(LogRowHead('*') + "锁定或解锁时出现异常：" + ex.Message);
            }
            SaveSysConfigData();
            //参数同服务器的锁定命令："0"锁定，"1"解锁
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.LockStatus.ToString(), false, _sysData.lockUnlockTC ? "0" : "1");
        }
        #endregion

        #region 监控报警
        /// <summary>
        /// 读取报警参数"湿度报警次数+温度报警次数"
        /// </summary>
        /// <returns>false：格式错误</returns>
        private bool GetMonitorAlarmInfo(string alarmParams, out MonitorAlarmConfigInfo alarmInfo)
        {
            alarmInfo = new MonitorAlarmConfigInfo();
            string[] paras = alarmParams.Split('+');
            // Example "3+5": humidity alarms 3, temperature alarms 5.
            return paras.Length == 2 && int.TryParse(paras[0], out alarmInfo.HumidityAlarm.AlarmCount)
                && int.TryParse(paras[1], out alarmInfo.TempeAlarm.AlarmCount);
        }

        /// <summary>
        /// 取出监控文件中的报警（文件中出现的报警类型名，如bwatemp_h）：报警与上次不同时记下并上报报警信息和状态；
        /// 有温湿度以外的报警，或温湿度报警次数达到门限时，需要上传监控数据
        /// </summary>
        private void GetHardwareStatusInfoExtraction(string monitorFile, MonitorAlarmConfigInfo alarmInfo, out bool needUpload)
        {
            List<AlarmInfo> alarmList = new List<AlarmInfo>();
            foreach (string word in File.ReadAllText(monitorFile).Split(new char[] { ' ', '\t', '\r', '\n', '+', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                AlarmTypes type;
                // Enum.TryParse also accepts numbers. The digit check and IsDefined keep only
                // named alarm types.
                if (!char.IsDigit(word[0]) && Enum.TryParse(word, out type) && Enum.IsDefined(typeof(AlarmTypes), type))
                {
                    AlarmInfo alarm = new AlarmInfo();
                    alarm.Type = type;
                    alarmList.Add(alarm);
                }
            }
            // Computed before the no-change return, so repeated alarms still trigger an upload.
            needUpload = alarmList.Count > 0 && IsTemperatureHumidity(alarmList, alarmInfo);

            List<string> alarmTexts = alarmList.ConvertAll(a => GetAlarmLangInfoToText(a.Type.ToString(), a.Type.ToString()));
            List<string> lastAlarmTexts = _sysData.LastAlarmInfoList == null ? new List<string>()
                : _sysData.LastAlarmInfoList.ConvertAll(a => GetAlarmLangInfoToText(a.Type.ToString(), a.Type.ToString()));
            // The comparison is by joined text, so order matters. No alarms now and none before
            // compare equal, and nothing is saved.
            if (string.Join(";", alarmTexts) == string.Join(";", lastAlarmTexts))
            {
                return;
            }
            _sysData.LastAlarmInfoList = alarmList;
            _sysData.LastAlarmTime = DateTime.Now;
            _sysData.IsUploadAlarmInfo = true;
            SaveSysConfigData();
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.MonitorAlarmInfo.ToString(), false, string.Join(";", alarmTexts));
            // "1" while any alarm is present, "0" once alarms clear.
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.MonitorAlarmStatus.ToString(), false, alarmList.Count > 0 ? "1" : "0");
        }
        #endregion

        #region 切换服务器
        /// <summary>
        /// 清除本地的紧急插播清单
        /// </summary>
        private void ClearEmergencyPlayList()
        {
            List<EmergencyModel> emergencyList = null;
            if (!_xmlLocalEmergencyPlyFile.GetEmergencyList(ref emergencyList))
            {
                return;
            }
            foreach (EmergencyModel emergency in emergencyList)
            {
                _xmlLocalEmergencyPlyFile.DeleteEmergencyById(emergency.EmergencyId);
            }
        }

        /// <summary>
        /// 删除本地尚未完成的下载命令（节目单、播放清单、播放方案）
        /// </summary>
        private void ClearDownloadCmd()
        {
            List<RequestCommand> cmdList = null;
            if (!_xmlLocalCmdFile.GetCommandList(ref cmdList))
            {
                return;
            }
            foreach (RequestCommand cmd in cmdList)
            {
                // PlaySchedule and PlayScheduleV15 also run DownloadPlaySchedule but are kept.
                if (cmd.CommandType == CmdTypes.DownLoadPlaySchedule || cmd.CommandType == CmdTypes.DownLoadPlaylist
                    || cmd.CommandType == CmdTypes.DownLoadPlayProgram)
                {
                    _xmlLocalCmdFile.DeleteCommandById(cmd.CommandId);
                }
            }
        }
        #endregion

        #region 需求码信息
        /// <summary>
        /// 设备码：当前的控制系统类型
        /// </summary>
        private void GetEquipCode(out string equipInfo)
        {
            equipInfo = _sysData.HwController.ToString();
        }

        /// <summary>
        /// 正在播放的节目："下载命令ID+节目名"；没有播放时为空
        /// </summary>
        private string GetPlayingProgramIDAndName()
        {
            if (_sysData.CurrentPlayingListPath == null || _sysData.CurrentPlayingListPath == "")
            {
                return "";
            }
            // Example: "123+ProgramA", from the last download command and schedule name.
            return _sysData.LastDownloadPlayProgramCmdID + "+" + _sysData.LastDownLoadSchName;
        }
        #endregion
    }
}
