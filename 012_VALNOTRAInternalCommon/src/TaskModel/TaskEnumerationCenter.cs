using System.Collections.Generic;

namespace VALNOTRA.Internal.Common.TaskModel
{
    /// <summary>
    /// 竞价设置的选项及其显示文字（按显示顺序）
    /// </summary>
    public static class TaskEnumerationCenter
    {
        /// <summary>
        /// Display order comes from insertion order. Add new entries where they should appear, and
        /// never remove entries at runtime, since removal can reorder enumeration.
        /// </summary>
        public static readonly Dictionary<BidSpeed, string> DicBidSpeed = new Dictionary<BidSpeed, string>()
        {
            { BidSpeed.Fast, "快速" },
            { BidSpeed.Normal, "普通" },
            { BidSpeed.Slow, "慢速" },
        };

        public static readonly Dictionary<BidDevice, string> DicBidDevice = new Dictionary<BidDevice, string>()
        {
            { BidDevice.All, "全部" },
            { BidDevice.PC, "电脑端" },
            { BidDevice.Mobile, "移动端" },
        };

        /// <summary>
        /// PC 目标排名 1-10（0“无”由界面另加）
        /// </summary>
        public static readonly Dictionary<int, string> DicPCBidLeftPosition = new Dictionary<int, string>()
        {
            { 1, "第1位" }, { 2, "第2位" }, { 3, "第3位" }, { 4, "第4位" }, { 5, "第5位" },
            { 6, "第6位" }, { 7, "第7位" }, { 8, "第8位" }, { 9, "第9位" }, { 10, "第10位" },
        };

        /// <summary>
        /// These strings are for display only. Logic must compare the enum values.
        /// </summary>
        public static readonly Dictionary<StrategyOverlimitedPrice, string> DicStrategyOverlimitedPrice = new Dictionary<StrategyOverlimitedPrice, string>()
        {
            { StrategyOverlimitedPrice.Rollback, "卡住当前价格" },
            { StrategyOverlimitedPrice.CeilingPrice, "降至最高限价" },
            { StrategyOverlimitedPrice.OptimalRank, "优化排名" },
            { StrategyOverlimitedPrice.DoubleOptimal, "推广词替换的优化排名" },
        };

        public static readonly Dictionary<StrategyReachedPosition, string> DicStrategyReachedPosition = new Dictionary<StrategyReachedPosition, string>()
        {
            { StrategyReachedPosition.NoSkip, "不跳过" },
            { StrategyReachedPosition.EqualSkip, "预估排名等于目标时跳过" },
            { StrategyReachedPosition.GreaterSkip, "预估排名高于目标时跳过" },
            { StrategyReachedPosition.EqualGreaterSkip, "预估排名高于或等于目标时跳过" },
        };
    }
}
