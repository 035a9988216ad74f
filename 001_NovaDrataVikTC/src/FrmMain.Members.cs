using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Nova.Assistant;
using Nova.Diagnostics;
using Nova.DrataVik.Common;
using Nova.DrataVik.ConfigParser;
using Nova.DrataVik.MarsSite;
using Nova.DrataVik.Player;
using Nova.Hardware;
using Nova.Hook;
using Nova.LCT.TemAndHumReader;
using Nova.Runtime.Serialization;

namespace Nova.DrataVik.TC
{
    public partial class FrmMain
    {
        #region 路径
        /// <summary>
        /// 配置文件及其备份（保存在ConfigDir下，重启后仍在）；凡由ConfigDir得出的路径都是实例字段，
        /// 因为分部类中静态字段的初始化顺序不确定
        /// </summary>
        private readonly string ConfigPath = Path.Combine(ConfigDir, "config.xml");
        /// <summary>
        /// The backup copy sits in ConfigDir\Backup\config.xml.
        /// </summary>
        private readonly string BackupConfigPath = Path.Combine(Path.Combine(ConfigDir, "Backup"), "config.xml");

        /// <summary>
        /// 本地命令、回复、需求码文件
        /// </summary>
        private readonly string XmlLocalCommandPath = Path.Combine(ConfigDir, "LocalCommand.xml");
        private readonly string XmlLocalReplyCmdPath = Path.Combine(ConfigDir, "LocalReplyCommand.xml");
        private readonly string XmlLocalDemandTypePath = Path.Combine(Path.Combine(ConfigDir, "Demand"), "LocalDemandType.xml");

        /// <summary>
        /// 本地紧急插播清单文件
        /// </summary>
        private readonly string EmergenctPlayListFile = Path.Combine(ConfigDir, "EmergencyPlayList.xml");

