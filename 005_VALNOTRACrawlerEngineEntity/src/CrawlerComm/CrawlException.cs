using System;

namespace VALNOTRA.CrawlerComm
{
    /// <summary>
    /// 抓取错误，ErrorCode 为错误代码（10001-10003，20001-20006）
    /// </summary>
    public class CrawlException : Exception
    {
        /// <summary>
        /// innerException is optional. ErrorCode is kept apart from Message so callers can branch
        /// on the code.
        /// </summary>
        public CrawlException(string errorCode, string message, Exception innerException = null)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; set; }
    }
}
