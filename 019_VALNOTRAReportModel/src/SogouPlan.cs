/*
 * Models a Sogou ad plan: it fixes its engine as Sogou and its detail type as SogouPlan, inherits
 * the account link and Paused flag from VALNOTRAPlanBase, and adds budget, targeting,
 * negative-word, mobile price and show settings.
 */
namespace VALNOTRA.Report.Model
{
    public class SogouPlan : VALNOTRAPlanBase
    {
        public SogouPlan() { }
        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Sogou; }
        }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get
            {
                return VALNOTRAModelDetailType.SogouPlan;
            }
        }

        public SogouPlanStatus Status { get; set; }
        public double Budget { get; set; }
        public string[] ExcludeIp { get; set; }
        public int[] RegionTarget { get; set; }
        public string[] ExcludeWord { get; set; }
        public string[] ExactNegativeWords { get; set; }
        public double MobilePriceRatio { get; set; }
        public SogouPlanShowType ShowType { get; set; }
    }
}
