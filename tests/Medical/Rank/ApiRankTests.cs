using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.BaiduApiRank;
using VALNOTRA.BaiduApiRank.Service;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;
using Xunit;

namespace Backend.Tests.Medical.Rank
{
    /// <summary>
    /// The keyword preview of the Baidu SEM stand-in (ReportApi fixture, port 28600; endpoint RankService in
    /// tests/App.config). Bids in stubs/data/baidu: 示例诊所 康宁 2.6, the demo account 1.8, 青禾 1.5, 明德 0.9,
    /// 白石 0.6; 示例诊所电话 明德 1.3, 康宁 1.0 (the demo keyword is paused).
    /// </summary>
    [Collection("ReportApi")]
    public class ApiRankTests
    {
        private const string KangNing = "www.kangning-dental.test", Demo = "example-clinic.test", QingHe = "qinghe-chike.test", MingDe = "www.mingde-kq.test", BaiShi = "baishi-yake.test";

        private static AdInformation Ad(PositionType type, int rank, string displayUrl)
        {
            return new AdInformation { PostionType = type, Rank = rank, DisplayUrl = displayUrl };
        }

        private static IEnumerable<(PositionType, int, string)> Places(ApiAdResult result)
        {
            return result.AllAdItems.Select(a => (a.PostionType, a.Rank, a.DisplayUrl));
        }

        [Fact]
        public void ApiRankCrawlerServiceAnswersTwoKeywordsOnPcAndOnMobile()
        {
            // Two account ids with the demo credentials: each has its own token, so both requests run at once.
            var answers = new BlockingCollection<ApiRankRequest>();
            foreach (ApiRankDevice device in new[] { ApiRankDevice.PC, ApiRankDevice.Mobile })
            {
                // Ids are 9100 plus the device value. PC gives 9100, as UsedAccountId shows below,
                // and Mobile a different id, so the two requests do not share a token.
                ApiRankCrawlerService.AddAccountToken(new ApiTokenInfo { AccountId = 9100 + (int)device, AccountName = "baidu-demo", Password = "demo-pass-1", Token = "demo-token-1" });
                ApiRankCrawlerService.IntoAysncApiCrawler(new ApiRankRequest
                {
                    TaskId = 1, AccountId = 9100 + (int)device, RegionApiCode = 1000, DeviceCode = device,
                    Keywords = new List<string> { "示例诊所", "示例诊所电话" }, RequestCallBack = answers.Add,
                });
            }
            var results = new Dictionary<ApiRankDevice, ApiRankCrawlerResult>();
            for (int i = 0; i < 2; i++)
            {
                ApiRankRequest answer;
                // The callback may come from another thread; TryTake waits at most 30 s per
                // answer. Results are keyed by device, so arrival order does not matter, and a
                // device answered twice throws in Add.
                Assert.True(answers.TryTake(out answer, 30000));
                results.Add(answer.DeviceCode, answer.Result);
            }

            ApiRankCrawlerResult pc = results[ApiRankDevice.PC], mobile = results[ApiRankDevice.Mobile];
            Assert.Null(pc.Error);
            Assert.Equal(9100, pc.UsedAccountId);
            Assert.InRange(pc.LeftQuota, 1, 999);
            Assert.Equal(new[] { "示例诊所", "示例诊所电话" }, pc.ApiAdResults.Select(r => r.Keyword));
            // PC: the first four in the left column, the rest on the right.
            Assert.Equal(new[] { (PositionType.TopLeft, 1, KangNing), (PositionType.TopLeft, 2, Demo), (PositionType.TopLeft, 3, QingHe), (PositionType.TopLeft, 4, MingDe), (PositionType.Right, 1, BaiShi) },
                Places(pc.ApiAdResults[0]));
            // Left, top and right counts: 4 + 0 + 1 are the five ads above.
            Assert.Equal(new[] { 4, 0, 1 }, new[] { pc.ApiAdResults[0].LeftCount, pc.ApiAdResults[0].TopCount, pc.ApiAdResults[0].RightCount });
            Assert.Equal(new[] { (PositionType.TopLeft, 1, MingDe), (PositionType.TopLeft, 2, KangNing) }, Places(pc.ApiAdResults[1]));

            // Mobile: three above the results, the rest below them.
            Assert.Null(mobile.Error);
            Assert.Equal(new[] { (PositionType.TopAbove, 1, KangNing), (PositionType.TopAbove, 2, Demo), (PositionType.TopAbove, 3, QingHe), (PositionType.Right, 1, MingDe), (PositionType.Right, 2, BaiShi) },
                Places(mobile.ApiAdResults[0]));
            // 0 + 3 + 2, again the five ads.
            Assert.Equal(new[] { 0, 3, 2 }, new[] { mobile.ApiAdResults[0].LeftCount, mobile.ApiAdResults[0].TopCount, mobile.ApiAdResults[0].RightCount });
            Assert.Equal(new[] { (PositionType.TopAbove, 1, MingDe), (PositionType.TopAbove, 2, KangNing) }, Places(mobile.ApiAdResults[1]));
        }

