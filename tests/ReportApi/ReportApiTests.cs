using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using StandIns;
using VALNOTRA.Report.API.Baidu;
using VALNOTRA.Report.API.Qihu;
using VALNOTRA.Report.Common;
using Xunit;

namespace Backend.Tests.ReportApi
{
    /// <summary>
    /// The stand-ins of the Baidu SEM and 360 APIs, on the port that App.config names
    /// (tests/ReportApi/App.config.part: WCF client endpoints and QihuApiUrl), over stubs/data.
    /// </summary>
    public sealed class ReportApiStandIns : IDisposable
    {
        /// <summary>
        /// Fixed, not random: the WCF client endpoints and QihuApiUrl in App.config name this port,
        /// so both must change together.
        /// </summary>
        public const int Port = 28600;

        private readonly StandInServer server;

        public ReportApiStandIns()
        {
            server = new StandInServer(DataFolder());
            // Started in the constructor, so the server is up before the first test of the
            // collection runs.
            server.Start(Port);
            // This is a process-wide static, set once for the whole collection and not restored by
            // Dispose.
            CommonCenter.QihuiAppID = "1.0.146.1";
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path, so the data is
        /// found in the source tree, not next to the build output.
        /// </summary>
        private static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "data");
        }
    }

    internal static class MonoWebConfigGuard
    {
        /// <summary>
        /// As the program must do at start under Mono: else the first HttpUtility call (in any test)
        /// switches ConfigurationManager to web.config and the WCF client endpoints are no longer found.
        /// </summary>
        [ModuleInitializer]
        internal static void KeepAppConfig()
        {
            // Module initializers run once when the assembly loads, before any fixture or test.
            System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
        }
    }

    /// <summary>
    /// Every class in the ReportApi collection shares one ReportApiStandIns, so the fixed port is
    /// bound only once.
    /// </summary>
    [CollectionDefinition("ReportApi")]
    public class ReportApiCollection : ICollectionFixture<ReportApiStandIns> { }

    [Collection("ReportApi")]
    public class ReportApiTests
    {
        /// <summary>
        /// The Qihu failure tests keep these values and change only the password or the token, so
        /// each refusal comes from that one value.
        /// </summary>
        private const string QihuUser = "qihu-demo", QihuPassword = "demo-pass-2", QihuKey = "demo-api-key-360", QihuSecret = "0123456789abcdeffedcba9876543210";

        /// <summary>
        /// Logs in on every call, so each use gets its own token.
        /// </summary>
        private static string QihuToken()
        {
            return new QihuApiAccountService(QihuUser, QihuPassword, QihuKey, QihuSecret).ClientLogin().accessToken;
        }

        [Fact]
        public void BaiduAccountInfoComesFromTheAccountService()
        {
            List<BaiduApiError> errors;
            var info = new BaiduApiAccountService("baidu-demo", "demo-pass-1", "demo-token-1").GetAccountInfo(out errors);

            Assert.Empty(errors);
            Assert.Equal(6101001, info.userid);
            Assert.Equal(12034.5, info.balance);
            Assert.Equal(new[] { "10.0.0.8", "192.168.1.0" }, info.excludeIp);
            Assert.Equal(new[] { 1000, 2000 }, info.regionTarget);
            Assert.Equal(new DateTime(2026, 1, 5, 15, 30, 0), info.budgetOfflineTime.Single().time);
        }

        [Fact]
        public void BaiduAccountServiceFailureBecomesAnError()
        {
            List<BaiduApiError> errors;
            var info = new BaiduApiAccountService("baidu-demo", "wrong-password", "demo-token-1").GetAccountInfo(out errors);

            Assert.Null(info);
            Assert.Equal(8206, errors.Single().Code);
            Assert.Equal(0, errors.Single().Position);
        }

        [Fact]
        public void BaiduPlanListComesFromTheCampaignService()
        {
            var campaigns = new BaiduApiPlanService("baidu-demo", "demo-pass-1", "demo-token-1").GetAllCampaign();

            Assert.Equal(new long[] { 7001, 7002 }, campaigns.Select(c => c.campaignId));
            Assert.Equal(new[] { "品牌词", "通用词" }, campaigns.Select(c => c.campaignName));
            Assert.Equal(new[] { false, true }, campaigns.Select(c => c.pause));
            Assert.Equal(21, campaigns[0].status);
            Assert.Equal(22, campaigns[0].schedule.Single().endHour);
        }

        [Fact]
        public void QihuLoginThenAccountInfo()
        {
            var service = new QihuApiAccountService(QihuUser, QihuPassword, QihuKey, QihuSecret);
            var token = service.ClientLogin();
            int quotaRemain;
            var info = service.GetAccountInfo(token.accessToken, out quotaRemain);

            Assert.False(string.IsNullOrEmpty(token.accessToken));
            Assert.Equal(3601001, info.uid);
            Assert.Equal(5230.25, info.balance);
            Assert.Equal(new[] { "example-dental.test", "example-clinic.test" }, info.allowDomain.Split(','));
            Assert.True(quotaRemain > 0 && quotaRemain < 50000);
        }

        [Fact]
        public void QihuLoginWithAWrongPasswordIsRefused()
        {
            var error = Assert.Throws<Qihu360ApiException>(() => new QihuApiAccountService(QihuUser, "wrong-password", QihuKey, QihuSecret).ClientLogin());

            Assert.Equal("80105", error.ErrorCode);
        }

        [Fact]
        public void QihuPlanListComesFromTheCampaignLookups()
        {
            var service = new QihuApiPlanService(QihuToken(), QihuKey);
            var campaigns = service.GetAllCampaign();

            Assert.Equal(new long[] { 5001, 5002 }, service.GetCampaignIdList());
            Assert.Equal(new long[] { 5001, 5002 }, campaigns.Select(c => c.id));
            Assert.Equal(new[] { "种植牙", "牙齿矫正" }, campaigns.Select(c => c.name));
            Assert.Equal(new[] { "enable", "pause" }, campaigns.Select(c => c.status));
            // the project editor's plan list: the paused campaign alone shows as paused
            Assert.Equal(new[] { false, true }, VALNOTRA.Report.BLL.MaterialDataFactory.GetIMaterialBll().GetOnlinePlans(new VALNOTRA.Report.Model.QihuAccount { AccsessToken = QihuToken(), APIKey = QihuKey }).Select(p => p.Paused));
        }

        [Fact]
        public void QihuExcludeIpListAndAnApiErrorAnswer()
        {
            List<ApiFailure> failures;
            var excludeIps = new QihuApiUpdate(QihuUser, 0, QihuKey, QihuToken()).GetExcludeIp(out failures);

            Assert.Empty(failures);
            Assert.Equal(new[] { "10.1.1.1", "172.16.0.9" }, excludeIps);

            // The expired token makes the call return null and report the service code inside the
            // nested failure list.
            Assert.Null(new QihuApiUpdate(QihuUser, 0, QihuKey, "expired-token").GetExcludeIp(out failures));
            Assert.Equal(80102, failures.Single().failures.Single().code);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Declared here so [ModuleInitializer] compiles on frameworks without it, since the compiler
    /// matches the attribute by namespace and name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}
