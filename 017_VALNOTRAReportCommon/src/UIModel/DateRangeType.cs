/*
 * Numbers date range choices from zero, and the later names alias the earlier values.
 */
namespace VALNOTRA.Report.Common.UIModel
{
    public enum DateRangeType
    {
        Custom = 0,
        LastDay,
        LastThreeDays,
        LastSevenDays,
        LastThirtyDays,
        /// <summary>
        /// Because aliases share values, ToString may return either name.
        /// </summary>
        Yesteday = LastDay,
        Recent3Days = LastThreeDays,
        Recent7Days = LastSevenDays,
        Recent30Days = LastThirtyDays,
        CustomPeroid = Custom

    }
}
