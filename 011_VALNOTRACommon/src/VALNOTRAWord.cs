namespace VALNOTRA.Common
{
    /// <summary>
    /// A keyword held in memory; ParentID is its unit, PlanID its plan.
    /// </summary>
    public class VALNOTRAWord : VALNOTRAModelBase
    {
        public long PlanID { get; set; }

        public string WordName { get; set; }

        public string PlanName { get; set; }

        public string UnitName { get; set; }

        /// <summary>
        /// The PC bid.
        /// </summary>
        public float Price { get; set; }

        public bool Pause { get; set; }

        public WordMatchType MatchType { get; set; }

        /// <summary>
        /// Quality scores on PC and mobile (1-10, 0 when unknown).
        /// </summary>
        public int PcQScore { get; set; }

        public int MQScore { get; set; }

        /// <summary>
        /// The plan's mobile bid factor: mobile bid = PC bid × factor.
        /// </summary>
        public float MPriceFactor { get; set; }

        public int Impressions { get; set; }

        public int Clicks { get; set; }

        public float TotalCost { get; set; }

        public float CPC { get; set; }
    }
}
