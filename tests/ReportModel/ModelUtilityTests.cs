using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.Trcking;
using VALNOTRA.Report.Model.VALNOTRAQihuModel;
using Xunit;

namespace Backend.Tests.ReportModel
{
    /// <summary>
    /// Tests of VALNOTRAModelUtility, TrackingHelper and PerformanceCacheManger. All are reached
    /// through static members, so cache entries written in one test stay visible to the others.
    /// </summary>
    public class ModelUtilityTests
    {
        [Fact]
        public void BaiduMatchTypesRoundTripThroughApiValues()
        {
            // Each tuple is (API match type, API phrase type, display text). Phrase type -1 goes
            // with the non-phrase types; match type 2 takes phrase types 1 to 3.
            var pairs = new[] { Tuple.Create(1, -1, "精确"), Tuple.Create(3, -1, "广泛"), Tuple.Create(2, 1, "短语-同义包含"), Tuple.Create(2, 2, "短语-精确包含"), Tuple.Create(2, 3, "短语-核心包含") };
            foreach (var p in pairs)
            {
                BaiduWordMatchType type = VALNOTRAModelUtility.ConvertToBaiduMatchType(p.Item1, p.Item2);
                Assert.Equal(p.Item3, VALNOTRAModelUtility.GetVALNOTRABaiduKeywordMatchText(type));
                int matchType, phraseType;
                VALNOTRAModelUtility.ConvertToBaiduApiMatchTypeValue(type, out matchType, out phraseType);
                Assert.Equal(p.Item1, matchType);
                Assert.Equal(p.Item2, phraseType);
            }
            // Phrase type 4 has no mapping, so the conversion throws rather than falling back to a
            // default.
            Assert.Throws<NotSupportedException>(() => VALNOTRAModelUtility.ConvertToBaiduMatchType(2, 4));
        }

        [Fact]
        public void TextsForDetailTypesStatusesAndLocalState()
        {
            Assert.Equal("推广单元", VALNOTRAModelUtility.GetVALNOTRAModelDetailTypeText(VALNOTRAModelDetailType.QihuUnit));
            // QihuUnit and the Cat_ category value share one display text.
            Assert.Equal("推广单元", VALNOTRAModelUtility.GetVALNOTRAModelDetailTypeText(VALNOTRAModelDetailType.Cat_推广单元));
            Assert.Equal("创意", VALNOTRAModelUtility.GetVALNOTRAModelDetailTypeText(VALNOTRAModelDetailType.BaiduAd));
            // Not every detail type has a text: SogouAd throws.
            Assert.Throws<NotSupportedException>(() => VALNOTRAModelUtility.GetVALNOTRAModelDetailTypeText(VALNOTRAModelDetailType.SogouAd));
            // Normal maps to an empty text, so an unchanged row shows nothing in its status
            // column.
            Assert.Equal(new[] { "", "已修改", "新建", "已删除" }, new[] { LocalStatus.Normal, LocalStatus.Changed, LocalStatus.New, LocalStatus.Delete }.Select(VALNOTRAModelUtility.GetVALNOTRAModelLocalStatusText));
            Assert.Equal("有效", VALNOTRAModelUtility.GetVALNOTRABaiduPlanStatusText(BaiduPlanStatus.Normal));
            Assert.Equal("部分搜索无效", VALNOTRAModelUtility.GetVALNOTRABaiduKeywordStatusText(BaiduWordStatus.InvalidPartSearch));
            Assert.Equal("推广单元暂停", VALNOTRAModelUtility.GetVALNOTRAQihuUnitStatusText(QihuUnitStatus.UnitPaused));
            Assert.Equal("审核拒绝", VALNOTRAModelUtility.GetVALNOTRAQihuAdStatusText(QihuAdStatus.DisEnable));
            Assert.Equal("超出账户预算", VALNOTRAModelUtility.GetVALNOTRAQihuPlanStatusText(QihuPlanStatus.NoAccountBudget));
            Assert.Equal("360", new AccountPermissionUIModel(new QihuAccount { IsExpired = false }).SearchEngineText);
            // Cost is formatted with two decimals: 12.5 becomes "12.50".
            Assert.Equal("12.50", new AccountPermissionUIModel(new QihuAccount { Cost = 12.5 }).Cost);
        }

        [Fact]
        public void QihuRegionsLoadIntoGroupsProvincesAndCities()
        {
            // Regions have three levels: group, province, city. Children may be null on a leaf,
            // hence the fallback to an empty list.
            var jiangsu = VALNOTRAModelUtility.QihuRegions.SelectMany(g => g.Children ?? new List<VALNOTRAQihuRegion>()).Single(p => p.Name == "江苏");
            Assert.StartsWith("华东", jiangsu.Parent.Name);
            int nanjing = VALNOTRAModelUtility.GetQihuCityRegionIdByName("南京");
            // A city's ParentID is its province's ApiId, not the group's.
            Assert.Equal(jiangsu.ApiId, jiangsu.Children.Single(c => c.ApiId == nanjing).ParentID);
            // Names resolve in input order, and provinces and cities can be mixed.
            Assert.Equal(new[] { jiangsu.ApiId, nanjing }, VALNOTRAModelUtility.GetRegionIdsByName(new[] { "江苏", "南京" }));
            // 全国 maps to region id 0. An unknown name throws instead of being skipped.
            Assert.Equal(new[] { 0 }, VALNOTRAModelUtility.GetRegionIdsByName(new[] { "全国" }));
            Assert.Throws<NotSupportedException>(() => VALNOTRAModelUtility.GetRegionIdsByName(new[] { "火星" }));
        }

