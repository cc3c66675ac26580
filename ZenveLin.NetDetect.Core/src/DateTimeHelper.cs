/*
 * Static date helpers that share one fallback: failed parses in GetRandomTime yield DefaultTime,
 * and every failure path in GetTimeFileString yields the current time as a file-name stamp. The
 * other methods compare dates against the local clock or format it as text.
 */
using System;

namespace ZenveLin.NetDetect.Core
{
    /// <summary>
    /// 日期时间 帮助类
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>
        /// Builds a new value on each read and serves as the fallback result of GetRandomTime.
        /// </summary>
        public static DateTime DefaultTime
        {
            get
            {
                return new DateTime(2000, 1, 1);
            }
        }

        /// <summary>
        /// 在指定的两个日期时间之间产生一个随机时间
        /// </summary>
        public static DateTime GetRandomTime(string startTime, string endTime)
        {
            DateTime dtStart;
            DateTime dtEnd;
            // Argument order does not matter: the earlier time is the base, and an offset of
            // RandomHelper.Next(1, span) whole seconds is added to it, so a 10-second span uses
            // Next(1, 10).
            if (DateTime.TryParse(startTime, out dtStart) && DateTime.TryParse(endTime, out dtEnd))
            {
                long llRandom = 0;
                // Drawn in whole seconds: a span in ticks passes int's range after about 214
                // seconds.
                if (dtStart.Ticks > dtEnd.Ticks)
                    llRandom = RandomHelper.Next(1, (int)((dtStart.Ticks - dtEnd.Ticks) / TimeSpan.TicksPerSecond)) * TimeSpan.TicksPerSecond + dtEnd.Ticks;
                else
                    llRandom = RandomHelper.Next(1, (int)((dtEnd.Ticks - dtStart.Ticks) / TimeSpan.TicksPerSecond)) * TimeSpan.TicksPerSecond + dtStart.Ticks;

                if (llRandom == 0)
                    return DateTimeHelper.DefaultTime;

                return new DateTime(llRandom);
            }
            else
            {
                // Either string failing to parse gives DefaultTime instead of an exception.
                return DateTimeHelper.DefaultTime;
            }
        }

        /// <summary>
        /// 判断输入的 日期时间 是否是本日
        /// </summary>
        public static bool IsToday(DateTime dtime)
        {
            // Compares calendar dates only, so any time of day on the local current date counts.
            return dtime.Date == DateTime.Now.Date;
        }

        /// <summary>
        /// 计算输入日期与当前日期之间相差的天数
        /// </summary>
        public static int SubtractDays(DateTime dtime)
        {
            // Days truncates toward zero: an input 36 hours in the past gives 1, and future inputs
            // give zero or negative values.
            return DateTime.Now.Subtract(dtime).Days;
        }

        /// <summary>
        /// 比较输入的两个日期对象是否相同
        /// </summary>
        public static bool IsEqualDatetime(DateTime dt1, DateTime dt2)
        {
            // Seconds and smaller parts of the difference are ignored, so 10:00:50 and 10:01:10
            // (20 seconds apart) are equal, while 10:00 and 10:01:00 are not.
            TimeSpan timeSpan1 = new TimeSpan(dt1.Ticks);
            TimeSpan timeSpan2 = new TimeSpan(dt2.Ticks);
            TimeSpan timeSpan = timeSpan1.Subtract(timeSpan2);

            int iVal = timeSpan.Days * 24 * 60 * 60 + timeSpan.Hours * 3600 + timeSpan.Minutes * 60;
            return iVal == 0;
        }
        /// <summary>
        /// 获取当前时间的文件名部分字符串
        /// </summary>
        public static string GetCurrentTimeFileString()
        {
            return DateTime.Now.ToString("yyyyMMdd-HHmmss");
        }
        /// <summary>
        /// 获取当前时间字符串
        /// </summary>
        public static string GetCurrentTimeString()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        /// <summary>
        /// 获取时间文件字符部分
        /// </summary>
        public static string GetTimeFileString(string fileName)
        {
            try
            {
                if (StringHelper.IsNullOrWhiteSpace(fileName))
                    return GetCurrentTimeFileString();

                // Splits the extension-free name on underscores, dropping empty pieces;
                // "report_时间(abc).txt" gives "abc".
                string[] fStrs = FileHelper.GetFileNameNoExt(fileName).Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                if (fStrs == null || fStrs.Length <= 0)
                    return GetCurrentTimeFileString();

                foreach (string fStr in fStrs)
                {
                    if (fStr.StartsWith("时间("))
                        return fStr.Replace("时间(", "").Replace(")", "");
                }

                return GetCurrentTimeFileString();
            }
            catch (Exception)
            {
                // Any exception from the helpers also falls back to the current time stamp.
                return GetCurrentTimeFileString();
            }
        }
    }
}
