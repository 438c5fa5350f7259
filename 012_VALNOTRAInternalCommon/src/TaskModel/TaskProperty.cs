namespace VALNOTRA.Internal.Common.TaskModel
{
    /// <summary>
    /// 1.0.2任务属性类
    /// </summary>
    public enum TaskProperty
    {
        /// <summary>
        /// 竞价速度
        /// </summary>     
        BidSpeed,
        /// <summary>
        /// 任务名称
        /// </summary>
        TaskName,
        /// <summary>
        /// 竞价设备
        /// </summary>       
        BidDevice,
        /// <summary>
        /// 重点关注Id
        /// </summary>       
        AreaId,
        /// <summary>
        /// 重点关注子Id
        /// </summary>       
        AreaChildId,
        /// <summary>
        /// 期望左侧排名
        /// </summary>       
        LeftDesiredPosition,
        /// <summary>
        /// 左侧最高价格
        /// </summary>       
        LeftMaxBid,
        /// <summary>
        /// 期望上侧排名
        /// </summary>     
        TopDesiredPosition,
        /// <summary>
        /// 上侧最高价格
        /// </summary>    
        TopMaxBid,
        /// <summary>
        /// 期望右侧排名
        /// </summary>     
        RightDesiredPosition,
        /// <summary>
        /// 右侧最高价格
        /// </summary>     
        RightMaxBid,
        /// <summary>
        /// 超过限价策略
        /// </summary> 
        StrategyOverlimitedPrice,
        /// <summary>
        /// 达到位置策略
        /// </summary> 
        StrategyReachedPosition,
        /// <summary>
        /// 是否仅仅检测排名不出价
        /// </summary>
        IsReview,
        /// <summary>
        /// 是否已设置关键词屏蔽
        /// </summary>
        IsForbidKeywordFilterEnabled,
        /// <summary>
        /// 是否显示关键词屏蔽
        /// </summary>
        IsShowForbidKeyword,
        /// <summary>
        /// 是否显示屏蔽关键词排名
        /// </summary>
        IsShowForbidKeywordRank,
        /// <summary>
        /// 关键词屏蔽列表
        /// </summary>
        ForbidKeywords,
        /// <summary>
        /// 是否启用任务计划出价
        /// </summary>
        IsAutoBidScheduleEnabled,
        /// <summary>
        /// 账户异常时是否暂停
        /// </summary>
        IsStopAccountException,
        /// <summary>
        /// 间隔时间
        /// </summary>   
        IntervalTime,
        /// <summary>
        /// 循环次数
        /// </summary>
        CycleTimes,
        /// <summary>
        /// 开始时间
        /// </summary>
        ScheduleStartTime,
        /// <summary>
        /// 结束时间
        /// </summary>
        ScheduleEndTime,
        /// <summary>
        /// 是否开启最低价格时不降价
        /// </summary>
        IsMinPriceEnable,
        /// <summary>
        /// 最低价格
        /// </summary>
        MinPrice,
        /// <summary>
        /// 3.0.2版本指定出价精度
        /// </summary>
        IsAssignPrecisionEnable,
          /// <summary>
        /// 指定出价精度
        /// </summary>
        AssignedPrecision,

        // 界面使用的属性名（名称即数据库列名，各取独立的值）
        Name,
        TaskSpeed,
        TaskRegionParentId,
        TaskRegionChildId,
        TaskDevice,
        TaskLeftRank,
        TaskLeftMaxBidOrAddition,
        TaskStrategyOverlimitedPrice,
        TaskStrategyOPtimizedPrice,
        TaskIsReview,

    }

    /// <summary>
    /// 1.0.2任务状态
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        Original,
        /// <summary>
        /// 监控竞价中
        /// </summary>
        Bidding,
        /// <summary>
        /// 从计划同步到推广下
        /// </summary>
        SyncingWord,
        /// <summary>
        /// 竞价结束
        /// </summary>
        BidFinished,

        // 界面使用的名称
        Waiting = Original,
        NotRunning = Original,
        Uninitialized = Original,
        Stop = Original,
        就绪 = Original,
        Runing = Bidding,
        IsRunning = Bidding,
        正在运行 = Bidding,
        运行中 = Bidding,
    }

    /// <summary>
    /// 任务计划出价类型
    /// </summary>
    public enum TaskScheduleType
    {
        /// <summary>
        /// 固定时段出价
        /// </summary>
        AssignTimeSlot = 1,
        /// <summary>
        /// 指定次数出价
        /// </summary>
        AssignTimes,

        // 界面使用的名称
        EveryDay = AssignTimeSlot,
        Period = AssignTimeSlot,
        Circle = AssignTimes,
    }
}
