using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using StandIns;
using VALNOTRA.AutoBid.Engine;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;
using Xunit;

namespace Backend.Tests.Medical.Engine
{
    /// <summary>
    /// AutoBidPool as 001's AutoBidControl runs it: over a fresh local database (BaiduTuiguangTaskDB of tests/App.config) and a
    /// fresh stand-in server on port 28600 (the SEM API for the account sync; health.baidu.com, the sign-in and the result pages
    /// through the proxy), the material synced, the task saved with its keywords, the account signed in, the crawler's cookie
    /// handler wired, and SyncAutoBidInfo before the start. Bids (stubs/data/health): 隐形矫正 仁和 2.6, 青禾 2.3, demo 2.0,
    /// 明德 1.5; 种植牙价格 明德 3.0, demo 2.8, 康华 2.2; 种植牙多少钱 康华 4.0, 仁和 3.5, demo 3.2, 明德 2.5, 青禾 1.2.
    /// </summary>
    [Collection("MedicalMaterial")]
    public class AutoBidPoolTests : IDisposable
    {
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";
        private const long AccountId = 7100001;
        private static readonly long[] WinfoIds = { 5100006, 5100002, 5100001 };
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private readonly StandInServer server;
        private readonly int slowSeconds = CommonConfigManager.InternalConfig.BidSlow;
        private readonly VALNOTRAAccountData account = new VALNOTRAAccountData { ID = AccountId, Name = "health-demo", Password = "demo-pass-3", Token = "demo-token-3", IsLocalAccount = false };

        public AutoBidPoolTests()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            server = new StandInServer(DataFolder());
            server.Start(28600);
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            AccountCacheManager.ResetLocalAccounts(new List<VALNOTRAAccountData> { account });
            CrawlerService.GetInstance().GetCookieHandler = CookieManager.ForceSetCookieEnable;
            // No wait between the rounds (the slow speed's seconds)
            CommonConfigManager.InternalConfig.BidSlow = 0;
        }

