/*
 * Defines plain data shapes that are filled from Qihu JSON responses. QihuPageCount holds the
 * totals returned by the report count endpoints, and QihuCampaignInfo holds the fields of one
 * campaign.
 */
namespace VALNOTRA.Report.API.Qihu
{
    using System;
    using VALNOTRA.Report.API.Qihu.QihuAPIModel;
    using VALNOTRA.Report.Model.VALNOTRAQihuModel;

    public class QihuPageCount
    {
        public int totalNumber { get; set; }
        public int totalPage { get; set; }
    }

    public class QihuCampaignInfo
    {
        public long       id { get; set; }
        public string     name { get; set; }
        public float      budget { get; set; }
        /// <summary>
        /// Region codes are kept as the raw integers the API sends.
        /// </summary>
        public int[]      region { get; set; }
        public QihuSchedule[] schedule { get; set; }
        public DateTime   startDate { get; set; }
        public DateTime   endDate { get; set; }
        public string     status { get; set; }
        public DateTime   addTime { get; set; }
        public DateTime   updateTime { get; set; }
    }
}
