using System;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 终端交给升级程序的更新信息，升级程序写回执行结果
    /// </summary>
    [Serializable]
    public class UpdateDrataVikTCInfo
    {
        public int CommandId;
        public int CmdMode;
        public int CmdState;
        public string CmdPara;
        public DateTime ExecuteTime;
        public DateTime OverDueDateTime;
        /// <summary>
        /// 新版本文件所在的临时文件夹
        /// </summary>
        public string TempDirPath;
        /// <summary>
        /// 升级完成后要启动的程序
        /// </summary>
        public string ExecutePath;
        /// <summary>
        /// 执行结果，-1 表示尚无结果
        /// </summary>
        public int CmdRes = -1;
        /// <summary>
        /// 执行结果信息，null 表示尚无结果
        /// </summary>
        public string CmdResInfo = null;
    }

    /// <summary>
    /// 命令执行结果
    /// </summary>
    public enum CmdExcuteRes
    {
        Success = 0,
        Fail
    }
}
