using System;
using System.Collections.Generic;

namespace Nova.DrataVik.Common
{
    /// <summary>
    /// 某月的亮度日程
    /// </summary>
    public class BrightnessScheduleInfo
    {
        /// <summary>
        /// 月份，"1"至"12"
        /// </summary>
        public string Month { get; set; }

        /// <summary>
        /// 当月每天的亮度设置
        /// </summary>
        public List<BrightnessInfo> BrightnessList { get; set; }
    }

    /// <summary>
    /// 从某时刻起使用的亮度
    /// </summary>
    public class BrightnessInfo
    {
        public TimeSpan BrightnessTsp { get; set; }
        public byte Brightness { get; set; }
    }

    /// <summary>
    /// 解析亮度日程设置，格式为"月,时:分:秒,亮度;..."，如"1,08:00:00,200;1,20:00:00,80"
    /// </summary>
    public class BrightnessScheduleParser
    {
        private readonly List<BrightnessScheduleInfo> _scheduleList = new List<BrightnessScheduleInfo>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="schedule">亮度日程设置</param>
        /// <param name="success">格式正确时为true</param>
        public BrightnessScheduleParser(string schedule, ref bool success)
        {
            try
            {
                foreach (string item in schedule.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] fields = item.Split(',');
                    BrightnessScheduleInfo info = _scheduleList.Find(s => s.Month == fields[0].Trim());
                    if (info == null)
                    {
                        info = new BrightnessScheduleInfo { Month = fields[0].Trim(), BrightnessList = new List<BrightnessInfo>() };
                        _scheduleList.Add(info);
                    }
                    info.BrightnessList.Add(new BrightnessInfo { BrightnessTsp = TimeSpan.Parse(fields[1]), Brightness = byte.Parse(fields[2]) });
                }
                success = true;
            }
            catch (Exception)
            {
                success = false;
            }
        }

        /// <summary>
        /// 把各月的日程加入列表
        /// </summary>
        public bool GetBrightnessScheduleList(ref List<BrightnessScheduleInfo> scheduleList)
        {
            scheduleList.AddRange(_scheduleList);
            return true;
        }
    }
}
