using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using StandIns;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;
using Xunit;

namespace Backend.Tests.Medical.Business
{
    /// <summary>
    /// 010's business layer over a fresh local database (BaiduTuiguangTaskDB of tests/App.config, deleted first) and a fresh
    /// stand-in server on port 28600 (the SEM API's WCF endpoints of tests/App.config; health.baidu.com and the sign-in
    /// through the proxy). Demo data (stubs/data/health/account.json): plan 种植牙 (3100001) with unit 4100001 (words
    /// 5100001-5100003, 5100003 paused) and the paused unit 4100002 (5100004, 5100005); plan 牙齿矫正 (3100002) with unit 4100003.
    /// </summary>
    [Collection("MedicalBusiness")]
    public class MedicalBusinessTests : IDisposable
    {
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";
        private const long AccountId = 7100001;
        /// <summary>
        /// Captured before the constructor body replaces it, so Dispose can put back the
        /// process-wide proxy.
        /// </summary>
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private readonly StandInServer server;

        public MedicalBusinessTests()
        {
            // The setting is appended by plain concatenation, so it has to start with a path
            // separator. The folder is deleted so that every count asserted below comes from this
            // test's sync alone.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            server = new StandInServer(DataFolder());
            server.Start(28600);
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
        }

        public void Dispose()
        {
            // The proxy is restored before the server stops, so no later request is routed to a
            // closed port.
            WebRequest.DefaultWebProxy = previousProxy;
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            // The caller path is fixed at compile time, so the data is found in the source tree:
            // tests/Medical/Business/x.cs resolves to <root>/stubs/data.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        private static VALNOTRAAccountData Demo()
        {
            // This returns a new object on each call, so one test's changes to it never reach
            // another test.
            return new VALNOTRAAccountData { ID = AccountId, Name = "health-demo", Password = "demo-pass-3", Token = "demo-token-3" };
        }

        /// <summary>
        /// The whole account's material, as the account sync does: the live plan list, then each plan's material and the hospital.
        /// </summary>
        private static void SyncMaterial()
        {
            List<long> planIds = MedicalMaterialInterface.Instance.GetAllCampaigns(AccountId, Cookie, PerformanceTimeRange.Today).Select(p => p.PlanID).ToList();
            MedicalMaterialInterface.Instance.DownloadBaiduVALNOTRAMaterial(true, AccountId, Cookie, planIds, PerformanceTimeRange.Today);
            TaskBll.Instance.SyncHospitalInfo(AccountId, Cookie);
        }

        [Fact]
        public void MaterialSync_ReadBackAndPlanGoneOnlineIsCleared()
        {
            SyncMaterial();

            Assert.Equal(new[] { "种植牙", "牙齿矫正" }, LocalDataBLL.Default.GetAllPlan(AccountId).Select(p => p.Name));
            // Assert.Equal compares the sequence in order: the two units of 3100001 come before
            // 4100003.
            Assert.Equal(new[] { 3100001L, 3100001, 3100002 }, LocalDataBLL.Default.GetAllUnit(AccountId).Select(u => u.ParentID));
            // The paused keyword 5100003 still counts, which makes three for unit 4100001.
            Assert.Equal(new Dictionary<long, int> { { 4100001, 3 }, { 4100002, 2 }, { 4100003, 3 } }, LocalDataBLL.Default.GetUnitKeywordCount(AccountId));
            Assert.Equal(new[] { "演示口腔医院" }, LocalDataBLL.Default.GetHostHospitalInfo(AccountId));
            VALNOTRAWordData word = LocalDataBLL.Default.GetKeywordByCondition(AccountId, new List<long> { 5100003 }).Single();
            // Elements are compared with Equals, so the price has to be a float literal; 4.5 as a
            // double would not match.
            Assert.Equal(new object[] { "半口种植牙", "种植牙", "种植牙价格", 4.5f, true }, new object[] { word.Name, word.PlanName, word.UnitName, word.Price, word.Pause });

            HealthData data = HealthData.For(server);
            lock (data.SyncRoot)
            {
                // The next sync has to drop this plan and its unit 4100003 from the local
                // database.
                data.Root["plans"].Single(p => (long)p["planId"] == 3100002).Remove();
            }
            SyncMaterial();

            Assert.Equal(new[] { "种植牙" }, LocalDataBLL.Default.GetAllPlan(AccountId).Select(p => p.Name));
            Assert.Equal(new long[] { 4100001, 4100002 }, LocalDataBLL.Default.GetUnitKeywordCount(AccountId).Keys.OrderBy(k => k));
        }

        [Fact]
        public void Task_CreateAddKeywordsEditDeleteKeywordsAndDelete()
        {
            SyncMaterial();
            // With the filter on, "价格" bans 种植牙价格 (5100002) further down.
            AutoBidTask task = TaskBll.Instance.SaveTask(new AutoBidTask { AccountId = AccountId, Name = "种植牙", BidSpeed = BidSpeed.Fast, IsForbidKeywordFilterEnabled = true, ForbidKeywords = new[] { "价格" } });
            // Plans are null and only unit 4100001 is given, so this adds 5100001-5100003.
            TaskBll.Instance.TaskAddKeyword(task.Id, AccountId, LocalDataBLL.Default.GetKeywordByCondition(AccountId, null, new List<long> { 4100001 })
                .Select(w => AutoBidKeyword.ConvertFromWord(Demo(), task, w)));
            TaskBll.Instance.UpdateTaskBaseProperty(task.Id, TaskProperty.Name.ToString(), "种植牙（精确）");
            TaskBll.Instance.UpdateTaskBaseProperty(task.Id, TaskProperty.TaskSpeed.ToString(), BidSpeed.Slow);

            AutoBidTask stored = TaskBll.Instance.GetAllTasks(AccountId).Single();
            Assert.Equal(new object[] { task.Id, "种植牙（精确）", BidSpeed.Slow, "价格" }, new object[] { stored.Id, stored.Name, stored.BidSpeed, stored.ForbidKeywords.Single() });
            List<AutoBidKeyword> words = TaskBll.Instance.GetTaskKeyword(stored, AccountId).ToList();
            // The ids in order are 5100001, 5100002 and 5100003; the banned word is the one
            // deleted below.
            Assert.Equal(new[] { "种植牙多少钱", "种植牙价格", "半口种植牙" }, words.Select(w => w.Name));
            Assert.Equal(new[] { false, true, false }, words.Select(w => w.IsBanned));

            TaskBll.Instance.DeleteKeywords(AccountId, task.Id, new long[] { 5100002 });
            Assert.Equal(new long[] { 5100001, 5100003 }, TaskBll.Instance.GetTaskKeyword(stored, AccountId).Select(w => w.KeywordId));

            TaskBll.Instance.DelTask(task.Id, AccountId);
            Assert.Empty(TaskBll.Instance.GetAllTasks(AccountId));
        }

        [Fact]
        public void SyncAutoBidInfo_MarksPausedUnitAndPausedKeywordAndResetsTheOthers()
        {
            SyncMaterial();
            VALNOTRAAccountData account = Demo();
            // Saved first, because the sync's result is read back as the only stored user.
            LocalDataBLL.Default.SaveBaiduTuiguangUser(account);
            AutoBidTask task = TaskBll.Instance.SaveTask(new AutoBidTask { AccountId = AccountId, Name = "种植牙", BidDevice = BidDevice.PC });
            // Plan 3100001 covers both of its units, so this picks five words, 5100001-5100005.
            List<AutoBidKeyword> added = LocalDataBLL.Default.GetKeywordByCondition(AccountId, new List<long> { 3100001 }, null).Select(w => AutoBidKeyword.ConvertFromWord(account, task, w)).ToList();
            // Stale values that the sync must reset; they end up as BidNormal/None.
            added[0].BidData.Status = AutoBidKeywordStatus.FailedToBid;   // left over from an earlier run
            added[0].BidData.DetailInfoCode = DetailInfo.UnitPaused;
            TaskBll.Instance.TaskAddKeyword(task.Id, AccountId, added);

            // As 001 starts a bid: the account signs in (sign-in stand-in), balance and region from the SEM API, stored.
            Assert.True(TaskBll.Instance.SyncAutoBidInfo(account, task, TaskBll.Instance.GetTaskKeyword(task, AccountId).ToList(), Cookie));

            Assert.Equal(new[] { "演示口腔医院" }, account.Hospital);
            VALNOTRAAccountData stored = LocalDataBLL.Default.GetAllBaiduTuiguangUser().Single();
            Assert.Equal(new object[] { "demo-pass-3", 5688.5, 1000 }, new object[] { stored.Password, stored.AccountBalance, stored.RegionTarget[0] });
            AutoBidKeywordStatus normal = AutoBidKeywordStatus.BidNormal, failed = AutoBidKeywordStatus.FailedToBid;
            // 5100003 is paused itself. 5100004 and 5100005 fail because their unit 4100002 is
            // paused.
            Assert.Equal(new[] { (normal, DetailInfo.None), (normal, DetailInfo.None), (failed, DetailInfo.KeywordPaused), (failed, DetailInfo.UnitPaused), (failed, DetailInfo.UnitPaused) },
                TaskBll.Instance.GetTaskKeyword(task, AccountId).Select(w => (w.BidData.Status, w.BidData.DetailInfoCode)));
        }

        [Fact]
        public void SyncAutoBidInfo_KeepsTheTaskRegionAndReportsAMissingKeywordBesideUnrequestedOnes()
        {
            // Region 2000 (上海) is not among plan 3100001's regions; plan 3100002 follows the account's regions 1000 and 2000.
            AutoBidTask task = new AutoBidTask { Id = 1, AccountId = AccountId, RegionParentApiId = 2000 };
            List<AutoBidKeyword> words = new[] { (5100001L, 3100001L, 4100001L), (5100006, 3100002, 4100003), (5199999, 3100002, 4100003) }
                .Select(w => AutoBidKeyword.ConvertFromWord(Demo(), task, new VALNOTRAWordData { ID = w.Item1, WinfoId = w.Item1, PlanID = w.Item2, ParentID = w.Item3 })).ToList();

            Assert.True(TaskBll.Instance.SyncAutoBidInfo(Demo(), task, words, Cookie, false));
            Assert.Equal(2000, task.RegionParentApiId);
            // The first word, whose plan lacks region 2000, is not checked here.
            Assert.Equal(new[] { (AutoBidKeywordStatus.BidNormal, DetailInfo.None), (AutoBidKeywordStatus.FailedToBid, DetailInfo.MedicalKeywordStatusAuditAgainToFixed) },
                words.Skip(1).Select(w => (w.BidData.Status, w.BidData.DetailInfoCode)));
        }

        [Fact]
        public void SyncAutoBidInfo_BalanceZeroFailsEveryKeyword()
        {
            // The SEM stand-in's health-zero has balance 0; the sign-in stand-in knows only health-demo, whose session it borrows.
            const long zeroId = 7100002;
            // Signs in as health-demo but files the session under 7100002, so the sync finds a
            // cookie for health-zero.
            VALNOTRAAccountData borrowed = new VALNOTRAAccountData { ID = zeroId, Name = "health-demo", Password = "demo-pass-3" };
            Assert.True(CookieManager.EnsureCookie(borrowed));
            // The balance starts at 100 so the later check shows the sync overwrote it with 0.
            VALNOTRAAccountData account = new VALNOTRAAccountData { ID = zeroId, Name = "health-zero", Password = "demo-pass-4", Token = "demo-token-4", AccountBalance = 100 };
            AutoBidTask task = new AutoBidTask { Id = 1, AccountId = zeroId };
            List<AutoBidKeyword> words = new[] { 5100001L, 5100006 }.Select(id => AutoBidKeyword.ConvertFromWord(account, task, new VALNOTRAWordData { ID = id, WinfoId = id })).ToList();

            Assert.False(TaskBll.Instance.SyncAutoBidInfo(account, task, words, Cookie));
            Assert.Equal(0.0, account.AccountBalance);
            Assert.All(words, w => Assert.Equal(AutoBidKeywordStatus.FailedToBid, w.BidData.Status));
            borrowed.Password = "wrong";   // drops the borrowed session from the process-wide CookieManager
            // The password change only takes effect when the session is refreshed; that failed
            // login clears the entry.
            CookieManager.GetCookie(zeroId).AutoRefresh();
        }
    }
}
