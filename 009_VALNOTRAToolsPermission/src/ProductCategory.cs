namespace VALNOTRATools.Permission
{
    /// <summary>
    /// Values are the numeric productcode sent to the service, so they must not change. Declaration
    /// order differs from value order, and JingZhunTong is the same value 8 as BaiduDataReport.
    /// </summary>
    public enum ProductCategory
    {
        /// <summary>
        /// 百度智能调价
        /// </summary>
        AutoBid=1,

        /// <summary>
        /// 360. 搜索推广助手
        /// </summary>
        QihuBiddingHelper=6,

        /// <summary>
        /// 百度优化助手
        /// </summary>
        BaiduRankHelper=3,

        /// <summary>
        /// 百度搜索推广助手
        /// </summary>
        BaiduExpandHelper=4,

        /// <summary>
        /// 百度2.0数据大师
        /// </summary>
        BaiduDataMaster=5,

        /// <summary>
        /// 百度医疗搜索推广助手
        /// </summary>
        BaiduMedicalBidding=2,
        
        /// <summary>
        /// VALNOTRAEditor客户端
        /// </summary>
        VALNOTRAEditor=7,

        /// <summary>
        /// 百度数据报表
        /// </summary>
        BaiduDataReport = 8,

        /// <summary>
        /// 数据报表（报表工具所用的名字）
        /// </summary>
        JingZhunTong = BaiduDataReport
    }

    /// <summary>
    /// Sent as the numeric account type. Google equals Qihu (2) and Soso equals Sogou (3), so
    /// ToString on those values may print either name.
    /// </summary>
    public enum AccountCategory
    {
        /// <summary>
        /// 百度
        /// </summary>
        Baidu = 1,

        /// <summary>
        /// 360
        /// </summary>
        Qihu = 2,

       /// <summary>
        /// 搜狗
        /// </summary>
        Sogou=3,

        /// <summary>
        /// 旧名：360、搜狗
        /// </summary>
        Google = Qihu,
        Soso = Sogou
    }
}
