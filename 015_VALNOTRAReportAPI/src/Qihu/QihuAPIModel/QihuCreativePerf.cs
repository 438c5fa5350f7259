using System;

namespace VALNOTRA.Report.API.Qihu.QihuAPIModel
{
    /// <summary>
    /// One creative's figures for a date, with the ids of its parent group and campaign. totalCost
    /// is a single-precision float.
    /// </summary>
    public class QihuCreativePerf
    {
        public DateTime date { get; set; }

        /// <summary>
        /// 创意ID
        /// </summary>
        public long creativeId { get; set; }

        /// <summary>
        /// 组ID
        /// </summary>
        public long groupId { get; set; }

        /// <summary>
        /// 计划ID
        /// </summary>
        public long campaignId { get; set; }

        /// <summary>
        /// 展现量
        /// </summary>
        public int views { get; set; }

        /// <summary>
        /// 点击量
        /// </summary>
        public int clicks { get; set; }

        /// <summary>
        /// 花费
        /// </summary>
        public float totalCost { get; set; }
    }
}
