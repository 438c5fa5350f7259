using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Single shared entry point that picks a parser for a page type and can swap the matching
    /// patterns in RegexExpressions at run time.
    /// </summary>
    public class AdParserFactory
    {
        private static readonly AdParserFactory Instance = new AdParserFactory();

        private AdParserFactory()
        { }

        public static AdParserFactory GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// A new parser is built on every call, so each one reads the RegexExpressions fields as
        /// they stand at that moment and picks up any pattern set by UpdateParseRegular. Unknown
        /// types fall back to the desktop parser.
        /// </summary>
        private SearchEngineAdParser GetAdParser(AdParserType adParserType)
        {
            switch (adParserType)
            {
                case AdParserType.BaiduAllAd:
                    return new BaiduAllAdParser();
                case AdParserType.BaiduPcMedical:
                    return new BaiduAllAdParserPcMedical();
                case AdParserType.BaiduMobileMedical:
                    return new BaiduAllAdParserMobileMedical();
                case AdParserType.BaiduAutoBidAd:
                    return new BaiduAutoBidParser();
                case AdParserType.BaiduMobileAd:
                    return new BaiduMobileAutoBidParser();
                case AdParserType.SougouAutoBidAd:
                    return new SogouAutoBidParser();
                default:
                    return new BaiduAllAdParser();
            }
        }

        public ParserResult GetParserResult(AdParserType adParserType, string html)
        {
            return GetAdParser(adParserType).Parse(html);
        }

        public ParserResult GetParserResult(AdParserType adParserType, string keyword, string html)
        {
            return GetAdParser(adParserType).Parse(keyword, html);
        }

        /// <summary>
        /// Keys are matched without regard to case, after the text "regexexpressions" is removed
        /// from them. For example, "RegexExpressionsBaiduAdLeft" or "baiduadleft" both set
        /// BaiduAdLeft. Keys that match no field are ignored.
        /// </summary>
        public void UpdateParseRegular(IDictionary<string, string> configInfo)
        {
            var type = typeof(RegexExpressions);
            var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
            var regexExpressions = new RegexExpressions();
            // A null or empty dictionary leaves every pattern unchanged.
            if (configInfo != null && configInfo.Count != 0)
            {
                foreach (var info in configInfo)
                {
                    var param = info;
                    var field = fields.FirstOrDefault(p => p.Name.ToLower() == param.Key.ToLower().Replace("regexexpressions", ""));
                    if (field != null)
                    {
                        // These fields are static, so the instance passed here is not used. An
                        // invalid pattern makes the Regex constructor throw ArgumentException, and
                        // entries applied before it stay in effect. Only RegexExpressions can be
                        // changed this way; SogouRegexExpressions cannot.
                        field.SetValue(regexExpressions, new Regex(info.Value));
                    }
                }
            }
        }
    }
}
