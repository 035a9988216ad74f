using System;
using Nova.Systems;

namespace Nova.DrataVik.Common
{
    /// <summary>
    /// 读取本机时区
    /// </summary>
    public static class TimeZoneParser
    {
        /// <summary>
        /// 本机当前时区；有夏令时的，日期为今年夏令时的开始和结束时间
        /// </summary>
        public static TimeZoneInformation GetCurrentTimeZone()
        {
            System.TimeZoneInfo local = System.TimeZoneInfo.Local;
            TimeZoneInformation info = new TimeZoneInformation();
            info.id = local.Id;
            info.displayName = local.DisplayName;
            info.standardName = local.StandardName;
            info.daylightName = local.DaylightName;
            // The bias is the number of minutes to add to local time to get UTC, so UTC+8 gives
            // -480.
            info.bias = -(int)local.BaseUtcOffset.TotalMinutes;
            int year = DateTime.Now.Year;
            // If several rules cover this year, the last one wins; with none, the daylight fields
            // keep their default values.
            foreach (System.TimeZoneInfo.AdjustmentRule rule in local.GetAdjustmentRules())
            {
                if (rule.DateStart.Year <= year && rule.DateEnd.Year >= year)
                {
                    info.daylightBias = -(int)rule.DaylightDelta.TotalMinutes;
                    info.daylightDate = TransitionDate(rule.DaylightTransitionStart, year);
                    info.standardDate = TransitionDate(rule.DaylightTransitionEnd, year);
                }
            }
            return info;
        }

        /// <summary>
        /// 某年的时区切换时间
        /// </summary>
        private static DateTime TransitionDate(System.TimeZoneInfo.TransitionTime time, int year)
        {
            int day = time.Day;
            if (!time.IsFixedDateRule)
            {
                // 当月第Week个DayOfWeek，第5个表示最后一个
                int first = (int)time.DayOfWeek - (int)new DateTime(year, time.Month, 1).DayOfWeek;
                // Example: Week 2, Sunday, in a month starting on Wednesday gives first = -3, then
                // 1 + 4 + 7 = day 12.
                day = 1 + (first + 7) % 7 + (time.Week - 1) * 7;
                // Week 5 means the last occurrence, so when a fifth one does not exist, step back
                // one week.
                while (day > DateTime.DaysInMonth(year, time.Month))
                {
                    day -= 7;
                }
            }
            // Only the clock part of the transition time is added to the computed date.
            return new DateTime(year, time.Month, day) + time.TimeOfDay.TimeOfDay;
        }
    }
}
