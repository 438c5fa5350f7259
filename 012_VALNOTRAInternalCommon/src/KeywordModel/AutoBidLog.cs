/*
 * Holds one logged bidding step for a keyword: the price and new bid, current and target
 * positions, position type, grouped positions, neighbouring competitor domains and the ad
 * distribution arrays. PositionType defaults to -1 and GroupPosition to an empty list.
 */
using System;
using System.Collections.Generic;

namespace VALNOTRA.Internal.Common.KeywordModel
{
    public class AutoBidLog
    {
        public int TaskId { get; set; }
        public long KeywordId { get; set; }
        public int Status { get; set; }
        public float Price { get; set; }
        public float NewBid { get; set; }
        public int CurrentPosition { get; set; }
        public int TargetPosition { get; set; }
        public DateTime CreateDateTime { get; set; }
        public int PositionType = -1;
        public List<int> GroupPosition = new List<int>();
        public string[] BeforeNextDomain { get; set; }

        /// <summary>
        /// [广告数,顶部,右侧]
        /// </summary>
        public int[] PcAdDistribution { get; set; }

        /// <summary>
        /// [顶部,底部]
        /// </summary>
        public int[] MobiAdDistribution { get; set; }
    }

}
