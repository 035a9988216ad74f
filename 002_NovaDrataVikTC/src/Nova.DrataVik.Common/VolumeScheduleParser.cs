using System;
using System.Collections.Generic;

namespace Nova.DrataVik.Common
{
    /// <summary>
    /// 从某时刻起使用的音量
    /// </summary>
    public class VolumeInfo
    {
        public TimeSpan VolumeTsp { get; set; }

        /// <summary>
        /// 音量，0至100
        /// </summary>
        public int Volume { get; set; }
    }

    /// <summary>
    /// 解析音量日程设置，格式为"时:分:秒,音量;..."，如"08:00:00,60;22:00:00,0"
    /// </summary>
    public class VolumeScheduleParser
    {
        private readonly List<VolumeInfo> _volumeList = new List<VolumeInfo>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="schedule">音量日程设置</param>
        /// <param name="success">格式正确时为true</param>
        public VolumeScheduleParser(string schedule, ref bool success)
        {
            try
            {
                // Empty entries are skipped, so "" or ";" succeeds with an empty list; a null
                // schedule throws and reports false.
                foreach (string item in schedule.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] fields = item.Split(',');
                    // A missing comma, bad time or non-numeric volume aborts here, but entries
                    // parsed before it stay in the list. Volume range is not checked.
                    _volumeList.Add(new VolumeInfo { VolumeTsp = TimeSpan.Parse(fields[0]), Volume = int.Parse(fields[1]) });
                }
                success = true;
            }
            catch (Exception)
            {
                success = false;
            }
        }

        /// <summary>
        /// 把日程加入列表
        /// </summary>
        public bool GetVolumecheduleList(ref List<VolumeInfo> volumeList)
        {
            // Appends without clearing, so calling twice duplicates entries; volumeList must not
            // be null.
            volumeList.AddRange(_volumeList);
            return true;
        }
    }
}
