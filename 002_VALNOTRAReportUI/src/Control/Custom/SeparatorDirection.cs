namespace VALNOTRA.Report.UI.Control.Custom
{
    /// <summary>
    /// 分割线方向
    /// </summary>
    public enum SeparatorDirection
    {
        /// <summary>
        /// 垂直分割线
        /// </summary>
        Vertical,
        /// <summary>
        /// 水平分割线
        /// </summary>
        Horizontal
    }
}
