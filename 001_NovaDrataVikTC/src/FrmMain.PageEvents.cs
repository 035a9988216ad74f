/*
 * Handles the settings pages of the main form (camera capture, terminal, screen and player), the
 * remote commands that set or read capture settings, VPN dialing and redialing, restarts after
 * unhandled exceptions, and daily rotation and cleanup of the operation log. Almost every handler
 * follows one pattern: copy values from a page control into the shared `_sysData`, persist it with
 * SaveSysConfigData, then push the result back to a control or the player. When reported
 * information changes, the handler flags it through `_xmlLocalDemandTypeFile.AddDemandType`.
 * Command handlers build a ReplyCommand, record it, and then delete the request. VPN work runs on
 * thread-pool threads through delegate BeginInvoke, and the dial callback is marshalled back to
 * the UI thread.
 */
using System;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using Nova.Runtime.Serialization;
using Nova.Diagnostics;
using Nova.Hardware;

using Nova.DrataVik.MarsSite;
using Nova.DrataVik.Common;
namespace Nova.DrataVik.TC
{
	public partial class FrmMain : System.Windows.Forms.Form
    { 
        #region----------------摄像头信息设置页事件处理函数---------------
        /// <summary>
        /// Fires when the user changes the screen capture region on the camera page. The four
        /// region values are copied field by field into the stored capture info, the info is
        /// persisted and handed back to the control, and the CameraInfo demand type is flagged with
        /// the current camera ID string.
        /// </summary>
        private void UcCameraInfo_ScreenCaptureInfoChangedEvent(object sender, EventArgs e)
        {
            AddInfoToLog(Nova.DrataVik.TC.FrmMain.LogRowHead(' ') + "进入摄像头信息改变事件");
            _sysData.CameraCaptureInfo.ScreenCaptureRegion.X = _ucCameraInfo.CurrentScreenRegion.X;
            _sysData.CameraCaptureInfo.ScreenCaptureRegion.Y = _ucCameraInfo.CurrentScreenRegion.Y;
            _sysData.CameraCaptureInfo.ScreenCaptureRegion.Width = _ucCameraInfo.CurrentScreenRegion.Width;
            _sysData.CameraCaptureInfo.ScreenCaptureRegion.Height = _ucCameraInfo.CurrentScreenRegion.Height;

            // Persisting before the info is reassigned to the control means the saved
            // configuration and the control both hold the same updated region.
            SaveSysConfigData();

            _ucCameraInfo.IniCameraCaptureInfo = _sysData.CameraCaptureInfo;

            string cameraInfo = "";
            // GetCameraInfo ignores the initial value and always assigns the out string, so the
            // empty initialiser only satisfies definite assignment.
            GetCameraInfo(out cameraInfo);
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.CameraInfo.ToString(), false, cameraInfo);
		}

        /// <summary>
        /// Only the maximum number of saved pictures changes here. It is persisted, but no demand
        /// type is flagged, because that value is not part of the camera info string.
        /// </summary>
        private void UcCameraInfo_MaxSavePicCountChangedEvent(object sender, EventArgs e)
        {
            _sysData.CameraCaptureInfo.MaxPicCount = _ucCameraInfo.MaxSavePicCount;
            SaveSysConfigData();
        }

           
       #endregion

        #region//命令处理函数

        //显示屏设置命令处理函数
        private void ScreenShotPeriodSet(RequestCommand cmd)
        {        
            // Remote command that sets the capture period and the screen and camera capture
            // switches. Parsing and applying the parameters both happen inside IsCmdParaInvalid.
            // This method then refreshes the camera control's interval, flags the CameraInfo
            // demand type and replies with the parameter echo that the parser produced.
            ReplyCommand replyCmd=null;
            string replyInfo;


            // IsCmdParaInvalid is called for its side effects as well as its result: it updates
            // and persists `_sysData.CameraCaptureInfo` and produces replyInfo, which is sent back
            // as the reply payload below.
            if(!IsCmdParaInvalid(cmd,out replyInfo))
            {
                CmdParaInvalid(cmd);
                return;
            }
           

            // Re-applies the capture interval that was just stored by the parser, so the camera
            // control starts using the new period.
            _ucCameraInfo.ChangeCaptureInterval(_sysData.CameraCaptureInfo);

            string cameraInfo;
            GetCameraInfo(out cameraInfo);
       

            //检查当前设置的屏幕配置信息对应的需求类型是否在本地需求类型文件中，如果在则将
            //其内容信息MD5值中最高位置成1，如果不在则加入本地需求类型文件中
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.CameraInfo.ToString(), false,cameraInfo);

            //回复相应命令
            replyCmd=new ReplyCommand(cmd.CommandId,(int)CmdExcuteResVal.Success,replyInfo);
            // The reply is recorded before the request is deleted. The same order is used in
            // ReadCameraInfo.
            RecordReplyCmd(replyCmd);

            //删除设置命令

