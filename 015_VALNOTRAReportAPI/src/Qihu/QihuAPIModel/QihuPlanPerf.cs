using System;

namespace VALNOTRA.Report.API.Qihu.QihuAPIModel
{
    /// <summary>
    /// One campaign's figures for a date. totalCost and avgPosition are single-precision floats,
    /// with about seven significant digits.
    /// </summary>
    public class QihuPlanPerf
    {
        public DateTime date { get; set; }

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

        /// <summary>
        /// 平均排名
        /// </summary>
        public float avgPosition { get; set; }
    }
}
