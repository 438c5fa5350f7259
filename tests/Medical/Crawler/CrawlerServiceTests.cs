using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using StandIns;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;
using Xunit;

namespace Backend.Tests.Medical.Crawler
{
    /// <summary>
    /// CrawlerService against the result-page stand-in, over a fresh stand-in server per test (the process-wide
    /// proxy). Bids (stubs/data/health): 种植牙多少钱 康华 4.0, 仁和 3.5, the demo hospital 3.2, 明德 2.5, 青禾 1.2;
    /// 隐形矫正 仁和 2.6, 青禾 2.3, the demo hospital 2.0, 明德 1.5.
    /// </summary>
    [Collection("MedicalMaterial")]
    public class CrawlerServiceTests : IDisposable
    {
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001", Hospital = "演示口腔医院";
        private readonly StandInServer server;

        public CrawlerServiceTests()
        {
            Random random = new Random();
            for (int i = 0; ; i++)
            {
                server = new StandInServer(DataFolder());
                try
                {
                    server.Start(random.Next(20000, 60000));
                    break;
                }
                catch (Exception) when (i < 20)
                {
                }
            }
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            // The demo account valid in the cache; the crawler asks the program to log it in as 001's AutoBidControl wires it.
            AccountCacheManager.ResetLocalAccounts(new List<VALNOTRAAccountData> { new VALNOTRAAccountData { ID = 8101, Name = "health-demo", Password = "demo-pass-3", IsLocalAccount = false } });
            CrawlerService.GetInstance().GetCookieHandler = CookieManager.ForceSetCookieEnable;
        }

        public void Dispose()
        {
            CrawlerService.GetInstance().GetCookieHandler = null;
            CrawlerService.GetInstance().GetNewCookieHandler = null;
            AccountCacheManager.ResetLocalAccounts(null);
            BaiduAccountCookie cookie = CookieManager.GetCookie(8101);
            if (cookie != null)
            {
                cookie.Account.Password = "wrong";   // drops this test's session from the process-wide CookieManager
                cookie.AutoRefresh();
            }
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        /// <summary>
        /// The request as 001's GettingPositionCrawler builds it.
        /// </summary>
        private static BaiduCrawlerRequest Request(long accountId, string keyword, DeviceType device)
        {
            return new BaiduCrawlerRequest
            {
                AreaCode = 1, DeviceType = device, Keyword = keyword, DomainList = new List<string> { Hospital }, SearchEngineType = SearchEngineType.Baidu4,
                MacthType = Matchtype.DomainMatch, Islive = true, TaskId = 1, AccountId = accountId,
            };
        }

        private static CrawlerItem Crawl(BaiduCrawlerRequest request)
        {
            var items = new BlockingCollection<CrawlerItem>();
            CrawlerService.GetInstance().CrawlAsync(state => items.Add((CrawlerItem)state), request);
            CrawlerItem item;
            Assert.True(items.TryTake(out item, 30000));
            return item;
        }

        [Fact]
        public void CrawlAsync_RanksTwoKeywordsOfTheDemoHospitalOnPcAndMobile()
        {
            foreach (DeviceType device in new[] { DeviceType.Pc, DeviceType.Mobile })
            {
                CrawlerItem item = Crawl(Request(8101, "种植牙多少钱", device));
                Assert.Null(item.Error);
                CrawlerResultBase result = CrawlerService.GetInstance().GetCrawlerResult(item);
                Assert.Equal(new[] { "康华口腔医院", "仁和口腔门诊", Hospital, "明德口腔医院", "青禾齿科" }, result.AllAdItems.Select(a => a.DisplayUrl));
                Assert.Equal((PositionType.TopLeft, 3), (result.AdPositionItem.Value.PostionType, result.AdPositionItem.Value.Rank));
                Assert.Equal(new[] { "仁和口腔门诊", "明德口腔医院" }, new[] { result.AdPositionItem.LastItem.DisplayUrl, result.AdPositionItem.NextItem.DisplayUrl });
                Assert.Equal(new[] { 5, 0, 0 }, new[] { result.LeftCount, result.TopCount, result.RightCount });

                result = CrawlerService.GetInstance().GetCrawlerResult(Crawl(Request(8101, "隐形矫正", device)));
                Assert.Equal(3, result.AdPositionItem.Value.Rank);
                Assert.Equal(new[] { "青禾齿科", "明德口腔医院" }, new[] { result.AdPositionItem.LastItem.DisplayUrl, result.AdPositionItem.NextItem.DisplayUrl });
            }
        }

        [Fact]
        public void AnInvalidCookieIsErrorCode20003UnlessTheAccountLogsInAgain()
        {
            var offered = new List<string>();
            CrawlerService.GetInstance().GetNewCookieHandler = cookie => { offered.Add(cookie); return null; };
            Assert.Null(Crawl(Request(8101, "种植牙价格", DeviceType.Pc)).Error);
            // The session ends on the server side: the stored cookie is sent, redirected to sign-in, offered for a new login.
            HealthData.For(server).Root["session"] = "NEWSESSION";
            Assert.Equal("20003", Crawl(Request(8101, "种植牙价格", DeviceType.Pc)).Error.ErrorCode);
            Assert.Equal(new[] { Cookie }, offered);
            // An account that can't log in (not a valid account here).
            Assert.Equal("20003", Assert.Throws<CrawlException>(() => CrawlerService.GetInstance().GetRealTimeHtml(Request(8103, "种植牙价格", DeviceType.Phone))).ErrorCode);

            // A new login: the page is fetched again with the new cookie.
            CrawlerService.GetInstance().GetNewCookieHandler = cookie => "__cas__st__3=NEWSESSION; __cas__id__3=7100001";
            Assert.Contains(Hospital, CrawlerService.GetInstance().GetRealTimeHtml(Request(8101, "种植牙价格", DeviceType.Phone)));
        }
    }
}
