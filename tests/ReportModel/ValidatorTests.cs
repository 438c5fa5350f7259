using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.Validate;
using Xunit;

namespace Backend.Tests.ReportModel
{
    /// <summary>
    /// Each validator through VALNOTRAObjectValidationService, the way the upload validates local
    /// changes; codes are compared per case.
    /// </summary>
    public class ValidatorTests
    {
        /// <summary>
        /// Validates a single object and returns its codes in reporting order. The assertion pins
        /// the rule that TryValidate returns true exactly when it produces no results.
        /// </summary>
        private static int[] Codes(VALNOTRAObjectBase obj)
        {
            List<VALNOTRAObjectValidationResult> results;
            bool ok = VALNOTRAObjectValidationService.Default.TryValidate(new[] { obj }, out results);
            Assert.Equal(ok, results.Count == 0);
            return results.Select(r => r.MessageCode).ToArray();
        }

        [Fact]
        public void BaiduAccountBudget()
        {
            // A budget of 0 passes, as does 50; 49.5 falls below the minimum.
            Assert.Empty(Codes(new BaiduAccount { Budget = 0 }));
            Assert.Empty(Codes(new BaiduAccount { Budget = 50 }));
            Assert.Equal(new[] { 910001 }, Codes(new BaiduAccount { Budget = 49.5 }));
        }

        [Fact]
        public void BaiduPlanNameBudgetAndRatio()
        {
            Assert.Empty(Codes(new BaiduPlan { Name = "计划", Budget = 0, PriceRatio = 1 }));
            // Codes follow field order: name, budget, ratio. A PriceRatio of 0 fails.
            Assert.Equal(new[] { 901201, 920001, 920002 }, Codes(new BaiduPlan { Name = "", Budget = 49.9, PriceRatio = 0 }));
            // 16 Chinese characters count as 32 > 30.
            Assert.Equal(new[] { 901202 }, Codes(new BaiduPlan { Name = new string('计', 16), Budget = 10000000, PriceRatio = 10 }));
        }

        [Fact]
        public void BaiduUnitNameAndPrice()
        {
            Assert.Empty(Codes(new BaiduUnit { Name = "单元", Price = 999.9f }));
            // Null name and a price of 0 both fail. The price must lie strictly between 0 and
            // 1000, as the message in the last test states.
            Assert.Equal(new[] { 901412, 930001 }, Codes(new BaiduUnit { Name = null, Price = 0 }));
            // 31 ASCII characters exceed the unit-name limit, and 1000 fails just as 0 does.
            Assert.Equal(new[] { 901413, 930001 }, Codes(new BaiduUnit { Name = new string('a', 31), Price = 1000 }));
        }

        [Fact]
        public void BaiduKeywordNameUrlsAndPrice()
        {
            // An empty mobile URL is allowed, and words separated by a space pass the name check.
            Assert.Empty(Codes(new BaiduKeyword { Name = "鲜花 快递", PcDestinationUrl = "http://www.a.com/x", MobileDestinationUrl = "", Price = 999.99f }));
            Assert.Equal(new[] { 940001, 940003, 940004, 940005 }, Codes(new BaiduKeyword { Name = "鲜花!", PcDestinationUrl = "not a url", MobileDestinationUrl = "http://", Price = 1000 }));
            // A comma gives a different name code than "!". The PC URL is 13 + 1020 = 1033
            // characters, over its length limit.
            Assert.Equal(new[] { 940002, 901662 }, Codes(new BaiduKeyword { Name = "鲜花,", PcDestinationUrl = "http://a.com/" + new string('x', 1020) }));
            // An empty name has its own code. A mobile URL of 13 + 1010 = 1023 characters already
            // fails.
            Assert.Equal(new[] { 901633, 901669 }, Codes(new BaiduKeyword { Name = "", MobileDestinationUrl = "http://a.com/" + new string('x', 1010) }));
        }

        [Fact]
        public void BaiduAdRequiredFieldsAndUrls()
        {
            // A PC destination URL without a scheme is accepted.
            Assert.Empty(Codes(new BaiduAd { Name = "标题", Description1 = "描述", PcDestinationUrl = "www.a.com/land", PcDisplayUrl = "www.a.com" }));
            // A default BaiduAd fails on four required fields.
            Assert.Equal(new[] { 950001, 950003, 950005, 950008 }, Codes(new BaiduAd()));
            // 26 title characters are too many and ftp is refused as a scheme. The display URL is
            // 4 + 33 + 4 = 41 characters, over its limit.
            Assert.Equal(new[] { 950002, 950007, 950009 }, Codes(new BaiduAd { Name = new string('标', 26), Description1 = "描述", PcDestinationUrl = "ftp://a.com", PcDisplayUrl = "www." + new string('a', 33) + ".com" }));
        }

        [Fact]
        public void QihuAccountBudget()
        {
            Assert.Empty(Codes(new QihuAccount { Budget = 0 }));
            Assert.Empty(Codes(new QihuAccount { Budget = 120 }));
            // Both 25 and 35 fail while 120 passes, so the minimum lies above 35.
            Assert.Equal(new[] { 29001 }, Codes(new QihuAccount { Budget = 25 }));
            Assert.Equal(new[] { 29001 }, Codes(new QihuAccount { Budget = 35 }));
        }

