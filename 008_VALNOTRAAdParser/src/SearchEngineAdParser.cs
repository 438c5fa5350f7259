using System;
using System.Text.RegularExpressions;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Base for every engine and layout parser. Subclasses supply Parse(html); the two-argument
    /// overload replaces the keyword read from the page with the one the caller gives.
    /// </summary>
    internal abstract class SearchEngineAdParser
    {
        protected const string BaiduTitleR = "_百度搜索";
        protected const string SogouTitleR = "- 搜狗搜索";
        public abstract ParserResult Parse(string html);

        public virtual ParserResult Parse(string keyword, string html)
        {
            var result = Parse(html);
            result.Keyword = keyword;
            return result;
        }

        /// <summary>
        /// A null or empty string is returned unchanged. Otherwise CRLF becomes a space, a tab
        /// becomes two spaces, and the ends are trimmed.
        /// </summary>
        protected virtual string StringWasher(string str)
        {
            string retStr = str;
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Replace("\r\n", " ").Replace("\t", "  ").Trim();
                retStr = str;
            }
            return retStr;
        }

        /// <summary>
        /// Returns null instead of throwing when the pattern is invalid, so callers must handle a
        /// null result.
        /// </summary>
        protected string ReplaceRegex(string html, string pattern, string replaceWith)
        {
            string result = null;
            try
            {
                result = Regex.Replace(html, pattern, replaceWith);
            }
            catch (ArgumentException)
            {
            }

            return result;
        }
    }
}
