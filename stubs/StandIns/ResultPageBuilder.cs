// Stand-in helper (not product code): builds a Baidu search result page for a keyword, in the layouts
// that part 008's parsers read, from the ads in rank order. Used by the stand-ins that answer pages.
//   PC (AdParserType.BaiduAllAd):      the first PcTopSlots ads as left-column top blocks
//                                      (EC_result ec_pp_top, parsed as TopLeft), the rest in the right
//                                      column (bdfs blocks, parsed as Right).
//   Mobile (AdParserType.BaiduMobileAd): the first MobileTopSlots ads above the results (ec_wise_pp,
//                                      parsed as TopAbove), the rest below them (ec_wise_im, parsed as Right).
//   Medical (BuildMedical; AdParserType.BaiduPcMedical / BaiduMobileMedical): every ad as one block in one
//                                      list (parsed as TopLeft, rank in order), the hospital name (Title) as the
//                                      anchor text that the medical rules read as title and display URL.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace StandIns
{
    /// <summary>
    /// One ad on a result page.
    /// </summary>
    public class PageAd
    {
        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The display domain, e.g. www.example.test
        /// </summary>
        public string Domain { get; set; }
    }

    public static class ResultPageBuilder
    {
        public const int PcTopSlots = 4;

        public const int MobileTopSlots = 3;

        /// <summary>
        /// The page for the keyword with the ads in rank order (first = best placed).
        /// </summary>
        public static string Build(string keyword, bool mobile, IList<PageAd> ads)
        {
            int top = Math.Min(ads.Count, mobile ? MobileTopSlots : PcTopSlots);
            var page = new StringBuilder();
            page.AppendFormat("<html>\n<head><title>{0}_百度搜索</title></head>\n<body>\n<div id=\"content_left\">\n", Html(keyword));
            for (int i = 0; i < top; i++)
            {
                page.Append(Block(mobile, true, i, ads[i]));
            }
            page.AppendFormat("<div class=\"result\">自然结果</div>\n</div>\n<div id=\"{0}\">\n", mobile ? "ec_bottom" : "content_right");
            for (int i = top; i < ads.Count; i++)
            {
                page.Append(Block(mobile, false, i - top, ads[i]));
            }
            page.Append("</div>\n</body>\n</html>");
            return page.ToString();
        }

        /// <summary>
        /// The medical page for the keyword with the ads in rank order (Title = the hospital name).
        /// </summary>
        public static string BuildMedical(string keyword, bool mobile, IList<PageAd> ads)
        {
            var page = new StringBuilder();
            page.AppendFormat("<html>\n<head><title>{0}_百度搜索</title></head>\n<body>\n<div id=\"results\">\n", Html(keyword));
            foreach (PageAd ad in ads)
            {
                page.AppendFormat(mobile
                    ? "<div class=\"zxsh-item\"><a class=\"zxsh-title\" href=\"#\"><div>{0}</div></a>\n<div class=\"zxsh-abs\">{1}</div>\n<div class=\"zxsh-btns\"><span>电话咨询</span></div></div>\n"
                    : "<div class=\"pagelist-head\"><a data-click=\"{{}}\" href=\"#\">{0}</a><span>推广</span></div>\n<div class=\"pagelist-creative\">{1}</div>\n<div class=\"pagelist-item\">预约挂号</div>\n",
                    Html(ad.Title), Html(ad.Description));
            }
            page.Append(mobile ? "</div>\n</body>\n</html>" : "<div class=\"ecl-health-pagelist-pager\">1</div>\n</div>\n</body>\n</html>");
            return page.ToString();
        }

        private static string Block(bool mobile, bool top, int index, PageAd ad)
        {
            if (mobile)
            {
                return string.Format("<div class=\"ec_resitem {0}\"><a class=\"ec_title\" href=\"#\">{1}</a><div class=\"ec_desc\">{2}</div>"
                    + "<span class=\"ec_site\">{3}</span><span class=\"ec_adv\"><span class=\"ec_v_icontip\">推广</span></span></div>\n",
                    top ? "ec_wise_pp" : "ec_wise_im", Html(ad.Title), Html(ad.Description), Html(ad.Domain));
            }
            if (top)
            {
                return string.Format("<div id=\"300{0}\" class=\"EC_result ec_pp_f ec_pp_top c-container\"><div class=\"ec_title\"><a href=\"#\">{1}</a></div>"
                    + "<div class=\"ec_desc\">{2}</div><span class=\"ec_url\">{3}</span><font><a href=\"#\">推广</a></font></div>\n",
                    index + 1, Html(ad.Title), Html(ad.Description), Html(ad.Domain));
            }
            return string.Format("<div id=\"bdfs{0}\"><a id=\"dfs{0}\" href=\"#\">{1}</a><br><font size=\"-1\" color=\"#000000\">{2}<br></font>"
                + "<font size=\"-1\" color=\"#008000\">{3}</font><div class=\"clear\"></div></div>\n",
                index, Html(ad.Title), Html(ad.Description), Html(ad.Domain));
        }

        private static string Html(string text)
        {
            return HttpUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
