//****************************************对终端信息的设置**********************************
using System;
using System.Collections.Generic;
using Nova.DrataVik.Common;
using System.Windows.Forms;
using Nova.Systems;
using Nova.Class;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 终端配置参数类
    /// </summary>
    [Serializable]
    public class SysConfig
    {
        #region 属性

        /// <summary>
        /// 界面语言
        /// </summary>
        public string Language = "zh-CN";

        /// <summary>
        /// 软件运行路径
        /// </summary>
        public readonly static string ApplicationPath = Application.StartupPath;
        /// <summary>
        /// Static field initializers run in the order they are written, so ApplicationPath must
        /// stay declared above this line; if it moved below, this concatenation would see null and
        /// yield only "\Lang\". Application.StartupPath carries no trailing separator, so the
        /// leading backslash is needed, and the trailing one lets a file name be appended directly.
        /// Being static, this path and the two fields around it are not part of a serialized
        /// SysConfig instance; they are recomputed from the running executable's folder in every
        /// process, so a saved configuration carries no stale location from another machine.
        /// </summary>
        public readonly static string LangPath = ApplicationPath + "\\Lang\\";
        /// <summary>
        /// This is a display label, not a culture name, so it is never in the same form as the
        /// Language field's "zh-CN" default. Comparisons between the two need to account for that
        /// difference rather than treating one as a value of the other.
        /// </summary>
        public readonly static string DEFAULT_lANGUAGE = "内置中文<built-in Chinese>";

        /// <summary>
        /// 是否锁定终端
        /// </summary>
        public bool lockUnlockTC = false;
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string WebUrl = "203.0.113.10";

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserIdentifier = "Cloud";
        /// <summary>
        /// 是否使用代理
        /// </summary>
        public bool IsUseProxy = false;
        /// <summary>
        /// 代理服务器地址
        /// </summary>
        public string ProxyUrl = "";

        /// <summary>
        /// 代理服务器端口
        /// </summary>
        public int ProxyPort = 0;

        /// <summary>
        /// 心跳间隔
        /// </summary>
        public int HeartBeatInterval = 300;

        /// <summary>
        /// 用户口令
        /// </summary>
        public string Password = "<password>";
        /// <summary>
        /// 硬件类型
        /// </summary>
        public int HwController = 2;
        /// <summary>
        /// 终端MAC地址
        /// </summary>
        public string MacAddress = "";

        /// <summary>
        /// 操作日志保存方式
        /// </summary>
        public int OpereteLogSaveType = 2;

        /// <summary>
        /// 播放日志保存方式
        /// </summary>
        public int PlayLogSaveType = 2;

        /// <summary>
        /// 上次下载节目成功的命令ID
        /// </summary>
        public int LastDownloadPlayProgramCmdID = -1;

        /// <summary>
        /// 心跳重试次数
        /// </summary>
        public int CmdRetryTime = 3;
        /// <summary>
        /// 心跳重试间隔(秒)
        /// </summary>
        public int CmdRetryInterval = 5;

        /// <summary>
        /// 是否启用Https协议
        /// </summary>
        public bool IsEnableSsl = true;

        //*******hwHelper用到的参数

        public ITemerAndHumiditySensor iTemerAndHumiditySensor = null;
        /// <summary>
        /// 是否读取终端的屏信息
        /// </summary>
        public bool IsReadMonitorInfo = true;

        //******** 软件升级参数

        /// <summary>
        /// 是否更新屏个数和屏信息
        /// </summary>
        public bool IsUpdateScrInfo = false;

        /// <summary>
        /// 软件升级信息
        /// </summary>
        public UpdateInfoStruct UpdateInfo;

        //**************** 下载统计信息参数

        public DateTime LastDownLoadStartTime;
        /// <summary>
        /// DateTime is a value type, so this and the other uninitialised DateTime fields are never
        /// null; until assigned they hold DateTime.MinValue, which readers must treat as "no
        /// download has finished yet". The start and end times are set separately, so an end
        /// earlier than the start can simply mean a download began and has not completed.
        /// </summary>
        public DateTime LastDownLoadEndTime;

        /// <summary>
        /// Defaults to an empty string rather than null, unlike MediaDownLoadPath and
        /// DviEncryptStatusChangeTime, which stay null until set; callers can test this one with a
        /// length check without a null guard.
        /// </summary>
        public string DownloadPeriod = "";

        //**************** 播放节目相关参数

        public string downLoadDir = "";

        /// <summary>
        /// 媒体资源下载路径
        /// </summary>
        public string MediaDownLoadPath;

        /// <summary>
        /// 当前播放的列表
        /// </summary>         
        public string CurrentPlayingListPath = "";

        //******************** 上传统计信息相关参数

        public DateTime LastUpLoadStartTime;
        /// <summary>
        /// Same rule as the download pair: DateTime.MinValue until the first upload ends, and an
        /// end earlier than LastUpLoadStartTime can mean an upload is still running or failed
        /// before finishing.
        /// </summary>
        public DateTime LastUpLoadEndTime;

        //********************  更新

        /// <summary>
        /// 是否更新软件版本
        /// </summary>
        public bool IsUpdateSoftwareVersion = false;

        //******************** 终端屏幕信息

        /// <summary>
        /// 屏幕信息及节目信息
        /// </summary>      
        public List<ScreenInfo> ScreenList = new List<ScreenInfo>();

        //**************** 终端播放器参数
        public PlaySetting PlayerProperty = new PlaySetting();

        /// <summary>
        /// 导入该路径下的节目
        /// </summary>
        public string ImportPlayProgramMediaDir = "";

        /// <summary>
        /// 按照服务器的时间校准终端的时间(这么做的目的是防止用户恶意修改时间)
        /// </summary>
        public bool IsTimeSync = true;

        /// <summary>
        /// 导入节目的时候是否直接覆盖已存在的节目(默认为是)
        /// </summary>
        public bool IsImportOverWrite = true;

        /// <summary>
        /// 是否需要更新服务器设置的摄像头信息参数IsUpdateCameraInfo
        /// </summary>
        public bool IsUpdateCameraInfo = false;

        /// <summary>
        /// 摄像头采集参数设置
        /// </summary>
        public IpCameraCaptureInfo CameraCaptureInfo;

        /// <summary>
        /// 屏幕编码状态改变时间
        /// </summary>
        public string DviEncryptStatusChangeTime;

        /// <summary>
        /// 是否更新服务器要求终端设置的分辨率
        /// </summary>
        public bool IsUpdateScrResolution = false;

        /// <summary>
        /// 是否定时自动关机
        /// </summary>
        public bool IsCloseAtTime = false;

        /// <summary>
        /// 定时关机时间
        /// </summary>
        public TimeSpan CloseTime = new TimeSpan(22, 0, 0);

        /// <summary>
        /// 输出控制卡的编码设置
        /// </summary>
        public int DviEncryptStatus = -1;

        /// <summary>
        /// 最后一次心跳时间
        /// </summary>
        public DateTime LastHeartBeatTime;

        /// <summary>
        /// 合并的下载日程的执行时间
        /// </summary>
        public DateTime LastMergedSchExecuteDate;

        /// <summary>
        /// 合并的下载日程的发布时间
        /// </summary>
        public DateTime LastMergedSchPublischDate;

        /// <summary>
        /// 最近最一次下载的定时开关机日程的名称
        /// </summary>
        public string LastDownLoadSchName = "";

        /// <summary>
        /// 最后一次上传的报警时间
        /// </summary>
        public DateTime LastAlarmTime;

        /// <summary>
        /// VPNUri: the server's address inside the VPN, where the heartbeat goes while bConnectionVPN is set
        /// </summary>
        public string VPNUri = "10.0.0.254";

        /// <summary>
        /// 是否连接了VPN
        /// </summary>
        public bool bConnectionVPN = false;

        #region CNTV

        #region DVIEncrySet

        /// <summary>
        /// DVI加密时所用闪存的com端口
        /// </summary>
        public string Port = "";
        /// <summary>
        /// 字分辨率
        /// </summary>
        public string Resolution = "";
        /// <summary>
        /// DVI输入端子
        /// </summary>
        public string InputSource = "";
        /// <summary>
        /// 波特率
        /// </summary>
        public string Baud = "";
        #endregion

        #region VideoSwitchSet

        /// <summary>
        /// 视频切换是否启用
        /// </summary>
        public bool bEnableVideoSwitch = false;

        #endregion

        #region TimAnCard

        /// <summary>
        /// 天敏视频采集卡是否启用
        /// </summary>
        public bool bEnableTianMinCard = false;

        #endregion


        #region EnvironmentVar

        /// <summary>
        /// 智能控制部分的设备类型
        /// </summary>
        public VideoDevType DevType = VideoDevType.None;

        /// <summary>
        /// 视频信号输入设备
        /// </summary>
        public string videoDevice = "";

        /// <summary>
        /// 视频信号输入端子
        /// </summary>
        public string videoInput = "";

        /// <summary>
        /// 通道
        /// </summary>
        public int channel = 0;

        #endregion

        #region LIGHTSOUNDSCH

        /// <summary>
        /// 亮度范围0-255
        /// </summary>
        public string Brightness = "255";

        /// <summary>
        /// 启停屏开关机设置
        /// </summary>
        public string switchLed = "";

        /// <summary>
        /// 屏的显示模式设置
        /// </summary>
        public string displayMode = "0";

        /// <summary>
        /// 亮度日程设置
        /// </summary>
        public string lightSchSetStr = "";

        /// <summary>
        /// 音量日程设置
        /// </summary>
        public string soundSchSetStr = "";

        #endregion

        /// <summary>
        /// 接收过来的报警参数
        /// </summary>
        public string MonitorAlarmParams = "";

        #endregion


        #region 节目上传拆分成文件夹上传参数

        /// <summary>
        /// 上传节目到服务器
        /// </summary>
        public string UploadDir = "";

        /// <summary>
        /// 是否启用播放日志上传
        /// </summary>
        public bool PlayLogUploadState = true;

        /// <summary>
        /// 媒体资源清除方式
        /// </summary>
        public ClearMediaTypes ClearMediaType = ClearMediaTypes.oneMonthe;

        #endregion


        #region 时区变更及终端重启日志上传参数

        /// <summary>
        /// 服务器时区
        /// </summary>
        public string ServerTimeZone = "76*北京,重庆,香港特别行政区,乌鲁木齐*+08:00";

        /// <summary>
        /// 终端时区
        /// </summary>
        public string TcTimeZone = "76*北京,重庆,香港特别行政区,乌鲁木齐*+08:00";

        /// <summary>
        /// 当前时区信息
        /// </summary>
        public TimeZoneInformation CurrentTimeZoneInfo;

        /// <summary>
        /// 服务器时区改变值(min)
        /// </summary>
        public int ServerTimeZoneChangeValue = 480;

        /// <summary>
        /// 终端机器上的时区改变值(Min)
        /// </summary> 
        public int TcTimeZoneChangeValue = 480;

        /// <summary>
        /// 是否定时自动重启
        /// </summary>
        public bool IsEnableAutoReStart = false;

        /// <summary>
        /// 定时重启时间
        /// </summary>
        public TimeSpan ReStartTime = new TimeSpan(22, 0, 0);

        #endregion

        #region 同步下载媒体资源

        /// <summary>
        /// 启用同步下载媒体资源
        /// 用来确认是否需要通知服务器清除已过期/超时的媒体资源
        /// </summary>
        public bool IsEnableSyncMedia = false;

        /// <summary>
        /// 心跳发送的服务器协议版本
        /// </summary>
        public string ServerProtocolVer = "";

        /// <summary>
        /// 最后一次成功设置的分辨率的MD5码
        /// </summary>
        public string LedScreenInfoMD5Code = "";

        //************************ 导出统计信息时的参数

        /// <summary>
        /// 下一次上传监控信息的时间
        /// </summary>
        public DateTime NextUploadMonitorTime;

        /// <summary>
        /// 最近一次的报警信息
        /// </summary>
        public List<AlarmInfo> LastAlarmInfoList;

        /// <summary>
        /// 确保监控信息每次只上传一次
        /// </summary>
        public bool IsUploadMonitorInfo = false;

        /// <summary>
        /// 确保终端报警信息每次只上传一次
        /// </summary>
        public bool IsUploadAlarmInfo = false;
        #endregion

        #endregion

    }
}
