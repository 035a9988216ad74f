using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.Control.DoubleBufferControl;
using Nova.Hardware;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 终端配置页：服务器地址、用户标识、密码、HTTPS、代理、VPN、心跳间隔、MAC地址、下载路径、控制系统、
    /// 日志保存方式、定时关机、时间同步和界面语言。点击应用后由 TerminateConfigInfoChangedEvent 的处理者读取各属性。
    /// </summary>
    public partial class UC_ConfigTerminate : DoubleBufferUserControl
    {
        #region 私有变量
        /// <summary>
        /// 终端配置(调用者的对象)。只有语言选择直接写入它的 Language，其余设置由调用者在应用时读取属性
        /// </summary>
        private SysConfig _sysData;
        #endregion 私有变量

        #region 事件
        /// <summary>
        /// 点击应用，配置信息改变事件
        /// </summary>
        public event EventHandler TerminateConfigInfoChangedEvent;

        /// <summary>
        /// 选择了另一种语言，新语言已写入 SysConfig.Language
        /// </summary>
        public event EventHandler LanguageChangedEvent;

        /// <summary>
        /// 更新显示屏信息事件
        /// </summary>
        public event EventHandler UpdateScreenInfoEvent;

        /// <summary>
        /// 更新监控配置信息事件
        /// </summary>
        public event EventHandler UpdateMonitorConfigEvent;

        /// <summary>
        /// 锁定终端事件
        /// </summary>
        public event EventHandler LockEvent;
        #endregion 事件

        #region 公开属性
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string WebUri
        {
            get { return textBox_webUri.Text.Trim(); }
        }

        /// <summary>
        /// 用户标识
        /// </summary>
        public string UserIdentifier
        {
            get { return textBox_userIdentifier.Text.Trim(); }
        }

        /// <summary>
        /// 用户口令
        /// </summary>
        public string Password
        {
            // Not trimmed, unlike the other text fields, so leading and trailing spaces stay part
            // of the password.
            get { return textBox_password.Text; }
        }

        /// <summary>
        /// 终端MAC地址
        /// </summary>
        public string MacAddress
        {
            get { return comboBox_macAddress.Text; }
        }

        /// <summary>
        /// 媒体资源下载路径
        /// </summary>
        public string MediaDownLoadPath
        {
            get { return textBox_downloadPath.Text.Trim(); }
        }

        /// <summary>
        /// 心跳间隔(秒)，超出范围的值取最近的边界；可在其他线程设置
        /// </summary>
        public int HeartInterval
        {
            get { return (int)numericUpDown_heartInterval.Value; }
            set
            {
                if (InvokeRequired)
                {
                    // Re-runs the setter on the UI thread and returns at once, so the new value is
                    // not yet shown when the caller goes on.
                    BeginInvoke(new MethodInvoker(delegate { HeartInterval = value; }));
                    return;
                }
                // NumericUpDown.Value throws when given a value outside Minimum..Maximum, so the
                // value is clamped first. A value below Minimum becomes Minimum, and one above
                // Maximum becomes Maximum.
                numericUpDown_heartInterval.Value = Math.Min(Math.Max(value, numericUpDown_heartInterval.Minimum), numericUpDown_heartInterval.Maximum);
            }
        }

        /// <summary>
        /// 是否使用代理
        /// </summary>
        public bool IsUseProxy
        {
            get { return checkBox_useProxy.Checked; }
        }

        /// <summary>
        /// 代理服务器地址
        /// </summary>
        public string ProxyIp
        {
            get { return textBox_proxyIp.Text.Trim(); }
        }

        /// <summary>
        /// 代理服务器端口
        /// </summary>
        public int ProxyPort
        {
            get { return (int)numericUpDown_proxyPort.Value; }
        }

        /// <summary>
        /// 是否启用Https协议
        /// </summary>
        public bool IsEnableSsl
        {
            get { return checkBox_enableSsl.Checked; }
        }

        /// <summary>
        /// 是否连接VPN
        /// </summary>
        public bool bConnectionVPN
        {
            get { return checkBox_connectionVPN.Checked; }
        }

        /// <summary>
        /// 是否与服务器同步时间
        /// </summary>
        public bool IsTimeSync
        {
            get { return checkBox_timeSync.Checked; }
        }

        /// <summary>
        /// 是否定时关机
        /// </summary>
        public bool IsCloseAtTime
        {
            get { return checkBox_closeAtTime.Checked; }
        }

        /// <summary>
        /// 定时关机时间
        /// </summary>
        public TimeSpan CloseTime
        {
            get { return dateTimePicker_closeTime.Value.TimeOfDay; }
        }

        /// <summary>
        /// 控制系统：第一项为1(N200)，第二项为2
        /// </summary>
        public HwControllerType HwController
        {
            // Items map to 1 and 2 by position. With nothing selected the index is -1, which gives
            // 0.
            get { return (HwControllerType)(comboBox_hwController.SelectedIndex + 1); }
        }

        /// <summary>
        /// 操作日志保存时间
        /// </summary>
        public OpereteLogSaveTime OperateLogSaveType
        {
            // The combo item order must match the enum values. With nothing selected this casts
            // -1.
            get { return (OpereteLogSaveTime)comboBox_operateLogSaveType.SelectedIndex; }
        }

        /// <summary>
        /// 播放日志保存方式
        /// </summary>
        public PlayLogSaveType PlayLogSaveType
        {
            get { return (PlayLogSaveType)comboBox_playLogSaveType.SelectedIndex; }
        }

        /// <summary>
        /// MAC地址是否只能从列表中选择(调试模式下可输入)
        /// </summary>
        public bool IsMacComboReadonly
        {
            set { comboBox_macAddress.DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        /// <summary>
        /// 心跳间隔是否可以修改(调试模式下可修改)
        /// </summary>
        public bool IsHeartBeatPeriodCanChange
        {
            set { numericUpDown_heartInterval.Enabled = value; }
        }
        #endregion 公开属性

        #region UC_ConfigTerminate 构造函数
        /// <param name="sysData">终端配置</param>
        /// <param name="macList">本机的MAC地址列表</param>
        /// <param name="languageList">可选语言，形如"English(en)"，以及 SysConfig.DEFAULT_lANGUAGE</param>
        public UC_ConfigTerminate(SysConfig sysData, List<string> macList, List<string> languageList)
        {
            InitializeComponent();
            _sysData = sysData;

            UpConfig(sysData.WebUrl, sysData.Password, sysData.UserIdentifier, sysData.IsEnableSsl);
            checkBox_useProxy.Checked = sysData.IsUseProxy;
            textBox_proxyIp.Text = sysData.ProxyUrl;
            // Set without clamping, unlike HeartInterval below, so a stored port outside the
            // control's range throws here.
            numericUpDown_proxyPort.Value = sysData.ProxyPort;
            checkBox_connectionVPN.Checked = sysData.bConnectionVPN;
            // Goes through the clamping setter. The control has no handle yet, so no invoke is
            // needed and the value is set at once.
            HeartInterval = sysData.HeartBeatInterval;

            // 配置中的MAC地址不在本机列表中时(例如换了网卡)也列出，应用时才不会被改掉
            comboBox_macAddress.Items.AddRange(macList.ToArray());
            if (sysData.MacAddress != "" && !comboBox_macAddress.Items.Contains(sysData.MacAddress))
            {
                comboBox_macAddress.Items.Add(sysData.MacAddress);
            }
            // An empty configured MAC was not added to the list, so it matches nothing and the
            // fallback below takes the first local address. With no addresses at all, nothing is
            // selected.
            comboBox_macAddress.SelectedItem = sysData.MacAddress;
            if (comboBox_macAddress.SelectedIndex < 0 && comboBox_macAddress.Items.Count > 0)
            {
                comboBox_macAddress.SelectedIndex = 0;
            }

            textBox_downloadPath.Text = sysData.MediaDownLoadPath;
            // The stored value must be 1 or 2 to select an item. 0 gives -1 (no selection), and
            // other values make SelectedIndex throw.
            comboBox_hwController.SelectedIndex = sysData.HwController - 1;
            // Used directly as an index, so it must be -1 or within the item count, or
            // SelectedIndex throws.
            comboBox_operateLogSaveType.SelectedIndex = sysData.OpereteLogSaveType;
            comboBox_playLogSaveType.SelectedIndex = sysData.PlayLogSaveType;
            checkBox_closeAtTime.Checked = sysData.IsCloseAtTime;
            // Only the time of day is read back. A CloseTime of 24 hours or more rolls into the
            // next day; for example, 25:00 shows and is returned as 01:00.
            dateTimePicker_closeTime.Value = DateTime.Today + sysData.CloseTime;
            checkBox_timeSync.Checked = sysData.IsTimeSync;

            comboBox_language.Items.AddRange(languageList.ToArray());
            // No break, so if two items give the same code the last one is selected. If none
            // match, no language is selected.
            foreach (string language in languageList)
            {
                if (GetLanguageCode(language) == sysData.Language)
                {
                    comboBox_language.SelectedItem = language;
                }
            }
            // 初始选择之后才关注语言的改变
            comboBox_language.SelectedIndexChanged += new EventHandler(comboBox_language_SelectedIndexChanged);
        }
        #endregion

        #region UpConfig 更新服务器设置的显示
        /// <summary>
        /// 更新界面上显示的服务器地址、口令、用户标识和HTTPS设置；可在其他线程调用
        /// </summary>
        public void UpConfig(string webUrl, string password, string userIdentifier, bool isEnableSsl)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(delegate { UpConfig(webUrl, password, userIdentifier, isEnableSsl); }));
                return;
            }
            textBox_webUri.Text = webUrl;
            textBox_password.Text = password;
            textBox_userIdentifier.Text = userIdentifier;
            checkBox_enableSsl.Checked = isEnableSsl;
        }
        #endregion

        #region GetLanguageCode 由语言列表项得到语言名
        /// <summary>
        /// 语言列表项形如"English(en)"，取括号中的语言名；内置中文项为"zh-CN"
        /// </summary>
        private static string GetLanguageCode(string languageItem)
        {
            if (languageItem == SysConfig.DEFAULT_lANGUAGE)
            {
                return "zh-CN";
            }
            // Example: "English(en)" has '(' at 7, so start is 8 and the length is 11 - 8 - 1 = 2,
            // giving "en". The item must end with ')'.
            int start = languageItem.LastIndexOf('(') + 1;
            return languageItem.Substring(start, languageItem.Length - start - 1);
        }
        #endregion

        #region 界面事件
        private void comboBox_language_SelectedIndexChanged(object sender, EventArgs e)
        {
            string language = GetLanguageCode((string)comboBox_language.SelectedItem);
            // Selecting the current language again raises no event.
            if (language == _sysData.Language)
            {
                return;
            }
            // Written straight into the caller's SysConfig before the event, so handlers see the
            // new language. It is not tied to the apply button.
            _sysData.Language = language;
            if (LanguageChangedEvent != null)
            {
                LanguageChangedEvent(this, EventArgs.Empty);
            }
        }

        private void crystalButton_apply_Click(object sender, EventArgs e)
        {
            // Handlers read the public properties of this control, so the values are whatever is
            // on screen at the time of the click.
            if (TerminateConfigInfoChangedEvent != null)
            {
                TerminateConfigInfoChangedEvent(this, EventArgs.Empty);
            }
        }

        private void crystalButton_updateScreenInfo_Click(object sender, EventArgs e)
        {
            if (UpdateScreenInfoEvent != null)
            {
                UpdateScreenInfoEvent(this, EventArgs.Empty);
            }
        }

        private void crystalButton_updateMonitorConfig_Click(object sender, EventArgs e)
        {
            if (UpdateMonitorConfigEvent != null)
            {
                UpdateMonitorConfigEvent(this, EventArgs.Empty);
            }
        }

        private void crystalButton_lock_Click(object sender, EventArgs e)
        {
            if (LockEvent != null)
            {
                LockEvent(this, EventArgs.Empty);
            }
        }
        #endregion 界面事件
    }
}
