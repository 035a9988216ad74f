namespace Nova.DrataVik.TC
{
    partial class UC_ScreenConfig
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
            this.numericUpDown_ScreenCnt = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_refresh = new Nova.Control.CrystalButton();
            this.crystalButton_ok = new Nova.Control.CrystalButton();
            this.crystalButton_cancel = new Nova.Control.CrystalButton();
            this.doublebufferGroupBox_screenCount = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.crystalButton_hideAllScreen = new Nova.Control.CrystalButton();
            this.tabControl_DispScreen = new System.Windows.Forms.TabControl();
            this.label_screenArea = new System.Windows.Forms.Label();
            this.crystalButton_displayAllScreen = new Nova.Control.CrystalButton();
            this.label_screenCount = new System.Windows.Forms.Label();
            this.groupBox_playSetting = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.label_Note4 = new System.Windows.Forms.Label();
            this.label_Note3 = new System.Windows.Forms.Label();
            this.checkBox_NormalRender = new System.Windows.Forms.CheckBox();
            this.checkBox_EffectVSync = new System.Windows.Forms.CheckBox();
            this.label_Note2 = new System.Windows.Forms.Label();
            this.label_Note1 = new System.Windows.Forms.Label();
            this.checkBox_VideoPreventStuck = new System.Windows.Forms.CheckBox();
            this.tabControl_PlaySettings = new System.Windows.Forms.TabControl();
            this.tabPage_PlaySettings = new System.Windows.Forms.TabPage();
            this.tabPage_THSettings = new System.Windows.Forms.TabPage();
            this.crystalButton_HMOK = new Nova.Control.CrystalButton();
            this.numericUpDown_ConnectionIndex_COM = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_ConnectionIndex_NC = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_FunctionIndex = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_PortIndex = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_SendingCardIndex = new System.Windows.Forms.NumericUpDown();
            this.comboBox_COM_COM = new System.Windows.Forms.ComboBox();
            this.comboBox_COM_NC = new System.Windows.Forms.ComboBox();
            this.label_InsertIndex2 = new System.Windows.Forms.Label();
            this.label_COM2 = new System.Windows.Forms.Label();
            this.label_insertIndex = new System.Windows.Forms.Label();
            this.label_multifunctionCardIndex = new System.Windows.Forms.Label();
            this.label_LANIndex = new System.Windows.Forms.Label();
            this.label_SendingCardIndex = new System.Windows.Forms.Label();
            this.label_COM = new System.Windows.Forms.Label();
            this.radioButton_COM = new System.Windows.Forms.RadioButton();
            this.radioButton_Networkcable = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScreenCnt)).BeginInit();
            this.doublebufferGroupBox_screenCount.SuspendLayout();
            this.groupBox_playSetting.SuspendLayout();
            this.tabControl_PlaySettings.SuspendLayout();
            this.tabPage_PlaySettings.SuspendLayout();
            this.tabPage_THSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ConnectionIndex_COM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ConnectionIndex_NC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FunctionIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PortIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SendingCardIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDown_ScreenCnt
            // 
            this.numericUpDown_ScreenCnt.Location = new System.Drawing.Point(131, 18);
            this.numericUpDown_ScreenCnt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.numericUpDown_ScreenCnt.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_ScreenCnt.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_ScreenCnt.Name = "numericUpDown_ScreenCnt";
            this.numericUpDown_ScreenCnt.Size = new System.Drawing.Size(59, 21);
            this.numericUpDown_ScreenCnt.TabIndex = 1;
            this.numericUpDown_ScreenCnt.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // crystalButton_refresh
            // 
            this.crystalButton_refresh.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_refresh.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_refresh.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_refresh.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_refresh.ButtonCornorRadius = 3;
            this.crystalButton_refresh.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_refresh.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_refresh.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_refresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_refresh.IsButtonFoucs = false;
            this.crystalButton_refresh.Location = new System.Drawing.Point(195, 17);
            this.crystalButton_refresh.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_refresh.Name = "crystalButton_refresh";
            this.crystalButton_refresh.Size = new System.Drawing.Size(108, 23);
            this.crystalButton_refresh.TabIndex = 3;
            this.crystalButton_refresh.Text = "更新";
            this.crystalButton_refresh.Transparency = 50;
            this.crystalButton_refresh.UseVisualStyleBackColor = false;
            this.crystalButton_refresh.Click += new System.EventHandler(this.crystalButton_refresh_Click);
            // 
            // crystalButton_ok
            // 
            this.crystalButton_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_ok.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_ok.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_ok.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_ok.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_ok.ButtonCornorRadius = 3;
            this.crystalButton_ok.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_ok.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_ok.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_ok.IsButtonFoucs = false;
            this.crystalButton_ok.Location = new System.Drawing.Point(435, 414);
            this.crystalButton_ok.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_ok.Name = "crystalButton_ok";
            this.crystalButton_ok.Size = new System.Drawing.Size(58, 29);
            this.crystalButton_ok.TabIndex = 4;
            this.crystalButton_ok.Text = "确定";
            this.crystalButton_ok.Transparency = 50;
            this.crystalButton_ok.UseVisualStyleBackColor = false;
            this.crystalButton_ok.Click += new System.EventHandler(this.crystalButton_ok_Click);
            // 
            // crystalButton_cancel
            // 
            this.crystalButton_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_cancel.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_cancel.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_cancel.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_cancel.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_cancel.ButtonCornorRadius = 3;
            this.crystalButton_cancel.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_cancel.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_cancel.IsButtonFoucs = false;
            this.crystalButton_cancel.Location = new System.Drawing.Point(498, 414);
            this.crystalButton_cancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_cancel.Name = "crystalButton_cancel";
            this.crystalButton_cancel.Size = new System.Drawing.Size(58, 29);
            this.crystalButton_cancel.TabIndex = 5;
            this.crystalButton_cancel.Text = "取消";
            this.crystalButton_cancel.Transparency = 50;
            this.crystalButton_cancel.UseVisualStyleBackColor = false;
            this.crystalButton_cancel.Click += new System.EventHandler(this.crystalButton_cancel_Click);
            // 
            // doublebufferGroupBox_screenCount
            // 
            this.doublebufferGroupBox_screenCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.doublebufferGroupBox_screenCount.BackColor = System.Drawing.Color.Transparent;
            this.doublebufferGroupBox_screenCount.Controls.Add(this.crystalButton_hideAllScreen);
            this.doublebufferGroupBox_screenCount.Controls.Add(this.tabControl_DispScreen);
            this.doublebufferGroupBox_screenCount.Controls.Add(this.label_screenArea);
            this.doublebufferGroupBox_screenCount.Controls.Add(this.crystalButton_displayAllScreen);
            this.doublebufferGroupBox_screenCount.Controls.Add(this.label_screenCount);
            this.doublebufferGroupBox_screenCount.Controls.Add(this.numericUpDown_ScreenCnt);
            this.doublebufferGroupBox_screenCount.Controls.Add(this.crystalButton_refresh);
            this.doublebufferGroupBox_screenCount.ForeColor = System.Drawing.SystemColors.ControlText;
            this.doublebufferGroupBox_screenCount.Location = new System.Drawing.Point(3, 5);
            this.doublebufferGroupBox_screenCount.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_screenCount.Name = "doublebufferGroupBox_screenCount";
            this.doublebufferGroupBox_screenCount.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_screenCount.Size = new System.Drawing.Size(553, 153);
            this.doublebufferGroupBox_screenCount.TabIndex = 6;
            this.doublebufferGroupBox_screenCount.TabStop = false;
            this.doublebufferGroupBox_screenCount.Text = "显示屏配置";
            // 
            // crystalButton_hideAllScreen
            // 
            this.crystalButton_hideAllScreen.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_hideAllScreen.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_hideAllScreen.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_hideAllScreen.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_hideAllScreen.ButtonCornorRadius = 3;
            this.crystalButton_hideAllScreen.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_hideAllScreen.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_hideAllScreen.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_hideAllScreen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_hideAllScreen.IsButtonFoucs = false;
            this.crystalButton_hideAllScreen.Location = new System.Drawing.Point(447, 18);
            this.crystalButton_hideAllScreen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_hideAllScreen.Name = "crystalButton_hideAllScreen";
            this.crystalButton_hideAllScreen.Size = new System.Drawing.Size(86, 23);
            this.crystalButton_hideAllScreen.TabIndex = 5;
            this.crystalButton_hideAllScreen.Text = "隐藏全部窗口";
            this.crystalButton_hideAllScreen.Transparency = 50;
            this.crystalButton_hideAllScreen.UseVisualStyleBackColor = false;
            this.crystalButton_hideAllScreen.Click += new System.EventHandler(this.crystalButton_hideAllScreen_Click);
            // 
            // tabControl_DispScreen
            // 
            this.tabControl_DispScreen.Location = new System.Drawing.Point(131, 47);
            this.tabControl_DispScreen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabControl_DispScreen.Name = "tabControl_DispScreen";
            this.tabControl_DispScreen.SelectedIndex = 0;
            this.tabControl_DispScreen.Size = new System.Drawing.Size(406, 100);
            this.tabControl_DispScreen.TabIndex = 2;
            // 
            // label_screenArea
            // 
            this.label_screenArea.BackColor = System.Drawing.Color.Transparent;
            this.label_screenArea.Location = new System.Drawing.Point(0, 47);
            this.label_screenArea.Name = "label_screenArea";
            this.label_screenArea.Size = new System.Drawing.Size(123, 21);
            this.label_screenArea.TabIndex = 4;
            this.label_screenArea.Text = "显示屏映射区域:";
            this.label_screenArea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // crystalButton_displayAllScreen
            // 
            this.crystalButton_displayAllScreen.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_displayAllScreen.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_displayAllScreen.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_displayAllScreen.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_displayAllScreen.ButtonCornorRadius = 3;
            this.crystalButton_displayAllScreen.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_displayAllScreen.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_displayAllScreen.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_displayAllScreen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_displayAllScreen.IsButtonFoucs = false;
            this.crystalButton_displayAllScreen.Location = new System.Drawing.Point(346, 18);
            this.crystalButton_displayAllScreen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_displayAllScreen.Name = "crystalButton_displayAllScreen";
            this.crystalButton_displayAllScreen.Size = new System.Drawing.Size(86, 23);
            this.crystalButton_displayAllScreen.TabIndex = 4;
            this.crystalButton_displayAllScreen.Text = "显示全部窗口";
            this.crystalButton_displayAllScreen.Transparency = 50;
            this.crystalButton_displayAllScreen.UseVisualStyleBackColor = false;
            this.crystalButton_displayAllScreen.Click += new System.EventHandler(this.crystalButton_displayAllScreen_Click);
            // 
            // label_screenCount
            // 
            this.label_screenCount.BackColor = System.Drawing.Color.Transparent;
            this.label_screenCount.Location = new System.Drawing.Point(3, 18);
            this.label_screenCount.Name = "label_screenCount";
            this.label_screenCount.Size = new System.Drawing.Size(120, 21);
            this.label_screenCount.TabIndex = 0;
            this.label_screenCount.Text = "显示屏个数:";
            this.label_screenCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox_playSetting
            // 
            this.groupBox_playSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_playSetting.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_playSetting.Controls.Add(this.label_Note4);
            this.groupBox_playSetting.Controls.Add(this.label_Note3);
            this.groupBox_playSetting.Controls.Add(this.checkBox_NormalRender);
            this.groupBox_playSetting.Controls.Add(this.checkBox_EffectVSync);
            this.groupBox_playSetting.Controls.Add(this.label_Note2);
            this.groupBox_playSetting.Controls.Add(this.label_Note1);
            this.groupBox_playSetting.Controls.Add(this.checkBox_VideoPreventStuck);
            this.groupBox_playSetting.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox_playSetting.Location = new System.Drawing.Point(8, 162);
            this.groupBox_playSetting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox_playSetting.Name = "groupBox_playSetting";
            this.groupBox_playSetting.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox_playSetting.Size = new System.Drawing.Size(548, 245);
            this.groupBox_playSetting.TabIndex = 8;
            this.groupBox_playSetting.TabStop = false;
            this.groupBox_playSetting.Text = "播放设置";
            // 
            // label_Note4
            // 
            this.label_Note4.Location = new System.Drawing.Point(31, 233);
            this.label_Note4.Name = "label_Note4";
            this.label_Note4.Size = new System.Drawing.Size(520, 23);
            this.label_Note4.TabIndex = 0;
            this.label_Note4.Visible = false;
            // 
            // label_Note3
            // 
            this.label_Note3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Note3.Location = new System.Drawing.Point(31, 166);
            this.label_Note3.Name = "label_Note3";
            this.label_Note3.Size = new System.Drawing.Size(507, 48);
            this.label_Note3.TabIndex = 8;
            this.label_Note3.Text = "注:若计算机显卡配置低，显存小于512M内存，可使用该模式来降低资源占用率，但可能会出现部分视频叠加透明文字会闪烁的问题（软件默认使用高级渲染模式)；";
            // 
            // checkBox_NormalRender
            // 
            this.checkBox_NormalRender.AutoSize = true;
            this.checkBox_NormalRender.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.checkBox_NormalRender.Location = new System.Drawing.Point(13, 144);
            this.checkBox_NormalRender.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBox_NormalRender.Name = "checkBox_NormalRender";
            this.checkBox_NormalRender.Size = new System.Drawing.Size(147, 21);
            this.checkBox_NormalRender.TabIndex = 7;
            this.checkBox_NormalRender.Text = "普通视频渲染模式";
            this.checkBox_NormalRender.UseVisualStyleBackColor = true;
            // 
            // checkBox_EffectVSync
            // 
            this.checkBox_EffectVSync.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_EffectVSync.AutoSize = true;
            this.checkBox_EffectVSync.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.checkBox_EffectVSync.Location = new System.Drawing.Point(13, 74);
            this.checkBox_EffectVSync.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBox_EffectVSync.Name = "checkBox_EffectVSync";
            this.checkBox_EffectVSync.Size = new System.Drawing.Size(207, 21);
            this.checkBox_EffectVSync.TabIndex = 4;
            this.checkBox_EffectVSync.Text = "启用图片特效抗切割线绘制";
            this.checkBox_EffectVSync.UseVisualStyleBackColor = true;
            // 
            // label_Note2
            // 
            this.label_Note2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Note2.Location = new System.Drawing.Point(31, 96);
            this.label_Note2.Name = "label_Note2";
            this.label_Note2.Size = new System.Drawing.Size(507, 43);
            this.label_Note2.TabIndex = 5;
            this.label_Note2.Text = "注:使能该功能后，播放图片特效时CPU利用率将增大；若图片特效没有垂直方向的移动或变化，可不启用该功能；";
            // 
            // label_Note1
            // 
            this.label_Note1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Note1.Location = new System.Drawing.Point(31, 38);
            this.label_Note1.Name = "label_Note1";
            this.label_Note1.Size = new System.Drawing.Size(507, 32);
            this.label_Note1.TabIndex = 3;
            this.label_Note1.Text = "注:使能该功能后，若播放过程中视频画面出现卡死（不动）的现象，软件能快速停止当前视频，切换到下一个媒体的播放.";
            // 
            // checkBox_VideoPreventStuck
            // 
            this.checkBox_VideoPreventStuck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_VideoPreventStuck.AutoSize = true;
            this.checkBox_VideoPreventStuck.Font = new System.Drawing.Font("Calibri", 10F, System.Drawing.FontStyle.Bold);
            this.checkBox_VideoPreventStuck.Location = new System.Drawing.Point(13, 16);
            this.checkBox_VideoPreventStuck.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBox_VideoPreventStuck.Name = "checkBox_VideoPreventStuck";
            this.checkBox_VideoPreventStuck.Size = new System.Drawing.Size(162, 21);
            this.checkBox_VideoPreventStuck.TabIndex = 2;
            this.checkBox_VideoPreventStuck.Text = "启用视频防卡死功能";
            this.checkBox_VideoPreventStuck.UseVisualStyleBackColor = true;
            // 
            // tabControl_PlaySettings
            // 
            this.tabControl_PlaySettings.Controls.Add(this.tabPage_PlaySettings);
            this.tabControl_PlaySettings.Controls.Add(this.tabPage_THSettings);
            this.tabControl_PlaySettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_PlaySettings.Location = new System.Drawing.Point(0, 0);
            this.tabControl_PlaySettings.Name = "tabControl_PlaySettings";
            this.tabControl_PlaySettings.SelectedIndex = 0;
            this.tabControl_PlaySettings.Size = new System.Drawing.Size(570, 480);
            this.tabControl_PlaySettings.TabIndex = 9;
            // 
            // tabPage_PlaySettings
            // 
            this.tabPage_PlaySettings.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.tabPage_PlaySettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabPage_PlaySettings.Controls.Add(this.doublebufferGroupBox_screenCount);
            this.tabPage_PlaySettings.Controls.Add(this.crystalButton_cancel);
            this.tabPage_PlaySettings.Controls.Add(this.crystalButton_ok);
            this.tabPage_PlaySettings.Controls.Add(this.groupBox_playSetting);
            this.tabPage_PlaySettings.Location = new System.Drawing.Point(4, 22);
            this.tabPage_PlaySettings.Name = "tabPage_PlaySettings";
            this.tabPage_PlaySettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_PlaySettings.Size = new System.Drawing.Size(562, 454);
            this.tabPage_PlaySettings.TabIndex = 0;
            this.tabPage_PlaySettings.Text = "播放设置";
            this.tabPage_PlaySettings.UseVisualStyleBackColor = true;
            // 
            // tabPage_THSettings
            // 
            this.tabPage_THSettings.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.tabPage_THSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabPage_THSettings.Controls.Add(this.crystalButton_HMOK);
            this.tabPage_THSettings.Controls.Add(this.numericUpDown_ConnectionIndex_COM);
            this.tabPage_THSettings.Controls.Add(this.numericUpDown_ConnectionIndex_NC);
            this.tabPage_THSettings.Controls.Add(this.numericUpDown_FunctionIndex);
            this.tabPage_THSettings.Controls.Add(this.numericUpDown_PortIndex);
            this.tabPage_THSettings.Controls.Add(this.numericUpDown_SendingCardIndex);
            this.tabPage_THSettings.Controls.Add(this.comboBox_COM_COM);
            this.tabPage_THSettings.Controls.Add(this.comboBox_COM_NC);
            this.tabPage_THSettings.Controls.Add(this.label_InsertIndex2);
            this.tabPage_THSettings.Controls.Add(this.label_COM2);
            this.tabPage_THSettings.Controls.Add(this.label_insertIndex);
            this.tabPage_THSettings.Controls.Add(this.label_multifunctionCardIndex);
            this.tabPage_THSettings.Controls.Add(this.label_LANIndex);
            this.tabPage_THSettings.Controls.Add(this.label_SendingCardIndex);
            this.tabPage_THSettings.Controls.Add(this.label_COM);
            this.tabPage_THSettings.Controls.Add(this.radioButton_COM);
            this.tabPage_THSettings.Controls.Add(this.radioButton_Networkcable);
            this.tabPage_THSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPage_THSettings.Name = "tabPage_THSettings";
            this.tabPage_THSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_THSettings.Size = new System.Drawing.Size(562, 454);
            this.tabPage_THSettings.TabIndex = 1;
            this.tabPage_THSettings.Text = "配置温湿度探头";
            this.tabPage_THSettings.UseVisualStyleBackColor = true;
            // 
            // crystalButton_HMOK
            // 
            this.crystalButton_HMOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_HMOK.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_HMOK.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_HMOK.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_HMOK.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_HMOK.ButtonCornorRadius = 3;
            this.crystalButton_HMOK.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_HMOK.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_HMOK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_HMOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_HMOK.IsButtonFoucs = false;
            this.crystalButton_HMOK.Location = new System.Drawing.Point(497, 414);
            this.crystalButton_HMOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_HMOK.Name = "crystalButton_HMOK";
            this.crystalButton_HMOK.Size = new System.Drawing.Size(58, 29);
            this.crystalButton_HMOK.TabIndex = 5;
            this.crystalButton_HMOK.Text = "确定";
            this.crystalButton_HMOK.Transparency = 50;
            this.crystalButton_HMOK.UseVisualStyleBackColor = false;
            this.crystalButton_HMOK.Click += new System.EventHandler(this.crystalButton_HMOK_Click);
            // 
            // numericUpDown_ConnectionIndex_COM
            // 
            this.numericUpDown_ConnectionIndex_COM.Enabled = false;
            this.numericUpDown_ConnectionIndex_COM.Location = new System.Drawing.Point(221, 321);
            this.numericUpDown_ConnectionIndex_COM.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown_ConnectionIndex_COM.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_ConnectionIndex_COM.Name = "numericUpDown_ConnectionIndex_COM";
            this.numericUpDown_ConnectionIndex_COM.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_ConnectionIndex_COM.TabIndex = 3;
            this.numericUpDown_ConnectionIndex_COM.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_ConnectionIndex_NC
            // 
            this.numericUpDown_ConnectionIndex_NC.Location = new System.Drawing.Point(221, 186);
            this.numericUpDown_ConnectionIndex_NC.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown_ConnectionIndex_NC.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_ConnectionIndex_NC.Name = "numericUpDown_ConnectionIndex_NC";
            this.numericUpDown_ConnectionIndex_NC.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_ConnectionIndex_NC.TabIndex = 3;
            this.numericUpDown_ConnectionIndex_NC.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_FunctionIndex
            // 
            this.numericUpDown_FunctionIndex.Location = new System.Drawing.Point(222, 156);
            this.numericUpDown_FunctionIndex.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown_FunctionIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_FunctionIndex.Name = "numericUpDown_FunctionIndex";
            this.numericUpDown_FunctionIndex.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_FunctionIndex.TabIndex = 3;
            this.numericUpDown_FunctionIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_PortIndex
            // 
            this.numericUpDown_PortIndex.Location = new System.Drawing.Point(221, 126);
            this.numericUpDown_PortIndex.Maximum = new decimal(new int[] { 4, 0, 0, 0 });
            this.numericUpDown_PortIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_PortIndex.Name = "numericUpDown_PortIndex";
            this.numericUpDown_PortIndex.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_PortIndex.TabIndex = 3;
            this.numericUpDown_PortIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDown_SendingCardIndex
            // 
            this.numericUpDown_SendingCardIndex.Location = new System.Drawing.Point(221, 96);
            this.numericUpDown_SendingCardIndex.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDown_SendingCardIndex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_SendingCardIndex.Name = "numericUpDown_SendingCardIndex";
            this.numericUpDown_SendingCardIndex.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_SendingCardIndex.TabIndex = 3;
            this.numericUpDown_SendingCardIndex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // comboBox_COM_COM
            // 
            this.comboBox_COM_COM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_COM_COM.Enabled = false;
            this.comboBox_COM_COM.FormattingEnabled = true;
            this.comboBox_COM_COM.Location = new System.Drawing.Point(220, 286);
            this.comboBox_COM_COM.Name = "comboBox_COM_COM";
            this.comboBox_COM_COM.Size = new System.Drawing.Size(121, 20);
            this.comboBox_COM_COM.TabIndex = 2;
            // 
            // comboBox_COM_NC
            // 
            this.comboBox_COM_NC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_COM_NC.FormattingEnabled = true;
            this.comboBox_COM_NC.Location = new System.Drawing.Point(221, 67);
            this.comboBox_COM_NC.Name = "comboBox_COM_NC";
            this.comboBox_COM_NC.Size = new System.Drawing.Size(121, 20);
            this.comboBox_COM_NC.TabIndex = 2;
            // 
            // label_InsertIndex2
            // 
            this.label_InsertIndex2.AutoSize = true;
            this.label_InsertIndex2.Location = new System.Drawing.Point(137, 330);
            this.label_InsertIndex2.Name = "label_InsertIndex2";
            this.label_InsertIndex2.Size = new System.Drawing.Size(53, 12);
            this.label_InsertIndex2.TabIndex = 1;
            this.label_InsertIndex2.Text = "接入序号";
            // 
            // label_COM2
            // 
            this.label_COM2.AutoSize = true;
            this.label_COM2.Location = new System.Drawing.Point(161, 294);
            this.label_COM2.Name = "label_COM2";
            this.label_COM2.Size = new System.Drawing.Size(29, 12);
            this.label_COM2.TabIndex = 1;
            this.label_COM2.Text = "串口";
            // 
            // label_insertIndex
            // 
            this.label_insertIndex.AutoSize = true;
            this.label_insertIndex.Location = new System.Drawing.Point(137, 195);
            this.label_insertIndex.Name = "label_insertIndex";
            this.label_insertIndex.Size = new System.Drawing.Size(53, 12);
            this.label_insertIndex.TabIndex = 1;
            this.label_insertIndex.Text = "接入序号";
            // 
            // label_multifunctionCardIndex
            // 
            this.label_multifunctionCardIndex.AutoSize = true;
            this.label_multifunctionCardIndex.Location = new System.Drawing.Point(113, 165);
            this.label_multifunctionCardIndex.Name = "label_multifunctionCardIndex";
            this.label_multifunctionCardIndex.Size = new System.Drawing.Size(77, 12);
            this.label_multifunctionCardIndex.TabIndex = 1;
            this.label_multifunctionCardIndex.Text = "多功能卡序号";
            // 
            // label_LANIndex
            // 
            this.label_LANIndex.AutoSize = true;
            this.label_LANIndex.Location = new System.Drawing.Point(149, 135);
            this.label_LANIndex.Name = "label_LANIndex";
            this.label_LANIndex.Size = new System.Drawing.Size(41, 12);
            this.label_LANIndex.TabIndex = 1;
            this.label_LANIndex.Text = "网口号";
            // 
            // label_SendingCardIndex
            // 
            this.label_SendingCardIndex.AutoSize = true;
            this.label_SendingCardIndex.Location = new System.Drawing.Point(125, 105);
            this.label_SendingCardIndex.Name = "label_SendingCardIndex";
            this.label_SendingCardIndex.Size = new System.Drawing.Size(65, 12);
            this.label_SendingCardIndex.TabIndex = 1;
            this.label_SendingCardIndex.Text = "发送卡序号";
            // 
            // label_COM
            // 
            this.label_COM.AutoSize = true;
            this.label_COM.Location = new System.Drawing.Point(161, 75);
            this.label_COM.Name = "label_COM";
            this.label_COM.Size = new System.Drawing.Size(29, 12);
            this.label_COM.TabIndex = 1;
            this.label_COM.Text = "串口";
            // 
            // radioButton_COM
            // 
            this.radioButton_COM.AutoSize = true;
            this.radioButton_COM.Location = new System.Drawing.Point(63, 249);
            this.radioButton_COM.Name = "radioButton_COM";
            this.radioButton_COM.Size = new System.Drawing.Size(155, 16);
            this.radioButton_COM.TabIndex = 0;
            this.radioButton_COM.Text = "位于串口上的多功能卡上";
            this.radioButton_COM.UseVisualStyleBackColor = true;
            this.radioButton_COM.CheckedChanged += new System.EventHandler(this.radioButton_COM_CheckedChanged);
            // 
            // radioButton_Networkcable
            // 
            this.radioButton_Networkcable.AutoSize = true;
            this.radioButton_Networkcable.Checked = true;
            this.radioButton_Networkcable.Location = new System.Drawing.Point(63, 27);
            this.radioButton_Networkcable.Name = "radioButton_Networkcable";
            this.radioButton_Networkcable.Size = new System.Drawing.Size(155, 16);
            this.radioButton_Networkcable.TabIndex = 0;
            this.radioButton_Networkcable.TabStop = true;
            this.radioButton_Networkcable.Text = "位于网线上的多功能卡上";
            this.radioButton_Networkcable.UseVisualStyleBackColor = true;
            this.radioButton_Networkcable.CheckedChanged += new System.EventHandler(this.radioButton_Networkcable_CheckedChanged);
            // 
            // UC_ScreenConfig
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.tabControl_PlaySettings);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_ScreenConfig";
            this.Size = new System.Drawing.Size(570, 480);
            this.Load += new System.EventHandler(this.UC_ScreenConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScreenCnt)).EndInit();
            this.doublebufferGroupBox_screenCount.ResumeLayout(false);
            this.groupBox_playSetting.ResumeLayout(false);
            this.groupBox_playSetting.PerformLayout();
            this.tabControl_PlaySettings.ResumeLayout(false);
            this.tabPage_PlaySettings.ResumeLayout(false);
            this.tabPage_THSettings.ResumeLayout(false);
            this.tabPage_THSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ConnectionIndex_COM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ConnectionIndex_NC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_FunctionIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PortIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_SendingCardIndex)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.NumericUpDown numericUpDown_ScreenCnt;
        private Nova.Control.CrystalButton crystalButton_refresh;
        private Nova.Control.CrystalButton crystalButton_ok;
        private Nova.Control.CrystalButton crystalButton_cancel;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_screenCount;
        private Nova.Control.CrystalButton crystalButton_displayAllScreen;
        private Nova.Control.CrystalButton crystalButton_hideAllScreen;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox groupBox_playSetting;
        private System.Windows.Forms.TabControl tabControl_DispScreen;
        private System.Windows.Forms.Label label_Note1;
        private System.Windows.Forms.CheckBox checkBox_VideoPreventStuck;
        private System.Windows.Forms.CheckBox checkBox_EffectVSync;
        private System.Windows.Forms.Label label_Note2;
        private System.Windows.Forms.Label label_Note4;
        private System.Windows.Forms.Label label_Note3;
        private System.Windows.Forms.CheckBox checkBox_NormalRender;
        private System.Windows.Forms.Label label_screenArea;
        private System.Windows.Forms.Label label_screenCount;
        private System.Windows.Forms.TabControl tabControl_PlaySettings;
        private System.Windows.Forms.TabPage tabPage_PlaySettings;
        private System.Windows.Forms.TabPage tabPage_THSettings;
        private System.Windows.Forms.NumericUpDown numericUpDown_ConnectionIndex_COM;
        private System.Windows.Forms.NumericUpDown numericUpDown_ConnectionIndex_NC;
        private System.Windows.Forms.NumericUpDown numericUpDown_FunctionIndex;
        private System.Windows.Forms.NumericUpDown numericUpDown_PortIndex;
        private System.Windows.Forms.NumericUpDown numericUpDown_SendingCardIndex;
        private System.Windows.Forms.ComboBox comboBox_COM_COM;
        private System.Windows.Forms.ComboBox comboBox_COM_NC;
        private System.Windows.Forms.Label label_InsertIndex2;
        private System.Windows.Forms.Label label_COM2;
        private System.Windows.Forms.Label label_insertIndex;
        private System.Windows.Forms.Label label_multifunctionCardIndex;
        private System.Windows.Forms.Label label_LANIndex;
        private System.Windows.Forms.Label label_SendingCardIndex;
        private System.Windows.Forms.Label label_COM;
        private System.Windows.Forms.RadioButton radioButton_COM;
        private System.Windows.Forms.RadioButton radioButton_Networkcable;
        private Nova.Control.CrystalButton crystalButton_HMOK;
    }
}
