namespace Nova.DrataVik.TC
{
    using HIKVStreamProtocol;
    using Nova.Camera.Common;
    using Nova.Camera.YiView;
    using Nova.Control;
    using Nova.Control.DoubleBufferControl;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 网络摄像头参数设置面板(YiView、HiKVison 共用)：编辑摄像头ID、服务器地址、端口、用户名、密码和传输方式，
    /// 点击确定后生成 CurCameraInfo 并发出 CameraInfoChangedEvent
    /// </summary>
    internal abstract class UC_IpCameraSettings : DoubleBufferUserControl
    {
        private DoublebufferGroupBox doublebufferGroupBox_cameraParam;
        private Label label_cameraID;
        private Label label_serverName;
        private Label label_port;
        private Label label_userName;
        private Label label_password;
        private Label label_tranType;
        protected TextBox textBox_cameraID;
        protected TextBox textBox_serverName;
        protected NumericUpDown numericUpDown_port;
        protected TextBox textBox_userName;
        protected TextBox textBox_password;
        protected ComboBox comboBox_tranType;
        private CrystalButton crystalButton_save;

        /// <summary>
        /// 摄像头参数改变事件
        /// </summary>
        public event EventHandler CameraInfoChangedEvent;

        /// <summary>
        /// 点击确定后的摄像头参数
        /// </summary>
        public CameraInfo CurCameraInfo { get; private set; }

        /// <param name="tranTypes">传输方式的选项</param>
        protected UC_IpCameraSettings(string[] tranTypes)
        {
            // The combo box is created in InitializeComponent, so the options can only be added
            // after it.
            this.InitializeComponent();
            this.comboBox_tranType.Items.AddRange(tranTypes);
            // Selects the first option by default. tranTypes must not be empty, or setting
            // SelectedIndex throws.
            this.comboBox_tranType.SelectedIndex = 0;
        }

        /// <summary>
        /// 用界面上的值生成该类摄像头的参数
        /// </summary>
        protected abstract CameraInfo CreateCameraInfo();

        /// <summary>
        /// 把摄像头参数显示到界面上
        /// </summary>
        protected void SetFields(CameraInfo info, string serverName, string userName, string password, int tranType)
        {
            this.textBox_cameraID.Text = info.ID;
            // Port must lie in 0..65535, the control's range, or the Value setter throws.
            this.numericUpDown_port.Value = info.Port;
            this.textBox_serverName.Text = serverName;
            this.textBox_userName.Text = userName;
            this.textBox_password.Text = password;
            // tranType is an index into the options passed to the constructor.
            this.comboBox_tranType.SelectedIndex = tranType;
        }

