namespace Nova.DrataVik.TC
{
    partial class UC_ConfigTerminate
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.doublebufferGroupBox_server = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.label_webUri = new System.Windows.Forms.Label();
            this.textBox_webUri = new System.Windows.Forms.TextBox();
            this.checkBox_enableSsl = new System.Windows.Forms.CheckBox();
            this.label_userIdentifier = new System.Windows.Forms.Label();
            this.textBox_userIdentifier = new System.Windows.Forms.TextBox();
            this.label_password = new System.Windows.Forms.Label();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.checkBox_useProxy = new System.Windows.Forms.CheckBox();
            this.label_proxyIp = new System.Windows.Forms.Label();
            this.textBox_proxyIp = new System.Windows.Forms.TextBox();
            this.label_proxyPort = new System.Windows.Forms.Label();
            this.numericUpDown_proxyPort = new System.Windows.Forms.NumericUpDown();
            this.checkBox_connectionVPN = new System.Windows.Forms.CheckBox();
            this.doublebufferGroupBox_terminal = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.label_macAddrText = new System.Windows.Forms.Label();
            this.comboBox_macAddress = new System.Windows.Forms.ComboBox();
            this.label_heartInterval = new System.Windows.Forms.Label();
            this.numericUpDown_heartInterval = new System.Windows.Forms.NumericUpDown();
            this.label_downloadPath = new System.Windows.Forms.Label();
            this.textBox_downloadPath = new System.Windows.Forms.TextBox();
            this.label_hwController = new System.Windows.Forms.Label();
            this.comboBox_hwController = new System.Windows.Forms.ComboBox();
            this.label_language = new System.Windows.Forms.Label();
            this.comboBox_language = new System.Windows.Forms.ComboBox();
            this.label_operateLogSaveType = new System.Windows.Forms.Label();
            this.comboBox_operateLogSaveType = new System.Windows.Forms.ComboBox();
            this.label_playLogSaveType = new System.Windows.Forms.Label();
            this.comboBox_playLogSaveType = new System.Windows.Forms.ComboBox();
            this.checkBox_closeAtTime = new System.Windows.Forms.CheckBox();
            this.dateTimePicker_closeTime = new System.Windows.Forms.DateTimePicker();
            this.checkBox_timeSync = new System.Windows.Forms.CheckBox();
            this.crystalButton_updateScreenInfo = new Nova.Control.CrystalButton();
            this.crystalButton_updateMonitorConfig = new Nova.Control.CrystalButton();
            this.crystalButton_lock = new Nova.Control.CrystalButton();
            this.crystalButton_apply = new Nova.Control.CrystalButton();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_proxyPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_heartInterval)).BeginInit();
            this.doublebufferGroupBox_server.SuspendLayout();
            this.doublebufferGroupBox_terminal.SuspendLayout();
            this.SuspendLayout();
            // 
            // doublebufferGroupBox_server
            // 
            this.doublebufferGroupBox_server.BackColor = System.Drawing.Color.Transparent;
            this.doublebufferGroupBox_server.Controls.Add(this.label_webUri);
            this.doublebufferGroupBox_server.Controls.Add(this.textBox_webUri);
            this.doublebufferGroupBox_server.Controls.Add(this.checkBox_enableSsl);
            this.doublebufferGroupBox_server.Controls.Add(this.label_userIdentifier);
            this.doublebufferGroupBox_server.Controls.Add(this.textBox_userIdentifier);
            this.doublebufferGroupBox_server.Controls.Add(this.label_password);
            this.doublebufferGroupBox_server.Controls.Add(this.textBox_password);
            this.doublebufferGroupBox_server.Controls.Add(this.checkBox_useProxy);
            this.doublebufferGroupBox_server.Controls.Add(this.label_proxyIp);
            this.doublebufferGroupBox_server.Controls.Add(this.textBox_proxyIp);
            this.doublebufferGroupBox_server.Controls.Add(this.label_proxyPort);
            this.doublebufferGroupBox_server.Controls.Add(this.numericUpDown_proxyPort);
            this.doublebufferGroupBox_server.Controls.Add(this.checkBox_connectionVPN);
            this.doublebufferGroupBox_server.Location = new System.Drawing.Point(10, 5);
            this.doublebufferGroupBox_server.Name = "doublebufferGroupBox_server";
            this.doublebufferGroupBox_server.Size = new System.Drawing.Size(550, 140);
            this.doublebufferGroupBox_server.TabIndex = 0;
            this.doublebufferGroupBox_server.TabStop = false;
            this.doublebufferGroupBox_server.Text = "服务器设置";
            // 
            // label_webUri
            // 
            this.label_webUri.AutoSize = true;
            this.label_webUri.Location = new System.Drawing.Point(15, 27);
            this.label_webUri.Name = "label_webUri";
            this.label_webUri.Text = "服务器地址：";
            // 
            // textBox_webUri
            // 
            this.textBox_webUri.Location = new System.Drawing.Point(110, 23);
            this.textBox_webUri.Name = "textBox_webUri";
            this.textBox_webUri.Size = new System.Drawing.Size(170, 21);
            this.textBox_webUri.TabIndex = 1;
            // 
            // checkBox_enableSsl
            // 
            this.checkBox_enableSsl.AutoSize = true;
            this.checkBox_enableSsl.Location = new System.Drawing.Point(300, 25);
            this.checkBox_enableSsl.Name = "checkBox_enableSsl";
            this.checkBox_enableSsl.TabIndex = 2;
            this.checkBox_enableSsl.Text = "启用HTTPS";
            this.checkBox_enableSsl.UseVisualStyleBackColor = true;
            // 
            // label_userIdentifier
            // 
            this.label_userIdentifier.AutoSize = true;
            this.label_userIdentifier.Location = new System.Drawing.Point(15, 55);
            this.label_userIdentifier.Name = "label_userIdentifier";
            this.label_userIdentifier.Text = "用户标识：";
            // 
            // textBox_userIdentifier
            // 
            this.textBox_userIdentifier.Location = new System.Drawing.Point(110, 51);
            this.textBox_userIdentifier.Name = "textBox_userIdentifier";
            this.textBox_userIdentifier.Size = new System.Drawing.Size(170, 21);
            this.textBox_userIdentifier.TabIndex = 4;
            // 
            // label_password
            // 
            this.label_password.AutoSize = true;
            this.label_password.Location = new System.Drawing.Point(300, 55);
            this.label_password.Name = "label_password";
            this.label_password.Text = "密码：";
            // 
            // textBox_password
            // 
            this.textBox_password.PasswordChar = '*';
            this.textBox_password.Location = new System.Drawing.Point(370, 51);
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.Size = new System.Drawing.Size(160, 21);
            this.textBox_password.TabIndex = 6;
            // 
            // checkBox_useProxy
            // 
            this.checkBox_useProxy.AutoSize = true;
            this.checkBox_useProxy.Location = new System.Drawing.Point(15, 81);
            this.checkBox_useProxy.Name = "checkBox_useProxy";
            this.checkBox_useProxy.TabIndex = 7;
            this.checkBox_useProxy.Text = "使用代理";
            this.checkBox_useProxy.UseVisualStyleBackColor = true;
            // 
            // label_proxyIp
            // 
            this.label_proxyIp.AutoSize = true;
            this.label_proxyIp.Location = new System.Drawing.Point(110, 83);
            this.label_proxyIp.Name = "label_proxyIp";
            this.label_proxyIp.Text = "代理地址：";
            // 
            // textBox_proxyIp
            // 
            this.textBox_proxyIp.Location = new System.Drawing.Point(180, 79);
            this.textBox_proxyIp.Name = "textBox_proxyIp";
            this.textBox_proxyIp.Size = new System.Drawing.Size(150, 21);
            this.textBox_proxyIp.TabIndex = 9;
            // 
            // label_proxyPort
            // 
            this.label_proxyPort.AutoSize = true;
            this.label_proxyPort.Location = new System.Drawing.Point(345, 83);
            this.label_proxyPort.Name = "label_proxyPort";
            this.label_proxyPort.Text = "端口：";
            // 
            // numericUpDown_proxyPort
            // 
            this.numericUpDown_proxyPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDown_proxyPort.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_proxyPort.Location = new System.Drawing.Point(390, 79);
            this.numericUpDown_proxyPort.Name = "numericUpDown_proxyPort";
            this.numericUpDown_proxyPort.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown_proxyPort.TabIndex = 11;
            // 
            // checkBox_connectionVPN
            // 
            this.checkBox_connectionVPN.AutoSize = true;
            this.checkBox_connectionVPN.Location = new System.Drawing.Point(15, 109);
            this.checkBox_connectionVPN.Name = "checkBox_connectionVPN";
            this.checkBox_connectionVPN.TabIndex = 12;
            this.checkBox_connectionVPN.Text = "连接VPN";
            this.checkBox_connectionVPN.UseVisualStyleBackColor = true;
            // 
            // doublebufferGroupBox_terminal
            // 
            this.doublebufferGroupBox_terminal.BackColor = System.Drawing.Color.Transparent;
            this.doublebufferGroupBox_terminal.Controls.Add(this.label_macAddrText);
            this.doublebufferGroupBox_terminal.Controls.Add(this.comboBox_macAddress);
            this.doublebufferGroupBox_terminal.Controls.Add(this.label_heartInterval);
            this.doublebufferGroupBox_terminal.Controls.Add(this.numericUpDown_heartInterval);
            this.doublebufferGroupBox_terminal.Controls.Add(this.label_downloadPath);
            this.doublebufferGroupBox_terminal.Controls.Add(this.textBox_downloadPath);
            this.doublebufferGroupBox_terminal.Controls.Add(this.label_hwController);
            this.doublebufferGroupBox_terminal.Controls.Add(this.comboBox_hwController);
            this.doublebufferGroupBox_terminal.Controls.Add(this.label_language);
            this.doublebufferGroupBox_terminal.Controls.Add(this.comboBox_language);
            this.doublebufferGroupBox_terminal.Controls.Add(this.label_operateLogSaveType);
            this.doublebufferGroupBox_terminal.Controls.Add(this.comboBox_operateLogSaveType);
            this.doublebufferGroupBox_terminal.Controls.Add(this.label_playLogSaveType);
            this.doublebufferGroupBox_terminal.Controls.Add(this.comboBox_playLogSaveType);
            this.doublebufferGroupBox_terminal.Controls.Add(this.checkBox_closeAtTime);
            this.doublebufferGroupBox_terminal.Controls.Add(this.dateTimePicker_closeTime);
            this.doublebufferGroupBox_terminal.Controls.Add(this.checkBox_timeSync);
            this.doublebufferGroupBox_terminal.Location = new System.Drawing.Point(10, 150);
            this.doublebufferGroupBox_terminal.Name = "doublebufferGroupBox_terminal";
            this.doublebufferGroupBox_terminal.Size = new System.Drawing.Size(550, 170);
            this.doublebufferGroupBox_terminal.TabIndex = 1;
            this.doublebufferGroupBox_terminal.TabStop = false;
            this.doublebufferGroupBox_terminal.Text = "终端设置";
            // 
            // label_macAddrText
            // 
            this.label_macAddrText.AutoSize = true;
            this.label_macAddrText.Location = new System.Drawing.Point(15, 27);
            this.label_macAddrText.Name = "label_macAddrText";
            this.label_macAddrText.Text = "MAC地址：";
            // 
            // comboBox_macAddress
            // 
            this.comboBox_macAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_macAddress.Location = new System.Drawing.Point(110, 23);
            this.comboBox_macAddress.Name = "comboBox_macAddress";
            this.comboBox_macAddress.Size = new System.Drawing.Size(170, 20);
            this.comboBox_macAddress.TabIndex = 1;
            // 
            // label_heartInterval
            // 
            this.label_heartInterval.AutoSize = true;
            this.label_heartInterval.Location = new System.Drawing.Point(300, 27);
            this.label_heartInterval.Name = "label_heartInterval";
            this.label_heartInterval.Text = "心跳间隔(秒)：";
            // 
            // numericUpDown_heartInterval
            // 
            this.numericUpDown_heartInterval.Enabled = false;
            this.numericUpDown_heartInterval.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.numericUpDown_heartInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_heartInterval.Value = new decimal(new int[] { 300, 0, 0, 0 });
            this.numericUpDown_heartInterval.Location = new System.Drawing.Point(410, 23);
            this.numericUpDown_heartInterval.Name = "numericUpDown_heartInterval";
            this.numericUpDown_heartInterval.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown_heartInterval.TabIndex = 3;
            // 
            // label_downloadPath
            // 
            this.label_downloadPath.AutoSize = true;
            this.label_downloadPath.Location = new System.Drawing.Point(15, 55);
            this.label_downloadPath.Name = "label_downloadPath";
            this.label_downloadPath.Text = "下载路径：";
            // 
            // textBox_downloadPath
            // 
            this.textBox_downloadPath.Location = new System.Drawing.Point(110, 51);
            this.textBox_downloadPath.Name = "textBox_downloadPath";
            this.textBox_downloadPath.Size = new System.Drawing.Size(420, 21);
            this.textBox_downloadPath.TabIndex = 5;
            // 
            // label_hwController
            // 
            this.label_hwController.AutoSize = true;
            this.label_hwController.Location = new System.Drawing.Point(15, 83);
            this.label_hwController.Name = "label_hwController";
            this.label_hwController.Text = "控制系统：";
            // 
            // comboBox_hwController
            // 
            this.comboBox_hwController.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_hwController.Items.AddRange(new object[] {
            "N200",
            "Mars"});
            this.comboBox_hwController.Location = new System.Drawing.Point(110, 79);
            this.comboBox_hwController.Name = "comboBox_hwController";
            this.comboBox_hwController.Size = new System.Drawing.Size(170, 20);
            this.comboBox_hwController.TabIndex = 7;
            // 
            // label_language
            // 
            this.label_language.AutoSize = true;
            this.label_language.Location = new System.Drawing.Point(300, 83);
            this.label_language.Name = "label_language";
            this.label_language.Text = "语言：";
            // 
            // comboBox_language
            // 
            this.comboBox_language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_language.Location = new System.Drawing.Point(370, 79);
            this.comboBox_language.Name = "comboBox_language";
            this.comboBox_language.Size = new System.Drawing.Size(160, 20);
            this.comboBox_language.TabIndex = 9;
            // 
            // label_operateLogSaveType
            // 
            this.label_operateLogSaveType.AutoSize = true;
            this.label_operateLogSaveType.Location = new System.Drawing.Point(15, 111);
            this.label_operateLogSaveType.Name = "label_operateLogSaveType";
            this.label_operateLogSaveType.Text = "操作日志保存：";
            // 
            // comboBox_operateLogSaveType
            // 
            this.comboBox_operateLogSaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_operateLogSaveType.Items.AddRange(new object[] {
            "一周",
            "三天",
            "两周"});
            this.comboBox_operateLogSaveType.Location = new System.Drawing.Point(110, 107);
            this.comboBox_operateLogSaveType.Name = "comboBox_operateLogSaveType";
            this.comboBox_operateLogSaveType.Size = new System.Drawing.Size(170, 20);
            this.comboBox_operateLogSaveType.TabIndex = 11;
            // 
            // label_playLogSaveType
            // 
            this.label_playLogSaveType.AutoSize = true;
            this.label_playLogSaveType.Location = new System.Drawing.Point(300, 111);
            this.label_playLogSaveType.Name = "label_playLogSaveType";
            this.label_playLogSaveType.Text = "播放日志保存：";
            // 
            // comboBox_playLogSaveType
            // 
            this.comboBox_playLogSaveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_playLogSaveType.Items.AddRange(new object[] {
            "三十天",
            "七天",
            "十四天"});
            this.comboBox_playLogSaveType.Location = new System.Drawing.Point(410, 107);
            this.comboBox_playLogSaveType.Name = "comboBox_playLogSaveType";
            this.comboBox_playLogSaveType.Size = new System.Drawing.Size(120, 20);
            this.comboBox_playLogSaveType.TabIndex = 13;
            // 
            // checkBox_closeAtTime
            // 
            this.checkBox_closeAtTime.AutoSize = true;
            this.checkBox_closeAtTime.Location = new System.Drawing.Point(15, 139);
            this.checkBox_closeAtTime.Name = "checkBox_closeAtTime";
            this.checkBox_closeAtTime.TabIndex = 14;
            this.checkBox_closeAtTime.Text = "定时关机";
            this.checkBox_closeAtTime.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_closeTime
            // 
            this.dateTimePicker_closeTime.CustomFormat = "HH:mm:ss";
            this.dateTimePicker_closeTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_closeTime.ShowUpDown = true;
            this.dateTimePicker_closeTime.Location = new System.Drawing.Point(110, 135);
            this.dateTimePicker_closeTime.Name = "dateTimePicker_closeTime";
            this.dateTimePicker_closeTime.Size = new System.Drawing.Size(100, 21);
            this.dateTimePicker_closeTime.TabIndex = 15;
            // 
            // checkBox_timeSync
            // 
            this.checkBox_timeSync.AutoSize = true;
            this.checkBox_timeSync.Location = new System.Drawing.Point(300, 139);
            this.checkBox_timeSync.Name = "checkBox_timeSync";
            this.checkBox_timeSync.TabIndex = 16;
            this.checkBox_timeSync.Text = "与服务器同步时间";
            this.checkBox_timeSync.UseVisualStyleBackColor = true;
            // 
            // crystalButton_updateScreenInfo
            // 
            this.crystalButton_updateScreenInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_updateScreenInfo.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_updateScreenInfo.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_updateScreenInfo.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_updateScreenInfo.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_updateScreenInfo.ButtonCornorRadius = 3;
            this.crystalButton_updateScreenInfo.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_updateScreenInfo.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_updateScreenInfo.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_updateScreenInfo.IsButtonFoucs = false;
            this.crystalButton_updateScreenInfo.Location = new System.Drawing.Point(10, 440);
            this.crystalButton_updateScreenInfo.Name = "crystalButton_updateScreenInfo";
            this.crystalButton_updateScreenInfo.Size = new System.Drawing.Size(100, 29);
            this.crystalButton_updateScreenInfo.TabIndex = 2;
            this.crystalButton_updateScreenInfo.Text = "更新屏信息";
            this.crystalButton_updateScreenInfo.Transparency = 50;
            this.crystalButton_updateScreenInfo.UseVisualStyleBackColor = false;
            this.crystalButton_updateScreenInfo.Click += new System.EventHandler(this.crystalButton_updateScreenInfo_Click);
            // 
            // crystalButton_updateMonitorConfig
            // 
            this.crystalButton_updateMonitorConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_updateMonitorConfig.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_updateMonitorConfig.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_updateMonitorConfig.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_updateMonitorConfig.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_updateMonitorConfig.ButtonCornorRadius = 3;
            this.crystalButton_updateMonitorConfig.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_updateMonitorConfig.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_updateMonitorConfig.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_updateMonitorConfig.IsButtonFoucs = false;
            this.crystalButton_updateMonitorConfig.Location = new System.Drawing.Point(120, 440);
            this.crystalButton_updateMonitorConfig.Name = "crystalButton_updateMonitorConfig";
            this.crystalButton_updateMonitorConfig.Size = new System.Drawing.Size(110, 29);
            this.crystalButton_updateMonitorConfig.TabIndex = 3;
            this.crystalButton_updateMonitorConfig.Text = "更新监控配置";
            this.crystalButton_updateMonitorConfig.Transparency = 50;
            this.crystalButton_updateMonitorConfig.UseVisualStyleBackColor = false;
            this.crystalButton_updateMonitorConfig.Click += new System.EventHandler(this.crystalButton_updateMonitorConfig_Click);
            // 
            // crystalButton_lock
            // 
            this.crystalButton_lock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_lock.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_lock.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_lock.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_lock.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_lock.ButtonCornorRadius = 3;
            this.crystalButton_lock.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_lock.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_lock.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_lock.IsButtonFoucs = false;
            this.crystalButton_lock.Location = new System.Drawing.Point(240, 440);
            this.crystalButton_lock.Name = "crystalButton_lock";
            this.crystalButton_lock.Size = new System.Drawing.Size(90, 29);
            this.crystalButton_lock.TabIndex = 4;
            this.crystalButton_lock.Text = "锁定终端";
            this.crystalButton_lock.Transparency = 50;
            this.crystalButton_lock.UseVisualStyleBackColor = false;
            this.crystalButton_lock.Click += new System.EventHandler(this.crystalButton_lock_Click);
            // 
            // crystalButton_apply
            // 
            this.crystalButton_apply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_apply.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_apply.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_apply.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_apply.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_apply.ButtonCornorRadius = 3;
            this.crystalButton_apply.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_apply.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_apply.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_apply.IsButtonFoucs = false;
            this.crystalButton_apply.Location = new System.Drawing.Point(490, 440);
            this.crystalButton_apply.Name = "crystalButton_apply";
            this.crystalButton_apply.Size = new System.Drawing.Size(70, 29);
            this.crystalButton_apply.TabIndex = 5;
            this.crystalButton_apply.Text = "应用";
            this.crystalButton_apply.Transparency = 50;
            this.crystalButton_apply.UseVisualStyleBackColor = false;
            this.crystalButton_apply.Click += new System.EventHandler(this.crystalButton_apply_Click);
            // 
            // UC_ConfigTerminate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.crystalButton_apply);
            this.Controls.Add(this.crystalButton_lock);
            this.Controls.Add(this.crystalButton_updateMonitorConfig);
            this.Controls.Add(this.crystalButton_updateScreenInfo);
            this.Controls.Add(this.doublebufferGroupBox_terminal);
            this.Controls.Add(this.doublebufferGroupBox_server);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_ConfigTerminate";
            this.Size = new System.Drawing.Size(570, 480);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_proxyPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_heartInterval)).EndInit();
            this.doublebufferGroupBox_server.ResumeLayout(false);
            this.doublebufferGroupBox_server.PerformLayout();
            this.doublebufferGroupBox_terminal.ResumeLayout(false);
            this.doublebufferGroupBox_terminal.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_server;
        private System.Windows.Forms.Label label_webUri;
        private System.Windows.Forms.TextBox textBox_webUri;
        private System.Windows.Forms.CheckBox checkBox_enableSsl;
        private System.Windows.Forms.Label label_userIdentifier;
        private System.Windows.Forms.TextBox textBox_userIdentifier;
        private System.Windows.Forms.Label label_password;
        private System.Windows.Forms.TextBox textBox_password;
        private System.Windows.Forms.CheckBox checkBox_useProxy;
        private System.Windows.Forms.Label label_proxyIp;
        private System.Windows.Forms.TextBox textBox_proxyIp;
        private System.Windows.Forms.Label label_proxyPort;
        private System.Windows.Forms.NumericUpDown numericUpDown_proxyPort;
        private System.Windows.Forms.CheckBox checkBox_connectionVPN;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_terminal;
        private System.Windows.Forms.Label label_macAddrText;
        private System.Windows.Forms.ComboBox comboBox_macAddress;
        private System.Windows.Forms.Label label_heartInterval;
        private System.Windows.Forms.NumericUpDown numericUpDown_heartInterval;
        private System.Windows.Forms.Label label_downloadPath;
        private System.Windows.Forms.TextBox textBox_downloadPath;
        private System.Windows.Forms.Label label_hwController;
        private System.Windows.Forms.ComboBox comboBox_hwController;
        private System.Windows.Forms.Label label_language;
        private System.Windows.Forms.ComboBox comboBox_language;
        private System.Windows.Forms.Label label_operateLogSaveType;
        private System.Windows.Forms.ComboBox comboBox_operateLogSaveType;
        private System.Windows.Forms.Label label_playLogSaveType;
        private System.Windows.Forms.ComboBox comboBox_playLogSaveType;
        private System.Windows.Forms.CheckBox checkBox_closeAtTime;
        private System.Windows.Forms.DateTimePicker dateTimePicker_closeTime;
        private System.Windows.Forms.CheckBox checkBox_timeSync;
        private Nova.Control.CrystalButton crystalButton_updateScreenInfo;
        private Nova.Control.CrystalButton crystalButton_updateMonitorConfig;
        private Nova.Control.CrystalButton crystalButton_lock;
        private Nova.Control.CrystalButton crystalButton_apply;
    }
}
