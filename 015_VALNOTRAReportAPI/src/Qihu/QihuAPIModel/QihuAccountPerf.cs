using System;

namespace VALNOTRA.Report.API.Qihu.QihuAPIModel
{
    /// <summary>
    /// The account's figures for a date, summed from its keyword rows.
    /// </summary>
    public class QihuAccountPerf
    {
        /// <summary>
        /// 账户ID
        /// </summary>
        public long Id { get; set; }

        public DateTime date { get; set; }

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
