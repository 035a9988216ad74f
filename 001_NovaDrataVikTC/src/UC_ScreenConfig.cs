/*
 * Edits screen mapping regions, playback flags and the location of a temperature/humidity sensor
 * in one control. Screen data lives in two lists: _iniScreenList is the list passed to the
 * constructor, and _tempScreenList is a field-by-field copy that the Refresh, OK and Cancel
 * buttons resize, rebuild or restore. Each entry in the working list is shown on a tab page that
 * hosts a UC_ScreenInfo editor, and _screenInfoUCList keeps those editors in tab order. OK
 * compares the editors and checkboxes with the accepted values, raises the change events, then
 * writes the new values back. The sensor tab enables one of two control sets by radio button, and
 * iTemerAndHumiditySensor builds the sensor object from those controls whenever it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Control.DoubleBufferControl;
using Nova.Windows.Forms;
using Nova.Class;
using Nova.Resource.Language;

namespace Nova.DrataVik.TC
{
    public partial class UC_ScreenConfig : DoubleBufferUserControl
    {
        #region 私有变量

        /// <summary>
        /// Parallel to tabControl_DispScreen's pages: the editor at index i sits on tab i, so both
        /// must be added and removed together at the end.
        /// </summary>
        private List<UC_ScreenInfo> _screenInfoUCList = new List<UC_ScreenInfo>();

        /// <summary>
        /// 获取或设置初始的屏体信息
        /// </summary>
        private List<ScreenInfo> _iniScreenList;
        /// <summary>
        /// 获取或设置配置过程临时屏体信息
        /// </summary>
        private List<ScreenInfo> _tempScreenList;

        /// <summary>
        /// 语言包
        /// </summary>
        private Hashtable _infoTable;

        /// <summary>
        /// Accepted playback flags; IsPlayInfoChanged compares the checkboxes against these, and
        /// SetCurrentPlayInfo overwrites them after OK so the next comparison starts from the
        /// accepted state.
        /// </summary>
        private PlaySetting _playerProperty;
        /// <summary>
        /// 语言包路径
        /// </summary>
        private string _langPath;

        //设置默认字段
        /// <summary>
        /// 屏体名
        /// </summary>
        string _screenName = "屏体";

        /// <summary>
        /// 温湿度探头
        /// </summary>
        ITemerAndHumiditySensor _tempiTemerAndHumiditySensor = null;

        /// <summary>
        /// 温湿度探头
        /// </summary>
        ITemerAndHumiditySensor _iTemerAndHumiditySensor = null;
        #endregion 私有变量

        #region 公开属性
        /// <summary>
        /// 获取当前配置屏体
        /// </summary>
        public List<ScreenInfo> NewScreenList
        {
            // Returns the working list itself, not a copy; after OK it holds the values read back
            // from the editors.
            get { return _tempScreenList; }
        }

        /// <summary>
        /// 播放器属性设置
        /// </summary>
        public PlaySetting PlayerProperty
        {
            get
            {
                // Builds a new object from the three checkboxes on every read, so callers that
                // read it several times get equal but separate instances.
                PlaySetting tempProperty = new PlaySetting();
                tempProperty.IsNormalRender = checkBox_NormalRender.Checked;
                tempProperty.IsPreventVideoStuck = checkBox_VideoPreventStuck.Checked;
                tempProperty.IsVsyncDrawEffect = checkBox_EffectVSync.Checked;
                return tempProperty;
            }
        }

        /// <summary>
        /// 获取温湿度探头
        /// </summary>
        public ITemerAndHumiditySensor iTemerAndHumiditySensor
        {
            get
            {
                // The two radio buttons share one tab page, so WinForms keeps at most one checked;
                // the designer starts with the network-cable option checked.
                if (this.radioButton_Networkcable.Checked)
                {
                    SensorOnPortFunctionCard card = new SensorOnPortFunctionCard();
                    // Requires a selected port; with no serial ports SelectedItem is null, which
                    // crystalButton_HMOK_Click checks before raising THConfChangeEvent.
                    card.ComName = this.comboBox_COM_NC.SelectedItem.ToString();
                    // Spinners show 1-based numbers and the card stores 0-based ones: a spinner
                    // value of 3 gives decimal 2, the string "2" and byte 2. The spinner maximum
                    // of 10 keeps the result within byte range.
                    card.ConnectIndex = byte.Parse((this.numericUpDown_ConnectionIndex_NC.Value - 1).ToString());
                    // FunctionCardNo is parsed as ushort, while the other indices are bytes.
                    card.FunctionCardNo = ushort.Parse((this.numericUpDown_FunctionIndex.Value - 1).ToString());
                    card.PortIndex = byte.Parse((this.numericUpDown_PortIndex.Value - 1).ToString());
                    card.SendingCardNo = byte.Parse((this.numericUpDown_SendingCardIndex.Value - 1).ToString());
                    _iTemerAndHumiditySensor = card;
                }
                if (this.radioButton_COM.Checked)
                {
                    // The serial-port variant carries only the port name and the 0-based
                    // connection index.
                    SensorOnComFunctionCard card = new SensorOnComFunctionCard();
                    card.ComName = this.comboBox_COM_COM.SelectedItem.ToString();
                    card.ConnectIndex = byte.Parse((this.numericUpDown_ConnectionIndex_COM.Value - 1).ToString());
                    _iTemerAndHumiditySensor = card;
                }
                // The built object is kept in the field; if neither radio button is checked, the
                // last built value, or null, is returned.
                return _iTemerAndHumiditySensor;
            }
        }
        #endregion 公开属性

        #region ScreenListChangedEvent 屏体参数发生改变事件
        /// <summary>
        /// 屏体参数发生改变事件
        /// </summary>
        public event EventHandler ScreenListChangedEvent;
        #endregion

        #region DisplayAllScreenEvent 显示所有屏体事件
        /// <summary>
        /// 显示所有屏体事件
        /// </summary>
        public event EventHandler DisplayAllScreenEvent;
        #endregion

        #region HideAllScreenEvent 隐藏所有屏体事件
        /// <summary>
        /// 隐藏所有屏体事件
        /// </summary>
        public event EventHandler HideAllScreenEvent;
        #endregion

        #region PlayerPropertyChangedEvent 播放参数发生改变事件
        /// <summary>
        /// 播放参数发生改变事件
        /// </summary>
        public event EventHandler PlayerPropertyChangedEvent;
        #endregion

        #region THConfChangeEvent 温湿度探头参数发生改变事件
        /// <summary>
        /// 温湿度探头参数发生改变
        /// </summary>
        public event EventHandler THConfChangeEvent;
        #endregion

        #region UC_ScreenConfig 构造函数
        /// <summary>
        /// Order matters: InitializeComponent must create the controls before the checkboxes and
        /// spinners are set. GetCOM must fill the port lists before InitialConfig tries to select
        /// the stored port name. The working list is copied before the screen-count spinner is set
        /// from the initial count.
        /// </summary>
        public UC_ScreenConfig(List<ScreenInfo> screenList, PlaySetting playerProperty, ITemerAndHumiditySensor iTemerAndHumiditySensor)
        {
            _tempiTemerAndHumiditySensor = iTemerAndHumiditySensor;
            InitializeComponent();

            _iniScreenList = screenList;
            _playerProperty = playerProperty;
            SetPlayerPropertyInitialValue();

            SetInitialScreenListToTemp();//用初始屏体数据 给 配置过程临时屏体数据 赋值

            numericUpDown_ScreenCnt.Value = _iniScreenList.Count;
            GetCOM();//获取电脑上可用的端口号
            InitialConfig(iTemerAndHumiditySensor);//初始化温湿度探头的显示
        }
        #endregion UC_ScreenConfig 构造函数

        #region UC_ScreenConfig_Load 加载事件

        private void UC_ScreenConfig_Load(object sender, EventArgs e)
        {//配置对象初始化
            // Tab pages and editors are created here rather than in the constructor; SetScreenList
            // also reapplies the language with _langPath, which is still null unless
            // ReLoadLanguage was called before the control loaded.
            SetScreenList();
        }
        #endregion

        #region crystalButton_displayAllScreen_Click 点击显示所有屏体事件
        private void crystalButton_displayAllScreen_Click(object sender, EventArgs e)
        {
            if (DisplayAllScreenEvent != null)
            {
                // The delegate's BeginInvoke runs the handlers on a thread-pool thread and never
                // collects the result, so the click returns at once and handlers must marshal to
                // the UI thread themselves.
                DisplayAllScreenEvent.BeginInvoke(null, null, null, null);
            }
        }
        #endregion

        #region crystalButton_hideAllScreen_Click 点击隐藏所有屏体事件
        private void crystalButton_hideAllScreen_Click(object sender, EventArgs e)
        {
            if (HideAllScreenEvent != null)
            {
                HideAllScreenEvent.BeginInvoke(null, null, null, null);
            }
        }
        #endregion

        #region crystalButton_refresh_Click 刷新配置
        private void crystalButton_refresh_Click(object sender, EventArgs e)
        {
            // Only the number of entries changes here; existing entries keep their values, and
            // edits made in the editors are not copied into the working list at this point.
            int screenCount = (int)numericUpDown_ScreenCnt.Value;
            if (screenCount == _tempScreenList.Count)
            {//原屏个数和更新后的屏个数一样
                return;
            }
            //--------原屏个数和更新后的屏个数不一样
            if (screenCount < _tempScreenList.Count)
            {//更新后的屏个数少于原屏个数，去掉多余屏体信息
                while (screenCount != _tempScreenList.Count)
                {
                    // Trims from the end, so the first screens survive: with 3 entries and a
                    // spinner value of 1, indices 2 and then 1 are removed.
                    _tempScreenList.RemoveAt(_tempScreenList.Count - 1);
                }
            }
            else
            {//更新后的屏个数多于原屏个数，增加新的屏体信息
                int addCount = screenCount - _tempScreenList.Count;
                for (int i = 0; i < addCount; i++)
                {
                    // New entries start with default ScreenInfo values, and SetScreenList
                    // initializes the new editors from them.
                    _tempScreenList.Add(new ScreenInfo());
                }
            }
            //刷新屏体列表
            SetScreenList();
        }
        #endregion

        #region crystalButton_ok_Click 确定
        private void crystalButton_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Localized texts are looked up with lower-cased keys; without a language table,
                // or when a key is missing, the built-in Chinese text is used.
                string info_notice = "提示";
                if (_infoTable != null && _infoTable.Contains("notice".ToLower()))
                {
                    info_notice = _infoTable["notice".ToLower()].ToString();
                }
                string msg = "设置成功!";
                if (_infoTable != null && _infoTable.Contains("configSucceed".ToLower()))
                {
                    msg = _infoTable["configSucceed".ToLower()].ToString();
                }
                // Because of &&, the comparison runs only when a subscriber exists. The event
                // fires before SetCurrentPlayInfo, so handlers still see the old _playerProperty
                // and can read the new values from PlayerProperty.
                if (PlayerPropertyChangedEvent != null && IsPlayInfoChanged())
                {
                    PlayerPropertyChangedEvent(null, null);
                    SetCurrentPlayInfo();
                }
                // IsScreenInfoChanged also rebuilds _tempScreenList from the editors, and because
                // of && this happens only when a subscriber exists. Handlers run before the
                // copy-back, so NewScreenList holds the edited values while the initial list is
                // still old.
                if (ScreenListChangedEvent != null && IsScreenInfoChanged())
                {
                    ScreenListChangedEvent(null, null);
                    SetTempScreenListToInitial();
                }

                // The success box is shown whether or not anything changed.
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, msg, info_notice, MessageBoxButtons.OK);
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so any handler exception
                // still reaches the caller of the click.
                throw;
            }
        }
        #endregion

        #region crystalButton_cancel_Click 取消
        private void crystalButton_cancel_Click(object sender, EventArgs e)
        {
            // Discards pending count changes by copying the initial list again, then adds or
            // removes tab pages to match its count.
            SetInitialScreenListToTemp();
            SetScreenList();//刷新界面
        }
        #endregion

        #region InitialConfig 初始化温湿度配置
        /// <summary>
        /// With a null sensor the designer defaults stay in place: network cable checked and every
        /// index at 1.
        /// </summary>
        private void InitialConfig(ITemerAndHumiditySensor iTemerAndHumiditySensor)
        {
            if (iTemerAndHumiditySensor == null)
            {
                return;
            }
            try
            {
                // Dispatches on the Type value and casts to the matching card class; the enum
                // members are used as they stand.
                switch (iTemerAndHumiditySensor.Type)
                {
                    case SensorLocType.位于串口上的多功能卡上:
                        SensorOnComFunctionCard card = iTemerAndHumiditySensor as SensorOnComFunctionCard;
                        this.comboBox_COM_COM.SelectedItem = card.ComName;
                        // Stored 0-based and shown 1-based: ConnectIndex 2 displays as 3. A value
                        // outside the spinner range throws, and the empty catch below swallows it,
                        // leaving any fields already set in place.
                        this.numericUpDown_ConnectionIndex_COM.Value = card.ConnectIndex + 1;
                        // Checking the radio button raises CheckedChanged, which enables the
                        // serial-port controls and disables the network ones.
                        this.radioButton_COM.Checked = true;
                        break;
                    case SensorLocType.位于网线上的多功能卡上:
                        SensorOnPortFunctionCard card2 = iTemerAndHumiditySensor as SensorOnPortFunctionCard;
                        this.comboBox_COM_NC.SelectedItem = card2.ComName;
                        this.numericUpDown_ConnectionIndex_NC.Value = card2.ConnectIndex + 1;
                        this.numericUpDown_FunctionIndex.Value = card2.FunctionCardNo + 1;
                        this.numericUpDown_PortIndex.Value = card2.PortIndex + 1;
                        this.numericUpDown_SendingCardIndex.Value = card2.SendingCardNo + 1;
                        this.radioButton_Networkcable.Checked = true;
                        break;
                    default:
                        break;
                }
            }
            catch
            {

            }
        }
        #endregion 初始化温湿度配置

        #region GetCOM 获取电脑上可用的端口号
        /// <summary>
        /// Both combo boxes get the same port list and select the first port when there is one.
        /// With no ports both stay empty, SelectedItem stays null, and the sensor OK button reports
        /// failure.
        /// </summary>
        private void GetCOM()
        {
            this.comboBox_COM_COM.Items.Clear();
            this.comboBox_COM_NC.Items.Clear();
            string[] comarray = System.IO.Ports.SerialPort.GetPortNames();
            if (comarray.Length > 0)
            {
                foreach (string com in comarray)
                {
                    this.comboBox_COM_COM.Items.Add(com);
                    this.comboBox_COM_NC.Items.Add(com);
                }
                this.comboBox_COM_COM.SelectedIndex = 0;
                this.comboBox_COM_NC.SelectedIndex = 0;
            }
        }

        #endregion GetCOM 获取电脑上可用的端口号

        #region SetPlayerPropertyInitialValue 播放参数初始赋值
        /// <summary>
        /// Runs after InitializeComponent, because the checkboxes must already exist.
        /// </summary>
        private void SetPlayerPropertyInitialValue()
        {
            checkBox_EffectVSync.Checked = _playerProperty.IsVsyncDrawEffect;
            checkBox_NormalRender.Checked = _playerProperty.IsNormalRender;
            checkBox_VideoPreventStuck.Checked = _playerProperty.IsPreventVideoStuck;
        }
        #endregion

        #region SetScreenList 用配置过程临时屏体数据 给 配置对象 赋值
        /// <summary>
        /// 用配置过程临时屏体数据 给 配置对象 赋值
        /// </summary>
        private void SetScreenList()
        {
            // Only the number of tabs is reconciled with the working list; existing pages and
            // editors are kept as they are.
            int diffCount = 0;
            //（1）检查是否已经生成足够的配置对象（控件），否则就生成足够的配置对象（控件）
            if (_tempScreenList.Count > this.tabControl_DispScreen.TabCount)
            {
                diffCount = _tempScreenList.Count - this.tabControl_DispScreen.TabCount;
                int index = 0;
                for (int i = 0; i < diffCount; i++)
                {
                    // The page is added under a temporary name, then renamed with its 1-based
                    // position. For example, with 2 existing tabs the new page is added as
                    // name+"0" and renamed name+"3".
                    this.tabControl_DispScreen.TabPages.Add(_screenName + i.ToString());
                    index = this.tabControl_DispScreen.TabCount - 1;
                    this.tabControl_DispScreen.TabPages[index].BackColor = Color.Transparent;
                    this.tabControl_DispScreen.TabPages[index].Text = _screenName + (index + 1).ToString();

                    // The new editor takes its values from the working-list entry at its own
                    // position, because _screenInfoUCList grows in step with the tab pages.
                    UC_ScreenInfo uc = new UC_ScreenInfo();

                    this.tabControl_DispScreen.TabPages[index].Controls.Add(uc);
                    uc.Dock = DockStyle.Fill;
                    uc.Visible = true;
                    //添加到屏体配置控件列表
                    _screenInfoUCList.Add(uc);
                    //用临时屏体数据 给 配置对象 赋值
                    uc.StartX = _tempScreenList[_screenInfoUCList.Count - 1].X;
                    uc.StartY = _tempScreenList[_screenInfoUCList.Count - 1].Y;
                    uc.ScreenWidth = _tempScreenList[_screenInfoUCList.Count - 1].Width;
                    uc.ScreenHeight = _tempScreenList[_screenInfoUCList.Count - 1].Height;
                }
            }
            else if (_tempScreenList.Count < this.tabControl_DispScreen.TabCount)
            {
                diffCount = this.tabControl_DispScreen.TabCount - _tempScreenList.Count;
                for (int i = 0; i < diffCount; i++)
                {
                    // The page is captured before RemoveAt because removing it from the collection
                    // does not dispose it.
                    TabPage removedPage = this.tabControl_DispScreen.TabPages[this.tabControl_DispScreen.TabCount - 1];
                    this.tabControl_DispScreen.TabPages.RemoveAt(this.tabControl_DispScreen.TabCount - 1);
                    _screenInfoUCList.RemoveAt(_screenInfoUCList.Count - 1);
                    // The page's editor control is disposed with it.
                    removedPage.Dispose();
                }
            }
            // Reapplies the localized page names; if there is no language table, the names set
            // above remain.
            ReLoadLanguage(_langPath);
        }
        #endregion

        #region ReLoadLanguage 加载语言
        /// <summary>
        /// 用语言包更新界面文字和屏体页名称；语言包不存在(内置中文)时不做任何事
        /// </summary>
        /// <param name="langPath">语言包(.resources)路径</param>
        public void ReLoadLanguage(string langPath)
        {
            // The path is stored even when no table loads, so later SetScreenList calls reuse it.
            _langPath = langPath;
            _infoTable = MultiLanguageUtils.GetLanguageTable(langPath);
            // Without a table nothing is renamed and _screenName keeps its current value.
            if (_infoTable == null)
            {
                return;
            }
            MultiLanguageUtils.UpdateLanguage(langPath, this);
            // Keys are stored lower-cased, so this looks up "screenname".
            if (_infoTable.Contains("screenName".ToLower()))
            {
                _screenName = _infoTable["screenName".ToLower()].ToString();
            }
            for (int i = 0; i < this.tabControl_DispScreen.TabCount; i++)
            {
                this.tabControl_DispScreen.TabPages[i].Text = _screenName + (i + 1).ToString();
            }
        }
        #endregion

        #region SetInitialScreenListToTemp 用初始屏体数据 给 配置过程临时屏体数据 赋值
        /// <summary>
        /// Copies each entry field by field into new ScreenInfo objects, so edits to the working
        /// list never change the initial list's objects. Clear keeps the same list instance, so a
        /// reference obtained from NewScreenList stays current.
        /// </summary>
        private void SetInitialScreenListToTemp()
        {
            //检查配置过程临时屏体数据是否已创建, 没有则创建
            if (_tempScreenList == null)
            {
                _tempScreenList = new List<ScreenInfo>();
            }
            _tempScreenList.Clear();
            //初始化屏体数据赋值给临时屏体数据
            for (int i = 0; i < _iniScreenList.Count; i++)
            {
                ScreenInfo info = new ScreenInfo();
                info.X = _iniScreenList[i].X;
                info.Y = _iniScreenList[i].Y;
                info.Width = _iniScreenList[i].Width;
                info.Height = _iniScreenList[i].Height;
                _tempScreenList.Add(info);
            }
        }
        #endregion

        #region SetTempScreenListToInitial 用配置过程临时屏体数据 给 初始屏体数据  赋值
        private void SetTempScreenListToInitial()
        {
            // The list passed to the constructor is cleared and refilled in place with new objects
            // copied from the working list.
            _iniScreenList.Clear();
            for (int i = 0; i < _tempScreenList.Count; i++)
            {
                ScreenInfo info = new ScreenInfo();
                info.X = _tempScreenList[i].X;
                info.Y = _tempScreenList[i].Y;
                info.Width = _tempScreenList[i].Width;
                info.Height = _tempScreenList[i].Height;
                _iniScreenList.Add(info);
            }
        }
        #endregion

        #region IsScreenInfoChanged 判断屏体信息是否发生改变
        /// <summary>
        /// Has a side effect: the working list is overwritten with the editors' current values
        /// before comparing. For example, an initial entry of width 1920 against an editor showing
        /// 1280 returns true.
        /// </summary>
        private bool IsScreenInfoChanged()
        {
            _tempScreenList.Clear();
            for (int i = 0; i < _screenInfoUCList.Count; i++)
            {
                ScreenInfo info = new ScreenInfo();
                info.X = _screenInfoUCList[i].StartX;
                info.Y = _screenInfoUCList[i].StartY;
                info.Width = _screenInfoUCList[i].ScreenWidth;
                info.Height = _screenInfoUCList[i].ScreenHeight;
                _tempScreenList.Add(info);
            }
            //判断屏体个数是否改变
            if (_tempScreenList.Count != _iniScreenList.Count)
            {
                // A different count counts as a change without comparing any fields.
                return true;
            }
            for (int i = 0; i < _iniScreenList.Count; i++)
            {
                if (_iniScreenList[i].X != _tempScreenList[i].X
                    || _iniScreenList[i].Y != _tempScreenList[i].Y
                    || _iniScreenList[i].Width != _tempScreenList[i].Width
                    || _iniScreenList[i].Height != _tempScreenList[i].Height)
                {//屏体信息发生改变
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region IsPlayInfoChanged 判断播放信息是否发生改变
        private bool IsPlayInfoChanged()
        {
            // Each PlayerProperty access builds a fresh object from the checkboxes, so this reads
            // them three times.
            if (_playerProperty.IsNormalRender != this.PlayerProperty.IsNormalRender
                || _playerProperty.IsPreventVideoStuck != this.PlayerProperty.IsPreventVideoStuck
                || _playerProperty.IsVsyncDrawEffect != this.PlayerProperty.IsVsyncDrawEffect)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region SetCurrentPlayInfo 将播放信息对象 给 当前播放信息对象赋值
        /// <summary>
        /// 将播放信息对象 给 当前播放信息对象赋值
        /// </summary>
        private void SetCurrentPlayInfo()
        {
            // Copies field by field into the existing object rather than replacing it.
            _playerProperty.IsNormalRender = this.PlayerProperty.IsNormalRender;
            _playerProperty.IsPreventVideoStuck = this.PlayerProperty.IsPreventVideoStuck;
            _playerProperty.IsVsyncDrawEffect = this.PlayerProperty.IsVsyncDrawEffect;
        }
        #endregion SetCurrentPlayInfo 将播放信息对象 给 当前播放信息对象赋值

        #region radioButton_CheckedChanged 选择多功能卡位置类型
        /// <summary>
        /// Sets the full enabled state whether the button was checked or unchecked; the serial-port
        /// spinner and combo box start disabled in the designer.
        /// </summary>
        private void radioButton_COM_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBox_COM_NC.Enabled = false;
            this.numericUpDown_SendingCardIndex.Enabled = false;
            this.numericUpDown_PortIndex.Enabled = false;
            this.numericUpDown_FunctionIndex.Enabled = false;
            this.numericUpDown_ConnectionIndex_NC.Enabled = false;

            this.comboBox_COM_COM.Enabled = true;
            this.numericUpDown_ConnectionIndex_COM.Enabled = true;
        }

        /// <summary>
        /// The counterpart of the handler above: enables the network-cable controls and disables
        /// the serial-port ones.
        /// </summary>
        private void radioButton_Networkcable_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBox_COM_COM.Enabled = false;
            this.numericUpDown_ConnectionIndex_COM.Enabled = false;

            this.comboBox_COM_NC.Enabled = true;
            this.numericUpDown_SendingCardIndex.Enabled = true;
            this.numericUpDown_PortIndex.Enabled = true;
            this.numericUpDown_FunctionIndex.Enabled = true;
            this.numericUpDown_ConnectionIndex_NC.Enabled = true;
        }
        #endregion radioButton_CheckedChanged 选择多功能卡位置类型

        #region crystalButton_HMOK_Click 确定温湿度配置
        /// <summary>
        /// Validates only that a port is selected for the chosen mode, then raises
        /// THConfChangeEvent synchronously with this click's sender and arguments.
        /// </summary>
        private void crystalButton_HMOK_Click(object sender, EventArgs e)
        {
            string info_notice = "提示";
            if (_infoTable != null && _infoTable.Contains("notice".ToLower()))
            {
                info_notice = _infoTable["notice".ToLower()].ToString();
            }

            string msg_config_failed = "设置失败！";
            if (_infoTable != null && _infoTable.Contains("configFail".ToLower()))
            {
                msg_config_failed = _infoTable["configFail".ToLower()].ToString();
            }
            if (this.radioButton_Networkcable.Checked)
            {
                // SelectedItem is null when GetCOM found no serial ports; returning here keeps the
                // iTemerAndHumiditySensor getter from calling ToString on null.
                if (this.comboBox_COM_NC.SelectedItem == null)
                {//没有COM口
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, msg_config_failed, info_notice, MessageBoxButtons.OK);
                    return;
                }
            }
            if (this.radioButton_COM.Checked)
            {
                if (this.comboBox_COM_COM.SelectedItem == null)
                {
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, msg_config_failed, info_notice, MessageBoxButtons.OK);
                    return;
                }
            }

            string msg = "设置成功!";
            if (_infoTable != null && _infoTable.Contains("configSucceed".ToLower()))
            {
                msg = _infoTable["configSucceed".ToLower()].ToString();
            }
            if (this.THConfChangeEvent != null)
            {
                this.THConfChangeEvent(sender, e);
            }
            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, msg, info_notice, MessageBoxButtons.OK);
        }
        #endregion 确定温湿度配置
    }
}
