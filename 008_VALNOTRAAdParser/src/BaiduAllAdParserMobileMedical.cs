using System.Collections.Generic;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Parser for the mobile medical layout. It uses a single "BaiduLeft" rule, and that rule is
    /// the only one that fills IsDeepLink.
    /// </summary>
    internal class BaiduAllAdParserMobileMedical : SearchEngineAdParser
    {
        private readonly List<AdTypeParseRule> _parseRules;
        private readonly ParserUtils _parserUtils = new ParserUtils();

        public BaiduAllAdParserMobileMedical()
        {
            _parseRules = CreateParseRule();
        }

        private List<AdTypeParseRule> CreateParseRule()
        {
            var adTypeParseRuleList = new List<AdTypeParseRule>();

            var baiduLeftAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduLeft",
                ParseRule = RegexExpressions.BaiduMobileMedicalAdLeft,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    Title = RegexExpressions.BaiduMobileMedicalAdLeftTitle,
                    Description = RegexExpressions.BaiduMobileMedicalAdLeftDescription,
                    DisplayUrl = RegexExpressions.BaiduMobileMedicalAdLeftDisplayUrl,
                    IsDeepLink = RegexExpressions.BaiduMobileMedicalDeepLink,
                }
            };
            adTypeParseRuleList.Add(baiduLeftAdParseRule);

            return adTypeParseRuleList;
        }

        /// <summary>
        /// The order of these steps matters. Line breaks go first because "." does not match a
        /// newline, and the head and script patterns could not cross lines otherwise. Whitespace
        /// between tags is collapsed last, so that "&gt; \n &lt;" becomes "&gt;&lt;", which the
        /// rule patterns expect.
        /// </summary>
        protected override string StringWasher(string input)
        {
            var returnStr = string.Empty;
            returnStr = RegexExpressions.RegexStringWasher1.Replace(input, "");
            returnStr = RegexExpressions.RegexStringWasher2.Replace(returnStr, "");
            returnStr = RegexExpressions.RegexStringWasher3.Replace(returnStr, "");
            returnStr = RegexExpressions.RegexStringWasher4.Replace(returnStr, "><");
            return returnStr;
        }

        /// <summary>
        /// The keyword is read from the raw HTML, because the washer removes the head section and
        /// the title with it.
        /// </summary>
        public override ParserResult Parse(string html)
        {
            var washerReturn = StringWasher(html);

            return new ParserResult
            {
                Keyword = _parserUtils.GetSearchKeyword(html).Replace(BaiduTitleR, string.Empty).Trim(),
                SearchEngineType = (SearchEngineType.Baidu),
                AdList = _parserUtils.ParseAd(washerReturn, _parseRules)
            };
        }
    }
}
