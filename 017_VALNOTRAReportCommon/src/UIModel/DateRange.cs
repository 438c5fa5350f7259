/*
 * Holds a start and end date and formats them as one range string.
 */
using System;

namespace VALNOTRA.Report.Common.UIModel
{
    public class DateRange
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public string Text
        {
            get
            {
                // Shows only the date parts, in year-month-day order with Chinese unit characters.
                return string.Format("{0:yyyy年MM月dd日} - {1:yyyy年MM月dd日}", StartDate, EndDate);
            }
        }
    }
}