        [Fact]
        public void QihuPlanNameBudgetAndDates()
        {
            DateTime today = DateTime.Now.Date;
            // A start date in the past passes for a plan that is not new.
            Assert.Empty(Codes(new QihuPlan { Name = "计划", Budget = 0, StartDate = today.AddDays(-3), LocalStatus = LocalStatus.Fresh }));
            // Three failures: the empty name, a budget of 29.99 below the minimum, and an end date
            // before the start date.
            Assert.Equal(new[] { 39001, 39003, 39004 }, Codes(new QihuPlan { Name = "", Budget = 29.99, StartDate = today, EndDate = today.AddDays(-1) }));
            // A new plan may not start in the past; an existing one may.
            Assert.Equal(new[] { 39002, 39005 }, Codes(new QihuPlan { Name = new string('a', 33), Budget = 30, StartDate = today.AddDays(-1), LocalStatus = LocalStatus.New }));
        }

        [Fact]
        public void QihuUnitNameAndPrice()
        {
            // A price of 0.3 passes; 0.29 fails.
            Assert.Empty(Codes(new QihuUnit { Name = "推广组", Price = 0.3f }));
            Assert.Equal(new[] { 49001, 49003 }, Codes(new QihuUnit { Name = "", Price = 0.29f }));
            // 17 Chinese characters exceed the unit-name limit, and 1000 fails on the upper bound.
            Assert.Equal(new[] { 49002, 49003 }, Codes(new QihuUnit { Name = new string('组', 17), Price = 1000 }));
        }

        [Fact]
        public void QihuKeywordNameUrlAndPrice()
        {
            // An empty link and a price of 0 pass: zero is allowed for Qihu keywords even though
            // 0.29 is not.
            Assert.Empty(Codes(new QihuKeyword { Name = "鲜花", PcLinkUrl = "", Price = 0 }));
            Assert.Empty(Codes(new QihuKeyword { Name = "鲜花", PcLinkUrl = "http://a.com", Price = 999.99f }));
            // The codes are not in numeric order, and the test fixes the reported order.
            // Full-width parentheses fail the name check; the space in "a b" fails the URL check.
            Assert.Equal(new[] { 59004, 59006, 59003 }, Codes(new QihuKeyword { Name = "鲜花（红）", PcLinkUrl = "a b", Price = 0.29f }));
            // Null name fails, and a link of 13 + 1020 = 1033 characters fails on length.
            Assert.Equal(new[] { 59001, 59005 }, Codes(new QihuKeyword { Name = null, PcLinkUrl = "http://a.com/" + new string('x', 1020), Price = 1 }));
            // 41 ASCII characters exceed the keyword-name limit.
            Assert.Equal(new[] { 59002 }, Codes(new QihuKeyword { Name = new string('a', 41), Price = 1 }));
        }

        [Fact]
        public void QihuAdNameAndDestinationUrl()
        {
            // Braces are allowed in an ad title.
            Assert.Empty(Codes(new QihuAd { Name = "{鲜花}快递", DestinationUrl = "http://a.com" }));
            // A name of only spaces counts as empty. A missing destination URL fails too.
            Assert.Equal(new[] { 69001, 69010 }, Codes(new QihuAd { Name = "  " }));
            // A leading # fails the name check, and the space fails the URL check.
            Assert.Equal(new[] { 69003, 69012 }, Codes(new QihuAd { Name = "#鲜花", DestinationUrl = "a b" }));
            // Wildcard braces and line breaks do not count towards the 50.
            Assert.Empty(Codes(new QihuAd { Name = "{" + new string('a', 50) + "}\r\n", DestinationUrl = "a.com" }));
            // 51 plain characters fail, so 50 is the limit.
            Assert.Equal(new[] { 69002 }, Codes(new QihuAd { Name = new string('a', 51), DestinationUrl = "a.com" }));
        }

        [Fact]
        public void FailuresBecomeAnExceptionWithEngineMessages()
        {
            List<VALNOTRAObjectValidationResult> results;
            // SogouPlan produces no result, so only the two failing units are reported.
            Assert.False(VALNOTRAObjectValidationService.Default.TryValidate(new VALNOTRAObjectBase[] { new BaiduUnit { Name = "单元", Price = 0 }, new QihuUnit { Name = "", Price = 1 }, new SogouPlan() }, out results));
            var ex = new VALNOTRAObjectValidationException(results);
            // The message joins each result's text with a newline, in input order.
            Assert.Equal(new[] { "推广单元出价须大于0且小于1000", "推广组名称不能为空" }, ex.Message.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            // A code with no known text is shown as 错误码 followed by the number.
            Assert.Equal("错误码：80102", new VALNOTRAObjectValidationResult(SearchEngineType.Qihu, "", 80102).Message);
            // Empty input throws rather than returning true.
            Assert.Throws<ArgumentNullException>(() => VALNOTRAObjectValidationService.Default.TryValidate(new VALNOTRAObjectBase[0], out results));
        }
    }
}
