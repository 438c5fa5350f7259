namespace VALNOTRA.CrawlerComm
{
    /// <summary>
    /// 广告显示URL与账户域名的匹配方式
    /// </summary>
    public enum Matchtype
    {
        /// <summary>
        /// Passed on unchanged to ApiAdExtracter.GetMatchedItem. Numeric values follow declaration
        /// order from 0.
        /// </summary>
        All,
        FullMatch,
        DomainMatch,
    }
}
