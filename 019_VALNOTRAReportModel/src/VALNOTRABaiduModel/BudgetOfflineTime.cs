/*
 * Holds a budget offline DateTime and an integer Flag; nothing here limits Flag to the values its
 * comment lists.
 */
using System;

namespace VALNOTRA.Report.Model.VALNOTRABaiduModel
{
    public class BudgetOfflineTime
    {
        /// <summary>
        /// 预算下线时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// 【0-day,1-yestoday】
        /// </summary>
        public int Flag { get; set; }
    }
}
