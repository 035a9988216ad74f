namespace Nova.Net.Ftp
{
    /// <summary>
    /// 文件的传输状态，名称也是界面语言表的键
    /// </summary>
    public enum FileTransmiteStatus
    {
        Waiting,
        Transmitting,
        Complete,
        Failed
    }

    /// <summary>
    /// 文件集中一个文件的传输情况，界面按它显示进度
    /// </summary>
    public class TransmiteFileInfo
    {
        /// <summary>
        /// 所属的一批文件（如播放日志的屏体名），同一批文件为同一对象
        /// </summary>
        public object Token { get; set; }

        public TransfersInfoBase TransfersInfo { get; set; }

        public FileTransmiteStatus FileStatus { get; set; }

        /// <summary>
        /// 重试次数
        /// </summary>
        public int ReTryTime { get; set; }

        /// <summary>
        /// 传输进度，0到100
        /// </summary>
        public int TransmitePercentage { get; set; }
    }
}
