/*
 * Logs an exception to the ApiException logger and rethrows it as a Qihu360ApiException carrying
 * an error code, so callers deal with a single exception type.
 */
using VALNOTRA.Common;
using System;
using System.Net;

namespace VALNOTRA.Report.API.Qihu
{
    public class QihuExceptionHandler
    {
        private const string ApiLogName = "ApiException";
        /// <summary>
        /// API返回错误记录日志
        /// </summary>
        public static void DbRecordLog(Exception ex)
        {
            LogHandler log = LogHandlerService.GetLogger(ApiLogName);
            // The logger is registered on first use, then fetched again before writing.
            if (log == null)
            {
                LogHandlerService.RegisterLogger(ApiLogName);
                log = LogHandlerService.GetLogger(ApiLogName);
            }
            log.WriteLog(ex.ToString());
        }

        /// <summary>
        /// 处理Web request请求的异常
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Qihu360ApiException HandleException(Exception ex)
        {
            DbRecordLog(ex);
            // Every branch throws, so this method never returns a value. An exception that is
            // already a Qihu360ApiException is rethrown as it is after logging.
            if (ex is Qihu360ApiException)
            {
                throw ex;
            }
            else if (ex is WebException)
            {
                var webException = ex as WebException;
                // Status picks the code: name resolution or connect failure gives 20006, timeout
                // gives 20002, and any other status gives 20001, as does any non-web exception.
                switch (webException.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                    case WebExceptionStatus.ConnectFailure:
                        throw new Qihu360ApiException("20006", webException.Message);
                    case WebExceptionStatus.Timeout:
                        throw new Qihu360ApiException("20002", webException.Message);
                    default:
                        throw new Qihu360ApiException("20001", webException.Message);
                }
            }
            else
            {
                throw new Qihu360ApiException("20001", ex.Message);
            }
        }
    }
}
