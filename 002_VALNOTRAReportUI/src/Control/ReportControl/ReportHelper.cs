/*
 * Maps a ReportType to its Chinese display name; any other value throws NotSupportedException
 * carrying the value's name.
 */
using System;

namespace VALNOTRA.Report.UI.Control.ReportControl {
    public static class ReportHelper {
        public static string GetTextByReportType(ReportType type) {
            ReportType t = type;
            switch (t) {
                case ReportType.ACSearchWordReport:
                    return "星辰搜索词报告";
                case ReportType.ACConvertionReport:
                    return "星辰转化报告";
                case ReportType.ShangWuTongReport:
                    return "商务通报告";
                case ReportType.LeYuReport:
                    return "乐语报告";
                default:
                    // A new enum member without a case here makes this call throw at run time.
                    throw new NotSupportedException(type.ToString());
            }
        }
    }
}
