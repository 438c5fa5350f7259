using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.CrawlerEngine.Service
{
    /// <summary>
    /// 一次抓取（CrawlAsync 回调的参数）：请求，成功时的结果（GetCrawlerResult），失败时的错误
    /// </summary>
    public class CrawlerItem
    {
        /// <summary>
        /// 请求
        /// </summary>
        public BaiduCrawlerRequest Request { get; internal set; }

        /// <summary>
        /// 结果，失败时为 null
        /// </summary>
        internal CrawlerResultBase Result { get; set; }

        /// <summary>
        /// 抓取错误（ErrorCode 见 CrawlerService），成功时为 null
        /// </summary>
        public CrawlException Error { get; internal set; }
    }
}
