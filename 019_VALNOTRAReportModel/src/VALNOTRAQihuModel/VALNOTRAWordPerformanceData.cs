/*
 * Holds one keyword's report figures: its ID, view and click counts, and total cost as a float.
 */
namespace VALNOTRA.Report.Model.VALNOTRAQihuModel
{
    /// <summary>
    /// 查询关键词报告返回
    /// </summary>
    public class VALNOTRAWordPerformanceData
    {
        public long KeywordId { get; set; }
        public int Views { get; set; }
        public int Clicks { get; set; }
        public float TotalCost { get; set; }
    }

}
