namespace VALNOTRA.CrawlerEngine.Entity
{
    /// <summary>
    /// A located ad together with its neighbours: LastItem precedes Value and NextItem follows it.
    /// </summary>
    public class AdPositionItem
    {
        /// <summary>
        /// 值
        /// </summary>
        public AdInformation Value { get; set; }
        /// <summary>
        /// 上一个项
        /// </summary>
        public AdInformation LastItem { get; set; }
        /// <summary>
        /// 下一项
        /// </summary>
        public AdInformation NextItem { get; set; }
    }
}