        /// <summary>
        /// 操作日志目录（与Program的启动日志同在我的文档\NovaNebulaTC\Log下），上传当天日志时的副本目录
        /// </summary>
        private static readonly string LogPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "NovaNebulaTC"), "Log");
        /// <summary>
        /// Static is fine here: these paths depend only on Environment and Application, not
        /// ConfigDir.
        /// </summary>
        private static readonly string LogPathTempDir = Path.Combine(LogPath, "Temp");

        /// <summary>
        /// 更新程序所在目录（与TC安装目录并列，更新时TC目录被整个替换）、更新程序、与更新程序交换信息的文件、更新文件的下载目录
        /// </summary>
        private static readonly string UpdateSoftwareDir = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "Update");
        private static readonly string UpdateSoftwarePath = Path.Combine(UpdateSoftwareDir, "UpdateDrataVikTC.exe");
        private static readonly string UpdateSoftwareConfigPath = Path.Combine(UpdateSoftwareDir, "UpdateConfigInfo");
        private static readonly string TempDirectoryPath = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "MarsSite_temp");

        /// <summary>
        /// 播放日志上传的临时目录、截图目录、压缩后的点检和屏体信息文件、监控配置文件
        /// </summary>
        private readonly string PlayLogTempDir = Path.Combine(ConfigDir, "PlayLogTemp");
        private readonly string CameraCaptureDestDir = Path.Combine(ConfigDir, "CameraCapture");
        private readonly string ZipDetectPointFilePath = Path.Combine(ConfigDir, "DetectPoint.zip");
        private readonly string ZipScreenInfoFilePath = Path.Combine(ConfigDir, "ScreenInfo.zip");
        private readonly string MonitorConfigFile = Path.Combine(ConfigDir, "MonitorConfig.xml");

        /// <summary>
        /// 安装目录下的产品信息文件、软件狗、控制器服务程序
        /// </summary>
        private static readonly string PRODUCT_INFOFILE = Path.Combine(Application.StartupPath, "ProductInfo.xml");
        private static readonly string SoftwareDogPath = Path.Combine(Application.StartupPath, "NovaSoftwareDog.exe");
        private readonly string ServerPath = Path.Combine(Application.StartupPath, "LCTServerProvider.exe");
        private readonly string MarsServerFileName = Path.Combine(Application.StartupPath, "MarsServerProvider.exe");

        /// <summary>
        /// 下载目录下的工作目录，由InitialWorkPath根据_sysData.MediaDownLoadPath设置
        /// </summary>
        private string _listDestDir;
        /// <summary>
        /// These are rebuilt by InitialWorkPath whenever MediaDownLoadPath changes.
        /// </summary>
        private string PlayListDestDir;
        private string PgstDir;
        private string PlayingProgDir;
        private string _playLogPath;
        #endregion

        #region 常量
        /// <summary>
        /// 开机自启动项名称，也是默认下载目录名；旧版本的自启动项名称
        /// </summary>
        private const string RegistryName = "NovaNebulaTC";
        private const string OldRegName = "MarsSite";

        private const string LCTServerProcessName = "LCTServerProvider";
        private const string MarsServerProcessName = "MarsServerProvider";
        private const string TASKMGR_NAME = "taskmgr.exe";
        private const string VpnName = "NovaNebulaVPN";

        private const string LogNameFormat = "yyyy-MM-dd";
        private const string OpereteLogPostFix = ".log";
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
        private const string PlayListFilter = "*.xml";
        private const string ScreenFolderPreFix = "Screen";
        private const string LogFilePostfix = ".plylog";

        /// <summary>
        /// 服务器上的播放日志、图片、系统日志目录名
        /// </summary>
        private const string LogInSeverDirName = "PlayLog";
        private const string PicInSeverDirName = "Picture";
        private const string SysLogDirInServer = "SysLog";

        /// <summary>
        /// 查询定时器间隔（毫秒）；更新重试间隔（秒）
        /// </summary>
        private const int QueryTimerInterval = 5000;
        private const int UpDateSoftwareRetryInterval = 1800;
        /// <summary>
        /// The Windows message sent when a device such as a USB disk is added or removed.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;

        private static readonly string DebugInfoHead = AppDomain.CurrentDomain.FriendlyName + "--FrmMain:>>>>";

        /// <summary>
        /// 窗口标题，也作为当前版本显示；产品信息文件可改写
        /// </summary>
        private string FormTitle = "Nebula终端主控软件 V" + Application.ProductVersion;
        #endregion

        #region 配置与本地文件
        private SysConfig _sysData;
        private DataAccessor _accessor;
        private DataAccessor _backupAccessor;
        private bool _bTerminalTransfered;
        private XmlLocalCommandFile _xmlLocalCmdFile;
        private XmlLocalDemandTypeListFile _xmlLocalDemandTypeFile;
        private XmlLocalReplyCmdFile _xmlLocalReplyCmdFile;
        private EmergencyPlayParser _xmlLocalEmergencyPlyFile;
        /// <summary>
        /// Items carried by the last heartbeat request are held here until its response shows
        /// whether the server got them.
        /// </summary>
        private List<ReplyCommand> _lastBeingSendedReplyCmdList = new List<ReplyCommand>();
        private List<DemandTypeModel> _lastBeingSendedDemandList = new List<DemandTypeModel>();
        #endregion

        #region 语言
        private Hashtable _infoTable;
        private Hashtable _studioLangInfoTable;
        private Hashtable _alarmInfoTable;
        private List<string> _languageList = new List<string>();
        #endregion

        #region 心跳
        private HeartBeater _heartBeater;
        private HeartBeaterRequestParser _heartBeatRequestProtocolParser;
        private PhpConfigParser _phpConfigParser = new PhpConfigParser();
        private SysErrorCode _heartBeatRes;
        private bool _bHeartBeatCommunicateOk;
        /// <summary>
        /// Non-null while a server migration is in progress. It is cleared when the migration
        /// succeeds or is abandoned.
        /// </summary>
        private RequestCommand _curConfigCmd;
        private int _migrationFailCount;
        private string _localIp = "";
        #endregion

        #region 调试模式
        private bool _bDebugMode;
        private string _debugMacAdress;
        private string _debugPwd = "novadebug";
        private int _currentDebugPwdIndex;
        private bool _bCaptureDebugPwd;
        #endregion

        #region 硬件与监控
        private ComputerStatus _computerStatus = new ComputerStatus();
        private MEMORYSTATUS _memoryInfo;
        private IHwHelper _iHwHelper;
        private bool _readStatusRes;
        private DateTime _lastStatusTime;
        private int _startMonitorRes;
        private int _connectEquipProxyResult;
        private HumitureReader _humReader;
        private MonitoredSoftware _monitorSoftware;
        #endregion

        #region 日志与定时器
        private TextTraceSaver _traceSaver;
        private object _operareLogLockObj = new object();
        private string _logName;
        private System.Windows.Forms.Timer _newLogTimer;
        private System.Windows.Forms.Timer _queryTimer;
        private System.Threading.Timer _reConnectTimer;
        #endregion

        #region 播放与下载
        private PlayHelper _playHelper;
        private Nova.Players.MediaItemPlayerMonitor _mediaItemPlayerMonitor;
        private Uri _playProgramInfoUri;
        private string _userName;
        private string _password;
        private Nova.Zip.ZipFile _zipFile = new Nova.Zip.ZipFile();
        private List<BrightnessScheduleInfo> _brightnessScheduleInfoList;
        private BrightnessScheduleParser _brightnessScheduleParser;
        private List<VolumeInfo> _volumeScheduleExecuteInfoList;
        private VolumeScheduleParser _volumeScheduleParser;
        #endregion

        #region 状态标志
        private bool _bDownLoadPlayList;
        private bool _bUpdate;
        private bool _bSoftwareClose;
        private bool _bExceptionStart;
        private bool _bReadMacSucceed;
        private bool _bStopPlay;
        private bool _bShowProgress;
        private bool _bSedingEmail;
        #endregion

        #region 页面与窗口
        private UC_TerminateInfo _ucTerminateInfo;
        private UC_DownLoadPlaylist _ucDownLoadPlaylist;
        private UC_DownLoadPlayProgram _ucDownLoadPlayProgram;
        private UC_UpLoadLog _ucUpLoadLog;
        private UC_UpdateInfo _ucUpdateInfo;
        private UC_ScreenConfig _ucScreenConfig;
        private UC_CameraInfo _ucCameraInfo;
        private UC_ConfigTerminate _ucConfigTerminate;
        private ProgressFrm progressFrm;
        private ToolTipWindow _toolTip_Mouse;
        #endregion

        #region 锁定、VPN、邮件
        private KeyboardMouseHook _hook = new KeyboardMouseHook();
        /// <summary>
        /// taskmgr.exe is held open with no sharing while the terminal is locked. Closing the
        /// stream releases it.
        /// </summary>
        private FileStream _taskMgrStream;
        private Nova.Net.VPNHelper _vpnHelper;
        private VpnConnectStatus _vpnConnectStatus;
        private System.Net.Mail.SmtpClient _mailSender;
        #endregion
    }
}
