namespace VALNOTRA.Internal.Common.KeywordModel
{
    /// <summary>
    /// 排名位置的特殊值：取排名失败时代替名次保存（负数，不与 -1（未取排名）和任何名次相同）
    /// </summary>
    public static class PositionValue
    {
        /// <summary>
        /// 无展示
        /// </summary>
        public const int NoShow = -2;
        /// <summary>
        /// 访问频繁
        /// </summary>
        public const int VisitBusy = -3;
        /// <summary>
        /// Cookie失效
        /// </summary>
        public const int TokenInvalid = -4;
        /// <summary>
        /// 无法访问百度页面
        /// </summary>
        public const int NetWorkError = -5;
        /// <summary>
        /// 无效地域
        /// </summary>
        public const int InvalidArea = -6;
        /// <summary>
        /// 获取排名失败
        /// </summary>
        public const int GetFailed = -7;
    }
}
