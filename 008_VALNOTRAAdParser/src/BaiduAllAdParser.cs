using System.Collections.Generic;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Desktop Baidu parser. It tries four ad types in this order: left, top, right and brand. Only
    /// left and top fill IsDeepLink.
    /// </summary>
    internal class BaiduAllAdParser : SearchEngineAdParser
    {
        private readonly List<AdTypeParseRule> _parseRules;
        private readonly ParserUtils _parserUtils = new ParserUtils();

        public BaiduAllAdParser()
        {
            _parseRules = CreateParseRule();
        }

        private List<AdTypeParseRule> CreateParseRule()
        {
            var adTypeParseRuleList = new List<AdTypeParseRule>();

            var baiduLeftAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduLeft",
                ParseRule = RegexExpressions.BaiduAdLeft,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    Title = RegexExpressions.BaiduAdLeftTitle,
                    Description = RegexExpressions.BaiduAdLeftDescription,
                    DisplayUrl = RegexExpressions.BaiduAdLeftDisplayUrl,
                    IsDeepLink=RegexExpressions.BaiduDeepLink,
                }
            };
            adTypeParseRuleList.Add(baiduLeftAdParseRule);

            var baiduTopAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduTop",
                ParseRule = RegexExpressions.BaiduAdTop,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    Title = RegexExpressions.BaiduAdTopTitle,
                    Description = RegexExpressions.BaiduAdTopDescription,
                    DisplayUrl = RegexExpressions.BaiduAdTopDisplayUrl,
                    IsDeepLink=RegexExpressions.BaiduDeepLink,
                }
            };
            adTypeParseRuleList.Add(baiduTopAdParseRule);

            var baiduRightAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduRight",
                ParseRule = RegexExpressions.BaiduAdRight,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    Title = RegexExpressions.BaiduAdRightTitle,
                    Description = RegexExpressions.BaiduAdRightDescription,
                    DisplayUrl = RegexExpressions.BaiduAdRightDisplayUrl
                }
            };
            adTypeParseRuleList.Add(baiduRightAdParseRule);

            var baiduBrandAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduBrand",
                ParseRule = RegexExpressions.BaiduAdBrand,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    Title = RegexExpressions.BaiduAdBrandTitle,
                    Description = RegexExpressions.BaiduAdBrandDescription,
                    DisplayUrl = RegexExpressions.BaiduAdBrandDisplayUrl
                }
            };
            adTypeParseRuleList.Add(baiduBrandAdParseRule);

            return adTypeParseRuleList;
        }

        /// <summary>
        /// The order matters. Removing line breaks first lets the non-Singleline head and script
        /// patterns span lines. Collapsing whitespace between tags last gives the "&gt;&lt;" joins
        /// that the block patterns expect.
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
        /// The keyword comes from the raw HTML, because the washer removes the head section that
        /// contains the title.
        /// </summary>
        public override ParserResult Parse(string html)
        {
            var washerReturn = StringWasher(html);

            return new ParserResult
            {
                Keyword = _parserUtils.GetSearchKeyword(html).Replace(BaiduTitleR,string.Empty).Trim(),
                SearchEngineType = SearchEngineType.Baidu,
                AdList = _parserUtils.ParseAd(washerReturn, _parseRules)
            };
        }
    }
}
