/*
 * Defines the keyword base, which fixes the model type as Keyword, and the Sogou keyword model,
 * which carries its own click, conversion and cost counts and derives its rates from them on every
 * read.
 */
namespace VALNOTRA.Report.Model
{
    public abstract class VALNOTRAKeywordBase : VALNOTRAObjectBase
    {
        public VALNOTRAKeywordBase() { }
        public override VALNOTRAModelType VALNOTRAModelType
        {
            get
            {
                return VALNOTRAModelType.Keyword;
            }
        }
    }


    /// <summary>
    /// A Sogou keyword with its own statistics and ratios. These copy VALNOTRAPerformanceObject's
    /// formulas but use TotalCost.
    /// </summary>
    public class SogouKeyword : VALNOTRAKeywordBase
    {
        public SogouKeyword() { }
        public override SearchEngineType SeachEngineType
        {
            get { return SearchEngineType.Sogou; }
        }
        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get
            {
                return VALNOTRAModelDetailType.SogouKeyword;
            }
        }
        public long PlanID { get; set; }
        public SogouWordMatchType MatchType { get; set; }
        public SogouWordStatus Status { get; set; }
        public string PlanName { get; set; }
        public string UnitName { get; set; }
        public bool Paused { get; set; }
        public int PcQScore { get; set; }
        public string PcLinkUrl { get; set; }
        public int MQScore { get; set; }
        public string MobileLinkUrl { get; set; }
        public float MPriceFactor { get; set; }
        public float Price { get; set; }
        public bool IsTracked { get; set; }
        public string PcTrackingUrl { get; set; }
        public string MobileTrackingUrl { get; set; }
        public int Impressions { get; set; }
        public int Clicks { get; set; }
        public int Conversions { get; set; }

        public float TotalCost { get; set; }
        public float AveragePosition { get; set; }

        /// <summary>
        /// Adding 0f turns the ints into floats so the division keeps its fraction: 5 clicks over
        /// 200 impressions gives 0.025, where integer division would give 0. Zero impressions
        /// return 0 rather than NaN.
        /// </summary>
        public float CTR
        {
            get
            {
                if (Impressions > 0)
                {
                    return (Clicks + 0f) / (Impressions + 0f);
                }
                return 0;
            }
        }

        /// <summary>
        /// Cost per click from TotalCost: 12.5 spent over 5 clicks gives 2.5, and no clicks gives
        /// 0.
        /// </summary>
        public float CPC
        {
            get
            {
                if (Clicks > 0)
                {
                    return (TotalCost + 0f) / (Clicks + 0f);
                }
                return 0;
            }
        }
        /// <summary>
        /// Conversions per click, so 2 conversions over 8 clicks gives 0.25; the guard is on
        /// clicks, not on conversions.
        /// </summary>
        public float ConversionRate
        {
            get
            {
                if (Clicks > 0)
                {
                    return (Conversions + 0f) / (Clicks + 0f);
                }
                return 0;
            }
        }
        /// <summary>
        /// Cost per conversion: 12.5 spent on 2 conversions gives 6.25, and zero conversions give 0
        /// instead of an infinite value.
        /// </summary>
        public float CostPerConversion
        {
            get
            {
                if (Conversions > 0)
                {
                    return TotalCost / (Conversions + 0f);
                }
                return 0;
            }
        }
    }
}
