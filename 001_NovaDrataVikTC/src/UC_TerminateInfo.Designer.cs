namespace Nova.DrataVik.TC
{
    partial class UC_TerminateInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.doubleBufferTableLayoutPanel_main = new Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel();
            this.doubleBufferPanel1 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.doubleBufferPanel3 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.doublebufferGroupBox_equipConnectStatus = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.label_connectState = new System.Windows.Forms.Label();
            this.label_readStatusResText = new System.Windows.Forms.Label();
            this.label_readStatusRes = new System.Windows.Forms.Label();
            this.label_controllerStatus = new System.Windows.Forms.Label();
            this.label_lastReadStatusTime = new System.Windows.Forms.Label();
            this.label_lastReadStatusTimeText = new System.Windows.Forms.Label();
            this.doubleBufferPanel2 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.lbl_MD5Err = new System.Windows.Forms.Label();
            this.label_curListOrSchNameText = new System.Windows.Forms.Label();
            this.label_curListOrSchName = new System.Windows.Forms.Label();
            this.label_macAddrText = new System.Windows.Forms.Label();
            this.label_macAddress = new System.Windows.Forms.Label();
            this.doubleBufferPanel4 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.doublebufferGroupBox_systemInteractionInfo = new Nova.Control.DoubleBufferControl.DoublebufferGroupBox();
            this.label_remark = new System.Windows.Forms.Label();
            this.label_SystemTime = new System.Windows.Forms.Label();
            this.lbl_time = new System.Windows.Forms.Label();
            this.label_heartBeatLastTimeText = new System.Windows.Forms.Label();
            this.label_heartBeatIntervalText = new System.Windows.Forms.Label();
            this.label_lastHeartBeatRes = new System.Windows.Forms.Label();
            this.label_nextIntervalTime = new System.Windows.Forms.Label();
            this.label_heartBeatInterval = new System.Windows.Forms.Label();
            this.label_nextIntervalTimeText = new System.Windows.Forms.Label();
            this.label_lastHeartBeatResText = new System.Windows.Forms.Label();
            this.label_second = new System.Windows.Forms.Label();
            this.label_heartBeatLastTime = new System.Windows.Forms.Label();
            this.doubleBufferTableLayoutPanel_main.SuspendLayout();
            this.doubleBufferPanel1.SuspendLayout();
            this.doubleBufferPanel3.SuspendLayout();
            this.doublebufferGroupBox_equipConnectStatus.SuspendLayout();
            this.doubleBufferPanel2.SuspendLayout();
            this.doubleBufferPanel4.SuspendLayout();
            this.doublebufferGroupBox_systemInteractionInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferTableLayoutPanel_main
            // 
            this.doubleBufferTableLayoutPanel_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferTableLayoutPanel_main.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferTableLayoutPanel_main.ColumnCount = 1;
            this.doubleBufferTableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferTableLayoutPanel_main.Controls.Add(this.doubleBufferPanel1, 0, 1);
            this.doubleBufferTableLayoutPanel_main.Controls.Add(this.doubleBufferPanel2, 0, 0);
            this.doubleBufferTableLayoutPanel_main.Controls.Add(this.doubleBufferPanel4, 0, 2);
            this.doubleBufferTableLayoutPanel_main.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferTableLayoutPanel_main.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferTableLayoutPanel_main.Name = "doubleBufferTableLayoutPanel_main";
            this.doubleBufferTableLayoutPanel_main.RowCount = 3;
            this.doubleBufferTableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 61F));
            this.doubleBufferTableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.doubleBufferTableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferTableLayoutPanel_main.Size = new System.Drawing.Size(570, 480);
            this.doubleBufferTableLayoutPanel_main.TabIndex = 2;
            // 
            // doubleBufferPanel1
            // 
            this.doubleBufferPanel1.Controls.Add(this.doubleBufferPanel3);
            this.doubleBufferPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel1.Location = new System.Drawing.Point(3, 63);
            this.doubleBufferPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new System.Drawing.Size(564, 166);
            this.doubleBufferPanel1.TabIndex = 0;
            // 
            // doubleBufferPanel3
            // 
            this.doubleBufferPanel3.Controls.Add(this.doublebufferGroupBox_equipConnectStatus);
            this.doubleBufferPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel3.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferPanel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel3.Name = "doubleBufferPanel3";
            this.doubleBufferPanel3.Size = new System.Drawing.Size(564, 166);
            this.doubleBufferPanel3.TabIndex = 0;
            // 
            // doublebufferGroupBox_equipConnectStatus
            // 
            this.doublebufferGroupBox_equipConnectStatus.Controls.Add(this.label_connectState);
            this.doublebufferGroupBox_equipConnectStatus.Controls.Add(this.label_readStatusResText);
            this.doublebufferGroupBox_equipConnectStatus.Controls.Add(this.label_readStatusRes);
            this.doublebufferGroupBox_equipConnectStatus.Controls.Add(this.label_controllerStatus);
            this.doublebufferGroupBox_equipConnectStatus.Controls.Add(this.label_lastReadStatusTime);
            this.doublebufferGroupBox_equipConnectStatus.Controls.Add(this.label_lastReadStatusTimeText);
            this.doublebufferGroupBox_equipConnectStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doublebufferGroupBox_equipConnectStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.doublebufferGroupBox_equipConnectStatus.Location = new System.Drawing.Point(0, 0);
            this.doublebufferGroupBox_equipConnectStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_equipConnectStatus.Name = "doublebufferGroupBox_equipConnectStatus";
            this.doublebufferGroupBox_equipConnectStatus.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_equipConnectStatus.Size = new System.Drawing.Size(564, 166);
            this.doublebufferGroupBox_equipConnectStatus.TabIndex = 37;
            this.doublebufferGroupBox_equipConnectStatus.TabStop = false;
            this.doublebufferGroupBox_equipConnectStatus.Text = "设备连接信息";
            // 
            // label_connectState
            // 
            this.label_connectState.BackColor = System.Drawing.Color.Transparent;
            this.label_connectState.Location = new System.Drawing.Point(15, 20);
            this.label_connectState.Name = "label_connectState";
            this.label_connectState.Size = new System.Drawing.Size(146, 33);
            this.label_connectState.TabIndex = 17;
            this.label_connectState.Text = "设备连接状态:";
            this.label_connectState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_readStatusResText
            // 
            this.label_readStatusResText.BackColor = System.Drawing.Color.Transparent;
            this.label_readStatusResText.Location = new System.Drawing.Point(15, 104);
            this.label_readStatusResText.Name = "label_readStatusResText";
            this.label_readStatusResText.Size = new System.Drawing.Size(146, 33);
            this.label_readStatusResText.TabIndex = 30;
            this.label_readStatusResText.Tag = "";
            this.label_readStatusResText.Text = "设备状态读取结果:";
            this.label_readStatusResText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_readStatusRes
            // 
            this.label_readStatusRes.AutoSize = true;
            this.label_readStatusRes.BackColor = System.Drawing.Color.Transparent;
            this.label_readStatusRes.Location = new System.Drawing.Point(181, 114);
            this.label_readStatusRes.Name = "label_readStatusRes";
            this.label_readStatusRes.Size = new System.Drawing.Size(29, 12);
            this.label_readStatusRes.TabIndex = 31;
            this.label_readStatusRes.Text = "失败";
            // 
            // label_controllerStatus
            // 
            this.label_controllerStatus.AutoSize = true;
            this.label_controllerStatus.BackColor = System.Drawing.Color.Transparent;
            this.label_controllerStatus.Location = new System.Drawing.Point(181, 30);
            this.label_controllerStatus.Name = "label_controllerStatus";
            this.label_controllerStatus.Size = new System.Drawing.Size(71, 12);
            this.label_controllerStatus.TabIndex = 18;
            this.label_controllerStatus.Text = "正在连接...";
            // 
            // label_lastReadStatusTime
            // 
            this.label_lastReadStatusTime.AutoSize = true;
            this.label_lastReadStatusTime.BackColor = System.Drawing.Color.Transparent;
            this.label_lastReadStatusTime.Location = new System.Drawing.Point(181, 71);
            this.label_lastReadStatusTime.Name = "label_lastReadStatusTime";
            this.label_lastReadStatusTime.Size = new System.Drawing.Size(0, 12);
            this.label_lastReadStatusTime.TabIndex = 33;
            // 
            // label_lastReadStatusTimeText
            // 
            this.label_lastReadStatusTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_lastReadStatusTimeText.Location = new System.Drawing.Point(15, 61);
            this.label_lastReadStatusTimeText.Name = "label_lastReadStatusTimeText";
            this.label_lastReadStatusTimeText.Size = new System.Drawing.Size(146, 33);
            this.label_lastReadStatusTimeText.TabIndex = 32;
            this.label_lastReadStatusTimeText.Tag = "";
            this.label_lastReadStatusTimeText.Text = "上一次读取状态时间:";
            this.label_lastReadStatusTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // doubleBufferPanel2
            // 
            this.doubleBufferPanel2.Controls.Add(this.lbl_MD5Err);
            this.doubleBufferPanel2.Controls.Add(this.label_curListOrSchNameText);
            this.doubleBufferPanel2.Controls.Add(this.label_curListOrSchName);
            this.doubleBufferPanel2.Controls.Add(this.label_macAddrText);
            this.doubleBufferPanel2.Controls.Add(this.label_macAddress);
            this.doubleBufferPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel2.Location = new System.Drawing.Point(3, 2);
            this.doubleBufferPanel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel2.Name = "doubleBufferPanel2";
            this.doubleBufferPanel2.Size = new System.Drawing.Size(564, 57);
            this.doubleBufferPanel2.TabIndex = 39;
            // 
            // lbl_MD5Err
            // 
            this.lbl_MD5Err.AutoSize = true;
            this.lbl_MD5Err.Location = new System.Drawing.Point(307, 40);
            this.lbl_MD5Err.Name = "lbl_MD5Err";
            this.lbl_MD5Err.Size = new System.Drawing.Size(0, 12);
            this.lbl_MD5Err.TabIndex = 32;
            // 
            // label_curListOrSchNameText
            // 
            this.label_curListOrSchNameText.BackColor = System.Drawing.Color.Transparent;
            this.label_curListOrSchNameText.Location = new System.Drawing.Point(8, 41);
            this.label_curListOrSchNameText.Name = "label_curListOrSchNameText";
            this.label_curListOrSchNameText.Size = new System.Drawing.Size(158, 25);
            this.label_curListOrSchNameText.TabIndex = 30;
            this.label_curListOrSchNameText.Text = "当前播放的排期名称:";
            this.label_curListOrSchNameText.Visible = false;
            // 
            // label_curListOrSchName
            // 
            this.label_curListOrSchName.AutoSize = true;
            this.label_curListOrSchName.Location = new System.Drawing.Point(164, 41);
            this.label_curListOrSchName.Name = "label_curListOrSchName";
            this.label_curListOrSchName.Size = new System.Drawing.Size(0, 12);
            this.label_curListOrSchName.TabIndex = 31;
            this.label_curListOrSchName.Visible = false;
            // 
            // label_macAddrText
            // 
            this.label_macAddrText.BackColor = System.Drawing.Color.Transparent;
            this.label_macAddrText.Location = new System.Drawing.Point(33, 25);
            this.label_macAddrText.Name = "label_macAddrText";
            this.label_macAddrText.Size = new System.Drawing.Size(131, 12);
            this.label_macAddrText.TabIndex = 20;
            this.label_macAddrText.Text = "MAC地址:";
            this.label_macAddrText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_macAddress
            // 
            this.label_macAddress.AutoSize = true;
            this.label_macAddress.Location = new System.Drawing.Point(184, 25);
            this.label_macAddress.Name = "label_macAddress";
            this.label_macAddress.Size = new System.Drawing.Size(23, 12);
            this.label_macAddress.TabIndex = 29;
            this.label_macAddress.Text = "mac";
            // 
            // doubleBufferPanel4
            // 
            this.doubleBufferPanel4.Controls.Add(this.doublebufferGroupBox_systemInteractionInfo);
            this.doubleBufferPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel4.Location = new System.Drawing.Point(3, 233);
            this.doubleBufferPanel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel4.Name = "doubleBufferPanel4";
            this.doubleBufferPanel4.Size = new System.Drawing.Size(564, 245);
            this.doubleBufferPanel4.TabIndex = 40;
            // 
            // doublebufferGroupBox_systemInteractionInfo
            // 
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_remark);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_SystemTime);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.lbl_time);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_heartBeatLastTimeText);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_heartBeatIntervalText);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_lastHeartBeatRes);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_nextIntervalTime);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_heartBeatInterval);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_nextIntervalTimeText);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_lastHeartBeatResText);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_second);
            this.doublebufferGroupBox_systemInteractionInfo.Controls.Add(this.label_heartBeatLastTime);
            this.doublebufferGroupBox_systemInteractionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doublebufferGroupBox_systemInteractionInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.doublebufferGroupBox_systemInteractionInfo.Location = new System.Drawing.Point(0, 0);
            this.doublebufferGroupBox_systemInteractionInfo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_systemInteractionInfo.Name = "doublebufferGroupBox_systemInteractionInfo";
            this.doublebufferGroupBox_systemInteractionInfo.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_systemInteractionInfo.Size = new System.Drawing.Size(564, 245);
            this.doublebufferGroupBox_systemInteractionInfo.TabIndex = 38;
            this.doublebufferGroupBox_systemInteractionInfo.TabStop = false;
            this.doublebufferGroupBox_systemInteractionInfo.Text = "系统交互信息";
            // 
            // label_remark
            // 
            this.label_remark.Location = new System.Drawing.Point(337, 163);
            this.label_remark.Name = "label_remark";
            this.label_remark.Size = new System.Drawing.Size(219, 51);
            this.label_remark.TabIndex = 37;
            this.label_remark.Text = "提示：修改电脑时区后请重启软件";
            // 
            // label_SystemTime
            // 
            this.label_SystemTime.Location = new System.Drawing.Point(21, 153);
            this.label_SystemTime.Name = "label_SystemTime";
            this.label_SystemTime.Size = new System.Drawing.Size(140, 33);
            this.label_SystemTime.TabIndex = 36;
            this.label_SystemTime.Text = "系统时间";
            this.label_SystemTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_time
            // 
            this.lbl_time.AutoSize = true;
            this.lbl_time.Location = new System.Drawing.Point(179, 163);
            this.lbl_time.Name = "lbl_time";
            this.lbl_time.Size = new System.Drawing.Size(71, 12);
            this.lbl_time.TabIndex = 36;
            this.lbl_time.Text = "2012-12-12 ";
            // 
            // label_heartBeatLastTimeText
            // 
            this.label_heartBeatLastTimeText.Location = new System.Drawing.Point(15, 34);
            this.label_heartBeatLastTimeText.Name = "label_heartBeatLastTimeText";
            this.label_heartBeatLastTimeText.Size = new System.Drawing.Size(146, 33);
            this.label_heartBeatLastTimeText.TabIndex = 22;
            this.label_heartBeatLastTimeText.Text = "上一次系统交互时间:";
            this.label_heartBeatLastTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_heartBeatIntervalText
            // 
            this.label_heartBeatIntervalText.Location = new System.Drawing.Point(15, 192);
            this.label_heartBeatIntervalText.Name = "label_heartBeatIntervalText";
            this.label_heartBeatIntervalText.Size = new System.Drawing.Size(146, 33);
            this.label_heartBeatIntervalText.TabIndex = 26;
            this.label_heartBeatIntervalText.Text = "系统交互间隔:";
            this.label_heartBeatIntervalText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_lastHeartBeatRes
            // 
            this.label_lastHeartBeatRes.AutoSize = true;
            this.label_lastHeartBeatRes.Location = new System.Drawing.Point(181, 84);
            this.label_lastHeartBeatRes.Name = "label_lastHeartBeatRes";
            this.label_lastHeartBeatRes.Size = new System.Drawing.Size(17, 12);
            this.label_lastHeartBeatRes.TabIndex = 25;
            this.label_lastHeartBeatRes.Text = "OK";
            // 
            // label_nextIntervalTime
            // 
            this.label_nextIntervalTime.AutoSize = true;
            this.label_nextIntervalTime.Location = new System.Drawing.Point(179, 123);
            this.label_nextIntervalTime.Name = "label_nextIntervalTime";
            this.label_nextIntervalTime.Size = new System.Drawing.Size(113, 12);
            this.label_nextIntervalTime.TabIndex = 35;
            this.label_nextIntervalTime.Text = "2011.3.11 10:38:38";
            // 
            // label_heartBeatInterval
            // 
            this.label_heartBeatInterval.AutoSize = true;
            this.label_heartBeatInterval.Location = new System.Drawing.Point(179, 202);
            this.label_heartBeatInterval.Name = "label_heartBeatInterval";
            this.label_heartBeatInterval.Size = new System.Drawing.Size(29, 12);
            this.label_heartBeatInterval.TabIndex = 27;
            this.label_heartBeatInterval.Text = "3000";
            // 
            // label_nextIntervalTimeText
            // 
            this.label_nextIntervalTimeText.Location = new System.Drawing.Point(15, 113);
            this.label_nextIntervalTimeText.Name = "label_nextIntervalTimeText";
            this.label_nextIntervalTimeText.Size = new System.Drawing.Size(146, 33);
            this.label_nextIntervalTimeText.TabIndex = 34;
            this.label_nextIntervalTimeText.Text = "下一次系统交互时间:";
            this.label_nextIntervalTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_lastHeartBeatResText
            // 
            this.label_lastHeartBeatResText.Location = new System.Drawing.Point(15, 74);
            this.label_lastHeartBeatResText.Name = "label_lastHeartBeatResText";
            this.label_lastHeartBeatResText.Size = new System.Drawing.Size(146, 33);
            this.label_lastHeartBeatResText.TabIndex = 24;
            this.label_lastHeartBeatResText.Text = "上一次系统交互结果:";
            this.label_lastHeartBeatResText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_second
            // 
            this.label_second.AutoSize = true;
            this.label_second.Location = new System.Drawing.Point(214, 202);
            this.label_second.Name = "label_second";
            this.label_second.Size = new System.Drawing.Size(11, 12);
            this.label_second.TabIndex = 28;
            this.label_second.Text = "s";
            // 
            // label_heartBeatLastTime
            // 
            this.label_heartBeatLastTime.AutoSize = true;
            this.label_heartBeatLastTime.Location = new System.Drawing.Point(179, 45);
            this.label_heartBeatLastTime.Name = "label_heartBeatLastTime";
            this.label_heartBeatLastTime.Size = new System.Drawing.Size(113, 12);
            this.label_heartBeatLastTime.TabIndex = 23;
            this.label_heartBeatLastTime.Text = "2011.3.11 10:38:38";
            // 
            // UC_TerminateInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.doubleBufferTableLayoutPanel_main);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_TerminateInfo";
            this.Size = new System.Drawing.Size(570, 480);
            this.Load += new System.EventHandler(this.UC_TerminateInfo_Load);
            this.doubleBufferTableLayoutPanel_main.ResumeLayout(false);
            this.doubleBufferPanel1.ResumeLayout(false);
            this.doubleBufferPanel3.ResumeLayout(false);
            this.doublebufferGroupBox_equipConnectStatus.ResumeLayout(false);
            this.doublebufferGroupBox_equipConnectStatus.PerformLayout();
            this.doubleBufferPanel2.ResumeLayout(false);
            this.doubleBufferPanel2.PerformLayout();
            this.doubleBufferPanel4.ResumeLayout(false);
            this.doublebufferGroupBox_systemInteractionInfo.ResumeLayout(false);
            this.doublebufferGroupBox_systemInteractionInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        private Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel doubleBufferTableLayoutPanel_main;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel1;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_equipConnectStatus;
        private System.Windows.Forms.Label label_connectState;
        private System.Windows.Forms.Label label_readStatusResText;
        private System.Windows.Forms.Label label_readStatusRes;
        private System.Windows.Forms.Label label_controllerStatus;
        private System.Windows.Forms.Label label_lastReadStatusTime;
        private System.Windows.Forms.Label label_lastReadStatusTimeText;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel2;
        private System.Windows.Forms.Label label_macAddrText;
        private System.Windows.Forms.Label label_macAddress;
        private Nova.Control.DoubleBufferControl.DoublebufferGroupBox doublebufferGroupBox_systemInteractionInfo;
        private System.Windows.Forms.Label label_heartBeatLastTimeText;
        private System.Windows.Forms.Label label_heartBeatIntervalText;
        private System.Windows.Forms.Label label_lastHeartBeatRes;
        private System.Windows.Forms.Label label_nextIntervalTime;
        private System.Windows.Forms.Label label_heartBeatInterval;
        private System.Windows.Forms.Label label_nextIntervalTimeText;
        private System.Windows.Forms.Label label_lastHeartBeatResText;
        private System.Windows.Forms.Label label_second;
        private System.Windows.Forms.Label label_heartBeatLastTime;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel3;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel4;
        private System.Windows.Forms.Label label_curListOrSchNameText;
        private System.Windows.Forms.Label label_curListOrSchName;
        private System.Windows.Forms.Label lbl_time;
        private System.Windows.Forms.Label lbl_MD5Err;
        private System.Windows.Forms.Label label_SystemTime;
        private System.Windows.Forms.Label label_remark;
    }
}
