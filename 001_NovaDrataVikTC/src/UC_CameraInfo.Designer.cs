namespace Nova.DrataVik.TC
{
    partial class UC_CameraInfo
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
            this.doublebufferGroupBox_camera = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.label_cameraType = new System.Windows.Forms.Label();
            this.comboBox_cameraType = new System.Windows.Forms.ComboBox();
            this.listBox_camera = new System.Windows.Forms.ListBox();
            this.crystalButton_addCamera = new Nova.Control.CrystalButton();
            this.crystalButton_deleteCamera = new Nova.Control.CrystalButton();
            this.checkBox_cameraCapture = new System.Windows.Forms.CheckBox();
            this.crystalButton_cameraOK = new Nova.Control.CrystalButton();
            this.doublebufferGroupBox_screenShot = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.checkBox_screenCapture = new System.Windows.Forms.CheckBox();
            this.label_captureIntervalText = new System.Windows.Forms.Label();
            this.label_captureInterval = new System.Windows.Forms.Label();
            this.label_regionX = new System.Windows.Forms.Label();
            this.numericUpDown_regionX = new System.Windows.Forms.NumericUpDown();
            this.label_regionY = new System.Windows.Forms.Label();
            this.numericUpDown_regionY = new System.Windows.Forms.NumericUpDown();
            this.label_regionWidth = new System.Windows.Forms.Label();
            this.numericUpDown_regionWidth = new System.Windows.Forms.NumericUpDown();
            this.label_regionHeight = new System.Windows.Forms.Label();
            this.numericUpDown_regionHeight = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_regionOK = new Nova.Control.CrystalButton();
            this.label_maxPicCount = new System.Windows.Forms.Label();
            this.numericUpDown_maxPicCount = new System.Windows.Forms.NumericUpDown();
            this.crystalButton_maxPicCountOK = new Nova.Control.CrystalButton();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_maxPicCount)).BeginInit();
            this.doublebufferGroupBox_camera.SuspendLayout();
            this.doublebufferGroupBox_screenShot.SuspendLayout();
            this.SuspendLayout();
            // 
            // doublebufferGroupBox_camera
            // 
            this.doublebufferGroupBox_camera.BackColor = System.Drawing.Color.Transparent;
            this.doublebufferGroupBox_camera.Controls.Add(this.label_cameraType);
            this.doublebufferGroupBox_camera.Controls.Add(this.comboBox_cameraType);
            this.doublebufferGroupBox_camera.Controls.Add(this.listBox_camera);
            this.doublebufferGroupBox_camera.Controls.Add(this.crystalButton_addCamera);
            this.doublebufferGroupBox_camera.Controls.Add(this.crystalButton_deleteCamera);
            this.doublebufferGroupBox_camera.Controls.Add(this.checkBox_cameraCapture);
            this.doublebufferGroupBox_camera.Controls.Add(this.crystalButton_cameraOK);
            this.doublebufferGroupBox_camera.Location = new System.Drawing.Point(10, 5);
            this.doublebufferGroupBox_camera.Name = "doublebufferGroupBox_camera";
            this.doublebufferGroupBox_camera.Size = new System.Drawing.Size(550, 215);
            this.doublebufferGroupBox_camera.TabIndex = 0;
            this.doublebufferGroupBox_camera.TabStop = false;
            this.doublebufferGroupBox_camera.Text = "摄像头设置";
            // 
            // label_cameraType
            // 
            this.label_cameraType.AutoSize = true;
            this.label_cameraType.Location = new System.Drawing.Point(15, 27);
            this.label_cameraType.Name = "label_cameraType";
            this.label_cameraType.Text = "摄像头类型：";
            // 
            // comboBox_cameraType
            // 
            this.comboBox_cameraType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_cameraType.Items.AddRange(new object[] {
            "无",
            "YiView",
            "USB",
            "HiKVison"});
            this.comboBox_cameraType.Location = new System.Drawing.Point(110, 23);
            this.comboBox_cameraType.Name = "comboBox_cameraType";
            this.comboBox_cameraType.Size = new System.Drawing.Size(150, 20);
            this.comboBox_cameraType.TabIndex = 1;
            // 
            // listBox_camera
            // 
            this.listBox_camera.ItemHeight = 12;
            this.listBox_camera.Location = new System.Drawing.Point(15, 55);
            this.listBox_camera.Name = "listBox_camera";
            this.listBox_camera.Size = new System.Drawing.Size(420, 112);
            this.listBox_camera.TabIndex = 2;
            // 
            // crystalButton_addCamera
            // 
            this.crystalButton_addCamera.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_addCamera.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_addCamera.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_addCamera.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_addCamera.ButtonCornorRadius = 3;
            this.crystalButton_addCamera.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_addCamera.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_addCamera.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_addCamera.IsButtonFoucs = false;
            this.crystalButton_addCamera.Location = new System.Drawing.Point(450, 55);
            this.crystalButton_addCamera.Name = "crystalButton_addCamera";
            this.crystalButton_addCamera.Size = new System.Drawing.Size(90, 29);
            this.crystalButton_addCamera.TabIndex = 3;
            this.crystalButton_addCamera.Text = "添加";
            this.crystalButton_addCamera.Transparency = 50;
            this.crystalButton_addCamera.UseVisualStyleBackColor = false;
            this.crystalButton_addCamera.Click += new System.EventHandler(this.crystalButton_addCamera_Click);
            // 
            // crystalButton_deleteCamera
            // 
            this.crystalButton_deleteCamera.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_deleteCamera.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_deleteCamera.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_deleteCamera.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_deleteCamera.ButtonCornorRadius = 3;
            this.crystalButton_deleteCamera.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_deleteCamera.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_deleteCamera.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_deleteCamera.IsButtonFoucs = false;
            this.crystalButton_deleteCamera.Location = new System.Drawing.Point(450, 95);
            this.crystalButton_deleteCamera.Name = "crystalButton_deleteCamera";
            this.crystalButton_deleteCamera.Size = new System.Drawing.Size(90, 29);
            this.crystalButton_deleteCamera.TabIndex = 4;
            this.crystalButton_deleteCamera.Text = "删除";
            this.crystalButton_deleteCamera.Transparency = 50;
            this.crystalButton_deleteCamera.UseVisualStyleBackColor = false;
            this.crystalButton_deleteCamera.Click += new System.EventHandler(this.crystalButton_deleteCamera_Click);
            // 
            // checkBox_cameraCapture
            // 
            this.checkBox_cameraCapture.AutoSize = true;
            this.checkBox_cameraCapture.Enabled = false;
            this.checkBox_cameraCapture.Location = new System.Drawing.Point(15, 183);
            this.checkBox_cameraCapture.Name = "checkBox_cameraCapture";
            this.checkBox_cameraCapture.TabIndex = 5;
            this.checkBox_cameraCapture.Text = "启用摄像头拍照";
            this.checkBox_cameraCapture.UseVisualStyleBackColor = true;
            // 
            // crystalButton_cameraOK
            // 
            this.crystalButton_cameraOK.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_cameraOK.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_cameraOK.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_cameraOK.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_cameraOK.ButtonCornorRadius = 3;
            this.crystalButton_cameraOK.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_cameraOK.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_cameraOK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_cameraOK.IsButtonFoucs = false;
            this.crystalButton_cameraOK.Location = new System.Drawing.Point(450, 175);
            this.crystalButton_cameraOK.Name = "crystalButton_cameraOK";
            this.crystalButton_cameraOK.Size = new System.Drawing.Size(90, 29);
            this.crystalButton_cameraOK.TabIndex = 6;
            this.crystalButton_cameraOK.Text = "确定";
            this.crystalButton_cameraOK.Transparency = 50;
            this.crystalButton_cameraOK.UseVisualStyleBackColor = false;
            this.crystalButton_cameraOK.Click += new System.EventHandler(this.crystalButton_cameraOK_Click);
            // 
            // doublebufferGroupBox_screenShot
            // 
            this.doublebufferGroupBox_screenShot.BackColor = System.Drawing.Color.Transparent;
            this.doublebufferGroupBox_screenShot.Controls.Add(this.checkBox_screenCapture);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.label_captureIntervalText);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.label_captureInterval);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.label_regionX);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.numericUpDown_regionX);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.label_regionY);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.numericUpDown_regionY);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.label_regionWidth);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.numericUpDown_regionWidth);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.label_regionHeight);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.numericUpDown_regionHeight);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.crystalButton_regionOK);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.label_maxPicCount);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.numericUpDown_maxPicCount);
            this.doublebufferGroupBox_screenShot.Controls.Add(this.crystalButton_maxPicCountOK);
            this.doublebufferGroupBox_screenShot.Location = new System.Drawing.Point(10, 225);
            this.doublebufferGroupBox_screenShot.Name = "doublebufferGroupBox_screenShot";
            this.doublebufferGroupBox_screenShot.Size = new System.Drawing.Size(550, 200);
            this.doublebufferGroupBox_screenShot.TabIndex = 1;
            this.doublebufferGroupBox_screenShot.TabStop = false;
            this.doublebufferGroupBox_screenShot.Text = "截图设置";
            // 
            // checkBox_screenCapture
            // 
            this.checkBox_screenCapture.AutoSize = true;
            this.checkBox_screenCapture.Enabled = false;
            this.checkBox_screenCapture.Location = new System.Drawing.Point(15, 25);
            this.checkBox_screenCapture.Name = "checkBox_screenCapture";
            this.checkBox_screenCapture.TabIndex = 0;
            this.checkBox_screenCapture.Text = "启用屏幕截图";
            this.checkBox_screenCapture.UseVisualStyleBackColor = true;
            // 
            // label_captureIntervalText
            // 
            this.label_captureIntervalText.AutoSize = true;
            this.label_captureIntervalText.Location = new System.Drawing.Point(200, 27);
            this.label_captureIntervalText.Name = "label_captureIntervalText";
            this.label_captureIntervalText.Text = "采集周期(秒)：";
            // 
            // label_captureInterval
            // 
            this.label_captureInterval.AutoSize = true;
            this.label_captureInterval.Location = new System.Drawing.Point(300, 27);
            this.label_captureInterval.Name = "label_captureInterval";
            this.label_captureInterval.Text = "0";
            // 
            // label_regionX
            // 
            this.label_regionX.AutoSize = true;
            this.label_regionX.Location = new System.Drawing.Point(15, 63);
            this.label_regionX.Name = "label_regionX";
            this.label_regionX.Text = "X：";
            // 
            // numericUpDown_regionX
            // 
            this.numericUpDown_regionX.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDown_regionX.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_regionX.Location = new System.Drawing.Point(110, 59);
            this.numericUpDown_regionX.Name = "numericUpDown_regionX";
            this.numericUpDown_regionX.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown_regionX.TabIndex = 4;
            // 
            // label_regionY
            // 
            this.label_regionY.AutoSize = true;
            this.label_regionY.Location = new System.Drawing.Point(220, 63);
            this.label_regionY.Name = "label_regionY";
            this.label_regionY.Text = "Y：";
            // 
            // numericUpDown_regionY
            // 
            this.numericUpDown_regionY.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDown_regionY.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_regionY.Location = new System.Drawing.Point(300, 59);
            this.numericUpDown_regionY.Name = "numericUpDown_regionY";
            this.numericUpDown_regionY.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown_regionY.TabIndex = 6;
            // 
            // label_regionWidth
            // 
            this.label_regionWidth.AutoSize = true;
            this.label_regionWidth.Location = new System.Drawing.Point(15, 97);
            this.label_regionWidth.Name = "label_regionWidth";
            this.label_regionWidth.Text = "宽度：";
            // 
            // numericUpDown_regionWidth
            // 
            this.numericUpDown_regionWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDown_regionWidth.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_regionWidth.Location = new System.Drawing.Point(110, 93);
            this.numericUpDown_regionWidth.Name = "numericUpDown_regionWidth";
            this.numericUpDown_regionWidth.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown_regionWidth.TabIndex = 8;
            // 
            // label_regionHeight
            // 
            this.label_regionHeight.AutoSize = true;
            this.label_regionHeight.Location = new System.Drawing.Point(220, 97);
            this.label_regionHeight.Name = "label_regionHeight";
            this.label_regionHeight.Text = "高度：";
            // 
            // numericUpDown_regionHeight
            // 
            this.numericUpDown_regionHeight.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDown_regionHeight.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_regionHeight.Location = new System.Drawing.Point(300, 93);
            this.numericUpDown_regionHeight.Name = "numericUpDown_regionHeight";
            this.numericUpDown_regionHeight.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown_regionHeight.TabIndex = 10;
            // 
            // crystalButton_regionOK
            // 
            this.crystalButton_regionOK.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_regionOK.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_regionOK.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_regionOK.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_regionOK.ButtonCornorRadius = 3;
            this.crystalButton_regionOK.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_regionOK.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_regionOK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_regionOK.IsButtonFoucs = false;
            this.crystalButton_regionOK.Location = new System.Drawing.Point(450, 90);
            this.crystalButton_regionOK.Name = "crystalButton_regionOK";
            this.crystalButton_regionOK.Size = new System.Drawing.Size(90, 29);
            this.crystalButton_regionOK.TabIndex = 11;
            this.crystalButton_regionOK.Text = "确定";
            this.crystalButton_regionOK.Transparency = 50;
            this.crystalButton_regionOK.UseVisualStyleBackColor = false;
            this.crystalButton_regionOK.Click += new System.EventHandler(this.crystalButton_regionOK_Click);
            // 
            // label_maxPicCount
            // 
            this.label_maxPicCount.AutoSize = true;
            this.label_maxPicCount.Location = new System.Drawing.Point(15, 145);
            this.label_maxPicCount.Name = "label_maxPicCount";
            this.label_maxPicCount.Text = "最多保存图片数：";
            // 
            // numericUpDown_maxPicCount
            // 
            this.numericUpDown_maxPicCount.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDown_maxPicCount.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numericUpDown_maxPicCount.Location = new System.Drawing.Point(130, 141);
            this.numericUpDown_maxPicCount.Name = "numericUpDown_maxPicCount";
            this.numericUpDown_maxPicCount.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown_maxPicCount.TabIndex = 13;
            // 
            // crystalButton_maxPicCountOK
            // 
            this.crystalButton_maxPicCountOK.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_maxPicCountOK.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_maxPicCountOK.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_maxPicCountOK.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_maxPicCountOK.ButtonCornorRadius = 3;
            this.crystalButton_maxPicCountOK.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_maxPicCountOK.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_maxPicCountOK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_maxPicCountOK.IsButtonFoucs = false;
            this.crystalButton_maxPicCountOK.Location = new System.Drawing.Point(450, 138);
            this.crystalButton_maxPicCountOK.Name = "crystalButton_maxPicCountOK";
            this.crystalButton_maxPicCountOK.Size = new System.Drawing.Size(90, 29);
            this.crystalButton_maxPicCountOK.TabIndex = 14;
            this.crystalButton_maxPicCountOK.Text = "确定";
            this.crystalButton_maxPicCountOK.Transparency = 50;
            this.crystalButton_maxPicCountOK.UseVisualStyleBackColor = false;
            this.crystalButton_maxPicCountOK.Click += new System.EventHandler(this.crystalButton_maxPicCountOK_Click);
            // 
            // UC_CameraInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.doublebufferGroupBox_screenShot);
            this.Controls.Add(this.doublebufferGroupBox_camera);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_CameraInfo";
            this.Size = new System.Drawing.Size(570, 480);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_regionHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_maxPicCount)).EndInit();
            this.doublebufferGroupBox_camera.ResumeLayout(false);
            this.doublebufferGroupBox_camera.PerformLayout();
            this.doublebufferGroupBox_screenShot.ResumeLayout(false);
            this.doublebufferGroupBox_screenShot.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_camera;
        private System.Windows.Forms.Label label_cameraType;
        private System.Windows.Forms.ComboBox comboBox_cameraType;
        private System.Windows.Forms.ListBox listBox_camera;
        private Nova.Control.CrystalButton crystalButton_addCamera;
        private Nova.Control.CrystalButton crystalButton_deleteCamera;
        private System.Windows.Forms.CheckBox checkBox_cameraCapture;
        private Nova.Control.CrystalButton crystalButton_cameraOK;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_screenShot;
        private System.Windows.Forms.CheckBox checkBox_screenCapture;
        private System.Windows.Forms.Label label_captureIntervalText;
        private System.Windows.Forms.Label label_captureInterval;
        private System.Windows.Forms.Label label_regionX;
        private System.Windows.Forms.NumericUpDown numericUpDown_regionX;
        private System.Windows.Forms.Label label_regionY;
        private System.Windows.Forms.NumericUpDown numericUpDown_regionY;
        private System.Windows.Forms.Label label_regionWidth;
        private System.Windows.Forms.NumericUpDown numericUpDown_regionWidth;
        private System.Windows.Forms.Label label_regionHeight;
        private System.Windows.Forms.NumericUpDown numericUpDown_regionHeight;
        private Nova.Control.CrystalButton crystalButton_regionOK;
        private System.Windows.Forms.Label label_maxPicCount;
        private System.Windows.Forms.NumericUpDown numericUpDown_maxPicCount;
        private Nova.Control.CrystalButton crystalButton_maxPicCountOK;
    }
}
