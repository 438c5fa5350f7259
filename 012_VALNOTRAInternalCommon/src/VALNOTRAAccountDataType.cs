using VALNOTRA.Internal.Common.KeywordModel;


namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 账户数据来源类型，推广过来的或属于自己的。
    /// </summary>
    public enum VALNOTRAAccountDataType
    {
        /// <summary>
        /// 推广过来的
        /// </summary>
        TuiGuang,
        /// <summary>
        /// 属于自己的
        /// </summary>
        Medical,
        BaiduStandard = TuiGuang,
        BaiduMedical = Medical,
    }
}
