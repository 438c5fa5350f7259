using System;

namespace VALNOTRA.Report.Model
{
    /// <summary>
    /// 奇虎（360）账户
    /// </summary>
    public class QihuAccount : VALNOTRAAccountBase
    {
        public QihuAccount() { }

        /// <summary>
        /// An account's AccountId is its ID, through VALNOTRAAccountBase.
        /// </summary>
        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Qihu; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get { return VALNOTRAModelDetailType.QihuAccount; }
        }

        public string APIKey { get; set; }
        public string APISecret { get; set; }

        /// <summary>
        /// 登录得到的 accessToken 和得到它的时间
        /// </summary>
        public string AccsessToken { get; set; }
        /// <summary>
        /// This is not nullable, so it stays DateTime.MinValue until a token has been obtained.
        /// </summary>
        public DateTime AccsessTokenGetTime { get; set; }

        /// <summary>
        /// 剩余的 API 配额
        /// </summary>
        public int QuotaRemain { get; set; }
        public double Balance { get; set; }
        public double Budget { get; set; }
        public double Cost { get; set; }
        public string[] AccountDomains { get; set; }
        public string[] ExcludeIp { get; set; }
    }

    /// <summary>
    /// 奇虎推广组（单元）
    /// </summary>
    public class QihuUnit : VALNOTRAUnitBase
    {
        public QihuUnit() { }

        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Qihu; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get { return VALNOTRAModelDetailType.QihuUnit; }
        }

        /// <summary>
        /// PlanId and PlanName are copies kept beside ParentID, which holds the plan ID. Renaming
        /// the plan does not update PlanName here.
        /// </summary>
        public long PlanId { get; set; }
        public string PlanName { get; set; }
        public QihuUnitStatus Status { get; set; }
        public bool Paused { get; set; }
        public float Price { get; set; }
        public float PriceRatio { get; set; }
        public string[] NegativeWords { get; set; }
        public string[] ExactNegativeWords { get; set; }
    }

    /// <summary>
    /// 奇虎创意
    /// </summary>
    public class QihuAd : VALNOTRAAdBase
    {
        public QihuAd() { }

        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Qihu; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get { return VALNOTRAModelDetailType.QihuAd; }
        }

        /// <summary>
        /// ParentID holds the unit ID. PlanId, PlanName and UnitName are copies that nothing here
        /// refreshes when the plan or unit changes.
        /// </summary>
        public long PlanId { get; set; }
        public string PlanName { get; set; }
        public string UnitName { get; set; }
        public QihuAdStatus Status { get; set; }
        public bool Paused { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string DestinationUrl { get; set; }
        public string DisplayUrl { get; set; }
        /// <summary>
        /// AddTime and UpdateTime are not nullable and default to DateTime.MinValue when never set.
        /// </summary>
        public DateTime AddTime { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    /// <summary>
    /// 搜狗账户
    /// </summary>
    public class SogouAccount : VALNOTRAAccountBase
    {
        /// <summary>
        /// Only balance and cost are held beyond the shared account fields; there is no budget or
        /// quota as on QihuAccount.
        /// </summary>
        public SogouAccount() { }

        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Sogou; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get { return VALNOTRAModelDetailType.SogouAccount; }
        }

        public double Balance { get; set; }
        public double Cost { get; set; }
    }
}
