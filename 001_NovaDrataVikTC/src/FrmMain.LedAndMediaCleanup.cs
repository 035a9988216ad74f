/*
 * Decides what this device does for several remote commands and for local maintenance, and builds
 * the data for each reply. It turns emergency-message settings into player notifications,
 * answering commands for screen info, resolution, software version and LED power or display mode.
 * Most command handlers reply through RecordReplyCmd and then call DeleteUnPeriodicCmd, or
 * reschedule the command through IsCmdCanRetry and SetFailCmdNextExecuteTime. The power and
 * display-mode paths give their final reply later, from hardware completion events, which find the
 * command in args.UserToken. A timer that fires around midnight removes old program folders,
 * playlists and downloaded media, but keeps anything the current or emergency playlists still use.
 * Camera settings from the camera control are copied into _sysData and reported back as a demand
 * type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Nova.DrataVik.Common;
using Nova.Xml.Files;
using static Nova.Xml.XmlFile;
using System.Diagnostics.Contracts;
using Nova.DrataVik.TC;
using Nova.Hardware;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class FrmMain : Form
    {
        private void SetSingleLineMsgProperty(EmergencyMsgSingleLine msgSingleLineClass,
            out Studio.Player.NotificationInfo notificationInfo)
        {
            notificationInfo = null;
            // Builds a scrolling single-line text media item from the emergency message, then
            // wraps it in a NotificationInfo that sets where and how often it plays.
            Nova.MediaItem.SingleLineCharacterMedia mediaItem = new Nova.MediaItem.SingleLineCharacterMedia();
            mediaItem.BackColor = new Nova.Xml.Serialization.SerializebleColor(msgSingleLineClass.MsgBackColor);
            mediaItem.InEffectSpeed = msgSingleLineClass.InEffectSpeed;
            mediaItem.InEffectType = (int)msgSingleLineClass.InEffectType;
            mediaItem.IsHasInEffect = msgSingleLineClass.IsHasInEffect;
            mediaItem.IsHasOutEffect = msgSingleLineClass.IsHasOutEffect;
            mediaItem.IsTransparent = msgSingleLineClass.IsBackColorTransparent;
            mediaItem.Name = "SingleLineEmergencyMsg";
            mediaItem.OutEffectSpeed = msgSingleLineClass.OutEffectSpeed;
            mediaItem.OutEffectType = (int)msgSingleLineClass.OutEffectType;
            // StaySeconds becomes a TimeSpan of whole seconds, so a value of 10 gives a play
            // duration of 00:00:10.
            mediaItem.PlayDuration = new Nova.Xml.Serialization.SerializebleTimeSpan(new TimeSpan(0, 0, msgSingleLineClass.StaySeconds));
            mediaItem.TextFont = new Nova.Xml.Serialization.SerializableFont(msgSingleLineClass.MsgFont);
            mediaItem.TextFontColor = new Nova.Xml.Serialization.SerializebleColor(msgSingleLineClass.MsgFrontColor);
            string[] strs = { "\n" };
            // StringSplitOptions.None keeps empty entries, so "a\n\nb" becomes three lines: "a",
            // "" and "b".
            string[] textArray = msgSingleLineClass.MsgText.Split(strs, StringSplitOptions.None);
            mediaItem.Text = textArray;

            //区域
            if (msgSingleLineClass.PlayMode == Nova.DrataVik.PlayModeEnum.loop)
            {
                // Only PlayModeEnum.loop maps to LoopPlay. Every other play mode falls through to
                // the else branch and uses CyclePlay. Both branches pass the same cycle count,
                // time span, region and location.
                notificationInfo = new Studio.Player.NotificationInfo(mediaItem,
                                                                    GetPlayRegion(msgSingleLineClass),
                                                                    Studio.Player.NotificationPlayModeType.LoopPlay,
                                                                    msgSingleLineClass.CycleCount,
                                                                    msgSingleLineClass.MsgPlayTimeSpan,
                                                                    GetNotificationLocationType(msgSingleLineClass));
            }
            else
            {
                notificationInfo = new Studio.Player.NotificationInfo(mediaItem,
                                                                    GetPlayRegion(msgSingleLineClass),
                                                                        Studio.Player.NotificationPlayModeType.CyclePlay,
                                                                        msgSingleLineClass.CycleCount,
                                                                        msgSingleLineClass.MsgPlayTimeSpan,
                                                                        GetNotificationLocationType(msgSingleLineClass));
            }
        }

        private void SetStaticMsgProperty(EmergencyMsgStatic staticClass,
            out Studio.Player.NotificationInfo notificationInfo)
        {
            notificationInfo = null;
            // Static text has no in or out effect, so only alignment, row spacing and character
            // spacing are set in addition to the shared colour and font fields.
            Nova.MediaItem.StaticCharacterMedia mediaItem = new Nova.MediaItem.StaticCharacterMedia();
            mediaItem.AlignType = staticClass.TextAlignmentType;
            mediaItem.BackColor = new Nova.Xml.Serialization.SerializebleColor(staticClass.MsgBackColor);
            mediaItem.IsTransparent = staticClass.IsBackColorTransparent;
            mediaItem.Name = "StaticEmergencyMsg";
            // Here the media's play duration is MsgPlayTimeSpan itself, which is also the time
            // span passed to the notification below.
            mediaItem.PlayDuration = new Nova.Xml.Serialization.SerializebleTimeSpan(staticClass.MsgPlayTimeSpan);
            mediaItem.RowInteval = staticClass.RowInterval;
            string[] strs = { "\n" };
            string[] textArray = staticClass.MsgText.Split(strs, StringSplitOptions.None);
            mediaItem.Text = textArray;
            mediaItem.TextFont = new Nova.Xml.Serialization.SerializableFont(staticClass.MsgFont);
            mediaItem.TextFontColor = new Nova.Xml.Serialization.SerializebleColor(staticClass.MsgFrontColor);
            mediaItem.TextInterval = staticClass.CharInterval;

            //区域
            notificationInfo = new Studio.Player.NotificationInfo(mediaItem,
                                                                GetPlayRegion(staticClass),
                                                                Studio.Player.NotificationPlayModeType.CyclePlay,
                                                                0,
                                                                staticClass.MsgPlayTimeSpan,
                                                                GetNotificationLocationType(staticClass));
        }

        /// <summary>
        /// 获取插播消息的位置类型
        /// </summary>
        private Studio.Player.NotificationLocationType GetNotificationLocationType(Nova.DrataVik.EmergencyMsgBase emMsgBase)
        {
            // Starts at UnSupport so that any position not matched below returns that value.
            Studio.Player.NotificationLocationType notificationType = Studio.Player.NotificationLocationType.UnSupport;
            switch (emMsgBase.MsgPosition)
            {
                case Nova.DrataVik.MsgPositonEnum.topScreen:
                    notificationType = Studio.Player.NotificationLocationType.TopScreen;
                    return notificationType;
                case Nova.DrataVik.MsgPositonEnum.fullScreen:
                    notificationType = Studio.Player.NotificationLocationType.FullScreen;
                    return notificationType;
                case Nova.DrataVik.MsgPositonEnum.bottomScreen:
                    notificationType = Studio.Player.NotificationLocationType.BottomScreen;
                    return notificationType;
                default:
                    return notificationType;
            }
        }

        /// <summary>
        /// 获取消息播出区域
        /// </summary>
        private Rectangle GetPlayRegion(Nova.DrataVik.EmergencyMsgBase emMsgBase)
        {
            // The region always starts at X = 0 and spans the full width of the first screen in
            // ScreenList. Other screens are not considered.
            Rectangle msgRectangle = new Rectangle();
            msgRectangle.X = 0;
            msgRectangle.Width = _sysData.ScreenList[0].Width;
            switch (emMsgBase.MsgPosition)
            {
                case Nova.DrataVik.MsgPositonEnum.topScreen:
                    // For topScreen the strip sits at Y = screen height minus MsgHeight. For
                    // example, a 1080-pixel-high screen with MsgHeight 64 gives Y = 1016 and
                    // Height = 64.
                    msgRectangle.Y = _sysData.ScreenList[0].Height - emMsgBase.MsgHeight;
                    msgRectangle.Height = emMsgBase.MsgHeight;

                    break;
                case Nova.DrataVik.MsgPositonEnum.fullScreen:
                    // fullScreen covers the whole first screen. A 1920x1080 screen gives the
                    // rectangle (0, 0, 1920, 1080).
                    msgRectangle.Y = 0;
                    msgRectangle.Height = _sysData.ScreenList[0].Height;

                    break;
                case Nova.DrataVik.MsgPositonEnum.bottomScreen:
                    // bottomScreen puts the strip at Y = 0 with height MsgHeight. Positions not
                    // listed leave Y and Height at 0.
                    msgRectangle.Y = 0;
                    msgRectangle.Height = emMsgBase.MsgHeight;

                    break;
            }
            return msgRectangle;
        }

        /// <summary>
        /// 开始播放插播消息
        /// </summary>
        /// <param name="notificationInfo">插播消息属性</param>
        private bool StartPlayNotification(Studio.Player.NotificationInfo notificationInfo)
        {
            // With no player helper there is nothing to play on, so the call returns false instead
            // of throwing.
            if (_playHelper == null)
            {
                return false;
            }
            // Passes 0 as the first argument and returns the player's own success flag.
            return _playHelper.StartPlayNotification(0, notificationInfo);
        }

        /// <summary>
        /// 读取lec亮灯信息
        /// </summary>
        /// <param name="cmd"></param>
        private void ReadLedInfo(Nova.DrataVik.MarsSite.RequestCommand cmd)
        {
            // Moves the next monitor upload time to now and saves the config before anything else,
            // so this happens even on the early-return paths.
            _sysData.NextUploadMonitorTime = DateTime.Now;
            this.SaveSysConfigData();

            Nova.DrataVik.MarsSite.ReplyCommand replyCmd = null;

            // The second controller type has no screen info file. The command is answered
            // NotSupport at once and removed, with no retry.
            if (_sysData.HwController == (int)HwControllerType.SecondHwController)
            {
                this.AddInfoToLog(LogRowHead('@') + "当前为N200控制系统，屏体信息不存在");
                replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, Nova.DrataVik.Common.CmdResInfo.NotSupport, "");
                this.RecordReplyCmd(replyCmd);
                this.DeleteUnPeriodicCmd(cmd);
                return;
            }

            string fileName = _iHwHelper.LedScreenInfoName;

            //文件不存在
            if (fileName == null || !File.Exists(fileName))
            {
                // Starts an asynchronous fetch of the screen info, so a later retry of this
                // command may find the file.
                _iHwHelper.BeginGetScreenInfo();

                // 日志信息
                Debug.WriteLine(DebugInfoHead + "屏体信息文件不存在：" + fileName);
                this.AddInfoToLog(LogRowHead('@') + "屏体信息文件不存在");

                //判断命令是否过时
                if (IsCmdCanRetry(cmd, _sysData.CmdRetryInterval * 60))
                {
                    SetFailCmdNextExecuteTime(cmd, "", _sysData.CmdRetryInterval * 60);
                    return;
                }
                else
                {
                    //回复命令
                    replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, Nova.DrataVik.Common.CmdResInfo.NotSupport, "");
                }
            }
            else
            {
                Debug.WriteLine(DebugInfoHead + "屏体信息文件存在：" + fileName);

                // 从文件中读取数据并压缩
                string lineData = "";
                string md5Code = "";
                using (FileStream stream = File.OpenRead(fileName))
                {
                    // Reads the whole file into one buffer of stream.Length bytes and compresses
                    // it into a text string. That string becomes the reply payload.
                    byte[] bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    lineData = Nova.Zip.CompressionText.Compress(bytes, Encoding.UTF8);

                    //计算MD5码
                    Nova.Algorithms.CheckCodes.MD5Helper.CreateMD5(Encoding.UTF8.GetBytes(lineData), 0, Encoding.UTF8.GetBytes(lineData).Length, ref md5Code);
                    // The MD5 is computed over the UTF-8 bytes of the compressed text, not the raw
                    // file. It is saved only when it differs from the stored value, which avoids a
                    // config write on every request.
                    if (_sysData.LedScreenInfoMD5Code != md5Code)
                    {
                        _sysData.LedScreenInfoMD5Code = md5Code;
                        this.SaveSysConfigData();
                    }

                    this.AddInfoToLog(LogRowHead(' ') + "屏体信息数据长度：" + lineData.Length.ToString());
                    Debug.WriteLine(DebugInfoHead + "屏体信息数据长度：" + lineData.Length.ToString());
                    replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, Nova.DrataVik.Common.CmdResInfo.Success, lineData);
                }
            }

            // Both the success path and the retries-exhausted path reach this point, so each of
            // them records one reply and removes the command.
            this.RecordReplyCmd(replyCmd);
            this.DeleteUnPeriodicCmd(cmd);
        }

        /// <summary>
        /// 获取分辨率信息
        /// </summary>
        /// <param name="resolutionInfo"></param>
        private void GetResolutionInfo(out string resolutionInfo)
        {
            resolutionInfo = "";
            Nova.DrataVik.TC.ScrResolutionReplyData resolutionData = new Nova.DrataVik.TC.ScrResolutionReplyData();

            // Adds one entry per configured screen, in ScreenList order, with its X, Y, Width and
            // Height. The entries are then serialized to XML as the reply text.
            for (int i = 0; i < _sysData.ScreenList.Count; i++)
            {
                resolutionData.AddScreenInfo(_sysData.ScreenList[i].X, _sysData.ScreenList[i].Y, _sysData.ScreenList[i].Width, _sysData.ScreenList[i].Height);
            }

            resolutionInfo = resolutionData.GetXmlString();
        }

        /// <summary>
        /// 读取分辨率信息
        /// </summary>
        private void ReadScrResolution(Nova.DrataVik.MarsSite.RequestCommand cmd)
        {
            //获取分辨率信息
            string resolutionInfo = "";
            // This handler always replies Success and has no retry path.
            GetResolutionInfo(out resolutionInfo);

            //回复命令
            Nova.DrataVik.MarsSite.ReplyCommand replyCmd;
            replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, Nova.DrataVik.Common.CmdResInfo.Success, resolutionInfo);

            this.RecordReplyCmd(replyCmd);
            this.DeleteUnPeriodicCmd(cmd);
        }

        /// <summary>
        /// 获取软件版本
        /// </summary>
        /// <param name="ver"></param>
        private void GetSoftwareVer(out string ver)
        {
            ver = "";
            string ver_mars = Application.ProductVersion;
            string ver_loopx = "";
            AssemblyName assem;
            // Controller type 1 reads its version from ServerPath and other controllers read it
            // from MarsServerFileName. Without that server program the controller part is empty.
            string serverFile = _sysData.HwController == (int)HwControllerType.SecondHwController ? this.ServerPath : this.MarsServerFileName;
            if (File.Exists(serverFile))
            {
                assem = AssemblyName.GetAssemblyName(serverFile);
                ver_loopx = assem.Version.ToString();
            }
            // The result has the form "t" + this application's ProductVersion + "+l" + the server
            // assembly version.
            ver = "t" + ver_mars + "+l" + ver_loopx;
        }

        /// <summary>
        /// 读取软件版本
        /// </summary>
        private void ReadSoftwareVersion(Nova.DrataVik.MarsSite.RequestCommand cmd)
        {
            string ver;
            GetSoftwareVer(out ver);
            Nova.DrataVik.MarsSite.ReplyCommand replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, Nova.DrataVik.Common.CmdResInfo.Success, ver);
            this.RecordReplyCmd(replyCmd);
            this.DeleteUnPeriodicCmd(cmd);
        }

        /// <summary>
        /// Set timer interval
        /// </summary>
        private void SetClearMediaTimerInterval()
        {
            // Works out the time left until the next local midnight. At 22:15:00 that is 1 h 45
            // min, which sets an Interval of 6,300,000 ms.
            DateTime now = DateTime.Now;
            DateTime nextday = now.AddDays(1);
            DateTime nextTime = new DateTime(nextday.Year, nextday.Month, nextday.Day, 0, 0, 0);
            TimeSpan interval = nextTime - now;

            Debug.WriteLine(DebugInfoHead + "将timer_clearMedia的间隔设为：" + interval.ToString());

            timer_clearMedia.Interval = (int)interval.TotalMilliseconds;
        }

        private void timer_clearMedia_Tick(object sender, EventArgs e)
        {
            // The interval is reset to the next midnight first. The branches below can then
            // shorten it to a 30-minute retry (1,800,000 ms) when cleanup is skipped.
            SetClearMediaTimerInterval();
            //如果正在下载，则下次再清理
            if ((_ucDownLoadPlaylist != null && _ucDownLoadPlaylist.IsDownLoading) || (_ucDownLoadPlayProgram != null && _ucDownLoadPlayProgram.IsDownLoading))
            {
                // A playlist or program download is running. Cleanup waits 30 minutes so it does
                // not delete files that are being written.
                timer_clearMedia.Interval = 1800000;
            }
            else
            {
                //清理媒体
                if (!ClealLocalFiles(_sysData.ClearMediaType))
                {
                    // ClealLocalFiles returns false only when it finds a download running, so this
                    // is the same 30-minute retry as above.
                    timer_clearMedia.Interval = 1800000;
                }
            }
        }

        /// <summary>
        /// 获取可删除的回收文件夹
        /// </summary>
        private void GetCanDeletePlayProgramDir(out List<string> playProgramDirList)
        {
            playProgramDirList = new List<string>();
            // With no destination directory configured, the list is returned empty and no program
            // folders are removed.
            if (_listDestDir == null || _listDestDir == "")
            {
                return;
            }
            DirectoryInfo di = new DirectoryInfo(this._listDestDir);
            DirectoryInfo[] dirs = di.GetDirectories();
            string curPlayingDir = "";
            // A null or empty current playlist path leaves curPlayingDir as "", which matches no
            // directory.
            if (_sysData.CurrentPlayingListPath != "" && _sysData.CurrentPlayingListPath != null)
            {
                curPlayingDir = Path.GetDirectoryName(this._sysData.CurrentPlayingListPath);
            }

            foreach (DirectoryInfo dir in dirs)
            {
                // Two subdirectories are always kept: the folder that holds the currently playing
                // list, and PlayListDestDir. The comparison is an exact string match on full
                // paths.
                if (dir.FullName == curPlayingDir || dir.FullName == this.PlayListDestDir)
                {
                    continue;
                }

                playProgramDirList.Add(dir.FullName);
            }

            return;
        }

        /// <summary>
        /// 获取防删除的playlist列表
        /// </summary>
        /// <param name="playFileList"></param>
        /// <param name="canNotDeleteMediaList"></param>
        private void GetPlayListList(out List<string> playFileList, out List<string> canNotDeleteMediaList)
        {

            playFileList = new List<string>();
            List<string> mediaList;
            canNotDeleteMediaList = new List<string>();

            //播放列表
            string[] playList = Directory.GetFiles(this.PlayListDestDir, PlayListFilter);

            Nova.DrataVik.PlayListParser playParser;
            bool readResult = false;

            //插播列表
            List<Nova.DrataVik.EmergencyModel> emMsgList = null;
            // Loads the emergency (insert-play) list. Its PlayPath values are compared with each
            // playlist's full path below.
            Nova.DrataVik.EmergencyPlayParser emfile = new EmergencyPlayParser(this.EmergenctPlayListFile, XmlFileFlag.Read, out readResult);
            emfile.GetEmergencyList(ref emMsgList);

            bool canDelete = true;

            //获取插播列表
            foreach (string plname in playList)
            {
                foreach (Nova.DrataVik.EmergencyModel model in emMsgList)
                {
                    // A playlist referred to by an emergency entry is left off playFileList. The
                    // media it lists are added to canNotDeleteMediaList.
                    if (plname == model.PlayPath)
                    {
                        //排除插播列表的播放列表
                        canDelete = false;

                        //加入插播列表
                        playParser = new Nova.DrataVik.PlayListParser(plname, out readResult);
                        if (!readResult)
                        {
                            // If the playlist cannot be parsed, canDelete is already false. The
                            // file is still kept, but none of its media are protected.
                            break;
                        }
                        if (!playParser.GetAllMediaList(out mediaList))
                        {
                            break;
                        }
                        //第一个是插播列表，将第一项的状态设为全保护
                        foreach (string mdPath in mediaList)
                        {
                            // Protected media paths are rebuilt as MediaDownLoadPath plus the bare
                            // file name, so they match the paths that Directory.GetFiles returns
                            // for that folder.
                            canNotDeleteMediaList.Add(Path.Combine(_sysData.MediaDownLoadPath, Path.GetFileName(mdPath)));
                        }

                        break;
                    }
                }

                // Resets the flag for the next playlist and skips adding this one to the deletable
                // list.
                if (!canDelete)
                {
                    canDelete = true;
                    continue;
                }

                playFileList.Add(plname);
            }
        }

        private bool FindFileMD5FromFileList(string[] md5FileList, string fileName, out List<string> md5FileNameList)
        {
            md5FileNameList = new List<string>();

            // Returns false only for a null or empty list. Otherwise it returns true, even when
            // nothing matched.
            if (md5FileList == null || md5FileList.Length == 0)
            {
                return false;
            }

            string curName;
            for (int i = 0; i < md5FileList.Length; i++)
            {
                // A name matches only if it is strictly longer than fileName and starts with it.
                // With fileName "a.mp4", "a.mp4.md5" matches, but "a.mp4" itself and "b.mp4.md5"
                // do not.
                if (Path.GetFileName(md5FileList[i]).Length <= fileName.Length)
                {
                    continue;
                }
                curName = Path.GetFileName(md5FileList[i]).Substring(0, fileName.Length);
                if (curName == fileName)
                {
                    md5FileNameList.Add(md5FileList[i]);
                }
            }

            return true;
        }

        /// <summary>
        /// 获取媒体防删除列表
        /// </summary>
        /// <param name="canNotDeleteMediaListByPlayList"></param>
        /// <param name="canNotDeleteMediaList"></param>
        private void GetCanNotDeleteMediaList(List<string> canNotDeleteMediaListByPlayList, out List<string> canNotDeleteMediaList, out List<string> canNotDeleteMediaMD5List)
        {
            canNotDeleteMediaList = new List<string>();
            canNotDeleteMediaMD5List = new List<string>();

            // playlist的媒体保护列表
            foreach (string fpath in canNotDeleteMediaListByPlayList)
            {
                canNotDeleteMediaList.Add(fpath);
            }

            bool readSucceed = false;
            // If the current playing list cannot be loaded, or its file list cannot be read, only
            // the emergency-playlist media stay protected.
            Nova.Xml.Files.PlayProgramXml playFile = new Nova.Xml.Files.PlayProgramXml(this._sysData.CurrentPlayingListPath, XmlFileFlag.Load, ref readSucceed);

            if (!readSucceed)
            {
                //读取失败
                return;
            }

            List<string> playList;
            //獲取palyist中的媒體保護列表
            if (!playFile.GetAllFileListInPlaylist(out playList))
            {
                return;
            }

            foreach (string playpath in playList)
            {
                // Each file used by the current program is protected as MediaDownLoadPath plus its
                // file name. This is the same path form used for the emergency media.
                canNotDeleteMediaList.Add(Path.Combine(_sysData.MediaDownLoadPath, Path.GetFileName(playpath)));
            }
        }

        /// <summary>
        /// 是否可以删除
        /// </summary>
        /// <returns></returns>
        private bool IsCanDelete(string path, bool isDir, ClearMediaTypes clearType)
        {
            DateTime writeTime;
            // Uses the later of last-write and creation time. A file copied into place can keep an
            // older write time but get a new creation time, and that still counts as recent.
            if (isDir)
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                writeTime = dir.LastWriteTime;
                if (dir.LastWriteTime < dir.CreationTime)
                {
                    writeTime = dir.CreationTime;
                }
            }
            else
            {
                FileInfo info;
                info = new FileInfo(path);
                writeTime = info.LastWriteTime;
                if (info.LastWriteTime < info.CreationTime)
                {
                    writeTime = info.CreationTime;
                }
            }

            // The cutoff starts at today's midnight and is moved back by the configured period.
            // For oneWeek, something last touched 8 days ago is deletable and something touched 6
            // days ago is not. Any clear type not listed keeps today's midnight as the cutoff.
            DateTime now = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            switch (clearType)
            {
                case ClearMediaTypes.oneDay:
                    now = now.AddDays(-1);
                    break;
                case ClearMediaTypes.oneMonthe:
                    now = now.AddMonths(-1);
                    break;
                case ClearMediaTypes.oneWeek:
                    now = now.AddDays(-7);
                    break;
                case ClearMediaTypes.threeDay:
                    now = now.AddDays(-3);
                    break;
                case ClearMediaTypes.threeMonth:
                    now = now.AddMonths(-3);
                    break;
                case ClearMediaTypes.twoMonthe:
                    now = now.AddMonths(-2);
                    break;
            }
            // Only items strictly older than the cutoff may be deleted.
            if (writeTime < now)
            {
                return true;
            }
            return false;
        }




        /// <summary>
        /// 清理本地节目和媒体
        /// </summary>
        private bool ClealLocalFiles(ClearMediaTypes clearType)
        {
            #region 获取回收的文件夹

            // Works in three stages: gather the candidates and the protected media, check for a
            // running download, then delete program folders, playlists and unprotected media, in
            // that order.
            List<string> playProgramDirList;

            //获取可删除的回收的playprogram列表
            GetCanDeletePlayProgramDir(out playProgramDirList);
            #endregion

            #region 获取playlist列表
            List<string> playListList;
            List<string> canNotDeleteMediaListByPlayList;
            //獲取playlist列表
            GetPlayListList(out playListList, out canNotDeleteMediaListByPlayList);

            #endregion

            #region 获取被保护的媒体列表

            List<string> canNotDeleteMediaList;
            List<string> canNotDeleteMediaMD5List;
            GetCanNotDeleteMediaList(canNotDeleteMediaListByPlayList, out canNotDeleteMediaList, out canNotDeleteMediaMD5List);

            List<string> protectedMediaList = new List<string>();
            // This snapshot of the media folder is taken before the download check and before any
            // playlists are deleted.
            string[] mdPath = Directory.GetFiles(_sysData.MediaDownLoadPath);

            //加入防删除列表
            protectedMediaList.AddRange(canNotDeleteMediaList);

            #endregion

            #region 根据获取到的列表，执行清理

            //已经在下载，不能删除，一下次timer到的时候再清理
            if ((_ucDownLoadPlaylist != null && _ucDownLoadPlaylist.IsDownLoading) || (_ucDownLoadPlayProgram != null && _ucDownLoadPlayProgram.IsDownLoading))
            {
                // The download check is repeated here because the candidate lists took time to
                // build. Returning false makes the timer retry in 30 minutes.
                return false;
            }

            foreach (string removeDir in playProgramDirList)
            {
                //不可删除
                if (!IsCanDelete(removeDir, true, clearType))
                {
                    continue;
                }

                // Delete errors, such as a locked file, are swallowed so that one failure does not
                // stop the rest of the cleanup.
                try
                {
                    Directory.Delete(removeDir, true);
                }
                catch
                {
                }
            }

            foreach (string playlist in playListList)
            {
                //不可删除
                if (!IsCanDelete(playlist, false, clearType))
                {
                    continue;
                }

                try
                {
                    File.Delete(playlist);
                }
                catch
                {
                }
            }

            // isFinded is used inverted: it is set to false when the file is in the protected
            // list, then reset to true before the next file.
            bool isFinded = true;
            foreach (string mdfile in mdPath)
            {
                foreach (string protectedPath in protectedMediaList)
                {
                    // Matching is an exact string comparison with the protected paths, so both
                    // sides must use the same folder path form.
                    if (mdfile != protectedPath)
                    {
                        continue;
                    }

                    //防删除列表中能找到
                    isFinded = false;
                }

                if (!isFinded)
                {
                    //防删除列表中能找到
                    isFinded = true;
                    continue;
                }

                try
                {
                    //不可删除
                    if (!IsCanDelete(mdfile, false, clearType))
                    {
                        continue;
                    }

                    File.Delete(mdfile);
                }
                catch
                {

                }
            }
            #endregion
            // Returns true whenever the download check passed, even if some deletes failed.
            return true;
        }

        private void SwitchLed(Nova.DrataVik.MarsSite.RequestCommand cmd)
        {
            try
            {
                //亮灭灯没有初始化成功
                if (_iHwHelper == null || _connectEquipProxyResult != (int)DetectPointFailInfo.ConnectToEquipSucceed)
                {
                    CheckIfCanRetry(cmd, "", 5);
                    return;
                }
                // Another command of the same type is still running. This one is passed to the
                // retry check with an ExecutingSameTypeCmd reason.
                if (this.IsExecutingSameTypeCmd(cmd))
                {
                    CheckIfCanRetry(cmd, CmdResInfo.ExecutingSameTypeCmd.ToString(), 5);
                    return;
                }

                Nova.DrataVik.MarsSite.ReplyCommand replyCmd = null;

                // The SecondHwHelper path does not switch power. It replies Failed, carrying the
                // last saved switchLed value.
                if (_iHwHelper is SecondHwHelper)
                {
                    replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, Nova.DrataVik.Common.CmdResInfo.Failed, _sysData.switchLed);
                    this.RecordReplyCmd(replyCmd);
                    this.DeleteUnPeriodicCmd(cmd);

                    return;
                }

                //调用设置断上电
                this.PLCControl(cmd);
            }
            catch (Exception e)
            {
                Debug.WriteLine("SwitchLed 异常:" + e.Message);
                Nova.DrataVik.MarsSite.ReplyCommand cmdReply = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId,
                    Nova.DrataVik.Common.CmdResInfo.Failed, _sysData.switchLed);
                this.RecordReplyCmd(cmdReply);
                this.DeleteUnPeriodicCmd(cmd);
            }
        }

        /// <summary>
        /// 断上电参数是否有效
        /// </summary>
        private bool IsSwitchLedParaValid(Nova.DrataVik.MarsSite.RequestCommand cmd,
            out Nova.DrataVik.Common.SwitchLedType switchType)
        {
            switchType = Nova.DrataVik.Common.SwitchLedType.off;
            try
            {
                // Only the first character of CommandPara is read. A null or empty parameter, or a
                // non-digit first character, throws and is reported as an invalid parameter.
                int type = int.Parse(cmd.CommandPara.Substring(0, 1));
                // The cast does not check that the number is a defined SwitchLedType value.
                switchType = (Nova.DrataVik.Common.SwitchLedType)type;
            }
            catch
            {
                CmdParaInvalid(cmd);
                return false;
            }

            return true;
        }

        private void PLCControl(Nova.DrataVik.MarsSite.RequestCommand cmd)
        {
            string paraString = cmd.CommandPara;
            // The parameter is '+'-separated and starts with the control type. Auto mode is
            // followed by open/close time pairs, for example "<type>+08:00+20:00". Manual mode is
            // followed by numeric operation codes.
            string[] paraSplits = paraString.Split(new char[] { '+' });
            int controlType = int.Parse(paraSplits[0]);     //获得控制类型

            switch ((plcControlType)controlType)
            {
                //自动控制
                case plcControlType.auto:
                    List<Nova.Hardware.PowerOperateTimeStruct> optList = GetAutoControlTimeList(paraSplits);
                    if (optList == null)
                    {
                        //参数无效
                        CmdParaInvalid(cmd);
                        return;
                    }
                    //设置自动控制
                    _iHwHelper.SetScreenPowerAuto(cmd, optList, DateTime.Now);
                    break;
                //手动控制
                case plcControlType.manual:
                    List<SwitchPowerOperateType> opList = GetManualControlOperateList(paraSplits);
                    if (opList == null)
                    {
                        //参数无效
                        CmdParaInvalid(cmd);
                        return;
                    }
                    //设置手动控制
                    _iHwHelper.SetScreenPowerManual(cmd, opList);
                    break;
            }
        }

        private List<Nova.Hardware.PowerOperateTimeStruct> GetAutoControlTimeList(string[] splits)
        {
            try
            {
                List<Nova.Hardware.PowerOperateTimeStruct> opList = new List<Nova.Hardware.PowerOperateTimeStruct>();
                var totalLen = splits.Length;
                Nova.Hardware.PowerOperateTimeStruct pots = new Nova.Hardware.PowerOperateTimeStruct();
                // Reads entries in pairs from index 1 and skips the close entry with the extra
                // i++. ["t","08:00","20:00"] gives one pair: open 08:00, close 20:00. Because each
                // entry is a bare time, DateTime.Parse gives it the current date.
                for (int i = 1; i < totalLen; i++)
                {
                    pots.OpenTime = DateTime.Parse(splits[i]);
                    pots.CloseTime = DateTime.Parse(splits[i + 1]);
                    opList.Add(pots);
                    i++;
                }
                return opList;
            }
            catch
            {
                // An odd number of time entries makes splits[i + 1] run past the end, and any text
                // that does not parse also throws. Both return null, which the caller reports as
                // an invalid parameter.
                return null;
            }
        }

        private List<SwitchPowerOperateType> GetManualControlOperateList(string[] splits)
        {
            try
            {
                List<SwitchPowerOperateType> opList = new List<SwitchPowerOperateType>();
                int totalLen = splits.Length;
                // Each entry after the control type is parsed as an integer and cast to an
                // operation. A parameter with only the type gives an empty list, not null.
                for (int i = 1; i < totalLen; i++)
                {
                    opList.Add((SwitchPowerOperateType)int.Parse(splits[i]));
                }
                return opList;
            }
            catch
            {
                // Any non-numeric entry throws and returns null, which the caller reports as an
                // invalid parameter.
                return null;
            }
        }

        private void IHwHelper_CompleteSetScreenModeEvent(object sender, Nova.Hardware.CompleteSetScreenModeEventArgs args)
        {
            // The pending command arrives as the event's UserToken. Events without one are
            // ignored, because there is nothing to reply to.
            Nova.DrataVik.MarsSite.RequestCommand cmd = args.UserToken as Nova.DrataVik.MarsSite.RequestCommand;
            if (cmd == null)
            {
                return;
            }

            Nova.DrataVik.MarsSite.ReplyCommand replyCmd = null;

            if (args.IsSetScreenModeSucceed)
            {
                // On success the parameter is saved as the current display mode, and the reply
                // echoes it back.
                _sysData.displayMode = cmd.CommandPara;
                this.SaveSysConfigData();

                replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, CmdResInfo.Success, cmd.CommandPara);
            }
            else
            {
                //判断命令是否过时
                if (IsCmdCanRetry(cmd, 5))
                {
                    SetFailCmdNextExecuteTime(cmd, "", 5);
                    return;
                }
                else
                {
                    //回复命令
                    replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, CmdResInfo.Failed, "");
                }
            }

            this.RecordReplyCmd(replyCmd);
            this.DeleteUnPeriodicCmd(cmd);
        }

        private void IHwHelper_CompletSetScreenPowerEvent(object sender, Nova.Hardware.CompleteSetScreenPowerEventArgs args)
        {
            // mode stays null for any power-control mode other than Auto or Manual. It is only
            // used in the debug line.
            string mode = null;
            switch (args.PowerCtrlMode)
            {
                case ScreenPowerCtrolMode.Auto:
                    mode = "自动控制电源结果：";
                    break;
                case ScreenPowerCtrolMode.Manual:
                    mode = "手动控制电源结果：";
                    break;
            }

            Debug.WriteLine(DebugInfoHead + "进入断上电完毕事件，" + mode + args.IsSetScreenPowerSucceed);
            Nova.DrataVik.MarsSite.RequestCommand cmd = args.UserToken as Nova.DrataVik.MarsSite.RequestCommand;
            if (cmd == null)
            {
                return;
            }

            Nova.DrataVik.MarsSite.ReplyCommand replyCmd = null;

            if (args.IsSetScreenPowerSucceed)
            {
                // Successful power settings are saved as switchLed. SwitchLed replies with this
                // saved value on the SecondHwHelper path and when an exception occurs.
                _sysData.switchLed = cmd.CommandPara;
                this.SaveSysConfigData();

                replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, CmdResInfo.Success, cmd.CommandPara);
            }
            else
            {
                //判断命令是否过时
                if (IsCmdCanRetry(cmd, 5))
                {
                    SetFailCmdNextExecuteTime(cmd, "", 5);
                    return;
                }
                else
                {
                    //回复命令
                    replyCmd = new Nova.DrataVik.MarsSite.ReplyCommand(cmd.CommandId, CmdResInfo.Failed, "");
                }
            }

            this.RecordReplyCmd(replyCmd);
            this.DeleteUnPeriodicCmd(cmd);
        }

        private void UcCameraInfo_CameraInfoChangedEvent(object sender, EventArgs e)
        {
            AddInfoToLog(LogRowHead(' ') + "进入摄像头信息改变事件");
            // Choosing no camera turns capture off and empties the stored camera list, but keeps
            // the list object.
            if (_ucCameraInfo.CameraType == (int)CameraTypeEnum.None)
            {
                this._sysData.CameraCaptureInfo.CameraType = _ucCameraInfo.CameraType;
                this._sysData.CameraCaptureInfo.IsEnableCameraCapture = false;

                if (this._sysData.CameraCaptureInfo.CameraInfoList != null)
                {
                    this._sysData.CameraCaptureInfo.CameraInfoList.Clear();
                }
            }
            else
            {
                this._sysData.CameraCaptureInfo.IsEnableCameraCapture = true;
                this._sysData.CameraCaptureInfo.CameraType = _ucCameraInfo.CameraType;
                // Any other camera type turns capture on and replaces the stored list with copies
                // of what the camera control currently shows.
                this.SetCurrentInfoToInit();
            }

            //修改设备信息
            this.SaveSysConfigData();

            string content = "";
            GetCameraInfo(out content);
            // After saving the config, the new camera info is queued as a CameraInfo demand type,
            // passing false and the content from GetCameraInfo.
            _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.CameraInfo.ToString(),
                                                   false, content);
        }

        private void SetCurrentInfoToInit()
        {
            // The stored list is created if missing, or cleared, so the loop below rebuilds it
            // from scratch and entries are not duplicated.
            if (_sysData.CameraCaptureInfo.CameraInfoList == null)
            {
                _sysData.CameraCaptureInfo.CameraInfoList = new List<Nova.Camera.Common.CameraInfo>();
            }
            else
            {
                _sysData.CameraCaptureInfo.CameraInfoList.Clear();
            }

            for (int i = 0; i < _ucCameraInfo.CurrentCameraInfoList.Count; ++i)
            {
                // The saved camera type decides how each entry is copied. Types not listed add
                // nothing.
                switch ((CameraTypeEnum)this._sysData.CameraCaptureInfo.CameraType)
                {
                    case CameraTypeEnum.YiView:
                        {
                            Nova.Camera.YiView.YiViewIpCameraInfo curCameraInfo = _ucCameraInfo.CurrentCameraInfoList[i] as Nova.Camera.YiView.YiViewIpCameraInfo;
                            // Builds a new YiView info object from the control's entry, so later
                            // changes in the control do not alter the saved settings.
                            Nova.Camera.YiView.YiViewIpCameraInfo tmpCameraInfo = new Nova.Camera.YiView.YiViewIpCameraInfo(curCameraInfo.ID, curCameraInfo.Port, 
                                curCameraInfo.ServerName, curCameraInfo.UserName, curCameraInfo.Password, curCameraInfo.TranType);
                            this._sysData.CameraCaptureInfo.CameraInfoList.Add(tmpCameraInfo);
                        }
                        break;
                    case CameraTypeEnum.USB:
                        {
                            Nova.Camera.Common.CameraInfo curUsbCameraInfo = _ucCameraInfo.CurrentCameraInfoList[i];
                            Nova.Camera.Common.CameraInfo tmpUsbCameraInfo = new Nova.Camera.Common.CameraInfo(curUsbCameraInfo.ID, curUsbCameraInfo.Port);
                            // A USB entry with a null ID is logged but still added to the list.
                            if (curUsbCameraInfo.ID == null)
                            {
                                AddInfoToLog(LogRowHead(' ') + "UcCameraInfo_CameraInfoChangedEvent中SetCurrentInfoToInit时，有curUsbCameraInfo.ID为null");
                            }
                            this._sysData.CameraCaptureInfo.CameraInfoList.Add(tmpUsbCameraInfo);
                        }
                        break;
                    case CameraTypeEnum.HiKVison:
                        {
                            Nova.DrataVik.HiKVisionIpCameraInfo curHiKVisonInfo = _ucCameraInfo.CurrentCameraInfoList[i] as Nova.DrataVik.HiKVisionIpCameraInfo;
                            Nova.DrataVik.HiKVisionIpCameraInfo tmpHiKVisionInfo = null;
                            // Entries that are not HiKVision info objects are skipped, so the
                            // saved list can be shorter than the control's list.
                            if (curHiKVisonInfo != null)
                            {
                                tmpHiKVisionInfo = new Nova.DrataVik.HiKVisionIpCameraInfo(curHiKVisonInfo.ID, curHiKVisonInfo.Port, curHiKVisonInfo.ServerName,
                                    curHiKVisonInfo.UserName, curHiKVisonInfo.Password, curHiKVisonInfo.TranType);
                                this._sysData.CameraCaptureInfo.CameraInfoList.Add(tmpHiKVisionInfo);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
