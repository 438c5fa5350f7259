namespace VALNOTRA.CrawlerEngine.Entity
{

    /// <summary>
    /// 百度爬虫结果
    /// </summary>
    public class BaiduCrawlerResult : CrawlerResultBase
    {

        /// <summary>
        /// 品牌推广
        /// </summary>
        public AdInformation BrandAdItem { get; set; }

        /// <summary>
        /// 百度直达
        /// </summary>
        public AdInformation DeepLinkItem { get; set; }
    }
}
