namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 计划的属性类型
    /// </summary>
    public enum PlanProperty
    {
        /// <summary>
        /// 首页出价系数
        /// </summary>
        MPriceFactor,
    }
}
