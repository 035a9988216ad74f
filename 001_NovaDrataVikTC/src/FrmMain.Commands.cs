using System;
using System.Collections.Generic;
using System.IO;
using Nova.Algorithms.CheckCodes;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.Studio.Codec;

namespace Nova.DrataVik.TC
{
    public partial class FrmMain
    {
        #region 心跳应答
        /// <summary>
        /// 心跳应答（由心跳线程引发，在界面线程上处理）：显示心跳结果；结束或继续服务器迁移；
        /// 应答成功时删除服务器已收到的回复，保存新命令并执行到期的命令
        /// </summary>
        private void GetHeartBeatResponseEvent(object sender, HeartBeatResponseEventArgs e)
        {
            // Invoke blocks the heartbeat thread until the UI thread has handled the response.
            // Once the form is closing, the two exceptions are swallowed and the response is
            // dropped.
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new EventHandler<HeartBeatResponseEventArgs>(GetHeartBeatResponseEvent), sender, e);
                }
                catch (ObjectDisposedException)
                {
                    //窗口已关闭
                }
                catch (InvalidOperationException)
                {
                    //窗口句柄已销毁
                }
                return;
            }

            _bHeartBeatCommunicateOk = e.IsCommunicateOk;
            _heartBeatRes = e.ErrorCode;
            UpdateHeartBeatResLanguage();
            bool bSucceed = e.IsCommunicateOk && e.ErrorCode == SysErrorCode.OK;
            AddInfoToLog(LogRowHead('-') + "心跳结束，通讯" + (e.IsCommunicateOk ? "成功" : "失败") + "，结果：" + e.ErrorCode + "，命令数目：" + e.CommandList.Count);

            // This runs before the failure return, so a failed heartbeat still counts toward the
            // migration fail limit.
            if (_curConfigCmd != null)
            {
                EndOrKeepHeartBeatMigration(bSucceed);
            }
            if (!bSucceed)
            {
                //未送达的需求恢复为未发送（其间已有同类新需求的除外），随下次心跳再发
                List<DemandTypeModel> unsentList;
                _xmlLocalDemandTypeFile.GetDemandTypeList(out unsentList);
                // Replies stay in the local reply file on failure, so they are sent again with the
                // next heartbeat. Only demands have to be put back.
                foreach (DemandTypeModel demand in _lastBeingSendedDemandList)
                {
                    // A newer demand of the same type queued meanwhile is kept, so stale info
                    // never overwrites it.
                    if (!unsentList.Exists(d => d.DemandType == demand.DemandType))
                    {
                        _xmlLocalDemandTypeFile.AddDemandType(demand.DemandType, false, demand.DemandInfo);
                    }
                }
                // The list is cleared on both paths, so each heartbeat response only settles what
                // the previous request carried.
                _lastBeingSendedDemandList.Clear();
                return;
            }
            _lastBeingSendedDemandList.Clear();

            //服务器已收到上次心跳中的回复
            foreach (ReplyCommand reply in _lastBeingSendedReplyCmdList)
            {
                // Replies are deleted only after a successful response. Until then they remain in
                // the file.
                _xmlLocalReplyCmdFile.DeleteCommandById(reply.CommandId);
            }
            _lastBeingSendedReplyCmdList.Clear();

            //保存新命令（已在本地的不重复添加），再执行到期的命令
            List<RequestCommand> localCmdList = null;
            _xmlLocalCmdFile.GetCommandList(ref localCmdList);
            foreach (RequestCommand reqCmd in e.CommandList)
            {
                // The server may resend a command until its reply arrives. Matching by CommandId
                // keeps the local copy with its RetryTime and IsExecuting.
                if (localCmdList.Exists(c => c.CommandId == reqCmd.CommandId))
                {
                    continue;
                }
                AddInfoToLog(LogRowHead('@') + "收到Command，" + RequestCmdInfo(reqCmd));
                _xmlLocalCmdFile.AddCommand(reqCmd);
            }
            // New commands are saved first, so a Now command runs in the same response.
            ExecuteDueCmds();
        }

        /// <summary>
        /// 服务器迁移（_curConfigCmd）期间的心跳结果：向新服务器心跳成功则改用新的服务器设置并回复成功；
        /// 失败次数达到命令重试次数则放弃迁移，回复失败，之后仍向原服务器心跳
        /// </summary>
        private void EndOrKeepHeartBeatMigration(bool bSucceed)
        {
            RequestCommand cmd = _curConfigCmd;
            if (bSucceed)
            {
                string webUrl;
                string userIdentifier;
                string password;
                bool bEnableSsl;
                // The parameters are re-read from the command, so the saved settings match what
                // the migration heartbeat used.
                IsSetTerminalConfigCmdParaInvalid(cmd.CommandPara, out webUrl, out userIdentifier, out password, out bEnableSsl);
                _sysData.WebUrl = webUrl;
                _sysData.UserIdentifier = userIdentifier;
                _sysData.Password = password;
                _sysData.IsEnableSsl = bEnableSsl;
                SaveSysConfigData();
                _ucConfigTerminate.UpConfig(webUrl, password, userIdentifier, bEnableSsl);
                AddInfoToLog(LogRowHead('-') + "心跳服务器迁移成功：" + webUrl);
                // Reply result 0 means the new server took over. 1 below means migration was
                // abandoned.
                RecordReplyCmd(new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara));
            }
            else
            {
                _migrationFailCount++;
                // With CmdRetryTime 3, the third failed heartbeat ends the migration. Until then
                // heartbeats keep trying the new server.
                if (_migrationFailCount < _sysData.CmdRetryTime)
                {
                    return;
                }
                AddInfoToLog(LogRowHead('-') + "心跳服务器迁移失败" + _migrationFailCount + "次，放弃迁移");
                RecordReplyCmd(new ReplyCommand(cmd.CommandId, 1, cmd.CommandPara));
            }
            // Reset before removing the command, so the next migration starts with no pending
            // command and a zero count.
            _curConfigCmd = null;
            _migrationFailCount = 0;
            DeleteUnPeriodicCmd(cmd);
        }
        #endregion

        #region 命令执行
        /// <summary>
        /// 执行命令：先标记为正在执行并计入重试次数，再按命令类型交给对应的处理函数
        /// </summary>
        private void ExecuteImmediate(RequestCommand reqCmd)
        {
            // Marked and saved before dispatch. Handlers that finish later stay blocked from
            // restarting by ExecuteCmdIfDue's IsExecuting check.
            reqCmd.IsExecuting = true;
            // A fresh command has RetryTime -1, so its first run counts as 0.
            reqCmd.RetryTime++;
            _xmlLocalCmdFile.ModifyCommand(reqCmd.CommandId, reqCmd);
            AddInfoToLog(LogRowHead('@') + "开始执行Command，" + RequestCmdInfo(reqCmd));

            switch (reqCmd.CommandType)
            {
                case CmdTypes.PlaySchedule:
                case CmdTypes.PlayScheduleV15:
                case CmdTypes.DownLoadPlaySchedule:
                    DownloadPlaySchedule(reqCmd, DownloadServerType.HomeServer);
                    break;
                case CmdTypes.DownLoadPlaylist:
                    DownLoadPlaylist(reqCmd);
                    break;
                case CmdTypes.DownLoadPlayProgram:
                    DownLoadPlayProgram(reqCmd);
                    break;
                case CmdTypes.SoftWareUpdate:
                    UpdateSoftware(reqCmd);
                    break;
                case CmdTypes.AutoRestartTerminalRead:
                    AutoRestartTerminalRead(reqCmd);
                    break;
                case CmdTypes.ReStartTerminal:
                    ReStartTerminal(reqCmd);
                    break;
                case CmdTypes.MediaSync:
                    MediaSync(reqCmd);
                    break;
                case CmdTypes.UpdateServerTimeZone:
                    UpdateServerTimeZone(reqCmd);
                    break;
                case CmdTypes.UpdateTcTimeZone:
                    UpdateTcTimeZone(reqCmd);
                    break;
                case CmdTypes.CleanMediasPeriodRead:
                    CleanMediasPeriodRead(reqCmd);
                    break;
                case CmdTypes.CleanMediasPeriodSet:
                    CleanMediasPeriodSet(reqCmd);
                    break;
                case CmdTypes.UploadLogParaRead:
                    UploadLogParaRead(reqCmd);
                    break;
                case CmdTypes.UploadLogParaSet:
                    UploadLogParaSet(reqCmd);
                    break;
                case CmdTypes.UploadDirSet:
                    UploadDirSet(reqCmd);
                    break;
                case CmdTypes.UpdateSSL:
                    UpdateSSL(reqCmd);
                    break;
                case CmdTypes.UploadSysLog:
                    UploadSysLog(reqCmd);
                    break;
                case CmdTypes.SetTerminalConfig:
                    SetTerminalConfig(reqCmd);
                    break;
                case CmdTypes.SetEncryption:
                    SetEncryption(reqCmd);
                    break;
                case CmdTypes.UpLoadLog:
                    UpLoadLog(reqCmd);
                    break;
                case CmdTypes.SetVolumns:
                    SetVolumns(reqCmd);
                    break;
                case CmdTypes.PlayListSync:
                    PlayListSync(reqCmd);
                    break;
                case CmdTypes.DetectPoint:
                    DetectPoint(reqCmd);
                    break;
                case CmdTypes.ReadMonitorInfoOrNot:
                    ReadMonitorInfoOrNot(reqCmd);
                    break;
                case CmdTypes.HeartBeatPeriodRead:
                    HeartBeatPeriodRead(reqCmd);
                    break;
                case CmdTypes.SetHeartBeatPeriod:
                    SetHeartBeatPeriod(reqCmd);
                    break;
                case CmdTypes.BrightnessSet:
                    BrightnessSet(reqCmd);
                    break;
                case CmdTypes.EmergencyMessage:
                    EmergencyMessage(reqCmd);
                    break;
                case CmdTypes.StopPlayNotification:
                    StopPlayNotification(reqCmd);
                    break;
                case CmdTypes.ReadLedInfo:
                    ReadLedInfo(reqCmd);
                    break;
                case CmdTypes.ReadScrResolution:
                    ReadScrResolution(reqCmd);
                    break;
                case CmdTypes.ReadSoftwareVersion:
                    ReadSoftwareVersion(reqCmd);
                    break;
                case CmdTypes.SwitchLed:
                    SwitchLed(reqCmd);
                    break;
                case CmdTypes.ScreenShotPeriodSet:
                    ScreenShotPeriodSet(reqCmd);
                    break;
                case CmdTypes.ReadCameraInfo:
                    ReadCameraInfo(reqCmd);
                    break;
                default:
                    // 终端没有处理函数的命令（RefreshCmdList、OperArea）：回复不支持并删除
                    RecordReplyCmd(new ReplyCommand(reqCmd.CommandId, CmdResInfo.NotSupport, ""));
                    _xmlLocalCmdFile.DeleteCommandById(reqCmd.CommandId);
                    break;
            }
        }

        /// <summary>
        /// 首播命令未到执行时间时，终端还没有可播放的节目则提前执行
        /// </summary>
        private bool IfExecuteCmd(RequestCommand reqCmd)
        {
            // The parameter is not consulted. Only the current playlist file matters: null path or
            // missing file means nothing is playable.
            return _sysData.CurrentPlayingListPath == null || !File.Exists(_sysData.CurrentPlayingListPath);
        }

        /// <summary>
        /// 当前（本地时间）是否在允许下载的时段内；时段为"开始时间+结束时间"，如"22:00:00+06:00:00"，为空时不限
        /// </summary>
        private bool IsCanDownload()
        {
            // Empty or malformed periods leave downloading unrestricted.
            if (_sysData.DownloadPeriod == null || _sysData.DownloadPeriod == "")
            {
                return true;
            }
            string[] period = _sysData.DownloadPeriod.Split('+');
            TimeSpan start;
            TimeSpan end;
            if (period.Length != 2 || !TimeSpan.TryParse(period[0], out start) || !TimeSpan.TryParse(period[1], out end))
            {
                return true;
            }
            TimeSpan now = DateTime.Now.TimeOfDay;
            // 结束时间早于开始时间的时段跨过午夜
            if (start <= end)
            {
                // The end is exclusive. With "08:00:00+18:00:00", 18:00:00 is outside. Equal start
                // and end give an empty window, so downloads never run.
                return now >= start && now < end;
            }
            // Example "22:00:00+06:00:00": 23:00 passes by the first test and 05:00 by the second.
            return now >= start || now < end;
        }

        /// <summary>
        /// 计算周期命令的下次执行时间：到期时若已错过整周期，则从执行时间起取不晚于现在的最近一期，并开始新一期的重试计数
        /// </summary>
        /// <param name="reqCmd">命令</param>
        /// <param name="executeNow">是否应立即执行</param>
        private void CalculateCycleCmdNextEexcuteTime(ref RequestCommand reqCmd, out bool executeNow)
        {
            DateTime now = DateTime.UtcNow;
            // Times are compared in UTC, like OverDueDateTime in ExecuteCmdIfDue. Fields only
            // change when due, and ExecuteImmediate then saves them.
            executeNow = reqCmd.NextExecuteTime <= now;
            if (!executeNow)
            {
                return;
            }
            // Periods are counted from ExecuteDateTime, not from NextExecuteTime. Each step is
            // strictly later, so the loop ends at the last period start not after now.
            DateTime latest = reqCmd.ExecuteDateTime;
            while (true)
            {
                DateTime next;
                switch (reqCmd.CommandMode)
                {
                    case CmdModeTypes.Daily:
                        next = latest.AddDays(1);
                        break;
                    case CmdModeTypes.Weekly:
                        next = latest.AddDays(7);
                        break;
                    case CmdModeTypes.Monthly:
                        // 按ExecuteDateTime计月，31日的命令在小月为月末，其后仍为31日
                        next = reqCmd.ExecuteDateTime.AddMonths((latest.Year - reqCmd.ExecuteDateTime.Year) * 12 + latest.Month - reqCmd.ExecuteDateTime.Month + 1);
                        break;
                    case CmdModeTypes.Yearly:
                        next = latest.AddYears(1);
                        break;
                    default:
                        // 非周期模式：按已有的下次执行时间执行
                        return;
                }
                if (next > now)
                {
                    break;
                }
                latest = next;
            }
            // The time only moves forward. A retry already scheduled inside the current period
            // keeps its time and retry count. RetryTime -1 marks the new period as not yet run.
            if (reqCmd.NextExecuteTime < latest)
            {
                reqCmd.NextExecuteTime = latest;
                reqCmd.RetryTime = -1;
                reqCmd.LastFailInfo = null;
            }
        }

        /// <summary>
        /// 本地命令到期则执行：立即命令首次即执行，首播命令在IfExecuteCmd时提前执行，下载命令只在允许的时段内执行，
        /// 周期命令先计算下次执行时间（执行时随命令保存）；已截止的命令回复后删除
        /// </summary>
        private void ExecuteCmdIfDue(RequestCommand reqCmd)
        {
            // A command still running is skipped, so timer ticks and heartbeats never start it
            // twice.
            if (reqCmd.IsExecuting)
            {
                return;
            }
            if (DateTime.UtcNow >= reqCmd.OverDueDateTime)
            {
                DeleteOverDueCmd(reqCmd);
                return;
            }
            bool bDue = reqCmd.NextExecuteTime <= DateTime.UtcNow;
            switch (reqCmd.CommandMode)
            {
                case CmdModeTypes.Now:
                    // A Now command runs at once on its first attempt. Later attempts wait for
                    // NextExecuteTime, as set by retries.
                    bDue = bDue || reqCmd.RetryTime == -1;
                    break;
                case CmdModeTypes.FirstPlay:
                    // Only the first attempt may run early, and only when nothing is playable.
                    bDue = bDue || (reqCmd.RetryTime == -1 && IfExecuteCmd(reqCmd));
                    break;
                case CmdModeTypes.DownLoad:
                    // A due download still waits for the allowed period.
                    bDue = bDue && IsCanDownload();
                    break;
                default:
                    // Periodic modes update NextExecuteTime and retry state here, before the
                    // overdue check below.
                    CalculateCycleCmdNextEexcuteTime(ref reqCmd, out bDue);
                    // If the next period starts at or after the deadline, no run can fit. The
                    // command is removed now.
                    if (reqCmd.NextExecuteTime >= reqCmd.OverDueDateTime)
                    {
                        DeleteOverDueCmd(reqCmd);
                        return;
                    }
                    break;
            }
            if (bDue)
            {
                ExecuteImmediate(reqCmd);
            }
        }

        /// <summary>
        /// 执行所有到期的本地命令
        /// </summary>
        private void ExecuteDueCmds()
        {
            List<RequestCommand> localCommandList = null;
            if (_xmlLocalCmdFile == null || !_xmlLocalCmdFile.GetCommandList(ref localCommandList))
            {
                return;
            }
            foreach (RequestCommand reqCmd in localCommandList)
            {
                ExecuteCmdIfDue(reqCmd);
            }
        }
        #endregion

        #region 紧急插播清单下载
        /// <summary>
        /// 从首路或备用服务器下载紧急插播清单：首路为命令参数中的清单地址，备用为下载目录设置中的备用地址
        /// </summary>
        private void DownloadEmergencyPlaylist(RequestCommand cmd, DownloadServerType downloadServerType)
        {
            Uri fileUri;
            string fileUserName;
            string filePassword;
            Uri mediaUri;
            string mediaUserName;
            string mediaPassword;
            DateTime playDateTime;
            TimeSpan playingTime;
            int length;
            MD5Helper.CaculateMode caculateMode;
            // 参数无效时已回复并删除命令
            if (!IsDownLoadCmdParaInvalid(cmd, out fileUri, out fileUserName, out filePassword, out mediaUri, out mediaUserName, out mediaPassword,
                out playDateTime, out playingTime, out length, out caculateMode))
            {
                // The flag is cleared on every early exit, so a later playlist download is not
                // held back.
                _bDownLoadPlayList = false;
                return;
            }
            string listName = Path.GetFileName(fileUri.LocalPath);
            Uri listUri = new Uri(fileUri, ".");
            string userName = fileUserName;
            string password = filePassword;
            if (downloadServerType == DownloadServerType.BackupServer)
            {
                Uri homeUri;
                string homeUserName;
                string homePassword;
                // The backup server reuses the list file name but takes the folder and credentials
                // from the second group of downLoadDir.
                if (!GetDownloadDir(_sysData.downLoadDir, out homeUri, out homeUserName, out homePassword, out listUri, out userName, out password))
                {
                    _bDownLoadPlayList = false;
                    // CmdRetryInterval is in minutes. For example, 5 becomes a 300 second retry.
                    CheckIfCanRetry(cmd, "DownloadDirError", _sysData.CmdRetryInterval * 60);
                    return;
                }
            }
            // The MD5 mode from the command is set before the download starts, so downloaded files
            // are checked with it.
            FileMd5Caculator.Md5CaculateMode = caculateMode;
            _ucDownLoadPlaylist.DownloadServerType = downloadServerType;
            _ucDownLoadPlaylist.DownLoadPlaylist(listName, listUri, userName, password, PlayListDestDir, _sysData.MediaDownLoadPath, cmd, _sysData.IsEnableSsl);
        }

        /// <summary>
        /// 读取紧急插播清单下载命令的参数（各字段见DownLoadEmergencylistCmdParaIndex）
        /// </summary>
        /// <returns>true：参数有效</returns>
        private bool CmdParaInvalidByDownloadEmergencyPlayList(RequestCommand cmd, out string fileName, out DateTime playDateTime,
            out TimeSpan playingTime, out int md5Length, out MD5Helper.CaculateMode md5CaculateMode)
        {
            // Outputs get defaults so they are defined on failure. md5Length -1 and mode all
            // remain when the optional fields are absent.
            fileName = null;
            playDateTime = DateTime.MinValue;
            playingTime = TimeSpan.Zero;
            md5Length = -1;
            md5CaculateMode = MD5Helper.CaculateMode.all;
            try
            {
                // A missing field or a bad value throws, is logged, and returns false.
                string[] paras = cmd.CommandPara.Split('+');
                fileName = Path.GetFileName(new Uri(paras[(int)DownLoadEmergencylistCmdParaIndex.fileUri]).LocalPath);
                playDateTime = Convert.ToDateTime(paras[(int)DownLoadEmergencylistCmdParaIndex.playDateTime]);
                playingTime = TimeSpan.Parse(paras[(int)DownLoadEmergencylistCmdParaIndex.playingTime]);
                // Length and mode are optional trailing fields. They are read only when the
                // caculateMode index exists.
                if (paras.Length > (int)DownLoadEmergencylistCmdParaIndex.caculateMode)
                {
                    md5Length = int.Parse(paras[(int)DownLoadEmergencylistCmdParaIndex.length]);
                    md5CaculateMode = (MD5Helper.CaculateMode)int.Parse(paras[(int)DownLoadEmergencylistCmdParaIndex.caculateMode]);
                }
            }
            catch (Exception ex)
            {
                AddInfoToLog(LogRowHead('*') + "紧急插播清单命令参数错误：" + ex.Message + " 参数：" + cmd.CommandPara);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取下载目录设置"首路目录+用户名+密码+备用目录+用户名+密码"：首路放在ftpUri一组，备用放在homeFtpUri一组
        /// </summary>
        /// <returns>false：没有设置或格式错误</returns>
        private bool GetDownloadDir(string downLoadDir, out Uri ftpUri, out string ftpUserName, out string ftpPwd, out Uri homeFtpUri,
            out string homeFtpUserName, out string homeFtpPwd)
        {
            ftpUri = null;
            homeFtpUri = null;
            string ftpDir;
            string homeFtpDir;
            if (!IsCmdParaInvalidUploadDirSet(downLoadDir, out ftpDir, out ftpUserName, out ftpPwd, out homeFtpDir, out homeFtpUserName, out homeFtpPwd))
            {
                return false;
            }
            // Both groups must be absolute URIs. A relative first or backup folder makes the whole
            // setting fail.
            return Uri.TryCreate(ftpDir, UriKind.Absolute, out ftpUri) && Uri.TryCreate(homeFtpDir, UriKind.Absolute, out homeFtpUri);
        }
        #endregion

        #region 定时查询
        /// <summary>
        /// 定时查询：执行到期的本地命令（重试、下一周期），并查询监视器状态
        /// </summary>
        private void QueryTimer_Tick(object sender, EventArgs e)
        {
            // Retries and periodic commands become due here without waiting for the next
            // heartbeat.
            ExecuteDueCmds();
            QueryMonitorStatus();
        }

        /// <summary>
        /// 查询监视器状态：监视器有新的读取结果时，刷新终端信息页的读取时间、读取结果和连接状态
        /// </summary>
        private void QueryMonitorStatus()
        {
            // The page is refreshed only when the monitor has a reading newer than the last one
            // shown.
            if (_iHwHelper == null || _ucTerminateInfo == null || _iHwHelper.LastReadStatusTime == _lastStatusTime)
            {
                return;
            }
            _lastStatusTime = _iHwHelper.LastReadStatusTime;
            // A reading counts as successful only if its status file exists.
            _readStatusRes = _iHwHelper.HardwareStatusFileName != null && File.Exists(_iHwHelper.HardwareStatusFileName);
            _ucTerminateInfo.LastReadStatusTime = _lastStatusTime;
            UpdateConnectMonitorInfo();
        }
        #endregion
    }
}
