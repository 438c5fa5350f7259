namespace VALNOTRA.Medical.Material
{
    /// <summary>
    /// Values run from 1 upward: OneWeek is 1 and PreDay is 5.
    /// </summary>
    public enum PerformanceTimeRange
    {
        OneWeek = 1,
        OneMonth,
        ThreeMonth,
        All,
        PreDay
    }
}
