using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using StandIns;
using VALNOTRA.CrawlerComm;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.ConfigModel;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Internal.Permission;
using VALNOTRA.WebAutoLogin;
using Xunit;

namespace Backend.Tests.Medical.Common
{
    /// <summary>
    /// The stand-ins in-process on port 28600 over stubs/data, as the programs' proxy for the
    /// http:// addresses fixed in code (licence server, Baidu sign-in).
    /// </summary>
    public sealed class MedicalStandIns : IDisposable
    {
        private readonly StandInServer server;
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;

        /// <summary>
        /// One instance serves every test in the MedicalCommon collection. xUnit builds it before
        /// the first test and disposes it after the last.
        /// </summary>
        public MedicalStandIns()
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
            // Three levels up from tests/Medical/Common is the root, which holds stubs/data.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }
    }

    [CollectionDefinition("MedicalCommon")]
    public class MedicalCommonCollection : ICollectionFixture<MedicalStandIns> { }

    [Collection("MedicalCommon")]
    public class MedicalCommonTests
    {
        private static VALNOTRAAccountData DemoAccount(long id, string password)
        {
            return new VALNOTRAAccountData { ID = id, Name = "health-demo", Password = password, IsLocalAccount = false };
        }

        [Fact]
        public void LicenceServerRefusesTheMedicalAccount()
        {
            Assert.False(CommonCenter.IsTrialMode);
            Assert.Null(PermissionConnector.Default.ValidateAccount("health-demo"));
        }

        [Fact]
        public void CookieManagerLogsTheDemoAccountIn()
        {
            // Sessions other tests left in the process-wide CookieManager are dropped first (a failed login clears one).
            for (BaiduAccountCookie left; (left = CookieManager.FindCookie("__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001")) != null; left.AutoRefresh())
            {
                left.Account.Password = "wrong";
            }
            VALNOTRAAccountData account = DemoAccount(7100001, "demo-pass-3");
            List<BaiduAccountCookie> refreshed = new List<BaiduAccountCookie>();
            // AfterRefreshCookie is static, so the handler is removed in finally; otherwise it
            // would keep collecting other tests' refreshes.
            Action<BaiduAccountCookie> handler = c => refreshed.Add(c);
            CookieManager.AfterRefreshCookie += handler;
            try
            {
                Assert.True(CookieManager.EnsureCookie(account));
            }
            finally
            {
                CookieManager.AfterRefreshCookie -= handler;
            }
            BaiduAccountCookie cookie = CookieManager.GetCookie(account.ID);
            Assert.Equal("__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001", cookie.Cookie);
            Assert.Same(cookie, CookieManager.FindCookie(cookie.Cookie));
            // Signing in once raises exactly one refresh, and it carries the stored cookie.
            Assert.Same(cookie, Assert.Single(refreshed));
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheSignInError()
        {
            string cookie;
            KeyValuePair<bool, CrawlException> result = WebAutoLoginFactory.GetBaiduTGAutoLoginService()
                .LoginMedical("health-demo", "wrong", null, null, out cookie);
            Assert.False(result.Key);
            Assert.Null(cookie);
            Assert.Equal("用户名或密码错误", result.Value.Message);
            // The sign-in error text reaches the caller unchanged at both levels.
            Assert.Equal("用户名或密码错误", result.Value.InnerException.Message);

            Assert.False(CookieManager.EnsureCookie(DemoAccount(7100099, "wrong")));
            // A failed sign-in leaves no entry behind for that id.
            Assert.Null(CookieManager.GetCookie(7100099));
        }

        [Fact]
        public void BannedWordsNeedTheFilterAndMatchAnyPartIgnoringCase()
        {
            // The empty entry would match every word as a substring; 北京体检 staying unbanned shows
            // it is skipped.
            AutoBidTask task = new AutoBidTask { ForbidKeywords = new[] { "", "Free", "免费" } };
            // With the filter off, nothing counts as banned.
            Assert.False(task.CheckIsBannedWord("免费体检"));
            task.IsForbidKeywordFilterEnabled = true;
            Assert.True(task.CheckIsBannedWord("北京免费体检"));
            // "Free" matches "free", so the match ignores case.
            Assert.True(task.CheckIsBannedWord("free checkup"));
            Assert.False(task.CheckIsBannedWord("北京体检"));
            Assert.False(task.CheckIsBannedWord(null));
        }

        [Fact]
        public void RegionsComeFromTheMappingTableAndResolveByEachCode()
        {
            List<VALNOTRARegion> regions = CommonCenter.Regions.ToList();
            // The 36 regions leave out CurrentRegion.
            Assert.Equal(36, regions.Count);
            Assert.DoesNotContain(regions, r => r.Name == VALNOTRARegion.CurrentRegion.Name);
            // ApiIds are unique, so a lookup by ApiId has a single answer.
            Assert.Equal(regions.Count, regions.Select(r => r.ApiId).Distinct().Count());

            Assert.Equal("广东", CommonCenter.GetVALNOTRARegionByApiId(4000).Name);
            Assert.Equal(200000, CommonCenter.GetVALNOTRARegionByAjaxId(7).ApiId);
            // int.MinValue disables the AjaxId check, while a mismatched AjaxId such as 5 yields
            // null.
            Assert.Equal(1, CommonCenter.GetVALNOTRARegionById(1000, int.MinValue).AjaxId);
            Assert.Same(VALNOTRARegion.CurrentRegion, CommonCenter.GetVALNOTRARegionById(VALNOTRARegion.CurrentRegion.ApiId, 0));
            Assert.Null(CommonCenter.GetVALNOTRARegionById(1000, 5));
            Assert.Null(CommonCenter.GetVALNOTRARegionByApiId(6000));
        }

        [Fact]
        public void PowerOffTimerReachesBeforePowerOffActionAtTheSpecifiedTime()
        {
            // The timer's callback is posted to this queue and run here; the handler throws, so the
            // power-off after it is never reached.
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            SynchronizationContext previous = SynchronizationContext.Current;
            bool reached = false;
            Action before = () => { reached = true; throw new OperationCanceledException("test: no power-off"); };
            CommonConfigManager.PowerOffConfig = new PowerOffConfig
            {
                IsTimerPowerOffEnabled = true,
                IsSpecifiedPowerOffTime = true,
                SpecifiedPowerOffTime = DateTime.Now.AddSeconds(30),
            };
            CommonConfigManager.BeforePowerOffAction += before;
            // Installed before RunAutoPowerOff so that the timer posts to the queue, and restored
            // right after so that the rest of the test does not use it.
            SynchronizationContext.SetSynchronizationContext(new QueueContext(queue));
            try
            {
                CommonConfigManager.RunAutoPowerOff();
                SynchronizationContext.SetSynchronizationContext(previous);
                Action posted;
                Assert.True(queue.TryTake(out posted, TimeSpan.FromSeconds(100)));
                Assert.Throws<OperationCanceledException>(posted);
                Assert.True(reached);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
                CommonConfigManager.BeforePowerOffAction -= before;
                // Cleared so that no later test inherits an enabled power-off timer.
                CommonConfigManager.PowerOffConfig = null;
            }
        }

        private class QueueContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> queue;

            public QueueContext(BlockingCollection<Action> queue)
            {
                this.queue = queue;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // The callback is queued instead of run, so it executes only when the test takes
                // it, on the test thread.
                queue.Add(() => d(state));
            }
        }
    }
}
