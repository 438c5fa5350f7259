using System.Collections.Generic;
using System.Linq;
using VALNOTRA.AdParser;
using VALNOTRA.CrawlerComm;
using Xunit;

namespace Backend.Tests.AdParser
{
    // One class: UpdateParseRegular changes shared patterns, so these tests must not run in parallel.
    public class AdParserFactoryTests
    {
        /// <summary>
        /// The default title pattern. The update test writes it back in its finally block so that
        /// later parses find titles again.
        /// </summary>
        private const string BaiduLeftTitle = "<div class=\"ec_title\">.*?</div>";

        /// <summary>
        /// Builds one top-left ad block with the title in ec_title, the description in ec_desc and
        /// the display URL in ec_url. The title may carry markup such as em tags.
        /// </summary>
        private static string BaiduPcAd(string title, string url, string desc)
        {
            return "<div id=\"3001\" class=\"EC_result ec_pp_f ec_pp_top c-container\">\n  <div class=\"ec_title\"><a href=\"#\">" + title +
                   "</a></div>\n  <div class=\"ec_desc ec_font_small\">" + desc + "</div>\n  <span class=\"ec_url\">" + url +
                   "</span><font><a href=\"#\">推广</a></font></div>\n";
        }

        private static readonly string BaiduPcPage = "<html><head><title>种植牙_百度搜索</title></head><body>\n" +
            BaiduPcAd("北京<em>种植牙</em>医院", "www.a-dental.com", "专业种植") +
            BaiduPcAd("上海牙科【官网】", "www.b-dental.com 2026-12", "十年口碑") + "<div class=\"result\">自然结果</div></body></html>";

        private static readonly string MedicalPcPage = "<html><head><title>口腔医院_百度搜索</title></head><body>" +
            "<div class=\"pagelist-head\"><a data-click=\"{}\">甲口腔医院</a><div class=\"pagelist-creative\">种植牙专家</div></div><div class=\"pagelist-item\">1</div>" +
            "<div class=\"pagelist-head\"><a data-click=\"{}\">乙口腔医院</a><div class=\"pagelist-creative\">正畸</div></div><div class=\"pagelist-item\">2</div>" +
            "</body></html>";

        private static readonly string SogouPage = "<html><head><title>租车 - 搜狗搜索</title></head><body><ul>" +
            "<li id=\"ad_leftresult_0\" class=\"x\"><h3 class=\"pt \">甲租车</h3><cite>www.zuche-a.com</cite></li>" +
            "<li id=\"ad_leftresult_1\" class=\"x\"><h3 class=\"pt \">乙租车</h3><cite>www.zuche-b.com</cite></li>" +
            "</ul></body></html>";

        [Fact]
        public void FactoryPicksTheParserOfEachLayoutAndExtractsItsAds()
        {
            AdParserFactory factory = AdParserFactory.GetInstance();

            // The keyword is the page title before its "_百度搜索" suffix.
            ParserResult pc = factory.GetParserResult(AdParserType.BaiduAllAd, BaiduPcPage);
            Assert.Equal("种植牙", pc.Keyword);
            Assert.Equal(SearchEngineType.Baidu, pc.SearchEngineType);
            // Titles come back without the em tags and without the 【官网】 suffix, while display URLs
            // keep their trailing text unchanged.
            Assert.Equal(new[] { "北京种植牙医院", "上海牙科" }, pc.AdList.Select(a => a.Title));
            Assert.Equal(new[] { "www.a-dental.com", "www.b-dental.com 2026-12" }, pc.AdList.Select(a => a.DisplayUrl));
            // Ranks count from 1 in page order.
            Assert.Equal(new[] { 1, 2 }, pc.AdList.Select(a => a.Rank));
            Assert.All(pc.AdList, a => Assert.Equal(PositionType.TopLeft, a.PostionType));
            Assert.Equal("专业种植", pc.AdList[0].Description);

            // This overload takes the keyword as an argument instead of reading the title.
            // DisplayUrl holds the link text of each pagelist-head.
            ParserResult medical = factory.GetParserResult(AdParserType.BaiduPcMedical, "口腔", MedicalPcPage);
            Assert.Equal("口腔", medical.Keyword);
            Assert.Equal(new[] { "甲口腔医院", "乙口腔医院" }, medical.AdList.Select(a => a.DisplayUrl));
            Assert.Equal("正畸", medical.AdList[1].Description);
            Assert.Equal(new[] { 1, 2 }, medical.AdList.Select(a => a.Rank));

            ParserResult sogou = factory.GetParserResult(AdParserType.SougouAutoBidAd, SogouPage);
            Assert.Equal("租车", sogou.Keyword);
            Assert.Equal(SearchEngineType.Sogou, sogou.SearchEngineType);
            Assert.Equal(new[] { "www.zuche-a.com", "www.zuche-b.com" }, sogou.AdList.Select(a => a.DisplayUrl));
            Assert.All(sogou.AdList, a => Assert.Equal(PositionType.SoGouLeft, a.PostionType));

            // The layouts differ: the PC page holds no medical ads, and a page without ads gives an empty list.
            Assert.Empty(factory.GetParserResult(AdParserType.BaiduPcMedical, BaiduPcPage).AdList);
            ParserResult none = factory.GetParserResult(AdParserType.BaiduAllAd, "<html><head><title>无广告_百度搜索</title></head><body><p>无</p></body></html>");
            Assert.Equal("无广告", none.Keyword);
            Assert.Empty(none.AdList);
        }

        [Fact]
        public void UpdateParseRegularReplacesAPatternByName()
        {
            AdParserFactory factory = AdParserFactory.GetInstance();
            try
            {
                // The prefix is optional and the case is ignored; unknown names are skipped.
                factory.UpdateParseRegular(new Dictionary<string, string>
                {
                    { "RegexExpressionsBAIDUADLEFTTITLE", "<span class=\"ec_url\">.*?</span>" },
                    { "NoSuchPattern", "x" },
                });
                ParserResult result = factory.GetParserResult(AdParserType.BaiduAllAd, BaiduPcPage);
                // With the title pattern swapped for the ec_url span, the title becomes the
                // display URL, and the description pattern is left as it was.
                Assert.Equal("www.a-dental.com", result.AdList[0].Title);
                Assert.Equal("专业种植", result.AdList[0].Description);
            }
            finally
            {
                // The factory is a single shared instance, so a pattern left behind by a failed
                // assertion would break every later parse.
                factory.UpdateParseRegular(new Dictionary<string, string> { { "BaiduAdLeftTitle", BaiduLeftTitle } });
            }
            // Passes only if the plain name in its own case was accepted as well.
            Assert.Equal("北京种植牙医院", factory.GetParserResult(AdParserType.BaiduAllAd, BaiduPcPage).AdList[0].Title);
        }
    }
}
