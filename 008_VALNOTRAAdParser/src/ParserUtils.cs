/*
 * Shared helpers for the ad parsers. They read the page title as the search keyword, strip tags
 * and decode entities from text, and turn a rule list into AdInformation records. ParseAd applies
 * each rule's block regex to the whole input, then runs that rule's attribute regexes inside each
 * matched block only. Titles and display URLs are cleaned with RemoveHtmlTag, trimmed, and have
 * bracketed 【…】 segments removed. The class keeps no per-call state; its only field is a static
 * regex.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{

    internal sealed class ParserUtils
    {
        private const string TitleStart = "<title>";
        private const string TitleEnd = "</title>";

        /// <summary>
        /// The lazy ".*?" makes each match stop at the first '&gt;', so tags are removed one at a
        /// time: "&lt;b&gt;x&lt;/b&gt;" becomes "x" rather than losing everything from the first
        /// '&lt;' to the last '&gt;'.
        /// </summary>
        private static readonly Regex RegexHtmlTag = new Regex(@"<.*?>");

        public string RemoveHtmlTag(string input)
        {
            var output = RegexHtmlTag.Replace(input, "");

            // Decoding runs after stripping, so an encoded "&lt;b&gt;" survives as the literal
            // text "<b>" instead of being removed as a tag.
            return HttpUtility.HtmlDecode(output);
        }

        public string GetSearchKeyword(string html)
        {
            // Both searches ignore case and take the first occurrence. For "<TITLE>shoes</title>",
            // start is 0 and end is 12, so the substring starts at 7 with length 12-0-7=5, giving
            // "shoes". If either tag is missing, or the close tag comes first, the result is
            // empty.
            var start = html.IndexOf(TitleStart,StringComparison.InvariantCultureIgnoreCase);
            var end = html.IndexOf(TitleEnd,StringComparison.InvariantCultureIgnoreCase);
            if (start != -1 && end != -1 && end >= start)
            {
                return html.Substring(start + TitleStart.Length, end - start - TitleStart.Length);
            }
            else
            {
                return string.Empty;
            }
        }

        public List<AdInformation> ParseAd(string input, List<AdTypeParseRule> adTypeParseRules)
        {
            var adInfoList = new List<AdInformation>();

            foreach (var adtoParseRule in adTypeParseRules)
            {
                // Parsed once per rule and shared by all of that rule's matches. A bad AdType name
                // throws here, which aborts the whole ParseAd call.
                var postionType = (PositionType)Enum.Parse(typeof(PositionType), adtoParseRule.AdType);
                var mc = adtoParseRule.ParseRule.Matches(input);

                for (int i = 0; i < mc.Count; i++)
                {
                    // When an attribute regex finds nothing, Match returns an empty Value, so that
                    // field ends up empty. A null Title or Description rule also gives an empty
                    // string, but a null DisplayUrl rule throws.
                    var adInformation = new AdInformation
                                            {
                                                PostionType = postionType,
                                                Title =
                                                    adtoParseRule.AdAttributeParseRule.Title == null
                                                        ? string.Empty
                                                        : Regex.Replace(
                                                            RemoveHtmlTag(
                                                                adtoParseRule.AdAttributeParseRule.Title.Match(mc[i].Value).Value).Trim(),
                                                            @"【[^】]*?】", ""),
                                                Description =
                                                    adtoParseRule.AdAttributeParseRule.Description == null
                                                        ? string.Empty
                                                        : RemoveHtmlTag(
                                                            adtoParseRule.AdAttributeParseRule.Description.Match(mc[i].Value).
                                                                Value).Trim(),
                                                DisplayUrl = Regex.Replace(
                                                    RemoveHtmlTag(adtoParseRule.AdAttributeParseRule.DisplayUrl.Match(
                                                        mc[i].Value).Value).Trim(), @"【[^】]*?】", ""),
                                            };
                    // Without a deep-link rule the flag is 0; otherwise it is 1 if the regex
                    // matches anywhere in the block.
                    if (adtoParseRule.AdAttributeParseRule.IsDeepLink != null)
                    {
                        adInformation.IsDeepLink =
                            adtoParseRule.AdAttributeParseRule.IsDeepLink.IsMatch(mc[i].Value) ? 1 : 0;
                    }
                    else
                    {
                        adInformation.IsDeepLink = 0;
                    }
                    // Rank is 1-based and counts within this rule's matches only, so left, top and
                    // the other positions each start again at 1.
                    adInformation.Rank = i + 1;

                    adInfoList.Add(adInformation);
                }
            }

            return adInfoList;
        }
    }
}
