using System;
using System.Collections.Generic;

namespace Nova.DrataVik.OfflinePlayProgram
{
    /// <summary>
    /// 导入状态改变事件委托
    /// </summary>
    public delegate void ImportStatusChangeEventHandler(object sender, ImportStatusChangeEventArgs e);

    /// <summary>
    /// 导入文件冲突事件委托
    /// </summary>
    public delegate void ImportFileConflictEventHandler(object sender, ImportFileConflictEventArgs e);

    /// <summary>
    /// 导入播放方案完成事件委托
    /// </summary>
    public delegate void ImportPlayProgramCompleteEventHandler(object sender, ImportPlayProgramCompleteEventArgs e);

    /// <summary>
    /// 导入状态改变事件参数
    /// </summary>
    public class ImportStatusChangeEventArgs : EventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ImportStatusChangeEventArgs(ImportStatus importStatus, string playProgramName, int importFileIndex, int importFileCount, bool isShowProgress)
        {
            ImportStatus = importStatus;
            PlayProgramName = playProgramName;
            // Index and count are 0 outside the copy stage. While copying, the final report has
            // index equal to count, and that step is the play program file.
            ImportFileIndex = importFileIndex;
            ImportFileCount = importFileCount;
            IsShowProgress = isShowProgress;
        }

        /// <summary>
        /// 当前阶段
        /// </summary>
        public ImportStatus ImportStatus { get; private set; }

        /// <summary>
        /// 播放方案文件名，尚未读到导入设置时为空
        /// </summary>
        public string PlayProgramName { get; private set; }

        /// <summary>
        /// 正在拷贝的文件序号（从1开始）
        /// </summary>
        public int ImportFileIndex { get; private set; }

        /// <summary>
        /// 要拷贝的文件数
        /// </summary>
        public int ImportFileCount { get; private set; }

        /// <summary>
        /// 是否在屏上显示进度：找到导出给本终端的播放方案后为true
        /// </summary>
        public bool IsShowProgress { get; private set; }
    }

    /// <summary>
    /// 导入文件冲突事件参数
    /// </summary>
    public class ImportFileConflictEventArgs : EventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ImportFileConflictEventArgs(List<string> conflictMediaList)
        {
            // The list is stored as given, so handlers see the same instance the importer built.
            ConflictMediaList = conflictMediaList;
            // Overwrite is the default. With no conflict handler attached, the import goes on and
            // replaces the local files.
            IsOverWrite = true;
        }

        /// <summary>
        /// 会被覆盖的本地媒体文件路径
        /// </summary>
        public List<string> ConflictMediaList { get; private set; }

        /// <summary>
        /// 是否覆盖，默认覆盖；置为false则导入以媒体冲突结束
        /// </summary>
        public bool IsOverWrite { get; set; }
    }

    /// <summary>
    /// 导入播放方案完成事件参数
    /// </summary>
    public class ImportPlayProgramCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ImportPlayProgramCompleteEventArgs(ImportResult importResult, string diskPlayProgramPath, string diskMediaDir, string playProgramPath, string localMediaDir, ExportPlayProgramInfo exportPlayProgramInfo)
        {
            // LocalMediaDir is set even when nothing was copied. PlayProgramPath stays null unless
            // the play program file was copied.
            ImportResult = importResult;
            DiskPlayProgramPath = diskPlayProgramPath;
            DiskMediaDir = diskMediaDir;
            PlayProgramPath = playProgramPath;
            LocalMediaDir = localMediaDir;
            // The settings object is the one the importer read, and it is null when no export
            // directory matched.
            ExportPlayProgramInfo = exportPlayProgramInfo;
        }

        /// <summary>
        /// 导入结果
        /// </summary>
        public ImportResult ImportResult { get; private set; }

        /// <summary>
        /// 盘上的播放方案文件路径
        /// </summary>
        public string DiskPlayProgramPath { get; private set; }

        /// <summary>
        /// 盘上的媒体目录
        /// </summary>
        public string DiskMediaDir { get; private set; }

        /// <summary>
        /// 拷贝到本地的播放方案文件路径
        /// </summary>
        public string PlayProgramPath { get; private set; }

        /// <summary>
        /// 本地媒体目录
        /// </summary>
        public string LocalMediaDir { get; private set; }

        /// <summary>
        /// 导出设置，未读到导入设置时为null
        /// </summary>
        public ExportPlayProgramInfo ExportPlayProgramInfo { get; private set; }
    }

    /// <summary>
    /// 导出时给定的设置
    /// </summary>
    public class ExportPlayProgramInfo
    {
        /// <summary>
        /// 是否拷贝到本地；为false时不拷贝，直接从盘上播放
        /// </summary>
        public bool IsCopy { get; set; }
    }
}
