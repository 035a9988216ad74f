/*
 * Keeps the terminal's logon autorun entry under the current user's Run key, handles commands that
 * failed or finished against a local command file and a reply file, applies brightness and volume
 * schedules on a timer, runs the close sequence and maps result enums to numeric reply codes. A
 * failed command goes to CheckIfCanRetry, which asks IsCmdCanRetry and then either moves its next
 * time forward through SetFailCmdNextExecuteTime or records reply 1 and passes it to
 * DeleteUnPeriodicCmd, which deletes it or moves it to its next period. Logging goes through
 * AddInfoToLog, which writes under a lock to _traceSaver until FrmMain_FormClosed closes that
 * writer. On close the exception handlers are detached, two named processes are ended, the VPN is
 * dropped, objects are disposed, the autorun entry is checked and, after an update, the updater is
 * started.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Net.NetworkInformation;
using System.Management;
using System.Diagnostics;
using Microsoft.Win32;
using System.Text;
using System.IO;

using Nova.LCT.GigabitSystem.DVIEncryptAccessor;

using Nova.DrataVik;
using Nova.DrataVik.MarsSite;
using Nova.DrataVik.Common;
using Nova.DrataVik.TC;

namespace Nova.DrataVik.TC
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        #region *Auto  Run *
        /// <summary>
        /// 在Windows注册表自启动项里添加或删除指定的应用程序
        /// </summary>
        private void AutoRunWhenStart(string exeName, string exePath, bool autoRun)
        {
            // r is declared outside the try so the catch can close the CurrentUser root. The
            // method reports nothing to its caller: success and failure are visible only in the
            // log.
            RegistryKey r = null;
            try
            {
                r = Microsoft.Win32.Registry.CurrentUser;
                // CreateSubKey opens the Run key for writing and creates it if it is absent, so
                // the call also works on a fresh profile.
                RegistryKey key = r.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                if (autoRun)
                {
                    AddInfoToLog(LogRowHead(' ') + "向注册表中写入开机自启动项，程序路径：" + exePath);
                    
                    // exeName is the value name and exePath the value data, so an existing entry
                    // with the same name is overwritten with the new path.
                    key.SetValue(exeName, exePath);
                }
                else
                {
                    // Passing false means a missing value is not an error, so asking to remove an
                    // entry that was never written has no effect.
                    key.DeleteValue(exeName, false);
                }
                key.Close();
                r.Close();
            }
            catch (Exception err)
            {
                if (r != null)
                {
                    r.Close();
                }
                // Any failure, such as denied registry access, is only logged with the '*' row
                // head.
                AddInfoToLog(LogRowHead('*') + "将" + exeName + "设为开机自启动时出现异常：" + err.Message);
            }
        }

        /// <summary>
        /// 从注册表删除程序自启动项
        /// </summary>
        public static bool DeleteRegisterApp(string regName)
        {
            // Returns false only when an exception is thrown. An entry that did not exist still
            // gives true, because DeleteValue is called with throwOnMissingValue false.
            try
            {
                RegistryKey r = null;
                r = Microsoft.Win32.Registry.CurrentUser;
                RegistryKey key = r.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                key.DeleteValue(regName, false);
                key.Close();
            }
            catch (Exception )
            {                
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检测TC是否开机自启动
        /// </summary>
        private bool IsApplicationAutoRun(string registName)
        {
            //删除旧注册表项
            DeleteRegisterApp(OldRegName);

            // The entry under OldRegName is removed before the check, and its result is ignored. r
            // is kept outside the try so the catch can close it.
            RegistryKey r = null;
            try
            {
                r = Microsoft.Win32.Registry.CurrentUser;
                RegistryKey key = r.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
                // GetValue returns null when no value named registName exists, which is reported
                // as not autorun.
                Object obj = key.GetValue(registName);
                key.Close();
                if (obj == null)
                {
                    return false;
                }
                string runPath = obj.ToString();
                // Both paths are lowercased before they are compared, so "C:\App\TC.exe" matches
                // "c:\app\tc.exe". An entry that points to another copy of the program counts as
                // not autorun, and FrmMain_FormClosed then writes the current path over it.
                if (runPath.ToLower() != Application.ExecutablePath.ToLower())
                {
                    return false;
                }
                return true;
            }
            catch (Exception err)
            {
                if (r != null)
                {
                    r.Close();
                }
                // An exception reads as not autorun, so on close the entry is written again.
                AddInfoToLog(LogRowHead('*') + "检测TC是否开机自启动时出现异常：" + err.Message); 
                return false;
            }
        }
        #endregion

        #region * 一般方法 *

        /// <summary>
        /// 检查是否能重试
        /// </summary>
        private void CheckIfCanRetry(RequestCommand cmd, string failInfo, int retryInterval)
        {
            AddInfoToLog("@@@@@@@@@@@@@@@@@@@@@@@CheckIfCanRetry()------failInfo=" + failInfo);
            // When a retry is allowed, the command stays in the command file with a later next
            // time. Otherwise a reply with result 1 is recorded, and the command is deleted or
            // moved to its next period.
            if (IsCmdCanRetry(cmd, retryInterval))
            {
                SetFailCmdNextExecuteTime(cmd, failInfo, retryInterval);
            }
            else
            {
                // Result code 1 is the same generic failure code that the enum mappers below
                // return by default.
                ReplyCommand replyCmd = new ReplyCommand(cmd.CommandId, 1, "");
                RecordReplyCmd(replyCmd);
                DeleteUnPeriodicCmd(cmd);
            }
        }

        /// <summary>
        /// 命令是否可重试
        /// </summary>
        private bool IsCmdCanRetry(RequestCommand reqCmd, int retryInterval)
        {   
            // All times here are UTC, to match OverDueDateTime and NextExecuteTime as they are
            // compared in this code.
            DateTime timeNow = DateTime.UtcNow;
            //命令下次执行时间过期
            if (timeNow.AddSeconds(retryInterval) >= reqCmd.OverDueDateTime)
            {
                // No retry when the retry would land at or after the overdue time. Example:
                // retryInterval 60 with the overdue time 30 seconds away gives false.
                return false;
            }
            
            //如果不是重复执行的命令
            if (reqCmd.CommandMode == CmdModeTypes.Marked || reqCmd.CommandMode == CmdModeTypes.WakeUp ||reqCmd.CommandMode == CmdModeTypes.Emergency)
            {
                // Marked, WakeUp and Emergency commands have no retry count limit; only the
                // overdue check above bounds them. Now and the periodic modes go on to the count
                // and date checks.
                return true;
            }

            //重复执行的命令在一天内重试次数超过限制
            if (reqCmd.RetryTime >= _sysData.CmdRetryTime)
            {
                // RetryTime is compared with the configured _sysData.CmdRetryTime but is not
                // raised here. DeleteUnPeriodicCmd resets it to -1 when a command moves to its
                // next period.
                return false;
            }

            //重复执行的命令下次执行时间已经是明天
            timeNow = DateTime.UtcNow;
            // The retry must fall on the same UTC calendar day as the current NextExecuteTime.
            // Example: next time 23:59:30 with a 60-second interval gives a retry at 00:00:30 on
            // the next day, so the answer is false.
            DateTime retryTime = timeNow.AddSeconds(retryInterval);
            if (retryTime.Date > reqCmd.NextExecuteTime.Date)
            {
                return false;
            }

            //可重试
            return true;
        }

        /// <summary>
        /// 把命令的下次执行时间设为"现在时间+_retryInterval"
        /// </summary>
        private void SetFailCmdNextExecuteTime(RequestCommand cmd, string lastFailInfo, int retryInterval)
        {
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "----------CommandID:" + cmd.CommandId + " 执行失败：" + lastFailInfo + " " + retryInterval + "秒后重试");
            AddInfoToLog(LogRowHead('@') + "CommandID:" + cmd.CommandId + " 执行失败：" + lastFailInfo + " " + retryInterval + "秒后重试");
            // The new time is counted from now, not from the old next time, so every failure
            // pushes the command one full interval ahead.
            cmd.NextExecuteTime = DateTime.UtcNow.AddSeconds(retryInterval);
            // IsExecuting is cleared so that IsExecutingSameTypeCmd no longer counts this command
            // as running and it can be picked up again at its new time.
            cmd.IsExecuting = false;
            cmd.LastFailInfo = lastFailInfo;

            // The change is stored only when written back to the command file by its id; changing
            // the object alone is not saved.
            _xmlLocalCmdFile.ModifyCommand(cmd.CommandId, cmd);
        }

        /// <summary>
        /// 如果命令是普通命令，或者已经超过过期时间，则从命令文件中删除命令，否则命令进入下一个周期
        /// </summary>
        private void DeleteUnPeriodicCmd(RequestCommand cmd)
        {
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入DeleteUnPeriodicCmd");
            // Now, Marked, WakeUp and Emergency are single-run modes and are always deleted. A
            // command of any mode whose overdue time has passed is also deleted.
            if (cmd.CommandMode == CmdModeTypes.Now || cmd.CommandMode == CmdModeTypes.Marked || cmd.CommandMode == CmdModeTypes.WakeUp || cmd.CommandMode == CmdModeTypes.Emergency||cmd.OverDueDateTime <= DateTime.UtcNow)
            {
                // The result of DeleteCommandById only decides whether the debug line is written.
                // If the delete fails, the command stays in the file unchanged.
                if (_xmlLocalCmdFile.DeleteCommandById(cmd.CommandId))
                {
                    System.Diagnostics.Debug.WriteLine(DebugInfoHead + "----------在DeleteUnPeriodicCmd中从本地命令列表中删除命令，cmdId:" + cmd.CommandId);
                }
            }
            else
            {
                // The next time is rebuilt from ExecuteDateTime and stepped forward in whole
                // periods, so retry times never shift the schedule. Example: a Daily command
                // anchored at 08:00, checked three and a half days later at 20:00, is stepped four
                // times and lands at 08:00 on the next day.
                cmd.NextExecuteTime = cmd.ExecuteDateTime;
                // If ExecuteDateTime is already in the future, the loop does not run and the next
                // time equals ExecuteDateTime.
                while (cmd.NextExecuteTime < DateTime.UtcNow)//确保周期命令的下次执行时间在将来
                {
                    // A mode other than Daily, Weekly, Monthly or Yearly has no next period: its
                    // next time becomes the overdue time, so it is removed below.
                    switch (cmd.CommandMode)
                    {
                        case CmdModeTypes.Daily:
                            cmd.NextExecuteTime = cmd.NextExecuteTime.AddDays(1);
                            break;
                        case CmdModeTypes.Weekly:
                            cmd.NextExecuteTime = cmd.NextExecuteTime.AddDays(7);
                            break;
                        // The month offset is the number of whole months from the anchor to the
                        // current next time, plus one. Example: anchor in month 1 and current next
                        // time in month 3 of the same year gives AddMonths(3) from the anchor.
                        case CmdModeTypes.Monthly:
                            // Each month is counted from ExecuteDateTime, so AddMonths clamps only
                            // within a shorter month. Example: 31 Jan becomes 28 Feb, then 31 Mar.
                            cmd.NextExecuteTime = cmd.ExecuteDateTime.AddMonths((cmd.NextExecuteTime.Year - cmd.ExecuteDateTime.Year) * 12 + cmd.NextExecuteTime.Month - cmd.ExecuteDateTime.Month + 1);
                            break;
                        case CmdModeTypes.Yearly:
                            // AddYears steps from the previous value. An anchor on 29 Feb becomes
                            // 28 Feb in a non-leap year and then stays on 28 Feb in later years.
                            cmd.NextExecuteTime = cmd.NextExecuteTime.AddYears(1);
                            break;
                        default:
                            cmd.NextExecuteTime = cmd.OverDueDateTime;
                            break;
                    }
                }

                // A period that would start at or after the overdue time is not kept, so the
                // command is deleted here instead of being rescheduled.
                if (cmd.NextExecuteTime >= cmd.OverDueDateTime)
                {
                    if (_xmlLocalCmdFile.DeleteCommandById(cmd.CommandId))
                    {
                        System.Diagnostics.Debug.WriteLine(DebugInfoHead + "----------在DeleteUnPeriodicCmd中从本地命令列表中删除命令，cmdId:" + cmd.CommandId);
                    }
                }
                else
                {
                    // The reset restarts the count that IsCmdCanRetry compares with
                    // _sysData.CmdRetryTime for the new period. IsExecuting is cleared and both
                    // changes are written back together.
                    cmd.RetryTime = -1;//将命令的周期执行清零
                    cmd.IsExecuting = false;
                    _xmlLocalCmdFile.ModifyCommand(cmd.CommandId, cmd);
                    System.Diagnostics.Debug.WriteLine(DebugInfoHead + "将命令ID：" + cmd.CommandId + "的下次执行时间设为：" + cmd.NextExecuteTime);
                }
            }
        }

        /// <summary>
        /// 命令参数非法
        /// </summary>
        private void CmdParaInvalid(RequestCommand cmd)
        {
            string info = "命令参数格式错误，ID：" + cmd.CommandId + " 类型：" + cmd.CommandType.ToString() + " 参数：" + cmd.CommandPara;
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + info);
            AddInfoToLog(LogRowHead(' ') + info);
            // Reply code 11 marks bad parameters. The command is then deleted at once, with no
            // retry and no move to a next period, whatever its mode.
            ReplyCommand replyCmd = new ReplyCommand(cmd.CommandId, 11, "");
            RecordReplyCmd(replyCmd);
            _xmlLocalCmdFile.DeleteCommandById(cmd.CommandId);
        }

        /// <summary>
        /// IsExecutingSameTypeCmd
        /// </summary>
        private bool IsExecutingSameTypeCmd(RequestCommand reqCmd)
        {
            List<RequestCommand> cmdList = null;
            // The list is filled through the ref argument. A null or empty result means no command
            // is running.
            _xmlLocalCmdFile.GetCommandList(ref cmdList);
            if (cmdList == null || cmdList.Count == 0)
            {
                return false;
            }

            foreach (RequestCommand req in cmdList)
            {
                // The id check keeps a command from counting as its own conflict when it is itself
                // marked IsExecuting.
                if (req.CommandType == reqCmd.CommandType && req.IsExecuting && reqCmd.CommandId != req.CommandId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 记录命令执行结果
        /// </summary>
        private void RecordReplyCmd(ReplyCommand replyCmd)
        {
            // The reply is stored in the reply file first; the debug and log lines only echo it
            // through ReplyCmdInfo.
            _xmlLocalReplyCmdFile.AddCommand(replyCmd);
            System.Diagnostics.Debug.WriteLine(DebugInfoHead + "----------Command执行完毕，" + ReplyCmdInfo(replyCmd));
            AddInfoToLog(LogRowHead('@') + "Command执行完毕，" + ReplyCmdInfo(replyCmd));
        }
        #endregion

        #region ** 调试 **

        #region * 调试和操作日志输出 *
        /// <summary>
        /// 输出操作日志
        /// </summary>
        private void AddInfoToLog(string info)
        {
            // The lock serialises writers from timers and other threads. Once _traceSaver is set
            // to null during close, later messages are dropped without any error.
            lock (_operareLogLockObj)
            {
                if (_traceSaver != null)
                {
                    _traceSaver.AddText(info);
                }
            }
        }


        /// <summary>
        /// GetCurrentTimeZoneInfo
        /// </summary>
        private Nova.DrataVik.Common.TimeZoneInfo GetCurrentTimeZoneInfo()
        {
            // Reads the current time zone and saves the system config only when it differs from
            // the stored one, so repeated calls do not rewrite the config. The two transition
            // dates are stored as ToString text. Any exception returns null.
            try
            {
                Nova.DrataVik.Common.TimeZoneInfo tzInfo = new Nova.DrataVik.Common.TimeZoneInfo();
                Nova.Systems.TimeZoneInformation cur = TimeZoneParser.GetCurrentTimeZone();

                if (!cur.Equals(_sysData.CurrentTimeZoneInfo))
                {
                    _sysData.CurrentTimeZoneInfo = cur;
                    SaveSysConfigData();
                }

                tzInfo.Bias = cur.bias;
                tzInfo.DaylightBias = cur.daylightBias;
                tzInfo.DaylightDate = cur.daylightDate.ToString();
                tzInfo.DaylightName = cur.daylightName;
                tzInfo.DisplayName = cur.displayName;
                tzInfo.Id = cur.id;
                tzInfo.StandardBias = cur.standardBias;
                tzInfo.StandardDate = cur.standardDate.ToString();
                tzInfo.StandardName = cur.standardName;
                return tzInfo;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region * 亮度设置 *
        /// <summary>
        /// Always leaves the caller with a non-null list, even when it returns false. A null or
        /// empty lightSchSetStr returns false before parsing, and the list stays as it was.
        /// </summary>
        private bool GetBrightnessInfoList(ref List<BrightnessScheduleInfo> brightnessScheduleInfoList)
        {
            if (brightnessScheduleInfoList == null)
            {
                brightnessScheduleInfoList = new List<BrightnessScheduleInfo>();
            }
            if (_sysData.lightSchSetStr == "" || _sysData.lightSchSetStr == null)
            {
                return false;
            }
            bool ret = false;
            // The parser reports success through ret. The parser is also stored in
            // _brightnessScheduleParser.
            _brightnessScheduleParser = new BrightnessScheduleParser(_sysData.lightSchSetStr, ref ret);
            if (!ret)
            {
                return false;
            }
            // The list is cleared only after a parse that succeeded, so a parse failure keeps the
            // earlier entries.
            brightnessScheduleInfoList.Clear();
            if (!_brightnessScheduleParser.GetBrightnessScheduleList(ref brightnessScheduleInfoList))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the entry whose time of day is the latest one not after the current local time,
        /// looking only at schedules for the current month. Example: entries at 06:00, 12:00 and
        /// 18:00 with the time now 14:30 give index 1. Before the first entry of the day the result
        /// is -1. The index and best time carry over between schedules of the same month, so the
        /// result is a position in whichever schedule held the latest time.
        /// </summary>
        private void GetExecuteIndex(List<BrightnessScheduleInfo> brightnessScheduleInfoList, out int index)
        {
            index = -1;
            try
            {
                TimeSpan schSetTimeSpan;
                TimeSpan schSetTemp = new TimeSpan();
                for (int n = 0; n < brightnessScheduleInfoList.Count; n++)
                {
                    // Month is text and is parsed on every pass. A parse exception is swallowed by
                    // the empty catch, which keeps whatever index was found so far. Local time is
                    // used here, unlike the UTC used for commands.
                    if (int.Parse(brightnessScheduleInfoList[n].Month) != DateTime.Now.Month)
                    {
                        continue;
                    }
                    for (int i = 0; i < brightnessScheduleInfoList[n].BrightnessList.Count; i++)
                    {
                        // The current time of day, to the second, is rebuilt for each entry, so a
                        // long scan can cross a second boundary.
                        schSetTimeSpan = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                        if (index == -1)
                        {
                            if (brightnessScheduleInfoList[n].BrightnessList[i].BrightnessTsp <= schSetTimeSpan)
                            {
                                index = i;
                                schSetTemp = brightnessScheduleInfoList[n].BrightnessList[i].BrightnessTsp;
                            }
                        }
                        else
                        {
                            // Only a strictly later time replaces the current pick, so of two
                            // entries with the same time the first one wins.
                            if ((brightnessScheduleInfoList[n].BrightnessList[i].BrightnessTsp <= schSetTimeSpan) && (brightnessScheduleInfoList[n].BrightnessList[i].BrightnessTsp > schSetTemp))
                            {
                                index = i;
                                schSetTemp = brightnessScheduleInfoList[n].BrightnessList[i].BrightnessTsp;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The schedule is parsed lazily on the first tick. While the list stays empty, every tick
        /// parses it again, so an empty or bad setting is retried every five minutes.
        /// </summary>
        private void BrightnessSet()
        {
            try
            {
                if (_brightnessScheduleInfoList == null || _brightnessScheduleInfoList.Count == 0)
                {
                    if (!GetBrightnessInfoList(ref _brightnessScheduleInfoList))
                    {
                        return;
                    }
                }
                if (_brightnessScheduleInfoList.Count == 0)
                {
                    return;
                }
                int index = -1;
                GetExecuteIndex(_brightnessScheduleInfoList, out index);
                // -1 means it is too early in the day for any entry, so the brightness is left as
                // it is.
                if (index == -1)
                {
                    return;
                }
                for (int n = 0; n < _brightnessScheduleInfoList.Count; n++)
                {
                    if (int.Parse(_brightnessScheduleInfoList[n].Month) != DateTime.Now.Month)
                    {
                        continue;
                    }
                    // Without a hardware helper nothing can be sent, so every month schedule is
                    // skipped.
                    if (_iHwHelper == null)
                    {
                        continue;
                    }
                    // The same index is used for every schedule in the current month.
                    _iHwHelper.SetGlobalBrightness(null, _brightnessScheduleInfoList[n].BrightnessList[index].Brightness);
                }
            }
            catch (Exception err)
            {
                // Any exception in loading, picking or sending only logs and ends this pass. The
                // next tick tries again.
                AddInfoToLog("BrightnessSet  调节亮度出现异常：" + err.Message);
            }
        }

        /// <summary>
        /// timer_setBrightness_Tick
        /// </summary>
        private void timer_setBrightness_Tick(object sender, EventArgs e)
        {
            // From the first tick on, the timer fires every 300000 ms, which is five minutes. A
            // scheduled change can therefore take effect up to five minutes after its time.
            // Brightness runs before volume, and each catches its own exceptions.
            timer_setBrightness.Interval = 300000;
            BrightnessSet();
            VolumeSet();
        }
        #endregion

        #region * 音量设置 *

        /// <summary>
        /// Works like GetBrightnessInfoList but reads soundSchSetStr. A null or empty string
        /// returns false with the list left as it was.
        /// </summary>
        private bool GetVolumeInfoList(ref List<VolumeInfo> volumeScheduleExecuteInfoList)
        {
            if (volumeScheduleExecuteInfoList == null)
            {
                volumeScheduleExecuteInfoList = new List<VolumeInfo>();
            }
            if (_sysData.soundSchSetStr == "" || _sysData.soundSchSetStr == null)
            {
                return false;
            }
            bool ret = false;
            _volumeScheduleParser = new VolumeScheduleParser(_sysData.soundSchSetStr, ref ret);
            if (!ret)
            {
                return false;
            }
            _volumeScheduleExecuteInfoList.Clear();
            if (!_volumeScheduleParser.GetVolumecheduleList(ref volumeScheduleExecuteInfoList))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like the brightness version but scans one flat list with no month filter: the
        /// latest VolumeTsp not after the current local time wins, with the first entry winning a
        /// tie. It has no try/catch, so exceptions reach VolumeSet's catch.
        /// </summary>
        private void GetExecuteIndex(List<VolumeInfo> volumeScheduleExecuteInfoList, out int index)
        {
            index = -1;            
            TimeSpan schSetTimeSpan;
            TimeSpan schSetTemp = new TimeSpan();
            for (int i = 0; i < volumeScheduleExecuteInfoList.Count; i++)
            {
                schSetTimeSpan = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);                
                if (index == -1)
                {
                    if (volumeScheduleExecuteInfoList[i].VolumeTsp <= schSetTimeSpan)
                    {
                        index = i;
                        schSetTemp = volumeScheduleExecuteInfoList[i].VolumeTsp;
                    }
                }
                else
                {
                    if ((volumeScheduleExecuteInfoList[i].VolumeTsp <= schSetTimeSpan) && (volumeScheduleExecuteInfoList[i].VolumeTsp > schSetTemp))
                    {
                        index = i;
                        schSetTemp = volumeScheduleExecuteInfoList[i].VolumeTsp;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the volume schedule lazily and passes the volume of the chosen entry to SetVolume.
        /// A value of -1 from GetExecuteIndex leaves the volume unchanged.
        /// </summary>
        private void VolumeSet()
        {
            try
            {
                if (_volumeScheduleExecuteInfoList == null || _volumeScheduleExecuteInfoList.Count == 0)
                {
                    if (!GetVolumeInfoList(ref _volumeScheduleExecuteInfoList))
                    {
                        return;
                    }
                }
                if (_volumeScheduleExecuteInfoList.Count == 0)
                {
                    return;
                }
                int index = -1;
                GetExecuteIndex(_volumeScheduleExecuteInfoList, out index);
                if (index == -1)
                {
                    return;
                }
                SetVolume(_volumeScheduleExecuteInfoList[index].Volume);
            }
            catch (Exception ex)
            {
                AddInfoToLog(LogRowHead('*') + "VolumeSet ERR:" + ex.Message);
            }
        }

        #endregion

        #endregion

        #region * 关闭事件 *
        /// <summary>
        /// TC窗体关闭事件
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(DebugInfoHead + "进入关闭事件");
                // 关闭过程中的异常不再引起重启
                Nova.Diagnostics.ExceptionHandle.UIExceptionEvent -= UIExceptionHandlerDelegate;
                Nova.Diagnostics.ExceptionHandle.NonUIExceptionEvent -= NonUIExceptionHandlerDelegate;
                _bSoftwareClose = true;
                // ShutDownSoftware runs early, right after the flag is set, so the helper
                // processes end even if the MAC check below returns before disposal.
                ShutDownSoftware();

                #region 如果VPN存在，挂断VPN并释放
                if (_vpnHelper != null)
                {
                    // The handler is detached before the hang-up, then the helper is disconnected
                    // and disposed.
                    _vpnHelper.VpnDialCompletedEvent -= new Nova.Net.VpnDialCompletedEventHandler(this.OnVpnDialCompletedEventCallBack);
                    _vpnHelper.TryDisConnectVPN();
                    _vpnHelper.Dispose();
                }
                #endregion

                // When the MAC read failed, close stops here: nothing is disposed, no close reason
                // is logged, the autorun entry is not checked, the log writer stays open and no
                // updater starts.
                if (!_bReadMacSucceed)
                {
                    return;
                }
                DisposeObj();

                #region * 写日志 *

                if (_bUpdate)
                {
                    AddInfoToLog("#######由于软件升级将TC关闭");
                }
                else
                {
                    AddInfoToLog("#######软件正常关闭");
                }

                // On every normal close, a missing autorun entry, or one that points to another
                // path, is written again with the current executable path.
                if (!IsApplicationAutoRun(RegistryName))
                {
                    AddInfoToLog(LogRowHead('*') + "软件关闭时在注册表中未检测到TC的开机自启动项");
                    AutoRunWhenStart(RegistryName, Application.ExecutablePath, true);
                }

                #endregion

                #region * 释放log进程

                // ConfigPath is only checked and logged here; nothing is done about a missing
                // file.
                if (!File.Exists(ConfigPath))
                {
                    AddInfoToLog(LogRowHead('*') + "FrmMain_FormClosed中_conPath不存在：" + ConfigPath);
                }
                // From here on, AddInfoToLog writes nothing.
                if (_traceSaver != null)
                {
                    // Every message that should reach the log must come before this point.
                    _traceSaver.UnInitTextWrite();
                    _traceSaver = null;
                }
                // The updater starts only after the log writer is closed. It receives the language
                // setting as its argument and runs in its own folder. A failure of Process.Start
                // goes to the outer catch and is written only to debug output.
                if (_bUpdate)
                {
                    string language = _sysData.Language;
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = UpdateSoftwarePath;
                    info.WorkingDirectory = Path.GetDirectoryName(UpdateSoftwarePath);
                    info.Arguments = language;
                    Process.Start(info);
                }
                #endregion
            }
            catch (Exception err)
            {
                // Debug output is used because the log writer may already be closed.
                System.Diagnostics.Debug.WriteLine("FrmMain_FormClosed 异常：" + err.Message);
            }
        }

        /// <summary>
        /// Releases the program import, the player and its monitor, the timers, the heartbeat, the
        /// reconnect timer, system status, the hardware helper, the zip object, the camera, the
        /// reader and finally the device. Everything runs in one try, so an exception at any step
        /// skips every later step.
        /// </summary>
        private void DisposeObj()
        {
            try
            {
                if (_ucDownLoadPlayProgram!=null)
                {
                    _ucDownLoadPlayProgram.DisposePlayProgramImport();
                }
                
                if (_playHelper != null)
                {
                    _playHelper.Dispose();
                }

                if (_mediaItemPlayerMonitor != null)
                {
                    // The no-response handler is removed before the monitor stops, and the field
                    // is set to null after.
                    _mediaItemPlayerMonitor.NoResponseEvent -= new Nova.Players.NoResponsePlayerEventHandler(this.MediaItemPlayerMonitor_NoResponseEvent);
                    _mediaItemPlayerMonitor.StopMonitorPlayer();
                    _mediaItemPlayerMonitor = null;
                }

                if (timer_setPlay != null)
                {
                    // Disabling each timer before Dispose stops further Tick events during
                    // shutdown.
                    timer_setPlay.Enabled = false;
                    timer_setPlay.Dispose();
                }
                if (_queryTimer != null)
                {
                    _queryTimer.Enabled = false;
                    _queryTimer.Dispose();
                }
                if (_newLogTimer != null)
                {
                    _newLogTimer.Enabled = false;
                    _newLogTimer.Dispose();
                }
                if (_heartBeater != null)
                {
                    _heartBeater.Stop();
                    _heartBeater.Dispose();
                }
                if (_reConnectTimer != null)
                {
                    // Change with Infinite for both due time and period stops this threading timer
                    // before it is disposed.
                    _reConnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    _reConnectTimer.Dispose();
                }                

                _computerStatus.Dispose();

                if (_iHwHelper != null)
                {
                    // The three hardware event handlers are detached before the helper is
                    // disposed.
                    _iHwHelper.CompleteConnectEquipEvent -= new Nova.Hardware.CompleteConnectEquipEventHandler(this.Helper_CompleteConnectControllerEvent);
                    _iHwHelper.EquipProxyCloseEvent -= new EventHandler(Helper_EquipProxyCloseEvent);
                    _iHwHelper.EquipProxyNoResponseEvent -= new Nova.Hardware.EquipProxyNoResponseEventHandler(Helper_EquipProxyNoResponseEvent);
                    _iHwHelper.Dispose();
                }

                _zipFile.Dispose();

                if (_ucCameraInfo != null)
                {
                    _ucCameraInfo.CloseCamera();
                }
                if (_humReader != null)
                {
                    _humReader.Dispose();
                }

                UnInitDev();
            }
            catch (Exception err)
            {
                System.Diagnostics.Debug.WriteLine("DisposeObj 异常：" + err.Message);
            }
        }

        /// <summary>
        /// First unregisters from the watchdog and detaches its handler, then scans the process
        /// list twice and ends each process whose name matches one of two fixed names, with exit
        /// code 0. The names are compared exactly, case included, and ProcessName has no ".exe".
        /// Any exception logs and skips the remaining steps.
        /// </summary>
        private void ShutDownSoftware()
        {
            try
            {
                #region * 终止软件狗进程 *
                if (_monitorSoftware != null)
                {
                    _monitorSoftware.UnRegisterFromDog();
                    _monitorSoftware.DogNoExist -= new Nova.Assistant.SoftwareDogNoExistEventHandler(this.OnCurSoftware_DogNoExist);
                    _monitorSoftware = null;
                }

                Process[] allProcess = Process.GetProcesses();

                foreach (Process p in allProcess)
                {
                    if (p.ProcessName == "NovaSoftwareDog")
                    {
                        Nova.Assistant.FunctionAPI.TerminateProcess(p.Handle.ToInt32(), 0);
                    }
                }

                Process[] ps = Process.GetProcesses();
                foreach (Process p in ps)
                {
                    if (p.ProcessName == "NovaMarsDVIEncryptDriver")
                    {
                        Nova.Assistant.FunctionAPI.TerminateProcess(p.Handle.ToInt32(), 0);
                    }
                }
                #endregion
            }
            catch (Exception err)
            {
                AddInfoToLog(LogRowHead('*') + "ShutDownSoftware中出现异常：" + err.Message); 
            }
        }

        #endregion

        #region * 定时器 *
        /// <summary>
        /// timer_setPlay_Tick
        /// </summary>
        private void timer_setPlay_Tick(object sender, EventArgs e)
        {
            try
            {
                // Emergency runs on every tick before the clock text is refreshed with the local
                // time in TimeFormat.
                Emergency();
                string timeText = DateTime.Now.ToString(TimeFormat);
                _ucTerminateInfo.Set_Time(timeText);
            }
            catch (Exception err)
            {
                // Exceptions go only to debug output, so a failing tick does not stop the timer.
                System.Diagnostics.Debug.WriteLine("timer_setPlay_Tick 异常：" + err.Message);
            }
        }
        #endregion

        #region * 结果转换为命令执行结果 *
        /// <summary>
        /// Maps play-log upload results to reply codes: 0 for success and 46 for undefined. 38 for
        /// cancel, 39 for connection failure and 40 for bad credentials are shared with the
        /// playlist mapper. Unlisted values give 1.
        /// </summary>
        private int PlayLogUpLoadResInfoTurnCmdRes(PlayLogUpLoadResInfo playLogUpLosrResInfo)
        {
            switch (playLogUpLosrResInfo)
            {
                case PlayLogUpLoadResInfo.Undefine:
                    return 46;
                case PlayLogUpLoadResInfo.OK:
                    return 0;
                case PlayLogUpLoadResInfo.TransmiteBeCancelled:
                    return 38;
                case PlayLogUpLoadResInfo.ConnectToServerFailed:
                    return 39;
                case PlayLogUpLoadResInfo.WrongUserNameOrPwd:
                    return 40;
                case PlayLogUpLoadResInfo.InvalidPara:
                    return 41;
                case PlayLogUpLoadResInfo.LogPathNotExistInServer:
                    return 42;
                case PlayLogUpLoadResInfo.LogPathNotExistInLocal:
                    return 43;
                case PlayLogUpLoadResInfo.LogUpLoadUnknownErr:
                    return 44;
                case PlayLogUpLoadResInfo.NoLogInSpecifiedTimeSpan:
                    return 45;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Cancel maps to 10, not to the 38 that transfers use, and UnKnownErr maps to
        /// 95.
        /// </summary>
        private int UpdateFailReasonTurnCmdRes(UpdateFailReason updateFailReason)
        {
            // Connection failure gives 39, as in the other mappers, and Undefine gives 46. The
            // other named failures take codes 47 to 59 in order. Unlisted values give 1.
            switch (updateFailReason)
            {
                case UpdateFailReason.Undefine:
                    return 46;
                case UpdateFailReason.GetUpdateInfoFailed:
                    return 47;
                case UpdateFailReason.ConnServerErr:
                    return 39;
                case UpdateFailReason.DownloadErr:
                    return 48;
                case UpdateFailReason.CannotFindDownLoadFile:
                    return 49;
                case UpdateFailReason.MD5Err:
                    return 50;
                case UpdateFailReason.UnzipFailed:
                    return 51;
                case UpdateFailReason.VersionNotMatch:
                    return 52;
                case UpdateFailReason.NoNeedToUpdate:
                    return 53;
                case UpdateFailReason.StartUpdateProcessFailed:
                    return 54;
                case UpdateFailReason.BackupFailed:
                    return 55;
                case UpdateFailReason.CopyFileFailed:
                    return 56;
                case UpdateFailReason.InsufficientHarddiskSpace:
                    return 57;
                case UpdateFailReason.Cancel:
                    return 10;
                case UpdateFailReason.RenameFailed:
                    return 58;
                case UpdateFailReason.RestartFailed:
                    return 59;
                case UpdateFailReason.UnKnownErr:
                    return 95;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// File-set transfers use their own codes for cancel (66) and bad parameters (13), not 38
        /// and 41. Disk space (35, 36) and a missing drive (37) share codes with the playlist
        /// mapper. UnKnownErr and unlisted values both give 1.
        /// </summary>
        private int FileSetTransmiteResTurnCmdRes(FileSetTransmiteRes transmiteRes)
        {
            switch (transmiteRes)
            {
                case FileSetTransmiteRes.InvalidPara:
                    return 13;
                case FileSetTransmiteRes.ConnectToServerFailed:
                    return 39;
                case FileSetTransmiteRes.DownLoadFileFailed:
                    return 64;
                case FileSetTransmiteRes.TransmiteBeCancelled:
                    return 66;
                case FileSetTransmiteRes.FileNotExistInServer:
                    return 60;
                case FileSetTransmiteRes.InsufficientHarddiskSpaceLocal:
                    return 35;
                case FileSetTransmiteRes.InsufficientHarddiskSpaceServer:
                    return 36;
                case FileSetTransmiteRes.UpLoadFileFailed:
                    return 65;
                case FileSetTransmiteRes.FileNotExistInLocal:
                    return 61;
                case FileSetTransmiteRes.CreateDestDirErr:
                    return 62;
                case FileSetTransmiteRes.NotExistDriver:
                    return 37;
                case FileSetTransmiteRes.Succeed:
                    return 0;
                case FileSetTransmiteRes.FileMD5Err:
                    return 63;
                case FileSetTransmiteRes.UnKnownErr:
                    return 1;
                case FileSetTransmiteRes.WrongUserNameOrPwd:
                    return 40;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Encryption info results map to the small codes 0 to 7. Failed and unlisted values both
        /// give 1.
        /// </summary>
        private int OperEncryptInfoResultTurnCmdRes(OperEncryptInfoResult operEncryptInfoResult)
        {
            switch (operEncryptInfoResult)
            {
                case OperEncryptInfoResult.ReadFailed:
                    return 4;
                case OperEncryptInfoResult.WriteFailed:
                    return 5;
                case OperEncryptInfoResult.TimeOut:
                    return 7;
                case OperEncryptInfoResult.Succeed:
                    return 0;
                case OperEncryptInfoResult.PasswordError:
                    return 2;
                case OperEncryptInfoResult.NotSupport:
                    return 3;
                case OperEncryptInfoResult.NoDevice:
                    return 6;
                case OperEncryptInfoResult.Failed:
                    return 1;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Playlist download results map to 0 for success and 46 for undefined. Cancel, connection
        /// and credential failures give 38, 39 and 40, as in the play-log mapper. UnKnownErr and
        /// unlisted values both give 1.
        /// </summary>
        private int DownLoadPlayListResInfoTurnCmdRes(DownLoadPlayListResInfo downLoadPlayListResInfo)
        {
            switch (downLoadPlayListResInfo)
            {
                case DownLoadPlayListResInfo.DownLoadSucceed:
                    return 0;
                case DownLoadPlayListResInfo.TransmiteBeCancelled:
                    return 38;
                case DownLoadPlayListResInfo.ConnectToServerFailed:
                    return 39;
                case DownLoadPlayListResInfo.WrongUserNameOrPwd:
                    return 40;
                case DownLoadPlayListResInfo.MediaSizeConflict:
                    return 26;
                case DownLoadPlayListResInfo.NotAllMediaExistInServer:
                    return 22;
                case DownLoadPlayListResInfo.ListPathNotExistInServer:
                    return 82;
                case DownLoadPlayListResInfo.MediaPathNotExistInServer:
                    return 25;
                case DownLoadPlayListResInfo.UnKnownErr:
                    return 1;
                case DownLoadPlayListResInfo.ListNotExistInServer:
                    return 76;
                case DownLoadPlayListResInfo.InvalidPlaylist:
                    return 77;
                case DownLoadPlayListResInfo.ModifyMediaPathErr:
                    return 78;
                case DownLoadPlayListResInfo.CreateListDestDirErr:
                    return 79;
                case DownLoadPlayListResInfo.CreateMediaDestDirErr:
                    return 29;
                case DownLoadPlayListResInfo.DeleteLocalListFailed:
                    return 80;
                case DownLoadPlayListResInfo.AlreadyExistInLocalAndPlaying:
                    return 31;
                case DownLoadPlayListResInfo.GetCurrnetPlayingListFailed:
                    return 81;
                case DownLoadPlayListResInfo.Undefine:
                    return 46;
                case DownLoadPlayListResInfo.PlayListMD5Err:
                    return 32;
                case DownLoadPlayListResInfo.MediaMD5Err:
                    return 33;
                case DownLoadPlayListResInfo.InsufficientHarddiskSpaceLocal:
                    return 35;
                case DownLoadPlayListResInfo.InsufficientHarddiskSpaceServer:
                    return 36;
                case DownLoadPlayListResInfo.NotExistDriver:
                    return 37;
                default:
                    return 1;
            }
        }
        #endregion
    }

}
