/*
 * Two equality comparers for ACTrackData that decide when click-tracking records count as
 * duplicates. One needs the keyword, user and calendar day of the click to match, and the other
 * needs only the keyword and user. Each has a shared Default instance. Hash codes join the same
 * fields into a string, so items that Equals treats as equal always hash alike.
 */
using System.Collections.Generic;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.UI.Control.Common;

namespace VALNOTRA.Report.UI.Control.ReportControl
{
    public partial class ACSearchWordReportControl : DevExpress.XtraEditors.XtraUserControl, ISEMReportContext
    {
        #region ACTrackDataAdWordPerformance

        /// <summary>
        /// 比较用户点击数据通过日期
        /// </summary>
        public class CompareTrackDataPerformanceByDate : IEqualityComparer<ACTrackData>
        {
            public static readonly CompareTrackDataPerformanceByDate Default = new CompareTrackDataPerformanceByDate();
            public bool Equals(ACTrackData x, ACTrackData y)
            {
                // A null on either side is never equal, not even null against null; GetHashCode
                // reads members of its argument and so expects a non-null item.
                if (x == null || y == null)
                {
                    return false;
                }

                // Only the date part of ClickTime counts, so clicks at 09:00 and at 23:59 on the
                // same day compare equal.
                return x.KeywordId == y.KeywordId
                    && x.UserId == y.UserId
                    && x.ClickTime.Date == y.ClickTime.Date;
            }

            public int GetHashCode(ACTrackData obj)
            {
                // Keyword 5 and user 7 give "5|7|" followed by the day as yyyy-MM-dd; the time of
                // day never reaches the hash, which keeps it consistent with Equals.
                return string.Format("{0}|{1}|{2:yyyy-MM-dd}", obj.KeywordId, obj.UserId, obj.ClickTime.Date).GetHashCode();
            }
        }

        /// <summary>
        /// 比较用户点击数据通过用户编号和关键字编号
        /// </summary>
        public class CompareTrackDataPerformanceByKeywordId : IEqualityComparer<ACTrackData>
        {
            public static readonly CompareTrackDataPerformanceByKeywordId Default = new CompareTrackDataPerformanceByKeywordId();
            public bool Equals(ACTrackData x, ACTrackData y)
            {
                if (x == null || y == null)
                {
                    return false;
                }

                // Records for the same keyword and user are equal whatever their click times.
                return x.KeywordId == y.KeywordId
                    && x.UserId == y.UserId;
            }

            public int GetHashCode(ACTrackData obj)
            {
                return string.Format("{0}|{1}", obj.KeywordId, obj.UserId).GetHashCode();
            }
        }

        #endregion
    }
}
