using System;
using System.Linq;

namespace VALNOTRA.Report.Model.Validate
{
    /// <summary>
    /// 验证用的文本、URL 检查方法。返回 true 表示通过
    /// </summary>
    public static class VALNOTRAObjectValidationUtility
    {
        /// <summary>
        /// 长度在 min 和 max 之间（含两端）；中文等非 ASCII 字符按 2 个字符计算。null 的长度为 0
        /// </summary>
        public static bool CheckTextFieldLengthContainsCN(string text, int min, int max)
        {
            int length = string.IsNullOrEmpty(text) ? 0 : text.Sum(c => c > 127 ? 2 : 1);
            return length >= min && length <= max;
        }

        /// <summary>
        /// 长度不超过 max
        /// </summary>
        public static bool CheckTextFieldLength(string text, int max)
        {
            return text == null || text.Length <= max;
        }

        /// <summary>
        /// 含有 badChars 中任一字符时返回 false
        /// </summary>
        public static bool CheckContainBadChar(string text, string badChars)
        {
            return string.IsNullOrEmpty(text) || text.IndexOfAny(badChars.ToCharArray()) < 0;
        }

        /// <summary>
        /// 以 invalidEnd 结尾时返回 false
        /// </summary>
        public static bool CheckTextEndOfInvalidChar(string text, string invalidEnd)
        {
            return string.IsNullOrEmpty(text) || !text.EndsWith(invalidEnd, StringComparison.Ordinal);
        }

        /// <summary>
        /// 访问 URL：http(s) 地址（可省略 http://），主机名中要有“.”，不能有空白
        /// </summary>
        public static bool CheckDestinationUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.Any(char.IsWhiteSpace))
            {
                return false;
            }
            Uri uri;
            string full = url.Contains("://") ? url : "http://" + url;
            return Uri.TryCreate(full, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && uri.Host.Contains('.');
        }

        /// <summary>
        /// 显示 URL：规则同访问 URL
        /// </summary>
        public static bool CheckDisplayUrl(string url)
        {
            return CheckDestinationUrl(url);
        }
    }

    /// <summary>
    /// 奇虎专用的验证方法
    /// </summary>
    public static class QihuObjectValidationUtility
    {
        /// <summary>
        /// 去掉通配符的括号“{”“}”和换行后，再按含中文的长度规则检查
        /// </summary>
        public static bool CheckTextFieldLengthCNTrimWildcardAndEnter(string text, int min, int max)
        {
            string trimmed = text == null ? null : text.Replace("{", "").Replace("}", "").Replace("\r", "").Replace("\n", "");
            return VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(trimmed, min, max);
        }
    }
}
