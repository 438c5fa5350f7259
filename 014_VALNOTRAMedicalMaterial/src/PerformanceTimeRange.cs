/*
 * Time ranges numbered from 1 (OneWeek) to 6 (CustomTime). The later names are aliases sharing
 * those numbers, so Week equals OneWeek.
 */
namespace VALNOTRA.Medical.Material
{
    public enum PerformanceTimeRange
    {
        OneWeek = 1,
        OneMonth,
        ThreeMonth,
        All,
        PreDay,
        /// <summary>
        /// 自定义时间（不带日期）
        /// </summary>
        CustomTime,
        // 调用方使用的名称（与上面同值）
        Week = OneWeek,
        LastWeek = OneWeek,
        LastMonth = OneMonth,
        LastThreeMonth = ThreeMonth,
        Today = PreDay
    }
}
