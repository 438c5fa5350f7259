/*
 * Turns the ad-area HTML returned for each keyword into ApiAdResult records. GetApiAdResult drives
 * the flow: for each keyword, GetAdDetail picks a parser by device, GetMatchedItem finds the best
 * ad for the request's domains, GetMatchedGroupItem collects ads for the group domains, and
 * GetAdCount gives totals per position. The shared DicSort map limits matching to the top-left,
 * top-above and right positions and sets their order before rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;
using VALNOTRA.AdParser;

namespace VALNOTRA.BaiduApiRank
{
    /// <summary>
    /// 百度API下载模块下载后得到的字符串进行分析，提取广告信息
    /// </summary>
    public class ApiAdExtracter
    {
        /// <summary>
        /// Maps each rankable position to its sort order. A position missing from this map is left
        /// out of domain and group matching. Matches are ordered by this value first, then by Rank.
        /// </summary>
        private static readonly Dictionary<PositionType, int> DicSort = new Dictionary<PositionType, int>()
        {
            {PositionType.TopLeft,0},
            {PositionType.TopAbove,1},
            {PositionType.Right,2}
        };

        /// <summary>
        /// 根据关键词和在html中提取的内容，获得API广告结果
        /// </summary>
        /// <param name="htmls">关键词和所对应的广告区html字符串</param>
        /// <returns>API广告结果列表</returns>
        public static List<ApiAdResult> GetApiAdResult(ApiPreviewRequest request, List<KeyValuePair<string, string>> htmls)
        {
            List<ApiAdResult> result = new List<ApiAdResult>();

            foreach (var html in htmls)
            {
                ApiAdResult apiAdResult = new ApiAdResult();

                // A parse failure skips only that keyword; later keywords are still processed.
                var resultData = GetAdDetail(html.Key, html.Value,request.Device);
                if (resultData == null)
                {
                    continue;
                }
                apiAdResult.AllAdItems = resultData.AdList;
                apiAdResult.Keyword = resultData.Keyword;

                // Domain and group matching run only when their lists are non-empty; otherwise
                // AdPositionItem and GroupAdItems keep their defaults.
                if (request.DomainList != null && request.DomainList.Any())
                {
                    apiAdResult.AdPositionItem = GetMatchedItem(resultData.AdList, request.DomainList, Matchtype.All); 
                }

                if (request.GroupDomainList != null && request.GroupDomainList.Any())
                {
                    apiAdResult.GroupAdItems = GetMatchedGroupItem(resultData.AdList, request.GroupDomainList);
                }

                int topCount, leftCount, rightCount;

                GetAdCount(resultData.AdList, out topCount, out leftCount, out rightCount);

                apiAdResult.LeftCount = leftCount;
                apiAdResult.RightCount = rightCount;
                // For device 0, the top count is half the TopAbove count using integer division,
                // so 5 top ads give 2; other devices report the count unchanged.
                if (request.Device == 0)
                {
                    apiAdResult.TopCount = topCount / 2;
                }
                else
                {
                    apiAdResult.TopCount = topCount;
                }

                apiAdResult.Html = html.Value;

                result.Add(apiAdResult);
            }

            return result;
        }

        public static ParserResult GetAdDetail(string keyword, string html, int device)
        {
            try
            {
                AdParserType adType = AdParserType.BaiduMobileAd;
                // Device 1 selects the mobile parser; every other value, including invalid codes,
                // uses the all-ad parser.
                if (device == 1)
                {
                    adType = AdParserType.BaiduMobileAd;
                }
                else
                {
                    adType = AdParserType.BaiduAllAd;
                }
                var resultData = AdParserFactory.GetInstance().GetParserResult(adType, keyword, html);
                return resultData;
            }
            catch (Exception e)
            {
                // A parser exception is logged and becomes a null result, which GetApiAdResult
                // skips.
                Logger.WriteLog("html 解析异常", e);
            }

            return null;
        }

        /// <summary>
        /// 是否有匹配域名的项
        /// </summary>
        /// <param name="result"></param>
        /// <param name="domainList"></param>
        /// <param name="matchtype"></param>
        public static AdPositionItem GetMatchedItem(List<AdInformation> result, List<string> domainList, Matchtype matchtype)
        {
            AdPositionItem resultItem = null;
            var adInfos = result.Where(p => domainList.Exists(d => (d.Trim().Trim('/').ToLower().StartsWith("www.") ? d.Trim().Trim('/').ToLower().Substring(4) : d.Trim().Trim('/').ToLower()) == (p.DisplayUrl.Trim().Trim('/').ToLower().StartsWith("www.") ? p.DisplayUrl.Trim().Trim('/').ToLower().Substring(4) : p.DisplayUrl.Trim().Trim('/').ToLower())) && DicSort.Keys.Contains(p.PostionType)).OrderBy(p => DicSort[p.PostionType]).ThenBy(p => p.Rank);

            // Only Matchtype.All adds the looser fallbacks below; any other value keeps only the
            // exact-match result.
            if (matchtype == Matchtype.All)
            {
                if (!adInfos.Any())
                {
                    // Second pass, subdomain: the DisplayUrl contains "." plus the domain, so
                    // "m.example.com" matches "example.com".
                    adInfos = result.Where(p => domainList.Exists(d => p.DisplayUrl.ToLower().Trim().Contains("." + d.Trim().ToLower())) && DicSort.Keys.Contains(p.PostionType)).OrderBy(p => DicSort[p.PostionType]).ThenBy(p => p.Rank);
                }

                if (!adInfos.Any())
                {
                    adInfos = result.Where(p => domainList.Exists(d => d.Trim().ToLower().Contains(p.DisplayUrl.ToLower().Trim())) && DicSort.Keys.Contains(p.PostionType) && !string.IsNullOrEmpty(p.DisplayUrl.ToLower().Trim())).OrderBy(p => DicSort[p.PostionType]).ThenBy(p => p.Rank);
                }
            }

            if (adInfos.Count() == 0)
            {
                return null;
            }

            var first = adInfos.First();
            resultItem = new AdPositionItem()
            {
                Value = first
            };

            // Neighbours are taken from all ads at the same position, not only the matched ones.
            var pos = result.Where(p => first.PostionType == p.PostionType).OrderBy(p => p.Rank).ToList();

            // Rank 1 has no previous ad, and a rank equal to the position's ad count has no next
            // ad, so ranks are treated as running 1..n. Find yields null when no ad has the
            // neighbouring rank.
            resultItem.LastItem = first.Rank == 1 ? null : pos.Find(p => p.Rank == first.Rank - 1);
            resultItem.NextItem = first.Rank == pos.Count ? null : pos.Find(p => p.Rank == first.Rank + 1);

            return resultItem;
        }


        public static List<AdInformation> GetMatchedGroupItem(List<AdInformation> result, List<string> groupDomains)
        {

            // A null list, an empty list or one with only blank entries yields null. A lookup that
            // runs but finds nothing yields an empty list.
            if ((groupDomains == null) || (groupDomains.All(p => p.Trim() == string.Empty)))
            {
                return null;
            }

            if (result == null || result.Count == 0)
            {
                return null;
            }

            var adResult = result.Where(p => DicSort.Keys.Contains(p.PostionType)).OrderBy(p => DicSort[p.PostionType]).ThenBy(p => p.Rank).ToList();

            if (adResult.Count == 0)
            {
                return null;
            }

            return adResult.Where(p => IsMatchedGroupItem(p.DisplayUrl, groupDomains)).ToList();
        }


        public static bool IsMatchedGroupItem(string displayUrl, List<string> groupDomains)
        {
            var theDisplayUrls = groupDomains.Select(p => p.Trim().ToLower().StartsWith("www.") ? p.Trim().Substring(4) : p.Trim()).Where(p => !string.IsNullOrEmpty(p)).ToList();

            foreach (var theDisplayUrl in theDisplayUrls)
            {
                var theString = theDisplayUrl.ToLower();
                var theString2 = displayUrl.Trim().ToLower().StartsWith("www.") ? displayUrl.Trim().ToLower().Substring(4) : displayUrl.Trim().ToLower();
                if (theString == theString2)
                {
                    return true;
                }
            }

            return false;

        }
        /// <summary>
        /// 广告的数目
        /// </summary>
        /// <param name="result">广告结果</param>
        /// <param name="topCount">上数目</param>
        /// <param name="leftCount">左数目</param>
        /// <param name="rightCount">右数目</param>
        public static void GetAdCount(List<AdInformation> result, out int topCount, out int leftCount, out int rightCount)
        {
            // Ads at any position other than these three are counted in none of the totals.
            var resultTop = from item in result where PositionType.TopAbove == item.PostionType select item;
            topCount = resultTop.Count();

            var resultLeft = from item in result where PositionType.TopLeft == item.PostionType select item;
            leftCount = resultLeft.Count();

            var resultRight = from item in result where PositionType.Right == item.PostionType select item;
            rightCount = resultRight.Count();
        }
    }
}
