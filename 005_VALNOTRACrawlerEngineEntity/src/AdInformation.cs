using VALNOTRA.CrawlerComm;

namespace VALNOTRA.CrawlerEngine.Entity
{
    /// <summary>
    /// 广告基本信息
    /// </summary>
    public class AdInformation
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 着陆页
        /// </summary>
        public string DestinationUrl { get; set; }

        /// <summary>
        /// 展示url
        /// </summary>
        public string DisplayUrl { get; set; }

        /// <summary>
        /// 排名 大于零为自然排名
        /// </summary>
        public int Rank { get; set; }

        /// <summary>
        /// 是否Deeplink
        /// </summary>
        public int IsDeepLink { get; set; }

        /// <summary>
        /// 广告位类型
        /// </summary>
        public PositionType PostionType { get; set; }
    }
}
