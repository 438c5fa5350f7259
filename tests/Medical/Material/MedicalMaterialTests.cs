using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using StandIns;
using VALNOTRA.Medical.Material;
using Xunit;

namespace Backend.Tests.Medical.Material
{
    /// <summary>
    /// Runs alone: each test starts its own stand-in server over stubs/data (fresh demo medical
    /// account data) and makes it the process-wide proxy, through which 014 reaches health.baidu.com.
    /// </summary>
    [CollectionDefinition("MedicalMaterial", DisableParallelization = true)]
    public class MedicalMaterialCollection
    {
    }

    [Collection("MedicalMaterial")]
    public class MedicalMaterialTests : IDisposable
    {
        /// <summary>
        /// These values must match the session in stubs/data/health/account.json; any other session
        /// is refused, as the last test shows.
        /// </summary>
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";   // stubs/data/health/account.json
        private readonly StandInServer server;

        public MedicalMaterialTests()
        {
            // Each attempt uses a new server on a random port from 20000 to 59999. A failed Start
            // is retried while i < 20, so the 21st failure escapes and fails the test.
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
            // This is process-wide, so every provider's requests go through this test's server.
            // That is why the collection runs without parallelism.
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            // CallerFilePath is this source file's path at compile time. Three levels up from
            // tests/Medical/Material is the repository root, giving <root>/stubs/data whatever the
            // working directory.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        [Fact]
        public void Providers_ListTheDemoAccountsPlansUnitsAndKeywords()
        {
            Assert.Equal("演示口腔医院", new OnlineHospitalInfoProvider(Cookie).GetHospitalInfo().HospitalName);
            Assert.Equal(new[] { "种植牙", "牙齿矫正" }, new OnlinePlanProvider(Cookie).GetAllPlanInfo("2024-03-01", "2024-03-01").Select(p => p.PlanName));

            var units = new OnlineUnitProvider(Cookie).GetUnits("2024-03-01", "2024-03-01", "3100001");
            Assert.Equal(new long[] { 4100001, 4100002 }, units.Select(u => u.Id));
            Assert.Equal(new[] { 1, 2 }, units.Select(u => u.Status));
            Assert.All(units, u => Assert.Equal("种植牙", u.PlanName));
            // Empty filters list every unit of the account: 3, of which plan 3100001 holds two.
            Assert.Equal(3, new OnlineUnitProvider(Cookie).GetUnits("", "", "").Count);

            var words = new OnlineKeywordProvider(Cookie).GetKeywords("", "", "3100001", "4100001");
            Assert.Equal(new long[] { 6100001, 6100002, 6100003 }, words.Select(w => w.KeywordId));
            Assert.Equal(new[] { "3.2", "2.8", "4.5" }, words.Select(w => w.Bid));
            Assert.Equal(new[] { 2, 1, 3 }, words.Select(w => w.MatchType));
            Assert.Equal(new[] { 0, 0, 1 }, words.Select(w => w.PauseStatus));
            // Empty filters give all 8 keywords; unit 4100001 holds three of them.
            Assert.Equal(8, new OnlineKeywordProvider(Cookie).GetKeywords("", "", "", "").Count);
        }

        [Fact]
        public void PlanAndUnitInfo_AnUnknownIdIsReportedAsNotExisting()
        {
            List<long> missingPlans, missingUnits;
            // Only found ids come back; unknown ones go to the out list instead of failing the
            // call.
            var plans = new OnlinePlanProvider(Cookie).GetPlanInfo(new List<long> { 3100002, 3199999 }, out missingPlans);
            var units = new OnlineUnitProvider(Cookie).GetUnitInfo(new List<long> { 4100002, 4199999 }, out missingUnits);

            Assert.Equal("1", plans.Single().Pregion);
            Assert.Equal(1, plans.Single().ExtendRegion);
            Assert.Equal(new long[] { 3199999 }, missingPlans);
            Assert.Equal(3.0, units.Single().Bid);
            Assert.Equal(4100002, units.Single().UnitID);
            Assert.Equal(new long[] { 4199999 }, missingUnits);
        }

        [Fact]
        public void UploadKeywordBid_IsReadBackInALaterList()
        {
            // An empty result means every bid was taken. Failures are keyed by keyword id.
            var errors = new OnlineKeywordProvider(Cookie).UploadKeywordBid(new Dictionary<long, float> { { 5100007, 3.5f } });

            Assert.Empty(errors);
            Assert.Equal("word is not found", new OnlineKeywordProvider(Cookie).UploadKeywordBid(new Dictionary<long, float> { { 5199999, 1.5f } })[5199999]);
            // Each test's server starts from fresh data, so this upload is seen here and by no
            // other test.
            var words = new OnlineKeywordProvider(Cookie).GetKeywords("", "", "3100002", "");
            Assert.Equal("3.5", words.Single(w => w.WinfoId == 5100007).Bid);
            Assert.Equal("2.0", words.Single(w => w.WinfoId == 5100006).Bid);
        }

        [Fact]
        public void ARequestWithoutTheSession_IsAnInvalidSession()
        {
            var provider = new OnlinePlanProvider("__cas__st__3=EXPIREDSESSION; __cas__id__3=7100001");

            var ex = Assert.Throws<OnlineRequestException>(() => provider.GetAllPlanInfo("2024-03-01", "2024-03-01"));
            Assert.Equal(OnlineRequestErrorCode.Network.AccessDenied, ex.ErrorCode);
        }
    }
}