        [Fact]
        public void NewQihuPlanIsLocalAndRunsAllWeek()
        {
            QihuPlan plan = VALNOTRAModelUtility.CreateNewQihuPlan(9);
            // A new plan has no server id yet, so its ID is zero or negative.
            Assert.True(plan.ID <= 0);
            Assert.Equal(LocalStatus.NewCreated, plan.LocalStatus);
            Assert.Equal(9, plan.ParentID);
            // Week numbers run 1 to 7 with 日 last, not first as in DayOfWeek.
            Assert.Equal(Enumerable.Range(1, 7), plan.Schedule.Select(s => (int)s.Week));
            Assert.True(plan.Schedule[6].Week == Week.日);
            // Every day has 24 hours flagged 1, so a new plan runs around the clock.
            Assert.All(plan.Schedule, s => Assert.Equal(24, s.Hour.Count(h => h == 1)));
            QihuKeyword keyword = VALNOTRAModelUtility.CreateNewQihuKeyword(plan.ID);
            Assert.Equal("精确", VALNOTRAModelUtility.GetVALNOTRAQihuKeywordMatchText(keyword.MatchType));
        }

        [Fact]
        public void TrackingUrlsWrapAndUnwrapTheLandingPage()
        {
            string landing = "http://www.a.com/p?x=1&y=2";
            string baidu = TrackingHelper.MakeTracking(landing, 11, SearchEngineType.Baidu, 22);
            // The account id appears in both _u and _a and the keyword id in _k. The landing page
            // is carried in _r, which is how IsTracked recovers it.
            Assert.StartsWith("http://trac.tracker.example/v1/tracking/ex?_e=&_u=11&_a=11&_k=22&_r=", baidu);
            // _s is 1 for Baidu and 2 for Qihu.
            Assert.EndsWith("&_s=1", baidu);
            string original;
            Assert.True(TrackingHelper.IsTracked(baidu, out original));
            Assert.Equal(landing, original);

            Assert.EndsWith("&_s=2", TrackingHelper.MakeTracking("www.a.com", 11, SearchEngineType.Qihu, 22));
            Assert.True(TrackingHelper.IsTracked(TrackingHelper.MakeTracking("www.a.com", 1, SearchEngineType.Qihu, 2), out original));
            Assert.Equal("http://www.a.com", original);
            // Sogou pages are not wrapped and come back unchanged.
            Assert.Equal(landing, TrackingHelper.MakeTracking(landing, 11, SearchEngineType.Sogou, 22));
            Assert.False(TrackingHelper.IsTracked(landing, out original));
            // When the URL is not tracked, the out value is still the input URL.
            Assert.Equal(landing, original);

            var keyword = new QihuKeyword { ID = 5, AccountId = 6, PcLinkUrl = landing, IsPCTracked = true, PcQScore = 10 };
            // With IsPCTracked set, PcTrackingUrl wraps PcLinkUrl with AccountId and the keyword's
            // own ID. A keyword without a mobile URL has an empty MobileTrackingUrl.
            Assert.Equal(TrackingHelper.MakeTracking(landing, 6, SearchEngineType.Qihu, 5), keyword.PcTrackingUrl);
            Assert.Equal(string.Empty, keyword.MobileTrackingUrl);
            Assert.NotNull(keyword.PcQScoreImage);
        }

        [Fact]
        public void PerformanceCacheReportsMissingDaysUntilFilled()
        {
            DateTime day = new DateTime(2026, 3, 1);
            var lost = new List<DateTime>();
            // The range is inclusive, so 1 to 3 March reports three missing days.
            Assert.Empty(PerformanceCacheManger.GetPerformance(4711, VALNOTRAModelType.AdGroup, new long[] { 1 }, day, day.AddDays(2), ref lost));
            Assert.Equal(3, lost.Count);
            // This entry is written as Unit but read below as AdGroup, and both reach it. The time
            // of day (05:00) is ignored when matching by date.
            PerformanceCacheManger.SetPerformance(4711, VALNOTRAModelType.Unit, new List<VALNOTRAPerformanceObject> { new VALNOTRAPerformanceObject { Id = 1, Date = day.AddDays(1).AddHours(5), Clicks = 3 } });
            var perf = PerformanceCacheManger.GetPerformance(4711, VALNOTRAModelType.AdGroup, new long[] { 1, 2 }, day, day.AddDays(2), ref lost);
            Assert.Equal(3, perf.Single().Clicks);
            // Only 2 March is filled. Id 2 has no data at all, yet that day is no longer missing,
            // because a day counts as present once any requested id has data.
            Assert.Equal(new[] { day, day.AddDays(2) }, lost);
        }
    }
}