        [Fact]
        public void PreviewErrorsAreThrownAndAWrongPasswordIsMarked()
        {
            int quota;
            var request = new ApiPreviewRequest { KeyWords = new List<string> { "示例诊所" }, Device = 0 };
            var wrong = Assert.Throws<BaiduApiException>(() => new ApiRankService().GetAdList(request, new ApiAuthHeader { UserName = "baidu-demo", Password = "wrong", Token = "demo-token-1" }, out quota));
            Assert.True(wrong.IsPasswordInvalid);

            // Device 0 was accepted. Device 2 is refused with ErrorDevice, which is not a password
            // error.
            request.Device = 2;
            var device = Assert.Throws<BaiduApiException>(() => new ApiRankService().GetAdList(request, new ApiAuthHeader { UserName = "baidu-demo", Password = "demo-pass-1", Token = "demo-token-1" }, out quota));
            Assert.False(device.IsPasswordInvalid);
            Assert.Contains(ApiErrorCode.ErrorDevice, device.Message);
        }

        [Fact]
        public void GetMatchedItemTakesTheBestPlacedAdOfTheDomainWithItsNeighbours()
        {
            var ads = new List<AdInformation>
            {
                Ad(PositionType.Right, 1, "www.example.test"), Ad(PositionType.TopAbove, 1, "other.test"), Ad(PositionType.TopAbove, 2, "Example.test/"),
                Ad(PositionType.BaiduBrand, 1, "example.test"), Ad(PositionType.TopLeft, 1, "a.test"), Ad(PositionType.TopLeft, 2, "b.test"),
                Ad(PositionType.TopLeft, 3, " WWW.Example.test "), Ad(PositionType.TopLeft, 4, "c.test"),
            };
            var domains = new List<string> { "www.example.test/" };

            // Order TopLeft, TopAbove, Right; the domain is compared trimmed, lower-case and without "www.".
            AdPositionItem item = ApiAdExtracter.GetMatchedItem(ads, domains, Matchtype.FullMatch);
            Assert.Same(ads[6], item.Value);
            Assert.Same(ads[5], item.LastItem);
            Assert.Same(ads[7], item.NextItem);

            // This leaves Right 1, TopAbove 1, TopAbove 2 and BaiduBrand 1. TopAbove 2 matches
            // despite its slash. Its NextItem is null even though the brand ad follows it in the
            // list.
            ads.RemoveAll(a => a.PostionType == PositionType.TopLeft);
            item = ApiAdExtracter.GetMatchedItem(ads, domains, Matchtype.FullMatch);
            Assert.Same(ads[2], item.Value);
            Assert.Same(ads[1], item.LastItem);
            Assert.Null(item.NextItem);
        }

        [Fact]
        public void OnlyMatchtypeAllFallsBackToSubdomainsThenToPartsOfTheDomain()
        {
            var domains = new List<string> { "example.test" };
            var ads = new List<AdInformation> { Ad(PositionType.TopLeft, 1, "example"), Ad(PositionType.Right, 1, "m.example.test") };

            // Neither "example" nor "m.example.test" equals the domain.
            Assert.Null(ApiAdExtracter.GetMatchedItem(ads, domains, Matchtype.FullMatch));
            // The subdomain pass comes first, though the other ad is placed better.
            Assert.Same(ads[1], ApiAdExtracter.GetMatchedItem(ads, domains, Matchtype.All).Value);
            ads.RemoveAt(1);
            Assert.Same(ads[0], ApiAdExtracter.GetMatchedItem(ads, domains, Matchtype.All).Value);
            // A blank display URL matches in no pass.
            Assert.Null(ApiAdExtracter.GetMatchedItem(new List<AdInformation> { Ad(PositionType.TopLeft, 1, " ") }, domains, Matchtype.All));
        }
    }
}
