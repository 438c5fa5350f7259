namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// 排名抓取配置
    /// </summary>
    static class ApiRankCrawlerConfig
    {
        /// <summary>
        /// 排名抓取线程数量
        /// </summary>
        public static readonly int RequestThreadCount = 3;

        /// <summary>
        /// 排名抓取线程间隔时间
        /// </summary>
        public static readonly int RequestThreadIntervalTime = 300;

        /// <summary>
        /// 排名抓取错误尝试次数
        /// </summary>
        public static readonly int RequestErrorTryTimes = 2;

        /// <summary>
        /// 排名抓取空保稳尝试次数
        /// </summary>
        public static readonly int RequestNullTryTimes = 2;

    }
}
