using System.Collections.Generic;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Sogou parser with three ad types: left, right and brand. These types set only the display
    /// address pattern.
    /// </summary>
    internal class SogouAutoBidParser : SearchEngineAdParser
    {
        private readonly List<AdTypeParseRule> _parseRules;
        private readonly ParserUtils _parserUtils = new ParserUtils();

        public SogouAutoBidParser()
        {
            _parseRules = CreateParseRule();
        }

        private List<AdTypeParseRule> CreateParseRule()
        {
            var adTypeParseRuleList = new List<AdTypeParseRule>();

            // Left adverts are matched only in the slots ad_leftresult_0 to ad_leftresult_9.
            var leftAdParseRule = new AdTypeParseRule
            {
                AdType = "SoGouLeft",
                ParseRule = SogouRegexExpressions.SogouLeft,

                AdAttributeParseRule = new AdAttributeParseRule
                {
                    DisplayUrl = SogouRegexExpressions.SogouLeftDisplayUrl,
                }
            };
            adTypeParseRuleList.Add(leftAdParseRule);

            var rightAdParseRule = new AdTypeParseRule
            {
                AdType = "SoGouRight",
                ParseRule = SogouRegexExpressions.SogouRight,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    DisplayUrl = SogouRegexExpressions.SogouRightDisplayUrl,
                }
            };
            adTypeParseRuleList.Add(rightAdParseRule);

            var brandAdParseRule = new AdTypeParseRule
            {
                AdType = "SoGouBrand",
                ParseRule = SogouRegexExpressions.SogouBrand,
                AdAttributeParseRule = new AdAttributeParseRule
                {
                    DisplayUrl = SogouRegexExpressions.SogouBrandDisplayUrl,
                }
            };
            adTypeParseRuleList.Add(brandAdParseRule);

            return adTypeParseRuleList;
        }

        /// <summary>
        /// The washer patterns come from RegexExpressions, not SogouRegexExpressions, so a run-time
        /// update to them affects Sogou pages too.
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
        /// The keyword is read from the raw HTML, because the washed text has no head section.
        /// </summary>
        public override ParserResult Parse(string html)
        {
            var washerReturn = StringWasher(html);
            return new ParserResult
            {
                Keyword = _parserUtils.GetSearchKeyword(html).Replace(SogouTitleR, string.Empty).Trim(),
                SearchEngineType = SearchEngineType.Sogou,
                AdList = _parserUtils.ParseAd(washerReturn, _parseRules)
            };
        }
    }
}
