/*
 * Wires the main form to the offline play-program import and to alarm and screen lookups. When a
 * device is plugged in, WndProc passes the first removable drive to _ucDownLoadPlayProgram.Import,
 * which then raises three events back to this form. The status event opens a full-screen progress
 * window and updates it. The conflict event stops playback when the media being imported shares
 * file names with the current playlist, and sets _bStopPlay. The completion event copies the
 * imported program into a playing folder, records it in _sysData, saves the config and restarts
 * playback. The flags _bShowProgress and _bStopPlay and the progressFrm window are shared by these
 * handlers; the remaining methods map enums to codes or text and read alarm, sender-card and
 * screen data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Nova.Class;
using Nova.Hardware;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using System.ComponentModel;
using Nova.DrataVik.OfflinePlayProgram;
using System.Data.SqlClient;
using System.Data;
using Nova.LCT.GigabitSystem;
using Nova.Systems;
using Nova.LCT.GigabitSystem.Common;
using Nova.LCT.GigabitSystem.SupperDisplayConstruct;
using System.Security.Cryptography;

namespace Nova.DrataVik.TC
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// 将T+命令返回的节目列表转换成转换成结果的代码
        /// </summary>
        /// <param name="playProgramTransmiteRes"></param>
        /// <returns></returns>
        private int SchedualTransmiteResTurnCmdRes(ListTransmiteRes playProgramTransmiteRes)
        {
            // Maps a play-program transfer result to the numeric result code used for the command
            // reply. Success gives 0. ServerResponseErrorCode and any value not listed here both
            // give 1, so a reply of 1 cannot tell the two apart. For example, ListMD5Err gives 91
            // and TermNumNotMatch gives 93.
            switch (playProgramTransmiteRes)
            {
                case ListTransmiteRes.Success:                  //成功获取
                    return 0;
                case ListTransmiteRes.Fail:                     //播放方案读取失败
                    return 13;
                case ListTransmiteRes.ConnServerErr:        //ping失败
                    return 39;
                case ListTransmiteRes.ConnectFailOnPort:        //端口联通性失败
                    return 40;
                case ListTransmiteRes.ConnectFailOnLogin:       //登录失败
                    return 36;
                case ListTransmiteRes.ServerResponseRGError:    //服务器注册错误
                    return 17;
                case ListTransmiteRes.ServerResponseErrorCode:  //服务器返回自定义错误,失败
                    return 1;
                case ListTransmiteRes.ServerParamError:         //服务器返回参数错误,失败
                    return 33;
                case ListTransmiteRes.UsbDeviceExisted:         //usb设备存在
                    return 25;
                case ListTransmiteRes.UsbDeviceNotExisted:      //usb设备不存在
                    return 26;
                case ListTransmiteRes.FileIsExisted:            //文件存在
                    return 27;
                case ListTransmiteRes.FileNotExisted:           //文件不存在
                    return 28;
                case ListTransmiteRes.CopyFileSuccessful:       //拷贝文件成功
                    return 29;
                case ListTransmiteRes.GetPlayStatusSuccessful:  //获取播放状态成功
                    return 21;
                case ListTransmiteRes.GetPlayStatusFailed:      //获取播放失败
                    return 22;
                case ListTransmiteRes.UserNameOrPwdWrong:       //服务器用户名密码错误

                    return 35;
                case ListTransmiteRes.DownloadFail:               //下载方案失败
                    return 90;
                case ListTransmiteRes.ListMD5Err:         //方案Ms5校验错误
                    return 91;
                case ListTransmiteRes.TermNumNotMatch:               //客户端编号不匹配
                    return 93;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// 导入离线计划通知停止播放输出事件CallBack
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UC_DownLoadPlayProgram_ImportFileConflictEvent(object sender, ImportFileConflictEventArgs e)
        {
            // Any exception here is only written to the debug output, and playback is then left
            // running.
            try
            {
                //判断当前播放方案是否有媒体被导入方案覆盖
                bool isSuccess = false;
                // Loads the playlist that is playing now. If that file cannot be loaded, or its
                // media list cannot be read, the method returns without stopping playback.
                Xml.Files.PlayProgramXml pro = new Xml.Files.PlayProgramXml(_sysData.CurrentPlayingListPath, Xml.XmlFile.XmlFileFlag.CreateReadAndWrite, ref isSuccess);
                if (!isSuccess)
                {
                    return;
                }
                List<string> mediaList;
                if (!pro.GetAllFileListInPlaylist(out mediaList))
                {
                    return;
                }
                int coverCount = 0;     //被覆盖媒体个数
                // Media are compared by file name only, not by folder. So "D:\a\clip.mp4" in the
                // playlist matches "E:\media\clip.mp4" in the import. Every matching pair adds
                // one, but the only thing that matters afterwards is whether the count is above
                // zero.
                foreach (string filePath in mediaList)
                {
                    foreach (string coverFilePath in e.ConflictMediaList)
                    {
                        if (Path.GetFileName(filePath) == Path.GetFileName(coverFilePath))
                        {
                            coverCount++;
                        }
                    }
                }
                // Stopping here frees the current media so the import can overwrite them.
                // _bStopPlay tells the completion handler to restart playback if the import is
                // cancelled or its copy fails.
                if (coverCount > 0)
                {
                    //将播放的节目停下来
                    StopPlay();
                    //标记导入完成应该将当前播放节目继续播放
                    _bStopPlay = true;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("ImportOfflineScheduleStopStudioPlayEventCallBack ERR :" + ex.Message);
            }
        }
        /// <summary>
        /// 离线导入计划完成输出事件CallBack
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UC_DownLoadPlayProgram_ImportOfflinePlayProgramCompleteEvent(object sender, ImportPlayProgramCompleteEventArgs e)
        {
            // The branches run in this order: cancel, then a single program that is not copied,
            // then failure, then success. Each branch that returns closes the progress window
            // itself, except the branches that follow the window's earlier closing on success.
            try
            {
                //用户在"导入中"中断了,软件直接继续播放当前播放节目
                if (e.ImportResult == ImportResult.Cancel)
                {
                    // After a cancel, playback resumes only if this import stopped it, and the
                    // progress window is closed.
                    if (_bStopPlay)
                    {
                        StartPlay();
                    }
                    if (_bShowProgress)
                    {
                        progressFrm.CloseFrm();
                        progressFrm.Dispose();
                        _bShowProgress = false;
                    }

                    return;
                }

                // The result text is shown only while the progress window exists. The window keeps
                // that text until one of the branches below closes and disposes it.
                string importResultTExt = "";
                if (_bShowProgress)
                {
                    ImportResultToText(e.ImportResult, out importResultTExt);
                    progressFrm.UpdateProgress(importResultTExt);
                }

                #region v1.3.3 支持CMA直接启动播放单个播放节目
                //单个播放节目
                if (e.ExportPlayProgramInfo != null && e.ExportPlayProgramInfo.IsCopy == false)  //不拷贝
                {
                    // A program that is not copied plays from the drive. Its file is copied into a
                    // folder beside it that is named after the file. For example, E:\prog\show.xml
                    // is copied to E:\prog\show\show.xml, overwriting any earlier copy. Its media
                    // paths are then rewritten to point at e.DiskMediaDir on the drive.
                    string uStudioTempPath = Path.Combine(Path.GetDirectoryName(e.DiskPlayProgramPath), Path.GetFileNameWithoutExtension(e.DiskPlayProgramPath));
                    if (!Directory.Exists(uStudioTempPath))
                    {
                        Directory.CreateDirectory(uStudioTempPath);
                    }
                    File.Copy(e.DiskPlayProgramPath, Path.Combine(uStudioTempPath, Path.GetFileName(e.DiskPlayProgramPath)),true);
                    _ucDownLoadPlayProgram.ModifyPlayProgramMediaPath(Path.Combine(uStudioTempPath, Path.GetFileName(e.DiskPlayProgramPath)), e.DiskMediaDir);
                    _sysData.CurrentPlayingListPath = Path.Combine(uStudioTempPath, Path.GetFileName(e.DiskPlayProgramPath));
                    _sysData.ImportPlayProgramMediaDir = e.DiskMediaDir;
                    // Every successful import path sets this to -1 before saving, in the same way
                    // as here.
                    _sysData.LastDownloadPlayProgramCmdID = -1;
                    // The config is saved before StartPlay, so the new playlist path is already
                    // stored when playback begins.
                    SaveSysConfigData();
                    StartPlay();

                    if (_bShowProgress)
                    {
                        progressFrm.CloseFrm();
                        progressFrm.Dispose();
                        _bShowProgress = false;
                    }

                    return;
                }
                #endregion

                //失败退出
                if (e.ImportResult != ImportResult.OK)
                {
                    if (_bShowProgress)
                    {
                        progressFrm.CloseFrm();
                        progressFrm.Dispose();
                        _bShowProgress = false;
                    }

                    return;
                }
                //成功后拷贝到U_Studio的相应目录；并触发播放
                if (_bShowProgress)
                {
                    progressFrm.CloseFrm();
                    progressFrm.Dispose();
                    _bShowProgress = false;
                }
                // The target folder is named after the program file without its extension. For
                // example, e.PlayProgramPath "...\sched.xml" gives PlayingProgDir\sched, and the
                // copy becomes PlayingProgDir\sched\sched.xml.
                string destDir = Path.Combine(PlayingProgDir, Path.GetFileNameWithoutExtension(e.PlayProgramPath));
                //另一种情况是拷贝到uStudio那边的目录已经存在的话，就不需要再拷贝了
                if (Directory.Exists(destDir) && File.Exists(Path.Combine(destDir, Path.GetFileName(e.PlayProgramPath))))
                {
                    _sysData.LastDownLoadSchName = Path.GetFileName(e.PlayProgramPath);
                    _sysData.CurrentPlayingListPath = Path.Combine(destDir, Path.GetFileName(e.PlayProgramPath));
                    _sysData.LastDownloadPlayProgramCmdID = -1;
                    SaveSysConfigData();
                    StartPlay();
                    // Runs after the new program is playing, and is given PlayingProgDir and the
                    // folder now in use.
                    DeleteOtherProgWithoutPlaying(PlayingProgDir, destDir);
                    return;
                }

                // The copy has its own try block, so a failure is written to the form's log and
                // does not reach the outer catch, which only writes to the debug output.
                try
                {
                    // CreateDirectory raises no error if the folder already exists, and File.Copy
                    // overwrites an older file of the same name.
                    Directory.CreateDirectory(destDir);
                    File.Copy(e.PlayProgramPath, Path.Combine(destDir, Path.GetFileName(e.PlayProgramPath)), true);
                    // The copied program's media paths are pointed at e.LocalMediaDir, the folder
                    // the import wrote the media to.
                    _ucDownLoadPlayProgram.ModifyPlayProgramMediaPath(Path.Combine(destDir, Path.GetFileName(e.PlayProgramPath)), e.LocalMediaDir);

                }
                catch (Exception ex)
                {
                    AddInfoToLog("播放方案下载完成出现异常：" + ex.ToString());
                    // The program now playing and its folder are kept; it plays again if this
                    // import stopped it.
                    if (_bStopPlay)
                    {
                        StartPlay();
                    }
                    return;
                }

                // _sysData is changed only after the copy and the path rewrite have both
                // succeeded, so a failed import leaves the stored playlist path unchanged.
                _sysData.LastDownLoadSchName = Path.GetFileName(e.PlayProgramPath);
                _sysData.CurrentPlayingListPath = Path.Combine(destDir, Path.GetFileName(e.PlayProgramPath));
                _sysData.LastDownloadPlayProgramCmdID = -1;
                SaveSysConfigData();
                StartPlay();
                DeleteOtherProgWithoutPlaying(PlayingProgDir, destDir);

            }
            catch (Exception ex)
            {
                // Any exception not handled above, including one from StartPlay or
                // SaveSysConfigData, ends up here.
                Debug.WriteLine("OnImportAllOfflineScheduleCompleteEventCallBack ERR :" + ex.Message);
            }
        }

        /// <summary>
        /// 离线导入计划状态改变输出事件CallBack
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UC_DownLoadPlayProgram_ImportStatusChangeEvent(object sender, ImportStatusChangeEventArgs e)
        {
            // The first status event that asks for progress creates the window. Later events reuse
            // it until the completion handler clears _bShowProgress.
            try
            {
                string statusText = "";
                if (e.IsShowProgress && _bShowProgress == false)
                {
                    _bShowProgress = true;
                    progressFrm = new ProgressFrm();
                    progressFrm.Show();
                    // The window is set to the position and size of the first entry in ScreenList
                    // and kept topmost, so it covers the playback area. If ScreenList is empty,
                    // this throws, and the empty catch below hides the error.
                    progressFrm.Location = new System.Drawing.Point(_sysData.ScreenList[0].X, _sysData.ScreenList[0].Y);
                    progressFrm.Size = new System.Drawing.Size(_sysData.ScreenList[0].Width, _sysData.ScreenList[0].Height);
                    progressFrm.TopMost = true;
                }

                if (e.IsShowProgress)
                {
                    ImportStatusToText(e.ImportStatus, out statusText);
                    // The text shown looks like "当前状态：拷贝文件... 文件状态：3/10", built from the status
                    // text and the file index and count.
                    progressFrm.UpdateProgress("当前状态：" + statusText + " 文件状态：" + e.ImportFileIndex + "/" + e.ImportFileCount);
                    Debug.WriteLine("UC_DownLoadPlayProgram_ImportStatusChangeEvent" + e.ImportStatus + " " + e.ImportFileIndex + "/" + e.ImportFileCount);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Turns an import stage into the status text for the progress window. A stage not listed
        /// here gives an empty string.
        /// </summary>
        private void ImportStatusToText(ImportStatus importStatus, out string statusText)
        {
            statusText = "";
            switch (importStatus)
            {
                case ImportStatus.Info:
                    statusText = "检查终端信息...";
                    break;
                case ImportStatus.InitializeImportResult:
                    statusText = "创建或加载导入结果文件...";
                    break;
                case ImportStatus.MediaConflict:
                    statusText = "媒体冲突检查...";
                    break;
                case ImportStatus.LoadImportFile:
                    statusText = "获取导入文件列表...";
                    break;
                case ImportStatus.PreImport:
                    statusText = "导入目录检查...";
                    break;
                case ImportStatus.Sending:
                    statusText = "拷贝文件...";
                    break;
                case ImportStatus.ScheduleMD5Check:
                    statusText = "播放方案MD5校验...";
                    break;
                case ImportStatus.Setting:
                    statusText = "读取导入设置...";
                    break;
            }
        }

        /// <summary>
        /// Turns an import result into the text shown in the progress window. The four Enum_
        /// results and any value not listed here give an empty string, so the window then shows a
        /// blank line.
        /// </summary>
        private void ImportResultToText(ImportResult importResult, out string importResultText)
        {
            importResultText = "";
            switch (importResult)
            {
                case ImportResult.OK:
                    importResultText = "成功";
                    break;
                case ImportResult.ImportDirctoryNoExsit:
                    importResultText = "导入目录异常";
                    break;
                case ImportResult.CheckScheduleMD5Fail:
                    importResultText = "播放方案MD5校验失败";
                    break;
                case ImportResult.ReadImportSetErr:
                    importResultText = "读取导入设置失败";
                    break;
                case ImportResult.MediaConflict:
                    importResultText = "媒体冲突检查异常";
                    break;
                case ImportResult.CopyFileErr:
                    importResultText = "导入文件异常";
                    break;
                case ImportResult.MACErr:
                    importResultText = "Mac不匹配";
                    break;
                case ImportResult.TerminalPwdErr:
                    importResultText = "终端密码不匹配";
                    break;
                case ImportResult.DriveNotExsit:
                    importResultText = "U盘媒体目录不存在";
                    break;
                case ImportResult.MediaCopyConflict:
                    importResultText = "媒体冲突";
                    break;
                case ImportResult.Enum_VersionNoIsInconsistent:         //泛播组件
                    break;
                case ImportResult.Enum_Success_WithConflictFILES:      //泛播组件
                    break;
                case ImportResult.Enum_Success_WithMissingFILES:       //泛播组件
                    break;
                case ImportResult.Enum_Success_WithConflictAndMissingFILES://泛播组件
                    break;
                case ImportResult.DrivePlayProgramNotExist:
                    importResultText = "播放方案文件不存在";
                    break;
                case ImportResult.DrivePlayProgramSuffixError:
                    importResultText = "播放方案文件后缀错误";
                    break;
                case ImportResult.InitializePlayProgramErr:
                    importResultText = "播放方案文件解析失败";
                    break;
                case ImportResult.DrivePlayProgramMD5NotExist:
                    importResultText = "播放方案MD5文件不存在";
                    break;
                case ImportResult.CheckDrivePlayProgramMD5Fail:
                    importResultText = "播放方案MD5文件校验失败";
                    break;
                case ImportResult.DrivePlayProgramMD5NotMatch:
                    importResultText = "播放方案MD5不匹配";
                    break;
                case ImportResult.PlayProgramFileNotEnough:
                    importResultText = "媒体文件不存在";
                    break;
                case ImportResult.MediaMd5FileNotFound:
                    importResultText = "媒体MD5文件校验失败";
                    break;
                case ImportResult.SchMd5FileNotFind:
                    importResultText = "媒体MD5文件不存在";
                    break;
                case ImportResult.MediaMd5FileNotMatch:
                    importResultText = "媒体MD5文件不匹配";
                    break;
                case ImportResult.UnKonwErr:
                    importResultText = "未知错误";
                    break;
                case ImportResult.SetResultErr:
                    importResultText = "设置导入结果失败";
                    break;
                case ImportResult.CreateOrLoadImportResultFileErr:
                    importResultText = "创建或加载导入结果文件异常";
                    break;
                case ImportResult.Cancel:
                    importResultText = "导入被取消";
                    break;
            }
        }

        private void timer_CheckDownload_Tick(object sender, EventArgs e)
        {
            #region  已经可以下载的界面要刷新掉
            // The check runs only while a command is downloading. Only commands bound to the
            // download period (DayPeriod, the mode that starts this timer) are checked.
            if (_ucDownLoadPlayProgram.CurrentDownLoadingCommand == null)
                return;

            // When the download period no longer allows downloading, the download is cancelled and
            // the command is marked as not executing. The command is then written back to the
            // local command file under its CommandId, so the stored copy matches the state held in
            // memory.
            if (_ucDownLoadPlayProgram.CurrentDownLoadingCommand.CommandMode == CmdModeTypes.DayPeriod)
            {
                //检查是否可以下载
                if (IsCanDownload() == false)
                {
                    _ucDownLoadPlayProgram.CancelDownLoadPlayProgram();
                    _ucDownLoadPlayProgram.CurrentDownLoadingCommand.IsExecuting = false;
                    _xmlLocalCmdFile.ModifyCommand(_ucDownLoadPlayProgram.CurrentDownLoadingCommand.CommandId,
                      _ucDownLoadPlayProgram.CurrentDownLoadingCommand);
                }
            }
            #endregion
        }

        /// <summary>
        /// 监控usb设备插入消息
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // base.WndProc runs after the try block, so every message still reaches the default
            // handling, even when the import start throws.
            try
            {
                // For WM_DEVICECHANGE, the WParam value says which device event happened.
                if (m.Msg == WM_DEVICECHANGE)
                {
                    switch (m.WParam.ToInt32())
                    {
                        // 0x8000 is the device-arrival event. Any device arriving starts a scan,
                        // and the first drive that GetDrives reports as Removable is passed to
                        // Import before the loop stops. If there is no removable drive, nothing
                        // happens.
                        case 0x8000:                           //检测到有U盘插入
                            DriveInfo[] drivers = DriveInfo.GetDrives();
                            foreach (DriveInfo drive in drivers)
                            {
                                if (drive.DriveType == DriveType.Removable)
                                {
                                    _ucDownLoadPlayProgram.Import(drive.Name);
                                    break;
                                }
                            }
                            break;
                        // 0x8004 is the device-removal event. Any removal cancels the import that
                        // is running, whichever device was removed.
                        case 0x8004:                            //检测到有U盘拔出
                            _ucDownLoadPlayProgram.Cancel();    //将正在导入的任务取消
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine("WndProc 异常：" + ex.Message);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 电子邮件发送完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emailSendCompleteEvent(object sender, AsyncCompletedEventArgs e)
        {
            // When the event is raised on another thread, it is re-sent to the UI thread with
            // Invoke, which waits until the handler has run. On the UI thread, the sending flag is
            // cleared and the sender is disposed and set to null, so another mail can be sent.
            if (this.InvokeRequired == false)
            {
                _bSedingEmail = false;

                if (_mailSender != null)
                {
                    _mailSender.Dispose();
                    _mailSender = null;
                }

                // Errors and cancellations go only to the debug output. Only a successful send is
                // written to the form's log.
                if (e.Error != null)
                {
                    Debug.WriteLine("!!!!!!!!!!!!!!!!!!!邮件发送失败：" + e.Error.Message);
                    Debug.WriteLine("!!!!!!!!!!!!!!!!!!!邮件发送失败：" + e.Error.InnerException);
                }
                else
                {
                    if (e.Cancelled)
                    {
                        Debug.WriteLine("!!!!!!!!!!!!!!!!!!!邮件发送被取消");
                    }
                    else
                    {
                        AddInfoToLog("邮件发送成功");
                        Debug.WriteLine("!!!!!!!!!!!!!!!!!!!邮件发送成功");
                    }
                }
            }
            else
            {
                AsyncCompletedEventHandler handler = new AsyncCompletedEventHandler(emailSendCompleteEvent);
                this.Invoke(handler, new object[] { sender, e });
            }
        }

        /// <summary>
        /// 当屏出现异常时，获取相应的点位与告警内容
        /// </summary>
        /// <param name="point">相应点位的位置信息</param>
        /// <param name="alarmContent">告警内容</param>
        /// <returns></returns>
        private bool GetQueryResultIfExcept(string alarmContent, out string point)
        {
            // Finds the point for an alarm text. Temperature, humidity and power alarms are not
            // looked up: the alarm text itself is returned as the point, with true. If
            // alarmContent is null, Contains throws, and the catch makes the method return false.
            point = string.Empty;
            bool result = false;
            try
            {
                #region 增加对电源、温湿度客显的支持
                if ((alarmContent.Contains("温度")) || alarmContent.Contains("湿度")
                    || alarmContent.Contains("电源"))
                {

                    point = alarmContent;
                    return true;
                }
                #endregion

                // The stored procedure takes the alarm text as @AlarmContent and returns the point
                // fields of the matching alarm.
                SqlParameter[] paras = { new SqlParameter("@AlarmContent", alarmContent) };
                //这里的字段列明要与下面数据表列明对应
                string[] dic = { "SenderIndex", "Port", "ConnectIndex", "ModuleRow", "ModuleCol", "DisplayRow", "DisplayCol", "ExAlarmType" };
                DataSet mySet = new DataSet();
                mySet = SQLHelper.ExecuteDataSet("[dbo].[GetPointByAlarmContent]", paras);
                if (mySet != null)
                {
                    if (mySet.Tables.Count > 0)
                    {
                        if (mySet.Tables[0].Rows.Count > 0)
                        {
                            // The eight columns of the first row are trimmed and joined in the
                            // order of dic, with no separator. For example, SenderIndex "1", Port
                            // "2", ConnectIndex "3" and then five zero fields give "12300000". If
                            // reading a column throws partway through, point keeps the part
                            // already built and the result is false.
                            for (int i = 0; i < dic.Length; i++)
                            {
                                point += mySet.Tables[0].Rows[0][dic[i]].ToString().Trim();
                            }
                            // True only when at least one row came back. Extra rows are ignored.
                            result = true;
                        }//end if (mySet.Tables[0].Rows.Count>0)
                    }//end if (mySet.Tables.Count>0)
                }//end if (mySet != null)




            }
            catch (Exception ex)
            {
                Debug.WriteLine("GetQueryResultIfExcept 出现异常：" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Searches the displays stored under the key "keys" for the scan board whose
        /// "sender-port-connect" key, for example "0-1-5", equals scannerMonitorDataKey. It returns
        /// a 1-based point with X = row + 1 and Y = col + 1, so a match at column 2, row 0 gives
        /// (1, 3). A missing key throws KeyNotFoundException, and the catch then returns false.
        /// </summary>
        private bool GetPosition(Dictionary<string, List<ILEDDisplayInfo>> ledInfoDic, string keys, string scannerMonitorDataKey, out Point p)
        {
            p = new Point(0, 0);
            try
            {
                for (int k = 0; k < ledInfoDic.Count; k++)  //增加对调联卡的支持
                {
                    for (int i = 0; i < ledInfoDic[keys].Count; i++)
                    {
                        ILEDDisplayInfo ledDisplayInfo = ledInfoDic[keys][i];
                        // Only the simple and standard display types are searched. Any other kind
                        // of display in the list is passed over.
                        if (ledDisplayInfo is SimpleLEDDisplayInfo)
                        {
                            SimpleLEDDisplayInfo m_SimpleLEDDisplayInfo = ledDisplayInfo as SimpleLEDDisplayInfo;

                            for (int col = 0; col < m_SimpleLEDDisplayInfo.ScanBdCols; col++)
                            {
                                for (int row = 0; row < m_SimpleLEDDisplayInfo.ScanBdRows; row++)
                                {
                                    ScanBoardRegionInfo m_ScanBoardRegionInfo = m_SimpleLEDDisplayInfo[col, row];
                                    string dataKey = m_ScanBoardRegionInfo.SenderIndex + "-" + m_ScanBoardRegionInfo.PortIndex + "-" + m_ScanBoardRegionInfo.ConnectIndex;
                                    if (scannerMonitorDataKey == dataKey)
                                    {
                                        p = new Point(row + 1, col + 1);
                                        return true;
                                    }
                                }
                            }
                        }
                        if (ledDisplayInfo is StandardLEDDisplayInfo)
                        {
                            StandardLEDDisplayInfo m_StandardLEDDisplayInfo = ledDisplayInfo as StandardLEDDisplayInfo;

                            for (int col = 0; col < m_StandardLEDDisplayInfo.ScanBoardCols; col++)
                            {
                                for (int row = 0; row < m_StandardLEDDisplayInfo.ScanBoardRows; row++)
                                {
                                    ScanBoardRegionInfo m_ScanBoardRegionInfo = m_StandardLEDDisplayInfo[col, row];
                                    string dataKey = m_ScanBoardRegionInfo.SenderIndex + "-" + m_ScanBoardRegionInfo.PortIndex + "-" + m_ScanBoardRegionInfo.ConnectIndex;
                                    if (scannerMonitorDataKey == dataKey)
                                    {
                                        p = new Point(row + 1, col + 1);
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        //判断是否需要发送温湿度邮件
        private bool IsTemperatureHumidity(List<AlarmInfo> alInfoList, MonitorAlarmConfigInfo alarmPara)
        {
            // Returns true as soon as any alarm is not one of the four temperature or humidity
            // types, whether entering or leaving the alarm state. Otherwise it counts the humidity
            // alarms and the temperature alarms separately.
            int humidity = 0;
            int temperature = 0;
            for (int k = 0; k < alInfoList.Count; k++)
            {
                if (alInfoList[k].Type != AlarmTypes.bwatemp_h && alInfoList[k].Type != AlarmTypes.bwatemp_h_exit && alInfoList[k].Type != AlarmTypes.bwahumidity_t && alInfoList[k].Type != AlarmTypes.bwahumidity_t_exit)
                {
                    return true;
                }
                if (alInfoList[k].Type == AlarmTypes.bwahumidity_t || alInfoList[k].Type == AlarmTypes.bwahumidity_t_exit)
                {
                    humidity++;
                }
                if (alInfoList[k].Type == AlarmTypes.bwatemp_h || alInfoList[k].Type == AlarmTypes.bwatemp_h_exit)
                {
                    temperature++;
                }
            }
            // Returns false only when both counts are below their configured AlarmCount. For
            // example, 1 humidity alarm against a limit of 2 and 3 temperature alarms against a
            // limit of 3 gives true, because 3 is not below 3. An empty list gives both counts as
            // 0, and so returns false unless a limit is 0 or less.
            if (humidity < alarmPara.HumidityAlarm.AlarmCount && temperature < alarmPara.TempeAlarm.AlarmCount)
            {
                return false;
            }
            return true;

        }
        /// <summary>
        /// 没有Led屏数据时，获取发送卡的连接状态
        /// </summary>
        /// <param name="dicSenderInfo">发送卡字典集合</param>
        /// <param name="dicSendIndexdic">返回发送卡最大索引,供执行卡拼装之用。发送卡索引如果不连续，那么拼装执行卡或许会导后面的执行卡与前面的执行卡重复，
        /// 导致发送卡最小索引为0的时候没有执行卡。安装时确保发送卡索引是联系的。</param>
        /// <param name="comportNumScanMonitorDicDic">回传线程返回的发送卡信息函字典</param>
        /// <returns></returns>
        private bool GetSendingCardStatus(Dictionary<string, int> dicSenderInfo, Dictionary<string, Dictionary<string, ScannerMonitorData>> comportNumScanMonitorDicDic, out Dictionary<string, int> dicSendIndexdic)
        {
            // For each com-port key, finds the highest SenderIndex among that port's scanner data
            // and stores that index plus one. For example, indices 0 and 2 give 3, which counts
            // indices as starting from 0. A port with no scanner data gets no entry, and
            // maxSenderIndex is reset to -1 before the next port. The method always returns true.
            int maxSenderIndex = -1;
            dicSendIndexdic = new Dictionary<string, int>();

            List<byte> comportlist = new List<byte>();
            foreach (string comNum in comportNumScanMonitorDicDic.Keys)
            {
                foreach (string scanmonitordataKey in comportNumScanMonitorDicDic[comNum].Keys)
                {
                    if (comportNumScanMonitorDicDic[comNum][scanmonitordataKey].SBRegionInfo.SenderIndex > maxSenderIndex)
                    {
                        maxSenderIndex = comportNumScanMonitorDicDic[comNum][scanmonitordataKey].SBRegionInfo.SenderIndex;
                    }
                }
                if (maxSenderIndex != -1)
                {
                    dicSendIndexdic.Add(comNum, maxSenderIndex + 1);
                }
                maxSenderIndex = -1;
            }
            return true;
        }
        /// <summary>
        /// Reads the LED screen info file and parses it into physical display info. With the
        /// Moonbase controller it returns false at once and leaves the output null.
        /// </summary>
        private bool GetScreenInfo(out List<PhysicalDisplayInfo> physicalDisplayInfo)
        {
            physicalDisplayInfo = null;

            if (_sysData.HwController == (byte)HwController.Moonbase)
            {
                return false;
            }


            string screenInfoFilePath = _iHwHelper.LedScreenInfoName;
            if (screenInfoFilePath == null || !File.Exists(screenInfoFilePath))
            {
                AddInfoToLog(LogRowHead('@') + "ThirdLedDisplayInfoCompression屏体信息文件不存在");
                return false;
            }

            // The file is zipped to ZipScreenInfoFilePath and read back. Its bytes are turned into
            // a hex string and then back into the same bytes, so the length written to the log is
            // twice the byte count. The bytes are then unzipped in memory before being parsed.
            if (_zipFile.ZipFiles(screenInfoFilePath, ZipScreenInfoFilePath))
            {
                string result = "";
                using (FileStream fs = File.OpenRead(ZipScreenInfoFilePath))
                {
                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length); result = Converts.ByteArrayToHexStringWithoutBlank(bytes);
                    AddInfoToLog(LogRowHead(' ') + "屏体信息数据长度：" + result.Length);
                }
                byte[] intputByte = Converts.HexStringWithoutBlankToByteArray(result);
                Nova.Zip.ZipFile zip = new Nova.Zip.ZipFile();
                byte[] outputByte;
                // A failed unzip returns false, with the output still null.
                if (!zip.UnZipBytes(intputByte, out outputByte))
                {
                    return false;
                }

                return ThirdLedDisplayInfoCompression.LedDisPlayInfoExtraction(out physicalDisplayInfo, outputByte);
            }
            return false;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer-created components when the form is disposed explicitly, and then
        /// runs the base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
