/*
 * Carries API failures as a code plus a readable tip. ApiErrorCode and ApiErrorTips declare
 * constants under matching names, so an error is built from a same-named pair, such as new
 * ApiError(ApiErrorCode.ErrorDevice, ApiErrorTips.ErrorDevice). The codes are strings, so they are
 * compared and returned as text.
 */
using System;

namespace VALNOTRA.BaiduApiRank
{
    public class ApiError
    {
        public String ErrorCode { get; set; }

        public String ErrorTips { get; set; }

        /// <summary>
        /// Both values are stored as given, without lookup, so a mismatched code and tip is not
        /// detected.
        /// </summary>
        public ApiError(String errorCode, String errorTips)
        {
            ErrorCode = errorCode;
            ErrorTips = errorTips;
        }
    }

    public class ApiErrorCode
    {
        public const String KewordsIsZero = "90191801";

        public const String KewordsIsMore = "90191802";

        public const String ErrorDevice = "90191803";

        public const String ErrorDisplay = "90191804";

        public const String ErrorPageNum = "90191805";

        public const String ErrorRegion = "90191806";

        public const String ServerBusy = "90191807";

        public const String ServerInternalError = "90191808";
    }

    public class ApiErrorTips
    {
        public const String KewordsIsZero = "The request keyword number is zero";

        public const String KewordsIsMore = "The request keyword number is more than maximum";

        public const String ErrorDevice = "The request device code is neither 0(PC) nor 1(MOBILE)";

        public const String ErrorDisplay = "request display code is neither 0(HTML) nor 1(Structure)";

        public const String ErrorPageNum = "request page number is invalid";

        public const String ErrorRegion = "request region code is invalid";

        public const String ServerBusy = "The Server is too busy to response, please try again later";

        public const String ServerInternalError = "Server internal error, please check your request and try again later.";
    }
}
