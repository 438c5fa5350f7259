/*
 * Requests Baidu ad rankings for keywords through a crawler service and writes the rank, the
 * position type, the neighbouring competitors' display URLs and the ad counts back onto each
 * keyword object in place. AsyncGetPosition sends one cookie-crawl request per keyword through
 * AsyncGetPositionByCookieCrawler. That method builds a BaiduCrawlerRequest whose callback runs
 * GetPositionCallBack and then raises CrawlAsyncCompleted. Crawler error codes become
 * PositionValue codes through GetErrorPositionCode. GetRankByApiCompleted reads ranks from an API
 * rank result instead, falling back to per-keyword cookie crawls when that result has an error or
 * is empty, and raises ApiAsyncCompleted only when the API data was used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.API.Service;
using VALNOTRA.BaiduApiRank;
using VALNOTRA.BaiduApiRank.Service;
using VALNOTRA.Common;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Model;
using DeviceType = VALNOTRA.CrawlerComm.DeviceType;
using Task = System.Threading.Tasks.Task;
using KeywordModel = VALNOTRA.Internal.Common.KeywordModel;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    /// <summary>
    /// 爬取排名逻辑
    /// </summary>
    public sealed class GettingPositionCrawler
    {
        #region Ctor
        /// <summary>
        /// Public, so separate instances, each with its own event subscribers, can exist beside the
        /// shared one that Instance returns.
        /// </summary>
        public GettingPositionCrawler()
        {
        }
        #endregion

        #region Property
        private int MaxRankWordCount = 5;
        private static readonly GettingPositionCrawler _crawler = new GettingPositionCrawler();

        /// <summary>
        /// 获取实例
        /// </summary>
        public static GettingPositionCrawler Instance
        {
            get
            {
                // The shared instance is created once, when the type is initialized, so every
                // caller of Instance gets the same object and the same event subscribers.
                return _crawler;
            }
        }
        #endregion

        #region PCRank

        /// <summary>
        /// 使用爬虫爬取排名数据
        /// </summary>
        /// <param name="info"></param>
        /// <param name="words"></param>
        public void AsyncGetPosition(GetingPositionInfo info, List<KeywordModel.AutoBidKeyword> words, BidDevice device)
        {
            // A null or empty list sends no request, so CrawlAsyncCompleted is never raised for
            // this call.
            if (words == null || words.Count == 0)
            {
                return;
            }

            // The task's region is looked up from its parent API id and child Ajax id; when its
            // ApiId equals the current region's, every keyword is sent straight away and the
            // method returns.
            if (CommonCenter.GetVALNOTRARegionById(info.Task.RegionParentApiId, info.Task.RegionChildAjaxId).ApiId == VALNOTRARegion.CurrentRegion.ApiId)
            {
                foreach (KeywordModel.AutoBidKeyword word in words)
                {
                    // One request, with its own callback, per keyword.
                    AsyncGetPositionByCookieCrawler(info, word, device);
                }
                return;
            }

            // Otherwise the pending API keyword count and the crawler state statistics are queried
            // first, and then the same per-keyword dispatch runs.
            ApiRankCrawlerService.GetPendingKeywordCount();
            var value = CrawlerService.GetInstance().CrawlerStateStatistics().Value;

            foreach (KeywordModel.AutoBidKeyword word in words)
            {
                AsyncGetPositionByCookieCrawler(info, word, device);
            }
        }

        /// <summary>
        /// 采用Cookie方式获取排名
        /// </summary>
        /// <param name="info"></param>
        /// <param name="word"></param>
        public void AsyncGetPositionByCookieCrawler(GetingPositionInfo info, KeywordModel.AutoBidKeyword word, BidDevice device)
        {
            // The crawl targets the task's region by its AjaxId, the device chosen by the caller
            // and the account's domains.
            BaiduCrawlerRequest request = new BaiduCrawlerRequest();
            request.AreaCode = CommonCenter.GetVALNOTRARegionById(info.Task.RegionParentApiId, info.Task.RegionChildAjaxId).AjaxId;
            request.DeviceType = device == BidDevice.MobilePhone ? DeviceType.Mobile : DeviceType.Pc;
            // ReplaceKeyword is searched when it is non-empty; for example, Name "a" with
            // ReplaceKeyword "" searches "a".
            request.Keyword = string.IsNullOrEmpty(word.ReplaceKeyword) ? word.Name : word.ReplaceKeyword;
            // With specified domains, only UserSettingDomain is used. Otherwise Hospital and
            // UserSettingDomain are merged without duplicates, and null arrays count as empty; for
            // example, {"a.com","b.com"} merged with {"b.com"} gives {"a.com","b.com"}.
            request.DomainList = info.Account.IsSpecifiedDomains ? (info.Account.UserSettingDomain ?? new string[0]).ToList() : (info.Account.Hospital ?? new string[0]).Union(info.Account.UserSettingDomain ?? new string[0]).ToList();
            request.SearchEngineType = SearchEngineType.Baidu4;
            // The match type follows the same flag as the domain list: full match for specified
            // domains, domain match for the merged list.
            request.MacthType = info.Account.IsSpecifiedDomains ? Matchtype.FullMatch : Matchtype.DomainMatch;
            request.Islive = true;
            request.TaskId = info.Task.Id;
            request.AccountId = info.Account.ID;
            // The callback updates the keyword before raising CrawlAsyncCompleted, so subscribers
            // see the new values. The event is still raised after an exception, because
            // GetPositionCallBack catches it.
            CrawlerService.GetInstance().CrawlAsync((state) => { this.GetPositionCallBack(state, info, word, device); if (this.CrawlAsyncCompleted != null) this.CrawlAsyncCompleted(info, word, device); }, request);
        }

        /// <summary>
        /// 获取排名的回调方法
        /// </summary>
        /// <param name="obj"></param>
        private void GetPositionCallBack(object obj, GetingPositionInfo info, KeywordModel.AutoBidKeyword word, BidDevice device)
        {
            // A state that is not a CrawlerItem leaves the keyword unchanged, though the event
            // still fires afterwards.
            CrawlerItem item = obj as CrawlerItem;
            try
            {
                if (item != null)
                {
                    if (item.Error == null)
                    {
                        // A parsed result with a matched ad item sets the rank on BidData and on
                        // the device-specific fields. PCandMobile takes the else branch, so it
                        // writes the Pc fields.
                        CrawlerResultBase result = CrawlerService.GetInstance().GetCrawlerResult(item);
                        if (result != null && result.AdPositionItem != null)
                        {
                            word.BidData.PositionType = (int)result.AdPositionItem.Value.PostionType;
                            word.BidData.CurrentPosition = result.AdPositionItem.Value.Rank;
                            if (device == BidDevice.MobilePhone)
                            {
                                word.MoblieCurrentPositionType = (int)result.AdPositionItem.Value.PostionType;
                                word.MoblieCurrentPosition = result.AdPositionItem.Value.Rank;
                            }
                            else
                            {
                                word.PcCurrentPositionType = (int)result.AdPositionItem.Value.PostionType;
                                word.PcCurrentPosition = result.AdPositionItem.Value.Rank;
                            }
                            
                            // The pair is the display URL of the ad before the match and of the ad
                            // after it, with an empty string where there is none.
                            word.PcCompetitorDomain = new string[2] { result.AdPositionItem.LastItem == null ? String.Empty : result.AdPositionItem.LastItem.DisplayUrl, result.AdPositionItem.NextItem == null ? String.Empty : result.AdPositionItem.NextItem.DisplayUrl };
                        }
                        else
                        {
                            // No result or no matched item: the rank becomes NoShow with position
                            // type 0, and BidData keeps its earlier values.
                            word.PcCompetitorDomain = new string[2] { string.Empty, string.Empty };
                            if (device == BidDevice.MobilePhone)
                            {
                                word.MoblieCurrentPositionType = 0;
                                word.MoblieCurrentPosition = KeywordModel.PositionValue.NoShow;
                            }
                            else
                            {
                                word.PcCurrentPositionType = 0;
                                word.PcCurrentPosition = KeywordModel.PositionValue.NoShow;
                            }
                        }
                        // For PCandMobile both of these blocks run, so the two-element array [Top,
                        // Right] set below replaces [Left, Top, Right].
                        if (result != null && (device == BidDevice.PC || device == BidDevice.PCandMobile))
                        {
                            word.PcAdDistribution = new int[3] { result.LeftCount, result.TopCount, result.RightCount };
                        }
                        if (result != null && (device == BidDevice.MobilePhone || device == BidDevice.PCandMobile))
                        {
                            word.PcAdDistribution = new int[2] { result.TopCount, result.RightCount };
                        }
                    }
                    else
                    {
                        // A crawler error maps its code through GetErrorPositionCode onto the
                        // position for each device covered; BidData and the position types are not
                        // touched.
                        if (device == BidDevice.PC || device == BidDevice.PCandMobile)
                        {
                            word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                            word.PcCurrentPosition = GetErrorPositionCode(item.Error.ErrorCode);
                        }
                        if (device == BidDevice.MobilePhone || device == BidDevice.PCandMobile)
                        {
                            word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                            word.MoblieCurrentPosition = GetErrorPositionCode(item.Error.ErrorCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the covered device positions become GetFailed;
                // competitor domains and BidData keep whatever they held.
                LogHandlerService.DefaultLogger.WriteLog(ex);
                if (device == BidDevice.PC || device == BidDevice.PCandMobile)
                {
                    word.PcCurrentPosition = KeywordModel.PositionValue.GetFailed;
                }
                if (device == BidDevice.MobilePhone || device == BidDevice.PCandMobile)
                {
                    word.MoblieCurrentPosition = KeywordModel.PositionValue.GetFailed;
                }
                return;
            }
        }

        public event Action<GetingPositionInfo, KeywordModel.AutoBidKeyword, BidDevice> CrawlAsyncCompleted;

        /// <summary>
        /// 将错误对应到合适的排名
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        private int GetErrorPositionCode(string errorCode)
        {
            // The mapping is by exact string; for example, "20004" gives VisitBusy, while an
            // unlisted code or null falls to default and gives GetFailed.
            switch (errorCode)
            {
                case "20004":
                    return KeywordModel.PositionValue.VisitBusy;

                case "20003":
                    return KeywordModel.PositionValue.TokenInvalid;

                case "20006":
                case "20002":
                case "20001":
                    return KeywordModel.PositionValue.NetWorkError;

                case "10003":
                    return KeywordModel.PositionValue.InvalidArea;

                case "20005":
                case "10002":
                case "10001":
                default:
                    return KeywordModel.PositionValue.GetFailed;
            }
        }

        /// <summary>
        /// 通过Api返回的排名数据检查各关键词排名
        /// </summary>
        /// <param name="rankInfo"></param>
        /// <param name="info"></param>
        /// <param name="keywords"></param>
        private void GetRankByApiCompleted(ApiRankRequest rankInfo, GetingPositionInfo info, List<KeywordModel.AutoBidKeyword> keywords, BidDevice device)
        {
            // API data is used only when there is no error and at least one ad result; otherwise
            // every keyword goes to the cookie crawl below.
            if (rankInfo.Result.Error == null && rankInfo.Result.ApiAdResults != null && rankInfo.Result.ApiAdResults.Any())
            {
                // Domain list rules are the same as in AsyncGetPositionByCookieCrawler.
                List<string> domains = info.Account.IsSpecifiedDomains ? (info.Account.UserSettingDomain ?? new string[0]).ToList() : (info.Account.Hospital ?? new string[0]).Union(info.Account.UserSettingDomain ?? new string[0]).ToList();
                for (int i = 0; i < keywords.Count; i++)
                {
                    KeywordModel.AutoBidKeyword word = keywords[i];
                    ApiAdResult result = null;
                    // Matching uses Name, ignoring case with the invariant culture, not
                    // ReplaceKeyword as the cookie path does. When names repeat, the first result
                    // wins.
                    result = rankInfo.Result.ApiAdResults.FirstOrDefault((r) => { return r.Keyword.Equals(word.Name, StringComparison.InvariantCultureIgnoreCase); });
                    if (result != null)
                    {
                        // The match type follows the specified-domains flag, as in the cookie
                        // request.
                        AdPositionItem item = ApiAdExtracter.GetMatchedItem(result.AllAdItems, domains, info.Account.IsSpecifiedDomains ? Matchtype.FullMatch : Matchtype.DomainMatch);
                        if (item != null && item.Value != null)
                        {
                            word.BidData.PositionType = (int)item.Value.PostionType;
                            word.BidData.CurrentPosition = item.Value.Rank;
                            if (device == BidDevice.MobilePhone)
                            {
                                word.MoblieCurrentPositionType = (int)item.Value.PostionType;
                                word.MoblieCurrentPosition = item.Value.Rank;
                            }
                            else
                            {
                                word.PcCurrentPositionType = (int)item.Value.PostionType;
                                word.PcCurrentPosition = item.Value.Rank;
                            }                            
                            word.PcCompetitorDomain = new string[2] { item.LastItem == null ? String.Empty : item.LastItem.DisplayUrl, item.NextItem == null ? String.Empty : item.NextItem.DisplayUrl };
                        }
                        else
                        {
                            if (device == BidDevice.PC || device == BidDevice.PCandMobile)
                            {
                                word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                                word.PcCurrentPosition = KeywordModel.PositionValue.NoShow;
                            }
                            if (device == BidDevice.MobilePhone || device == BidDevice.PCandMobile)
                            {
                                word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                                word.MoblieCurrentPosition = KeywordModel.PositionValue.NoShow;
                            }
                        }

                        // The ad counts come from the keyword's result even when no ad of the
                        // account matched.
                        if (device == BidDevice.PC || device == BidDevice.PCandMobile)
                        {
                            word.PcAdDistribution = new int[3] { result.LeftCount, result.TopCount, result.RightCount };
                        }
                        if (device == BidDevice.MobilePhone || device == BidDevice.PCandMobile)
                        {
                            word.PcAdDistribution = new int[2] { result.TopCount, result.RightCount };
                        }
                    }
                    else
                    {
                        // A keyword missing from the API results is marked NoShow for the covered
                        // devices.
                        if (device == BidDevice.PC || device == BidDevice.PCandMobile)
                        {
                            word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                            word.PcCurrentPosition = KeywordModel.PositionValue.NoShow;
                        }
                        if (device == BidDevice.MobilePhone || device == BidDevice.PCandMobile)
                        {
                            word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                            word.MoblieCurrentPosition = KeywordModel.PositionValue.NoShow;
                        }
                    }
                }
            }
            else//使用Cookie方式爬取数据
            {
                // Each keyword is first marked GetFailed, so it has a value before its crawl
                // callback overwrites it and raises CrawlAsyncCompleted.
                for (int i = 0; i < keywords.Count; i++)
                {
                    KeywordModel.AutoBidKeyword word = keywords[i];
                    if (device == BidDevice.PC || device == BidDevice.PCandMobile)
                    {
                        word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                        word.PcCurrentPosition = KeywordModel.PositionValue.GetFailed;
                    }
                    if (device == BidDevice.MobilePhone || device == BidDevice.PCandMobile)
                    {
                        word.PcCompetitorDomain = new string[2] { String.Empty, String.Empty };
                        word.MoblieCurrentPosition = KeywordModel.PositionValue.GetFailed;
                    }
                    AsyncGetPositionByCookieCrawler(info, word, device);
                }
                // Returning here means ApiAsyncCompleted is not raised on the fallback path.
                return;
            }
            // Raised once for the whole list, after every keyword has been updated from the API
            // data.
            if (this.ApiAsyncCompleted != null)
            {
                this.ApiAsyncCompleted(rankInfo, info, keywords, device);
            }
        }

        /// <summary>
        /// Raised with the API request, the task info, the updated keyword list and the device.
        /// </summary>
        public event Action<ApiRankRequest, GetingPositionInfo, List<KeywordModel.AutoBidKeyword>, BidDevice> ApiAsyncCompleted;
        #endregion
    }
}
