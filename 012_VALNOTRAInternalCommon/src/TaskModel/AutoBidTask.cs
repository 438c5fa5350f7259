namespace VALNOTRA.Internal.Common.TaskModel
{
    /// <summary>
    /// The values are fixed at 0 and 1, so an uninitialised field reads as Initial.
    /// </summary>
    public enum LocalStatus
    {
        Initial=0,
        Eidit=1,
    }
    /// <summary>
    /// 预估到某排名时，删词的策略
    /// </summary>
    public enum StrategyReachedPosition
    {
        /// <summary>
        /// Values start at 1. Keep the numbers as written when adding members.
        /// </summary>
        NoSkip = 1,
        EqualSkip = 2,
        GreaterSkip = 3,
        EqualGreaterSkip = 4,
    }
    /// <summary>
    /// 遇到超限价时的策略
    /// </summary>
    public enum StrategyOverlimitedPrice
    {
        /// <summary>
        /// 卡住当前价格
        /// </summary>
        Rollback = 0,
        /// <summary>
        /// 降至最高限价
        /// </summary>
        CeilingPrice=1,
        /// <summary>
        /// 优化排名
        /// </summary>
        OptimalRank = 3,
        /// <summary>
        /// 推广词替换的优化排名
        /// </summary>
        DoubleOptimal = 4,
    }


    /// <summary>
    /// 竞价类型
    /// </summary>
    public enum GroupBidType
    {
        /// <summary>
        /// 避免竞争
        /// </summary>
        Avoid = 1,
        /// <summary>
        /// 跟随竞争
        /// </summary>
        Follow,
    }

    /// <summary>
    /// Values start at 1, so 0 names no device.
    /// </summary>
    public enum BidDevice
    {
        /// <summary>
        /// 全部
        /// </summary>
        All = 1,
        /// <summary>
        /// 电脑端
        /// </summary>
        PC = 2,
        /// <summary>
        /// 移动端
        /// </summary>
        Mobile = 3,
    }

    /// <summary>
    /// Values start at 1. Normal and Slow follow on as 2 and 3.
    /// </summary>
    public enum BidSpeed
    {
        /// <summary>
        /// 快速
        /// </summary>
        Fast = 1,
        Normal = 2,
        Slow = 3,
    }
}
