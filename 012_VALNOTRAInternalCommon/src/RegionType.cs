namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 地域类型，省或城市
    /// </summary>
    public enum RegionType
    {
        /// <summary>
        /// Provinces have no parent region. Cities have a province as their parent.
        /// </summary>
        Province,
        City,
    }
}