        public void Dispose()
        {
            account.Password = "wrong";   // drops this test's session from the process-wide CookieManager
            CookieManager.GetCookie(AccountId)?.AutoRefresh();
            CommonConfigManager.InternalConfig.BidSlow = slowSeconds;
            CrawlerService.GetInstance().GetCookieHandler = null;
            AccountCacheManager.ResetLocalAccounts(null);
            WebRequest.DefaultWebProxy = previousProxy;
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        /// <summary>
        /// Target rank 2, max price 3.4, slow speed (step 0.25), over the limit: down to the max price; reached: not skipped;
        /// saved with 隐形矫正, 种植牙价格 and 种植牙多少钱 of the synced material.
        /// </summary>
        private AutoBidTask NewTask(out List<AutoBidKeyword> words)
        {
            List<long> planIds = MedicalMaterialInterface.Instance.GetAllCampaigns(AccountId, Cookie, PerformanceTimeRange.Today).Select(p => p.PlanID).ToList();
            MedicalMaterialInterface.Instance.DownloadBaiduVALNOTRAMaterial(true, AccountId, Cookie, planIds, PerformanceTimeRange.Today);
            AutoBidTask task = TaskBll.Instance.SaveTask(new AutoBidTask
            {
                AccountId = AccountId, Name = "竞价任务", BidSpeed = BidSpeed.Slow, BidDevice = BidDevice.PC, LeftDesiredPosition = 2, LeftMaxBid = 3.4f,
                StrategyOverlimitedPrice = StrategyOverlimitedPrice.CeilingPrice, StrategyReachedPosition = StrategyReachedPosition.NoSkip,
            });
            TaskBll.Instance.TaskAddKeyword(task.Id, AccountId, LocalDataBLL.Default.GetKeywordByCondition(AccountId, WinfoIds.ToList()).Select(w => AutoBidKeyword.ConvertFromWord(account, task, w)));
            words = TaskBll.Instance.GetTaskKeyword(task, AccountId).OrderBy(w => Array.IndexOf(WinfoIds, w.WinfoId)).ToList();
            return task;
        }

        private double LiveBid(long winfoId)
        {
            return (double)HealthData.For(server).Root["words"].First(w => (long)w["winfoId"] == winfoId)["bid"];
        }

        /// <summary>
        /// Starts the task as 001's RunAutoBid does and waits for its end; returns the count of PlanCompleted and PlanCaneled.
        /// </summary>
        private (int, int) Run(AutoBidTask task, List<AutoBidKeyword> words, AutoBidPool.WordChangedEvent wordChanged = null)
        {
            int completed = 0, canceled = 0;
            var ended = new ManualResetEventSlim();
            AutoBidPool.PlanCompletedEvent onCompleted = t => { if (t == task) { completed++; ended.Set(); } };
            AutoBidPool.PlanCaneledEvent onCanceled = t => { if (t == task) { canceled++; ended.Set(); } };
            AutoBidPool.PlanCompleted += onCompleted;
            AutoBidPool.PlanCaneled += onCanceled;
            AutoBidPool.WordChanged += wordChanged;
            try
            {
                Assert.True(CookieManager.EnsureCookie(account));
                task.StartAutoBid(words);
                AutoBidPool.Start(task, words, account, () =>
                {
                    TaskBll.Instance.SyncAutoBidInfo(account, task, words, CookieManager.GetCookie(account.ID).Cookie);
                    task.Summary.StartTime = DateTime.Now;
                });
                Assert.True(ended.Wait(60000));
                Assert.False(AutoBidPool.DicTaskStatus[task.Id]);
                return (completed, canceled);
            }
            finally
            {
                AutoBidPool.PlanCompleted -= onCompleted;
                AutoBidPool.PlanCaneled -= onCanceled;
                AutoBidPool.WordChanged -= wordChanged;
            }
        }

        [Fact]
        public void Start_BidsThreeKeywordsToTheTargetRankOrTheMaxPrice()
        {
            List<AutoBidKeyword> words;
            AutoBidTask task = NewTask(out words);
            Assert.Equal((1, 0), Run(task, words));

            // 隐形矫正 rank 3 → 2.25 (3) → 2.5 (2); 种植牙价格 at rank 2 lowered while it holds: 2.55, 2.3, 2.05 (3) → back to 2.3;
            // 种植牙多少钱 needs more than 3.5: 3.45 is over the max, down to the max 3.4 (still 3), then ends.
            Assert.Equal(new[] { 2.5, 2.3, 3.4 }, WinfoIds.Select(LiveBid));
            Assert.Equal(new[] { 2.5f, 2.3f, 3.4f }, words.Select(w => w.Keyword.Price));
            Assert.Equal(new[] { 2, 2, 3 }, words.Select(w => w.PcCurrentPosition));
            Assert.Equal(new List<AutoBidKeywordStatus> { AutoBidKeywordStatus.Success, AutoBidKeywordStatus.Success, AutoBidKeywordStatus.Failed }, words.Select(w => w.BidData.Status).ToList());
            Assert.Equal(DetailInfo.PriceReachedMax, words[2].BidData.DetailInfoCode);
            Assert.Equal(new[] { 2.0f, 2.8f, 3.2f }, words.Select(w => w.PcOriginalPrice));
            Assert.Equal(new[] { 2.25f, 2.5f, 2.5f }, words[0].BidData.logs.Concat(words[0].BidData.lastLogs).Select(l => l.NewBid));
            Assert.Equal(new[] { 3, 3, 2 }, words[0].BidData.logs.Concat(words[0].BidData.lastLogs).Select(l => l.CurrentPosition));
            Assert.Equal((3, 2, 1), (task.Summary.WordCompletedCount, task.Summary.UpPriceCount, task.Summary.DownPriceCount));
        }

        [Fact]
        public void QuitBid_MidRunStopsTheUploadsAndEndsWithPlanCaneled()
        {
            List<AutoBidKeyword> words;
            AutoBidTask task = NewTask(out words);
            Assert.Equal((0, 1), Run(task, words, (t, w) => AutoBidPool.QuitBid(t)));

            // Only the first round reached the stand-in.
            Assert.Equal(new[] { 2.25, 2.55, 3.4 }, WinfoIds.Select(LiveBid));
            Assert.All(words, w => Assert.Equal(AutoBidKeywordStatus.Original, w.BidData.Status));
        }
    }

    public class AutoBidRuleTests
    {
        [Fact]
        public void PriceStep_IsTheSpeedsMinimumPrecisionOrTheLargerAssignedPrecision()
        {
            var cases = new[]
            {
                (BidSpeed.Fast, false, 2m, 1m), (BidSpeed.Normal, false, 2m, 0.5m), (BidSpeed.Slow, false, 2m, 0.25m),
                (BidSpeed.Fast, true, 0.6m, 1m), (BidSpeed.Normal, true, 0.6m, 0.6m), (BidSpeed.Slow, true, 0.1m, 0.25m), (BidSpeed.Slow, true, 2m, 2m),
            };
            foreach (var c in cases)
            {
                var task = new AutoBidTask { BidSpeed = c.Item1, IsAssignPrecisionEnable = c.Item2, AssignedPrecision = c.Item3 };
                Assert.Equal(c.Item4, AutoBidPool.GetPriceStep(task));
            }
        }
    }
}
