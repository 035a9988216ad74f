/*
 * Handles setting commands sent from the server to the terminal. Each handler checks the command
 * parameter with a matching parse helper and updates _sysData, persisting it through
 * SaveSysConfigData. It then records a ReplyCommand with a result code and removes the command
 * with DeleteUnPeriodicCmd. Rejected parameters are mostly answered with code 47 carrying the
 * value still stored, so the sender sees which setting stays in force. System-log upload runs
 * asynchronously: UploadSysLog hands the command to a FileSetUpLoader as its token, and
 * SysLogUpLoader_FileSetUpLoadCompleteEvent later replies or reschedules. The parse helpers differ
 * in sense: most return true when the parameter is usable, but IsCmdParaInvalidSysLog returns true
 * after it has already answered a bad one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Nova.Algorithms.CheckCodes;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.Studio.Codec;

namespace Nova.DrataVik.TC
{
	public partial class FrmMain : Form
	{
        /// <summary>
        /// Read-only query with no parameter check. The reply is the enable flag as "1" or "0", a
        /// plus sign, then ReStartTime's text; with restart enabled and a time of 3 the reply text
        /// is "1+3".
        /// </summary>
        private void AutoRestartTerminalRead(RequestCommand cmd)
        {
            string strCmd = "0";
            if (_sysData.IsEnableAutoReStart)
                strCmd = "1";
            strCmd += "+" + _sysData.ReStartTime.ToString();
            ReplyCommand reply = new ReplyCommand(cmd.CommandId , 0, strCmd);
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
        }
        private void ReStartTerminal(RequestCommand cmd)
        {
            ReplyCommand reply = null;
            reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
            if (!WinSysOperate.REBOOT())
            {
                reply = new ReplyCommand(cmd.CommandId, 1, "");
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
            }
        }

        private void MediaSync(RequestCommand cmd)
        {
            // The stored flag as "1" or "0" is captured first, because both rejection replies
            // report the unchanged current state rather than the requested one.
            string cmdNow = "";
            if (_sysData.IsEnableSyncMedia)
                cmdNow = "1";
            else
                cmdNow = "0";

            ReplyCommand reply = null;
            bool bEnableSync=false;
            if (!IsCmdParInvalidMediaSync(cmd, out bEnableSync))
            {
                reply = new ReplyCommand(cmd.CommandId, 47, cmdNow);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }

            // The play helper is asked first. If it refuses, nothing in _sysData changes and the
            // command is rejected with the current state.
            if (!_playHelper.EnabletSyncPlayMedia(0, bEnableSync))
            {
                reply = new ReplyCommand(cmd.CommandId, 47, cmdNow);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }

            // Requesting the state already in force is answered with success without saving or
            // touching playback.
            if (_sysData.IsEnableSyncMedia == bEnableSync)
            {
                reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
            }
            else
            {
                // A real change updates the play helper and the saved config. Playback is then
                // stopped and restarted so the new sync mode takes effect; the reply is recorded
                // only after the restart.
                this._playHelper.IsEnableSyncMedia = bEnableSync;
                //======更新配置数据
                _sysData.IsEnableSyncMedia = bEnableSync;
                SaveSysConfigData();
                //======停止播放
                StopPlay();
                //=======重播节目
                StartPlay();

                reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
            }

        }
        /// <summary>
        /// Returns true only when CommandPara is exactly the integer 0 or 1, mapping them to false
        /// and true. Anything else, including null or text such as "yes", gives false with
        /// bEnableSync left false.
        /// </summary>
        private bool IsCmdParInvalidMediaSync(RequestCommand cmd, out bool bEnableSync)
        {
            bEnableSync = false;
            int syncValue = 0;
            if (!int.TryParse(cmd.CommandPara, out syncValue))
                return false;
            if (syncValue != 0 && syncValue != 1)
            {
                return false;
            }
            switch (syncValue)
            {
                case 0:
                    bEnableSync = false;
                    break;
                case 1:
                    bEnableSync = true;
                    break;
            }
            return true;
        }

        private void UpdateServerTimeZone(RequestCommand cmd)
        {
            ReplyCommand reply = null;
            string  greenwichTime;
            // The whole parameter is expected as three '*'-separated parts; only the third, the
            // offset text, is parsed. A rejection reports the stored zone string.
            if (!IsCmdParaInvalidTimeZone(cmd.CommandPara,out greenwichTime))
            {
                reply = new ReplyCommand(cmd.CommandId, 47, _sysData.ServerTimeZone);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }
            int changeValue;
            if (!ParseTimeChangeValue(greenwichTime, out changeValue))
            {
                reply = new ReplyCommand(cmd.CommandId, 47, _sysData.ServerTimeZone);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }

            // The full three-part CommandPara is stored as the zone, not just the offset part,
            // while the parsed minutes go to the separate change value.
            _sysData.ServerTimeZone = cmd.CommandPara;
            _sysData.ServerTimeZoneChangeValue = changeValue;
            SaveSysConfigData();
            reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
        }
        /// <summary>
        /// Returns true when the parameter has at least three '*'-separated parts and yields the
        /// third as greenwichTime; "SN*url*+08:00" gives "+08:00". Fewer parts raise an index
        /// exception, and a null parameter raises on Split; both are caught as false. Extra parts
        /// beyond the third are ignored.
        /// </summary>
        private bool IsCmdParaInvalidTimeZone(string commandPara, out string greenwichTime)
        {
            string SN = "";
            string sUrl = "";
            greenwichTime = "";
            try
            {
                string[] strPara=commandPara.Split('*');
                SN = strPara[0]; 
                sUrl= strPara[1];
                greenwichTime = strPara[2];
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Converts a signed "hh:mm" offset into minutes: "+08:00" gives 8*60+0 = 480 and "-05:30"
        /// gives -(5*60+30) = -330. Text whose first character is not a sign returns true with 0
        /// minutes. An empty string throws on timeZone[0], and a non-numeric hour or minute throws
        /// in int.Parse; both are caught and return false.
        /// </summary>
        private bool ParseTimeChangeValue(string timeZone, out int changeMinuteValue)
        {
            changeMinuteValue = 0;
            try
            {
                string signal = timeZone[0].ToString();
                if (signal != "+" && signal != "-")
                    return true;

                bool isPlus = signal == "+" ? true : false;
                string realString = timeZone.Substring(1, timeZone.Length - 1);
                string[] values = realString.Split(':');
                // At least an hour and a minute part are required; "+8" alone is rejected. Any
                // further ':' parts are ignored.
                if (values.Length < 2)
                    return false;
                int iHour = int.Parse(values[0]);
                int imin = int.Parse(values[1]);
                changeMinuteValue = iHour * 60 + imin;
                if (!isPlus)
                    changeMinuteValue = -changeMinuteValue;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same validation and parsing as UpdateServerTimeZone, but the result is written to the
        /// terminal's own zone fields, and rejections report TcTimeZone.
        /// </summary>
        private void UpdateTcTimeZone(RequestCommand cmd)
        {
            ReplyCommand reply = null;
            string greenwichTime;
            if (!IsCmdParaInvalidTimeZone(cmd.CommandPara, out greenwichTime))
            {
                reply = new ReplyCommand(cmd.CommandId, 47, _sysData.TcTimeZone);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }
            int changeValue;
            if (!ParseTimeChangeValue(greenwichTime, out changeValue))
            {
                reply = new ReplyCommand(cmd.CommandId, 47, _sysData.TcTimeZone);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }

            _sysData.TcTimeZone = cmd.CommandPara;
            _sysData.TcTimeZoneChangeValue = changeValue;
            SaveSysConfigData();
            reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
        }

        private void CleanMediasPeriodRead(RequestCommand cmd)
        {
            ReplyCommand reply = null;
            // The reply carries the enum's numeric value, which matches the 0-5 codes accepted by
            // CleanMediasPeriodSet.
            reply = new ReplyCommand(cmd.CommandId, 0, Convert.ToInt32( _sysData.ClearMediaType).ToString());
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
        }
        private void CleanMediasPeriodSet(RequestCommand cmd)
        {
            ReplyCommand reply = null;
            int periodCode = -1;
            try
            {
                // A parameter that is null, empty or not an integer lands in the catch and is
                // rejected with the current period code.
                periodCode = int.Parse(cmd.CommandPara);
            }
            catch
            {
                reply = new ReplyCommand(cmd.CommandId, 47, Convert.ToInt32(_sysData.ClearMediaType).ToString());
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }
            // Codes 0 to 5 select one, three and seven days, then one, two and three months. Any
            // other integer, such as 6 or -1, is rejected without changing or saving the setting.
            switch (periodCode)
            {
                case 0: _sysData.ClearMediaType = ClearMediaTypes.oneDay;
                    break;
                case 1: _sysData.ClearMediaType = ClearMediaTypes.threeDay;
                    break;
                case 2: _sysData.ClearMediaType = ClearMediaTypes.oneWeek;
                    break;
                case 3: _sysData.ClearMediaType = ClearMediaTypes.oneMonthe;
                    break;
                case 4: _sysData.ClearMediaType = ClearMediaTypes.twoMonthe;
                    break;
                case 5: _sysData.ClearMediaType = ClearMediaTypes.threeMonth;
                    break;
                default:
                    reply = new ReplyCommand(cmd.CommandId, 47, Convert.ToInt32(_sysData.ClearMediaType).ToString());
                    RecordReplyCmd(reply);
                    DeleteUnPeriodicCmd(cmd);
                    return;
            }
            SaveSysConfigData();
            reply = new ReplyCommand(cmd.CommandId, 0, Convert.ToInt32(_sysData.ClearMediaType).ToString());
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
            // The clean-up timer handler is run at once with null arguments, so the new period is
            // applied immediately instead of at the next tick.
            timer_clearMedia_Tick(null, null);
        }
        private void UploadLogParaRead(RequestCommand cmd)
        {
            string paddingPara = "0";
            if (_sysData.PlayLogUploadState == true)
                paddingPara = "1";
                
            ReplyCommand reply = null;
            reply = new ReplyCommand(cmd.CommandId,0, paddingPara);
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
        }
        /// <summary>
        /// Changes the play-log upload flag. Unlike most handlers here, replies go through
        /// RecordDownLoadRes. The reply text is "1" or "0" for the state before the change, and it
        /// is used only on rejection or failure.
        /// </summary>
        private void UploadLogParaSet(RequestCommand cmd)
        {
            ReplyCommand reply;
            string paddingPara = "";
            if (_sysData.PlayLogUploadState == true)
                paddingPara = "1";
            else
                paddingPara = "0";
            try
            {
                // Only "0" and "1" change the flag. Any other non-empty value, for example "2",
                // changes and saves nothing but is still answered with code 0 echoing the
                // parameter.
                if (cmd.CommandPara == "")
                {
                    reply = new ReplyCommand(cmd.CommandId, 47, paddingPara);
                    RecordDownLoadRes(reply);
                    DeleteUnPeriodicCmd(cmd);
                    return;
                }
                if (cmd.CommandPara == "0")
                {
                    _sysData.PlayLogUploadState = false;
                    SaveSysConfigData();
                }
                if (cmd.CommandPara == "1")
                {
                    _sysData.PlayLogUploadState = true;
                    SaveSysConfigData();
                    // Enabling also runs the upload timer handler immediately, so pending logs
                    // start uploading without waiting for the timer.
                    timer_uploadLog_Tick(null, null);
                }
                reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
                RecordDownLoadRes(reply);
                DeleteUnPeriodicCmd(cmd);
            }
            catch
            {
                // Any exception while saving or uploading queues a DownloadLogDirRead demand and
                // answers with code 1 and the prior state.
                _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DownloadLogDirRead.ToString(), false, "");
                reply = new ReplyCommand(cmd.CommandId, 1, paddingPara);
                RecordDownLoadRes(reply);
                DeleteUnPeriodicCmd(cmd);
            }
        }

        private void UploadDirSet(RequestCommand cmd)
        {
            ReplyCommand reply;

            string homeServerDir;
            string homeServerUserName;
            string homeServerPwd;
            string backupServerDir;
            string backupServerUserName;
            string backupServerPwd;
            Uri uplUri;
            if (!IsCmdParaInvalidUploadDirSet(cmd.CommandPara, out 
                 homeServerDir,
                 out homeServerUserName,
                 out homeServerPwd,
                 out backupServerDir,
                 out backupServerUserName,
                 out backupServerPwd)
                || !Uri.TryCreate(Path.Combine(Path.Combine(homeServerDir, _sysData.MacAddress), PicInSeverDirName).Replace("\\","/"), UriKind.Absolute, out uplUri))
            {
                // A rejected parameter, or a home dir that gives no URI, is removed by id directly
                // and also queues a network note demand.
                reply = new ReplyCommand(cmd.CommandId, 47, _sysData.UploadDir);
                this.RecordDownLoadRes(reply);
                this._xmlLocalCmdFile.DeleteCommandById(cmd.CommandId);
                this._xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DownloadLogDirRead.ToString(), false, "");
                return;
            }
            //首路地址

            _sysData.CameraCaptureInfo.UpLoadUri = uplUri;
            _sysData.CameraCaptureInfo.UpLoadPwd = homeServerPwd;
            _sysData.CameraCaptureInfo.UpLoadUserName = homeServerUserName;
            // The raw six-field string is kept as UploadDir, because UploadSysLog parses it again
            // later to obtain log upload credentials.
            _sysData.UploadDir = cmd.CommandPara;
            SaveSysConfigData();

             // The camera info control is given the updated capture settings so the UI reflects
             // the new upload target.
             _ucCameraInfo.IniCameraCaptureInfo = _sysData.CameraCaptureInfo;

            reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
            this.RecordDownLoadRes(reply);

            this.DeleteUnPeriodicCmd(cmd);
        }
        /// <summary>
        /// Returns true when the text splits on '+' into exactly six fields: home dir, user and
        /// password, then backup dir, user and password. Null, empty, or any other field count
        /// returns false. A '+' inside a password therefore changes the count and causes rejection.
        /// </summary>
        private bool IsCmdParaInvalidUploadDirSet(string uploadParser,out string homeServerDir,
            out string homeServerUserName,
            out string homeServerPwd,
            out string backupServerDir,
            out string backupServerUserName,
            out string backupServerPwd)
        {
            homeServerDir = "";
            homeServerUserName = "";
            homeServerPwd = "";
            backupServerDir = "";
            backupServerUserName = "";
            backupServerPwd = "";

            if (uploadParser == "" || uploadParser == null)
                return false;

            try
            {
                string[] strPara = uploadParser.Split('+');
                if (strPara.Length != 6)
                    return false;
                homeServerDir = strPara[0];
                homeServerUserName = strPara[1];
                homeServerPwd = strPara[2];
                backupServerDir = strPara[3];
                backupServerUserName = strPara[4];
                backupServerPwd = strPara[5];
            }
            catch
            {
                return false;
            }
            return true;   
        }


        private void UpdateSSL(RequestCommand cmd)
        {
            ReplyCommand reply;
            try
            {
                // Only 0 and 1 change the flag. Another integer such as 2 leaves it unchanged, yet
                // the config is still saved and the reply is code 0 with the echoed parameter.
                // Non-numeric text throws and is rejected with the current state.
                if (Convert.ToInt32(cmd.CommandPara) == 0)
                    _sysData.IsEnableSsl = false;
                else if (Convert.ToInt32(cmd.CommandPara) == 1)
                    _sysData.IsEnableSsl = true;
            }
            catch
            {
                if (_sysData.IsEnableSsl)
                    reply = new ReplyCommand(cmd.CommandId, 47, "1");
                else
                    reply = new ReplyCommand(cmd.CommandId, 47, "0");
                RecordDownLoadRes(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }
            SaveSysConfigData();
            //----配置界面变化
            _ucCameraInfo._BEnableSsl = _sysData.IsEnableSsl;
            _ucConfigTerminate.UpConfig(_sysData.WebUrl, _sysData.Password, _sysData.UserIdentifier,_sysData.IsEnableSsl);
            reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
            RecordDownLoadRes(reply);
            DeleteUnPeriodicCmd(cmd);
        }

        private void UploadSysLog(RequestCommand cmd)
        {
            DateTime startTime, endTime;
            // When the helper returns true it has already recorded a reply and removed the
            // command, so the handler just stops.
            if (IsCmdParaInvalidSysLog(cmd, out startTime,out endTime))
                return ;
            List<string> logFiles = new List<string>();
            // The helper's parameter order is directory, end, start, so the arguments are passed
            // as endTime then startTime.
            logFiles= InitialLogList(LogPath, endTime, startTime);

            if (logFiles.Count == 0)
            {
                // No log file in the range, not even error.text, is answered with code 45 and the
                // command is dropped.
                ReplyCommand reply = new ReplyCommand(cmd.CommandId, 45, "");
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return;
            }
            // Upload credentials come from the string saved by UploadDirSet; if that string cannot
            // be parsed, the command waits for a retry, and gets reply 1 once it cannot be retried.
            string homeServerDir;            string homeServerUserName;            string homeServerPwd;            string backupServerDir;            string backupServerUserName;            string backupServerPwd;
            if (!IsCmdParaInvalidUploadDirSet(_sysData.UploadDir,out  homeServerDir, out  homeServerUserName, out  homeServerPwd, out  backupServerDir, out  backupServerUserName, out  backupServerPwd))
            {
                _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.DownloadLogDirRead.ToString(), false, "");
                CheckIfCanRetry(cmd, "UploadUriIsNull", _sysData.CmdRetryInterval * 60);
                return;
            }
            // The remote directory is the home server dir, then the terminal's MAC address, then
            // SysLogDirInServer.
            string homeServerRemoteDir = Path.Combine(Path.Combine(homeServerDir, _sysData.MacAddress), SysLogDirInServer);
            FileSetUpLoader logUpLoader = new FileSetUpLoader(new Uri(homeServerRemoteDir),
                homeServerUserName, homeServerPwd, Encoding.UTF8);
            logUpLoader.IsEnableSsl = _sysData.IsEnableSsl;
            logUpLoader.FileSetUpLoadCompleteEvent+=new FileSetTransmiteCompleteEventHnadler(SysLogUpLoader_FileSetUpLoadCompleteEvent);
            // The command is passed as the transfer token so the completion handler can find which
            // command to answer. The reply is recorded only in that handler, not here.
            logUpLoader.UpLoadFileSet(logFiles, ".temp", false, true, cmd);
        }
        private void SysLogUpLoader_FileSetUpLoadCompleteEvent(object sender, FileSetTransmiteCompleteEventArgs e)
        {
            RequestCommand reqCmd = (RequestCommand)e.Token;
            Debug.WriteLine(DebugInfoHead + "进入日志上传完毕事件，上传结果：" + e.TransmiteRes.ToString());
            // Success replies 0. Only a failure to create the destination directory or to connect
            // is retried, and only while IsCmdCanRetry allows it; the retry gap is
            // CmdRetryInterval minutes converted to seconds. Every other result, or an exhausted
            // retry, is replied with the code mapped by FileSetTransmiteResTurnCmdRes, and the
            // command is removed.
            if (e.TransmiteRes == FileSetTransmiteRes.Succeed)
            {
                ReplyCommand reply = new ReplyCommand(reqCmd.CommandId, 0, "");
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(reqCmd);
            }
            else
            {
                if (e.TransmiteRes == FileSetTransmiteRes.CreateDestDirErr ||
                    e.TransmiteRes == FileSetTransmiteRes.ConnectToServerFailed)
                {
                    if (IsCmdCanRetry(reqCmd, _sysData.CmdRetryInterval * 60))
                    {
                        SetFailCmdNextExecuteTime(reqCmd, e.TransmiteRes.ToString(), _sysData.CmdRetryInterval * 60);
                        return;
                    }
                }
                ReplyCommand reply = new ReplyCommand(reqCmd.CommandId, FileSetTransmiteResTurnCmdRes(e.TransmiteRes), "");
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(reqCmd);
            }
        }

        /// <summary>
        /// Returns true when it has itself answered the command, so the caller must stop; false
        /// means the range is ready. A conventional command covers yesterday only. An emergency
        /// command covers from eight days ago to yesterday. Any other mode reads "start+end" from
        /// the parameter.
        /// </summary>
        private bool IsCmdParaInvalidSysLog(RequestCommand cmd, out DateTime startTime, out DateTime endTime)
        {
            startTime = new DateTime();
            endTime = new DateTime();
             string[] strPars;
            try
            {
                strPars= cmd.CommandPara.Split('+');
                if (cmd.CommandMode == CmdModeTypes.ConventionalCmd)
                {
                    startTime = DateTime.Now.AddDays(-1);
                    endTime = DateTime.Now.AddDays(-1);
                }
                else if (cmd.CommandMode == CmdModeTypes.EmergencyCmd)
                {

                    startTime = DateTime.Now.AddDays(-8);
                    endTime = DateTime.Now.AddDays(-1);
                }
                else
                {
                    startTime = DateTime.Parse(strPars[0]);
                    endTime = DateTime.Parse(strPars[1]);

                    // A reversed range, such as an end one day before the start, is answered with
                    // 47.
                    if (endTime < startTime)
                    {
                        ReplyCommand reply = new ReplyCommand(cmd.CommandId, 47, "");
                        RecordReplyCmd(reply);
                        DeleteUnPeriodicCmd(cmd);
                        return true;
                    }
                }
            }
            catch
            {
                // A missing second field or unparsable date is answered with code 1 rather than
                // 47.
                ReplyCommand reply = new ReplyCommand(cmd.CommandId, 1, "");
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the upload list: error.text if present, then one file per calendar day named with
        /// LogNameFormat plus OpereteLogPostFix. Days whose file is missing are skipped, and a
        /// missing directory yields an empty list.
        /// </summary>
        private List<string> InitialLogList(string logSrcDir, DateTime endTime, DateTime startTime)
        {
            List<string> logFiles = new List<string>();
            if (!Directory.Exists(logSrcDir))
                return logFiles;

            //添加错误日志文件
            if (File.Exists(Path.Combine(logSrcDir, "error.text")))
                logFiles.Add(Path.Combine(logSrcDir, "error.text"));

            TimeSpan timeSpan = endTime - startTime;
            // The day count truncates the span and adds one. For an emergency range the span is 7
            // days, giving 8 files from eight days ago through yesterday. For a conventional range
            // both ends are taken from DateTime.Now a moment apart, so the span is under one day
            // and one file is checked.
            int len = (int)timeSpan.TotalDays + 1;
            for (int i = 0; i < len; i++)
            {
                DateTime tDate = startTime.AddDays(i);
                string logFileName = tDate.ToString(LogNameFormat) + OpereteLogPostFix;

                string logFilePath = Path.Combine(logSrcDir, logFileName);
                if (!File.Exists(logFilePath))
                    continue;
                //若为今天的日志，则上传子目录下的备份
                if (tDate.Date == DateTime.Now.Date)
                {
                    // Today's log is copied, overwriting any earlier copy, into LogPathTempDir,
                    // and the copy is what gets uploaded instead of the file in the log directory.
                    File.Copy(logFilePath, Path.Combine(LogPathTempDir, logFileName), true);
                    logFilePath = Path.Combine(LogPathTempDir, logFileName);
                }

                logFiles.Add(logFilePath);
            }
            return logFiles;
        }

        /// <summary>
        /// While a config command is pending, a new one takes its place: the pending one is
        /// answered with success at once and removed, and the counter is reset.
        /// </summary>
        private void SetTerminalConfig(RequestCommand cmd)
        {
            if (_curConfigCmd != null)
            {
                // The pending command is answered with code 0 echoing its own parameter.
                var reply = new ReplyCommand(_curConfigCmd.CommandId, 0, _curConfigCmd.CommandPara);
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(_curConfigCmd);
                _curConfigCmd = null;
                // _migrationFailCount starts again from zero for the newly stored command. No
                // reply is recorded for the new command here.
                _migrationFailCount = 0;
                _curConfigCmd = cmd;
            }
            else
                _curConfigCmd = cmd;
        }

        private void IsSetTerminalConfigCmdParaInvalid(string commandPara, out string webUrl, out string userName, out string pwd, out bool isSSL)
        {
            webUrl = null;
            userName = null;
            pwd = null;
            isSSL = false;
            string type = null;
            string[] strPars = commandPara.Split('+');
            webUrl = strPars[0];
            if (webUrl.StartsWith("https://"))
                webUrl = webUrl.Replace("https://", "");
            if (webUrl.EndsWith("/"))
                webUrl = webUrl.TrimEnd('/');
            userName = strPars[1];
            pwd = strPars[2];
            type = strPars[3];
            if (type == "1") isSSL = true;
        }

        private void SetEncryption(RequestCommand cmd)
        {
            ReplyCommand reply = null;
            // "0" locks the terminal; any other value, including empty, unlocks it.
            if (cmd.CommandPara == "0")
            {
                AddInfoToLog("@@@@@@@@@@@@@@@@@@@@@@@@@@@ 收到锁定命令");
                try
                {
                    // Any stream held from an earlier lock is closed first. Reopening the task
                    // manager executable with FileShare.None and keeping the stream open stops
                    // other processes from opening that file while locked.
                    if (this._taskMgrStream != null)
                        this._taskMgrStream.Close();
                    _taskMgrStream = File.Open(Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\" + TASKMGR_NAME,
                    FileMode.Open, FileAccess.Read, FileShare.None);
                    _hook.KeyboardHookStart();
                    _hook.MouseHookStart();
                    //---移动磁盘的锁定与解锁
                    RegistryKey myRegister = Microsoft.Win32.Registry.LocalMachine;
                    RegistryKey myRegisterVar = myRegister.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\USBSTOR", true);
                    // Setting the USBSTOR service Start value to 4 disables the USB mass-storage
                    // driver, and setting it to 3 in the unlock branch restores on-demand start.
                    // OpenSubKey returns null when the key is missing, and the resulting exception
                    // falls into the catch.
                    myRegisterVar.SetValue("Start", 4);
                    myRegisterVar.Close();
                    _sysData.lockUnlockTC = true;
                }
                catch (Exception e)
                {
                    // Even when a lock step fails, the flag is set to the requested state and
                    // saved, so the stored state follows the command rather than what actually
                    // succeeded.
                    _sysData.lockUnlockTC = true;
                    SaveSysConfigData();
                    Debug.WriteLine(DebugInfoHead + "****************锁定时出现异常：" + e.Message);
                }
            }
            else
            {
                AddInfoToLog("@@@@@@@@@@@@@@@@@@@@@@@@@@@ 收到解锁命令");
                try
                {
                    if (this._taskMgrStream != null)
                        this._taskMgrStream.Close();
                    // Unlocking also hides the mouse tooltip and stops both input hooks before the
                    // USB storage value is restored.
                    if (this._toolTip_Mouse != null)
                        this._toolTip_Mouse.Hide();
                    _hook.KeyboardHookStop();
                    _hook.MouseHookStop();
                    //---移动磁盘的锁定与解锁
                    RegistryKey myRegister = Microsoft.Win32.Registry.LocalMachine;
                    RegistryKey myRegisterVar = myRegister.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\USBSTOR", true);
                    myRegisterVar.SetValue("Start", 3);
                    myRegisterVar.Close();
                    _sysData.lockUnlockTC = false;
                }
                catch (Exception e)
                {
                    _sysData.lockUnlockTC = false;
                    SaveSysConfigData();
                    Debug.WriteLine(DebugInfoHead + "****************解锁时出现异常：" + e.Message);
                }
            }
            SaveSysConfigData();
            // Every path, including one where a step threw, queues a LockStatus demand carrying
            // the parameter and replies code 0.
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.LockStatus.ToString(), false, cmd.CommandPara);
            reply = new ReplyCommand(cmd.CommandId, 0, cmd.CommandPara);
            RecordReplyCmd(reply);
            DeleteUnPeriodicCmd(cmd);
        }

        private void DownLoadPlaylist(RequestCommand cmd)
        {
            // If another playlist download is flagged, the command is rescheduled while retries
            // remain. Once retries are exhausted it proceeds anyway and takes over the flag.
            if (_bDownLoadPlayList)
            {
                if (IsCmdCanRetry(cmd, _sysData.CmdRetryInterval * 60))
                {
                    SetFailCmdNextExecuteTime(cmd, "OtherPlayListDownLoading", _sysData.CmdRetryInterval * 60);
                    return;
                }
            }
            _bDownLoadPlayList = true;
            int length ;
            MD5Helper.CaculateMode caculateMode;
            Uri fileUri;
            string fileUserName = null;
            string filePassword = null;
            Uri mediaUri;
            string mediaUserName = null;
            string mediaPassword = null;
            DateTime playDateTime ;
            TimeSpan playingTime ;

            if (!IsDownLoadCmdParaInvalid(cmd,out fileUri,out fileUserName, out filePassword, out mediaUri, out mediaUserName, out mediaPassword, out playDateTime,out playingTime, out length,out caculateMode))
            {
                // The parse helper has already recorded the reply for a rejected parameter, so
                // only the busy flag is cleared here.
                _bDownLoadPlayList = false;
                return ;
            }
            // A positive length from the ten-field form sets the MD5 length. The eight-field form
            // leaves length at -1, so the fixed fallback of 5616 is used.
            if (length > 0)
            {
                FileMd5Caculator.Md5CaculateLength = length;
            }
            else
            {
                FileMd5Caculator.Md5CaculateLength = 5616;
            }
            // The download always starts against the home server.
            DownloadEmergencyPlaylist(cmd, DownloadServerType.HomeServer);
        }
        /// <summary>
        /// Returns true when the parameter splits on '+' into file URI, user and password, media
        /// URI, user and password, start time and duration. Exactly ten fields adds an MD5 length
        /// and a calculation mode; any other count keeps length -1 and mode all. An expired window
        /// is answered with code 8, and any parse failure, including too few fields or a bad URI,
        /// with code 11. In both cases the reply is already recorded when false is returned.
        /// </summary>
        private bool IsDownLoadCmdParaInvalid(RequestCommand cmd, out Uri fileUri, out string fileUserName, out string filePassword, out Uri mediaUri, out string mediaUserName, out string mediaPassword,out DateTime playDateTime,out TimeSpan playingTime,out int length, out MD5Helper.CaculateMode caculateMode)
        {
            fileUri = null;
            fileUserName = null;
            filePassword = null;
            mediaUri = null;
            mediaUserName = null;
            mediaPassword = null;
            playDateTime = DateTime.Now;
            playingTime = new TimeSpan();
            length = -1;
            caculateMode = MD5Helper.CaculateMode.all;

            string[] strPars;
            DateTime playEndTime;
            try
            {
                strPars = cmd.CommandPara.Split('+');
                fileUri = new Uri(strPars[0]);
                fileUserName = strPars[1];
                filePassword = strPars[2];
                mediaUri = new Uri(strPars[3]);
                mediaUserName = strPars[4];
                mediaPassword = strPars[5];
                playDateTime = Convert.ToDateTime(strPars[6]);
                playingTime = TimeSpan.Parse(strPars[7]);

                // The end time is the start plus the duration: a 10:00 start with "01:30:00" gives
                // 11:30. Both now and the end are formatted with TimeFormat and parsed back, so
                // they are compared only at the precision that format keeps. A current time after
                // 11:30 counts as expired.
                playEndTime =playDateTime.AddSeconds(playingTime.TotalSeconds);
                DateTime tDate = DateTime.Now;
                tDate = DateTime.Parse(tDate.ToString(TimeFormat));
                if (tDate.CompareTo(DateTime.Parse(playEndTime.ToString(TimeFormat))) > 0)
                {
                    ReplyCommand reply = new ReplyCommand(cmd.CommandId, 8, "");
                    RecordReplyCmd(reply);
                    DeleteUnPeriodicCmd(cmd);
                    return false;
                }
                if (strPars.Length == 10)
                {
                    length = Int32.Parse(strPars[8]);
                    caculateMode = (MD5Helper.CaculateMode)Int32.Parse(strPars[9]);
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("IsDownLoadCmdParaInvalid 异常：" + e.Message);
                ReplyCommand reply = new ReplyCommand(cmd.CommandId, 11, "");
                RecordReplyCmd(reply);
                DeleteUnPeriodicCmd(cmd);
                return false;
            }


            return true;
        }
	}
}
