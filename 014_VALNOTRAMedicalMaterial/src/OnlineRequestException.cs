/*
 * An exception that carries a string error code, such as the urn values in OnlineRequestErrorCode,
 * and a TraceEventType severity alongside the message. The four constructors pair the message with
 * an optional inner exception and an optional severity; when no severity is given it defaults to
 * Verbose. DetailedMessage and AdditionalLog are set only through their properties, and ToString
 * prints them ahead of the standard exception text.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace VALNOTRA.Medical.Material
{
    /// <summary>
    /// 百度推广异常封装类
    /// </summary>
    public class OnlineRequestException : Exception
    {
        public OnlineRequestException(string errorCode, string message)
            : base(message)
        {
            this.Severity = TraceEventType.Verbose;
            this.ErrorCode = errorCode;
        }

        public OnlineRequestException(string errorCode, string message, TraceEventType severity)
            : base(message)
        {
            this.ErrorCode = errorCode;
            this.Severity = severity;
        }

        public OnlineRequestException(string errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            this.Severity = TraceEventType.Verbose;
            this.ErrorCode = errorCode;
        }

        public OnlineRequestException(string errorCode, string message, Exception innerException, TraceEventType severity)
            : base(message, innerException)
        {
            this.ErrorCode = errorCode;
            this.Severity = severity;
        }

        public string ErrorCode { get; set; }

        public string DetailedMessage { get; set; }

        public TraceEventType Severity { get; set; }

        public string AdditionalLog { get; set; }

        /// <summary>
        /// Output begins with ErrorCode and Message lines and adds DetailedMessage and
        /// AdditionalLog only when they are non-empty. It then appends base.ToString(), which
        /// repeats the message along with the type name, stack trace and any inner exception.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ErrorCode:").AppendLine(this.ErrorCode);
            sb.Append("Message:").AppendLine(this.Message);
            if (!string.IsNullOrEmpty(this.DetailedMessage))
            {
                sb.Append("DetailedMessage:").AppendLine(this.DetailedMessage);
            }
            if (!string.IsNullOrEmpty(this.AdditionalLog))
            {
                sb.Append("AdditionalLog:").AppendLine(this.AdditionalLog);
            }
            sb.AppendLine(base.ToString());
            return sb.ToString();
        }
    }
}
