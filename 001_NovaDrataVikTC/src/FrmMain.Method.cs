/*
 * Builds the terminal's periodic heartbeat request and shows its result, as part of the main form.
 * When a heartbeat starts, OnHeartBeatBeginEvent picks the target URL. The URL comes either from a
 * pending admin-server configuration command (_curConfigCmd, optionally reached over a VPN) or
 * from the saved system settings. GetPostData then fills the shared request parser with MAC, IP,
 * password, hardware monitor data, queued demands and command replies, and serializes it to XML.
 * The demand and reply lists that went out are kept in fields. UpdateHeartBeatResLanguage turns
 * the stored result into localized status text, and the tab handlers switch panels and decide
 * whether key presses are matched against the debug sequence.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Net.NetworkInformation;

using Nova.Diagnostics;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.Algorithms.CheckCodes;
using Nova.Zip;

namespace Nova.DrataVik.TC
{
    public partial class FrmMain 
    {
        #region OffLineProgram更新流程
        
        #region 成员函数

        #region private void UpdateHeartBeatResLanguage()
        /// <summary>
        /// 更新心跳结果显示信息的语言。
        /// </summary>
        private void UpdateHeartBeatResLanguage()
        {
            // A transport failure takes priority over any result code: when the last exchange did
            // not complete, _heartBeatRes is not looked at and only the communication-failure text
            // is shown.
            if (!this._bHeartBeatCommunicateOk)
            {
                //"与服务器通讯失败"
                string strInfo = "与服务器通讯失败";
                // Every label here follows the same pattern: a built-in default text, replaced by
                // the language table entry whose key is the lowercased name when a table is loaded
                // and holds that key. A missing table or key keeps the default.
                if (this._infoTable != null && this._infoTable.Contains("CommunicateFail".ToLower()))
                {
                    strInfo = (string)this._infoTable["CommunicateFail".ToLower()];
                }
                this._ucTerminateInfo.HeartBeatRes = strInfo;
                return;
            }

            // Failure codes are also written to the log; OK only updates the label.
            switch (this._heartBeatRes)
            {
                case SysErrorCode.OK:
                    //"成功"
                    string strInfo_1 = "成功";
                    if (this._infoTable != null && this._infoTable.Contains("Success".ToLower()))
                    {
                        strInfo_1 = (string)this._infoTable["Success".ToLower()];
                    }
                    this._ucTerminateInfo.HeartBeatRes = strInfo_1;
                    break;

                //终端不存在
                case SysErrorCode.TerminateNotExist: 
                    string strInfo_2 = "终端不存在";
                    if (this._infoTable != null && this._infoTable.Contains("TerminalNotExist".ToLower()))
                    {
                        strInfo_2 = (string)this._infoTable["TerminalNotExist".ToLower()];
                    }
                    this._ucTerminateInfo.HeartBeatRes = strInfo_2;
                    AddInfoToLog(LogRowHead(' ') + "失败原因：终端不存在");
                    break;
                //未知终端
                case SysErrorCode.UnknowTerminate:
                    //"终端不存在"
                    string strInfo_3 = "终端不存在";
                    // An unknown terminal is shown and logged with the same text as a terminal
                    // that does not exist, so the two codes look alike in the UI and in the log.
                    if (this._infoTable != null && this._infoTable.Contains("TerminalNotExist".ToLower()))
                    {
                        strInfo_3 = (string)this._infoTable["TerminalNotExist".ToLower()];
                    }
                    this._ucTerminateInfo.HeartBeatRes = strInfo_3;
                    AddInfoToLog(LogRowHead(' ') + "失败原因：终端不存在");
                    break;

                //XML文件不合法
                case SysErrorCode.XmlTextIllegal: 
                    //心跳数据格式错误
                    string strInfo_4 = "心跳数据格式错误";
                    if (this._infoTable != null && this._infoTable.Contains("IllegalXml".ToLower()))
                    {
                        strInfo_4 = (string)this._infoTable["IllegalXml".ToLower()];
                    }
                    this._ucTerminateInfo.HeartBeatRes = strInfo_4;
                    AddInfoToLog(LogRowHead(' ') + "失败原因：心跳数据格式错误");
                    break;

                //密码错误
                case SysErrorCode.PasswordError: 
                    string strInfo_5 = "密码错误";
                    if (this._infoTable != null && this._infoTable.Contains("AccountError".ToLower()))
                    {
                        strInfo_5 = (string)this._infoTable["AccountError".ToLower()];
                    }
                    this._ucTerminateInfo.HeartBeatRes = strInfo_5;
                    AddInfoToLog(LogRowHead(' ') + "失败原因：密码错误");
                    break;

                //服务端授权超时
                case SysErrorCode.ServerAuthorizeTimeout: 
                    //服务端未授权
                    string strInfo_6 = "服务端未授权";
                    if (this._infoTable != null && this._infoTable.Contains("ServerAuthTimeout".ToLower()))
                    {
                        strInfo_6 = (string)this._infoTable["ServerAuthTimeout".ToLower()];
                    }
                    this._ucTerminateInfo.HeartBeatRes = strInfo_6;
                    AddInfoToLog(LogRowHead(' ') + "失败原因：服务端未授权");
                    break;
                // Any other code leaves HeartBeatRes unchanged, so the label keeps whatever text
                // the previous result set.
                default:

                    break;
            }
        }
        #endregion private void UpdateHeartBeatResLanguage()

        #region UI事件响应函数

        #region private void tabStripButton_terminateInfo_Click(object sender, EventArgs e)
        //终端信息
        private void tabStripButton_terminateInfo_Click(object sender, EventArgs e)
        {
            // Refreshes the shown last-heartbeat time from the persisted settings each time the
            // panel is opened, in addition to the direct update GetPostData makes.
            this._ucTerminateInfo.LastHeartBeatTime = this._sysData.LastHeartBeatTime;
            this._ucTerminateInfo.Show();
            this._ucTerminateInfo.BringToFront();
            this._bCaptureDebugPwd = false;
        }
        #endregion private void tabStripButton_terminateInfo_Click(object sender, EventArgs e)

        #region private void tabStripButton_downLoadPlaylist_Click(object sender, EventArgs e)
        //下载节目
        private void tabStripButton_downLoadPlaylist_Click(object sender, EventArgs e)
        {
            this._ucDownLoadPlayProgram.Show();
            this._ucDownLoadPlayProgram.BringToFront();
            this._bCaptureDebugPwd = false;
        }
        #endregion private void tabStripButton_downLoadPlaylist_Click(object sender, EventArgs e)

        #region private void tabStripButton_upLoadLog_Click(object sender, EventArgs e)
        //日志管理
        private void tabStripButton_upLoadLog_Click(object sender, EventArgs e)
        {
            this._ucUpLoadLog.Show();
            this._ucUpLoadLog.BringToFront();
            this._bCaptureDebugPwd = false;
        }
        #endregion private void tabStripButton_upLoadLog_Click(object sender, EventArgs e)

        #region private void tabStripButton_configTerminate_Click(object sender, EventArgs e)
        //配置终端
        private void tabStripButton_configTerminate_Click(object sender, EventArgs e)
        {
            this._ucConfigTerminate.Show();
            this._ucConfigTerminate.BringToFront();
            // Only this tab and the camera tab arm debug-sequence capture. Every other tab handler
            // clears the flag, so FrmMain_KeyPress ignores keys unless one of these two panels was
            // the last one opened.
            this._bCaptureDebugPwd = true;
        }
        #endregion private void tabStripButton_configTerminate_Click(object sender, EventArgs e)

        #region private void toolStripButton_updateInfo_Click(object sender, EventArgs e)
        //更新信息
        private void toolStripButton_updateInfo_Click(object sender, EventArgs e)
        {
            this._ucUpdateInfo.Show();
            this._ucUpdateInfo.BringToFront();
            this._bCaptureDebugPwd = false;
        }
        #endregion private void toolStripButton_updateInfo_Click(object sender, EventArgs e)

        #region private void tabStripButton_playInfoConfig_Click(object sender, EventArgs e)
        //播放设置
        private void tabStripButton_playInfoConfig_Click(object sender, EventArgs e)
        {
            this._ucScreenConfig.Show();
            this._ucScreenConfig.BringToFront();
            this._bCaptureDebugPwd = false;
        }
        #endregion private void tabStripButton_playInfoConfig_Click(object sender, EventArgs e)

        #region private void toolStripButton_cameraInfo_Click(object sender, EventArgs e)
        //摄像头设置
        private void toolStripButton_cameraInfo_Click(object sender, EventArgs e)
        {
            this._ucCameraInfo.Show();
            this._ucCameraInfo.BringToFront();
            this._bCaptureDebugPwd = true;
        }
        #endregion private void toolStripButton_cameraInfo_Click(object sender, EventArgs e)

        #region private void tabStripButton_Encrypt_Click(object sender, EventArgs e)
        //DVI加密
        private void tabStripButton_Encrypt_Click(object sender, EventArgs e)
        {
            // Only disarms debug-sequence capture; no panel is shown.
            this._bCaptureDebugPwd = false;
        }

        private void tabStripButton_VideoSwitch_Click(object sender, EventArgs e)
        {
        }

        #endregion private void tabStripButton_Encrypt_Click(object sender, EventArgs e)

        #region private void tabStripButton_offlineSchedule_Click(object sender, EventArgs e)
        //离线节目表
        private void tabStripButton_offlineSchedule_Click(object sender, EventArgs e)
        {
            this._bCaptureDebugPwd = false;
        }
        #endregion private void tabStripButton_offlineSchedule_Click(object sender, EventArgs e)

        #region private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)
        /// <summary>
        /// While capture is armed, matches typed characters one by one against _debugPwd, with
        /// _currentDebugPwdIndex counting the characters matched so far. Example with a
        /// three-character sequence: three correct keys take the index 0→1→2→3, which equals the
        /// length and turns on debug mode; a wrong key at any point drops it back to 0.
        /// </summary>
        private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!this._bCaptureDebugPwd)
            {
                return;
            }

            //得到调试的序列号，则进入调试模式。
            if (e.KeyChar == this._debugPwd[this._currentDebugPwdIndex])
            {
                this._currentDebugPwdIndex++;
            }
            else//若有错，则从头开始。
            {
                // A wrong key resets progress, so the whole sequence must be typed again from its
                // first character.
                this._currentDebugPwdIndex = 0;
            }

            //判断序列是否完成。
            if (this._currentDebugPwdIndex != this._debugPwd.Length)
            {
                return;
            }
            // Resetting after a complete match keeps the next key press from indexing past the end
            // of _debugPwd and lets the sequence be entered again.
            this._currentDebugPwdIndex = 0;

            //显示调试选项，关闭心跳
            this._ucConfigTerminate.IsMacComboReadonly = false;
            // Together with the line above, this unlocks MAC selection and heartbeat-period
            // editing in the configuration panel.
            this._ucConfigTerminate.IsHeartBeatPeriodCanChange = true;

            // Debug mode makes GetPostData report _debugMacAdress instead of the machine's own MAC
            // address.
            this._bDebugMode = true;
        }
        #endregion private void FrmMain_KeyPress(object sender, KeyPressEventArgs e)

        #endregion UI事件响应函数

        #region VPN相关函数

        #region bool HeartBeatMigrationVpnConnection(int waitingSeconds)
        //创建VpnConnection的函数
        private bool HeartBeatMigrationVpnConnection(int waitingSeconds, string webUrl, string pwd, string userIdentifier)
        {
            // Asks VPNCreateOrConnection for the VPN named VpnName, passing the migration server
            // address, the terminal MAC, the password and the user id. If that call fails, there
            // is no connection to wait for.
            if (!VPNCreateOrConnection(true, webUrl, VpnName, this._sysData.MacAddress, pwd, userIdentifier))
            {
                return false;
            }

            //等待VPN连接成功
            int count = waitingSeconds * 1000 / 100;
            // Polls _vpnConnectStatus, which is set outside this method, in steps of 100 ms. The
            // poll count is waitingSeconds*1000/100, so the 150 passed by the heartbeat handler
            // gives 1500 polls and at most about 150 s of sleeping. Returns true only on
            // ConnectSuc, and false on ConnectionFail or when the polls run out.
            for (int i = 0; i < count; i++)
            {
                if (this._vpnConnectStatus == VpnConnectStatus.Connectioning)
                {
                    // The sleep happens only while the status is Connectioning. Success and
                    // failure are checked right after it, so a change during the sleep is seen in
                    // the same iteration.
                    Thread.Sleep(100);
                }

                if (this._vpnConnectStatus == VpnConnectStatus.ConnectionFail)
                {
                    return false;
                }

                if (this._vpnConnectStatus == VpnConnectStatus.ConnectSuc)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #endregion

        #region OnHeartBeatBeginEvent（object sender，HeartBeatEventArgs args）心跳事件处理

        #region private void OnHeartBeatBeginEvent(object sender, HeartBeatEventArgs args)

        /// <summary>
        /// Runs at the start of each heartbeat and fills args. Url gets the server endpoint and
        /// HeartBeatData gets the XML from GetPostData. On a failed VPN migration, Url is left
        /// empty while HeartBeatData is still built.
        /// </summary>
        private void OnHeartBeatBeginEvent(object sender, HeartBeatEventArgs args)
        {
            // 触发第三方插件心跳
            Nova.LCT.GigabitSystem.DVIEncryptAccessor.DVIEncryptInfo.TriggerServicePluginsHearBeat();
            
            #region 若有Admin服中获取的心跳信息文件。

            // A pending admin-server configuration command carries trial server settings. The
            // address, user id, password and SSL flag come from its CommandPara instead of the
            // saved settings.
            if (this._curConfigCmd != null) //Admin服中获取的心跳信息文件
            {
                //如果是从admin服中下发的数据
                string paras = this._curConfigCmd.CommandPara;
                string ipAdress;
                string deviceNo;
                string loginPasswd;
                bool enabelSSL;
                IsSetTerminalConfigCmdParaInvalid(paras, out ipAdress, out deviceNo, out loginPasswd, out enabelSSL);

                //记录日志。
                AddInfoToLog(LogRowHead('-')
                    + "开始心跳服务器迁移尝试心跳开始，心跳参数："
                    + "服务器地址：" + ipAdress
                    + "用户标识：" + deviceNo
                    + "用户密码：" + "******"
                    + "是否启用SSL：" + enabelSSL.ToString());

                // GetHeartBeatPhp supplies a path template containing the user-identifier
                // placeholder named by UserIdentifierName.
                string phpPath = "";
                this._phpConfigParser.GetHeartBeatPhp(ref phpPath);
                string deviceNo1 = deviceNo;
                string deviceNoFlag = this._phpConfigParser.UserIdentifierName;
                // With no user id, the placeholder and its trailing slash are removed; otherwise
                // the placeholder is replaced by the id. Example with placeholder X and template
                // a/X/hb.php: an empty id gives a/hb.php and id T1 gives a/T1/hb.php.
                if (deviceNo1 == "" || deviceNo1==null)
                {
                    phpPath = phpPath.Replace(deviceNoFlag + "/", "");
                }
                else
                {
                    phpPath = phpPath.Replace(deviceNoFlag, deviceNo1);
                }
                // In VPN mode the request targets the VPN URI, but only once the VPN to the new
                // address is up. Waiting for it blocks this handler for up to 150 s.
                if (this._sysData.bConnectionVPN)
                {
                    args.Url = "https://" + this._sysData.VPNUri + "/" + phpPath;

                    if (!HeartBeatMigrationVpnConnection(150, ipAdress, loginPasswd, deviceNo))
                    {
                        // Clearing Url on VPN failure skips the request to the new server for this
                        // heartbeat.
                        args.Url = "";//只心跳admin服务器。
                    }
                }
                else
                {
                    // Without a VPN, the address from the command is used directly. The scheme is
                    // https in every branch; enabelSSL is only logged here.
                    args.Url = "https://" + ipAdress + "/" + phpPath;
                }

                //当前心跳信息生成
                args.HeartBeatData = GetPostData();

            }

            #endregion

            #region 若无Admin服中获取的心跳信息文件。
            else
            {
                //记录日志。
                AddInfoToLog(LogRowHead('-')
                    + "开始心跳");

                string phpPath = "";
                this._phpConfigParser.GetHeartBeatPhp(ref phpPath);

                // Normal path: the same placeholder handling as above, but with the saved user id,
                // and with the saved web URL when no VPN is in use.
                string deviceNo1 = this._sysData.UserIdentifier;
                string deviceNoFlag = this._phpConfigParser.UserIdentifierName;
                if (deviceNo1 == "" || deviceNo1 == null)
                {
                    phpPath = phpPath.Replace(deviceNoFlag + "/", "");
                }
                else
                {
                    phpPath = phpPath.Replace(deviceNoFlag, deviceNo1);
                }
                if (this._sysData.bConnectionVPN)
                {
                    args.Url = "https://" + this._sysData.VPNUri + "/" + phpPath;
                }
                else
                {
                    args.Url = "https://" + this._sysData.WebUrl + "/" + phpPath;
                }
                // GetPostData checks _curConfigCmd itself to pick the password, so it agrees with
                // the branch chosen here as long as the field does not change in between.
                args.HeartBeatData = GetPostData();
            }
            #endregion
        }
        #endregion private void OnHeartBeatBeginEvent(object sender, HeartBeatEventArgs args)

        #region private string GetPostData()

        //得到心跳请求信息。
        private string GetPostData()
        {
            // In debug mode, the MAC reported to the server is _debugMacAdress, not the machine's
            // own.
            if (this._bDebugMode)
            {
                this._heartBeatRequestProtocolParser.SetMac(this._debugMacAdress);
            }
            else
            {
                this._heartBeatRequestProtocolParser.SetMac(this._sysData.MacAddress);

            }

            // The IP comes from GetIpAddress, which falls back to the last value it found.
            this._heartBeatRequestProtocolParser.SetIp(GetIpAddress());

            #region 若有Admin服中获取的心跳信息文件。

            if (this._curConfigCmd != null) //Admin服中获取的心跳信息文件
            {
                //如果是从admin服中下发的数据
                string paras = this._curConfigCmd.CommandPara;
                string ipAdress;
                string deviceNo;
                string loginPasswd;
                bool enabelSSL;
                // The command parameters are parsed again here only to get the trial password; the
                // other out values are not used.
                IsSetTerminalConfigCmdParaInvalid(paras, out ipAdress, out deviceNo, out loginPasswd, out enabelSSL);
                
                this._heartBeatRequestProtocolParser.SetPassword(loginPasswd);

            }

            #endregion

            #region 若无Admin服中获取的心跳信息文件。
            else
            {
                // Without a pending command, the password saved in the settings is sent.
                this._heartBeatRequestProtocolParser.SetPassword(this._sysData.Password);
            }
            #endregion

            //保存上次心跳时间。
            DateTime now = DateTime.Now;
            // The heartbeat time is stamped and persisted when the request is built, before any
            // reply arrives. NextHeartBeatTime is now plus HeartBeatInterval seconds; for example,
            // 10:00:00 with an interval of 300 gives 10:05:00.
            this._ucTerminateInfo.LastHeartBeatTime = now;
            this._ucTerminateInfo.NextHeartBeatTime = now.AddSeconds(this._sysData.HeartBeatInterval);
            this._sysData.LastHeartBeatTime = now;
            // Settings are written on every heartbeat, because LastHeartBeatTime changes each
            // time.
            SaveSysConfigData();

           //动态显示硬件配置信息
            string statusInfo;
            DateTime monitorDateTime;
            // statusInfo is empty, and monitorDateTime is normally the current UTC time, unless
            // ReadHardwareStatus decided to upload monitor data in this round.
            ReadHardwareStatus(out statusInfo, out monitorDateTime);

            //添加监控数据及时间

            this._heartBeatRequestProtocolParser.SetMonitorDateTime( monitorDateTime);
            this._heartBeatRequestProtocolParser.SetMonitorInfo(statusInfo);

            #region 添加需求数据
            string strWitePlayProgram;
            string strDownloadingPlayProgram;
            GetWiteAndDownLoadingPlayProgram(out strWitePlayProgram, out strDownloadingPlayProgram);
            // These three records are refreshed before AddDemandToHeartBeatData reads the demand
            // file, so the current playing, downloading and waiting lists go out in this same
            // request.
            this._xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DisplayType.ToString(), false, GetPlayingProgramIDAndName());
            this._xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DownloadType.ToString(), false, strDownloadingPlayProgram);
            this._xmlLocalDemandTypeFile.AddDemandType(DemandTypes.WaitDownloadPlayList.ToString(), false, strWitePlayProgram);

            //捕获并添加请求信息
            AddDemandToHeartBeatData();
            #endregion

            #region 添加各命令执行结果
            // Command results are added last. GetXmlString then serializes everything set on the
            // parser so far.
            AddCmdResToHeartBeatData();
            #endregion

            return this._heartBeatRequestProtocolParser.GetXmlString();
        }
        #endregion private string GetPostData()

        #region private string GetIpAddress( string GetLocalIpFlag ) 获取本机IP地址

        /// <summary>
        /// Returns the first IPv4 address of this host's DNS entry and caches it in _localIp. If no
        /// IPv4 address is listed, or the lookup throws, whatever _localIp held before is returned.
        /// </summary>
        private string GetIpAddress()
        {
            try
            {
                //获取本机ip
                IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
                IPAddress[] ips;
                ips = hostEntry.AddressList;
                for (int i = 0; i < hostEntry.AddressList.Length; i++)
                {
                    // IPv6 addresses are skipped. The order of AddressList decides which IPv4
                    // address is used on a machine with several adapters.
                    if (ips[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        _localIp = ips[i].ToString();
                        break;
                    }
                }
                return _localIp;
            }
            catch (Exception err)
            {
                AddInfoToLog(LogRowHead('*') + "获取IP地址时出现异常：" + err.Message);
                return _localIp;
            }
        }

        #endregion

        #region private void ReadHardwareStatus()

        /// <summary>
        /// Produces the monitor string and its timestamp for the heartbeat. status stays empty, so
        /// nothing is uploaded, unless monitor reading is enabled, a hardware helper exists, and
        /// either NextUploadMonitorTime has passed or the alarm thresholds force an upload. The
        /// format is computer status, hardware controller value, "+", then, when the file is read,
        /// the compressed file text, "+" and the screen info MD5 code.
        /// </summary>
        private void ReadHardwareStatus( out string status,out DateTime readTime)
        {
            //读取电脑状态
            string computerStatus = ReadComputerStatus();

            int hwController = this._sysData.HwController;
            string statusInfo = "";

            
            status = "";
            // Default timestamp for the early returns that do not set their own.
            readTime = DateTime.UtcNow;
            
           
         
             //读取硬件监控数据
            if (!this._sysData.IsReadMonitorInfo||this._iHwHelper == null)
            {
                return;
            }

            //"失败"
            string strFail = "失败";         
            if (this._infoTable != null && this._infoTable.Contains("Fail".ToLower()))
            {
                strFail = (string)this._infoTable["Fail".ToLower()];
            }

            //读取硬件状态文件。
            string filePath = this._iHwHelper.HardwareStatusFileName;
            // A null file path counts as a failed read. The reduced status (computer status plus
            // controller, with no file data) is still sent at most once an hour: when
            // NextUploadMonitorTime has passed, it is moved one hour ahead and saved.
            if (filePath == null)
            {
                AddInfoToLog(LogRowHead(' ') + "硬件状态文件路径为null"  );
                this._readStatusRes = false;
                this._ucTerminateInfo.ReadStatusRes = strFail;
                this._ucTerminateInfo.LastReadStatusTime = System.DateTime.Now;
                readTime = DateTime.UtcNow;

                if (this._sysData.NextUploadMonitorTime.CompareTo(System.DateTime.Now) > 0)
                    return;
                // Example: computer status "12.5*40*2048*10240+" and controller 3 give
                // "12.5*40*2048*10240+3+".
                status = computerStatus + hwController + "+";
                this._sysData.NextUploadMonitorTime = System.DateTime.Now.AddHours(1);
                SaveSysConfigData();  
        
                return;
            }

            //保存上次读取状态时间。
            DateTime lt = this._iHwHelper.LastReadStatusTime;
            this._ucTerminateInfo.LastReadStatusTime = lt;
            this._lastStatusTime = lt;

            // An empty path gets the same hourly reduced upload as the null case, but timestamped
            // with the helper's last read time in UTC.
            if (filePath == "")
            {
                AddInfoToLog(LogRowHead('　') + "硬件状态文件路径为空");
                this._readStatusRes = false;
                this._ucTerminateInfo.ReadStatusRes = strFail;
                readTime = this._lastStatusTime.ToUniversalTime();

                if (this._sysData.NextUploadMonitorTime.CompareTo(System.DateTime.Now) > 0)
                    return;
                status = computerStatus + hwController + "+";
                this._sysData.NextUploadMonitorTime = System.DateTime.Now.AddHours(1);
                SaveSysConfigData();
                return;
            }

            //"成功"
            string strSuccess = "成功";      
            if (this._infoTable != null && this._infoTable.Contains("Success".ToLower()))
            {
                strSuccess = (string)this._infoTable["Success".ToLower()];
            }
            // A non-empty path is treated as a successful read before the file is opened.
            this._readStatusRes = true;
            this._ucTerminateInfo.ReadStatusRes = strSuccess;

            bool isNeedUploadMonitorInfo = false;
            // Alarm thresholds apply only when MonitorAlarmParams is non-empty. If they cannot be
            // parsed, the method returns with an empty status, so nothing is uploaded this round
            // even if the hour has passed.
            if (this._sysData.MonitorAlarmParams != null && this._sysData.MonitorAlarmParams != "")
            {
                //将监控文件与设置的监控提示门限比较，得到监控提示状态
                MonitorAlarmConfigInfo monitorInfo;
                if (!GetMonitorAlarmInfo(this._sysData.MonitorAlarmParams, out monitorInfo))
                {
                    return;
                }
                // Compares the status file with the thresholds. A true isNeedUploadMonitorInfo
                // forces an upload now, ahead of the hourly schedule.
                GetHardwareStatusInfoExtraction(filePath, monitorInfo, out isNeedUploadMonitorInfo);
            }

            // Without a forced upload, nothing is sent until NextUploadMonitorTime has passed.
            // This path does not move NextUploadMonitorTime forward.
            if (this._sysData.NextUploadMonitorTime.CompareTo(System.DateTime.Now) > 0 && !isNeedUploadMonitorInfo)
                return;

            // Records in the saved settings that monitor data is being uploaded.
            this._sysData.IsUploadMonitorInfo = true;
            SaveSysConfigData();

            // The file is opened outside the try, so an exception while opening it leaves this
            // method. The finally only covers reading and compressing.
            FileStream fsMonitor = File.OpenRead(filePath);
            try
            {
                // Reads the file into a buffer sized to its length, then compresses it with UTF-8
                // into the text that goes into the request.
                byte[] monitorBytes = new byte[fsMonitor.Length];
                fsMonitor.Read(monitorBytes, 0, monitorBytes.Length);
                statusInfo = Nova.Zip.CompressionText.Compress(monitorBytes, Encoding.UTF8);
                
                readTime = lt.ToUniversalTime();
                // A null MD5 code is normalized to an empty string in the settings object itself.
                if (this._sysData.LedScreenInfoMD5Code == null)
                {
                    this._sysData.LedScreenInfoMD5Code = "";
                }
                // Example: computer status "12.5*40*2048*10240+", controller 3, compressed text Z
                // and MD5 M give "12.5*40*2048*10240+3+Z+M".
                status = computerStatus + hwController + "+" + statusInfo + "+" + this._sysData.LedScreenInfoMD5Code;                    
                // Only the compressed length is logged, not the data.
                AddInfoToLog(LogRowHead('　') + "硬件状态数据长度：" + statusInfo.Length );
            }
            finally
            {
                if (fsMonitor != null)
                {
                    fsMonitor.Close();
                }
            }
        }
        #endregion private void ReadHardwareStatus()

        #region private string ReadComputerStatus()

        /// <summary>
        /// Builds "cpu*memoryLoad*free*capacity+" from _computerStatus. A failed CPU read is
        /// reported as -1 and a failed memory read as load 0, each logged, so the field count stays
        /// fixed. Example: CPU 12.5, load 40, free 2048 and capacity 10240 give
        /// "12.5*40*2048*10240+".
        /// </summary>
        private string ReadComputerStatus()
        {
            StringBuilder sb = new StringBuilder();
            //读取CPU使用情况
            float cpuUtilization;
            if (!this._computerStatus.GetCpuUtilization(out cpuUtilization))
            {
                AddInfoToLog(LogRowHead('*') + "读取CPU利用率失败");
                cpuUtilization = -1;
            }
            // Append formats the float with the current culture, so the decimal separator follows
            // the machine's regional settings.
            sb.Append(cpuUtilization);
            sb.Append('*');

            //读取内存使用情况
            if (!this._computerStatus.GetMemoryStatus(ref this._memoryInfo))
            {
                // _memoryInfo is a field reused between calls. On failure, only dwMemoryLoad is
                // reset, since it is the only member appended.
                AddInfoToLog(LogRowHead('*') + "读取内存使用率失败");
                this._memoryInfo.dwMemoryLoad = 0;
            }
            sb.Append(this._memoryInfo.dwMemoryLoad);
            sb.Append('*');

            //读取磁盘可用空间，单位MB。
            long freeSpace = 0;
            long capability = 0;
            // Space is read for the root of the media download path; for example, a path on D:\
            // gives the root "D:\".
            this._computerStatus.GetDriveSpace(Path.GetPathRoot(this._sysData.MediaDownLoadPath), out capability, out freeSpace);
            sb.Append(freeSpace);
            sb.Append('*');
            sb.Append(capability);
            sb.Append('+');

            return sb.ToString();
        }
        #endregion private string ReadComputerStatus()

        #region private void AddDemandToHeartBeatData()

        /// <summary>
        /// Loads all queued demands from the local demand file, remembers the list in
        /// _lastBeingSendedDemandList, and copies each demand of a fixed set of known types into
        /// the request parser. A demand whose type is not tested below stays in the remembered list
        /// but is not added to the request. Types are matched by comparing DemandType with the enum
        /// name.
        /// </summary>
        private void AddDemandToHeartBeatData()
        {
            List<DemandTypeModel> demandList;
            this._xmlLocalDemandTypeFile.GetDemandTypeList(out demandList);
            this._lastBeingSendedDemandList = demandList;
            // The parser's demand list is cleared in both branches, so demands from the previous
            // heartbeat do not carry over. With an empty file, the request holds no demands.
            if (demandList.Count <= 0)
            {
                this._heartBeatRequestProtocolParser.ClearDemandList();
                return;
            }
            this._heartBeatRequestProtocolParser.ClearDemandList();
            for (int i = 0; i < demandList.Count; i++)
            {
                //终端锁定
                if (DemandTypes.LockStatus.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新终端锁定状态请求");
                    // Every branch below follows the same pattern: log, add to the parser under
                    // its enum type, then mark the entry sent and write it back to the demand
                    // file.
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.LockStatus, demandList[i].DemandInfo);

                    // Each demand is marked as sent and written back as soon as it is added,
                    // before any server reply; a failed heartbeat marks it unsent again.
                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                    
                }

                //视频切割
                if (DemandTypes.VideoSetting.ToString() == demandList[i].DemandType)
                {

                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新启用VIDEO列表请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.VideoSetting, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);

                }
                if (DemandTypes.VideoList.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加读取Video列表请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.VideoList, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //逻辑屏幕
                if (DemandTypes.LogicDevice.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新屏体信息请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.LogicDevice, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //软件版本信息
                if (DemandTypes.SoftwareSupportInfo.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新软件版本信息请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.SoftwareSupportInfo, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //摄像头信息
                if (DemandTypes.CameraInfo.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新摄像头信息请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.CameraInfo, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //屏体分辨率信息
                if (DemandTypes.ResulotionInfo.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新屏体分辨率请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.ResulotionInfo, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //DVI加密状态
                if (DemandTypes.DviEncryptInfo.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新DVI加密状态请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DviEncryptInfo, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                    //添加完后保存DVI加密状态变化时间。
                    this._sysData.DviEncryptStatusChangeTime = System.DateTime.Now.ToString(TimeFormat);
                    // Besides marking the demand sent, a DVI encryption demand records the current
                    // time, formatted with TimeFormat, as the status change time, and saves the
                    // settings.
                    SaveSysConfigData();
                }

                //DVI工程信息
                if (DemandTypes.DviEncryptFileInfo.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加更新DVI工程文档请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DviEncryptFileInfo, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //获取SSL状态
                if (DemandTypes.GetSslStatus.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加读取SSL状态请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.GetSslStatus, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //获取上传路径
                if (DemandTypes.DownloadLogDirRead.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加获取上传路径请求");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DownloadLogDirRead, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //终端转移
                if (DemandTypes.TerminalTransfered.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加terminalTransfered");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.TerminalTransfered, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //显示状态
                if (DemandTypes.DisplayStatus.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加displayStatus");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DisplayStatus, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //下载状态
                if (DemandTypes.DownloadStatus.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加downloadStatus");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DownloadStatus, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

               
                //更新加密卡
                if (DemandTypes.UpdateEqupCode.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加updateEqupCode");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.UpdateEqupCode, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //显示列表
                if (DemandTypes.DisplayType.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加displayType");
                    // This demand and the two that follow are refreshed by GetPostData just before
                    // this method runs, so they carry this heartbeat's current values.
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DisplayType, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //下载列表
                if (DemandTypes.DownloadType.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加downloadType");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DownloadType, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                //等待下载列表
                if (DemandTypes.WaitDownloadPlayList.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加waitDownloadList");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.WaitDownloadPlayList, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }
                //更新原始下载目录
                if (DemandTypes.DownloadDirRead.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加DownloadDirRead");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.DownloadDirRead, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }
                //更新时区
                if (DemandTypes.TimeZoneUpdate.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加TimeZoneUpdate");
                    this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.TimeZoneUpdate, demandList[i].DemandInfo);

                    demandList[i].SendSuc = true.ToString();
                    this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }
                    //监控预警
                if (DemandTypes.MonitorAlarmInfo.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加MonitorAlarmInfo");
                        this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.MonitorAlarmInfo, demandList[i].DemandInfo);

                        demandList[i].SendSuc = true.ToString();
                        this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                }

                    //监控预警
                if (DemandTypes.MonitorAlarmStatus.ToString() == demandList[i].DemandType)
                {
                    AddInfoToLog(LogRowHead(' ') + "向心跳请求数据中添加MonitorAlarmStatus");
                        this._heartBeatRequestProtocolParser.AddDemand(DemandTypes.MonitorAlarmStatus, demandList[i].DemandInfo);

                        demandList[i].SendSuc = true.ToString();
                        this._xmlLocalDemandTypeFile.ModifyDemandType(demandList[i]);
                    }

            }
        }
        #endregion private void HeartBeatBeginEvent(object sender, HeartBeatEventArgs args)

        #region private void AddCmdResToHeartBeatData()
        /// <summary>
        /// Loads every stored command reply into _lastBeingSendedReplyCmdList, passed by ref, and
        /// adds each one to the request, logging the count and each reply's details. The field
        /// keeps the list that went out with this request.
        /// </summary>
        private void AddCmdResToHeartBeatData()
        {      
            this._xmlLocalReplyCmdFile.GetCommandList(ref this._lastBeingSendedReplyCmdList);
            AddInfoToLog(LogRowHead(' ') + "命令结果数目：" + this._lastBeingSendedReplyCmdList.Count);
            AddInfoToLog(LogRowHead(' ') + "命令结果内容：");
            foreach (ReplyCommand command in this._lastBeingSendedReplyCmdList)
            {
                this._heartBeatRequestProtocolParser.AddCommand(command);
                AddInfoToLog(LogRowHead(' ') + ReplyCmdInfo(command));
            }
        }

        #endregion

        /// <summary>
        /// Queues a DownloadStatus demand holding the name of the program now downloading. It holds
        /// an empty string when there is no download panel or the panel is idle, and the next
        /// heartbeat reports it.
        /// </summary>
        private void SetDownLoadingStatus()
        {
            //下载是否正常
            if (this._ucDownLoadPlayProgram == null || !this._ucDownLoadPlayProgram.IsDownLoading)
            {
                this._xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DownloadStatus.ToString(), false, "");
                return;
            }
            this._xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DownloadStatus.ToString(), false, this._ucDownLoadPlayProgram.CurDownLoadingPlayProgramName);
        }

        /// <summary>
        /// Scans the local command file for play-schedule download commands and splits them into
        /// two results. Waiting commands are those not executing with RetryTime exactly -1; their
        /// ids are joined with "+", so ids 7 and 9 give "7+9". Downloading commands are those
        /// executing or with RetryTime above -1, reported as "commandId+planListID".
        /// </summary>
        private void GetWiteAndDownLoadingPlayProgram(out string witePlayProgram,out string downloadingIDAndName)
        {
            witePlayProgram = "";
            downloadingIDAndName = "";

            //读取命令文件
            if (this._xmlLocalCmdFile == null)
            {
                // The command file is loaded on first use. If it is still null after loading, both
                // results stay empty.
                CreateOrLoadLocalCmdFile();
            }
             
            if (this._xmlLocalCmdFile == null)
            {
                return;
            }

            List<RequestCommand> cmdList = null;
            // A failed read, a null list or an empty list each return with both strings empty.
            if (!this._xmlLocalCmdFile.GetCommandList(ref cmdList))
            {
                return;
            }
            if (cmdList == null || cmdList.Count == 0)
            {
                return;
            }

            for (int i = 0; i < cmdList.Count; i++)
            {
                if (cmdList[i].CommandType == CmdTypes.DownLoadPlaySchedule && !cmdList[i].IsExecuting && cmdList[i].RetryTime == -1)
                {
                    //在等待下载的节目表列表中
                    //找到下载完成且没有下载执行中的命令
                    if (witePlayProgram == "")
                    {
                        witePlayProgram += cmdList[i].CommandId;
                    }
                    else
                    {
                        witePlayProgram += "+" + cmdList[i].CommandId;
                    }
                }

                // When several commands match, each one overwrites downloadingIDAndName, so the
                // last one in the list is reported. A command for which the parameter check
                // returns false sets it to empty, even if an earlier command matched.
                if (cmdList[i].CommandType == CmdTypes.DownLoadPlaySchedule && (cmdList[i].IsExecuting || cmdList[i].RetryTime > -1))
                {
                    //找到下载正在执行的命令
                    //检测命令参数格式
                    string planListID;
                    DateTime validFrom;
                    int oldPlanListID;
                    Nova.Algorithms.CheckCodes.MD5Helper.CaculateMode caculateMode;
                    // Only planListID is used from the parsed parameters.
                    if (!IsDownLoadPlayScheduleCmdParaInvalid(cmdList[i], out planListID, out validFrom, out oldPlanListID, out caculateMode))
                    {
                        downloadingIDAndName = "";
                    }
                    else
                    {
                        downloadingIDAndName = cmdList[i].CommandId + "+" + planListID;
                    }
                }
            }
        }
    }
}
#endregion
#endregion
#endregion
