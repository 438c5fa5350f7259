/*
 * Turns a saved search result page into a ParserResult tagged as SearchEngineType.BaiduAutoBid.
 * The constructor builds the rule list once and keeps it for the parser's lifetime. Each rule
 * pairs a regex that finds whole ad blocks with regexes that pull single attributes out of one
 * block. Parse first runs StringWasher over the html, then passes the washed text and the rules to
 * ParserUtils.ParseAd. The keyword is read from the unwashed html's title instead, with
 * BaiduTitleR removed and the result trimmed.
 */
using System.Collections.Generic;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    internal class BaiduAutoBidParser : SearchEngineAdParser
    {
        /// <summary>
        /// The list order sets the output order: ParseAd walks the rules in sequence, so all left
        /// ads come first, then top, right and brand ads.
        /// </summary>
        private readonly List<AdTypeParseRule> _parseRules;
        private readonly ParserUtils _parserUtils = new ParserUtils();

        public BaiduAutoBidParser()
        {
            _parseRules = CreateParseRule();
        }

        private List<AdTypeParseRule> CreateParseRule()
        {
            var parseRules = new List<AdTypeParseRule>();

            var adTypeParseRule = new AdTypeParseRule();
            // AdType must be the exact name of a PositionType member, because ParseAd passes it to
            // Enum.Parse, which throws on an unknown name.
            adTypeParseRule.AdType = "BaiduLeft";
            adTypeParseRule.ParseRule = RegexExpressions.BaiduAdLeft;
            var left = new AdAttributeParseRule
            {
                DisplayUrl = RegexExpressions.BaiduAdLeftDisplayUrl,
                IsDeepLink = RegexExpressions.BaiduDeepLink,
                Title = RegexExpressions.BaiduAdLeftTitle,
                Description = RegexExpressions.BaiduAdLeftDescription,
            };
            adTypeParseRule.AdAttributeParseRule = left;
            parseRules.Add(adTypeParseRule);


            var adTypeParseRuleTop = new AdTypeParseRule();
            adTypeParseRuleTop.AdType = "BaiduTop";
            adTypeParseRuleTop.ParseRule = RegexExpressions.BaiduAdTop;
            var top = new AdAttributeParseRule
            {
                DisplayUrl = RegexExpressions.BaiduAdTopDisplayUrl,
                IsDeepLink = RegexExpressions.BaiduDeepLink,
                Title = RegexExpressions.BaiduAdTopTitle,
                Description = RegexExpressions.BaiduAdTopDescription
            };
            adTypeParseRuleTop.AdAttributeParseRule = top;
            parseRules.Add(adTypeParseRuleTop);

            var adTypeParseRuleRight = new AdTypeParseRule();
            adTypeParseRuleRight.AdType = "BaiduRight";
            adTypeParseRuleRight.ParseRule = RegexExpressions.BaiduAdRight;
            // The right and brand rules set no IsDeepLink regex, so ParseAd always gives their ads
            // IsDeepLink 0. DisplayUrl must be set on every rule, because ParseAd calls Match on
            // it without a null check.
            var right = new AdAttributeParseRule
            {
                DisplayUrl = RegexExpressions.BaiduAdRightDisplayUrl,
                Title = RegexExpressions.BaiduAdRightTitle,
                Description = RegexExpressions.BaiduAdRightDescription,
            };
            adTypeParseRuleRight.AdAttributeParseRule = right;
            parseRules.Add(adTypeParseRuleRight);

            var adTypeParseRuleBrand = new AdTypeParseRule();
            adTypeParseRuleBrand.AdType = "BaiduBrand";
            adTypeParseRuleBrand.ParseRule = RegexExpressions.BaiduAdBrand;
            var brand = new AdAttributeParseRule
            {
                DisplayUrl = RegexExpressions.BaiduAdBrandDisplayUrl,
                Title = RegexExpressions.BaiduAdBrandTitle,
                Description = RegexExpressions.BaiduAdBrandDescription,
            };
            adTypeParseRuleBrand.AdAttributeParseRule = brand;
            parseRules.Add(adTypeParseRuleBrand);

            return parseRules;
        }

        /// <summary>
        /// Each replacement runs on the previous step's output, so the order of the four steps
        /// matters. The first three delete their matches, and the last puts "&gt;&lt;" in place of
        /// each match.
        /// </summary>
        protected override string StringWasher(string input)
        {
            var output = string.Empty;
            output = RegexExpressions.RegexStringWasher1.Replace(input, "");
            output = RegexExpressions.RegexStringWasher2.Replace(output, "");
            output = RegexExpressions.RegexStringWasher3.Replace(output, "");
            output = RegexExpressions.RegexStringWasher4.Replace(output, "><");

            return output;
        }

        public override ParserResult Parse(string html)
        {
            // Only the ad regexes see the washed text. The keyword below is taken from the raw
            // html, so the washers cannot alter the title.
            var washedHtml = StringWasher(html);

            // GetSearchKeyword returns an empty string when no title is found, so Keyword becomes
            // empty rather than the call failing.
            return new ParserResult
                       {
                           Keyword = _parserUtils.GetSearchKeyword(html).Replace(BaiduTitleR, string.Empty).Trim(),
                           SearchEngineType = SearchEngineType.BaiduAutoBid,
                           AdList = _parserUtils.ParseAd(washedHtml, _parseRules)
                       };
        }
    }
}
