namespace VALNOTRA.Report.Model
{
    /// <summary>
    /// 百度推广单元
    /// </summary>
    public class BaiduUnit : VALNOTRAUnitBase
    {
        public BaiduUnit() { }
        /// <summary>
        /// Always Baidu for this class. The model type (Unit) is fixed by VALNOTRAUnitBase, so only
        /// the engine and the detail type are set here.
        /// </summary>
        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Baidu; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get
            {
                return VALNOTRAModelDetailType.BaiduUnit;
            }
        }

        public BaiduUnitStatus Status { get; set; }
        public bool Paused { get; set; }
        public float Price { get; set; }
        public float PriceRatio { get; set; }
        public string[] NegativeWords { get; set; }
        public string[] ExactNegativeWords { get; set; }
    }

    /// <summary>
    /// 百度关键词
    /// </summary>
    public class BaiduKeyword : VALNOTRAKeywordBase
    {
        public BaiduKeyword() { }
        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Baidu; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get
            {
                return VALNOTRAModelDetailType.BaiduKeyword;
            }
        }

        /// <summary>
        /// Kept beside ParentID, which for a keyword holds the unit ID. Nothing here keeps PlanID
        /// in step with the unit's plan.
        /// </summary>
        public long PlanID { get; set; }
        public BaiduWordStatus Status { get; set; }
        public BaiduWordMatchType MatchType { get; set; }
        public bool Paused { get; set; }
        public float Price { get; set; }
        public string PcDestinationUrl { get; set; }
        public string MobileDestinationUrl { get; set; }
        /// <summary>
        /// Quality is held separately for PC and mobile, just as the destination URL and the
        /// tracking flag are.
        /// </summary>
        public int PcQuality { get; set; }
        public int MobileQuality { get; set; }
        public bool IsPCTracked { get; set; }
        public bool IsMobileTracked { get; set; }
    }
}
