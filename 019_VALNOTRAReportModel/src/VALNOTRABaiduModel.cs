/*
 * Defines the Baidu ad and plan models and the abstract plan base they share with SogouPlan. Each
 * concrete class fixes its SeachEngineType and VALNOTRAModelDetailType, and that detail type is
 * the key the validation service uses to choose a validator.
 */
namespace VALNOTRA.Report.Model
{
    public class BaiduAd : VALNOTRAAdBase
    {
        public BaiduAd() { }
        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Baidu; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get
            {
                return VALNOTRAModelDetailType.BaiduAd;
            }
        }

        public BaiduAdStatus Status { get; set; }
        public bool Paused { get; set; }
        public long PlanID { get; set; }
        public string PlanName { get; set; }
        public string UnitName { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string PcDestinationUrl { get; set; }
        public string PcDisplayUrl { get; set; }
        public string MobileDestinationUrl { get; set; }
        public string MobileDisplayUrl { get; set; }
    }

    /// <summary>
    /// Fixes the model type of every plan as Plan; subclasses still supply the engine and the
    /// detail type.
    /// </summary>
    public abstract class VALNOTRAPlanBase : VALNOTRAObjectBase
    {
        public VALNOTRAPlanBase() { }
        public override VALNOTRAModelType VALNOTRAModelType
        {
            get
            {
                return VALNOTRAModelType.Plan;
            }
        }

        /// <summary>
        /// ParentID is an alias of AccountId: reading returns it and writing overwrites it, so a
        /// plan's parent is its account.
        /// </summary>
        public override long ParentID
        {
            get
            {
                return AccountId;
            }
            set
            {
                AccountId = value;
            }
        }
        public bool Paused { get; set; }
    }

    public class BaiduPlan : VALNOTRAPlanBase
    {
        public BaiduPlan() { }
        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Baidu; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get
            {
                return VALNOTRAModelDetailType.BaiduPlan;
            }
        }

        public BaiduPlanStatus Status { get; set; }
        /// <summary>
        /// BaiduPlanValidator accepts 0 here; any other value must lie between 50 and 10,000,000.
        /// </summary>
        public double Budget { get; set; }
        public string[] ExcludeIp { get; set; }
        public int[] RegionTarget { get; set; }
        public string[] NegativeWords { get; set; }
        public string[] ExactNegativeWords { get; set; }
        public BaiduPlanShowType ShowType { get; set; }

        public VALNOTRABaiduModel.Schedule[] Schedule { get; set; }        
        /// <summary>
        /// Validated as the plan's Ratio property, which must lie between 0.1 and 10.
        /// </summary>
        public float PriceRatio { get; set; }
        public VALNOTRABaiduModel.BudgetOfflineTime[] BudgetOfflineTime { get; set; }

    }
}
