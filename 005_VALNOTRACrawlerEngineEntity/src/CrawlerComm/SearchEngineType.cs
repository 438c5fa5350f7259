namespace VALNOTRA.CrawlerComm
{
    /// <summary>
    /// 抓取的搜索引擎（及页面版式）
    /// </summary>
    public enum SearchEngineType
    {
        /// <summary>
        /// Numeric values follow declaration order from 0. Appending members keeps existing values.
        /// </summary>
        Baidu,
        BaiduAutoBid,
        Sogou,
        Baidu4,
        BaiduMedical,
    }
}
