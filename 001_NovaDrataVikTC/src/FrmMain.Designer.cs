namespace Nova.DrataVik.TC
{
    partial class FrmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.tabStrip_main = new Messir.Windows.Forms.TabStrip();
            this.tabStripButton_info = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_config = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_cameraConfig = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_playInfoConfig = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_VideoSwitch = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_downLoadStatus = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_upLoadStatus = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_Encrypt = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_offlineSchedule = new Messir.Windows.Forms.TabStripButton();
            this.tabStripButton_updateInfo = new Messir.Windows.Forms.TabStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer_setPlay = new System.Windows.Forms.Timer(this.components);
            this.panel_main = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.timer_uploadLog = new System.Windows.Forms.Timer(this.components);
            this.timer_cleanLog = new System.Windows.Forms.Timer(this.components);
            this.timer_clearMedia = new System.Windows.Forms.Timer(this.components);
            this.timer_ConnectionVPN = new System.Windows.Forms.Timer(this.components);
            this.timer_setBrightness = new System.Windows.Forms.Timer(this.components);
            this.timer_CheckDownload = new System.Windows.Forms.Timer(this.components);
            this.tabStrip_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabStrip_main
            // 
            this.tabStrip_main.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.tabStrip_main.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabStrip_main.Dock = System.Windows.Forms.DockStyle.Left;
            this.tabStrip_main.FlipButtons = false;
            this.tabStrip_main.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tabStrip_main.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.tabStrip_main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabStripButton_info,
            this.tabStripButton_config,
            this.tabStripButton_cameraConfig,
            this.tabStripButton_playInfoConfig,
            this.tabStripButton_VideoSwitch,
            this.tabStripButton_downLoadStatus,
            this.tabStripButton_upLoadStatus,
            this.tabStripButton_Encrypt,
            this.tabStripButton_offlineSchedule,
            this.tabStripButton_updateInfo,
            this.toolStripButton1});
            this.tabStrip_main.Location = new System.Drawing.Point(0, 0);
            this.tabStrip_main.Margin = new System.Windows.Forms.Padding(0, 0, 0, 12);
            this.tabStrip_main.Name = "tabStrip_main";
            this.tabStrip_main.RenderStyle = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tabStrip_main.SelectedTab = this.tabStripButton_info;
            this.tabStrip_main.Size = new System.Drawing.Size(150, 472);
            this.tabStrip_main.TabIndex = 97;
            this.tabStrip_main.Text = "tabStrip1";
            this.tabStrip_main.UseVisualStyles = false;
            // 
            // tabStripButton_info
            // 
            this.tabStripButton_info.Checked = true;
            this.tabStripButton_info.CheckOnClick = true;
            this.tabStripButton_info.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_info.Image = global::Nova.DrataVik.TC.Properties.Resources.info;
            this.tabStripButton_info.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_info.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_info.IsSelected = true;
            this.tabStripButton_info.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_info.Name = "tabStripButton_info";
            this.tabStripButton_info.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_info.SelectedFont = new System.Drawing.Font("Calibri", 10F);
            this.tabStripButton_info.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_info.Size = new System.Drawing.Size(149, 46);
            this.tabStripButton_info.Text = "终端信息";
            this.tabStripButton_info.Click += new System.EventHandler(this.tabStripButton_terminateInfo_Click);
            // 
            // tabStripButton_config
            // 
            this.tabStripButton_config.AutoSize = false;
            this.tabStripButton_config.CheckOnClick = true;
            this.tabStripButton_config.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tabStripButton_config.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_config.Image = global::Nova.DrataVik.TC.Properties.Resources.config;
            this.tabStripButton_config.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_config.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_config.IsSelected = false;
            this.tabStripButton_config.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_config.Name = "tabStripButton_config";
            this.tabStripButton_config.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_config.SelectedFont = new System.Drawing.Font("Calibri", 10F);
            this.tabStripButton_config.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_config.Size = new System.Drawing.Size(150, 45);
            this.tabStripButton_config.Text = "终端配置";
            this.tabStripButton_config.Click += new System.EventHandler(this.tabStripButton_configTerminate_Click);
            // 
            // tabStripButton_cameraConfig
            // 
            this.tabStripButton_cameraConfig.AutoSize = false;
            this.tabStripButton_cameraConfig.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_cameraConfig.Image = global::Nova.DrataVik.TC.Properties.Resources.camera;
            this.tabStripButton_cameraConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_cameraConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_cameraConfig.IsSelected = false;
            this.tabStripButton_cameraConfig.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_cameraConfig.Name = "tabStripButton_cameraConfig";
            this.tabStripButton_cameraConfig.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_cameraConfig.SelectedFont = new System.Drawing.Font("Calibri", 10F);
            this.tabStripButton_cameraConfig.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_cameraConfig.Size = new System.Drawing.Size(150, 45);
            this.tabStripButton_cameraConfig.Text = "图片监控";
            this.tabStripButton_cameraConfig.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_cameraConfig.Click += new System.EventHandler(this.toolStripButton_cameraInfo_Click);
            // 
            // tabStripButton_playInfoConfig
            // 
            this.tabStripButton_playInfoConfig.AutoSize = false;
            this.tabStripButton_playInfoConfig.CheckOnClick = true;
            this.tabStripButton_playInfoConfig.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_playInfoConfig.Image = global::Nova.DrataVik.TC.Properties.Resources.ScreenConfig;
            this.tabStripButton_playInfoConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_playInfoConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_playInfoConfig.IsSelected = false;
            this.tabStripButton_playInfoConfig.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_playInfoConfig.Name = "tabStripButton_playInfoConfig";
            this.tabStripButton_playInfoConfig.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_playInfoConfig.SelectedFont = new System.Drawing.Font("Calibri", 10F);
            this.tabStripButton_playInfoConfig.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_playInfoConfig.Size = new System.Drawing.Size(150, 45);
            this.tabStripButton_playInfoConfig.Text = "显示屏";
            this.tabStripButton_playInfoConfig.Click += new System.EventHandler(this.tabStripButton_playInfoConfig_Click);
            // 
            // tabStripButton_VideoSwitch
            // 
            this.tabStripButton_VideoSwitch.AutoSize = false;
            this.tabStripButton_VideoSwitch.CheckOnClick = true;
            this.tabStripButton_VideoSwitch.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_VideoSwitch.Image = global::Nova.DrataVik.TC.Properties.Resources._0104_4493d;
            this.tabStripButton_VideoSwitch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_VideoSwitch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_VideoSwitch.IsSelected = false;
            this.tabStripButton_VideoSwitch.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_VideoSwitch.Name = "tabStripButton_VideoSwitch";
            this.tabStripButton_VideoSwitch.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_VideoSwitch.SelectedFont = new System.Drawing.Font("Calibri", 9.2F);
            this.tabStripButton_VideoSwitch.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_VideoSwitch.Size = new System.Drawing.Size(150, 46);
            this.tabStripButton_VideoSwitch.Text = "视频频道";
            this.tabStripButton_VideoSwitch.Visible = false;
            this.tabStripButton_VideoSwitch.Click += new System.EventHandler(this.tabStripButton_VideoSwitch_Click);
            // 
            // tabStripButton_downLoadStatus
            // 
            this.tabStripButton_downLoadStatus.AutoSize = false;
            this.tabStripButton_downLoadStatus.CheckOnClick = true;
            this.tabStripButton_downLoadStatus.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_downLoadStatus.Image = global::Nova.DrataVik.TC.Properties.Resources.downLoad;
            this.tabStripButton_downLoadStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_downLoadStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_downLoadStatus.IsSelected = false;
            this.tabStripButton_downLoadStatus.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_downLoadStatus.Name = "tabStripButton_downLoadStatus";
            this.tabStripButton_downLoadStatus.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_downLoadStatus.SelectedFont = new System.Drawing.Font("Calibri", 10F);
            this.tabStripButton_downLoadStatus.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_downLoadStatus.Size = new System.Drawing.Size(150, 45);
            this.tabStripButton_downLoadStatus.Text = "节目";
            this.tabStripButton_downLoadStatus.Click += new System.EventHandler(this.tabStripButton_downLoadPlaylist_Click);
            // 
            // tabStripButton_upLoadStatus
            // 
            this.tabStripButton_upLoadStatus.AutoSize = false;
            this.tabStripButton_upLoadStatus.CheckOnClick = true;
            this.tabStripButton_upLoadStatus.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_upLoadStatus.Image = global::Nova.DrataVik.TC.Properties.Resources.upLoad;
            this.tabStripButton_upLoadStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_upLoadStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_upLoadStatus.IsSelected = false;
            this.tabStripButton_upLoadStatus.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_upLoadStatus.Name = "tabStripButton_upLoadStatus";
            this.tabStripButton_upLoadStatus.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_upLoadStatus.SelectedFont = new System.Drawing.Font("Calibri", 10F);
            this.tabStripButton_upLoadStatus.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_upLoadStatus.Size = new System.Drawing.Size(150, 45);
            this.tabStripButton_upLoadStatus.Text = "日志";
            this.tabStripButton_upLoadStatus.Click += new System.EventHandler(this.tabStripButton_upLoadLog_Click);
            // 
            // tabStripButton_Encrypt
            // 
            this.tabStripButton_Encrypt.AutoSize = false;
            this.tabStripButton_Encrypt.CheckOnClick = true;
            this.tabStripButton_Encrypt.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_Encrypt.Image = global::Nova.DrataVik.TC.Properties.Resources.Encrypt;
            this.tabStripButton_Encrypt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_Encrypt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_Encrypt.IsSelected = false;
            this.tabStripButton_Encrypt.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_Encrypt.Name = "tabStripButton_Encrypt";
            this.tabStripButton_Encrypt.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_Encrypt.SelectedFont = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabStripButton_Encrypt.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_Encrypt.Size = new System.Drawing.Size(149, 46);
            this.tabStripButton_Encrypt.Text = "DVI";
            this.tabStripButton_Encrypt.Visible = false;
            this.tabStripButton_Encrypt.Click += new System.EventHandler(this.tabStripButton_Encrypt_Click);
            // 
            // tabStripButton_offlineSchedule
            // 
            this.tabStripButton_offlineSchedule.AutoSize = false;
            this.tabStripButton_offlineSchedule.CheckOnClick = true;
            this.tabStripButton_offlineSchedule.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_offlineSchedule.Image = global::Nova.DrataVik.TC.Properties.Resources.png_0802;
            this.tabStripButton_offlineSchedule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_offlineSchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_offlineSchedule.IsSelected = false;
            this.tabStripButton_offlineSchedule.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_offlineSchedule.Name = "tabStripButton_offlineSchedule";
            this.tabStripButton_offlineSchedule.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_offlineSchedule.SelectedFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabStripButton_offlineSchedule.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_offlineSchedule.Size = new System.Drawing.Size(149, 46);
            this.tabStripButton_offlineSchedule.Text = "离线节目";
            this.tabStripButton_offlineSchedule.Visible = false;
            this.tabStripButton_offlineSchedule.Click += new System.EventHandler(this.tabStripButton_offlineSchedule_Click);
            // 
            // tabStripButton_updateInfo
            // 
            this.tabStripButton_updateInfo.AutoSize = false;
            this.tabStripButton_updateInfo.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton_updateInfo.Image = global::Nova.DrataVik.TC.Properties.Resources.updateInfo;
            this.tabStripButton_updateInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tabStripButton_updateInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton_updateInfo.IsSelected = false;
            this.tabStripButton_updateInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton_updateInfo.Name = "tabStripButton_updateInfo";
            this.tabStripButton_updateInfo.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton_updateInfo.SelectedFont = new System.Drawing.Font("Calibri", 10F);
            this.tabStripButton_updateInfo.SelectedTextColor = System.Drawing.Color.Blue;
            this.tabStripButton_updateInfo.Size = new System.Drawing.Size(150, 45);
            this.tabStripButton_updateInfo.Text = "   关于";
            this.tabStripButton_updateInfo.Click += new System.EventHandler(this.toolStripButton_updateInfo_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(149, 36);
            this.toolStripButton1.Text = "刷新语言";
            this.toolStripButton1.Visible = false;
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "RemoteFileName";
            this.dataGridViewTextBoxColumn1.HeaderText = "文件名";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ListName";
            this.dataGridViewTextBoxColumn2.HeaderText = "列表名";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "FileStatus";
            this.dataGridViewTextBoxColumn3.HeaderText = "文件状态";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "FileFullPath";
            this.Column5.HeaderText = "文件路径";
            this.Column5.Name = "Column5";
            // 
            // timer_setPlay
            // 
            this.timer_setPlay.Enabled = true;
            this.timer_setPlay.Interval = 1000;
            this.timer_setPlay.Tick += new System.EventHandler(this.timer_setPlay_Tick);
            // 
            // panel_main
            // 
            this.panel_main.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.panel_main.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_main.Location = new System.Drawing.Point(150, 0);
            this.panel_main.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(574, 472);
            this.panel_main.TabIndex = 98;
            // 
            // timer_uploadLog
            // 
            this.timer_uploadLog.Enabled = true;
            this.timer_uploadLog.Interval = 1000;
            this.timer_uploadLog.Tick += new System.EventHandler(this.timer_uploadLog_Tick);
            // 
            // timer_cleanLog
            // 
            this.timer_cleanLog.Enabled = true;
            this.timer_cleanLog.Tick += new System.EventHandler(this.timer_cleanLog_Tick);
            // 
            // timer_clearMedia
            // 
            this.timer_clearMedia.Enabled = true;
            this.timer_clearMedia.Tick += new System.EventHandler(this.timer_clearMedia_Tick);
            // 
            // timer_ConnectionVPN
            // 
            this.timer_ConnectionVPN.Interval = 1000;
            this.timer_ConnectionVPN.Tick += new System.EventHandler(this.timer_ConnectionVPN_Tick);
            // 
            // timer_setBrightness
            // 
            this.timer_setBrightness.Enabled = true;
            this.timer_setBrightness.Interval = 120000;
            this.timer_setBrightness.Tick += new System.EventHandler(this.timer_setBrightness_Tick);
            // 
            // timer_CheckDownload
            // 
            this.timer_CheckDownload.Interval = 120000;
            this.timer_CheckDownload.Tick += new System.EventHandler(this.timer_CheckDownload_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(724, 472);
            this.Controls.Add(this.panel_main);
            this.Controls.Add(this.tabStrip_main);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Calibri", 10F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nebula终端主控软件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FrmMain_KeyPress);
            this.tabStrip_main.ResumeLayout(false);
            this.tabStrip_main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private const int LogHeadCharacterCount = 10;

        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private Messir.Windows.Forms.TabStripButton tabStripButton_info;
        private Messir.Windows.Forms.TabStripButton tabStripButton_downLoadStatus;
        private Messir.Windows.Forms.TabStripButton tabStripButton_upLoadStatus;
        private Messir.Windows.Forms.TabStripButton tabStripButton_config;
        private Messir.Windows.Forms.TabStrip tabStrip_main;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel panel_main;
        private Messir.Windows.Forms.TabStripButton tabStripButton_updateInfo;
        private Messir.Windows.Forms.TabStripButton tabStripButton_playInfoConfig;
        private Messir.Windows.Forms.TabStripButton tabStripButton_cameraConfig;
        private System.Windows.Forms.Timer timer_setPlay;
        private Messir.Windows.Forms.TabStripButton tabStripButton_Encrypt;
        private Messir.Windows.Forms.TabStripButton tabStripButton_offlineSchedule;
        private Messir.Windows.Forms.TabStripButton tabStripButton_VideoSwitch;
        private global::System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.Timer timer_uploadLog;
        private System.Windows.Forms.Timer timer_cleanLog;
        private System.Windows.Forms.Timer timer_clearMedia;
        private System.Windows.Forms.Timer timer_ConnectionVPN;
        private System.Windows.Forms.Timer timer_setBrightness;
        private System.Windows.Forms.Timer timer_CheckDownload;
        private static readonly string ConfigDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\" + "MarsSite";
        /// <summary>
        /// 清理播放器的类型
        /// </summary>
        public enum ClearMediasType
        {
            /// <summary>
            /// 清除全部
            /// </summary>
            ClearAll,
            /// <summary>
            /// 清除不在当前节目里面需要播放的媒体
            /// </summary>
            ClearUnPlaying
        };

        private delegate void DetectPointDelegate(Nova.DrataVik.MarsSite.RequestCommand cmd);

        private enum DetectPointFailInfo
        {
            /// <summary>
            /// 启动装备代理 失败
            /// </summary>
            startEquipProxyFailed = -1,
            /// <summary>
            /// 注册装备代理 失败
            /// </summary>
            registEquipProxyFailed = -2,
            /// <summary>
            /// 获取屏幕信息 失败
            /// </summary>
            getScreenInfoFailed = -3,
            /// <summary>
            /// 当前为M3系统，无法点检
            /// </summary>
            CurrentIsM3system = -4,
            /// <summary>
            /// 连接装备代理 成功
            /// </summary>
            ConnectToEquipSucceed = 0,
            /// <summary>
            /// M3系统
            /// </summary>
            M3System = 0,
            /// <summary>
            /// 执行其他命令
            /// </summary>
            executeAnotherCmd = 1
        }

        private enum UpLoadLogCmdParaIndex
        {
            /// <summary>
            /// ftp上传地址
            /// </summary>
            logUri = 0,
            /// <summary>
            /// 用户名
            /// </summary>
            userName,
            /// <summary>
            /// 密码
            /// </summary>
            password,
            startTime,
            endTime,
        }

        private enum DownLoadCmdParaIndex
        {
            //arg0	T_Path	文件的URI地址
            fileUri = 0,
            //arg1	T_UserName	文件用户名
            fileUserName = 1,
            //arg2	T_Password	文件密码
            filePassword = 2,
            //arg3	M_Path	媒体的URI地址
            mediaUri = 3,
            //arg4	M_UserName	媒体用户名
            mediaUserName = 4,
            //arg5	M_Password	媒体密码
            mediaPassword = 5,
            //arg6	P_DateTime	列表发布时间
            publishDate = 6,
            //arg7	P_OperatorID	人或站点ID
            operatorId = 7,
            //arg8	P_AccountName	账户名
            accountName = 8,
            //arg9	P_Password	密码
            password = 9,
            length = 10,
            //计量方式
            caculateMode = 11
        }

        private enum DownLoadEmergencylistCmdParaIndex
        {
            //arg0	T_Path	文件的URI地址
            fileUri = 0,
            //arg1	T_UserName	文件用户名
            fileUserName = 1,
            //arg2	T_Password	文件密码
            filePassword = 2,
            //arg3	M_Path	媒体的URI地址
            mediaUri = 3,
            //arg4	M_UserName	媒体用户名
            mediaUserName = 4,
            //arg5	M_Password	媒体密码
            mediaPassword = 5,
            playDateTime = 6,
            playingTime = 7,
            length = 8,
            //计量方式
            caculateMode = 9
        }

        private enum ScreenShotPeriodSetParaIndex
        {
            /// <summary>
            /// 截图周期
            /// </summary>
            period,
            /// <summary>
            /// 是否桌面截图
            /// </summary>
            desktopShot,
            /// <summary>
            /// 是否摄像头截图
            /// </summary>
            cameraShot,
        }

        /// <summary>
        /// 当日监播信息查询
        /// </summary>
        private enum StartMonitorStatus
        {
            connectFailed = -1,
            connecting = -2,
            connected = 0,
        }

        private enum plcControlType
        {
            manual = 0, //手动断电器
            auto = 1    //自动断电器
        }

        private enum OperateStudioFail
        {
            notConnectToStudio=0
        }

        /// <summary>
        /// 用于系统时间设置的同步
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct SYSTEMTIME
        {
            public System.Int16 year;
            public System.Int16 month;
            public System.Int16 dayOfWeek;
            public System.Int16 day;
            public System.Int16 hour;
            public System.Int16 minute;
            public System.Int16 second;
            public System.Int16 milliseconds;
        }

        private delegate void UcUpdateInfo_UpdateCompleteEventDelegate(object sender, UpdateCompleteEventArgs e);
    }
}
