using System.Collections.Generic;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Parser for the desktop medical layout, with a single "BaiduLeft" rule that also fills
    /// IsDeepLink.
    /// </summary>
    internal class BaiduAllAdParserPcMedical : SearchEngineAdParser
    {
        private readonly List<AdTypeParseRule> _parseRules;
        private readonly ParserUtils _parserUtils = new ParserUtils();

        public BaiduAllAdParserPcMedical()
        {
            _parseRules = CreateParseRule();
        }

        private List<AdTypeParseRule> CreateParseRule()
        {
            var adTypeParseRuleList = new List<AdTypeParseRule>();

            var baiduLeftAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduLeft",
                ParseRule = RegexExpressions.BaiduPcMedicalAdLeft,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    Title = RegexExpressions.BaiduPcMedicalAdLeftTitle,
                    Description = RegexExpressions.BaiduPcMedicalAdLeftDescription,
                    DisplayUrl = RegexExpressions.BaiduPcMedicalAdLeftDisplayUrl,
                    IsDeepLink=RegexExpressions.BaiduPcMedicalDeepLink,
                }
            };
            adTypeParseRuleList.Add(baiduLeftAdParseRule);


            return adTypeParseRuleList;
        }

        /// <summary>
        /// Line breaks must be removed first so that the non-Singleline head and script patterns
        /// can span lines. Collapsing whitespace between tags must come last so that the block
        /// patterns match "&gt;&lt;".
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
        /// Adverts are matched in the washed text, but the keyword is read from the raw HTML, whose
        /// head section the washer would strip.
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
