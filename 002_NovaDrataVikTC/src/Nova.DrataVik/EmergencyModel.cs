using System;

namespace Nova.DrataVik
{
    /// <summary>
    /// 一条紧急插播记录
    /// </summary>
    public class EmergencyModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="emergencyId">记录ID</param>
        /// <param name="playPath">播放列表文件</param>
        /// <param name="mediaPath">媒体所在目录</param>
        /// <param name="executDateTime">开始播放时间(UTC)</param>
        /// <param name="plyDuration">播放时长</param>
        public EmergencyModel(int emergencyId, string playPath, string mediaPath, DateTime executDateTime, TimeSpan plyDuration)
        {
            EmergencyId = emergencyId;
            PlayPath = playPath;
            MediaPath = mediaPath;
            // ExecutDateTime is UTC per the constructor's parameter description, so compare it
            // with UTC time rather than local time.
            ExecutDateTime = executDateTime;
            PlyDuration = plyDuration;
        }

        /// <summary>
        /// All values are fixed at construction, because every property has a private setter.
        /// </summary>
        public int EmergencyId { get; private set; }
        public string PlayPath { get; private set; }
        public string MediaPath { get; private set; }
        public DateTime ExecutDateTime { get; private set; }
        public TimeSpan PlyDuration { get; private set; }
    }
}
