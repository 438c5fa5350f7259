using System.Text.RegularExpressions;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Patterns for Sogou result pages. None of them set RegexOptions.Singleline, so "." stops at a
    /// newline; the washer removes newlines before matching.
    /// </summary>
    class SogouRegexExpressions
    {
        /// <summary>
        /// Matches the highlighted keyword markers Sogou wraps in em comments.
        /// </summary>
        public static Regex SogouRed = new Regex(@"<em><!--red_beg-->.*?<!--red_end--></em>");

        public static Regex SogouDestinationUrl = new Regex("<a\\s*href=\"(?<value>[^<>]*?)\"|<a.*?href=\"(?<value>[^<>]*?)\"");

        public static Regex SogouRight = new Regex("<div\\sid=\"bdfs0\"\\sclass=\"rb\".*?<cite>.*?</div>");

        public static Regex SogouRightTitle = new Regex("<h3\\sclass=\"pt\\s\">.*?</h3>");

        public static Regex SogouRightDisplayUrl = new Regex("<cite>.*?</cite>");

        public static Regex SogouRightDescription = new Regex("<div\\sclass=\"ft\">.*?</div>");

        /// <summary>
        /// The id takes a single digit, so only advert slots ad_leftresult_0 to ad_leftresult_9
        /// match.
        /// </summary>
        public static Regex SogouLeft = new Regex("<li[^<]*id=\"ad_leftresult_\\d\"[^<]*>.*?</li>");

        public static Regex SogouLeftTitle = new Regex("<h3\\sclass=\"pt\\s\".*?</h3>");

        public static Regex SogouLeftDisplayUrl = new Regex("<cite>.*?</cite>");

        public static Regex SogouLeftDescription = new Regex("</h3>.*?<br/>");

        public static Regex SogouBrand = new Regex("<div\\sclass=\"pz-widget\\spz-hd-normal\">.*?</div>");

        /// <summary>
        /// The greedy ".*" runs to the last &lt;/h2&gt; in the block, not the first.
        /// </summary>
        public static Regex SogouBrandTitle = new Regex("<h2\\sclass=\"pl_title\">.*</h2>");

        public static Regex SogouBrandDisplayUrl = new Regex("<cite>.*?</cite>");

        public static Regex SogouBrandDescription = new Regex("<td>.*?<p\\sclass=\"pageinfo\">");

        /// <summary>
        /// Organic results are matched by the numbered awbg comment inside the h3; the block must
        /// end with an fb div followed by the outer closing div.
        /// </summary>
        public static Regex SogouNature = new Regex("<div\\sclass=\"rb\"><h3\\sclass=\"pt\"><!--awbg\\d-->.*?<div\\sclass=\"fb\">.*?</div>\\s*</div>");

        public static Regex SogouNatureTitle = new Regex("<h3\\sclass=\"pt\">.*?</h3>");

        public static Regex SogouNatureDisplayUrl = new Regex("<cite.*?>.*?</cite>");

        public static Regex SogouNatureDescription = new Regex("<div\\sclass=\"ft\"\\sid=\"cacheresult_summary_\\d\">.*?</div>");

    }
}
