using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Nova.Algorithms.CheckCodes;

namespace Nova.DrataVik.OfflinePlayProgram
{
    /// <summary>
    /// 从U盘或任一目录导入导出给本终端的播放方案。
    /// 盘上的导出格式：盘符根目录（或给定目录）下的一个子目录，名字任意，内有
    ///   ImportSetting.xml            导入设置：
    ///       &lt;ImportSetting&gt;&lt;Mac&gt;终端MAC&lt;/Mac&gt;&lt;TerminalPwd&gt;终端密码&lt;/TerminalPwd&gt;
    ///       &lt;PlayProgram&gt;播放方案文件名.xml&lt;/PlayProgram&gt;&lt;IsCopy&gt;true|false，可省，默认true&lt;/IsCopy&gt;&lt;/ImportSetting&gt;
    ///   &lt;播放方案&gt;.xml               播放方案文件
    ///   &lt;播放方案&gt;.xml.md5           其MD5（十六进制文本）
    ///   Media\&lt;名称&gt;.&lt;md5&gt;&lt;扩展名&gt;     媒体，命名同下载的媒体（播放方案中的媒体路径按此名改写）
    ///   Media\&lt;媒体文件名&gt;.md5         各媒体的MD5
    /// 按目录名顺序取导入设置中MAC为本终端的第一个导出目录。
    /// 校验通过后媒体拷入destMediaDir（与本地同名且MD5相同的不再拷贝，MD5不同的先作为冲突询问），
    /// 播放方案拷入destPlayProgramDir；IsCopy为false时只校验不拷贝。
    /// 导入在后台线程进行，事件在该线程上发出；完成事件每次导入发一次，取消时也发。
    /// </summary>
    public class PlayProgramImporter : IDisposable
    {
        /// <summary>
        /// These names must match the export layout on disk exactly.
        /// </summary>
        private const string ImportSettingFileName = "ImportSetting.xml";
        private const string MediaDirName = "Media";
        private const string Md5Suffix = ".md5";

        /// <summary>
        /// 导入文件冲突事件，置IsOverWrite为false则不覆盖并结束导入
        /// </summary>
        public event ImportFileConflictEventHandler ImportFileConflictEvent;
        /// <summary>
        /// 导入播放方案完成事件
        /// </summary>
        public event ImportPlayProgramCompleteEventHandler ImportPlayProgramCompleteEvent;
        /// <summary>
        /// 导入状态改变事件
        /// </summary>
        public event ImportStatusChangeEventHandler ImportStatusChangeEvent;

        private readonly string _mac;
        private readonly string _terminalPwd;
        private readonly string _destMediaDir;
        private readonly string _destPlayProgramDir;
        /// <summary>
        /// The field is volatile so a cancel set from the caller's thread is seen by the import
        /// thread without locking.
        /// </summary>
        private volatile bool _bCancel;
        private bool _bShowProgress;
        private string _playProgramName;
        private string _diskPlayProgramPath;
        private string _diskMediaDir;
        private string _playProgramPath;
        private ExportPlayProgramInfo _exportPlayProgramInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mac">本终端MAC</param>
        /// <param name="terminalPwd">终端密码</param>
        /// <param name="destMediaDir">媒体文件目标目录</param>
        /// <param name="destPlayProgramDir">播放方案文件目标目录</param>
        public PlayProgramImporter(string mac, string terminalPwd, string destMediaDir, string destPlayProgramDir)
        {
            _mac = mac;
            _terminalPwd = terminalPwd;
            _destMediaDir = destMediaDir;
            _destPlayProgramDir = destPlayProgramDir;
        }

