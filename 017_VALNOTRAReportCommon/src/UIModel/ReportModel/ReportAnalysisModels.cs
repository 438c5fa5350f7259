using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.Report.Common.UIModel.ReportModel
{
    /// <summary>
    /// 关键词分析的图表类型，值与下拉框的序号一致
    /// </summary>
    public enum KeywordAnalysisType
    {
        /// <summary>
        /// Values must follow the order of the drop-down items; reordering the items changes which
        /// chart is chosen.
        /// </summary>
        DateWithClicks = 0,
        DateWithCost = 1,
        DateWithCPC = 2
    }

    /// <summary>
    /// 关键词分析：一种匹配类型下的关键词
    /// </summary>
    public class KeywordAnalysisModel
    {
        public KeywordAnalysisModel()
        {
            // The list is created here so KeywordCount never sums over null, unless the setter
            // assigns null.
            KeywordDetail = new List<KeywordDetailModel>();
        }

        public string MatchType { get; set; }
        public List<KeywordDetailModel> KeywordDetail { get; set; }

        /// <summary>
        /// 各关键词的 KeywordCount 之和
        /// </summary>
        public int KeywordCount
        {
            // Recomputed on every read; an empty list gives 0.
            get { return KeywordDetail.Sum(k => k.KeywordCount); }
        }
    }

    public class KeywordDetailModel
    {
        public string Keyword { get; set; }
        public string AccountName { get; set; }
        public string PlanName { get; set; }
        public string UnitName { get; set; }
        public int Clicks { get; set; }
        public double Cost { get; set; }
        public int KeywordCount { get; set; }
    }

    /// <summary>
    /// IP 分析：一个 IP 段下的各个 IP
    /// </summary>
    public class IpAnalysisModel
    {
        public IpAnalysisModel()
        {
            // The list is created here so AccessCount never sums over null, unless the setter
            // assigns null.
            IpDetail = new List<IpDetailModel>();
        }

        public string IpRange { get; set; }
        public string AccountName { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public List<IpDetailModel> IpDetail { get; set; }

        /// <summary>
        /// 各 IP 的 AccessCount 之和
        /// </summary>
        public int AccessCount
        {
            // Recomputed on every read; an empty list gives 0.
            get { return IpDetail.Sum(i => i.AccessCount); }
        }
    }

    public class IpDetailModel
    {
        public string Ip { get; set; }
        public int AccessCount { get; set; }
    }

    /// <summary>
    /// 来路分析：一个来路域名下的各个来路页面
    /// </summary>
    public class UrlAnalysisModel
    {
        public UrlAnalysisModel()
        {
            // The list is created here so AccessCount never sums over null, unless the setter
            // assigns null.
            RefURLDetail = new List<UrlDetailModel>();
        }

        public string UrlDomain { get; set; }
        public List<UrlDetailModel> RefURLDetail { get; set; }

        /// <summary>
        /// 各来路页面的 AccessCount 之和
        /// </summary>
        public int AccessCount
        {
            // Recomputed on every read; an empty list gives 0.
            get { return RefURLDetail.Sum(u => u.AccessCount); }
        }
    }

    public class UrlDetailModel
    {
        public string Url { get; set; }
        public int AccessCount { get; set; }
    }
}
