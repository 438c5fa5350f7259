namespace VALNOTRA.CrawlerEngine.Entity
{
    /// <summary>
    /// 百度爬虫请求
    /// </summary>
    public class BaiduCrawlerRequest : CrawlerRequestBase
    {
        /// <summary>
        /// 区分百度是否真场景 特殊
        /// </summary>
        public bool Islive { get; set; }
    }
}
