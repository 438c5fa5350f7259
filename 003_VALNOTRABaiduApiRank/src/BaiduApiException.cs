using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.BaiduApiRank
{
    /// <summary>
    /// 百度API返回的错误
    /// </summary>
    public class BaiduApiException : Exception
    {
        /// <summary>
        /// 用户名、密码或token错误的错误码
        /// </summary>
        private const string PasswordInvalidCode = "8206";

        private readonly List<ApiError> _errors;

        /// <summary>
        /// Each error appears in the message as "code tips", joined by a full-width semicolon.
        /// errors must not be null, since both the message and IsPasswordInvalid enumerate it.
        /// </summary>
        public BaiduApiException(List<ApiError> errors)
            : base(string.Join("；", errors.Select(e => e.ErrorCode + " " + e.ErrorTips)))
        {
            _errors = errors;
        }

        /// <summary>
        /// 是否为密码错误
        /// </summary>
        public bool IsPasswordInvalid
        {
            // True if any one of the returned errors carries the password-invalid code, even
            // alongside other errors.
            get { return _errors.Any(e => e.ErrorCode == PasswordInvalidCode); }
        }
    }
}
