namespace VALNOTRA.Report.API.Qihu.QihuAPIModel
{
    using System;

    /// <summary>
    /// Daily performance for one group (unit) in one campaign.
    /// </summary>
    public class QihuUnitPerf
    {
        /// <summary>
        /// 日期
        /// </summary>
        public DateTime date { get; set; }
        /// <summary>
        /// 单元ID
        /// </summary>
        public long groupId { get; set; }
        /// <summary>
        /// 推广计划ID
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
        /// 消费
        /// </summary>
        public float totalCost { get; set; }
        /// <summary>
        /// 平均排名
        /// </summary>
        public float avgPosition { get; set; }
    }
}
