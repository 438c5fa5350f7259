using System.Collections.Generic;
using VALNOTRA.Report.Common.UIModel;

namespace VALNOTRA.Report.UI.Control.Common
{
    /// <summary>
    /// 访问数据分组
    /// </summary>
    public class ACTrackDataGroup
    {
        /// <summary>
        /// 加载条件
        /// </summary>
        public ReportLoadCondition Codition { get; set; }

        /// <summary>
        /// 日期范围
        /// </summary>
        public DateRange DateRange { get; set; }

        /// <summary>
        /// 数据来源
        /// </summary>
        public List<ACTrackData> DataSource { get; set; }
    }
}
