using System;

namespace VALNOTRA.Report.API.Qihu.QihuAPIModel
{
    /// <summary>
    /// One keyword's figures for a date, with the ids of its parent group and campaign.
    /// </summary>
    public class QihuKeywodPerf
    {
        public DateTime date { get; set; }

        /// <summary>
        /// 关键词ID
        /// </summary>
        public long keywordId { get; set; }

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

        /// <summary>
        /// 平均排名
        /// </summary>
        public float avgPosition { get; set; }
    }
}
