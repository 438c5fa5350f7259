namespace VALNOTRA.Internal.Common.KeywordModel
{
    /// <summary>
    /// The values are implicit (0, 1, 2), so reordering the members changes them.
    /// </summary>
    public enum ReviewStatus
    {
        Nomal,
        WaitingReview,
        Review,
        OriginalStatus = Nomal,
    }
    /// <summary>
    /// The numbers are explicit and have gaps, with no 0, 1 or 4. An uninitialised value is 0 and
    /// names no member. Keep existing numbers when adding members.
    /// </summary>
    public enum LogStatus
    {
        /// <summary>
        /// 竞价中
        /// </summary>
        Bidding = 2,
        /// <summary>
        /// 完成
        /// </summary>
        Complete = 3,
        /// <summary>
        /// 降一，最低CPC为1
        /// </summary>
        OneStepHighestPrice = 5,
        /// <summary>
        /// 受价格保护，不好判断是否是一度价格
        /// </summary>
        PriceProtection = 6,
        /// <summary>
        /// 反查，这就是三张票的第二张票-竞争单元竞价的反查
        /// </summary>
        TheRevers = 7,
        /// <summary>
        /// 无效检索
        /// </summary>
        InvalidSearch = 8,
        /// <summary>
        /// 竞价停止，有的竞价值大于等于限流或有的排名位置达到了目标排名
        /// </summary>
        BidStop = 9,
        /// <summary>
        /// 令牌失效
        /// </summary>
        InvalidToken = 10,
        /// <summary>
        /// 检索地域设置错误触发
        /// </summary>
        InvalidArea = 11,
        /// <summary>
        /// 获取实时排名位置停止，有些获取实时位置值完全失败，包括之前也没有可以比较的值，有些尝试了n次获取也没取到
        /// </summary>
        PositionFailed = 12,
        /// <summary>
        /// 超过最大限价，判断当前价格比最大限价还大，一般是初始化值时触发
        /// </summary>
        OverTheLimited = 13,
        /// <summary>
        /// 超过最小限价，判断当前价格比最小限价还大，一般是初始化值时触发
        /// </summary>
        OverTheMinLimited = 14,
        /// <summary>
        /// 接口通报部分推广词状态更新失败
        /// </summary>
        UploadFailed = 15,
        /// <summary>
        /// 删除的词
        /// </summary>
        Ignore = 33,
    }

    /// <summary>
    /// The values are implicit and follow declaration order, so inserting or reordering a member
    /// renumbers every member after it. Names shared with LogStatus carry different numbers, so
    /// convert between the two by name, not by cast.
    /// </summary>
    public enum DetailInfo
    {
        /// <summary>
        /// 账户余额不足
        /// </summary>
        AccountBalanceInsufficient,
        /// <summary>
        /// 账户预算不足
        /// </summary>
        AccountBudgetOut,
        /// <summary>
        /// CpcAvgPrice广告创意不合格，暂无展现
        /// </summary>
        AdAllInvalid,
        /// <summary>
        ///CpcAvgPrice推广组暂停
        /// </summary>
        AdgroupPaused,
        /// <summary>
        /// 所属推广计划预算不足。推广组0时使用。
        /// </summary>
        PlanBudgetOut,
        /// <summary>
        /// 推广计划不存在。推广组0时使用。
        /// </summary>
        PlanIdNotExist,
        /// <summary>
        /// 所属推广计划暂停推广。推广组0时使用。
        /// </summary>
        PlanPaused,
        /// <summary>
        /// 计划已暂停。推广组0时使用。
        /// </summary>
        PlanPending,
        /// <summary>
        /// 推广组不存在。推广组0时使用。
        /// </summary>
        UnitIdNotExist,
        /// <summary>
        /// 检索地域设置错误
        /// </summary>
        InvalidArea,
        /// <summary>
        /// 检索终端设备类型错误
        /// </summary>
        InvalidDeviceType,
        /// <summary>
        /// 无效令牌
        /// </summary>
        InvalidToken,
        /// <summary>
        /// 关键词不合格，暂无展现
        /// </summary>
        KeywordNotSuitable,
        /// <summary>
        /// 推广词不存在
        /// </summary>
        KeywordIdNotExist,
        /// <summary>
        /// 无效检索
        /// </summary>
        KeywordInvalidSearch,
        /// <summary>
        ///CpcAvgPrice检索量过低，询盘过低
        /// </summary>
        KeywordLowSearchVolume,
        /// <summary>
        ///CpcAvgPrice排名不稳定
        /// </summary>
        KeywordPositionUnstable,
        /// <summary>
        /// 推广词待激活
        /// </summary>
        KeywordToBeActivated,
        /// <summary>
        /// KeywordUnderReview
        /// </summary>
        KeywordUnderReview,
        /// <summary>
        /// LimitedSeachInvild
        /// </summary>
        LimitedSeachInvild,
        /// <summary>
        /// 网络异常，获取数据失败
        /// </summary>
        NetworkBroken,
        /// <summary>
        /// Position-1
        /// </summary>
        NoImpression,
        /// <summary>
        /// 正常
        /// </summary>
        Nomal,
        /// <summary>
        /// 超过账户日限额
        /// </summary>
        OverTheLimited,
        /// <summary>
        /// Its number differs from LogStatus.OverTheMinLimited (14), even though the names match.
        /// </summary>
        OverTheMinLimited,
        PauseKeyword,
        /// <summary>
        /// Its number differs from LogStatus.PositionFailed (12), even though the names match.
        /// </summary>
        PositionFailed,
        /// <summary>
        ///CpcAvgPrice排名小于目标排名
        /// </summary>
        SuggestRank,
        /// <summary>
        /// CpcAvgPrice竞价调整失败，调整鉴权超时
        /// </summary>
        TimeOut,
        UnableAccessServer,
        UnableExpected,
        /// <summary>
        /// Its number differs from LogStatus.UploadFailed (15), even though the names match.
        /// </summary>
        UploadFailed,
        /// <summary>
        /// The spelling differs from LogStatus.TheRevers, so name-based parsing does not map
        /// between the two.
        /// </summary>
        TheReverse,
        /// <summary>
        ///CpcAvgPrice 待审核Pending。推广组0和推广计划0时使用。
        /// </summary>
        WaitingReview,
        /// <summary>
        /// 无效检索
        /// </summary>
        LimitSearchInvalid,
        // 调用方使用的新代码（接在末尾，已有的值不变）
        Unknown,
        AccountOffline,
        PriceReachedMax,
        RankTimeout,
        TargetPositionUnreachable,
        QualityTooLow,
        LoginFailed,
        ApiQuotaExceeded,

        // 调用方使用的名称
        None = Nomal,
        UnitPaused = AdgroupPaused,
        KeywordPaused = PauseKeyword,
        KeywordNotFound = KeywordIdNotExist,
        MedicalKeywordStatusAuditAgainToFixed = KeywordIdNotExist,
        PlanStatusUnitDeleted = UnitIdNotExist,
        PlanStatusUserDeleted = PlanIdNotExist,
        KeywordInvalid = KeywordNotSuitable,
        BudgetInsufficient = AccountBudgetOut,
        RegionNotCovered = InvalidArea,
        PriceReachedMin = OverTheMinLimited,
        RankFailed = PositionFailed,
        NoAdvertisement = NoImpression,
        UpdatePriceFailed = UploadFailed,
        SearchVolumeTooLow = KeywordLowSearchVolume,
        NetworkError = NetworkBroken,
    }

    /// <summary>
    /// 关键词的状态
    /// </summary>
    public enum AutoBidKeywordStatus
    {
        /// <summary>
        /// 原始
        /// </summary>
        Original,
        /// <summary>
        /// 等待竞价
        /// </summary>
        Waiting,
        /// <summary>
        /// 竞价中
        /// </summary>
        Biding,
        /// <summary>
        /// 竞价成功
        /// </summary>
        Succeeded,
        /// <summary>
        /// 竞价失败
        /// </summary>
        Failed,
        /// <summary>
        /// 获取实时排名中
        /// </summary>
        GetRanking,
        /// <summary>
        /// 不参与竞价
        /// </summary>
        IgnoreBid,
        流量来源获取成功,
        流量来源获取失败,

        // 调用方使用的名称
        BidNormal = Original,
        初始状态 = Original,
        Bidding = Biding,
        Success = Succeeded,
        FailedToBid = Failed,
        Finished = Failed,
        WaitingInquire = GetRanking,
        流量来源获取中 = GetRanking,
    }
}
