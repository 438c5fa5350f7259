namespace VALNOTRA.Report.Model.VALNOTRABaiduModel
{
    /// <summary>
    /// One weekday's serving hours. WeekDay runs from 1 to 7 and the hours run from 0 to 23.
    /// </summary>
    public class Schedule
    {
        /// <summary>
        /// 星期几 【1,2,3,4,5,6,7】
        /// </summary>
        public int WeekDay { get; set; }

        /// <summary>
        /// 开始小时 【0-23】
        /// </summary>
        public int StartHour { get; set; }

        /// <summary>
        /// 结束小时 【0-23】
        /// </summary>
        public int EndHour { get; set; }
    }
}
