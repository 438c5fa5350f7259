namespace VALNOTRA.Internal.Common.KeywordModel
{
    /// <summary>
    /// 一个关键词在某一端取到的排名（存库用）
    /// </summary>
    public class CurrentPositionInfo
    {
        /// <summary>
        /// The keyword this ranking was fetched for. One record holds both ends: the Pc fields
        /// below sit beside the general ones.
        /// </summary>
        public long KeywordId { get; set; }

        /// <summary>
        /// 当前排名（或 PositionValue 的特殊值）
        /// </summary>
        public int CurrentPosition { get; set; }

        /// <summary>
        /// 排名位置类型(1:大排名,2:顶部排名,3:右侧排名)
        /// </summary>
        public int PositionType { get; set; }

        public AutoBidKeywordStatus Status { get; set; }

        public int[] AdDistribution { get; set; }

        public string[] CompetitorDomain { get; set; }

        /// <summary>
        /// Pc关键词的广告数 [广告数,顶部,右侧]
        /// </summary>
        public int[] PcAdDistribution { get; set; }

        public string[] PcCompetitorDomain { get; set; }

        public float PcOriginalPrice { get; set; }
    }
}
