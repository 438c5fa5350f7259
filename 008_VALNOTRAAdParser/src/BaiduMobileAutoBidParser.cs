using System.Collections.Generic;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Parser for the mobile Baidu page. It uses two rules: the top blocks and the bottom blocks,
    /// the latter stored under the "BaiduRight" ad type.
    /// </summary>
    internal class BaiduMobileAutoBidParser : SearchEngineAdParser
    {
        private readonly List<AdTypeParseRule> _parseRules;
        private readonly ParserUtils _parserUtils = new ParserUtils();

        public BaiduMobileAutoBidParser()
        {
            _parseRules = CreateParseRule();
        }

        private List<AdTypeParseRule> CreateParseRule()
        {
            var adTypeParseRuleList = new List<AdTypeParseRule>();

            // Rules are added in this order, top before bottom.
            var topAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduTop",
                ParseRule = RegexExpressions.BaiduMobileAdTop,

                AdAttributeParseRule = new AdAttributeParseRule
                {
                    Title = RegexExpressions.BaiduMobileAdTopTitle,
                    Description = RegexExpressions.BaiduMobileAdTopDescription,
                    DisplayUrl = RegexExpressions.BaiduMobileAdTopDisplayUrl
                }
            };
            adTypeParseRuleList.Add(topAdParseRule);

            // The mobile bottom blocks are labelled "BaiduRight", so they share that label with
            // the desktop right-column adverts.
            var rightAdParseRule = new AdTypeParseRule
            {
                AdType = "BaiduRight",
                ParseRule = RegexExpressions.BaiduMobileAdBottom,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    DisplayUrl = RegexExpressions.BaiduMobileAdBottomDisplayUrl,
                    Title = RegexExpressions.BaiduMobileAdBottomTitle,
                    Description = RegexExpressions.BaiduMobileAdBottomDescription
                }
            };
            adTypeParseRuleList.Add(rightAdParseRule);

            return adTypeParseRuleList;
        }

        /// <summary>
        /// The order of these steps matters. Line breaks go first so that the head and script
        /// patterns, whose "." does not match a newline, can span lines. Whitespace between tags is
        /// collapsed last, so block patterns see "&gt;&lt;".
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
        /// Adverts are matched in the washed HTML, but the keyword is read from the raw HTML,
        /// because washing strips the head section that holds the title.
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
