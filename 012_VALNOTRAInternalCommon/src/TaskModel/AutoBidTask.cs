/*
 * Defines one bid task's settings and run state, and the enums those settings use.
 * CheckIsBannedWord filters keywords against the forbidden list. StartAutoBid and EndAutoBid move
 * TaskStatus between Bidding and Original, and pass the call on to an AutoBidSummary. That summary
 * is created lazily and kept across runs. Several enums have alias members that share another
 * member's value, so casts and switches treat them as one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Internal.Common.KeywordModel;

namespace VALNOTRA.Internal.Common.TaskModel
{
    /// <summary>
    /// 竞价任务：一个账户下的一组关键词和竞价设置（目标排名、限价、设备、地域、策略、定时、禁止词、集团竞价）
    /// </summary>
    public class AutoBidTask
    {
        public int Id { get; set; }
        public long AccountId { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
        public TaskStatus TaskStatus { get; set; }

        #region 竞价设置
        public BidSpeed BidSpeed { get; set; }
        public BidDevice BidDevice { get; set; }
        /// <summary>
        /// 竞价地域：上级地域的 API 代码（当前地域为 0）和下级地域的网页代码（大于 0 时有效）
        /// </summary>
        public int RegionParentApiId { get; set; }
        public int RegionChildAjaxId { get; set; }
        /// <summary>
        /// PC 目标排名（0 为无）和最高限价
        /// </summary>
        public int LeftDesiredPosition { get; set; }
        public float LeftMaxBid { get; set; }
        public bool IsMinPriceEnable { get; set; }
        public float MinPrice { get; set; }
        public bool IsAssignPrecisionEnable { get; set; }
        public decimal AssignedPrecision { get; set; }
        public StrategyOverlimitedPrice StrategyOverlimitedPrice { get; set; }
        public StrategyReachedPosition StrategyReachedPosition { get; set; }
        /// <summary>
        /// 是否仅仅检测排名不出价
        /// </summary>
        public bool IsReview { get; set; }
        /// <summary>
        /// 账户异常时是否暂停
        /// </summary>
        public bool IsStopAccountException { get; set; }
        #endregion

        #region 禁止关键词
        public bool IsForbidKeywordFilterEnabled { get; set; }
        public bool IsShowForbidKeyword { get; set; }
        public bool IsShowForbidKeywordRank { get; set; }
        public string[] ForbidKeywords { get; set; }

        /// <summary>
        /// 启用了禁止关键词时，含有任一禁止词（不区分大小写）的关键词为禁止关键词，不参与竞价
        /// </summary>
        public bool CheckIsBannedWord(string keyword)
        {
            // The check returns false when the filter is off, the list is null, or the keyword is
            // null or empty. Turning the filter off keeps the list but ignores it.
            if (!IsForbidKeywordFilterEnabled || ForbidKeywords == null || string.IsNullOrEmpty(keyword))
            {
                return false;
            }
            // This is a case-insensitive substring test, so the entry "free" bans "Free Trial".
            // Null or empty entries are skipped because IndexOf with an empty string returns 0 and
            // would ban every keyword.
            return ForbidKeywords.Any(f => !string.IsNullOrEmpty(f) && keyword.IndexOf(f, StringComparison.InvariantCultureIgnoreCase) >= 0);
        }
        #endregion

        #region 定时竞价
        public bool IsAutoBidScheduleEnabled { get; set; }
        public TaskScheduleType TaskScheduleType { get; set; }
        public DateTime ScheduleStartTime { get; set; }
        public DateTime ScheduleEndTime { get; set; }
        /// <summary>
        /// 两次竞价之间的间隔（分钟）
        /// </summary>
        public int IntervalMinuteTime { get; set; }
        /// <summary>
        /// 指定次数出价的次数
        /// </summary>
        public int CycleTimes { get; set; }
        #endregion

        #region 集团竞价
        public bool IsGroupAutoBidEnabled { get; set; }
        public GroupBidType GroupBidType { get; set; }
        public string[] GroupDomain { get; set; }
        #endregion

        #region 竞价过程
        /// <summary>
        /// 最近一次竞价的汇总（未竞价过为 null）
        /// </summary>
        public AutoBidSummary Summary { get; set; }

        /// <summary>
        /// 开始竞价：任务进入竞价中，汇总从这些关键词重新开始
        /// </summary>
        public void StartAutoBid(IEnumerable<AutoBidKeyword> words)
        {
            // The summary is created only on the first start and reused after that. Each start
            // hands it the new word set before the status becomes Bidding.
            if (Summary == null)
            {
                Summary = new AutoBidSummary(this);
            }
            Summary.StartAutoBid(words);
            TaskStatus = TaskStatus.Bidding;
        }

        /// <summary>
        /// 结束竞价：汇总记下结束时间，任务回到未开始（可再次竞价）
        /// </summary>
        public void EndAutoBid()
        {
            // Calling EndAutoBid with no prior start is allowed; there is no summary to close, but
            // the status still returns to Original.
            if (Summary != null)
            {
                Summary.EndAutoBid();
            }
            TaskStatus = TaskStatus.Original;
        }
        #endregion
    }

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
        /// There is no member with value 0, so an unset field of this type holds 0, which matches
        /// no name. MaintainPosition is the same value as NoSkip.
        /// </summary>
        NoSkip = 1,
        EqualSkip = 2,
        GreaterSkip = 3,
        EqualGreaterSkip = 4,
        /// <summary>
        /// 保持排名（不跳过）
        /// </summary>
        MaintainPosition = NoSkip,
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
        /// <summary>
        /// 让出排名（卡住当前价格）
        /// </summary>
        LeftPosition = Rollback,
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
        /// <summary>
        /// 集团联合竞价（避免竞争）
        /// </summary>
        Unite = Avoid,
    }

    /// <summary>
    /// Unknown is 0, the default of an enum field, so a new AutoBidTask reads Unknown here until
    /// BidDevice is assigned.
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
        /// <summary>
        /// 未知（未加载布局时）
        /// </summary>
        Unknown = 0,

        // 界面使用的名称
        Both = All,
        /// <summary>
        /// Every alias below maps to 1, 2 or 3. When a value has several names, .NET does not
        /// define which name ToString returns.
        /// </summary>
        PCandMobile = All,
        Pc = PC,
        Computer = PC,
        Mac = PC,
        电脑 = PC,
        MOBILE = Mobile,
        MobilePhone = Mobile,
        Wise = Mobile,
        Phone = Mobile,
    }

    /// <summary>
    /// There is no member with value 0, so an unset BidSpeed is 0 and matches no name. Stable is
    /// the same value as Normal, 2.
    /// </summary>
    public enum BidSpeed
    {
        /// <summary>
        /// 快速
        /// </summary>
        Fast = 1,
        Normal = 2,
        Slow = 3,
        /// <summary>
        /// 稳定（普通）
        /// </summary>
        Stable = Normal,
    }
}
