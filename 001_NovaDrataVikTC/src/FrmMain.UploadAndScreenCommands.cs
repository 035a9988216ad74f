/*
 * Uploads play logs and carries out the server's terminal commands: volume, playlist sync, detect
 * point, monitor reading, heartbeat period, brightness and emergency messages. Two paths reach the
 * uploader. A daily timer starts an upload with a null token. A server command passes itself as
 * the token, so the completion event can tell the two apart and reply to the right command. Each
 * command handler ends in one of two ways: it records a ReplyCommand and then calls
 * DeleteUnPeriodicCmd, or it defers the command through CheckIfCanRetry or
 * SetFailCmdNextExecuteTime. Upload, detect point and brightness finish in event handlers, which
 * send the reply. Settings shared through _sysData are saved with SaveSysConfigData.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Nova.Zip;
using System.Collections.Generic;
using Nova.DrataVik;
using Nova.DrataVik.MarsSite;
using Nova.Systems;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 主窗口类
    /// </summary>
    public partial class FrmMain : Form
    {
        /// <summary>
        /// 日志上传定时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_uploadLog_Tick(object sender, EventArgs e)
        {

            // The timer is re-armed first, so the next tick lands five minutes after the coming
            // midnight even when this tick returns early. For example, a tick at 22:00 sets an
            // interval of 2 h 5 min.
            SetUploadLogTimerInterval();

            // When log upload is switched off, the tick does nothing more but has already been
            // re-armed for the next midnight.
            if (_sysData.PlayLogUploadState == false)
            {
                return;
            }

            // A missing or busy uploader postpones the check by 1,800,000 ms, which is 30 minutes,
            // instead of waiting a whole day.
            if ((_ucUpLoadLog == null) || (_ucUpLoadLog.IsUpLoadingLog == true))
            {
                timer_uploadLog.Interval = 1800000;
                return;
            }

            // These starting values are replaced by CheckPlayLogList. If it returns false, no
            // finished-day log exists, nothing is uploaded and the midnight interval set above
            // stays.
            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now;
            if (!CheckPlayLogList(out startTime, out endTime))
            {
                return;
            }
            string homeUploadServerPath = "";
            string homeLogServerUserName = "";
            string homeLogServerPwd = "";
            string backUpLogServerPath = "";
            string backUpLogServerUserName = "";
            string backUpLogServerPwd = "";
            // If the configured upload directory does not give both home and backup server
            // settings, a DownloadLogDirRead demand is recorded and the check is tried again in 30
            // minutes.
            if (!IsCmdParaInvalidUploadDirSet(_sysData.UploadDir, out homeUploadServerPath, out homeLogServerUserName, out homeLogServerPwd,
                out backUpLogServerPath, out backUpLogServerUserName, out backUpLogServerPwd))
            {
                _xmlLocalDemandTypeFile.AddDemandType(Common.DemandTypes.DownloadLogDirRead.ToString(), false,"");
                timer_uploadLog.Interval = 1800000;
                return;
            }
            // The completion handler calls this method directly with
            // DownloadServerType.BackupServer as sender to fail over. A real timer tick passes the
            // timer object and takes the else branch to the home server.
            if (sender != null && sender is DownloadServerType)
            {
                switch ((DownloadServerType)sender)
                {
                    case DownloadServerType.HomeServer:
                        {
                            _ucUpLoadLog.DownloadServerType = DownloadServerType.HomeServer;
                            // The remote folder is the server path, then the MAC address, then
                            // LogInSeverDirName. Path.Combine inserts backslashes, which are then
                            // replaced by "//" so the string can be used as a Uri.
                            string serverPath = Path.Combine(Path.Combine(homeUploadServerPath, _sysData.MacAddress), LogInSeverDirName).Replace("\\", "//");
                            AddInfoToLog("begin upload playlog");
                            // A null token marks this as a system-generated periodic upload.
                            // UcUpLoadLog_UpLoadCompleteEvent checks e.Token == null to choose its
                            // periodic branch.
                            _ucUpLoadLog.UpLoadLog(new Uri(serverPath), homeLogServerUserName, homeLogServerPwd, startTime, endTime,
                                              _playLogPath, null, _sysData.IsEnableSsl);
                            break;
                        }
                    case DownloadServerType.BackupServer:
                        {
                            _ucUpLoadLog.DownloadServerType = DownloadServerType.BackupServer;
                            // The backup upload uses the same folder layout under the backup path
                            // and the backup credentials.
                            string serverPath = Path.Combine(Path.Combine(backUpLogServerPath, _sysData.MacAddress), LogInSeverDirName).Replace("\\", "//");
                            _ucUpLoadLog.UpLoadLog(new Uri(serverPath), backUpLogServerUserName, backUpLogServerPwd, startTime, endTime,
                                              _playLogPath, null, _sysData.IsEnableSsl);
                            break;
                        }
                }

            }
            else
            {
                // This branch leaves _ucUpLoadLog.DownloadServerType as it is. The completion
                // handler compares that value with HomeServer to decide whether to fail over.
                AddInfoToLog("begin upload playlog");
                string serverPath = Path.Combine(Path.Combine(homeUploadServerPath, _sysData.MacAddress), LogInSeverDirName).Replace("\\", "//");
                _ucUpLoadLog.UpLoadLog(new Uri(serverPath), homeLogServerUserName, homeLogServerPwd, startTime, endTime,
                                  _playLogPath, null, _sysData.IsEnableSsl);
            }

            
        }

        /// <summary>
        /// 获取日志清理日期
        /// </summary>
        private void GetCleanDate(out DateTime cleanDate)
        {
            // For any save type not listed, cleanDate stays at the current moment. Otherwise it
            // becomes midnight of the day one calendar month, 7 days or 14 days back.
            cleanDate = DateTime.Now;
            DateTime date = DateTime.Now;
            switch (_sysData.PlayLogSaveType)
            {
                case (int)PlayLogSaveType.ThirtyDays:
                    // ThirtyDays goes back one calendar month, not 30 days. AddMonths clamps the
                    // day, so from the 31st of a month it lands on the last day of the previous
                    // month.
                    date = DateTime.Now.AddMonths(-1);
                    cleanDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                    break;
                case (int)PlayLogSaveType.SevenDays:
                    date = DateTime.Now.AddDays(-7);
                    cleanDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                    break;
                case (int)PlayLogSaveType.FouneenDays:
                    date = DateTime.Now.AddDays(-14);
                    cleanDate = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Sets the upload timer to fire five minutes after the next local midnight. For example,
        /// at 23:59:00 the interval is 60,000 + 300,000 = 360,000 ms. The value is always under a
        /// day plus five minutes, so the int cast cannot overflow.
        /// </summary>
        private void SetUploadLogTimerInterval()
        {
            DateTime nowDateTime = DateTime.Now;
            DateTime tomorrowNowTime = nowDateTime.AddDays(1);
            DateTime tomorrowZero = new DateTime(tomorrowNowTime.Year, tomorrowNowTime.Month, tomorrowNowTime.Day, 0, 0, 0);
            TimeSpan sp = tomorrowZero - nowDateTime;
            Debug.WriteLine(DebugInfoHead + "将timer_uploadLog的间隔设为：" + sp.ToString());
            timer_uploadLog.Interval = (int)sp.TotalMilliseconds + 300000;
        }

        /// <summary>
        /// 判断日志列表是否为空，若不为空，则更新起止时间。（日志列表中不包含当天播出的日志）
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        private bool CheckPlayLogList(out DateTime startTime, out DateTime endTime)
        {
            // If the method returns false, both outputs are left at the current time and the
            // caller does not use them.
            startTime = DateTime.Now;
            endTime = DateTime.Now;
            List<string> logDirList = new List<string>();
            List<string> logFullNameList = new List<string>();
            // Only numbered screen subfolders of _playLogPath are scanned, as GetLogDirList
            // selects them.
            GetLogDirList(_playLogPath, out logDirList);
            if (logDirList.Count == 0)
            {
                return false;
            }
            List<DateTime> playLogList = new List<DateTime>();
            GetPlayLogList(logDirList, out playLogList,out logFullNameList);
            if (playLogList.Count == 0)
            {
                return false;
            }
            // The dates are already cut to midnight, so the same day found in several screen
            // folders gives duplicates. Sorting still makes the first entry the earliest day and
            // the last entry the latest day.
            playLogList.Sort();
            startTime = playLogList[0];
            endTime = playLogList[playLogList.Count - 1];
            return true;
        }

        private void GetPlayLogList(List<string> logSrcDirList, out List<DateTime> logList, out List<string> logFullNameList)
        {
            logList = new List<DateTime>();
            logFullNameList = new List<string>();
            foreach (string logSrcDir in logSrcDirList)
            {
                DirectoryInfo screenLogSrcDir = new DirectoryInfo(logSrcDir);
                // Only *.plylog files directly inside each screen folder count. A folder with none
                // is skipped.
                FileInfo[] fileInfos = screenLogSrcDir.GetFiles("*.plylog");
                if (fileInfos.Length == 0)
                {
                    continue;
                }

                DateTime logDate = new DateTime();
                DateTime logTime = new DateTime();
                // Today's name is built with month and day not zero-padded. A zero-padded name for
                // today is not matched here, but the parsed-date check below still excludes it.
                string currSystemDateStr = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + LogFilePostfix;
                foreach (FileInfo currFileInfo in fileInfos)
                {
                    if (currFileInfo.Name == currSystemDateStr)
                    {//先不上传当前系统日期的日志
                        continue;
                    }
                    try
                    {
                        // The file name without extension is parsed with DateTime.Parse in the
                        // current culture. A name that cannot be parsed throws, and the catch
                        // skips that file quietly.
                        logTime = DateTime.Parse(Path.GetFileNameWithoutExtension(currFileInfo.FullName));
                        logDate = new DateTime(logTime.Year, logTime.Month, logTime.Day, 0, 0, 0);
                        // This second guard drops any file whose parsed date is today, whatever
                        // the exact spelling of its name.
                        if (logDate.CompareTo(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0)) == 0)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                        continue;
                    }
                    // Both lists are appended together, so entry i of logList is the date of the
                    // file at entry i of logFullNameList.
                    logList.Add(logDate);
                    logFullNameList.Add(currFileInfo.FullName);
             
                }
            }
        }

        /// <summary>
        /// 获取日志列表
        /// </summary>
        private void GetLogDirList(string playLogPath, out List<string> logSrcDirList)
        {
            // A null or empty path gives an empty list. A path that does not exist makes
            // GetDirectories throw DirectoryNotFoundException to the caller.
            logSrcDirList = new List<string>();

            if (playLogPath == null || playLogPath == "")
            {
                return;
            }
            string fileFolder = "";
            string fileIndex = "";
            int index = 0;

            DirectoryInfo dir = new DirectoryInfo(playLogPath);
            DirectoryInfo[] dInfo = dir.GetDirectories();

            for (int i = 0; i < dInfo.Length; i++)
            {
                fileFolder = dInfo[i].Name;
                // Replace removes every occurrence of ScreenFolderPreFix, not only a leading one.
                // A subfolder counts only when what remains parses as an integer, and other
                // subfolders are skipped by the catch.
                fileIndex = fileFolder.Replace(ScreenFolderPreFix, "");
                try
                {
                    index = int.Parse(fileIndex);
                    logSrcDirList.Add(dInfo[i].FullName);
                }
                catch
                {
                    continue;
                }
            }
        }      
   
        /// <summary>
        /// 删除日志文件列表中每一项对应的文件
        /// </summary>
        /// <param name="playLogList"></param>
        private void DeletePlayLog(List<string> playLogList )
        {
            // Today's file is never deleted, so logs still being written survive a successful
            // upload. Today's name is built the same way as in GetPlayLogList.
            string currSystemDateStr = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + LogFilePostfix;
            foreach (string path in playLogList)
            {
                try
                {
                    if (Path.GetFileName(path) != currSystemDateStr)
                    {
                        // A failed delete is only written to debug output, and the loop goes on
                        // with the remaining files.
                        File.Delete(path);
                    }
                
                }
                catch
                {
                    Debug.WriteLine("日志上传完成后删除文件:" + path + "出现异常！");
                }
            }
          
        }

        /// <summary>
        /// 播出日志上传指令处理
        /// </summary>
        /// <param name="cmd"></param>
        private void UpLoadLog(RequestCommand cmd)
        {
            // While an upload is running, the command is deferred through CheckIfCanRetry with the
            // Executing reason instead of being started in parallel.
            if (IsUpLoadingLog(cmd))
            {
                return;
            }
            Uri logUri;
            string userName;
            string password;
            DateTime startTime;
            DateTime endTime;
            // IsCmdParaInvalid returns true when the parameters are bad. By then it has already
            // recorded the failure reply and removed the command.
            if (IsCmdParaInvalid(cmd,out logUri, out userName,out password,out startTime,out endTime))
            {
                return;
            }      
             // The command is passed as the token, so UcUpLoadLog_UpLoadCompleteEvent takes its
             // command branch and can reply to this command ID.
             _ucUpLoadLog.UpLoadLog(logUri, userName, password, startTime, endTime,
                                  _playLogPath, cmd, _sysData.IsEnableSsl);
        }

        private bool IsUpLoadingLog(RequestCommand cmd)
        {
            if (_ucUpLoadLog.IsUpLoadingLog)
            {
                CheckIfCanRetry(cmd, Common.CmdResInfo.Executing.ToString(), _sysData.CmdRetryInterval * 60);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断播出日志上传指令的指令参数是否合法
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private bool IsCmdParaInvalid(RequestCommand cmd, out Uri logUri,out string userName,out string password,out DateTime startTime,out DateTime endTime)
        {
            logUri = null;
            userName = null;
            password = null;
            startTime = new DateTime();
            endTime = new DateTime();
            string cmdStr;
            string[] args;
            try
            {
                cmdStr = cmd.CommandPara;
                // CommandPara holds '+'-separated fields at the positions given by
                // UpLoadLogCmdParaIndex, so no field can itself contain '+'. Too few fields throws
                // IndexOutOfRangeException, which the catch turns into an InvalidPara reply.
                args = cmdStr.Split('+');
                logUri = new Uri(args[(int)UpLoadLogCmdParaIndex.logUri]);
                userName = args[(int)UpLoadLogCmdParaIndex.userName];
                password = args[(int)UpLoadLogCmdParaIndex.password];

                // The time span depends on the command mode. Real mode covers yesterday only.
                // Periodic mode covers eight days ago through yesterday. Any other mode reads
                // explicit start and end times from the parameters.
                if (cmd.CommandMode == Nova.DrataVik.Common.CmdModeTypes.Real)
                {
                    startTime = DateTime.Now.AddDays(-1);
                    endTime = DateTime.Now.AddDays(-1);
                }
                else if (cmd.CommandMode == Nova.DrataVik.Common.CmdModeTypes.Periodic)
                {
                    startTime = DateTime.Now.AddDays(-8);
                    endTime = DateTime.Now.AddDays(-1);
                     
                }
                else
                {
                    startTime = DateTime.Parse(args[(int)UpLoadLogCmdParaIndex.startTime]);
                    endTime = DateTime.Parse(args[(int)UpLoadLogCmdParaIndex.endTime]);
                    // An end time before the start time is rejected. Equal times are accepted.
                    if (endTime < startTime)
                    {
                        ReplyCommand failReplyCmd = new ReplyCommand(cmd.CommandId, PlayLogUpLoadResInfoTurnCmdRes(PlayLogUpLoadResInfo.InvalidPara), "");
                        RecordReplyCmd(failReplyCmd);
                        DeleteUnPeriodicCmd(cmd);
                        return true;
                    }
                   
                }
            }
            catch
            {
                // Any failure in this block, whether a bad Uri, a bad date or a missing field,
                // gives the same InvalidPara reply and removes the command.
                ReplyCommand failReplyCmd = new ReplyCommand(cmd.CommandId, PlayLogUpLoadResInfoTurnCmdRes(PlayLogUpLoadResInfo.InvalidPara), "");
                RecordReplyCmd(failReplyCmd);
                DeleteUnPeriodicCmd(cmd);
                return true;
            }
            return false;
        }

        private void UcUpLoadLog_UpLoadCompleteEvent(object sender, UpLoadLogCompleteEventArgs e)
        {
            AddInfoToLog("end upload playlog");
            // The uploader's last start and end times are copied and saved for both periodic and
            // command uploads, before the result is examined.
            _sysData.LastUpLoadEndTime = _ucUpLoadLog.LastUpLoadEndTime;
            _sysData.LastUpLoadStartTime = _ucUpLoadLog.LastUpLoadStartTime;
            SaveSysConfigData();
            if (e.Token == null)
            {//来自周期日志上传指令（周期日志上传是由系统产生的）
                // A successful periodic upload re-arms the midnight timer and deletes the uploaded
                // files listed in e.LogList.
                if (e.UpLoadResInfo == PlayLogUpLoadResInfo.OK)
                {
                    SetUploadLogTimerInterval();
                    DeletePlayLog(e.LogList);
                }
                else if (e.UpLoadResInfo == PlayLogUpLoadResInfo.NoLogInSpecifiedTimeSpan)
                {
                    // When no logs fall in the span, the upload simply waits for the next
                    // midnight, and nothing is deleted.
                    SetUploadLogTimerInterval();
                }
                else if ((e.UpLoadResInfo == PlayLogUpLoadResInfo.ConnectToServerFailed || e.UpLoadResInfo == PlayLogUpLoadResInfo.LogUpLoadUnknownErr || e.UpLoadResInfo == PlayLogUpLoadResInfo.OK)&&
                     (_ucUpLoadLog.DownloadServerType == DownloadServerType.HomeServer))
                {
                    // After a connection failure or unknown error on the home server, the tick
                    // runs again at once with BackupServer as sender. That run re-reads the log
                    // list and the server settings before it uploads to the backup.
                    timer_uploadLog_Tick(DownloadServerType.BackupServer, null);
                }else
                {
                    // Any other result, a backup-server failure included, points the uploader back
                    // to the home server and retries in 30 minutes.
                    _ucUpLoadLog.DownloadServerType = DownloadServerType.HomeServer;
                    timer_uploadLog.Interval = 1800000;
                   
                }
            }
            else
            {
                // A non-null token is always the RequestCommand that UpLoadLog passed in.
                RequestCommand cmd = (RequestCommand)e.Token;
                Debug.WriteLine(DebugInfoHead + "进入日志上传完毕事件，上传结果：" + e.UpLoadResInfo.ToString());
                if (e.UpLoadResInfo == PlayLogUpLoadResInfo.OK)
                {
                    // The reply is recorded before any file is deleted, so the server hears about
                    // a successful upload even if the cleanup fails.
                    ReplyCommand playLogReplyCmd = new ReplyCommand(cmd.CommandId, PlayLogUpLoadResInfoTurnCmdRes(e.UpLoadResInfo), "");
                    RecordReplyCmd(playLogReplyCmd);
                    DeleteUnPeriodicCmd(cmd);
                    if (e.LogList == null || e.LogList.Count <= 0)
                    {
                        return;
                    }
                    DeletePlayLog(e.LogList);
                }
                else
                {
                    if (e.UpLoadResInfo == PlayLogUpLoadResInfo.ConnectToServerFailed || e.UpLoadResInfo == PlayLogUpLoadResInfo.LogUpLoadUnknownErr)
                    {
                        // Only a connection failure or an unknown error is retried. Every other
                        // failure is answered at once with its mapped result code.
                        if (IsCmdCanRetry(cmd, _sysData.CmdRetryInterval * 60))
                        {
                            SetFailCmdNextExecuteTime(cmd, e.UpLoadResInfo.ToString(), _sysData.CmdRetryInterval * 60);
                            return;
                        }
                    }
                    ReplyCommand playLogReplyCmd = new ReplyCommand(cmd.CommandId, PlayLogUpLoadResInfoTurnCmdRes(e.UpLoadResInfo), "");
                    RecordReplyCmd(playLogReplyCmd);
                    DeleteUnPeriodicCmd(cmd);
                }
            }
        }

        /// <summary>
        /// 设置音量辅助函数
        /// </summary>
        /// <param name="cmd">命名对象</param>
        private  void SetVolumns(RequestCommand cmd)
        {
            ReplyCommand reCmd = null;
            int volume = 0;
            try
            {
                // A parameter that is not an integer is answered as invalid through
                // CmdParaInvalid, and the volume is left unchanged.
                volume = int.Parse(cmd.CommandPara);
            }
            catch
            {
                CmdParaInvalid(cmd);
                return;
            }
            if (SetVolume(volume))
            {                
                reCmd = new ReplyCommand(cmd.CommandId, (int)Nova.DrataVik.Common.CmdResInfo.Success, volume.ToString());
            }
            else
            {
                // On failure, the reply carries the volume the device still has, so the server
                // learns the real state.
                int currentVolume = GetVolume();
                reCmd = new ReplyCommand(cmd.CommandId, (int)Nova.DrataVik.Common.CmdResInfo.Failed, currentVolume.ToString());
            }
            RecordReplyCmd(reCmd);
            DeleteUnPeriodicCmd(cmd);

        }

        /// <summary>
        /// 播放列表及时同步(根据原设计文档的意思，只需回复消息，对于播放列表的同步暂代码现不调用播放器)
        /// </summary>
        /// <param name="cmd"></param>
        private void PlayListSync(RequestCommand cmd)
        {
            // Replies with result code 0 and empty text, then removes the command.
            ReplyCommand reCmd = new ReplyCommand(cmd.CommandId, 0, "");
            RecordReplyCmd(reCmd);
            DeleteUnPeriodicCmd(cmd);
        }

        /// <summary>
        /// 设备及时点检指令
        /// </summary>
        /// <param name="cmd"></param>
        private void DetectPoint(RequestCommand cmd)
        {
            // Each guard handles its own reply or retry, so DetectPoint only needs to return.
            if (IsM3System(cmd))
            {
                return;
            }
            if (!IsConnectToEquipSucceed(cmd))
            {
                return;
            }
            if (IsExecutingSameTypeCmd(cmd))
            {
                return;
            }
            DetectPointDelegate dele = new DetectPointDelegate(SecondHelperDetectPoint);
            // BeginInvoke runs SecondHelperDetectPoint on a thread-pool thread, which keeps the
            // hardware call off the UI thread. The result arrives in
            // HwHelper_CompleteDetectPointEvent.
            dele.BeginInvoke(cmd, null, null);
        }

        private bool IsM3System(RequestCommand cmd)
        {
            // An M3 controller gets a permanent CurrentIsM3system reply, and the command is
            // removed instead of retried.
            if (_sysData.HwController == (int)(Nova.LCT.GigabitSystem.DataClass.EquipmentTypes.M3))
            {
                Debug.WriteLine(DebugInfoHead + "当前为M3系统，无法点检");
                ReplyCommand reCmd = new ReplyCommand(cmd.CommandId, (int)(DetectPointFailInfo.CurrentIsM3system), "");
                RecordReplyCmd(reCmd);
                DeleteUnPeriodicCmd(cmd);
                return true;
            }
            return false;
        }

        private bool IsConnectToEquipSucceed(RequestCommand reqCmd)
        {
            // _connectEquipProxyResult holds a DetectPointFailInfo value. Any value other than
            // ConnectToEquipSucceed defers the command, with that enum name as the reason.
            if (_connectEquipProxyResult == (int)DetectPointFailInfo.ConnectToEquipSucceed)
            {
                return true;
            }
            CheckIfCanRetry(reqCmd, ((DetectPointFailInfo)_connectEquipProxyResult).ToString(), _sysData.CmdRetryInterval * 60);
            return false;
        }

        private void SecondHelperDetectPoint(RequestCommand cmd)
        {
            _iHwHelper.DetcetPoint(cmd);
        }

        private void HwHelper_CompleteDetectPointEvent(object sender, Nova.Hardware.CompleteSetDetectPointEventArgs args)
        {
            // Without a RequestCommand token there is no command ID to answer, so the event is
            // only logged.
            RequestCommand reqCmd = args.UserToken as RequestCommand;
            if (reqCmd == null)
            {
                AddInfoToLog(LogRowHead(' ') + "点检完成事件中reqCmd为null");
                return;
            }
            string detectPointStatusStr = "";
            ReplyCommand replyCmd = null;
            if (args.IsSetDetectPointSucceed == false)
            {
                // A failed set is retried while the command allows it, like a failed connection.
                if (IsCmdCanRetry(reqCmd, _sysData.CmdRetryInterval * 60))
                {
                    SetFailCmdNextExecuteTime(reqCmd, "SetDetectPointFailed", _sysData.CmdRetryInterval * 60);
                    return;
                }
                replyCmd = new ReplyCommand(reqCmd.CommandId, (int)Common.CmdResInfo.Failed, detectPointStatusStr);
                RecordReplyCmd(replyCmd);
                DeleteUnPeriodicCmd(reqCmd);
                return;
            }
            // If the hardware reported success but wrote no status file, the reply is Failed with
            // empty text.
            if (File.Exists(_iHwHelper.DetectPointStatusFileName) == false)
            {
                replyCmd = new ReplyCommand(reqCmd.CommandId, (int)Common.CmdResInfo.Failed, detectPointStatusStr);
            }
            else
            {
                // The status file is zipped to ZipDetectPointFilePath. The whole zip is read and
                // hex-encoded into the reply text, two characters per byte, so a 1,000-byte zip
                // gives 2,000 characters.
                _zipFile.ZipFiles(_iHwHelper.DetectPointStatusFileName, ZipDetectPointFilePath, new OperateType(), true);
                using (FileStream fileStream = File.OpenRead(ZipDetectPointFilePath))
                {
                    byte[] detectPointDataBytes = new byte[fileStream.Length];
                    fileStream.Read(detectPointDataBytes, 0, detectPointDataBytes.Length);
                    detectPointStatusStr = Converts.ByteArrayToHexStringWithoutBlank(detectPointDataBytes);
                    Debug.WriteLine(DebugInfoHead + "点检数据长度：" + detectPointStatusStr.Length.ToString());
                }
                replyCmd = new ReplyCommand(reqCmd.CommandId, (int)Common.CmdResInfo.Success, detectPointStatusStr);


            }
            RecordReplyCmd(replyCmd);
            DeleteUnPeriodicCmd(reqCmd);
        }

        private void ReadMonitorInfoOrNot(RequestCommand cmd)
        {
            int intCmdPara;
            if (!IsReadMonitorInfoOrNotCmdParaValid(cmd, out intCmdPara))
            {
                return;
            }

            // Validation has already limited the value to 0 or 1. Zero stops the cyclic status
            // reading and one starts it, in both the hardware helper and the saved settings.
            if (intCmdPara == 0)
            {
                _iHwHelper.IsReadStatusCycle = false;
                _sysData.IsReadMonitorInfo = false;
            }
            else
            {
                _iHwHelper.IsReadStatusCycle = true;
                _sysData.IsReadMonitorInfo = true;
            }
            // The next monitor upload is pushed back by the heartbeat interval plus
            // UpDateSoftwareRetryInterval, both counted as seconds.
            _sysData.NextUploadMonitorTime =DateTime.Now.AddSeconds(_sysData.HeartBeatInterval+UpDateSoftwareRetryInterval);
            SaveSysConfigData();
            ReplyCommand replyCmd = new ReplyCommand(cmd.CommandId,(int)Common.CmdResInfo.Success,intCmdPara.ToString());
            RecordReplyCmd(replyCmd);
            DeleteUnPeriodicCmd(cmd);
        }

        private bool IsReadMonitorInfoOrNotCmdParaValid(RequestCommand cmd, out int intCmdPara)
        {
            intCmdPara = -1;
            try
            {
                intCmdPara = int.Parse(cmd.CommandPara);
                // A number other than 0 or 1 is answered as invalid, just like text that does not
                // parse.
                if (intCmdPara != 0 && intCmdPara != 1)
                {
                    CmdParaInvalid(cmd);
                    return false;
                }
            }
            catch
            {
                CmdParaInvalid(cmd);
                return false;
            }
            return true;
        }


        private void HeartBeatPeriodRead(RequestCommand cmd)
        {
            // Reports the stored interval in seconds, and nothing is changed.
            ReplyCommand replyCmd = new ReplyCommand(cmd.CommandId, (int)Common.CmdResInfo.Success, _sysData.HeartBeatInterval.ToString());
            RecordReplyCmd(replyCmd);
            DeleteUnPeriodicCmd(cmd);
        }       

        private void SetHeartBeatPeriod(RequestCommand cmd)
        {
            ReplyCommand reCmd = null;
            int heartBeatInterval = 0;
            try
            {
                // The parameter is in seconds. Only int.Parse decides whether it is accepted.
                heartBeatInterval = int.Parse(cmd.CommandPara);
            }
            catch
            {
                CmdParaInvalid(cmd);
                return;
            }
            // The heart beater works in milliseconds, so 60 becomes 60,000. The status-read period
            // is set to the seconds value minus LogHeadCharacterCount.
            _heartBeater.HeartBeatInterval = heartBeatInterval * 1000;
            _iHwHelper.ReadStatusPeriod = heartBeatInterval - LogHeadCharacterCount;
            _sysData.HeartBeatInterval = heartBeatInterval;
            SaveSysConfigData();
            // After saving, the new value is pushed to the three UI controls so each one shows the
            // current interval.
            _ucConfigTerminate.HeartInterval = _sysData.HeartBeatInterval;
            _ucTerminateInfo.HeartBeatInterval = _sysData.HeartBeatInterval;
            _ucCameraInfo.HeartBeatInterval = _sysData.HeartBeatInterval;
            reCmd = new ReplyCommand(cmd.CommandId, (int)Common.CmdResInfo.Success, heartBeatInterval.ToString());
            RecordReplyCmd(reCmd);
            DeleteUnPeriodicCmd(cmd);
        }

        private void BrightnessSet(RequestCommand cmd)
        {
            byte brightnessValue;
            if (!IsBrightnessSetCmdParaValid(cmd, out brightnessValue))
            {
                return;
            }
            // Without a hardware helper, the command is deferred with an empty reason rather than
            // failed.
            if (_iHwHelper == null)
            {
                CheckIfCanRetry(cmd, "", _sysData.CmdRetryInterval * 60);
                return;
            }
            if (IsExecutingSameTypeCmd(cmd))
            {
                CheckIfCanRetry(cmd, Common.CmdResInfo.Executing.ToString(), _sysData.CmdRetryInterval * 60);
                return;
            }
            // The raw parameter string is stored in _sysData before the hardware confirms the
            // change.
            _sysData.Brightness = cmd.CommandPara;
            // The command is passed through as the user token, so
            // IHwHelper_CompleteSetBrightnessEvent can reply to it.
            _iHwHelper.SetGlobalBrightness(cmd, brightnessValue);
        }

        private bool IsBrightnessSetCmdParaValid(RequestCommand cmd, out byte brightnessValue)
        {
            brightnessValue = 0;
            try
            {
                // byte.Parse limits the value to 0–255. "256" or "-1" throws OverflowException,
                // and the command is answered as invalid.
                brightnessValue = byte.Parse(cmd.CommandPara);
            }
            catch
            {
                CmdParaInvalid(cmd);
                return false;
            }
            return true;
        }

        private void IHwHelper_CompleteSetBrightnessEvent(object sender, Nova.Hardware.CompleteSetBrightnesEventArgs args)
        {
            Debug.WriteLine(DebugInfoHead + "进入亮度设置完毕事件，结果：" + args.IsSetBrightnessSucceed.ToString());
            RequestCommand reqCmd = args.UserToken as RequestCommand;
            if (reqCmd == null)
            {
                Debug.WriteLine(DebugInfoHead + "IHwHelper_CompleteSetBrightnessEvent中cmd为空");
                AddInfoToLog(LogRowHead('*') + "IHwHelper_CompleteSetBrightnessEvent中cmd为空");
                AddInfoToLog(LogRowHead('*') + "IHwHelper_CompleteSetBrightnessEvent&^%$#" + args.IsSetBrightnessSucceed.ToString());
                return;
            }
            ReplyCommand reCmd = null;
            if (args.IsSetBrightnessSucceed)
            {
                // Parsing the same string again succeeds, because BrightnessSet validated it
                // before starting the hardware call.
                byte brightnessValue = byte.Parse(reqCmd.CommandPara);
                reCmd = new ReplyCommand(reqCmd.CommandId, (int)Common.CmdResInfo.Success, brightnessValue.ToString());

            }
            else
            {
                // A failed set is retried while the command allows it. Only after that is a Failed
                // reply sent.
                if (IsCmdCanRetry(reqCmd, _sysData.CmdRetryInterval * 60))
                {
                    SetFailCmdNextExecuteTime(reqCmd, "", _sysData.CmdRetryInterval * 60);
                    return;
                }
                reCmd = new ReplyCommand(reqCmd.CommandId, (int)Common.CmdResInfo.Failed, "");
            }
            RecordReplyCmd(reCmd);
            DeleteUnPeriodicCmd(reqCmd);
        }

        private void EmergencyMessage(RequestCommand cmd)
        {
            // With no player helper, the message is deferred with the reason "PlayHelperIsNull".
            if (_playHelper == null)
            {
                CheckIfCanRetry(cmd, "PlayHelperIsNull", _sysData.CmdRetryInterval * 60);
                return;
            }
            ReplyCommand reCmd = null;
            // The CDATA markers are stripped and written back into cmd.CommandPara, so a deferred
            // command is stored without them.
            cmd.CommandPara = cmd.CommandPara.Replace("<![CDATA[", "").Replace("]]>", "");
            MsgTypeEnum msgType;
            // The first character selects the message type, and the whole string is then handed to
            // that type's constructor.
            if (!GetMsgType(cmd.CommandPara, out msgType))
            {
                CmdParaInvalid(cmd);
                return;
            }
            Nova.DrataVik.EmergencyMsgBase msg = null;
            bool isGetMsgBaseSucceed = false;
            switch (msgType)
            {
                case MsgTypeEnum.MerryGoRound:
                    //走马灯消息
                    msg = new EmergencyMsgMerryGoRound(cmd.CommandPara, ref isGetMsgBaseSucceed);
                    break;
                case MsgTypeEnum.SingleLine:
                    msg = new EmergencyMsgSingleLine(cmd.CommandPara, ref isGetMsgBaseSucceed);
                    break;
                case MsgTypeEnum.Static:
                    msg = new EmergencyMsgStatic(cmd.CommandPara, ref isGetMsgBaseSucceed);
                    break;
                default:
                    CmdParaInvalid(cmd);
                    return;
            }
            // The message constructors report through the ref flag whether they could parse the
            // parameter text.
            if (isGetMsgBaseSucceed == false)
            {
                CmdParaInvalid(cmd);
                return;
            }
            Studio.Player.NotificationInfo notificationInfo = null;
            SetEmergencyMsgProperty(msgType, msg, out notificationInfo);
            // A null NotificationInfo means the type-specific setter built nothing, and the
            // command is retried rather than answered as invalid.
            if (notificationInfo == null)
            {
                CheckIfCanRetry(cmd, "NotificationInfo_Null", _sysData.CmdRetryInterval * 60);
                return;
            }
            // Success is recorded only after playback has actually started. Otherwise the command
            // stays queued for retry.
            if (StartPlayNotification(notificationInfo))
            {
                reCmd = new ReplyCommand(cmd.CommandId, (int)Common.CmdResInfo.Success, "");
                RecordReplyCmd(reCmd);
                DeleteUnPeriodicCmd(cmd);
            }
            else
            {
                CheckIfCanRetry(cmd, "", _sysData.CmdRetryInterval * 60);
            }
        }

        /// <summary>
        /// 停止播放插播消息（与EmergencyMessage一样在播放器0上）
        /// </summary>
        private void StopPlayNotification(RequestCommand cmd)
        {
            // Stops the notification on player 0. A missing helper or a false result defers the
            // command.
            if (_playHelper == null || !_playHelper.StopPlayNotification(0))
            {
                CheckIfCanRetry(cmd, "", _sysData.CmdRetryInterval * 60);
                return;
            }
            RecordReplyCmd(new ReplyCommand(cmd.CommandId, (int)Common.CmdResInfo.Success, ""));
            DeleteUnPeriodicCmd(cmd);
        }
        private bool GetMsgType(string totalMsg, out MsgTypeEnum msgType)
        {
            try
            {
                // Only the first character is read, so "2…" gives (MsgTypeEnum)2. An empty string
                // or a non-digit throws and returns false. The cast does not check the range, and
                // an undefined number reaches the default case in EmergencyMessage and is answered
                // as invalid.
                string msgTypeStr = totalMsg.Substring(0, 1);
                int intMsgType = Convert.ToInt32(msgTypeStr);
                msgType = (MsgTypeEnum)intMsgType;
                return true;
            }
            catch (Exception ex)
            {
                AddInfoToLog(LogRowHead(' ') + "获取即时消息类型时出现异常：" + ex.Message + " totalMsg：" + totalMsg);
                msgType = MsgTypeEnum.MerryGoRound;
                return false;
            }
        }

        private void SetEmergencyMsgProperty(MsgTypeEnum msgType,Nova.DrataVik.EmergencyMsgBase emMsgBase,out Nova.Studio.Player.NotificationInfo notificationInfo)
        {
            notificationInfo = null;
            // Each case casts the message with 'as' to its own class. That cast matches because
            // EmergencyMessage built the message from the same msgType.
            switch (msgType)
            {
                case MsgTypeEnum.MerryGoRound:
                    SetMerryGoRoundProperty(emMsgBase as EmergencyMsgMerryGoRound, out notificationInfo);
                    break;
                case MsgTypeEnum.SingleLine:
                    SetSingleLineMsgProperty(emMsgBase as EmergencyMsgSingleLine, out notificationInfo);
                    break;
                case MsgTypeEnum.Static:
                    SetStaticMsgProperty(emMsgBase as EmergencyMsgStatic, out notificationInfo);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置通知播放区中的走马灯信息
        /// </summary>
        /// <param name="msgMerryGoRoundClass"></param>
        /// <param name="notificationInfo"></param>
        private void SetMerryGoRoundProperty(EmergencyMsgMerryGoRound msgMerryGoRoundClass, out Studio.Player.NotificationInfo notificationInfo)
        {
            notificationInfo = null;
            // Copies colour, speed, cycling, transparency, duration and font from the parsed
            // message into a marquee media item.
            Nova.MediaItem.MerryGoRoundMedia playMerryMedia = new MediaItem.MerryGoRoundMedia();
            playMerryMedia.BackColor = new Nova.Xml.Serialization.SerializebleColor(msgMerryGoRoundClass.MsgBackColor);
            playMerryMedia.GoSpeed = msgMerryGoRoundClass.CycleSpeed;
            playMerryMedia.IsCycle = msgMerryGoRoundClass.IsCycleRoll;
            playMerryMedia.IsTransparent = msgMerryGoRoundClass.IsBackColorTransparent;
            //这个是信息的用途标志的一个属性，这样有了这个属性，可以创建多个即时消息通知，
            //对应其中每个通知有各自的配置，比如，可以创建不同的播放区域。
            playMerryMedia.Name = "MerryGoRoundEmergencyMsg";
            playMerryMedia.PlayDuration = new Nova.Xml.Serialization.SerializebleTimeSpan(msgMerryGoRoundClass.MsgPlayTimeSpan);
            // The text is split on "\n" into one entry per line, and empty lines are kept.
            string[] text = msgMerryGoRoundClass.MsgText.Split(new string[] { "\n" }, StringSplitOptions.None);
            playMerryMedia.Text = text;
            playMerryMedia.TextFont = new Nova.Xml.Serialization.SerializableFont(msgMerryGoRoundClass.MsgFont);
            playMerryMedia.TextFontColor = new Nova.Xml.Serialization.SerializebleColor(msgMerryGoRoundClass.MsgFrontColor);
            //播放形式按照设计应该为0,即覆盖其他方式，但后续发现覆盖形式方式的通知播放存在连续性问题，故不采用
            Studio.Player.NotificationLocationType locationType = GetNotificationLocationType(msgMerryGoRoundClass);
            // The play duration goes into both the media item and the NotificationInfo. The play
            // region and location type are taken from the message through GetPlayRegion and
            // GetNotificationLocationType.
            notificationInfo = new Nova.Studio.Player.NotificationInfo(playMerryMedia, GetPlayRegion(msgMerryGoRoundClass), Nova.Studio.Player.NotificationPlayModeType.DirectReturnToProgram,0,msgMerryGoRoundClass.MsgPlayTimeSpan,locationType);
        }
    }
}
