using VALNOTRA.CrawlerComm;
using System.Collections.Generic;

namespace VALNOTRA.CrawlerEngine.Entity
{
    /// <summary>
    /// API form of CrawlerResultBase: it has the same counts and ad lists, but carries the keyword
    /// itself instead of the request.
    /// </summary>
    public class ApiAdResult
    {
        public string Keyword { get; set; }
        public string Html { get; set; }

        /// <summary>
        /// 左侧广告数量
        /// </summary>
        public int LeftCount { get; set; }

        /// <summary>
        /// 右侧广告数量
        /// </summary>
        public int RightCount { get; set; }

        /// <summary>
        /// 顶部广告数量
        /// </summary>
        public int TopCount { get; set; }

        /// <summary>
        /// 广告位信息
        /// </summary>
        public AdPositionItem AdPositionItem { get; set; }

        /// <summary>
        /// 所有广告信息
        /// </summary>
        public List<AdInformation> AllAdItems { get; set; }

        /// <summary>
        /// 关键词定位的广告项目下面账户下的广告主体信息
        /// </summary>
        public List<AdInformation> GroupAdItems { get; set; }
        /// <summary>
        /// A failure is reported as text here; this type has no CrawlException or ResponseDateTime.
        /// </summary>
        public string Error { get; set; }
    }
}