            DeleteUnPeriodicCmd(cmd);
        }

        /// <summary>
        /// Parses a parameter string of the form period+screenFlag+cameraFlag and applies it. Each
        /// flag may be "0" (off), "1" (on) or "2" (leave unchanged and report the current state).
        /// replyPar echoes the period and both flags, with any "2" replaced by the current state.
        /// Example: "60+2+0" with screen capture on gives replyPar "60+1+0". The new interval,
        /// upload location and credentials are saved before the switches are compared and applied.
        /// Any exception is logged and produces "0+0+0".
        /// </summary>
        private bool IsCmdParaInvalid(RequestCommand cmd, out string replyPar)
        {
            try
            {
                bool bScreenCapture = true;
                bool bCameraCapture = true;

                //读取命令参数信息 拍照周期 ：屏幕设置 ： 摄像头设置
                char[] separator = { '+' };
                // The fields are located through the ScreenShotPeriodSetParaIndex enum. Too few
                // '+'-separated fields, or a non-numeric period, throws inside int.Parse or the
                // indexing and lands in the catch block.
                string[] cmdParaArr = cmd.CommandPara.Split(separator);

                int captureInterval = int.Parse(cmdParaArr[(int)ScreenShotPeriodSetParaIndex.period]);
                //监控内容的捕获周期命令以2表示
                string bScreenIsCapture = cmdParaArr[(int)ScreenShotPeriodSetParaIndex.desktopShot];
                string bCameraIsCapture = cmdParaArr[(int)ScreenShotPeriodSetParaIndex.cameraShot];

                // The reply starts with the period parsed from the command, not with the
                // previously stored value.
                replyPar = captureInterval.ToString();
                // A screen flag of "2" is answered with the stored IsScreenCapture state. Any
                // other flag text is echoed back unchanged.
                if (bScreenIsCapture == "2")
                {
                    //监控内容的捕获周期命令以2表示
                    if (_sysData.CameraCaptureInfo.IsScreenCapture)
                    {
                        replyPar = replyPar + "+1";
                    }
                    else
                    {
                        replyPar = replyPar + "+0";
                    }
                }
                else
                {
                    replyPar = replyPar + "+" + bScreenIsCapture;
                }
                // For "2", the camera is reported as 1 only when camera capture is both enabled
                // overall (IsEnableCameraCapture) and switched on (IsCameraCapture). Otherwise it
                // is reported as 0.
                if (bCameraIsCapture == "2")
                {
                    //监控内容的捕获周期命令以2表示
                    if (_sysData.CameraCaptureInfo.IsEnableCameraCapture == false)
                    {
                        replyPar = replyPar + "+0";
                    }
                    else if (_sysData.CameraCaptureInfo.IsCameraCapture == false)
                    {
                        replyPar = replyPar + "+0";
                    }
                    else replyPar = replyPar + "+1";
                }
                else
                {
                    replyPar = replyPar + "+" + bCameraIsCapture;
                }
                // When no capture info has been loaded yet, a default IpCameraCaptureInfo is
                // created so that the interval and upload settings below have an object to write
                // into.
                if (_sysData.CameraCaptureInfo == null)
                {
                    _sysData.CameraCaptureInfo = new IpCameraCaptureInfo();
                }
                //设置截图周期
                _sysData.CameraCaptureInfo.CaptureInterval = captureInterval;
                /////////////本地监控图片上传路径////////////////////////// 
                string username = "";
                string pwd = "";
                string ip = "";
                string port = "";
                string dir = "";
                string profile = "";

                //上传地址解析过来的
                if (!IsCmdParaInvalidUploadDirSet(_sysData.UploadDir, out dir, out username, out pwd, out ip, out port, out profile))
                {
                    _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DownloadLogDirRead.ToString(), false, "");
                }
                else
                {
                    // Builds dir\MAC\PicInSeverDirName with Path.Combine, then turns every
                    // backslash into "//". For example, the parts "d", "m" and "p" give "d//m//p".
                    // The result must parse as an absolute URI or the Uri constructor throws into
                    // the catch block.
                    string strPicPath = System.IO.Path.Combine(
                           System.IO.Path.Combine(dir,_sysData.MacAddress), PicInSeverDirName).Replace(@"\", @"//");
                    _sysData.CameraCaptureInfo.UpLoadUri = new Uri(strPicPath);
                }
                // The password and user name are written even when parsing failed, in which case
                // they are whatever the out parameters returned.
                _sysData.CameraCaptureInfo.UpLoadPwd = pwd;
                _sysData.CameraCaptureInfo.UpLoadUserName = username;

                // Saves the interval and upload settings at this point, so they are persisted even
                // if the camera step below returns early.
                SaveSysConfigData();//需在这里保存
                // Only "0" turns a switch off. "1" and "2" both leave the local switch true, which
                // is why the comparisons below also exclude "2".
                if (bScreenIsCapture == "0")
                {
                    bScreenCapture = false;
                }
                if(bCameraIsCapture == "0")
                {
                    bCameraCapture = false;
                }
                //for screen
                if (bScreenIsCapture != "2" 
                    && bScreenCapture != _sysData.CameraCaptureInfo.IsScreenCapture 
                    ||_sysData.CameraCaptureInfo.CaptureInterval != captureInterval)
                {
                    // The control receives the updated info before screenShot_Changed is called,
                    // so it reacts to the new switch.
                    _sysData.CameraCaptureInfo.IsScreenCapture = bScreenCapture;
                    _ucCameraInfo.IniCameraCaptureInfo = _sysData.CameraCaptureInfo;
                    _ucCameraInfo.screenShot_Changed();
                    SaveSysConfigData();
                }
                
                //for camera
                if (!_sysData.CameraCaptureInfo.IsEnableCameraCapture) 
                        return true;
                // The same test as for the screen, applied to IsCameraCapture. Here the info is
                // saved before it is pushed to the control, and the control's interval is then
                // re-applied.
                if (bCameraIsCapture != "2"
                    && bCameraCapture != _sysData.CameraCaptureInfo.IsCameraCapture ||
                    _sysData.CameraCaptureInfo.CaptureInterval != captureInterval)
                {
                    _sysData.CameraCaptureInfo.IsCameraCapture = bCameraCapture;
                    SaveSysConfigData();
                    _ucCameraInfo.IniCameraCaptureInfo = _sysData.CameraCaptureInfo;
                    _ucCameraInfo.ChangeCaptureInterval(_sysData.CameraCaptureInfo);
                }
            }
            catch (Exception e)
            {
                // On any parsing or applying error, the error and the raw parameter string are
                // logged and a zeroed reply is produced. The method still returns true.
                AddInfoToLog(Nova.DrataVik.TC.FrmMain.LogRowHead('@') + "提取设置拍照周期的命令参数时出现异常："
                                 + e.Message
                                 + " 命令参数为："
                                 + cmd.CommandPara);
                replyPar = "0+0+0";
                return true;
            }

            return true;
        }

        //根据相机信息数组返回特定格式的相机信息字符串
        private void GetCameraInfo(out string cameraInfo)
        {
            // Builds "IpCamera1:<id1>+IpCamera2:<id2>" from the first two entries of
            // CameraInfoList. With one camera the second ID stays empty, giving for example
            // "IpCamera1:A+IpCamera2:". A null list gives both IDs empty. Entries beyond the
            // second are ignored.
            cameraInfo = "";
            string cameraID1 = "";
            string cameraID2 = "";
            if (_sysData.CameraCaptureInfo.CameraInfoList != null)
            {
                if (_sysData.CameraCaptureInfo.CameraInfoList.Count == 1)
                {
                    cameraID1 = _sysData.CameraCaptureInfo.CameraInfoList[0].ID;
                }
                if (_sysData.CameraCaptureInfo.CameraInfoList.Count >= 2)
                {
                    cameraID1 = _sysData.CameraCaptureInfo.CameraInfoList[0].ID;
                    cameraID2 = _sysData.CameraCaptureInfo.CameraInfoList[1].ID;
                }
                
            }

            string captureInterval = "";
            if (_sysData.CameraCaptureInfo == null)
            {
                captureInterval = "0";//默认关闭状态
            }
            else
            {
                captureInterval = _sysData.CameraCaptureInfo.CaptureInterval.ToString();
            }

            cameraInfo =  "IpCamera1:"+cameraID1+"+IpCamera2:"+cameraID2;

        }

        //读取显示屏和摄像头信息的命令处理函数
        private void ReadCameraInfo(RequestCommand cmd)
        {
            // Read-only command: the reply carries the same camera ID string that is reported
            // through the CameraInfo demand type, and the request is deleted once the reply is
            // recorded.
            ReplyCommand replyCmd=null;
  
            //获取当前设备上的显示屏和摄像头信息配置 

            string cameraInfo = "";
            GetCameraInfo(out cameraInfo);
            //回复相应命令
            replyCmd=new ReplyCommand(cmd.CommandId,(int)CmdExcuteResVal.Success,cameraInfo);
            RecordReplyCmd(replyCmd);

            //删除读取命令
            DeleteUnPeriodicCmd(cmd);
        }

        #endregion

        #region//VPN相关消息响应。
        /// <summary>
        /// 根据选项构建VPN
        /// </summary>
        private void InitializeVpnHelper()
        {
            // Creates the VPN helper from the stored server URL, the VpnName constant,
            // MAC@UserIdentifier as user name, and the stored password. It must run before
            // VPNCreateOrConnection or VPNDisConnectVPN are used, since those go through
            // `_vpnHelper`.
            _vpnHelper = new Nova.Net.VPNHelper(_sysData.WebUrl
                    ,VpnName
                    ,_sysData.MacAddress + "@" +_sysData.UserIdentifier
                    , _sysData.Password);
                // The redial count is set to 1000 attempts, and dial results are delivered through
                // OnVpnDialCompletedEventCallBack.
                _vpnHelper.RedialCount = 1000;

                //指定连接结果回调
                _vpnHelper.VpnDialCompletedEvent +=new Nova.Net.VpnDialCompletedEventHandler(OnVpnDialCompletedEventCallBack);
        }
        //用线程连接，防止把主线程挂死

        private delegate bool VpnCreateOrConnectionDel(  
            bool bDeleteVPN,

            string ipToPing ,
            string vpnName,
            string userName,
            string pwd,
            string userIdentifier);

        /// <summary>
        /// Runs on a thread-pool thread through VpnCreateOrConnectionDel.BeginInvoke, so the Sleep
        /// calls and the dial do not block the form. `_vpnConnectStatus` acts as a busy flag: a
        /// call made while another is dialing returns false at once. When bDeleteVPN is set, the
        /// existing connection is dropped and deleted first. The entry is then recreated with the
        /// given settings and dialed. The ConnectSuc state is set by the dial callback, not here.
        /// </summary>
        private bool VPNCreateOrConnection(
            bool bDeleteVPN, 
            string ipToPing, 
            string vpnName,
            string userName,
            string pwd,
            string userIdentifier)
        {
            try
            {
                // Prevents two create or connect sequences from overlapping on the shared helper.
                if (_vpnConnectStatus == VpnConnectStatus.Connectioning)
                {
                    return false;
                }
               
                _vpnConnectStatus = VpnConnectStatus.Connectioning;

                //修改的和删掉的都要先删除再创建
                if (bDeleteVPN)
                {
                    // The fixed pauses (300 ms after disconnecting, 1 s after deleting and 1 s
                    // after creating) give the system time to finish each step before the next
                    // call on the same entry.
                    _vpnHelper.TryDisConnectVPN();
                   System.Threading.Thread.Sleep(300);
                    _vpnHelper.TryDeleteVPN();
                    System.Threading.Thread.Sleep(1000);
                }

                _vpnHelper.IPToPing = ipToPing;
                _vpnHelper.VPNName = vpnName;
                // The user name sent to the server is userName@userIdentifier. For example, MAC
                // "m" and identifier "u" give "m@u", the same form that InitializeVpnHelper uses.
                _vpnHelper.UserName = userName + "@" + userIdentifier;
                _vpnHelper.PassWord = pwd;


                _vpnHelper.CreateOrUpdateVPN();
                System.Threading.Thread.Sleep(1000);
                bool bCon = _vpnHelper.TryConnectVPN();

                // A false result from TryConnectVPN is logged with the ping address and
                // identifier, and the status is set to ConnectionFail, which lets the next call
                // proceed past the busy check.
                if (!bCon)
                {
                    AddInfoToLog("VPN连接失败，参数：" + ipToPing + "," + userIdentifier);
                    _vpnConnectStatus = VpnConnectStatus.ConnectionFail;
                    return false;
                }
            }
            catch (Exception e)
            {
                // On an exception, the status is reset to ConnectionFail first, so that the nested
                // call below passes the busy check. That call is made with delete enabled and the
                // stored `_sysData` settings.
                _vpnConnectStatus = VpnConnectStatus.ConnectionFail;
                VPNCreateOrConnection(true,
                        _sysData.WebUrl,
                        VpnName,
                        _sysData.MacAddress,
                        _sysData.Password,
                        _sysData.UserIdentifier);
                System.Diagnostics.Debug.WriteLine("VPN连接或断开函数异常:" + e.Message);
            }

            // Reached after a successful TryConnectVPN or after the exception path. Callers
            // started through BeginInvoke do not read this value.
            return true;
        }
        /// <summary>
        /// 连接上VPN时，及时发射心跳信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnVpnDialCompletedEventCallBack(object sender, Nova.Net.VpnDialCompletedEventArgs e)
        {
            // Raised by the helper, possibly off the UI thread, in which case the handler
            // re-enters itself through Invoke. When connected, the retry timer is stopped and the
            // status becomes ConnectSuc. On failure, the retry timer is armed so that
            // timer_ConnectionVPN_Tick redials later.
            if (this.InvokeRequired == false)
            {
                if (e.Connected)
                {
                    if (timer_ConnectionVPN.Enabled)
                    {
                        timer_ConnectionVPN.Enabled = false;
                    }
                    _vpnConnectStatus = VpnConnectStatus.ConnectSuc;
                }
                else
                {
                    _vpnConnectStatus = VpnConnectStatus.ConnectionFail;
                    // 300000 ms is five minutes between retries after a failed dial.
                    timer_ConnectionVPN.Interval = 300000;
                    timer_ConnectionVPN.Enabled = true;
                }

                AddInfoToLog("VPN连接结果：" + e.Connected);

            }
            else
            {
                Nova.Net.VpnDialCompletedEventHandler d
                           = new Nova.Net.VpnDialCompletedEventHandler(OnVpnDialCompletedEventCallBack);
                this.Invoke(d, new object[] { sender, e });
            }
        }

        private void timer_ConnectionVPN_Tick(object sender, EventArgs e)
        {
            // Each tick starts an asynchronous delete-and-recreate of the VPN from the stored
            // settings, with no completion callback or state. The timer is stopped only when the
            // dial callback reports a connection.
            VpnCreateOrConnectionDel myDel =
                        new VpnCreateOrConnectionDel(VPNCreateOrConnection);
            myDel.BeginInvoke(true,
                 _sysData.WebUrl,
                        VpnName,
                        _sysData.MacAddress,
                        _sysData.Password,
                        _sysData.UserIdentifier,
                        null,
                        null);
        }

        private void VPNDisConnectVPN()
        {
            // Does nothing if InitializeVpnHelper has not created the helper yet.
            if (_vpnHelper == null)
            {
                return;
            }
            _vpnHelper.TryDisConnectVPN();
        }
        #endregion



        #region//软件设置页事件处理函数
        /// <summary>
        /// Applies the terminal settings page. The comparisons run against the old `_sysData`
        /// values before those values are overwritten further down, so reordering these blocks
        /// would hide changes. The sequence is: VPN reconnect or disconnect, media path change,
        /// server or identity change (cancelling downloads and flagging TerminalTransfered),
        /// heartbeat update, then the remaining options, the proxy and the import interface.
        /// </summary>
        private void UCConfigTerminate_TerminateConfigInfoChangedEvent(object sender, EventArgs e)
        {
            /**当设备ID 或者密码改变的时候，重新启动VPN连接 和 心跳命令周期发射**/

            bool bOldIsConnectionVPN = false;
            // Captures the VPN switch before it is overwritten, so that an off-to-on or on-to-off
            // change can be detected below.
            bOldIsConnectionVPN = _sysData.bConnectionVPN;
            if (_sysData.bConnectionVPN != _ucConfigTerminate.bConnectionVPN)
            {
                _sysData.bConnectionVPN = _ucConfigTerminate.bConnectionVPN;
            }

            //VPN信息(添加连接和心跳地址)发生改变
            if (_sysData.WebUrl != _ucConfigTerminate.WebUri
                || _sysData.Password != _ucConfigTerminate.Password
                || _sysData.UserIdentifier != _ucConfigTerminate.UserIdentifier
                || bOldIsConnectionVPN == false)
            {
                //建立VPN连接
                if (_sysData.bConnectionVPN)
                {
                    VpnCreateOrConnectionDel myDel =
                        new VpnCreateOrConnectionDel(VPNCreateOrConnection);
                    // The new URL, password and identifier are taken straight from the control,
                    // because `_sysData` still holds the old values at this point. The MAC comes
                    // from `_sysData`.
                    myDel.BeginInvoke(true, 
                        _ucConfigTerminate.WebUri,
                        VpnName, 
                        _sysData.MacAddress, 
                        _ucConfigTerminate.Password, 
                        _ucConfigTerminate.UserIdentifier, null, null);
                }
            }
            // Disconnects only on the on-to-off transition.
            if (_sysData.bConnectionVPN == false && bOldIsConnectionVPN == true)
            {
                //断开VPN连接
                VPNDisConnectVPN();
            }

            // A new media download path stops playback and clears the current playlist path before
            // saving. The work path and components are then re-initialised against the new
            // location.
            if (_sysData.MediaDownLoadPath != _ucConfigTerminate.MediaDownLoadPath)
            {
                _sysData.MediaDownLoadPath = _ucConfigTerminate.MediaDownLoadPath;

                StopPlay();
                _sysData.CurrentPlayingListPath = "";

                SaveSysConfigData();

                InitialWorkPath();

                InitializeComponents();

            }
            //当心跳地址、设备ID、密码改变的时候需要修改heartbeater地址
            if (_sysData.WebUrl != _ucConfigTerminate.WebUri
                || _sysData.Password != _ucConfigTerminate.Password
                || _sysData.UserIdentifier != _ucConfigTerminate.UserIdentifier
                || _sysData.HeartBeatInterval != _ucConfigTerminate.HeartInterval
                || _sysData.MacAddress != _ucConfigTerminate.MacAddress)
            {

                //当VPN相关信息发生改变，清除当前节目单下载命令和素材下载命令
                if (_sysData.WebUrl != _ucConfigTerminate.WebUri
                || _sysData.Password != _ucConfigTerminate.Password
                || _sysData.UserIdentifier != _ucConfigTerminate.UserIdentifier
                || _sysData.MacAddress != _ucConfigTerminate.MacAddress)
                {//比较强制的下载文件请求到新服务器上
                    //将各种需求上传类型的md5值置为文件值
                    _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.TerminalTransfered.ToString(), false,"");
                    // The alarm-upload flag is saved before the cancellations as well as after
                    // them, so it is persisted even if a cancellation throws.
                    _sysData.IsUploadAlarmInfo = true;
                    SaveSysConfigData();
                    // Exceptions while cancelling downloads or clearing commands are only written
                    // to debug output, so the new server settings below are still stored.
                    try
                    {
                        _ucDownLoadPlayProgram.CancelDownLoadPlayProgram();
                        _ucDownLoadPlaylist.CancelCurrentDownLoad();
                        _ucUpdateInfo.CancelUpdate();
              
                        ClearEmergencyPlayList();
                        ClearDownloadCmd();
                        // -1 resets the last processed playlist download command ID.
                        _sysData.LastDownloadPlayProgramCmdID = -1;
                        _sysData.IsUploadAlarmInfo = true;
                        SaveSysConfigData();   
                    }
                    catch (Exception ee)
                    {
                        System.Diagnostics.Debug.WriteLine("手动切换服务器，Error "+ee.ToString());
                    }
                }
                _sysData.WebUrl = _ucConfigTerminate.WebUri;
                _sysData.UserIdentifier = _ucConfigTerminate.UserIdentifier;
                _sysData.Password = _ucConfigTerminate.Password;
                // In debug mode the MAC entered on the page goes to `_debugMacAdress` and the
                // stored MAC and heartbeat interval are left unchanged. The heartbeater's interval
                // is still updated below.
                if (_bDebugMode)
                {
                    _debugMacAdress = _ucConfigTerminate.MacAddress;
                }
                else
                {
                    _sysData.MacAddress = _ucConfigTerminate.MacAddress;
                }
                if (!_bDebugMode)
                {
                    _sysData.HeartBeatInterval = _ucConfigTerminate.HeartInterval;
                }
                SaveSysConfigData();
                // The page value is multiplied by 1000, so 30 becomes 30000 for the heartbeater.
                _heartBeater.HeartBeatInterval = _ucConfigTerminate.HeartInterval * 1000;

            }

            // These options are copied every time, whether or not they changed, and are saved
            // together below.
            _sysData.IsCloseAtTime = _ucConfigTerminate.IsCloseAtTime;
            _sysData.CloseTime = _ucConfigTerminate.CloseTime;
            _sysData.MediaDownLoadPath = _ucConfigTerminate.MediaDownLoadPath;
            _sysData.OpereteLogSaveType = (int)_ucConfigTerminate.OperateLogSaveType;
            // SetPlayLogSaveType is called only when the play-log save type actually differs from
            // the stored value.
            if (_sysData.PlayLogSaveType != (int)(_ucConfigTerminate.PlayLogSaveType))
            {
                _sysData.PlayLogSaveType = (int)(_ucConfigTerminate.PlayLogSaveType);
                SetPlayLogSaveType();
            }


            //根据是否使用代理来设置代理服务器地址及端口
            _sysData.IsUseProxy = _ucConfigTerminate.IsUseProxy;
            _sysData.ProxyUrl = _ucConfigTerminate.ProxyIp;
            _sysData.ProxyPort = _ucConfigTerminate.ProxyPort;

            _sysData.IsEnableSsl = _ucConfigTerminate.IsEnableSsl;
            _sysData.IsTimeSync = _ucConfigTerminate.IsTimeSync;
            SaveSysConfigData();
            // The camera control receives the SSL setting only after it has been saved.
            _ucCameraInfo._BEnableSsl = _sysData.IsEnableSsl;

            //更改显示屏信息


            if (_sysData.HwController != (int)(_ucConfigTerminate.HwController))
            {
                UCConfigTerminate_UpdateScreenInfoEvent(null, null);
            }

            _ucTerminateInfo.HeartBeatInterval = _ucConfigTerminate.HeartInterval;
            _ucTerminateInfo.MacAddress = _ucConfigTerminate.MacAddress;


            if (_iHwHelper != null)
            {
                _iHwHelper.ReadStatusPeriod = _ucConfigTerminate.HeartInterval-LogHeadCharacterCount;
            }

            //根据是否使用代理来设置代理服务器地址及端口
            if (_sysData.IsUseProxy)
            {
                // The heartbeater uses a proxy built from the saved address and port only while
                // IsUseProxy is set. Otherwise its proxy is cleared.
                _heartBeater.Proxy = new System.Net.WebProxy(_sysData.ProxyUrl, _sysData.ProxyPort);
            }
            else
            {
                _heartBeater.Proxy = null;
            }

            //更新素材导入接口的相应的terinfo信息和本地工作磁盘路径。
            UpdateTerInfoForPlayProgramImport();
        }

        /// <summary>
        /// 更新素材导入接口的相应的terinfo信息和本地工作磁盘路径。
        /// 用于Mac地址改变，下载路径改变，密码改变情况。
        /// </summary>
        private void UpdateTerInfoForPlayProgramImport()
        {
            // Skipped while the import control does not exist. The download path is passed with a
            // trailing backslash, together with its MarsSite\ListDownLoad\ subfolder.
            if (_ucDownLoadPlayProgram != null)
                _ucDownLoadPlayProgram.UpdateTerInfo(
                    _sysData.MacAddress, 
                    _sysData.Password, 
                    _sysData.MediaDownLoadPath + @"\",
                    System.IO.Path.Combine(_sysData.MediaDownLoadPath, @"MarsSite\ListDownLoad\"));
        }

        /// <summary>
        /// 设置播放日志保存方式
        /// </summary>
        private void SetPlayLogSaveType()
        {
        }


        /// <summary>
        /// A changed controller type disposes the current hardware helper and calls StartMonitor.
        /// An unchanged SecondHwController type instead asks the existing helper to read the screen
        /// info again. Either way, the configuration is saved and the UpdateEqupCode demand type is
        /// flagged with the string from GetEquipCode.
        /// </summary>
        private void UCConfigTerminate_UpdateScreenInfoEvent(object sender, EventArgs e)
        {
            if (_sysData.HwController != (int)_ucConfigTerminate.HwController)
            {
                _sysData.HwController = (int)_ucConfigTerminate.HwController;
                if (_iHwHelper != null)
                {
                    _iHwHelper.Dispose();
                }
                StartMonitor();
            }
            else
            {
                if (_sysData.HwController == (int)HwControllerType.SecondHwController)
                {
                    _iHwHelper.BeginGetScreenInfo();
                }
            }
            SaveSysConfigData();
            //检查当前设置的屏幕配置信息对应的需求类型是否在本地需求类型文件中，如果在则将
            //其内容信息MD5值中最高位置成1，如果不在则加入本地需求类型文件中
            string equipInfo;
            GetEquipCode(out equipInfo);
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.UpdateEqupCode.ToString(), false, equipInfo);
        }

        /// <summary>
        /// 用户修改监控配置信息后，更新监控对象中的配置信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UcConfigTerminate_UpdateMonitorConfigEvent(object sender, EventArgs e)
        {
            // Only a helper that is neither null nor a SecondHwHelper reaches
            // UpdateMonitorConfigFile. The other two cases are logged and skipped.
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入更新监控配置信息事件");
            if (_iHwHelper == null)
            {
                AddInfoToLog(Nova.DrataVik.TC.FrmMain.LogRowHead(' ') + "监控对象为空，无法更新配置信息");
                return;
            }
            else if (_iHwHelper as SecondHwHelper != null)
            {
                AddInfoToLog(Nova.DrataVik.TC.FrmMain.LogRowHead(' ') + "当前为N200控制系统，无法更新配置信息");
                return;
            }
            UpdateMonitorConfigFile();

        }
        /// <summary>
        /// 用户设置修改播放器显示的监控配置信和更新监控对象中的配置信息
        /// </summary>
        private void UpdateMonitorConfigFile()
        {
            // A missing monitor configuration file is logged, and the helper keeps its current
            // configuration.
            if (!System.IO.File.Exists(MonitorConfigFile))
            {
                AddInfoToLog(Nova.DrataVik.TC.FrmMain.LogRowHead(' ') + "更新监控配置信息，配置文件不存在：" + MonitorConfigFile);
                return;
            }

            try
            {
                // Deserialises MonitorSysData from the XML file through DataAccessor. Load or cast
                // errors are caught below and logged.
                Nova.Runtime.Serialization.DataAccessor accessor = new Nova.Runtime.Serialization.DataAccessor(
                               Nova.Runtime.Serialization.FormatterCreator.CreateFormatter(Nova.Runtime.Serialization.FormatterCreator.FormatType.Xml),
                               MonitorConfigFile);

                MonitorSysData monitorConfig = (MonitorSysData)accessor.LoadInfo();
                if (monitorConfig == null)
                {
                    System.Diagnostics.Debug.WriteLine(DebugInfoHead + "从监控配置文件中读出的信息为null");
                }
                //把新的配置信息更新给监控对象
                (_iHwHelper as ThirdHwHelper).MonitorConfigInfo = monitorConfig;
                AddInfoToLog(Nova.DrataVik.TC.FrmMain.LogRowHead(' ') + "已更新监控配置信息");

            }
            catch (System.Exception e)
            {
                AddInfoToLog(Nova.DrataVik.TC.FrmMain.LogRowHead(' ') + "读取监控配置文件时出现异常:" + e.Message);
            }
        }
        #endregion

        #region//屏幕设置页事件处理函数
        private void UcScreenConfig_ScreenListChangedEvent(object sender, EventArgs e)
        {
            // Only the first entry of the new screen list is applied to the player (screen index
            // 0), so the list must hold at least one screen. The list is saved and the
            // ResulotionInfo demand type is flagged with the text from GetResolutionInfo.
            _sysData.ScreenList = _ucScreenConfig.NewScreenList;

            _playHelper.SetScreenLocationAndSize(0, _sysData.ScreenList[0].X, _sysData.ScreenList[0].Y, _sysData.ScreenList[0].Width, _sysData.ScreenList[0].Height);
            SaveSysConfigData();

            //检查当前设置的屏幕配置信息对应的需求类型是否在本地需求类型文件中，如果在则将
            //其内容信息MD5值中最高位置成1，如果不在则加入本地需求类型文件中


            string screenInfo;
            GetResolutionInfo(out screenInfo);

            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.ResulotionInfo.ToString(), false, screenInfo);
        }
        public void UcScreenConfig_THConfChangeEvent(object sender, EventArgs e)
        {
            // The sensor type is saved first. If no reader exists yet, InitialPlayHT is called.
            // Otherwise the existing reader switches sensor, starts reading again and is
            // reassigned to the static reader used by MediaItemPlayer.
            _sysData.iTemerAndHumiditySensor = _ucScreenConfig.iTemerAndHumiditySensor;
            SaveSysConfigData();
            if (_humReader == null)
            {
                InitialPlayHT();
            }
            else
            {
                _humReader.Sensor = _sysData.iTemerAndHumiditySensor;
                _humReader.BeginRead();
                Nova.Players.MediaItemPlayer.HumitureReader = _humReader;
            }
        }
        private void UcScreenConfig_HideAllScreenEvent(object sender, EventArgs e)
        { 
            // Marshals to the UI thread through Invoke when needed, then calls SetScreenHide(0,
            // false). Nothing happens while the play helper is null.
            if (this.InvokeRequired == false)
            {
                if (_playHelper == null)
                    return;
                _playHelper.SetScreenHide(0, false);
            }
            else
            {
                EventHandler d
                           = new EventHandler(this.UcScreenConfig_HideAllScreenEvent);
                this.Invoke(d, new object[] { sender, e });
            }
            
        }
        private void UcScreenConfig_DisplayAllScreenEvent(object sender, EventArgs e)
        {
            // The counterpart of the hide handler: the same marshalling, with SetScreenHide(0,
            // true).
            if (this.InvokeRequired == false)
            {
                if (_playHelper == null)
                    return;
                _playHelper.SetScreenHide(0, true);
            }
            else
            {
                EventHandler d
                           = new EventHandler(this.UcScreenConfig_DisplayAllScreenEvent);
                this.Invoke(d, new object[] { sender, e });
            }
        }

        private void UcScreenConfig_PlayerPropertyChangedEvent(object sender, EventArgs e)
        {
            try
            {
                if (_playHelper == null)
                    return;

                // Vertical sync, DirectShow normal rendering and video stuck prevention are pushed
                // to the player before the properties are stored and saved.
                _playHelper.SetDrawEffectVerticalSync(_ucScreenConfig.PlayerProperty.IsVsyncDrawEffect);
                _playHelper.SetDShowRenderInNormalMode(_ucScreenConfig.PlayerProperty.IsNormalRender);
                _playHelper.SetVideoPreventStuck(_ucScreenConfig.PlayerProperty.IsPreventVideoStuck);
                _sysData.PlayerProperty=_ucScreenConfig.PlayerProperty;
                SaveSysConfigData();
                {
                    // Playback is restarted only when a current playlist path is set, so that the
                    // player restarts with the new properties.
                    if ((_sysData.CurrentPlayingListPath != null)&& (_sysData.CurrentPlayingListPath != ""))
                    {
                        StopPlay();
                        StartPlay();
                    }
                }
            }
            catch (Exception)
            {
                
                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }

         
        #endregion

        #region//异常处理函数
       
        /// <summary>
        /// Looks for a top-level window with a fixed title. FindWindow returns 0 when there is
        /// none, and then OnCurSoftware_DogNoExist is called. The exception is logged, the log
        /// writer is closed, and ExceptionRestart ends this process after starting a new instance.
        /// </summary>
        private void UIExceptionHandlerDelegate(object sender, System.Exception e, string exceptionMsg)
        {
            ////如果软件锁进程不存在，则重新启动软件，软件
            if (Nova.Assistant.FunctionAPI.FindWindow(null, "NovaSoftwareDog") == 0)
            {
                OnCurSoftware_DogNoExist(null);
            }
            AddInfoToLog(LogRowHead('!') + "出现UI异常，异常信息:" + exceptionMsg);
            AddInfoToLog(LogRowHead('!') + "软件遇到异常即将重启");
            // Uses the same lock as log rotation, so the writer is not closed while
            // NewLogTimer_Tick is replacing it. Setting it to null marks it closed.
            lock (_operareLogLockObj)
            {
                if (_traceSaver != null)
                {
                    _traceSaver.UnInitTextWrite();
                    _traceSaver = null;
                }
            }
            ////重新启动软件
            ExceptionRestart();

        }
        /// <summary>
        /// Same sequence as the UI handler, plus a debug-output line carrying the exception
        /// message.
        /// </summary>
        private void NonUIExceptionHandlerDelegate(object sender, System.Exception e, string exceptionMsg)
        {
            ////如果软件锁进程不存在，则重新启动软件，软件
            if (Nova.Assistant.FunctionAPI.FindWindow(null, "NovaSoftwareDog") == 0)
            {
                OnCurSoftware_DogNoExist(null);
            }
            AddInfoToLog(LogRowHead('!') + "出现非UI异常，异常信息:" + exceptionMsg);
            AddInfoToLog(LogRowHead('!') + "软件遇到异常即将重启");
            lock (_operareLogLockObj)
            {
                if (_traceSaver != null)
                {
                    _traceSaver.UnInitTextWrite();
                    _traceSaver = null;
                }
            }
            
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "出现非UI异常，异常信息:" + exceptionMsg);


            ExceptionRestart();

        }
        //软件重启
        private void ExceptionRestart()
        {
            // DisposeObj and ShutDownSoftware are attempted first. Whether or not they throw, the
            // executable is started again with the "exceptionRestart" argument and the current
            // process is killed, so no code runs after either Kill call.
            try
            {
                DisposeObj();
              

                ShutDownSoftware();


            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("ExceptionRestart 异常:" + e.Message);
                System.Diagnostics.Process.Start(System.Windows.Forms.Application.ExecutablePath, "exceptionRestart");
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                return;

            }

            System.Diagnostics.Process.Start(System.Windows.Forms.Application.ExecutablePath, "exceptionRestart");
            System.Diagnostics.Process.GetCurrentProcess().Kill();

        }
        #endregion
        #region//计时事件处理函数

        /// <summary>
        /// 新日志文件生成Timer事件处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        
        private void NewLogTimer_Tick(object sender, System.EventArgs e)
        {
            // Scheduled by SetNewLogTimerInterval to fire around midnight. The new log name is
            // built from the current time in LogNameFormat plus OpereteLogPostFix. If it matches
            // the open log, only a note is written. Otherwise the writer is swapped under the log
            // lock and old logs are cleared. The timer is re-armed for the next midnight in both
            // cases.
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入日志清理的Timer事件");
            AddInfoToLog(LogRowHead('*') + "进入日志清理的Timer事件");
            String newLogName = System.DateTime.Now.ToString(LogNameFormat) + OpereteLogPostFix;

            if (newLogName == _logName)
            {
                System.Diagnostics.Debug.WriteLine(DebugInfoHead + "新日志的名称与当前日志的名称相同：" + _logName);
                AddInfoToLog(LogRowHead(' ') + "新日志的名称与当前日志的名称相同：" + _logName);
            }
            else//需要新打开一份日志进行写操作，并关闭原文稿
            {
                // The old writer is closed and the new one opened inside one lock, so no entry is
                // written to a half-replaced writer.
                lock (_operareLogLockObj)
                {
                    if (_traceSaver != null)
                    {
                        _traceSaver.UnInitTextWrite();
                        _traceSaver = null;
                    }
                    _logName = newLogName;

                    try
                    {
                        // If creating or opening the new writer fails, the exception is logged and
                        // the next write attempt happens without a writer.
                        _traceSaver = new TextTraceSaver(LogPath + "\\" + _logName, true);
                        _traceSaver.InitTextWrite();

                    }
                    catch (Exception ex)
                    {
                        AddInfoToLog(LogRowHead('*') + "new TextTraceSaver时出现异常：" + ex.Message);

                    }
                }

                AddInfoToLog(LogRowHead('*') + "新日志路径为：" + LogPath + "\\" + _logName);

                lock (_operareLogLockObj)
                {
                    ClearOperateLog();
                }

            }
            //将定时时间再重置
            SetNewLogTimerInterval();
            
        }
        /// <summary>
        /// 重置日志文件生成的Interval(到第二天0:00:00)
        /// </summary>
        private void SetNewLogTimerInterval()
        {
            // Computes the time left until the next 00:00:00. For example, at 22:30:00 the span is
            // 1:30:00, so the interval becomes 5,400,000 ms. A day is at most 86,400,000 ms, which
            // fits in an int.
            System.DateTime now = System.DateTime.Now;
            System.DateTime nextDay=now.AddDays(1);
            System.DateTime nextDay000 = new System.DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0);
            System.TimeSpan timeSpan = nextDay000 - now;
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "将NewLogTimer的间隔设为：" + timeSpan.ToString());
            _newLogTimer.Interval = (int)(timeSpan.TotalMilliseconds);
            AddInfoToLog(LogRowHead('*') + "将NewLogTimer的间隔设为：" + timeSpan.ToString());
        }

        /// <summary>
        /// 根据记录操作日志的要求，清除过期日志
        /// </summary>
        private void ClearOperateLog()
        {
            // Maps the stored save type to a cutoff of 3, 7 or 14 days back. Any other value
            // leaves the cutoff at now, so every log whose name parses to an earlier time is
            // deleted.
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入ClearOperateLog函数");
            System.DateTime now = System.DateTime.Now;
            System.DateTime earliestTime = now;
            switch (_sysData.OpereteLogSaveType)
            {

                case (int)OpereteLogSaveTime.OneWeek:
                    earliestTime = now.AddDays(-7);
                    break;
                case ((int)OpereteLogSaveTime.ThreeDays):
                    earliestTime = now.AddDays(-3);
                    break;
                case ((int)OpereteLogSaveTime.TwoWeeks):
                    earliestTime = now.AddDays(-14);
                    break;
            }
            ClearLog(LogPath, earliestTime);
        }
        /// <summary>
        /// 清除到期的日志
        /// </summary>
        /// <param name="logPath">日志文件存储路径</param>
        /// <param name="earliestTime">最小可保存时间</param>
        private void ClearLog(string logPath, System.DateTime earliestTime)
        {
            // Every file in the log folder whose name, without extension, parses as a date through
            // Convert.ToDateTime with the current culture is deleted if that date is before
            // earliestTime. Names that do not parse are skipped. An error from listing the folder
            // or deleting a file ends the loop and is only written to debug output.
            string[] fileNames;
            string fileName;
            string fileSimpleName;
            System.DateTime logNameTime;
            try
            {
                fileNames = System.IO.Directory.GetFiles(logPath);
                foreach (string f in fileNames)
                {
                    fileName = f;
                    fileSimpleName = System.IO.Path.GetFileNameWithoutExtension(fileName);
                    try
                    {
                        logNameTime = Convert.ToDateTime(fileSimpleName);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine("ClearLog 异常：" + ex.Message);
                        continue;
                    }
                    if (logNameTime < earliestTime)//文件名时间比最小时间还小，则删除
                    {
                        System.IO.File.Delete(fileName);
                    }
                }
            }
            catch (Exception e1)
            {
                System.Diagnostics.Debug.WriteLine(DebugInfoHead + "在ClearLog函数中出现异常，异常信息为：" + e1.Message);
            }

        }
        /// <summary>
        /// 保存本地设置信息
        /// </summary>
        private void SaveSysConfigData()
        {
            // The same settings object is written to the primary store and then to the backup
            // store. Every settings handler in this class persists through this method.
            _accessor.SaveInfo(_sysData);
            _backupAccessor.SaveInfo(_sysData);
        }

        private String RequestCmdInfo(RequestCommand cmd)
        {
            // Builds a single-line text form of a request command from its fields.
            string info = "CmdId:" + cmd.CommandId.ToString() +
                " CmdType:" + cmd.CommandType.ToString() +
                " CmdMode:" + cmd.CommandMode.ToString() +
                " CmdPara:" + cmd.CommandPara +
                " ExcuateTime:" + cmd.ExecuteDateTime.ToString() +
                " NextExecuteTime:" + cmd.NextExecuteTime.ToString() +
                " OverDueDateTime:" + cmd.OverDueDateTime.ToString();
            return info;
        }
        private String ReplyCmdInfo(ReplyCommand cmd)
        {
            // Single-line text form of a reply: command ID, result code and result text.
            string info = "CmdId:" + cmd.CommandId.ToString() +
                " CmdRes:" + cmd.cmdExcuteRes.ToString() +
                " CmdResInfo:" + cmd.cmdExcuteResInfo;
            return info;
        }

        /// <summary>
        /// 返回只有指定字符的一行，用于日志记录
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string LogRowHead(char item)
        {
            // Returns item repeated LogHeadCharacterCount times. For example, a count of 3 with
            // '*' gives "***". It is static, so other code can call it as FrmMain.LogRowHead, as
            // the handlers above do.
            string res = "";
            for (int i = 0; i < LogHeadCharacterCount; ++i)
            {
                res += item;
            }
            return res;
        }
        #endregion
    }
}
