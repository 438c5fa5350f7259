using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using StandIns;
using VALNOTRA.Ajax.Supplier;
using VALNOTRA.API.Service;
using VALNOTRA.Common;
using VALNOTRA.Medical.Material;
using VALNOTRA.Medical.Material.Entity;
using Xunit;

namespace Backend.Tests.Medical.Api
{
    /// <summary>
    /// The SEM API service (003's VALNOTRA.API.Service, WCF endpoints of tests/App.config on port 28600) and the
    /// fengchao Ajax client (014's VALNOTRA.Ajax.Supplier, through the proxy) on the demo medical account: each test
    /// starts a fresh stand-in server on 28600, and reads the updates back from the health.baidu.com stand-in.
    /// </summary>
    [Collection("MedicalApi")]
    public class MedicalApiTests : IDisposable
    {
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";   // stubs/data/health/account.json
        private static readonly ApiAuthHeader Demo = new ApiAuthHeader { UserName = "health-demo", Password = "demo-pass-3", Token = "demo-token-3" };
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private readonly StandInServer server;

        public MedicalApiTests()
        {
            server = new StandInServer(DataFolder());
            server.Start(28600);
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = previousProxy;
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        private static KeywordProperty Word(long winfoId)
        {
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
        public void SemApi_AccountInfoOfTheMedicalAccount()
        {
            var info = new BaiduTuiguangApiService(Demo).GetAccountInfo();
            Assert.Equal(new[] { 1000, 2000 }, info.regionTarget);
            Assert.Equal(5688.5, info.balance);
            Assert.Equal(236.4, info.cost);
        }

        [Fact]
        public void SemApi_MatchTypePauseAndPlanFactorShowInTheHealthData()
        {
            new BaiduTuiguangApiService(Demo).UpdateKeywordMatchType(new long[] { 5100001, 5100002 }, WordMatchType.Broad);
            new BaiduTuiguangApiService(Demo).UpdateKeywordPauseStatus(new long[] { 5100002 }, true);
            new BaiduTuiguangApiPlanService(Demo).UplodateMPriceFactor(3100002, 1.5f);

            Assert.Equal(new[] { 3, 3 }, new[] { Word(5100001).MatchType, Word(5100002).MatchType });
            Assert.Equal(new[] { 0, 1 }, new[] { Word(5100001).PauseStatus, Word(5100002).PauseStatus });
            Assert.Equal(1.5, PlanFactor(3100002));
        }

        [Fact]
        public void Ajax_MonitorFoldersMatchTypeAndPlanFactor()
        {
            var folders = AjaxServiceFactory.GetIAjaxService().GetMonitorFolder(8101, Cookie);
            Assert.Equal(new[] { "重点词", "矫正" }, folders.Select(f => f.Name));
            Assert.Equal(new long[] { 5100001, 5100004 }, folders[0].KeywordIds);

            AjaxServiceFactory.GetIAjaxService().UploadMatchType(Cookie, new long[] { 5100006 }, WordMatchType.PhraseSynonyms);
            AjaxServiceFactory.GetIAjaxService().UploadMPriceFactor(Cookie, 3100001, 0.8f);
            Assert.Equal(2, Word(5100006).MatchType);
            Assert.Equal(0.8, PlanFactor(3100001), 5);
        }

        [Fact]
        public void Ajax_InvalidSessionIsReportedAndChangesNothing()
        {
            var error = Assert.Throws<OnlineRequestException>(() => AjaxServiceFactory.GetIAjaxService().UploadMatchType("__cas__st__3=EXPIRED; __cas__id__3=7100001", new long[] { 5100006 }, WordMatchType.Exact));
            Assert.Equal(OnlineRequestErrorCode.Network.AccessDenied, error.ErrorCode);
            Assert.Equal(1, Word(5100006).MatchType);
        }
    }
}
