using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HIKVStreamProtocol;
using Nova.Camera.Common;
using Nova.Camera.YiView;
using Nova.Camera.YiViewIpCameraLib;
using Nova.Control.DoubleBufferControl;
using Nova.Diagnostics;
using Nova.Net.Ftp;
using Nova.DrataVik.HIKVisionIpCamerAdapter;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 图片监控页：摄像头类型和摄像头列表、截图区域、最多保存的图片数。
    /// 按采集设置定时截取屏幕和摄像头图片，保存在采集目录中，并上传到设置的FTP地址。
    /// </summary>
    public partial class UC_CameraInfo : DoubleBufferUserControl
    {
        #region 私有变量
        /// <summary>
        /// 图片的文件名前缀与时间格式
        /// </summary>
        private const string ScreenPicPrefix = "Screen_";
        private const string CameraPicPrefix = "Camera";
        private const string PicTimeFormat = "yyyyMMddHHmmss";

        /// <summary>
        /// 采集设置
        /// </summary>
        private IpCameraCaptureInfo _captureInfo;

        /// <summary>
        /// 编辑中的摄像头列表
        /// </summary>
        private List<CameraInfo> _cameraInfoList = new List<CameraInfo>();

        /// <summary>
        /// 图片保存目录
        /// </summary>
        private string _captureDir;

        /// <summary>
        /// 操作日志及其锁
        /// </summary>
        private TextTraceSaver _traceSaver;
        private object _logLock;

        /// <summary>
        /// 界面语言
        /// </summary>
        private string _language;

        /// <summary>
        /// 采集定时器，及保护它和一次采集过程的锁
        /// </summary>
        private System.Threading.Timer _captureTimer;
        private readonly object _captureLock = new object();
        #endregion 私有变量

        /// <summary>
        /// 上传图片时是否启用SSL
        /// </summary>
        public bool _BEnableSsl;

        #region 事件
        /// <summary>
        /// 摄像头类型或摄像头列表改变事件
        /// </summary>
        public event EventHandler CameraInfoChangedEvent;

        /// <summary>
        /// 截图区域改变事件
        /// </summary>
        public event EventHandler ScreenCaptureInfoChangedEvent;

        /// <summary>
        /// 最多保存图片数改变事件
        /// </summary>
        public event EventHandler MaxSavePicCountChangedEvent;
        #endregion 事件

        #region 公开属性
        /// <summary>
        /// 心跳间隔(秒)
        /// </summary>
        public int HeartBeatInterval { get; set; }

        /// <summary>
        /// 摄像头类型(CameraTypeEnum 的数值)
        /// </summary>
        public int CameraType
        {
            get { return comboBox_cameraType.SelectedIndex; }
        }

        /// <summary>
        /// 摄像头列表
        /// </summary>
        public List<CameraInfo> CurrentCameraInfoList
        {
            get { return _cameraInfoList; }
        }

        /// <summary>
        /// 截图区域
        /// </summary>
        public ScreenInfo CurrentScreenRegion
        {
            get
            {
                ScreenInfo region = new ScreenInfo();
                region.X = (int)numericUpDown_regionX.Value;
                region.Y = (int)numericUpDown_regionY.Value;
                region.Width = (int)numericUpDown_regionWidth.Value;
                region.Height = (int)numericUpDown_regionHeight.Value;
                return region;
            }
        }

        /// <summary>
        /// 最多保存的图片数(0为不限)
        /// </summary>
        public int MaxSavePicCount
        {
            get { return (int)numericUpDown_maxPicCount.Value; }
        }

        /// <summary>
        /// 设置采集设置并显示
        /// </summary>
        public IpCameraCaptureInfo IniCameraCaptureInfo
        {
            set
            {
                _captureInfo = value;
                ShowCaptureInfo();
            }
        }
        #endregion 公开属性

        #region UC_CameraInfo 构造函数
        /// <param name="captureInfo">采集设置</param>
        /// <param name="captureDir">图片保存目录</param>
        /// <param name="configDir">配置目录</param>
        /// <param name="traceSaver">操作日志</param>
        /// <param name="logLock">操作日志锁</param>
        /// <param name="isEnableSsl">上传时是否启用SSL</param>
        /// <param name="language">界面语言，如"zh-CN"、"en"</param>
        public UC_CameraInfo(IpCameraCaptureInfo captureInfo, string captureDir, string configDir,
            TextTraceSaver traceSaver, object logLock, bool isEnableSsl, string language)
        {
            InitializeComponent();
            _captureDir = captureDir;
            _traceSaver = traceSaver;
            _logLock = logLock;
            _BEnableSsl = isEnableSsl;
            _language = language;
            IniCameraCaptureInfo = captureInfo;
            // 显示初始设置之后才关注类型的改变
            comboBox_cameraType.SelectedIndexChanged += new EventHandler(comboBox_cameraType_SelectedIndexChanged);
            ChangeCaptureInterval(captureInfo);
        }
        #endregion

        #region 采集
        /// <summary>
        /// 采集设置(周期、是否截图、是否拍照)改变后重新开始定时采集
        /// </summary>
        public void ChangeCaptureInterval(IpCameraCaptureInfo captureInfo)
        {
            _captureInfo = captureInfo;
            StartCapture();
        }

        /// <summary>
        /// 截图设置改变后重新开始定时采集
        /// </summary>
        public void screenShot_Changed()
        {
            StartCapture();
        }

        /// <summary>
        /// 停止采集；正在进行的一次采集完成后才返回
        /// </summary>
        public void CloseCamera()
        {
            lock (_captureLock)
            {
                if (_captureTimer != null)
                {
                    _captureTimer.Dispose();
                    _captureTimer = null;
                }
            }
        }

        /// <summary>
        /// 周期大于0且要截图或拍照时，每个周期采集一次；否则停止
        /// </summary>
        private void StartCapture()
        {
            IpCameraCaptureInfo info = _captureInfo;
            bool isCapture = info.IsScreenCapture || (info.IsEnableCameraCapture && info.IsCameraCapture);
            int period = (info.CaptureInterval > 0 && isCapture) ? info.CaptureInterval * 1000 : Timeout.Infinite;
            lock (_captureLock)
            {
                if (_captureTimer == null)
                {
                    _captureTimer = new System.Threading.Timer(CaptureTimer_Tick);
                }
                _captureTimer.Change(period, period);
            }
        }

        /// <summary>
        /// 上一次采集未完成或已停止采集时跳过
        /// </summary>
        private void CaptureTimer_Tick(object state)
        {
            if (!Monitor.TryEnter(_captureLock))
            {
                return;
            }
            IpCameraCaptureInfo info = _captureInfo;
            try
            {
                if (_captureTimer == null)
                {
                    return;
                }
                Directory.CreateDirectory(_captureDir);
                string time = DateTime.Now.ToString(PicTimeFormat);
                List<string> picList = new List<string>();
                if (info.IsScreenCapture)
                {
                    string picPath = Path.Combine(_captureDir, ScreenPicPrefix + time + ".jpg");
                    CaptureScreen(info.ScreenCaptureRegion, picPath);
                    picList.Add(picPath);
                }
                if (info.IsEnableCameraCapture && info.IsCameraCapture && info.CameraInfoList != null)
                {
                    for (int i = 0; i < info.CameraInfoList.Count; i++)
                    {
                        string picPath = Path.Combine(_captureDir, CameraPicPrefix + (i + 1).ToString() + "_" + time + ".jpg");
                        ICameraAdapter camera = CreateCameraAdapter((CameraTypeEnum)info.CameraType, info.CameraInfoList[i]);
                        if (camera != null && camera.Capture(picPath))
                        {
                            picList.Add(picPath);
                        }
                    }
                }
                DeleteOldPictures(info.MaxPicCount);
                foreach (string picPath in picList)
                {
                    UpLoadPicture(info, picPath);
                }
            }
            catch (Exception ex)
            {
                AddInfoToLog("图片采集或上传出现异常：" + ex.Message);
            }
            finally
            {
                Monitor.Exit(_captureLock);
            }
        }

        /// <summary>
        /// 截取屏幕区域，保存为JPEG
        /// </summary>
        private static void CaptureScreen(ScreenInfo region, string picPath)
        {
            using (Bitmap picture = new Bitmap(region.Width, region.Height))
            {
                using (Graphics graphics = Graphics.FromImage(picture))
                {
                    graphics.CopyFromScreen(region.X, region.Y, 0, 0, picture.Size);
                }
                // 经文件流保存：路径可含反斜杠，libgdiplus 不认这样的路径
                using (FileStream fs = File.Create(picPath))
                {
                    picture.Save(fs, ImageFormat.Jpeg);
                }
            }
        }

        /// <summary>
        /// 只保留最新的 maxPicCount 张图片(0为不限)
        /// </summary>
        private void DeleteOldPictures(int maxPicCount)
        {
            if (maxPicCount <= 0)
            {
                return;
            }
            string[] picFiles = Directory.GetFiles(_captureDir, "*.jpg");
            Array.Sort(picFiles, delegate (string a, string b) { return File.GetLastWriteTime(b).CompareTo(File.GetLastWriteTime(a)); });
            for (int i = maxPicCount; i < picFiles.Length; i++)
            {
                File.Delete(picFiles[i]);
            }
        }

        /// <summary>
        /// 上传图片到采集设置的FTP地址(未设置地址时不上传)，目录不存在时先逐级创建
        /// </summary>
        private void UpLoadPicture(IpCameraCaptureInfo info, string picPath)
        {
            if (info.UpLoadUri == null)
            {
                return;
            }
            FtpClient client = new FtpClient(info.UpLoadUri, Encoding.UTF8);
            client.UserName = info.UpLoadUserName;
            client.Password = info.UpLoadPwd;
            client.IsEnableSsl = _BEnableSsl;
            client.MakeDirectory();
            OperateRes res = (OperateRes)client.UploadFile(picPath, Path.GetFileName(picPath));
            AddInfoToLog("图片上传：" + Path.GetFileName(picPath) + " " + res);
        }

        /// <summary>
        /// 按摄像头类型创建摄像头
        /// </summary>
        private static ICameraAdapter CreateCameraAdapter(CameraTypeEnum cameraType, CameraInfo info)
        {
            switch (cameraType)
            {
                case CameraTypeEnum.YiView:
                    return new YiViewIpCameraAdapter(info as YiViewIpCameraInfo);
                case CameraTypeEnum.USB:
                    return new UsbCameraAdapter(info);
                case CameraTypeEnum.HiKVison:
                    return new HIKVisionIpCameraAdapter(info as HiKVisionIpCameraInfo);
                default:
                    return null;
            }
        }

        private void AddInfoToLog(string text)
        {
            lock (_logLock)
            {
                if (_traceSaver != null)
                {
                    _traceSaver.AddText(text);
                }
            }
        }
        #endregion 采集

        #region 界面
        /// <summary>
        /// 显示采集设置；可在其他线程调用
        /// </summary>
        private void ShowCaptureInfo()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(ShowCaptureInfo));
                return;
            }
            IpCameraCaptureInfo info = _captureInfo;
            comboBox_cameraType.SelectedIndex = info.CameraType;
            _cameraInfoList.Clear();
            if (info.CameraInfoList != null)
            {
                _cameraInfoList.AddRange(info.CameraInfoList);
            }
            RefreshCameraList();
            checkBox_cameraCapture.Checked = info.IsEnableCameraCapture && info.IsCameraCapture;
            checkBox_screenCapture.Checked = info.IsScreenCapture;
            label_captureInterval.Text = info.CaptureInterval.ToString();
            if (info.ScreenCaptureRegion != null)
            {
                numericUpDown_regionX.Value = info.ScreenCaptureRegion.X;
                numericUpDown_regionY.Value = info.ScreenCaptureRegion.Y;
                numericUpDown_regionWidth.Value = info.ScreenCaptureRegion.Width;
                numericUpDown_regionHeight.Value = info.ScreenCaptureRegion.Height;
            }
            numericUpDown_maxPicCount.Value = info.MaxPicCount;
        }

        private void RefreshCameraList()
        {
            listBox_camera.Items.Clear();
            foreach (CameraInfo info in _cameraInfoList)
            {
                listBox_camera.Items.Add(info.ID + ":" + info.Port.ToString());
            }
        }

        /// <summary>
        /// 换了摄像头类型，原列表中的摄像头不再适用
        /// </summary>
        private void comboBox_cameraType_SelectedIndexChanged(object sender, EventArgs e)
        {
            _cameraInfoList.Clear();
            RefreshCameraList();
        }

        /// <summary>
        /// 打开所选类型的摄像头设置窗口；网络摄像头点确定后加入列表，USB摄像头预览后加入列表
        /// </summary>
        private void crystalButton_addCamera_Click(object sender, EventArgs e)
        {
            CameraTypeEnum cameraType = (CameraTypeEnum)comboBox_cameraType.SelectedIndex;
            ICameraAdapter camera;
            switch (cameraType)
            {
                case CameraTypeEnum.YiView:
                    camera = new YiViewIpCameraAdapter(new YiViewIpCameraInfo("", 0, "", "", "", 0));
                    break;
                case CameraTypeEnum.USB:
                    camera = new UsbCameraAdapter(new CameraInfo("USB" + (_cameraInfoList.Count + 1).ToString(), 0));
                    break;
                case CameraTypeEnum.HiKVison:
                    camera = new HIKVisionIpCameraAdapter(new HiKVisionIpCameraInfo("", 0, "", "", "", StreamTransType.TCP));
                    break;
                default:
                    return;
            }
            string langFile = SysConfig.LangPath + _language + "\\NovaNebulaTC." + _language + ".resources";
            using (Frm_cameraSettings frm = new Frm_cameraSettings(cameraType, camera,
                Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), langFile, _language))
            {
                DialogResult res = frm.ShowDialog(this.ParentForm);
                CameraInfo info = cameraType == CameraTypeEnum.USB ? camera.CameraInfo : frm.CurrentCameraInfo;
                if (info != null && (res == DialogResult.OK || cameraType == CameraTypeEnum.USB))
                {
                    _cameraInfoList.Add(info);
                    RefreshCameraList();
                }
            }
        }

        private void crystalButton_deleteCamera_Click(object sender, EventArgs e)
        {
            if (listBox_camera.SelectedIndex >= 0)
            {
                _cameraInfoList.RemoveAt(listBox_camera.SelectedIndex);
                RefreshCameraList();
            }
        }

        private void crystalButton_cameraOK_Click(object sender, EventArgs e)
        {
            if (CameraInfoChangedEvent != null)
            {
                CameraInfoChangedEvent(this, EventArgs.Empty);
            }
        }

        private void crystalButton_regionOK_Click(object sender, EventArgs e)
        {
            if (ScreenCaptureInfoChangedEvent != null)
            {
                ScreenCaptureInfoChangedEvent(this, EventArgs.Empty);
            }
        }

        private void crystalButton_maxPicCountOK_Click(object sender, EventArgs e)
        {
            if (MaxSavePicCountChangedEvent != null)
            {
                MaxSavePicCountChangedEvent(this, EventArgs.Empty);
            }
        }
        #endregion 界面
    }
}
