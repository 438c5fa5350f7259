using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Common;

namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// 数据库辅助方法：时间戳转换、拼接 in (...) 列表、记录数据库异常日志
    /// </summary>
    public static class DbHelper
    {
        private const string DbLogName = "DbException";

        /// <summary>
        /// 本地时间转为时间戳（自1970-01-01 本地时间起的秒数）
        /// </summary>
        public static long ConvertDateTimeToTimeStamp(this DateTime time)
        {
            // The date has no time zone, so ToLocalTime treats it as UTC: startTime is the Unix
            // epoch in local time, e.g. 1970-01-01 08:00 at UTC+8. Fractional seconds are
            // truncated.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return (long)(time - startTime).TotalSeconds;
        }

        /// <summary>
        /// 时间戳（秒）转为本地时间
        /// </summary>
        public static DateTime GetNoralTimeFromTimeStamp(string timeStamp)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // long.Parse throws on null or non-numeric input.
            return startTime.AddSeconds(long.Parse(timeStamp));
        }

        /// <summary>
        /// 数据库异常记录日志
        /// </summary>
        public static void DbRecordLog(Exception ex)
        {
            LogHandler log = LogHandlerService.GetLogger(DbLogName);
            if (log == null)
            {
                // The logger is registered on its first use.
                LogHandlerService.RegisterLogger(DbLogName);
                log = LogHandlerService.GetLogger(DbLogName);
            }
            log.WriteLog(ex.ToString());
        }

        /// <summary>
        /// 数字列表拼接为 1,2,3
        /// </summary>
        public static string Concat(IEnumerable<long> ids)
        {
            // Empty input gives an empty string.
            return string.Join(",", ids.Select(p => p.ToString()).ToArray());
        }

        /// <summary>
        /// 字符串列表拼接为 'a','b'（单引号转义）
        /// </summary>
        public static string ConcatString(IEnumerable<string> values)
        {
            // Null becomes '', and O'Neil becomes 'O''Neil'.
            return string.Join(",", values.Select(p => "'" + (p ?? string.Empty).Replace("'", "''") + "'").ToArray());
        }
    }
}
