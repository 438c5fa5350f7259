namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 推广词的属性类型
    /// </summary>
    public enum WordProperty
    {
        /// <summary>
        /// 推广词暂停
        /// </summary>
        Pause,
        /// <summary>
        /// 匹配方式，精准匹配-短语匹配-智能匹配-广泛匹配
        /// </summary>
        MatchType,
        /// <summary>
        /// 价格
        /// </summary>
        Price,
        /// <summary>
        /// 推广词替换
        /// </summary>
        ReplaceKeyword,
    }
}