        /// <summary>
        /// 在后台开始导入
        /// </summary>
        /// <param name="driveName">盘符或目录</param>
        public void Import(string driveName)
        {
            // All per-import state is reset before the thread starts, so the completion event
            // never reports paths from an earlier import.
            _bCancel = false;
            _bShowProgress = false;
            _playProgramName = "";
            _diskPlayProgramPath = null;
            _diskMediaDir = null;
            _playProgramPath = null;
            _exportPlayProgramInfo = null;
            // A background thread means an unfinished import does not keep the process alive.
            Thread thread = new Thread(() => DoImport(driveName));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 取消正在进行的导入，导入在下一步之前以取消结束
        /// </summary>
        public void CancelImport()
        {
            // Cancel takes effect only at the next ReportStatus call. A file copy already in
            // progress runs to its end.
            _bCancel = true;
        }

        /// <summary>
        /// 释放：取消正在进行的导入
        /// </summary>
        public void Dispose()
        {
            // Dispose does not wait for the thread, so the completion event may still fire after
            // it.
            CancelImport();
        }

        private void DoImport(string driveName)
        {
            ImportResult res;
            try
            {
                // Any exception maps to UnKonwErr, so the completion event is still raised once.
                res = ImportPlayProgram(driveName);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("PlayProgramImporter 导入异常：" + ex);
                res = ImportResult.UnKonwErr;
            }

            // The handler is copied to a local so a concurrent unsubscribe cannot null it between
            // the check and the call.
            ImportPlayProgramCompleteEventHandler handler = ImportPlayProgramCompleteEvent;
            if (handler != null)
            {
                // The paths show how far the import got. They are null until FindExport matched a
                // directory.
                handler(this, new ImportPlayProgramCompleteEventArgs(res, _diskPlayProgramPath, _diskMediaDir, _playProgramPath, _destMediaDir, _exportPlayProgramInfo));
            }
        }

        private ImportResult ImportPlayProgram(string driveName)
        {
            // Each stage starts with a status report, and each report doubles as a cancel
            // checkpoint.
            if (!ReportStatus(ImportStatus.PreImport, 0, 0))
            {
                return ImportResult.Cancel;
            }
            if (string.IsNullOrEmpty(driveName) || !Directory.Exists(driveName))
            {
                return ImportResult.ImportDirctoryNoExsit;
            }
            ImportResult res = FindExport(driveName);
            if (res != ImportResult.OK)
            {
                return res;
            }

            // From here on, progress is shown on screen because an export for this terminal was
            // found.
            _bShowProgress = true;
            if (!ReportStatus(ImportStatus.ScheduleMD5Check, 0, 0))
            {
                return ImportResult.Cancel;
            }
            if (!File.Exists(_diskPlayProgramPath))
            {
                return ImportResult.DrivePlayProgramNotExist;
            }
            // The check ignores case, so "Plan.XML" passes.
            if (!string.Equals(Path.GetExtension(_diskPlayProgramPath), ".xml", StringComparison.OrdinalIgnoreCase))
            {
                return ImportResult.DrivePlayProgramSuffixError;
            }
            try
            {
                // The file is loaded only to prove it is well-formed XML, then the document is
                // dropped. Only XmlException maps to InitializePlayProgramErr.
                new XmlDocument().Load(_diskPlayProgramPath);
            }
            catch (XmlException)
            {
                return ImportResult.InitializePlayProgramErr;
            }
            res = CheckMd5(_diskPlayProgramPath, ImportResult.DrivePlayProgramMD5NotExist, ImportResult.CheckDrivePlayProgramMD5Fail, ImportResult.DrivePlayProgramMD5NotMatch);
            if (res != ImportResult.OK)
            {
                return res;
            }

            if (!ReportStatus(ImportStatus.LoadImportFile, 0, 0))
            {
                return ImportResult.Cancel;
            }
            if (!Directory.Exists(_diskMediaDir))
            {
                return ImportResult.DriveNotExsit;
            }
            List<string> mediaList = new List<string>();
            foreach (string file in Directory.GetFiles(_diskMediaDir))
            {
                if (file.EndsWith(Md5Suffix, StringComparison.OrdinalIgnoreCase))
                {
                    // A .md5 file needs its media beside it. For example, "a.mp4.md5" requires
                    // "a.mp4".
                    if (!File.Exists(file.Substring(0, file.Length - Md5Suffix.Length)))
                    {
                        return ImportResult.PlayProgramFileNotEnough;
                    }
                    continue;
                }
                // A missing .md5 gives SchMd5FileNotFind, a read or hash failure gives
                // MediaMd5FileNotFound, and a mismatch gives MediaMd5FileNotMatch.
                res = CheckMd5(file, ImportResult.SchMd5FileNotFind, ImportResult.MediaMd5FileNotFound, ImportResult.MediaMd5FileNotMatch);
                if (res != ImportResult.OK)
                {
                    return res;
                }
                mediaList.Add(file);
            }
            // With IsCopy false every file is still verified, nothing is copied, and
            // _playProgramPath stays null.
            if (!_exportPlayProgramInfo.IsCopy)
            {
                return ImportResult.OK;
            }

            if (!ReportStatus(ImportStatus.MediaConflict, 0, 0))
            {
                return ImportResult.Cancel;
            }
            List<string> conflictList = new List<string>();
            try
            {
                // 与本地同名且内容相同的媒体无需再拷贝；内容不同的会被覆盖，即冲突
                for (int i = mediaList.Count - 1; i >= 0; i--)
                {
                    string localPath = Path.Combine(_destMediaDir, Path.GetFileName(mediaList[i]));
                    if (!File.Exists(localPath))
                    {
                        continue;
                    }
                    if (IsSameMd5(localPath, mediaList[i]))
                    {
                        // The loop runs backward, so RemoveAt does not shift entries that are
                        // still to be visited.
                        mediaList.RemoveAt(i);
                    }
                    else
                    {
                        conflictList.Add(localPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read error while comparing ends the import as MediaConflict.
                Debug.WriteLine("PlayProgramImporter 媒体冲突检查异常：" + ex.Message);
                return ImportResult.MediaConflict;
            }
            if (conflictList.Count > 0)
            {
                ImportFileConflictEventArgs conflictArgs = new ImportFileConflictEventArgs(conflictList);
                // The handler runs synchronously on the import thread. Without a handler,
                // IsOverWrite stays true.
                ImportFileConflictEventHandler conflictHandler = ImportFileConflictEvent;
                if (conflictHandler != null)
                {
                    conflictHandler(this, conflictArgs);
                }
                if (!conflictArgs.IsOverWrite)
                {
                    return ImportResult.MediaCopyConflict;
                }
            }

            return CopyFiles(mediaList);
        }

        /// <summary>
        /// 在盘上找导出给本终端的目录，读出导入设置并核对MAC和终端密码
        /// </summary>
        private ImportResult FindExport(string driveName)
        {
            if (!ReportStatus(ImportStatus.Setting, 0, 0))
            {
                return ImportResult.Cancel;
            }
            // Ordinal sorting makes the chosen export independent of file system enumeration
            // order.
            string[] dirs = Directory.GetDirectories(driveName);
            Array.Sort(dirs, StringComparer.Ordinal);
            // If nothing matches, the result is ImportDirctoryNoExsit when no directory has a
            // setting file. Once any setting fails to read, ReadImportSetErr is kept and a later
            // MAC mismatch does not replace it.
            ImportResult res = ImportResult.ImportDirctoryNoExsit;
            foreach (string dir in dirs)
            {
                string settingPath = Path.Combine(dir, ImportSettingFileName);
                if (!File.Exists(settingPath))
                {
                    continue;
                }
                string mac, pwd, playProgramName;
                ExportPlayProgramInfo info = new ExportPlayProgramInfo();
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(settingPath);
                    mac = doc.SelectSingleNode("/ImportSetting/Mac").InnerText.Trim();
                    // The password is not trimmed, unlike the MAC and the plan name, so
                    // surrounding whitespace must match exactly.
                    pwd = doc.SelectSingleNode("/ImportSetting/TerminalPwd").InnerText;
                    playProgramName = doc.SelectSingleNode("/ImportSetting/PlayProgram").InnerText.Trim();
                    XmlNode isCopy = doc.SelectSingleNode("/ImportSetting/IsCopy");
                    // A missing IsCopy means true. A value other than "true" or "false" (case
                    // ignored) throws and counts as an unreadable setting.
                    info.IsCopy = isCopy == null || bool.Parse(isCopy.InnerText.Trim());
                }
                catch (Exception ex)
                {
                    Debug.WriteLine("PlayProgramImporter 读取导入设置失败：" + settingPath + " " + ex.Message);
                    res = ImportResult.ReadImportSetErr;
                    continue;
                }
                // The MAC comparison ignores case, so "AA-BB" matches "aa-bb".
                if (!string.Equals(mac, _mac, StringComparison.OrdinalIgnoreCase))
                {
                    if (res != ImportResult.ReadImportSetErr)
                    {
                        res = ImportResult.MACErr;
                    }
                    continue;
                }

                // The paths are set before the password check, so a TerminalPwdErr completion
                // still reports the disk paths.
                _playProgramName = playProgramName;
                _exportPlayProgramInfo = info;
                _diskPlayProgramPath = Path.Combine(dir, playProgramName);
                _diskMediaDir = Path.Combine(dir, MediaDirName);
                if (!ReportStatus(ImportStatus.Info, 0, 0))
                {
                    return ImportResult.Cancel;
                }
                // Only the first MAC match is tried. A wrong password there does not fall through
                // to later directories.
                return pwd == _terminalPwd ? ImportResult.OK : ImportResult.TerminalPwdErr;
            }
            return res;
        }

        /// <summary>
        /// 拷贝媒体和播放方案，每个文件前报告进度
        /// </summary>
        private ImportResult CopyFiles(List<string> mediaList)
        {
            // The count includes the play program file as the last item. For example, 3 media
            // report 1/4 to 3/4, then 4/4.
            int count = mediaList.Count + 1;
            try
            {
                Directory.CreateDirectory(_destMediaDir);
                for (int i = 0; i < mediaList.Count; i++)
                {
                    if (!ReportStatus(ImportStatus.Sending, i + 1, count))
                    {
                        return ImportResult.Cancel;
                    }
                    // Overwriting is allowed because conflicts were already accepted, or the file
                    // did not exist.
                    File.Copy(mediaList[i], Path.Combine(_destMediaDir, Path.GetFileName(mediaList[i])), true);
                }
                // The play program is copied only after every media file. If any media copy fails
                // or is cancelled, no plan is copied.
                if (!ReportStatus(ImportStatus.Sending, count, count))
                {
                    return ImportResult.Cancel;
                }
                Directory.CreateDirectory(_destPlayProgramDir);
                // The local name is the disk file name, so an existing plan with that name is
                // replaced.
                _playProgramPath = Path.Combine(_destPlayProgramDir, Path.GetFileName(_diskPlayProgramPath));
                File.Copy(_diskPlayProgramPath, _playProgramPath, true);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("PlayProgramImporter 拷贝文件异常：" + ex.Message);
                return ImportResult.CopyFileErr;
            }
            return ImportResult.OK;
        }

        /// <summary>
        /// 用filePath旁的.md5文件校验filePath
        /// </summary>
        private static ImportResult CheckMd5(string filePath, ImportResult noMd5File, ImportResult readFail, ImportResult notMatch)
        {
            string md5Path = filePath + Md5Suffix;
            if (!File.Exists(md5Path))
            {
                return noMd5File;
            }
            string expected;
            try
            {
                // Only IOException maps to readFail. Other exceptions propagate to DoImport and
                // end as UnKonwErr.
                expected = File.ReadAllText(md5Path).Trim();
            }
            catch (IOException)
            {
                return readFail;
            }
            string actual = "";
            if (MD5Helper.CreateMD5(filePath, ref actual) != MD5Helper.FileMD5ErrorMode.OK)
            {
                return readFail;
            }
            // The hex text is compared ignoring case, so upper- or lower-case .md5 contents both
            // match.
            return string.Equals(expected, actual, StringComparison.OrdinalIgnoreCase) ? ImportResult.OK : notMatch;
        }

        /// <summary>
        /// 本地文件localPath是否与盘上媒体diskMediaPath的MD5相同
        /// </summary>
        private static bool IsSameMd5(string localPath, string diskMediaPath)
        {
            string actual = "";
            MD5Helper.CreateMD5(localPath, ref actual);
            // The disk file's own .md5 is used as its hash, since the earlier step already checked
            // the file against it. Exceptions here end the import as MediaConflict.
            return string.Equals(File.ReadAllText(diskMediaPath + Md5Suffix).Trim(), actual, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 报告状态；返回false表示导入已被取消
        /// </summary>
        private bool ReportStatus(ImportStatus status, int importFileIndex, int importFileCount)
        {
            ImportStatusChangeEventHandler handler = ImportStatusChangeEvent;
            if (handler != null)
            {
                handler(this, new ImportStatusChangeEventArgs(status, _playProgramName, importFileIndex, importFileCount, _bShowProgress));
            }
            // The flag is read after the handler runs, so a handler that calls CancelImport stops
            // the import at this step.
            return !_bCancel;
        }
    }
}
