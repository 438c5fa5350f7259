/*
 * Models a Baidu account with a fixed engine and detail type, plus its token, money figures,
 * budget settings, region and IP targeting, domains and budget offline times; OffLineTimeType is
 * the element type of BudgetOfflineTime and pairs a Flag with a DateTime.
 */
using System;

namespace VALNOTRA.Report.Model
{
    public class BaiduAccount : VALNOTRAAccountBase
    {
        public BaiduAccount() { }

        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Baidu; }
        }

        /// <summary>
        /// The validation service maps this detail type to BaiduAccountValidator.
        /// </summary>
        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get
            {
                return VALNOTRAModelDetailType.BaiduAccount;
            }
        }


        public string Token { get; set; }
        public int[] RegionTarget { get; set; }
        public double Balance { get; set; }
        public double Cost { get; set; }
        public double Budget { get; set; }
        public BaiduBudgetType BudgetType { get; set; }
        public string[] ExcludeIp { get; set; }
        public double Payment { get; set; }
        public double[] WeeklyBudget { get; set; }
        public string[] OpenDomains { get; set; }
        public string RegDomain { get; set; }
        public OffLineTimeType[] BudgetOfflineTime { get; set; }
        public UserStat UserStat { get; set; }
    }

    public class OffLineTimeType
    {
        public int Flag { get; set; }
        public DateTime Time { get; set; }
    }
}
