using System.Text.RegularExpressions;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Shared patterns. All public static fields here can be replaced by name through
    /// AdParserFactory.UpdateParseRegular, and a change reaches only parsers created afterwards.
    /// </summary>
    internal class RegexExpressions
    {
        /// <summary>
        /// Removes LF or CRLF entirely. A lone CR is not matched.
        /// </summary>
        public static Regex RegexStringWasher1 = new Regex("[\r]?[\n]{1}");
        /// <summary>
        /// "." does not cross newlines here, so this and the script pattern work only after
        /// RegexStringWasher1 has run. A script tag with attributes is not matched.
        /// </summary>
        public static Regex RegexStringWasher2 = new Regex("<head>.*?</head>");
        public static Regex RegexStringWasher3 = new Regex("<script>.*?</script>");
        /// <summary>
        /// Used with a "&gt;&lt;" replacement, so "&lt;/div&gt;\n  &lt;div&gt;" becomes
        /// "&lt;/div&gt;&lt;div&gt;".
        /// </summary>
        public static Regex RegexStringWasher4 = new Regex(@">\s+<");
        /// <summary>
        /// Matches the red highlight for matched words, either as a font tag with colour #cc0000
        /// (any case, quoted or not) or as an em tag.
        /// </summary>
        public static Regex BaiduRed = new Regex("<font\\s+color=\"?\\#[cC][cC]0000\"?>.*?</font>|<em>.*?</em>");
        public static Regex BaiduDestinationUrl = new Regex("");
        /// <summary>
        /// Either an ec_xijing div or an underlined EC_PP font tag counts as a deep-link marker.
        /// </summary>
        public static Regex BaiduDeepLink = new Regex("<div class=\"ec_xijing[^\"]*?\">.*?</div>|<font[^<]*?class=\"EC_PP EC_xj_underline\"[^<]*?>.*?</font>");

        //============TUG PC Ad  regex expressions ============
        //baidu left advertisement expressions
        public static Regex BaiduAdLeft = new Regex("<div[^<>]*class=\"EC_result\\sec_pp_f\\sec_pp_top[^<>]*>[.\\n\\s\\S]*?推广</a></font>");
        /// <summary>
        /// The class [.\n\s\S] matches any character including a newline, so these blocks may span
        /// lines even without Singleline.
        /// </summary>
        public static Regex BaiduAdLeftTitle = new Regex("<div class=\"ec_title\">.*?</div>");
        /// <summary>
        /// The first branch stops at the first whitespace after the green font tag, so only the
        /// leading address token is captured.
        /// </summary>
        public static Regex BaiduAdLeftDisplayUrl = new Regex("<font\\s+size=-1\\s+color=\"?\\#008000\"?>.*?\\s+|<span class=\"ec_url\">[.\\n\\s\\S]*?</span>");
        public static Regex BaiduAdLeftDescription = new Regex("<div class=\"ec_desc[^\"]*?\">.*?</div>");

        //baidu right advertisement expressions
        public static Regex BaiduAdRight = new Regex("<div\\sid=\"bdfs.*?></div>");
        public static Regex BaiduAdRightTitle = new Regex("<a\\s+id=dfs.*?</a>|<a\\s+id=\"dfs.*?</a>");
        public static Regex BaiduAdRightDisplayUrl = new Regex("<font\\s+size=\"-1\"\\s+color=\"\\#008000\">.*?</font>|<font\\ssize=\"-1\"\\sclass=\"EC_url\">.*?</font>");
        /// <summary>
        /// These branches use greedy ".*", so they run to the last &lt;br&gt; or clear div in the
        /// block.
        /// </summary>
        public static Regex BaiduAdRightDescription = new Regex("<font\\s+size=\"-1\"\\s+color=\"#000000\">.*<br>|<font\\ssize=\"-1\"\\scolor=\"#000000\">.*<div\\sclass=\"clear\"></div>|<font\\s+size=\"-1\"\\s>.*<br>");

        //baidu top advertisement expressions
        public static Regex BaiduAdTop = new Regex("<table[^<>]*class=\"[^\"]*?EC_mr15 EC_ppim_top ec_pp_f EC_result\"[^<>]*>[.\\n\\s\\S]*?</table>");
        public static Regex BaiduAdTopTitle = new Regex("<td class=\"f16\\sEC_PP.*\" id=\"taw.*?</td>");
        public static Regex BaiduAdTopDisplayUrl = new Regex("<font\\ssize=['\"\\s]-1['\"\\s]\\scolor=['\"\\s]#008000['\"\\s][^<]*?>[^<]*?\\.[^<]*?</font>|<font\\s+color=['\"\\s]#008000['\"\\s]\\ssize=['\"\\s]-1['\"\\s].*?>.*?</font>|<a[^<]*class=\"EC_url\"[^<]*?><span>[^<]*?\\.[^<]*?\\.[^<]*?</span></a>");
        /// <summary>
        /// The greedy ".*&gt;" reaches the last "&gt;&lt;/td&gt;" in the block, so several cells
        /// may be included.
        /// </summary>
        public static Regex BaiduAdTopDescription = new Regex("<td id=\"taw\\d\" class=\"f16 EC_PP EC_body\">.*></td>");

        //baidu natural advertisement expressions
        public static Regex BaiduAdNature = new Regex("<td\\s+class=\"f\"\\s+>.*?</td>|<td\\s+class=f>.*?</td>");
        public static Regex BaiduAdNatureTitle = new Regex("<h3 class=\"t\">(.*?)</h3>");
        public static Regex BaiduAdNatureDisplayUrl = new Regex("<span\\sclass=\"g\">.*?</span>");
        public static Regex BaiduAdNatureDescription = new Regex("</h3>.*?<span\\sclass=\"g\">");

        //baidu brand advertisement expressions
        public static Regex BaiduAdBrand = new Regex("<table>.*?<td class=\"pd15\">");
        public static Regex BaiduAdBrandTitle = new Regex("<font\\s+size=\"3\">.*?</font>");
        public static Regex BaiduAdBrandDisplayUrl = new Regex("<font\\s+size=-1\\s+color=#488048>.*?</font>");
        public static Regex BaiduAdBrandDescription = new Regex("<font\\s+size=-1>.*?<br>");


        //============TUG  Mobile Ad  regex expressions ============
        //baidu mobile top advertisement expressions
        public static Regex BaiduMobileAdTop = new Regex("<div[^<]*?class=\"ec_resitem[^\"]*?ec_wise_pp[^<]*?>[.\\n\\s\\S]*?<span class=\"[^\"]*?ec_v_icontip\">推广</span></span>|<div[^<]*?class=\"ec_resitem[^\"]*?ec_wise_pp[^<]*?>[.\\n\\s\\S]*?<span class=\"ec_site\">[^<]*?</span>");
        public static Regex BaiduMobileAdTopDisplayUrl = new Regex("<span class=\"ec_site\">[.\\n\\s\\S]*?</span>");
        public static Regex BaiduMobileAdTopTitle = new Regex("<a class=\"ec_title\"[^>]*?>[.\\n\\s\\S]*?<div[^>]*?>");
        public static Regex BaiduMobileAdTopDescription = new Regex("(<div class=\"ec_desc\"[^>]*?>[.\\n\\s\\S]*?</div>|<a class=\"ec-pa-img-text\"[^>]*?>[.\\n\\s\\S]*?<div[^>]*?>)");
        //baidu mobile bottom advertisement expressions
        public static Regex BaiduMobileAdBottom = new Regex("<div[^<]*?class=\"ec_resitem[^\"]*?ec_wise_im[^<]*?>[.\\n\\s\\S]*?<span\\sclass=\"[^\"]*?ec_v_icontip\">推广</span></span>|<div[^<]*?class=\"ec_resitem ec_wise_im[^<](?:(?!ec_tgsk).|\\n)*?\">[.\\n\\s\\S]*?<span class=\"ec_site\">[^<]*?</span>");
        public static Regex BaiduMobileAdBottomDisplayUrl = new Regex("<span class=\"ec_site\">[.\\n\\s\\S]*?</span>");
        public static Regex BaiduMobileAdBottomTitle = new Regex("<a class=\"ec_title\"[^>]*?>[.\\n\\s\\S]*?<div[^>]*?>");
        public static Regex BaiduMobileAdBottomDescription = new Regex("(<div class=\"ec_desc\"[^>]*?>[.\\n\\s\\S]*?</div>|<a class=\"ec-pa-img-text\"[^>]*?>[.\\n\\s\\S]*?<div[^>]*?>)");

        //============TUG  Medical  regex expressions ============
        //baidu pc medical left advertisement expressions
        public static Regex BaiduPcMedicalAdLeft = new Regex("<div class=\"pagelist-head\">[\\s\\S].*?((?=pagelist-item)|(?=ecl-health-pagelist-pager)|(?=ecl-health-pagelist-showall-list))");
        /// <summary>
        /// The lookbehind starts after either the 】 bracket or an anchor with data-click. .NET
        /// allows variable-length lookbehind, so the [^&gt;]* part is accepted.
        /// </summary>
        public static Regex BaiduPcMedicalAdLeftTitle = new Regex("(?<=((】)|(<a data-click[^>]*?>)))[\\s\\S].*?(?=</a>)");
        public static Regex BaiduPcMedicalAdLeftDescription = new Regex("<div class=\"pagelist-creative\">[\\s\\S].*?</div>");
        public static Regex BaiduPcMedicalAdLeftDisplayUrl = new Regex("(?<=((】)|(<a data-click[^>]*?>)))[\\s\\S].*?(?=</a>)");
        public static Regex BaiduPcMedicalDeepLink =new Regex("(?<=((】)|(<a data-click[^>]*?>)))[\\s\\S].*?(?=</a>)");


        //baidu mobile medical left advertisement expressions
        public static Regex BaiduMobileMedicalAdLeft = new Regex("<a[\\s\\S].*?class=\"zxsh-title\"[^>]*?>[\\s\\S].*?((?=(<div class=\"zxsh-btns\">)))");
        public static Regex BaiduMobileMedicalAdLeftTitle = new Regex("(?<=<a[\\s\\S].*?class=\"zxsh-title\"[^>]*?><div>)[\\s\\S].*?(?=</div>)");
        public static Regex BaiduMobileMedicalAdLeftDescription = new Regex("<div class=\"zxsh-abs\">[\\s\\S].*?</div>");
        public static Regex BaiduMobileMedicalAdLeftDisplayUrl = new Regex("(?<=<a[\\s\\S].*?class=\"zxsh-title\"[^>]*?><div>)[\\s\\S].*?(?=</div>)");
        public static Regex BaiduMobileMedicalDeepLink = new Regex("(?<=<a[\\s\\S].*?class=\"zxsh-title\"[^>]*?><div>)[\\s\\S].*?(?=</div>)");

    }
}
