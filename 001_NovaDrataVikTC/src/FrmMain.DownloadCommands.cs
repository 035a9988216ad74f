/*
 * Runs the terminal's download-type commands in the main form: emergency playlists, play-program
 * (schedule) downloads, software self-update, and a nightly cleanup of old play logs. Each
 * download method parses the '+'-separated CommandPara and starts work on a user control, passing
 * the RequestCommand along as the token. The matching completion handler then records a
 * ReplyCommand, deletes or reschedules the command, and moves the result into the play folders. On
 * network errors the handlers retry on the backup server after a home-server failure, and they
 * reschedule after a backup-server failure. Shared state lives in _sysData (persisted by
 * SaveSysConfigData), the local command, reply and emergency XML files, and the FileMd5Caculator
 * settings made before a download starts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Nova.DrataVik.MarsSite;

using System.Diagnostics;
using Nova.DrataVik;
using Nova.DrataVik.Common;
using Nova.Runtime.Serialization;
using System.Net.Mail;
using Nova.Studio.Codec;
using Nova.Algorithms.CheckCodes;
using System.Xml.Serialization;

namespace Nova.DrataVik.TC
{
    public partial class FrmMain : Form
    {  
        #region 紧急清单
        /// <summary>
        /// 紧急清单
        /// </summary>
        private void Emergency()
        {
            // Filled through the ref argument by GetEmergencyList; it is only read after that call
            // reports success.
            List<EmergencyModel> lstempGencyContent = null;
            bool bPlayOk = false;

            // If the list can't be read, the method logs and leaves, so nothing is played or
            // deleted on this call.
            if (!_xmlLocalEmergencyPlyFile.GetEmergencyList(ref lstempGencyContent))
            {
                AddInfoToLog("@@@@@@@@@@@@@@@获取紧急清单列表失败！");
                return;
            }
            if (lstempGencyContent.Count == 0)
            {
                return;
            }

            // Each entry falls into one case, judged at TimeFormat precision. A window wholly in
            // the past is deleted unplayed. When now is inside the window, the remainder is played
            // and the entry deleted. When now equals the start, the full duration is played and
            // the entry deleted. Entries with a future start match no case and stay for a later
            // call. When now equals the end exactly, no branch matches either, and the entry is
            // removed on a later call.
            for (int i = 0; i < lstempGencyContent.Count; i++)
            {
                // End of the play window, e.g. a start at 10:00:00 with a 600 s PlyDuration gives
                // 10:10:00.
                DateTime playEndTime = lstempGencyContent[i].ExecutDateTime.AddSeconds(lstempGencyContent[i].PlyDuration.TotalSeconds);
                // Times are round-tripped through TimeFormat strings so both sides are compared at
                // that format's precision; any finer part of the time is dropped before comparing.
                // nowVsEnd compares now with the end of the window (start plus PlyDuration),
                // nowVsStart compares now with the start.
                int nowVsEnd = DateTime.Parse(DateTime.UtcNow.ToString(TimeFormat)).CompareTo(DateTime.Parse(playEndTime.ToString(TimeFormat)));
                int nowVsStart = DateTime.Parse(DateTime.UtcNow.ToString(TimeFormat)).CompareTo(DateTime.Parse(lstempGencyContent[i].ExecutDateTime.ToString(TimeFormat)));

                // Both the start and the end are already past, so the entry is only removed. If
                // removal fails, the same entry hits this branch again on the next call.
                if (nowVsStart == 1 && nowVsEnd == 1)
                {
                    if (!_xmlLocalEmergencyPlyFile.DeleteEmergencyById(lstempGencyContent[i].EmergencyId))
                    {
                        AddInfoToLog("@@@@@@@@@@@@@@@删除紧急清单记录失败！");
                        System.Diagnostics.Debug.WriteLine("@@@@@@@@@@@@删除紧急清单记录失败！");
                    }
                }
                else if (nowVsStart > 0 && nowVsEnd < 0)
                {
                    // Time already played since the scheduled start, used to shorten the remaining
                    // play. Example: a start at 10:00:00 with 600 s duration, checked at 10:04:00,
                    // gives playedTime = 240 s and newPlaytime = 360 s.
                    TimeSpan playedTime = DateTime.Parse(DateTime.UtcNow.ToString(TimeFormat)) - DateTime.Parse(lstempGencyContent[i].ExecutDateTime.ToString(TimeFormat));//已经播放的
                    TimeSpan newPlaytime = lstempGencyContent[i].PlyDuration.Subtract(playedTime);
                    // Plays with the shortened newPlaytime. The boolean argument is true here and
                    // false in the on-time branch below.
                    bPlayOk = _playHelper.StartPlayEmergencyPlylistFile(0, lstempGencyContent[i].PlayPath, true, lstempGencyContent[i].MediaPath, newPlaytime);
                    if (bPlayOk == false)
                    {
                        AddInfoToLog("@@@@@@@@@@@@@@@紧急清单播放失败！");
                        System.Diagnostics.Debug.WriteLine("@@@@@@@@@@@@紧急清单播放失败！");
                    }
                    // The entry is deleted whether or not play started, so a failed play is not
                    // tried again.
                    if (!_xmlLocalEmergencyPlyFile.DeleteEmergencyById(lstempGencyContent[i].EmergencyId))
                    {
                        AddInfoToLog("@@@@@@@@@@@@@@@删除紧急清单记录失败！");
                        System.Diagnostics.Debug.WriteLine("@@@@@@@@@@@@删除紧急清单记录失败！");
                    }
                }
                else if (DateTime.Parse(DateTime.UtcNow.ToString(TimeFormat)).CompareTo(DateTime.Parse(lstempGencyContent[i].ExecutDateTime.ToString(TimeFormat))) == 0)
                {
                    bPlayOk = _playHelper.StartPlayEmergencyPlylistFile(0, lstempGencyContent[i].PlayPath, false, lstempGencyContent[i].MediaPath, lstempGencyContent[i].PlyDuration);
                    if (bPlayOk == false)
                    {
                        AddInfoToLog("@@@@@@@@@@@@@@@紧急清单播放失败！");
                        System.Diagnostics.Debug.WriteLine("@@@@@@@@@@@@紧急清单播放失败！");
                    }
                    if (!_xmlLocalEmergencyPlyFile.DeleteEmergencyById(lstempGencyContent[i].EmergencyId))
                    {
                        AddInfoToLog("@@@@@@@@@@@@@@@删除紧急清单记录失败！");
                        System.Diagnostics.Debug.WriteLine("@@@@@@@@@@@@删除紧急清单记录失败！");
                    }
                }
            }
        }



        #endregion



        #region 播放清单相关事件函数

        /// <summary>
        /// Completion handler for an emergency playlist download. e.Token carries the
        /// RequestCommand that started it; the handler either registers an emergency entry, falls
        /// back to the backup server, reschedules, or replies with the mapped result.
        /// </summary>
        private void UcDownLoadPlaylist_DownLoadCompleteEvent(object sender, DownLoadCompleteEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入下载完毕事件,e.DownLoadInfo:" + e.DownLoadInfo);
            // The flag is cleared before any branch, so every outcome resets it, including
            // fallback and retry.
            _bDownLoadPlayList = false;
            RequestCommand recmd = (RequestCommand)e.Token;
            ReplyCommand rc;
            string srcPath, destPath;
            TimeSpan tolTime;
            DateTime dt;
            string fileName;
            int md5Length;
            MD5Helper.CaculateMode md5CaculateMode;
            if (e.DownLoadInfo == DownLoadPlayListResInfo.DownLoadSucceed)
            {
                // The success reply is recorded and the command removed before any file work, so a
                // copy failure below does not change the reply.
                rc = new ReplyCommand(recmd.CommandId, DownLoadPlayListResInfoTurnCmdRes(e.DownLoadInfo), "");
                RecordDownLoadRes(rc);
                DeleteUnPeriodicCmd(recmd);

                //Copy到播放下载目录
                srcPath = Path.Combine(PgstDir, e.ListName);
                destPath = Path.Combine(PlayListDestDir, e.ListName);
                // The list is copied from PlayListDestDir into PgstDir only when PgstDir lacks it.
                // An existing PgstDir copy is kept, and its media paths are not rewritten again.
                if (!File.Exists(srcPath))
                {
                    try
                    {
                        File.Copy(destPath, srcPath, true);
                        // Points the media paths inside the copied list at MediaDownLoadPath.
                        _ucDownLoadPlaylist.ModifyPlaylistMediaPath(srcPath, _sysData.MediaDownLoadPath);
                    }
                    catch (Exception msg)
                    {
                        // Copy errors are only logged; the code still goes on to register an
                        // emergency entry that points at srcPath.
                        AddInfoToLog("清单下载完成出现异常：" + msg.ToString());
                    }                    
                }

                fileName = null;
                // Reads the file name, start time dt, duration tolTime and MD5 fields from the
                // command. When this returns false, no emergency entry is added, although the
                // success reply is already stored.
                if (!CmdParaInvalidByDownloadEmergencyPlayList(recmd, out fileName, out dt, out tolTime, out md5Length, out md5CaculateMode))
                {
                    return;  
                }

                List<EmergencyModel> lstempGencyContent = null;
                _xmlLocalEmergencyPlyFile.GetEmergencyList(ref lstempGencyContent);
                // New ids are one more than the last entry's id, or 1 for an empty list; e.g. a
                // last id of 7 gives 8. This relies on the last entry holding the highest id.
                int id = 1;
                if (lstempGencyContent.Count != 0)
                {
                    id = lstempGencyContent[lstempGencyContent.Count - 1].EmergencyId + 1;
                }

                // The entry keeps the PgstDir copy, the media folder, the start time and the
                // duration that Emergency later checks against UTC now.
                EmergencyModel emg = new EmergencyModel(id, srcPath, _sysData.MediaDownLoadPath, dt, tolTime);
                if (!_xmlLocalEmergencyPlyFile.AddEmergency(emg))
                {
                    this.AddInfoToLog("紧急插播信息增加失败！");
                    System.Diagnostics.Debug.WriteLine("紧急插播信息增加失败！");
                }
            }
            else
            {
                // Failure path, checked in order. A network error on the backup server reschedules
                // if a retry is allowed. A network error on the home server switches to the
                // backup. Anything else, including a backup failure with no retry left, gets a
                // final reply.
                if ((e.DownLoadInfo == DownLoadPlayListResInfo.ConnectToServerFailed || e.DownLoadInfo == DownLoadPlayListResInfo.UnKnownErr)
                    && _ucDownLoadPlaylist.DownloadServerType == DownloadServerType.BackupServer)
                {
                    // CmdRetryInterval is in minutes and is passed as seconds, e.g. 5 becomes 300.
                    if (IsCmdCanRetry(recmd, _sysData.CmdRetryInterval * 60))
                    {
                        SetFailCmdNextExecuteTime(recmd, e.DownLoadInfo.ToString(), _sysData.CmdRetryInterval * 60);
                        return;
                    }

                }
                if ((e.DownLoadInfo == DownLoadPlayListResInfo.ConnectToServerFailed || e.DownLoadInfo == DownLoadPlayListResInfo.UnKnownErr)
                    && _ucDownLoadPlaylist.DownloadServerType == DownloadServerType.HomeServer)
                {
                    // The same command is started again on the backup server, and no reply is
                    // recorded yet.
                    DownloadEmergencyPlaylist(recmd, DownloadServerType.BackupServer);
                    return;
                }

                // Final outcome: the mapped result code is stored and the command removed.
                rc = new ReplyCommand(recmd.CommandId, DownLoadPlayListResInfoTurnCmdRes(e.DownLoadInfo), "");
                RecordDownLoadRes(rc);
                DeleteUnPeriodicCmd(recmd);
            }
        }


        /// <summary>
        /// 下载播放方案
        /// </summary>
        /// <param name="cmd"></param>
        private void DownLoadPlayProgram(RequestCommand cmd)
        {
            Uri fileUri;
            string fileUserName;
            string filePassword;
            Uri mediaUri;
            string mediaUserName;
            string mediaPassword;
            string fileName;
            DateTime publishDate;
            int length;
            MD5Helper.CaculateMode caculateMode;


            // A true result means parsing failed; in that case the helper has already stored reply
            // code 11 and removed the command.
            if (IsDownLoadCmdParaInvalid(cmd, out fileUri, out fileUserName, out filePassword, out mediaUri, out mediaUserName, out mediaPassword, out fileName, out publishDate, out length, out caculateMode))
            {
                return;
            }

            // A positive length from the command sets the MD5 length; otherwise the fixed default
            // below is used.
            if (length > 0)
            {
                FileMd5Caculator.Md5CaculateLength = length;
            }
            else 
            { 
                FileMd5Caculator.Md5CaculateLength = 5616;
            }

            string uriString = fileUri.ToString();
            this._playProgramInfoUri = new Uri(uriString.Substring(0, uriString.LastIndexOf("/") + 1));
            _userName = fileUserName;
            _password = filePassword;
            string listDir = Path.Combine(_listDestDir, Path.GetFileNameWithoutExtension(fileName));
            
            // This <_listDestDir>/<name without extension>/<fileName> path is only used to test
            // whether that list is the one now playing.
            string listDestPath = Path.Combine(listDir, fileName);

            // A list that is already playing gets reply code 31 and is not downloaded again.
            if (IsFileAlreadyExistAndPlaying(listDestPath, cmd))
            {
                return;
            }

            //下载时直接根据时间创建目录
            string listDestDir = Path.Combine(_listDestDir, DateTime.Now.Ticks.ToString());
            // Each download gets its own folder named by DateTime.Now.Ticks, so repeated downloads
            // of the same name don't overwrite one another.
            if (!Directory.Exists(listDestDir))
            {
                Directory.CreateDirectory(listDestDir);
            }
            _ucDownLoadPlayProgram.DownLoadPlayProgram(fileName, _playProgramInfoUri, _userName, _password, listDestDir,
                _sysData.MediaDownLoadPath, cmd, _sysData.IsEnableSsl);
        }
        #endregion


        #region 播放方案相关事件函数

        /// <summary>
        /// Parses the '+'-separated CommandPara. Field 0 is the file URI, 1 and 2 are its user and
        /// password, 3 is the media URI, 4 and 5 are its user and password, 6 is an optional
        /// publish date, and 7 and 8 are the MD5 length and mode. It returns true when parsing
        /// fails.
        /// </summary>
        private bool IsDownLoadCmdParaInvalid(RequestCommand cmd, out Uri fileUri, out string fileUserName, out string filePassword,
                    out Uri mediaUri, out string mediaUserName, out string mediaPassword, out string fileName, out DateTime publishDate,
                    out int length, out MD5Helper.CaculateMode caculateMode)
        { 
            fileName = null;
            fileUri = null;
            fileUserName = null;
            filePassword = null;
            mediaUri = null;
            mediaUserName = null;
            mediaPassword = null;
            // Defaults used when the optional fields are absent: the current time, length -1 (so
            // the caller applies its default), and OnlyCalculateForward.
            publishDate = DateTime.Now;
            length = -1;
            caculateMode = MD5Helper.CaculateMode.OnlyCalculateForward;

            
            try
            {
                fileName=null;

                string[] values = cmd.CommandPara.Split('+');
                fileUri = new Uri(values[0]);
                fileUserName = values[1];
                filePassword = values[2];
                mediaUri = new Uri(values[3]);
                mediaUserName = values[4];
                mediaPassword = values[5];

                // Field counts are checked exactly. With 7 fields only the date is read; with 9
                // only the MD5 length and mode are read, and field 6 is ignored. With 8 fields
                // neither is read.
                if (values.Length == 7)
                {
                    publishDate = DateTime.Parse(values[6]);
                }
                if(values.Length == 9)
                {
                    length = int.Parse(values[7]);
                    caculateMode = (MD5Helper.CaculateMode)int.Parse(values[8]);
                }
            }
            catch
            {
                // Any parse failure, such as a missing field, a bad URI or a bad number, stores
                // reply code 11 and removes the command.
                ReplyCommand rc = new ReplyCommand(cmd.CommandId, 11, "");
                RecordReplyCmd(rc);

                DeleteUnPeriodicCmd(cmd);

                return true;
            }

            string uri = fileUri.ToString();
            while (uri.EndsWith("/"))
            {
                uri = uri.Remove(uri.LastIndexOf("/"));
            }

            fileName = uri.Substring(uri.LastIndexOf("/") + 1);

            return false;
        }


        //该下载指令的参数是否有效
        private bool IsDownLoadCmdParaInvalid(RequestCommand cmd, out string fileName)
        {
            fileName = null;
            Uri fileUri = null;
            string fileUserName = null;
            string filePassword = null;
            Uri mediaUri = null;
            string mediaUserName = null;
            string mediaPassword = null;
            DateTime publishDate = DateTime.Now;
            
            try
            {
                fileName = null;

                string[] values = cmd.CommandPara.Split('+');
                fileUri = new Uri(values[0]);
                fileUserName = values[1];
                filePassword = values[2];
                mediaUri = new Uri(values[3]);
                mediaUserName = values[4];
                mediaPassword = values[5];

                if (values.Length == 7)
                {
                    publishDate = DateTime.Parse(values[6]);
                }             



            }
            catch
            {
                return false;
            }
            string uri = fileUri.ToString();
            while (uri.EndsWith("/"))
            {
                uri = uri.Remove(uri.LastIndexOf("/"));
            }
            fileName = uri.Substring(uri.LastIndexOf("/") + 1);
            return true;
        }

        //播放清单或播放方案是否已经存在,并处于播放状态
        private bool IsFileAlreadyExistAndPlaying(string listPath, RequestCommand cmd)
        {

            // Returns true only when the file exists and is the current playing list; in that case
            // it also replies and removes the command.
            if (!File.Exists(listPath))
            {
                return false;
            }

            // This is a plain string comparison, so the same file written as a different path does
            // not match.
            if (_sysData.CurrentPlayingListPath != listPath)
            {
                return false;
            }

            // Reply code 31 is stored, and the command is deleted directly by id rather than
            // through DeleteUnPeriodicCmd.
            ReplyCommand rc = new ReplyCommand(cmd.CommandId, 31, "");
            
            RecordDownLoadRes(rc);


            _xmlLocalCmdFile.DeleteCommandById(cmd.CommandId);

            return true;
        }

        /// <summary>
        /// Shared by both completion paths: it copies the play-program control's last start and end
        /// times into _sysData, stores the reply, and logs it. It does not call SaveSysConfigData
        /// itself.
        /// </summary>
        private void RecordDownLoadRes(ReplyCommand replyCmd)
        {
            _sysData.LastDownLoadStartTime = _ucDownLoadPlayProgram.LastDownLoadStartTime;
            _sysData.LastDownLoadEndTime = _ucDownLoadPlayProgram.LastDownLoadEndTime;

            _xmlLocalReplyCmdFile.AddCommand(replyCmd);

            //记录日志结果
            System.Diagnostics.Debug.WriteLine(
                DebugInfoHead + "----------Command执行完毕，" + ReplyCmdInfo(replyCmd));
            AddInfoToLog(LogRowHead('*') + "Command执行完毕，" + ReplyCmdInfo(replyCmd));
        }

        /// <summary>
        /// Completion handler for a play-program download. Any exception in it reaches only the
        /// debug output.
        /// </summary>
        private void UcDownLoadPlayProgram_DownLoadPlayProgramCompleteEvent(object sender, ListTransmiteCompleteEventArgs e)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入排期下载完毕事件,结果：" + e.TransmiteRes);

                if (timer_CheckDownload.Enabled)
                {
                    // Stops the timer that DownloadPlaySchedule starts for DayPeriod commands.
                    timer_CheckDownload.Enabled = false;
                }

                RequestCommand rc = (RequestCommand)e.Token;

                if (e.TransmiteRes == ListTransmiteRes.Success)
                {
                    // On success the command id is saved first, then reply code 0 is stored and
                    // the command removed.
                    _sysData.LastDownloadPlayProgramCmdID = rc.CommandId;
                    SaveSysConfigData();

                    ReplyCommand rc1 = new ReplyCommand(rc.CommandId, 0, "");
                    RecordDownLoadRes(rc1);
                    DeleteUnPeriodicCmd(rc);
                    
                    // The play folder is PlayingProgDir/<list name without extension>. If it
                    // already holds the list, that copy is played as it is, with no new copy and
                    // no media path rewrite.
                    string scheduleDir = Path.Combine(PlayingProgDir, Path.GetFileNameWithoutExtension(e.ListName));
                    
                    if (Directory.Exists(scheduleDir)
                        && File.Exists(Path.Combine(scheduleDir, e.ListName))) 
                    {
                        _sysData.LastDownLoadSchName = e.ListName;
                        _sysData.CurrentPlayingListPath = Path.Combine(scheduleDir, e.ListName);
                        SaveSysConfigData();
                        StartPlay();

                        // Runs after StartPlay, so every other program folder under PlayingProgDir
                        // is removed once the new one is current.
                        DeleteOtherProgWithoutPlaying(PlayingProgDir, scheduleDir);

                        return;
                    }
                    
            
                
                    try
                    {
                        // Copies the downloaded list from ListSaveDir into the play folder,
                        // overwriting it, then points its media paths at MediaSaveDir.
                        Directory.CreateDirectory(scheduleDir);
                        File.Copy(Path.Combine(e.ListSaveDir, e.ListName), Path.Combine(scheduleDir, e.ListName), true);

                        //播放方案转移到播放目录后，将文件中媒资路径进行替换
                        _ucDownLoadPlayProgram.ModifyPlayProgramMediaPath(Path.Combine(scheduleDir, e.ListName), e.MediaSaveDir);
                    }
                    catch (Exception exp)
                    {   
                        // The success reply is already stored above, so a copy failure here is
                        // only logged.
                        AddInfoToLog("播放方案下载完成出现异常：" + exp.ToString());
                        // The program now playing and its folder are kept.
                        return;
                    }



                    // The new list becomes current and is saved before StartPlay is called.
                    _sysData.LastDownLoadSchName = e.ListName;
                    _sysData.CurrentPlayingListPath = Path.Combine(scheduleDir, e.ListName);

                    SaveSysConfigData();
                    StartPlay();


                    DeleteOtherProgWithoutPlaying(PlayingProgDir, scheduleDir);

                    return;
                }
                else if ((e.TransmiteRes == ListTransmiteRes.ConnServerErr || e.TransmiteRes == ListTransmiteRes.Timeout || e.TransmiteRes == ListTransmiteRes.DownloadFail) 
                    && _ucDownLoadPlayProgram.DownloadServerType == DownloadServerType.BackupServer)
                {
                    // The retry delay is CmdRetryInterval minutes, passed as seconds. When no
                    // retry is allowed, control falls through to the final reply below.
                    if (IsCmdCanRetry(rc, _sysData.CmdRetryInterval * 60))
                    {
                        SetFailCmdNextExecuteTime(rc, e.TransmiteRes.ToString(), _sysData.CmdRetryInterval * 60);
                        return;
                    }
                }
                if ((e.TransmiteRes == ListTransmiteRes.ConnServerErr || e.TransmiteRes == ListTransmiteRes.Timeout || e.TransmiteRes == ListTransmiteRes.DownloadFail) 
                    && _ucDownLoadPlayProgram.DownloadServerType == DownloadServerType.HomeServer)
                {
                    // A home-server network failure starts the same command on the backup server;
                    // for DayPeriod commands, DownloadPlaySchedule enables the timer again.
                    DownloadPlaySchedule(rc, DownloadServerType.BackupServer);
                    return;
                }

                
                else
                {
                    // Final reply for every other result; it carries the mapped code and the list
                    // name.
                    ReplyCommand rc1 = new ReplyCommand(rc.CommandId, SchedualTransmiteResTurnCmdRes(e.TransmiteRes), e.ListName);
                    RecordDownLoadRes(rc1);
                    DeleteUnPeriodicCmd(rc);
                }
            }
            catch (Exception exp) 
            {
                System.Diagnostics.Debug.WriteLine("UcDownLoadPlaylist_DownLoadSchCompleteEvent 异常：" + exp.Message);   
            }
        }

        /// <summary>
        /// 将播放中的其它方案删除
        /// </summary>
        /// <param name="dir"></param>
        private void DeleteOtherProgWithoutPlaying(string dir, string currentDir)
        {
            // Deletes every subfolder of dir whose DirectoryInfo.FullName differs from currentDir
            // as an exact string. A folder that fails to delete is skipped silently and stays for
            // a later call.
            string[] dirList = Directory.GetDirectories(dir);

            for(int i = 0; i < dirList.Length; i ++)
            {
                DirectoryInfo di = new DirectoryInfo(dirList[i]);
                if (di.FullName == currentDir)
                {
                    continue;
                }

                try
                {
                    Directory.Delete(dirList[i], true);
                }
                catch  
                { 
                }
            }

        }

        /// <summary>
        /// 下载播放方案
        /// </summary>
        /// <param name="cmd"></param>
        private void DownloadPlaySchedule(RequestCommand cmd, DownloadServerType downloadServerType)
        {
            // DayPeriod commands run only when IsCanDownload allows. Otherwise they are
            // rescheduled if a retry is allowed, and left unchanged if not.
            if (cmd.CommandMode == CmdModeTypes.DayPeriod && !IsCanDownload())
            {
                if (IsCmdCanRetry(cmd, _sysData.CmdRetryInterval * 60))
                {
                    SetFailCmdNextExecuteTime(cmd, "DownloadPeriod", _sysData.CmdRetryInterval * 60);
                }
                return;
            }

            // The timer runs while a DayPeriod download is in progress, and the completion handler
            // turns it off.
            if (cmd.CommandMode == CmdModeTypes.DayPeriod && !timer_CheckDownload.Enabled)
            {
                timer_CheckDownload.Enabled = true;
            }

            string playProgramName;
            DateTime publishDateTime;
            int md5Length;
            MD5Helper.CaculateMode md5CaculateMode;


            // This helper returns true when the parameters parse, so false leads to
            // CmdParaInvalid.
            if (!IsDownLoadPlayScheduleCmdParaInvalid(cmd, out playProgramName, out publishDateTime, out md5Length, out md5CaculateMode))
            {
                CmdParaInvalid(cmd);
                return;
            }

            // The MD5 length and mode come straight from the command, with no default like the one
            // in DownLoadPlayProgram.
            FileMd5Caculator.Md5CaculateLength = md5Length;
            FileMd5Caculator.Md5CaculateMode = md5CaculateMode;

            string destPath = Path.Combine(_listDestDir, Path.GetFileNameWithoutExtension(playProgramName));
            destPath = Path.Combine(destPath, playProgramName);

            // The list is downloaded into _listDestDir itself, which is created if it is missing.
            string targetDir = _listDestDir;
            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }

            Uri ftpUri;
            string ftpUserName;
            string ftpPwd;
            Uri homeFtpUri;
            string homeFtpUserName;
            string homeFtpPwd;
            
            // When the download folders can't be read, the command is rescheduled only if a retry
            // is still allowed.
            if (!GetDownloadDir(_sysData.downLoadDir, out ftpUri, out ftpUserName, out ftpPwd, out homeFtpUri,
                            out homeFtpUserName, out homeFtpPwd))
            {
                if (IsCmdCanRetry(cmd, _sysData.CmdRetryInterval * 60))
                {
                    SetFailCmdNextExecuteTime(cmd, "DownloadDirError", _sysData.CmdRetryInterval * 60);
                    return;
                }
            }
            else
            {
                // "HomeServer" downloads use ftpUri and "BackupServer" downloads use homeFtpUri.
                // The out-parameter names run the other way, so keep this mapping unless
                // GetDownloadDir changes.
                if (downloadServerType == DownloadServerType.HomeServer)
                {
                    // The server type is stored on the control so the completion handler can tell
                    // which server failed.
                    _ucDownLoadPlayProgram.DownloadServerType = DownloadServerType.HomeServer;
                    _ucDownLoadPlayProgram.DownLoadPlayProgram(playProgramName, ftpUri, ftpUserName, ftpPwd, targetDir,
                        _sysData.MediaDownLoadPath, cmd, _sysData.IsEnableSsl);
                }
                else if (downloadServerType == DownloadServerType.BackupServer)
                {
                    _ucDownLoadPlayProgram.DownloadServerType = DownloadServerType.BackupServer;
                    _ucDownLoadPlayProgram.DownLoadPlayProgram(playProgramName, homeFtpUri, homeFtpUserName, homeFtpPwd, targetDir,
                        _sysData.MediaDownLoadPath, cmd, _sysData.IsEnableSsl);
                }
            }
        }

        /// <summary>
        /// Reads field 0 as the name, 2 as the publish date, 3 as the MD5 length and 4 as the MD5
        /// mode; field 1 is not read. Note that it returns true on success.
        /// </summary>
        private bool IsDownLoadPlayScheduleCmdParaInvalid(RequestCommand cmd, out string playProgramName, out DateTime publishDateTime, out int md5Length, out MD5Helper.CaculateMode md5CaculateMode)
        {
            playProgramName = "";
            publishDateTime = new DateTime();
            md5Length = 0;
            md5CaculateMode = MD5Helper.CaculateMode.OnlyCalculateForward;
    
                
            try
            {
                string[] values = cmd.CommandPara.Split('+');
                playProgramName = values[0];
                publishDateTime = DateTime.Parse(values[2]);
                md5Length = int.Parse(values[3]);
                md5CaculateMode = (MD5Helper.CaculateMode)int.Parse(values[4]);
            }
            catch
            {
                return false;
            }

            // Rejects names with invalid file-name characters, as well as "." and "..", so the
            // name stays a single file name under the target folder.
            if (playProgramName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                || playProgramName == "." || playProgramName == "..")
            {
                return false;
            }

            return true;
        }

        #endregion


        #region 软件自动升级事件处理

        /// <summary>
        /// An update always starts from the home server (ftpUri). If the folders can't be read, the
        /// command goes to CheckIfCanRetry.
        /// </summary>
        private void UpdateSoftware(RequestCommand cmd)
        {
            Uri ftpUri;
            string ftpUserName;
            string ftpPwd;
            Uri homeFtpUri;
            string homeFtpUserName;
            string homeFtpPwd;
            if (!GetDownloadDir(_sysData.downLoadDir, out ftpUri, out ftpUserName, out ftpPwd, out homeFtpUri,
                out homeFtpUserName, out homeFtpPwd))
            {
                CheckIfCanRetry(cmd, "DownloadDirError", _sysData.CmdRetryInterval * 60);
                return;
            }
            // Recorded so the completion handler can switch to the backup server after a network
            // failure.
            _ucUpdateInfo.DownloadServerType = DownloadServerType.HomeServer;
            _ucUpdateInfo.IsEnableSsl = _sysData.IsEnableSsl;
            _ucUpdateInfo.BeginUpdate(cmd, ftpUri, ftpUserName, ftpPwd);
        }

        private void UcUpdateInfo_UpdateCompleteEvent(object sender, UpdateCompleteEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入UcUpdateInfo_UpdateCompleteEvent");

            // Calls from other threads are re-posted to the UI thread with BeginInvoke and then
            // return, so the body runs only on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UcUpdateInfo_UpdateCompleteEventDelegate(UcUpdateInfo_UpdateCompleteEvent), new object[] { sender, e });
                return;
            }

            ReplyCommand rc = null;

            // The outcome is written to _sysData before branching; it is saved by later
            // SaveSysConfigData calls.
            _sysData.UpdateInfo.IsUpdated = true;
            _sysData.UpdateInfo.IsUpdateOk = e.IsUpdateOk;
            _sysData.UpdateInfo.UpdateFailCause = e.FailReason.ToString();

            if (e.IsUpdateOk)
            {
                // On success the command is saved for the updater and the form closes.
                RecordInfoAndStartUpDateSoftware(e.UpdateCmd);
            }
            else
            {
                // The failure time is saved and shown on the update control.
                _sysData.UpdateInfo.UpdateTime = DateTime.Now;

                SaveSysConfigData();
                _ucUpdateInfo.UpDateTime = _sysData.UpdateInfo.UpdateTime;

                Uri ftpUri;
                string ftpUserName;
                string ftpPwd;
                Uri homeFtpUri;
                string homeFtpUserName;
                string homeFtpPwd;
                bool updateUriFlag = true;
                if (!GetDownloadDir(_sysData.downLoadDir, out ftpUri, out ftpUserName, out ftpPwd, out homeFtpUri, 
                    out homeFtpUserName, out homeFtpPwd))
                {
                    // Without readable server settings there is no backup switch, so network
                    // failures go to the retry path below.
                    updateUriFlag = false;
                }
                // A network failure on the home server (ftpUri) switches to the backup server
                // (homeFtpUri), as DownloadPlaySchedule does, and does not count as a retry.
                if ((e.FailReason == UpdateFailReason.ConnServerErr || e.FailReason == UpdateFailReason.Connection) 
                    && _ucUpdateInfo.DownloadServerType == DownloadServerType.HomeServer && updateUriFlag)
                {
                    _ucUpdateInfo.DownloadServerType = DownloadServerType.BackupServer;
                    _ucUpdateInfo.IsEnableSsl = _sysData.IsEnableSsl;
                    _ucUpdateInfo.BeginUpdate(e.UpdateCmd, homeFtpUri, homeFtpUserName, homeFtpPwd);
                }
                else
                {
                    // These failure reasons can be retried; any other reason goes straight to the
                    // final reply.
                    if (e.FailReason == UpdateFailReason.DownloadErr || e.FailReason == UpdateFailReason.ExeNotExist
                    || e.FailReason == UpdateFailReason.UnzipFailed || e.FailReason == UpdateFailReason.MD5Err
                     || ((e.FailReason == UpdateFailReason.ConnServerErr || e.FailReason == UpdateFailReason.Connection)))
                    {
                        if (IsUpdateCmdCanRetry(e.UpdateCmd))
                        {
                            e.UpdateCmd.LastFailInfo = e.FailReason.ToString();
                            e.UpdateCmd.IsExecuting = false;
                            // The retry is set a fixed 30 minutes after UTC now, not
                            // CmdRetryInterval, and the command is saved back to the local file.
                            e.UpdateCmd.NextExecuteTime = DateTime.UtcNow.AddMinutes(30);

                            _xmlLocalCmdFile.ModifyCommand(e.UpdateCmd.CommandId, e.UpdateCmd);

                            string langTempTryAgainString = "将再次尝试更新";
                            // Uses localized text under the lowercase key when the table has it,
                            // and otherwise the built-in string.
                            if (_infoTable != null && _infoTable.Contains("willTryUpdateAgain".ToLower()))
                            {
                                langTempTryAgainString = _infoTable["willTryUpdateAgain".ToLower()].ToString();
                            }

                            _ucUpdateInfo.UpdateStatusOne = e.UpdateCmd.NextExecuteTime.ToString() + " " + langTempTryAgainString;

                            _ucUpdateInfo.UpdateStatusTwo = "";

                            AddInfoToLog(LogRowHead('@') + "Command执行完毕，ID：" + e.UpdateCmd.CommandId + " 结果：" + e.FailReason.ToString() + " " + e.UpdateCmd.NextExecuteTime.ToString() + " " + langTempTryAgainString);
                            return;
                        }
                    }

                    string softwareVer;
                    GetSoftwareVer(out softwareVer);

                    // The final reply carries the current software version as its text.
                    rc = new ReplyCommand(e.UpdateCmd.CommandId, UpdateFailReasonTurnCmdRes(e.FailReason),
                        softwareVer);
                    _xmlLocalReplyCmdFile.AddCommand(rc);

                    System.Diagnostics.Debug.WriteLine(DebugInfoHead + "----------Command执行完毕，" + ReplyCmdInfo(rc));
                    AddInfoToLog(LogRowHead('@') + "Command执行完毕，" + ReplyCmdInfo(rc));

                    //升级失败将现有的更新版本号更换为最新版本的，每次启动时读取
                    if (e.FailReason == UpdateFailReason.UpdateSoftwareInfoFileParseErr)
                    {
                        _sysData.UpdateInfo.VersionInServer = _ucUpdateInfo.VersionInServer;
                    }

                    SaveSysConfigData();

                    // Removes the command after the reply is stored and the settings are saved.
                    DeleteUnPeriodicCmd(e.UpdateCmd);
                }
                
            }
        }

        #region  将需要保存的信息保存到文件，并修改标志位，供下次启动时判断使用

        /// <summary>
        /// Saves the command to the updater's XML file and sets _bUpdate before Close, so
        /// closing can tell an update exit from a normal one.
        /// </summary>
        private void RecordInfoAndStartUpDateSoftware(RequestCommand updateCmd)
        {
            AddInfoToLog(LogRowHead('@') + "CommandId：" + updateCmd.CommandId.ToString()+" 即将启动更新程序");
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "更新前版本：" + Application.ProductVersion);

            //保存更新前版本
            _sysData.UpdateInfo.VersionBeforeUpdate = this.FormTitle;
            SaveSysConfigData();

            // Carries the command's id, mode, parameters, state and times, plus the temp folder
            // and this executable's path, into the record saved for the updater.
            UpdateDrataVikTCInfo cmd = new UpdateDrataVikTCInfo();
            cmd.CommandId = updateCmd.CommandId;
            cmd.CmdMode = (int)updateCmd.CommandMode;
            cmd.CmdPara = updateCmd.CommandPara;
            cmd.CmdState = (int)updateCmd.CommandStatus;
            cmd.ExecuteTime = updateCmd.ExecuteDateTime;
            cmd.OverDueDateTime = updateCmd.OverDueDateTime;
            cmd.TempDirPath = TempDirectoryPath;
            cmd.ExecutePath = System.Windows.Forms.Application.ExecutablePath;

            // The record is serialized as XML to UpdateSoftwareConfigPath.
            DataAccessor da = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), UpdateSoftwareConfigPath);
            da.SaveInfo(cmd);

            // Set before Close so the closing code can see the form is exiting for an update.
            _bUpdate = true;
            Close();
        }

        #endregion


        private bool IsUpdateCmdCanRetry(RequestCommand reqCmd)
        {
            // Timed commands can retry only while UTC now plus the 30-minute delay is before
            // OverDueDateTime. For example, with an overdue time of 12:00 and now at 11:45, 12:15
            // ≥ 12:00, so no retry.
            if (reqCmd.CommandMode == CmdModeTypes.Time || reqCmd.CommandMode == CmdModeTypes.TimePeriod)
            {
                // Command times are UTC, like the retry time set above from UtcNow.
                if (DateTime.UtcNow.AddMinutes(30) >= reqCmd.OverDueDateTime)
                {
                    return false;
                }
            }
            else
            {
                // Other modes compare the retry count with CmdRetryTime; this method does not
                // increase RetryTime.
                if (reqCmd.RetryTime >= _sysData.CmdRetryTime)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion


        #region 清除单天多余文件。

        /// <summary>
        /// 清除单天多余文件。
        /// </summary>
        private void SetCleanLogTimerInterval()
        {
            // Sets the interval to the time left until the next local midnight plus 300000 ms. For
            // example, at 22:30 that is 5,400,000 + 300,000 = 5,700,000 ms, so the tick comes at
            // 00:05.
            DateTime curDatetime = DateTime.Now;
            DateTime nextDatetime = curDatetime.AddDays(1);
            DateTime nextDay = new DateTime(nextDatetime.Year, nextDatetime.Month, nextDatetime.Day, 0, 0, 0);
            TimeSpan lastTime = nextDay - curDatetime;
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "将timer_cleanLog的间隔设为：" + lastTime.ToString());
            timer_cleanLog.Interval = (int)lastTime.TotalMilliseconds + 300000;
        }

        /// <summary>
        /// 执行Log清除动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_cleanLog_Tick(object sender, EventArgs e)
        {
            // The interval is recomputed on every tick. A tick at 00:05 gives 23 h 55 min + 5 min,
            // so the next tick is again at 00:05.
            SetCleanLogTimerInterval();

            #region 清理旧Log记录
                 
            // The default cutoff is the current time; GetCleanDate overwrites it before any file
            // is deleted.
            DateTime dt = DateTime.Now;
            
            List<string> logFolders = new List<string>();
            List<DateTime> logDt = new List<DateTime>();
            List<string> deleteLog = new List<string>();
            //获取到日志文件夹的信息
            GetLogDirList(_playLogPath, out logFolders);
            if (logFolders.Count > 0)
            {
                GetPlayLogList(logFolders, out logDt, out deleteLog);
            
            }
            if (deleteLog.Count > 0)
            {
                GetCleanDate(out dt);

                foreach (string f in deleteLog)
                {
                    try
                    {
                        // Each file name without extension must parse as a date. Files dated
                        // before the cutoff are deleted, and parse or delete errors are skipped
                        // silently.
                        DateTime sd = DateTime.Parse( Path.GetFileNameWithoutExtension(f));
                        if (sd < dt)
                            File.Delete(f);
                    }
                    catch
                    {
                    }

                }
            
            }
            #endregion
        }



        #endregion

    }
}