        private void crystalButton_save_Click(object sender, EventArgs e)
        {
            // A new object is built on each click and stored before the event is raised, so
            // handlers read the values just confirmed.
            this.CurCameraInfo = this.CreateCameraInfo();
            if (this.CameraInfoChangedEvent != null)
            {
                this.CameraInfoChangedEvent(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.doublebufferGroupBox_cameraParam = new DoublebufferGroupBox();
            this.label_cameraID = new Label();
            this.label_serverName = new Label();
            this.label_port = new Label();
            this.label_userName = new Label();
            this.label_password = new Label();
            this.label_tranType = new Label();
            this.textBox_cameraID = new TextBox();
            this.textBox_serverName = new TextBox();
            this.numericUpDown_port = new NumericUpDown();
            this.textBox_userName = new TextBox();
            this.textBox_password = new TextBox();
            this.comboBox_tranType = new ComboBox();
            this.crystalButton_save = new CrystalButton();
            this.doublebufferGroupBox_cameraParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_port)).BeginInit();
            base.SuspendLayout();
            Label[] labels = { this.label_cameraID, this.label_serverName, this.label_port, this.label_userName, this.label_password, this.label_tranType };
            string[] texts = { "摄像头ID：", "服务器地址：", "端口：", "用户名：", "密码：", "传输方式：" };
            System.Windows.Forms.Control[] fields = { this.textBox_cameraID, this.textBox_serverName, this.numericUpDown_port, this.textBox_userName, this.textBox_password, this.comboBox_tranType };
            string[] names = { "label_cameraID", "label_serverName", "label_port", "label_userName", "label_password", "label_tranType" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(40, 36 + 36 * i);
                labels[i].Name = names[i];
                labels[i].Text = texts[i];
                fields[i].Location = new Point(160, 32 + 36 * i);
                fields[i].Size = new Size(220, 21);
                fields[i].TabIndex = i;
                this.doublebufferGroupBox_cameraParam.Controls.Add(labels[i]);
                this.doublebufferGroupBox_cameraParam.Controls.Add(fields[i]);
            }
            this.textBox_cameraID.Name = "textBox_cameraID";
            this.textBox_serverName.Name = "textBox_serverName";
            this.numericUpDown_port.Name = "numericUpDown_port";
            this.numericUpDown_port.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.textBox_userName.Name = "textBox_userName";
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.PasswordChar = '*';
            this.comboBox_tranType.Name = "comboBox_tranType";
            this.comboBox_tranType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.doublebufferGroupBox_cameraParam.BackColor = Color.Transparent;
            this.doublebufferGroupBox_cameraParam.Location = new Point(1, 1);
            this.doublebufferGroupBox_cameraParam.Name = "doublebufferGroupBox_cameraParam";
            this.doublebufferGroupBox_cameraParam.Size = new Size(640, 0x139);
            this.doublebufferGroupBox_cameraParam.TabStop = false;
            this.doublebufferGroupBox_cameraParam.Text = "摄像头参数";
            this.crystalButton_save.BackColor = Color.DodgerBlue;
            this.crystalButton_save.BottonActivatedColor = Color.DeepSkyBlue;
            this.crystalButton_save.ButtonBusyBorderColor = Color.LightSlateGray;
            this.crystalButton_save.ButtonClickColor = Color.FromArgb(0, 0xc0, 0xc0);
            this.crystalButton_save.ButtonCornorRadius = 3;
            this.crystalButton_save.ButtonFreeBorderColor = Color.LightSlateGray;
            this.crystalButton_save.ButtonSelectedColor = Color.FromArgb(0, 0xc0, 0);
            this.crystalButton_save.ForeColor = Color.MidnightBlue;
            this.crystalButton_save.IsButtonFoucs = false;
            this.crystalButton_save.Location = new Point(650, 0x11a);
            this.crystalButton_save.Name = "crystalButton_save";
            this.crystalButton_save.Size = new Size(0x60, 0x21);
            this.crystalButton_save.TabIndex = 6;
            this.crystalButton_save.Text = "确定";
            this.crystalButton_save.Transparency = 50;
            this.crystalButton_save.UseVisualStyleBackColor = false;
            this.crystalButton_save.Click += new EventHandler(this.crystalButton_save_Click);
            base.AutoScaleMode = AutoScaleMode.None;
            base.Controls.Add(this.crystalButton_save);
            base.Controls.Add(this.doublebufferGroupBox_cameraParam);
            base.Size = new Size(0x2ec, 0x152);
            this.doublebufferGroupBox_cameraParam.ResumeLayout(false);
            this.doublebufferGroupBox_cameraParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_port)).EndInit();
            base.ResumeLayout(false);
        }
    }

    /// <summary>
    /// YiView 网络摄像头参数设置面板
    /// </summary>
    internal class UC_YiViewCameraSettings : UC_IpCameraSettings
    {
        /// <param name="camStatus">摄像头，其 CameraInfo 为要编辑的 YiViewIpCameraInfo</param>
        /// <param name="langFile">语言包；界面文字由 Frm_cameraSettings 统一更新</param>
        public UC_YiViewCameraSettings(ICameraAdapter camStatus, string langFile)
            : base(new string[] { "TCP", "UDP" })
        {
            this.Name = "UC_YiViewCameraSettings";
            YiViewIpCameraInfo info = camStatus.CameraInfo as YiViewIpCameraInfo;
            if (info != null)
            {
                // If the adapter holds another kind of CameraInfo, the fields stay empty with TCP
                // selected.
                this.SetFields(info, info.ServerName, info.UserName, info.Password, info.TranType);
            }
        }

        protected override CameraInfo CreateCameraInfo()
        {
            // The transfer type is stored as the option index: 0 for TCP, 1 for UDP.
            return new YiViewIpCameraInfo(this.textBox_cameraID.Text, (int)this.numericUpDown_port.Value, this.textBox_serverName.Text,
                this.textBox_userName.Text, this.textBox_password.Text, this.comboBox_tranType.SelectedIndex);
        }
    }

    /// <summary>
    /// HiKVison 网络摄像头参数设置面板
    /// </summary>
    internal class UC_HiKvisonCameraSettings : UC_IpCameraSettings
    {
        /// <param name="camStatus">摄像头，其 CameraInfo 为要编辑的 HiKVisionIpCameraInfo</param>
        /// <param name="langFile">语言包；界面文字由 Frm_cameraSettings 统一更新</param>
        public UC_HiKvisonCameraSettings(ICameraAdapter camStatus, string langFile)
            : base(Enum.GetNames(typeof(StreamTransType)))
        {
            this.Name = "UC_HiKvisonCameraSettings";
            HiKVisionIpCameraInfo info = camStatus.CameraInfo as HiKVisionIpCameraInfo;
            if (info != null)
            {
                // The cast index equals the enum value only while StreamTransType values run 0, 1,
                // 2… in the order Enum.GetNames returns them.
                this.SetFields(info, info.ServerName, info.UserName, info.Password, (int)info.TranType);
            }
        }

        protected override CameraInfo CreateCameraInfo()
        {
            // Casts the index back the same way; this holds under the same rule on StreamTransType
            // values.
            return new HiKVisionIpCameraInfo(this.textBox_cameraID.Text, (int)this.numericUpDown_port.Value, this.textBox_serverName.Text,
                this.textBox_userName.Text, this.textBox_password.Text, (StreamTransType)this.comboBox_tranType.SelectedIndex);
        }
    }
}
