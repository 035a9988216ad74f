using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Nova.Diagnostics;
using Nova.DrataVik.Common;
using Nova.DrataVik.MarsSite;
using Nova.Runtime.Serialization;
using Nova.Xml;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class FrmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// 从配置文件中读取信息
        /// </summary>
        private void LoadSysConfigData()
        {
            // These two checks only write a log line when a file is missing. Nothing in this block
            // creates the file; the accessors below are simply pointed at the paths.
            if (!File.Exists(ConfigPath))//配置文件不存在，创建配置文件
            {
                AddInfoToLog(LogRowHead('*') + "FormLoad中ConfigPath不存在，即将创建：" + ConfigPath);
            }
            if (!File.Exists(BackupConfigPath))//备份配置文件不存在，创建配置文件
            {
                AddInfoToLog(LogRowHead('*') + "FormLoad中BackupConfigPath不存在，即将创建：" + BackupConfigPath);
            }
            // Both accessors use the XML formatter. The backup accessor is read only when the
            // primary load returns null, which covers a missing file as well as one that could not
            // be read.
            _accessor = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), ConfigPath);
            _backupAccessor = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), BackupConfigPath);
            _sysData = (SysConfig)_accessor.LoadInfo();
            if (_sysData != null)
            {
                if (_sysData.WebUrl.StartsWith("https://"))
                {
                    _sysData.WebUrl =  _sysData.WebUrl.Replace("https://","");
                }
                if (_sysData.WebUrl.EndsWith("/"))
                {
                    _sysData.WebUrl = _sysData.WebUrl.TrimEnd('/');
                }
                // The normalized URL is saved straight away, so the config file keeps the stripped
                // form on the next start.
                SaveSysConfigData();
            }
            // The flag is read and cleared by CreateOrLoadLocalDemandTypeFile. That method then
            // records the TerminalTransfered and ResulotionInfo demand types once for this run.
            if (_sysData == null)//如果没有从配置文件中读取到信息，则使用备份的配置文件信息
            {
                _bTerminalTransfered = true;

                AddInfoToLog(LogRowHead('*') + "FormLoad中从配置文件中读取SysData为空");
                if (File.Exists(ConfigPath))
                {
                    // The unreadable file is copied, not moved, with a yyyyMMddHHmmss timestamp
                    // appended directly after the full file name, so the copy no longer ends in
                    // the original extension. File.Copy throws if a copy with the same name
                    // already exists.
                    File.Copy(ConfigPath, ConfigPath + DateTime.Now.ToString("yyyyMMddHHmmss"));//备份原始的错误的配置文件
                }
                // The backup file is tried second. If it also fails, both bad files are kept as
                // timestamped copies and a default SysConfig is used.
                _sysData = (SysConfig)_backupAccessor.LoadInfo();

                if (_sysData == null)//如果备份配置文件同样也读取不到信息，则采用默认信息
                {
                    AddInfoToLog(LogRowHead('*') + "FormLoad中从备份配置文件中读取SysData为空");
                    if (File.Exists(BackupConfigPath))
                    {
                        File.Copy(BackupConfigPath, BackupConfigPath + DateTime.Now.ToString("yyyyMMddHHmmss"));//备份原始的错误的配置文件
                    }
                    _sysData = new SysConfig();
                }
                else
                {
                    AddInfoToLog(LogRowHead('*') + "FormLoad中从备份配置文件中读取SysData不为空");
                }
            }
            // If no media path is set, it falls back to the root of the drive the executable runs
            // from. An executable under "D:\app\" gives Path.Combine("D:\", RegistryName).
            if (_sysData.MediaDownLoadPath == null || _sysData.MediaDownLoadPath == "")
            {
                _sysData.MediaDownLoadPath = Path.Combine(Path.GetPathRoot(Application.ExecutablePath), RegistryName);
            }
            // Directory.CreateDirectory also creates any missing parent folders, so a configured
            // nested path works on a fresh drive.
            if (!Directory.Exists(_sysData.MediaDownLoadPath))
            {
                Directory.CreateDirectory(_sysData.MediaDownLoadPath);
            }

            // At least one ScreenInfo is kept in ScreenList. A fresh or emptied config gets one
            // default entry before the screen page is built.
            if (_sysData.ScreenList.Count == 0)
            {
                _sysData.ScreenList.Add(new ScreenInfo());
                SaveSysConfigData();
            }

            // This final save runs on every path, so defaults filled in above reach the file even
            // when nothing else changed.
            SaveSysConfigData();//如果在此过程中修改了配置数据，则保存之
        }
        /// <summary>
        /// 获得本机的Mac地址
        /// </summary>
        /// <param name="macList">获得的mac地址列表</param>
        /// <returns>true：表示成功获得；false：表示失败</returns>
        private bool GetMacAddress(out List<string> macList)
        {
            // The list is created before the try, so the out parameter is assigned on every path,
            // including the catch fallback.
            macList = new List<string>();

            try
            {
                // Major version 6 and up (Vista onward) takes the first branch; 5.x (XP/2000)
                // takes the IPEnabled branch.
                int nVersion=Environment.OSVersion.Version.Major;//得到当前操作系统的版本，小于6则为Xp或Win2000
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();

                string tempStr;
                string strMac;
                foreach (ManagementObject mo in moc)
                {
                    tempStr=null;
                    // On 6+, any adapter that reports a MacAddress is taken, whether or not IP is
                    // enabled. On older systems only IP-enabled adapters count, and their
                    // MacAddress is read without a null check.
                    if(nVersion>=6)
                    {
                        if (mo["MacAddress"] != null)//win7(vista)和win8获取Mac时，即使没有插网线，获得的仍然是非null
                        {
                            tempStr = mo["MacAddress"].ToString();
                        }
                    }
                    else
                    {
                        if ((bool)mo["IPEnabled"])//XP
                        {
                            tempStr = mo["MacAddress"].ToString();
                        }
                    }


                    if (tempStr != null)
                    {
                        // WMI returns colon-separated text such as "00:1A:2B:3C:4D:5E". It becomes
                        // "00-1A-2B-3C-4D-5E", which is the same dash form BitConverter.ToString
                        // gives in the fallback, so both paths produce comparable strings.
                        strMac = tempStr.Replace(":", "-");
                        if (!macList.Contains(strMac))
                        {
                            macList.Add(strMac);
                        }
                    }
                    // Each WMI object is disposed inside the loop, then the collection and class
                    // after it, to release the management handles.
                    mo.Dispose();
                }
                moc.Dispose();
                mc.Dispose();

                // Returning false for an empty list lets callers treat "no MAC" as one case; after
                // a WMI exception the adapters are read through NetworkInformation instead.
                if (macList.Count > 0)
                {
                    return true;
                }
                else
                {
                    AddInfoToLog(LogRowHead('*') + "获取mac地址失败");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Entries added before the exception stay in macList; the fallback appends to them
                // and skips duplicates.
                AddInfoToLog(LogRowHead('*') + "获取mac地址时出现异常：" + ex.Message);
                // WMI不可用（如Mono下）时，从网卡列表读取mac地址，格式同上
                foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                {
                    // BitConverter.ToString formats bytes as "XX-XX-…". A 6-byte address gives 17
                    // characters (12 hex digits plus 5 dashes). Adapters with an empty address, or
                    // one of another length, fail the length test and are skipped.
                    string mac = BitConverter.ToString(adapter.GetPhysicalAddress().GetAddressBytes());
                    if (mac.Length == 17 && !macList.Contains(mac))
                    {
                        macList.Add(mac);
                    }
                }
                return macList.Count > 0;
            }
        }
        /// <summary>
        /// 创建或加载本地命令文件
        /// </summary>
        private void CreateOrLoadLocalCmdFile()
        {
            try
            {
                bool bLoad = false;
                // bLoad reports whether the existing XML loaded; the object is built either way.
                _xmlLocalCmdFile = new XmlLocalCommandFile(XmlLocalCommandPath, XmlFile.XmlFileFlag.Load, out bLoad);
                if (!bLoad)//第一次加载都出现错误  所以进行以下操作
                {
                    // File.Delete does not throw when the file is absent, so a failed load on a
                    // missing file goes straight to creation.
                    File.Delete(XmlLocalCommandPath);
                }
                // After a failed load the file was just deleted, so this branch runs whenever the
                // load failed or the file never existed.
                if (!File.Exists(XmlLocalCommandPath) || !bLoad)//文件不存在或加载错误，新创建一个
                {
                    _xmlLocalCmdFile = new XmlLocalCommandFile(XmlLocalCommandPath, XmlFile.XmlFileFlag.Create, out bLoad);
                }

                // A third Create attempt is made and the failure is logged. If the file still does
                // not exist afterwards, it is only logged; the next start will again try Load
                // first.
                if (!File.Exists(XmlLocalCommandPath))//执行以上操作后文件仍不存则创建文件，否则下次重启会出现异常
                {
                    _xmlLocalCmdFile = new XmlLocalCommandFile(XmlLocalCommandPath, XmlFile.XmlFileFlag.Create, out bLoad);
                    AddInfoToLog(LogRowHead('*') + "创建XmlLocalCommandPath失败" + XmlLocalCommandPath);
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves _xmlLocalCmdFile as whatever the last constructor call
                // produced, possibly null if the first one threw.
                AddInfoToLog("CreateOrLoadLocalCmdFile ERR:" + ex.Message);
            }
        }
        /// <summary>
        /// 创建或加载本地终端需求码文件
        /// </summary>
        private void CreateOrLoadLocalDemandTypeFile()
        {
            try
            {
                // The folder is created first, so the Create flag below can write into a directory
                // that did not yet exist.
                if (!Directory.Exists(Path.GetDirectoryName(XmlLocalDemandTypePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(XmlLocalDemandTypePath));
                }
                bool bLoad = false;
                // This uses the same load, delete, recreate sequence as the command file, applied
                // to the demand-type list.
                _xmlLocalDemandTypeFile = new XmlLocalDemandTypeListFile(XmlLocalDemandTypePath, XmlFile.XmlFileFlag.Load, out bLoad);//试图正常读取文件
                if (!bLoad)//第一次加载都出现错误  所以进行以下操作
                {
                    File.Delete(XmlLocalDemandTypePath);
                }
                if (!File.Exists(XmlLocalDemandTypePath) || !bLoad)//文件不存在或加载错误，新创建一个
                {
                    _xmlLocalDemandTypeFile = new XmlLocalDemandTypeListFile(XmlLocalDemandTypePath, XmlFile.XmlFileFlag.Create, out bLoad);
                }

                if (!File.Exists(XmlLocalDemandTypePath))//执行以上操作后文件仍不存则创建文件，否则下次重启会出现异常
                {
                    _xmlLocalDemandTypeFile = new XmlLocalDemandTypeListFile(XmlLocalDemandTypePath, XmlFile.XmlFileFlag.Create, out bLoad);
                    AddInfoToLog(LogRowHead('*') + "创建XmlLocalDemandTypePath失败" + XmlLocalDemandTypePath);
                }


                // The flag is set only in LoadSysConfigData when the primary config could not be
                // read. It is cleared before use, so the demand types are added at most once per
                // run.
                if (_bTerminalTransfered)//1.检查硬盘是否发生过置换
                {
                    _bTerminalTransfered = false;
                    //添加硬件数据，包括cpu,Displaycount,Disk,MemoryCapacity,Lan_ip,Wlan_ip,Wisp_ip
                    _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.TerminalTransfered.ToString(), false, "");
                    string strResolution;
                    // The current resolution text is recorded with the ResulotionInfo demand type,
                    // the same call InitialScreenConfigUI makes when it adds a default screen.
                    GetResolutionInfo(out strResolution);
                    _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.ResulotionInfo.ToString(), false, strResolution);
                }
            }
            catch(Exception ex)
            {
                AddInfoToLog("CreateOrLoadLocalDemandTypeFile ERR:"+ex.Message);
            }
        }
        /// <summary>
        /// 创建或加载本地终端紧急文件
        /// </summary>
        private void CreateOrLoadLocalEmergencyFile()
        {
            try
            {

                bool bLoad = false;
                // This uses the same load, delete, recreate sequence for the emergency play list.
                // Any exception is swallowed without a log line, so a failure here shows only as
                // _xmlLocalEmergencyPlyFile staying null or stale.
                _xmlLocalEmergencyPlyFile = new EmergencyPlayParser(EmergenctPlayListFile, XmlFile.XmlFileFlag.Load, out bLoad);//试图正常读取文件
                if (!bLoad)//第一次加载都出现错误  所以进行以下操作
                {
                    File.Delete(EmergenctPlayListFile);
                }
                if (!File.Exists(EmergenctPlayListFile) || !bLoad)//文件不存在或加载错误，新创建一个
                {
                    _xmlLocalEmergencyPlyFile = new EmergencyPlayParser(EmergenctPlayListFile, XmlFile.XmlFileFlag.Create, out bLoad);
                }

                if (!File.Exists(EmergenctPlayListFile))//执行以上操作后文件仍不存则创建文件，否则下次重启会出现异常
                {
                    _xmlLocalEmergencyPlyFile = new EmergencyPlayParser(EmergenctPlayListFile, XmlFile.XmlFileFlag.Create, out bLoad);
                    AddInfoToLog(LogRowHead('*') + "创建_xmlLocalEmergencyPlyFile失败" + EmergenctPlayListFile);
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// 页面启动时，将命令执行状态全部重置为未执行
        /// </summary>
        private void ModifyAllCommandExecutStatus()
        {
            // Every stored command that still has IsExecuting set is cleared and written back;
            // commands already clear are not rewritten. Once this has run, the IsExecuting checks
            // in GetLocalCmdList all see false.
            List<RequestCommand> localCommandList = new List<RequestCommand>();
            if (_xmlLocalCmdFile.GetCommandList(ref localCommandList) == false)
            {
                AddInfoToLog(LogRowHead('*') + "ModifyAllCommandExecutStatus程序启动时，从本地获取命令列表失败");
                return;
            }
            foreach (RequestCommand reqCmd in localCommandList)
            {
                if (!reqCmd.IsExecuting)
                {
                    continue;
                }
                reqCmd.IsExecuting = false;
                _xmlLocalCmdFile.ModifyCommand(reqCmd.CommandId, reqCmd);
            }
        }
        /// <summary>
        /// 删除紧挨着从服务器下载了相同的命令
        /// </summary>
        /// <param name="localCommandList">指定的命令列表</param>
        private void DeleteLocalSameCommandToPlaySchedule(ref List<RequestCommand> localCommandList)
        {
            // Of all PlaySchedule and PlayScheduleV15 commands, only the one with the highest
            // CommandId survives. For ids 5, 9, 7: 5 is held, then 9 > 5 drops 5 and holds 9, then
            // 7 < 9 drops 7. On equal ids, the later entry is the one dropped.
            List<RequestCommand> delCmdList = new List<RequestCommand>();
            RequestCommand firstPlayScheduleCmd = null;
            for (int i = 0; i < localCommandList.Count; i++)
            {
                if (localCommandList[i].CommandType == CmdTypes.PlaySchedule || localCommandList[i].CommandType == CmdTypes.PlayScheduleV15)
                {
                    if (firstPlayScheduleCmd == null)
                    {
                        firstPlayScheduleCmd = localCommandList[i];
                    }
                    else
                    {
                        if (firstPlayScheduleCmd.CommandId < localCommandList[i].CommandId)
                        {
                            delCmdList.Add(firstPlayScheduleCmd);
                            firstPlayScheduleCmd = localCommandList[i];
                        }
                        else
                        {
                            delCmdList.Add(localCommandList[i]);
                        }
                    }
                }
            }
            // Each dropped command gets the reply 10 (cancelled) before it is deleted, so the server
            // is still told about it. It is also removed from the caller's list, because that list
            // is passed by ref and iterated next.
            for (int i = 0; i < delCmdList.Count; i++)
            {
                ReplyCommand delReplyCmd = new ReplyCommand(delCmdList[i].CommandId, 10, "");
                RecordReplyCmd(delReplyCmd);
                _xmlLocalCmdFile.DeleteCommandById(delCmdList[i].CommandId);
                localCommandList.Remove(delCmdList[i]);
            }
        }
        /// <summary>
        /// 获取本地命令列表
        /// </summary>
        private void GetLocalCmdList()
        {
            // Start-up pass over the saved commands. Expired ones are deleted with a reply, and
            // the rest are run now, rescheduled or skipped according to their CommandMode.
            List<RequestCommand> localCommandList = new List<RequestCommand>();
            if (_xmlLocalCmdFile.GetCommandList(ref localCommandList) == false)
            {
                AddInfoToLog(LogRowHead('*') + "程序启动，从本地获取命令列表失败");
                return;
            }
            // Deduplication runs first, so the loop below sees at most one play-schedule command
            // and never executes a superseded one.
            DeleteLocalSameCommandToPlaySchedule(ref localCommandList);
            RequestCommand reqCmd;
            for (int i = 0; i < localCommandList.Count; i++)
            {
                reqCmd = localCommandList[i];
                //如果重启之前的任意命令已截止，则删除该命令，并回复（失败的状态在此情况下不参与回复的指令值设置）
                if (DateTime.UtcNow >= reqCmd.OverDueDateTime)
                {
                    DeleteOverDueCmd(reqCmd);
                    continue;
                }

                if (reqCmd.CommandMode == CmdModeTypes.Now)
                {
                    if (reqCmd.CommandType == CmdTypes.RefreshCmdList)
                    {
                        // A RefreshCmdList command in Now mode is not run during start-up. It is
                        // pushed 60 seconds ahead (UTC), its state is reset and it is saved, so
                        // the normal scheduler picks it up later.
                        reqCmd.NextExecuteTime = DateTime.UtcNow.AddSeconds(60);
                        reqCmd.IsExecuting = false;
                        reqCmd.LastFailInfo = "";//置空上次执行失败的原因
                        _xmlLocalCmdFile.ModifyCommand(reqCmd.CommandId, reqCmd);
                    }
                    else if (reqCmd.CommandType == CmdTypes.OperArea)
                    {
                        // The whole list is scanned, including reqCmd itself. Any OperArea command
                        // flagged as executing makes this one wait; the skipped command stays in
                        // the file unchanged.
                        bool bHasOperExecuting = false;
                        for (int j = 0; j < localCommandList.Count; j++)
                        {
                            if (localCommandList[j].CommandType == CmdTypes.OperArea && localCommandList[j].IsExecuting == true)//如果有操作命令正在执行，则下一个操作命令不执行
                            {
                                bHasOperExecuting = true;
                            }
                        }
                        if (bHasOperExecuting)
                        {
                            continue;
                        }
                        ExecuteImmediate(reqCmd);
                    }
                    else
                    {
                        ExecuteImmediate(reqCmd);
                    }

                }
                else if (reqCmd.CommandMode == CmdModeTypes.FirstPlay)
                {
                    // A FirstPlay command that was mid-run or is already due runs at once.
                    // Otherwise IfExecuteCmd decides whether it runs now.
                    if (reqCmd.IsExecuting == true || reqCmd.NextExecuteTime <= DateTime.UtcNow)//如果为正在执行中或已到下次执行时间则直接执行
                    {
                        ExecuteImmediate(reqCmd);
                    }
                    else
                    {
                        if (IfExecuteCmd(reqCmd))
                        {
                            ExecuteImmediate(reqCmd);
                        }
                    }
                }
                else if (reqCmd.CommandMode == CmdModeTypes.DownLoad)
                {
                    // A download-mode command is left untouched in the file when downloading is
                    // not currently allowed, so a later pass can retry it.
                    if (IsCanDownload() == false)
                    {
                        continue;
                    }
                    ExecuteImmediate(reqCmd);
                }
                else
                {
                    // Every other mode is treated as a cyclic command. One that was executing
                    // resumes only if its NextExecuteTime falls on today's UTC date; otherwise it
                    // is skipped without being recalculated or saved.
                    if (reqCmd.IsExecuting == true)
                    {
                        if (reqCmd.NextExecuteTime.Date == DateTime.UtcNow.Date)
                        {
                            ExecuteImmediate(reqCmd);
                            continue;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    
                    bool bExecuteNow = false;
                    // The method updates reqCmd through ref and reports through bExecuteNow
                    // whether the new schedule means it should run right now.
                    CalculateCycleCmdNextEexcuteTime(ref reqCmd, out bExecuteNow);//该命令更新为下次执行时间
                    Debug.WriteLine(DebugInfoHead + "cmdID: " + reqCmd.CommandId + " 的下次执行时间为：" + reqCmd.NextExecuteTime);
                    if (reqCmd.NextExecuteTime >= reqCmd.OverDueDateTime)//如果下次执行时间将导致该命令已截止，则删除该命令
                    {
                        DeleteOverDueCmd(reqCmd);
                        continue;
                    }
                    // The advanced NextExecuteTime is persisted before execution, so a crash
                    // during the run does not replay the old time on the next start.
                    _xmlLocalCmdFile.ModifyCommand(reqCmd.CommandId, reqCmd);
                    if (bExecuteNow)
                    {
                        ExecuteImmediate(reqCmd);
                    }
                }
            }
        }
        /// <summary>
        /// 删除已截止的命令，将对应的回复也删除
        /// </summary>
        /// <param name="reqCmd">指定的请求命令</param>
        private void DeleteOverDueCmd(RequestCommand reqCmd)
        {
            // Whatever LastFailInfo holds, the reply is Expired with empty text.
            ReplyCommand replyCmd = null;
            if (reqCmd.LastFailInfo != null)
            {
                replyCmd = new ReplyCommand(reqCmd.CommandId, (int)CmdExcuteResVal.Expired, "");
            }
            else
            {
                replyCmd = new ReplyCommand(reqCmd.CommandId, (int)CmdExcuteResVal.Expired, "");
            }
            // The reply goes straight into _xmlLocalReplyCmdFile, so GetLocalReplyList must have
            // created that file before any command can expire here.
            _xmlLocalReplyCmdFile.AddCommand(replyCmd);
            _xmlLocalCmdFile.DeleteCommandById(reqCmd.CommandId);
        }
        /// <summary>
        /// 获得回复列表
        /// </summary>
        private void GetLocalReplyList()
        {
            bool bLoad, bNew;
            List<ReplyCommand> localReplyCmdList = null;
            try
            {
                bLoad = false;
                _xmlLocalReplyCmdFile = new XmlLocalReplyCmdFile(XmlLocalReplyCmdPath, XmlFile.XmlFileFlag.Load, out bLoad);//试图正常读取文件
                // Unlike the command and demand-type files, delete and recreate happen together
                // here, and only after a failed load. A successfully loaded file is kept as is.
                if (!bLoad)//第一次加载都出现错误  所以进行以下操作
                {
                    File.Delete(XmlLocalReplyCmdPath);
                    _xmlLocalReplyCmdFile = new XmlLocalReplyCmdFile(XmlLocalReplyCmdPath, XmlFile.XmlFileFlag.Create, out bNew);
                }

                //判断软件更新的回复是否存在，如果存在则更新结果，否则不进行此操作
                if (File.Exists(UpdateSoftwareConfigPath))
                {
                    // GetUpdateRes writes into _xmlLocalReplyCmdFile, _xmlLocalCmdFile and
                    // _xmlLocalDemandTypeFile, so all three must exist by this point. In its retry
                    // branch it also uses _ucUpdateInfo.
                    GetUpdateRes();
                }

                // The list read here already includes any reply GetUpdateRes just added. Every
                // stored reply is then queued in _lastBeingSendedReplyCmdList to be sent.
                _xmlLocalReplyCmdFile.GetCommandList(ref localReplyCmdList);
                foreach (ReplyCommand cmd in localReplyCmdList)
                {
                    _lastBeingSendedReplyCmdList.Add(cmd);
                }
            }
            catch (Exception ex)
            {
                AddInfoToLog("GetLocalReplyList ERR:" + ex.Message);
            }
        }
        /// <summary>
        /// 更新状态后获得更新结果
        /// </summary>
        private void GetUpdateRes()
        {
            DataAccessor accessor = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), UpdateSoftwareConfigPath);
            UpdateDrataVikTCInfo updateInfo = (UpdateDrataVikTCInfo)accessor.LoadInfo();
            // A file that cannot be read holds no result to reply, at this or any later start-up,
            // so it is deleted.
            if (updateInfo == null)
            {
                // A file that cannot be read as UpdateDrataVikTCInfo holds no result, so it is
                // deleted and nothing is replied.
                File.Delete(UpdateSoftwareConfigPath);
                return;
            }
            // A CmdRes of -1 returns without deleting the file, so the same check runs again at
            // the next start.
            if (updateInfo.CmdRes == -1)
            {
                return;
            }
            CmdExcuteRes cmdRes = (CmdExcuteRes)updateInfo.CmdRes;

            if (cmdRes == CmdExcuteRes.Success)
            {
                string softWareVersion;
                GetSoftwareVer(out softWareVersion);
                // A successful update is replied with the version text now reported by
                // GetSoftwareVer. The command is removed, and the same version is stored as the
                // SoftwareSupportInfo demand type.
                ReplyCommand cr = new ReplyCommand(updateInfo.CommandId, (int)CmdExcuteResVal.Success, softWareVersion);
                AddInfoToLog(LogRowHead('@') + "Command(软件更新)执行完毕，"+ReplyCmdInfo(cr));
                _xmlLocalReplyCmdFile.AddCommand(cr);
                _xmlLocalCmdFile.DeleteCommandById(updateInfo.CommandId);//删除掉被执行了的响应命令

                //记录终端需求码中的终端版本安装包号
                _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.SoftwareSupportInfo.ToString(), false, softWareVersion);
            }
            else
            {
                // The command is rebuilt from the fields saved in the update file, so it can be
                // written back to the command file if a retry is due.
                RequestCommand reqCmd = new RequestCommand(updateInfo.CommandId, CmdTypes.SoftWareUpdate, (CmdModeTypes)updateInfo.CmdMode, (CmdStatus)updateInfo.CmdState, updateInfo.CmdPara, updateInfo.ExecuteTime, updateInfo.OverDueDateTime);
                //如果是正在下载中,则将下载状态重置，进行下次重试，此处配置超时下载次数
                if (int.Parse(updateInfo.CmdResInfo) == (int)UpdateFailReason.DownLoadOvertime && IsCmdCanRetry(reqCmd, UpDateSoftwareRetryInterval))
                {
                    // For a retryable download timeout, the command is reset and scheduled 30
                    // minutes ahead in UTC. If ModifyCommand returns false because the command is
                    // no longer in the file, it is added back instead.
                    reqCmd.LastFailInfo = UpdateFailReason.DownLoadOvertime.ToString();
                    reqCmd.IsExecuting = false;
                    reqCmd.NextExecuteTime = DateTime.UtcNow.AddMinutes(30);//重试时间为30分
                    if (_xmlLocalCmdFile.ModifyCommand(reqCmd.CommandId, reqCmd) == false)
                    {
                        _xmlLocalCmdFile.AddCommand(reqCmd);
                    }
                    string strText = "将再次尝试更新";
                    // Localized text is looked up under the lower-cased key; the built-in string
                    // is used when the table is missing or lacks the key.
                    if (_infoTable!=null && _infoTable.Contains("willTryUpdateAgain".ToLower()))
                    {
                        strText = _infoTable["willTryUpdateAgain".ToLower()].ToString();
                    }
                    // _ucUpdateInfo must already exist when this runs. The UTC NextExecuteTime is
                    // shown through ToString without converting it to local time.
                    _ucUpdateInfo.UpdateStatusOne = reqCmd.NextExecuteTime.ToString() + " " + strText;
                    _ucUpdateInfo.UpdateStatusTwo = "";
                }
                else
                {
                    UpdateFailReason failReason = (UpdateFailReason)int.Parse(updateInfo.CmdResInfo);

                    string softWareVersionTemp;
                    GetSoftwareVer(out softWareVersionTemp);

                    // UpdateFailReasonTurnCmdRes maps the failure reason to the reply value sent
                    // back, along with the version that is still installed.
                    ReplyCommand cr1 = new ReplyCommand(updateInfo.CommandId,UpdateFailReasonTurnCmdRes(failReason), softWareVersionTemp);
                    AddInfoToLog(LogRowHead('@') + "更新完毕：" + updateInfo.CmdResInfo);
                    AddInfoToLog(LogRowHead('@') + "Command(软件更新)执行完毕，" + ReplyCmdInfo(cr1));
                    _xmlLocalReplyCmdFile.AddCommand(cr1);
                    _xmlLocalCmdFile.DeleteCommandById(updateInfo.CommandId);//删除掉被执行了的响应命令
                }
            }
            // The update file is removed after both the retry and the final-failure path, so each
            // result is replied or rescheduled only once.
            File.Delete(UpdateSoftwareConfigPath);
        }


        /// <summary>
        /// 软件启动时初始化异常处理相关代码
        /// </summary>
        private void InitialExceptionHandle()
        {
            //异常处理
            ExceptionHandle.InitializeNonUIUnhandledExceptionHandler();
            // The form's handlers are subscribed after the non-UI handler is installed, so both UI
            // and non-UI exceptions reach them.
            ExceptionHandle.UIExceptionEvent += UIExceptionHandlerDelegate;
            ExceptionHandle.NonUIExceptionEvent += NonUIExceptionHandlerDelegate;
        }
        /// <summary>
        /// 软件启动时初始化和启动心跳
        /// </summary>
        private void InitialAndStartHeartBeat()
        {
            _heartBeatRequestProtocolParser = new HeartBeaterRequestParser();
            _heartBeater = new HeartBeater();
            // When the running ProductVersion differs from the stored one, the new version is
            // saved and the SoftwareSupportInfo demand type is recorded. This covers version
            // changes that did not come through GetUpdateRes.
            if (Application.ProductVersion != _sysData.UpdateInfo.CurrentVersion)//软件版本发生变化
            {
                _sysData.UpdateInfo.CurrentVersion = Application.ProductVersion;
                SaveSysConfigData();

                string softWareVersion;
                GetSoftwareVer(out softWareVersion);
                //记录终端需求码中的终端版本安装包号
                _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.SoftwareSupportInfo.ToString(), false, softWareVersion);
            }

            //査看代理设置
            if (_sysData.IsUseProxy)
            {
                // The proxy is set on every start from the config, so turning IsUseProxy off
                // clears any proxy.
                _heartBeater.Proxy = new WebProxy(_sysData.ProxyUrl, _sysData.ProxyPort);
            }
            else
            {
                _heartBeater.Proxy = null;
            }
            // Both handlers are attached before Initializer and Start, so the first beat and its
            // response are already observed.
            _heartBeater.SendHeartBeatEvent += OnHeartBeatBeginEvent;
            _heartBeater.GetHeartBeatResponseEvent += GetHeartBeatResponseEvent;
            _heartBeater.Initializer();
            // The config stores seconds and HeartBeater takes milliseconds; a value of 30 becomes
            // 30000. It is set after Initializer and before Start.
            _heartBeater.HeartBeatInterval = _sysData.HeartBeatInterval * 1000;//毫秒
            _heartBeater.Start();
        }
        /// <summary>
        /// 从本地获得mac地址并验证是否有效，如果无效则保存
        /// </summary>
        /// <param name="macList">本机的mac列表</param>
        private void GetLocalMacAndSave(List<string> macList)
        {
            // A log line is written and the config saved only when the stored MacAddress is not
            // among the detected ones. The list is logged space-separated, e.g. " 00-1A-…
            // 00-1B-…".
            if (!macList.Contains(_sysData.MacAddress))
            {
                StringBuilder macListStr = new StringBuilder();
                for (int i = 0; i < macList.Count; i++)
                {
                    macListStr.Append(" "+ macList[i]);
                }
                AddInfoToLog(LogRowHead(' ') + "当前读取到的mac列表不包含配置文件中记录的mac，读取到的mac列表为：" + macListStr.ToString() + "  配置文件中记录的mac为：" + _sysData.MacAddress);
                SaveSysConfigData();
            }
            
        }

        /// <summary>
        /// 软件启动时初始化界面
        /// </summary>
        /// <param name="macList">本机的mac列表</param>
        private void InitialUI(List < string > macList)
        {
            // Each page builder creates its user control, parents it to panel_main and docks it to
            // fill. InitialTerminalConfigUI is the only one given macList.
            InitialDownLoadPlayListListUI();
            InitialDownLoadListUI();
            InitialUpLoadLogUI();
            InitialTerminalInfoUI();
            InitialUpdateInfoUI();
            InitialScreenConfigUI();
            InitialCameraInfoUI();
            InitialTerminalConfigUI(macList);
            // The click handler is called directly with null sender and event args, so it must not
            // rely on either.
            tabStripButton_terminateInfo_Click(null, null);
        }
        /// <summary>
        /// 软件启动时初始化播放列表下载界面
        /// </summary>
        private void InitialDownLoadPlayListListUI()
        {
            // The download page gets the last download window and import options from the config,
            // plus MediaDownLoadPath as set up by LoadSysConfigData.
            _ucDownLoadPlaylist = new UC_DownLoadPlaylist(_sysData.LastDownLoadStartTime, _sysData.LastDownLoadEndTime, _sysData.IsImportOverWrite, 
                _listDestDir, _sysData.MediaDownLoadPath);
            _ucDownLoadPlaylist.Parent = panel_main;
            _ucDownLoadPlaylist.Dock = DockStyle.Fill;
            _ucDownLoadPlaylist.BackColor = Color.Transparent;
            _ucDownLoadPlaylist.DownLoadCompleteEvent += UcDownLoadPlaylist_DownLoadCompleteEvent;
        }
        /// <summary>
        /// 软件启动时初始化播放列表中的节目下载界面
        /// </summary>
        private void InitialDownLoadListUI()
        {
            // Two paths are passed: the media root with a trailing backslash, and its
            // MarsSite\ListDownLoad\ subfolder. _playHelper is passed by ref.
            _ucDownLoadPlayProgram = new UC_DownLoadPlayProgram(_sysData.MacAddress, _sysData.Password, _sysData.MediaDownLoadPath + @"\", Path.Combine(_sysData.MediaDownLoadPath, @"MarsSite\ListDownLoad\"), _sysData.LastDownLoadStartTime, _sysData.LastDownLoadEndTime,
            _sysData.IsImportOverWrite, _listDestDir, _sysData.MediaDownLoadPath, ref _playHelper);
            _ucDownLoadPlayProgram.Parent = panel_main;
            _ucDownLoadPlayProgram.Dock = DockStyle.Fill;
            _ucDownLoadPlayProgram.BackColor = Color.Transparent;
            _ucDownLoadPlayProgram.DownLoadPlayProgramCompleteEvent += UcDownLoadPlayProgram_DownLoadPlayProgramCompleteEvent;
            _ucDownLoadPlayProgram.ImportOfflinePlayProgramCompleteEvent += UC_DownLoadPlayProgram_ImportOfflinePlayProgramCompleteEvent;
            _ucDownLoadPlayProgram.ImportFileConflictEvent += UC_DownLoadPlayProgram_ImportFileConflictEvent;
            _ucDownLoadPlayProgram.ImportStatusChangeEvent += UC_DownLoadPlayProgram_ImportStatusChangeEvent;
        }
        /// <summary>
        /// 软件启动时初始化日志上传界面
        /// </summary>
        private void InitialUpLoadLogUI()
        {
            // The upload-log page is built from the last upload time window and the temporary
            // play-log folder.
            _ucUpLoadLog = new UC_UpLoadLog(_sysData.LastUpLoadStartTime, _sysData.LastUpLoadEndTime, PlayLogTempDir);
            _ucUpLoadLog.Parent = panel_main;
            _ucUpLoadLog.Dock = DockStyle.Fill;
            _ucUpLoadLog.BackColor = Color.Transparent;
            _ucUpLoadLog.UpLoadCompleteEvent += UcUpLoadLog_UpLoadCompleteEvent;
        }
        /// <summary>
        /// 软件启动时初始化终端状态信息界面
        /// </summary>
        private void InitialTerminalInfoUI()
        {
            _ucTerminateInfo = new UC_TerminateInfo(_sysData.MacAddress, _sysData.HeartBeatInterval);
            _ucTerminateInfo.Parent = panel_main;
            _ucTerminateInfo.Dock = DockStyle.Fill;
            _ucTerminateInfo.BackColor = Color.Transparent;
            // The current list name is shown only when the stored playing-list file still exists;
            // otherwise CurListName is left at its default.
            if (File.Exists(_sysData.CurrentPlayingListPath))
            {
                _ucTerminateInfo.CurListName = Path.GetFileName(_sysData.CurrentPlayingListPath);
            }
        }
        /// <summary>
        /// 软件启动时初始化版本更新界面
        /// </summary>
        private void InitialUpdateInfoUI()
        {
            // The update page receives the config's UpdateInfo together with the temp and update
            // paths. The handler is wired before the control is placed.
            _ucUpdateInfo =
                new UC_UpdateInfo(_sysData.UpdateInfo, TempDirectoryPath,
                                  UpdateSoftwarePath, FormTitle);
            _ucUpdateInfo.UpdateCompleteEvent +=
                UcUpdateInfo_UpdateCompleteEvent;
            _ucUpdateInfo.Parent = panel_main;
            _ucUpdateInfo.Dock = DockStyle.Fill;
            _ucUpdateInfo.BackColor = Color.Transparent;
        }
        /// <summary>
        /// 软件启动时初始化区域/音量/亮度页面
        /// </summary>
        private void InitialScreenConfigUI()
        {
            // This repeats the guarantee from LoadSysConfigData of at least one screen. It also
            // covers a null list, and records the resolution demand type when a default screen is
            // added.
            if (_sysData.ScreenList == null)
            {
                _sysData.ScreenList = new List<ScreenInfo>();
            }
            if (_sysData.ScreenList.Count == 0)
            {
                _sysData.ScreenList.Add(new ScreenInfo());
                SaveSysConfigData();

                string strResolution;
                GetResolutionInfo(out strResolution);
                //记录终端需求码中的分辨率
                _xmlLocalDemandTypeFile.AddDemandType(DemandTypes.ResulotionInfo.ToString(), false, strResolution);
            }
            if (_sysData.PlayerProperty == null)
            {
                _sysData.PlayerProperty = new PlaySetting();
            }
            // The config is saved unconditionally here, so defaults created just above are
            // persisted before the control starts using them.
            SaveSysConfigData();
            // The screen page receives the config's own ScreenList and PlayerProperty objects
            // along with the sensor setting; its change events are wired to the form's handlers.
            _ucScreenConfig = new UC_ScreenConfig(
            _sysData.ScreenList,
            _sysData.PlayerProperty, _sysData.iTemerAndHumiditySensor);
            _ucScreenConfig.ScreenListChangedEvent +=
                UcScreenConfig_ScreenListChangedEvent;
            _ucScreenConfig.DisplayAllScreenEvent +=
                UcScreenConfig_DisplayAllScreenEvent;
            _ucScreenConfig.HideAllScreenEvent +=
                UcScreenConfig_HideAllScreenEvent;
            _ucScreenConfig.PlayerPropertyChangedEvent +=
                UcScreenConfig_PlayerPropertyChangedEvent;
            _ucScreenConfig.THConfChangeEvent +=
                UcScreenConfig_THConfChangeEvent;
            _ucScreenConfig.Parent = panel_main;
            _ucScreenConfig.Dock = DockStyle.Fill;
            _ucScreenConfig.BackColor = Color.Transparent;
        }
        /// <summary>
        /// 软件启动时初始化摄像头配置界面
        /// </summary>
        private void InitialCameraInfoUI()
        {
            if (_sysData.CameraCaptureInfo == null)
            {
                _sysData.CameraCaptureInfo = new IpCameraCaptureInfo();
                SaveSysConfigData();
            }
            if (_sysData.CameraCaptureInfo.ScreenCaptureRegion == null)
            {
                // A missing capture region defaults to the full bounds of the display that
                // contains this form, e.g. 1920×1080, and is saved at once.
                _sysData.CameraCaptureInfo.ScreenCaptureRegion = new ScreenInfo();
                System.Drawing.Rectangle bound = new Rectangle();
                bound = Screen.GetBounds(this);
                _sysData.CameraCaptureInfo.ScreenCaptureRegion.Width = bound.Width;
                _sysData.CameraCaptureInfo.ScreenCaptureRegion.Height = bound.Height;
                SaveSysConfigData();
            }
            // The camera page receives the capture settings, destination and config folders, the
            // trace saver, the operate-log lock object, and the SSL and language settings.
            _ucCameraInfo = new UC_CameraInfo(_sysData.CameraCaptureInfo, CameraCaptureDestDir, ConfigDir, _traceSaver, _operareLogLockObj, _sysData.IsEnableSsl, _sysData.Language);
            _ucCameraInfo.CameraInfoChangedEvent += UcCameraInfo_CameraInfoChangedEvent;
            _ucCameraInfo.ScreenCaptureInfoChangedEvent += UcCameraInfo_ScreenCaptureInfoChangedEvent;
            _ucCameraInfo.MaxSavePicCountChangedEvent += UcCameraInfo_MaxSavePicCountChangedEvent;
            
            _ucCameraInfo.Parent = panel_main;
            _ucCameraInfo.Dock = DockStyle.Fill;
            _ucCameraInfo.BackColor = Color.Transparent;
            // The value is passed in seconds, as stored in the config, not the milliseconds given
            // to HeartBeater.
            _ucCameraInfo.HeartBeatInterval = _sysData.HeartBeatInterval;
        }

    }
}
