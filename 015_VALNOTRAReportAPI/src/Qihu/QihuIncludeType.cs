/*
 * Declares the token pair returned for a Qihu account and the exception type that carries an API
 * error code alongside its message.
 */
using System;

namespace VALNOTRA.Report.API.Qihu
{
    public class QihuAccountToken
    {
        public string accessToken { get; set; }
        public string sessionToken { get; set; }
    }

    public class Qihu360ApiException : Exception
    {
        /// <summary>
        /// The message is kept both as the base Exception message and in DetailedMessage.
        /// </summary>
        public Qihu360ApiException(string errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
            DetailedMessage = message;
        }

        public string ErrorCode { get; set; }

        public string DetailedMessage { get; set; }
    }
}
