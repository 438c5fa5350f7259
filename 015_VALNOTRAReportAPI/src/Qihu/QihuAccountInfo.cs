namespace VALNOTRA.Report.API.Qihu
{
    /// <summary>
    /// Account summary. resources and allowDomain are kept as raw comma-separated strings and are
    /// not split here.
    /// </summary>
    public class QihuAccountInfo
    {
        public long uid { get; set; }

        public string userName { get; set; }

        /// <summary>
        /// 可用余额（单位：元）
        /// </summary>
        public double balance { get; set; }

        /// <summary>
        /// 日预算（单位：元）
        /// </summary>
        public double budget { get; set; }

        /// <summary>
        /// 账户拥有的流量资源,逗号分割。167:悦动；76:远eye,172: 360搜索API 175: URL定位
        /// </summary>
        public string resources { get; set; }

        /// <summary>
        /// 域名ID 逗号分割，如果该值为空，表示开户该账号下允许账户为空的domainid（逗号分隔），比如是source写的是1，那么domain_id返回的应该是1;
        /// </summary>
        public string allowDomain { get; set; }
    }
}
