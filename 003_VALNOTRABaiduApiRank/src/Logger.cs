using System;
using VALNOTRA.Common;

namespace VALNOTRA.BaiduApiRank
{
    /// <summary>
    /// 错误日志，写入程序目录下 log\apirankYYYYMM.log（共用 VALNOTRA.Common 的 LogHandlerService）
    /// </summary>
    internal static class Logger
    {
        private const string LogName = "apirank";

        /// <summary>
        /// Registers "apirank" once, before the first WriteLog, so GetLogger can find it.
        /// </summary>
        static Logger()
        {
            LogHandlerService.RegisterLogger(LogName);
        }

        public static void WriteLog(string title, Exception ex)
        {
            LogHandler logger = LogHandlerService.GetLogger(LogName);
            // The title and the exception are written as two separate entries, title first.
            logger.WriteLog(title);
            logger.WriteLog(ex);
        }
    }
}
