using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using StandIns;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.BaiduApiRank;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Medical.Material;
using VALNOTRA.Medical.Material.Entity;
using Xunit;

namespace Backend.Tests.Medical.Api
{
    /// <summary>
    /// 010's uploads as 001's menus call them, on the demo medical account: the fengchao Ajax session (014's
    /// VALNOTRA.Ajax.Supplier, through the proxy) with the SEM API (003's VALNOTRA.API.Service, WCF endpoints of
    /// tests/App.config) as its fallback. Each test starts a fresh stand-in server on 28600 and reads the updates back
    /// from the health.baidu.com stand-in (words 5100001 bid 3.2, wmatch 2; 5100006 bid 2.0, wmatch 1; neither paused).
    /// </summary>
    [Collection("MedicalApi")]
    public class MedicalApiTests : IDisposable
    {
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";   // stubs/data/health/account.json
        /// <summary>
        /// Same account id but a session value the server rejects.
        /// </summary>
        private const string Expired = "__cas__st__3=EXPIRED; __cas__id__3=7100001";
        private const long AccountId = 7100001;
        /// <summary>
        /// Captured before the proxy is replaced, so Dispose can restore the process-wide default.
        /// </summary>
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private readonly StandInServer server;

        public MedicalApiTests()
        {
            server = new StandInServer(DataFolder());
            // Every test binds the same fixed port, so the collection attribute keeps these tests
            // from running at the same time.
            server.Start(28600);
            // Every web request in the process goes through this server as its proxy, so calls
            // addressed to the real hosts reach it.
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = previousProxy;
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            // CallerFilePath is filled at compile time, so the data is found from the source tree,
            // not from the output folder.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        private static VALNOTRAAccountData Demo(string password = "demo-pass-3")
        {
            return new VALNOTRAAccountData { ID = AccountId, Name = "health-demo", Password = password, Token = "demo-token-3" };
        }

        private static KeywordProperty Word(long winfoId)
        {
            // Reads through the Ajax provider with empty filters, so each check sees the server's
            // state after the upload.
            return new OnlineKeywordProvider(Cookie).GetKeywords("", "", "", "").Single(w => w.WinfoId == winfoId);
        }

        private double PlanFactor(long planId)
        {
            HealthData data = HealthData.For(server);
            lock (data.SyncRoot)
            {
                return (double)data.Root["plans"].Single(p => (long)p["planId"] == planId)["mPriceFactor"];
            }
        }

        [Fact]
        public void UploadKeywordPrice_TwoKeywordsShowTheirNewBids()
        {
            // An empty result means no keyword failed.
            Assert.Empty(TaskBll.Instance.UploadKeywordPrice(Demo(), Cookie, new Dictionary<long, float> { { 5100001, 3.5f }, { 5100006, 2.2f } }, null));
            Assert.Equal(new[] { "3.5", "2.2" }, new[] { Word(5100001).Bid, Word(5100006).Bid });
        }

        [Fact]
        public void UploadKeywordPrice_InvalidSessionReturnsEveryId()
        {
            // The order of the failed ids is not fixed, so they are sorted before comparing. The
            // bids stay at their starting values.
            Assert.Equal(new long[] { 5100001, 5100006 }, TaskBll.Instance.UploadKeywordPrice(Demo(), Expired, new Dictionary<long, float> { { 5100001, 3.5f }, { 5100006, 2.2f } }, null).OrderBy(id => id));
            Assert.Equal(new[] { "3.2", "2.0" }, new[] { Word(5100001).Bid, Word(5100006).Bid });
        }

        [Fact]
        public void UploadMatchType_ThroughTheAjaxSession()
        {
            // A wrong API password: only the Ajax path can succeed.
            TaskBll.Instance.UploadMatchType(Demo("wrong"), Cookie, new long[] { 5100001, 5100006 }, WordMatchType.Exact);
            // Exact reads back as 1. Both words started at different match types.
            Assert.Equal(new[] { 1, 1 }, new[] { Word(5100001).MatchType, Word(5100006).MatchType });
        }

        [Fact]
        public void UploadMPriceFactor_ThroughTheAjaxSession()
        {
            TaskBll.Instance.UploadMPriceFactor(Demo("wrong"), Cookie, 3100001, 0.8f);
            // The tolerance of five decimal places absorbs the float-to-double conversion of 0.8f.
            Assert.Equal(0.8, PlanFactor(3100001), 5);
        }

        [Fact]
        public void AjaxInvalidSession_MatchTypeAndFactorFallBackToTheApi()
        {
            TaskBll.Instance.UploadMatchType(Demo(), Expired, new long[] { 5100006 }, WordMatchType.Broad);
            TaskBll.Instance.UploadMPriceFactor(Demo(), Expired, 3100002, 1.5f);
            // Broad reads back as 3.
            Assert.Equal(3, Word(5100006).MatchType);
            Assert.Equal(1.5, PlanFactor(3100002), 5);
        }

        [Fact]
        public void UploadKeywordPauseStatus_ThroughTheApi()
        {
            // No cookie is passed, so pausing depends on the API password alone.
            Assert.True(TaskBll.Instance.UploadKeywordPauseStatus(Demo(), new long[] { 5100001, 5100006 }, true));
            Assert.Equal(new[] { 1, 1 }, new[] { Word(5100001).PauseStatus, Word(5100006).PauseStatus });
        }

        [Fact]
        public void UploadKeywordPauseStatus_WrongPasswordThrows()
        {
            Assert.True(Assert.Throws<BaiduApiException>(() => TaskBll.Instance.UploadKeywordPauseStatus(Demo("wrong"), new long[] { 5100001 }, true)).IsPasswordInvalid);
            // The failed call must leave the word unpaused.
            Assert.Equal(0, Word(5100001).PauseStatus);
        }

        [Fact]
        public void MonitorFolders_DownloadedIntoTheLocalDatabase()
        {
            new SyncMaterial().DownloadMonitorFolder(AccountId, Cookie);
            var folders = LocalDataBLL.Default.GetMonitorFolders(AccountId);
            Assert.Equal(new[] { "重点词", "矫正" }, folders.Select(f => f.Name));
            // The first folder holds these keyword ids in this order.
            Assert.Equal(new long[] { 5100001, 5100004 }, folders[0].KeywordIds);
        }
    }
}
