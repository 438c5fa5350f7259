using System.Drawing;

namespace VALNOTRA.Report.Model
{
    /// <summary>
    /// These values are also used as the units digit of VALNOTRAModelDetailType, so changing them
    /// changes every detail code.
    /// </summary>
    public enum SearchEngineType
    {
        Baidu = 1, //百度
        Qihu = 2,  //奇虎
        Sogou = 3,  //搜狗

        // 调用方使用的别名（与上面的值相同）
        BaiduEngine = Baidu,
        BaiduSearch = Baidu,
        百度 = Baidu,
        QihuEngine = Qihu,
        Qihu360 = Qihu,
        Sanliu = Qihu,
        Quhu = Qihu,
        // DBUpgradeHelper 的 SosoSearch 分支建的是奇虎的表
        SosoSearch = Qihu,
        // PermissionConnector 把 Google、Soso 对应到授权的第 2、3 类账户（奇虎、搜狗）
        Google = Qihu,
        Soso = Sogou,
        SogouEngine = Sogou
    }

    /// <summary>
    /// These values are used as the tens digit of VALNOTRAModelDetailType.
    /// </summary>
    public enum VALNOTRAModelType
    {
        Account = 1,
        Plan = 2,
        Unit = 3,
        Keyword = 4,
        Ad = 5,

        // 调用方使用的别名
        VALNOTRAAccount = Account,
        VALNOTRAPlan = Plan,
        AdGroup = Unit,
        Creativity = Ad
    }

    /// <summary>
    /// Each value is model type * 10 + engine. For example, BaiduKeyword = 4*10+1 = 41 and SogouAd
    /// = 5*10+3 = 53. The scheme stays unique only while both enums stay below 10.
    /// </summary>
    public enum VALNOTRAModelDetailType
    {
        /// <summary>
        /// 账户
        /// </summary>
        BaiduAccount = (int)VALNOTRAModelType.Account * 10 + (int)SearchEngineType.Baidu,

        /// <summary>
        /// 计划
        /// </summary>
        BaiduPlan = (int)VALNOTRAModelType.Plan * 10 + (int)SearchEngineType.Baidu,

        /// <summary>
        /// 单元
        /// </summary>
        BaiduUnit = (int)VALNOTRAModelType.Unit * 10 + (int)SearchEngineType.Baidu,

        /// <summary>
        /// 关键词
        /// </summary>
        BaiduKeyword = (int)VALNOTRAModelType.Keyword * 10 + (int)SearchEngineType.Baidu,

        /// <summary>
        /// 创意
        /// </summary>
        BaiduAd = (int)VALNOTRAModelType.Ad * 10 + (int)SearchEngineType.Baidu,



        //奇虎
        /// <summary>
        /// 账户
        /// </summary>
        QihuAccount = (int)VALNOTRAModelType.Account * 10 + (int)SearchEngineType.Qihu,

        /// <summary>
        /// Plan(2)*10 + Qihu(2) = 22.
        /// </summary>
        QihuPlan = (int)VALNOTRAModelType.Plan * 10 + (int)SearchEngineType.Qihu,

        /// <summary>
        /// 单元
        /// </summary>
        QihuUnit = (int)VALNOTRAModelType.Unit * 10 + (int)SearchEngineType.Qihu,

        /// <summary>
        /// 关键词
        /// </summary>
        QihuKeyword = (int)VALNOTRAModelType.Keyword * 10 + (int)SearchEngineType.Qihu,

        /// <summary>
        /// 创意
        /// </summary>
        QihuAd = (int)VALNOTRAModelType.Ad * 10 + (int)SearchEngineType.Qihu,





        //搜狗
        /// <summary>
        /// 账户
        /// </summary>
        SogouAccount = (int)VALNOTRAModelType.Account * 10 + (int)SearchEngineType.Sogou,

        /// <summary>
        /// Plan(2)*10 + Sogou(3) = 23.
        /// </summary>
        SogouPlan = (int)VALNOTRAModelType.Plan * 10 + (int)SearchEngineType.Sogou,

        /// <summary>
        /// 单元
        /// </summary>
        SogouUnit = (int)VALNOTRAModelType.Unit * 10 + (int)SearchEngineType.Sogou,

        /// <summary>
        /// 关键词
        /// </summary>
        SogouKeyword = (int)VALNOTRAModelType.Keyword * 10 + (int)SearchEngineType.Sogou,

        /// <summary>
        /// 创意
        /// </summary>
        SogouAd = (int)VALNOTRAModelType.Ad * 10 + (int)SearchEngineType.Sogou,

        // 调用方使用的中文别名（值与上面的相同）
        百度账户 = BaiduAccount,
        百度推广计划 = BaiduPlan,
        百度推广单元 = BaiduUnit,
        百度关键词 = BaiduKeyword,
        百度创意 = BaiduAd,
        奇虎账户 = QihuAccount,
        奇虎推广计划 = QihuPlan,
        奇虎推广组 = QihuUnit,
        奇虎关键词 = QihuKeyword,
        奇虎创意 = QihuAd,
        QihuCreative = QihuAd,

        /// <summary>
        /// 不分引擎的类别节点：类型*10 + 0，与各引擎的值不重复（switch 中与引擎值并列）
        /// </summary>
        Cat_推广账户 = (int)VALNOTRAModelType.Account * 10,
        Cat_推广计划 = (int)VALNOTRAModelType.Plan * 10,
        Cat_推广单元 = (int)VALNOTRAModelType.Unit * 10,
        Cat_关键词 = (int)VALNOTRAModelType.Keyword * 10,
        Cat_创意 = (int)VALNOTRAModelType.Ad * 10,
    }

    #region 百度实体属性
    /// <summary>
    /// 百度账户的属性
    /// </summary>
    public enum BaiduAccountProperty
    {
        /// <summary>
        /// Members have no explicit values, so their order fixes their integers. Reordering changes
        /// any stored or passed int value.
        /// </summary>
        BudgetType,
        Budget,
        ExcludIP,
        Region
    }

    public enum BaiduPlanProperty
    {
        Name,
        Budget,
        ExcludIP,
        Ratio,
        Paused,
        ShowType,
        Region,
        Schedule,
        NegativeWords,
        ExactNegativeWords,
        LocalStatus,
    }

    /// <summary>
    /// The validator casts an int to this enum, so Name = 0 and Price = 1 must stay in that order.
    /// </summary>
    public enum BaiduUnitProperty
    {
        Name,
        Price,
        Paused,
        NegativeWords,
        ExactNegativeWords,
        LocalStatus,
    }

    public enum BaiduKeywordProperty
    {
        Name,
        Price,
        Status,
        MatchType,
        PcDestinationUrl,
        MobileDestinationUrl,
        IsTracked,
        Paused
    }

    public enum BaiduAdProperty
    {
        Name,
        Description1,
        Description2,
        PcDestinationUrl,
        PcDisplayUrl,
        MobileDestinationUrl,
        MobileDisplayUrl,
        Paused
    }
    #endregion

    #region 奇虎实体属性

    /// <summary>
    /// 账户属性
    /// </summary>
    public enum QihuAccountProperty
    {
        /// <summary>
        /// 预算
        /// </summary>
        Budget,
        /// <summary>
        /// 排除IP
        /// </summary>
        ExcludIP
    }

    /// <summary>
    /// 计划属性
    /// </summary>
    public enum QihuPlanProperty
    {
        /// <summary>
        /// Cast from an int in QihuPlanValidator. The order decides which rule a given int selects.
        /// </summary>
        Name,
        Budget,
        Paused,
        Region,
        Schedule,
        LocalStatus,
        StartDate,
        EndDate
    }

    /// <summary>
    /// 单元属性
    /// </summary>
    public enum QihuUnitProperty
    {
        Name,
        Price,
        Paused,
        NegativeWords,
        ExactNegativeWords,
        LocalStatus,
    }

    /// <summary>
    /// 本地的状态
    /// </summary>
    public enum LocalStatus
    {
        /// <summary>
        /// 常态
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 修改
        /// </summary>
        Updateded = 1,

        /// <summary>
        /// 新建
        /// </summary>
        NewCreated = 2,

        /// <summary>
        /// 删除
        /// </summary>
        Deleted = 3,

        // 调用方使用的别名（值存入数据库，不能改）
        NotModified = Normal,
        Fresh = Normal,
        无 = Normal,
        Changed = Updateded,
        已修改 = Updateded,
        New = NewCreated,
        新建 = NewCreated,
        Delete = Deleted,
        已删除 = Deleted
    }

    /// <summary>
    /// 关键词属性
    /// </summary>
    public enum QihuKeywordProperty
    {
        /// <summary>
        /// Cast from an int in QihuKeywordValidator. Only Name, Price and PcDestinationUrl have
        /// checks there.
        /// </summary>
        Name,
        Price,
        Status,
        MatchType,
        PcDestinationUrl,
        MobileDestinationUrl,
        IsTracked,
        Paused
    }

    /// <summary>
    /// 创意的属性
    /// </summary>
    public enum QihuAdProperty
    {
        Name,
        Description1,
        Description2,
        PcDestinationUrl,
        PcDisplayUrl,
        MobileDestinationUrl,
        MobileDisplayUrl,
        Paused,

        // 奇虎创意只有一个访问URL
        DestinationUrl = PcDestinationUrl
    }
    #endregion

    #region 百度的状态
    /// <summary>
    /// 用户状态
    /// </summary>
    public enum UserStat
    {
        /// <summary>
        /// 未开启推广
        /// </summary>
        NoOpenMoney = 1,

        /// <summary>
        /// 正常
        /// </summary>
        Normal = 2,

        /// <summary>
        /// 账户余额不足
        /// </summary>
        NoMoney = 3,

        /// <summary>
        /// 拒绝
        /// </summary>
        Reject = 4,

        /// <summary>
        /// 等待审核
        /// </summary>
        Pending = 6,

        /// <summary>
        /// 禁用
        /// </summary>
        Forbidden = 7,

        /// <summary>
        /// 预算已下线
        /// </summary>
        BudgetOff = 11
    }

    /// <summary>
    /// 计划状态
    /// </summary>
    public enum BaiduPlanStatus
    {
        /// <summary>
        /// 计划正常
        /// </summary>
        Normal = 21,

        /// <summary>
        /// 计划审核编辑中
        /// </summary>
        Pending = 22,

        /// <summary>
        /// 暂停
        /// </summary>
        Paused = 23,

        /// <summary>
        /// 计划的预算已下线
        /// </summary>
        PlanBudgetHasRunOut = 24,

        /// <summary>
        /// 账户的预算已下线
        /// </summary>
        AccountBudgetHasRunOut = 25,

        // 调用方使用的中文别名
        账户已暂停 = Normal,
        推广计划审核中 = Pending,
        暂停 = Paused,
        推广计划达到预算 = PlanBudgetHasRunOut,
        账户达到预算 = AccountBudgetHasRunOut
    }

    /// <summary>
    /// 单元状态
    /// </summary>
    public enum BaiduUnitStatus
    {
        /// <summary>
        /// Values 31–33 share the 30s range with the other unit statuses. Plan, word and ad
        /// statuses use the 20s, 40s and 50s.
        /// </summary>
        Normal = 31,
        UnitPaused = 32,
        PlanPaused = 33,

        // 调用方使用的中文别名
        有效 = Normal,
        暂停 = UnitPaused,
        推广计划暂停 = PlanPaused
    }

    /// <summary>
    /// 关键词状态
    /// </summary>
    public enum BaiduWordStatus
    {
        /// <summary>
        /// 有效
        /// </summary>
        Normal = 41,

        /// <summary>
        /// 已暂停
        /// </summary>
        Paused = 42,

        /// <summary>
        /// 不宜推广
        /// </summary>
        NotSuitable = 43,

        /// <summary>
        /// 暂无展现—搜索无效
        /// </summary>
        InvalidSearch = 44,

        /// <summary>
        /// 暂无展现—待激活
        /// </summary>
        ToBeActivated = 45,

        /// <summary>
        /// 暂无展现—审核中
        /// </summary>
        Reviewing = 46,

        /// <summary>
        /// 暂无展现—搜索量较低
        /// </summary>
        LowSearchVolume = 47,

        /// <summary>
        /// 出价较低—部分时段搜索无效
        /// </summary>
        InvalidPartSearch = 48,

        /// <summary>
        /// 出价较低—PC展现无效
        /// </summary>
        InvalidPCSearch = 49,

        /// <summary>
        /// 出价较低—移动展现无效
        /// </summary>
        InvalidMobileSearch = 50,

        // 调用方使用的中文别名
        有效 = Normal,
        暂停 = Paused,
        不宜推广 = NotSuitable,
        搜索无效 = InvalidSearch,
        待激活 = ToBeActivated,
        审核中 = Reviewing,
        不宜推广加待激活 = LowSearchVolume,
        计算机搜索无效加待激活 = InvalidPartSearch,
        计算机搜索无效 = InvalidPCSearch,
        移动搜索无效 = InvalidMobileSearch
    }

    /// <summary>
    /// 关键词匹配类型
    /// </summary>
    public enum BaiduWordMatchType
    {
        /// <summary>
        /// 精确匹配
        /// </summary>
        ExactMatch = 1,

        /// <summary>
        /// 广泛匹配
        /// </summary>
        AbroadMatch = 2,

        /// <summary>
        /// 短语匹配-核心匹配
        /// </summary>
        PhraseCoreContainMatch =3,

        /// <summary>
        /// 短语匹配-同义包含匹配
        /// </summary>
        PhraseSynonymyContainMatch = 4,

        /// <summary>
        /// 短语匹配-精确包含匹配
        /// </summary>
        PhraseExactContainMatch = 5,

        // 调用方使用的别名：API 的 matchType 1 精确、3 广泛；matchType 2 时 phraseType 1 同义、2 精确、3 核心
        精确 = ExactMatch,
        广泛 = AbroadMatch,
        短语_核心包含 = PhraseCoreContainMatch,
        短语_同义包含 = PhraseSynonymyContainMatch,
        短语_精确包含 = PhraseExactContainMatch,
        Exact = ExactMatch,
        PhraseWord = AbroadMatch,
        PhrasePhrase1 = PhraseSynonymyContainMatch,
        PhrasePhrase2 = PhraseExactContainMatch,
        PhrasePhrase3 = PhraseCoreContainMatch
    }

    /// <summary>
    /// 创意状态
    /// </summary>
    public enum BaiduAdStatus
    {
        /// <summary>
        /// Values 51–56 follow the 50s range used for ad statuses.
        /// </summary>
        Eligible = 51,
        CreativePaused = 52,
        Disapproved = 53,
        ToBeActivated = 54,
        UnderReview = 55,
        InvalidPartSearch = 56,

        // 调用方使用的中文别名
        有效 = Eligible,
        暂停 = CreativePaused,
        不宜推广 = Disapproved,
        待激活 = ToBeActivated,
        审核中 = UnderReview,
        部分状态有效 = InvalidPartSearch
    }
    #endregion

    /// <summary>
    /// 账户预算类型
    /// </summary>
    public enum BaiduBudgetType
    {
        NoLimit = 0,
        ByDay = 1,
        ByWeek = 2,

        None = NoLimit,
        Day = ByDay,
        Week = ByWeek
    }
    /// <summary>
    /// 账户预算类型
    /// </summary>
    public enum QihuBudgetType
    {
        /// <summary>
        /// Uses the same values as BaiduBudgetType and SogouBudgetType.
        /// </summary>
        NoLimit = 0,
        ByDay = 1,
        ByWeek = 2
    }
     
    /// <summary>
    /// 关键词匹配类型
    /// </summary>
    public enum QihuWordMatchType
    {
        /// <summary>
        /// Member names are lowercase. Their text form, such as from ToString(), would differ if
        /// they were renamed.
        /// </summary>
        exact = 1,
        broad = 2,
        phrase = 3,

        // 调用方使用的别名
        精确 = exact,
        广泛 = broad,
        短语 = phrase,
        e = exact,
        b = broad,
        p = phrase
    }

    /// <summary>
    /// 计划显示类型
    /// </summary>
    public enum BaiduPlanShowType
    {
        /// <summary>
        /// 轮显
        /// </summary>
        Loop = 1,

        /// <summary>
        /// 优选
        /// </summary>
        Optimization = 2,

        // 调用方使用的中文别名
        轮替 = Loop,
        优选 = Optimization
    }

    /// <summary>
    /// 奇虎计划显示类型
    /// </summary>
    public enum QihuPlanShowType
    {
        /// <summary>
        /// 轮显
        /// </summary>
        Loop = 0,

        /// <summary>
        /// 优选
        /// </summary>
        Optimization = 1,

        // 调用方使用的中文别名
        轮替 = Loop,
        优选 = Optimization
    }

    /// <summary>
    /// 奇虎计划状态
    /// </summary>
    public enum QihuPlanStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 暂停
        /// </summary>
        Paused = 1,

        /// <summary>
        /// 账户预算超
        /// </summary>
        AccountBudgetHasRunOut = 2,

        /// <summary>
        /// 计划预算超
        /// </summary>
        PlanBudgetHasRunOut = 3,

        /// <summary>
        /// 计划过期
        /// </summary>
        PlanOutDate = 4,

        /// <summary>
        /// 计划不在推广期内
        /// </summary>
        PlanOutDateRange = 5,

        // 调用方使用的别名（中文为推广后台的状态文字）
        有效 = Normal,
        Effective = Normal,
        推广计划暂停 = Paused,
        Pause = Paused,
        帐户预算不足 = AccountBudgetHasRunOut,
        NoAccountBudget = AccountBudgetHasRunOut,
        推广计划预算不足 = PlanBudgetHasRunOut,
        NoPlanBudget = PlanBudgetHasRunOut,
        不在推广日期 = PlanOutDate,
        InValidDate = PlanOutDate,
        不在推广时段 = PlanOutDateRange,
        InValidSchedule = PlanOutDateRange
    }
    /// <summary>
    /// 奇虎单元状态
    /// </summary>
    public enum QihuUnitStatus
    {
        /// <summary>
        /// 推广中
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 单元暂停
        /// </summary>
        UnitPaused = 1,

        /// <summary>
        /// 计划暂停
        /// </summary>
        PlanPaused = 2,

        // 调用方使用的别名
        有效 = Normal,
        Effective = Normal,
        推广组暂停 = UnitPaused,
        推广计划暂停 = PlanPaused
    }
    /// <summary>
    /// 奇虎关键词状态
    /// </summary>
    public enum QihuWordStatus
    {
        /// <summary>
        /// 推广中
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 已暂停
        /// </summary>
        Paused = 1,

        /// <summary>
        /// 待审核
        /// </summary>
        ToBeReview = 2,

        /// <summary>
        /// 审核中
        /// </summary>
        Reviewing = 3,

        /// <summary>
        /// 审核未通过
        /// </summary>
        ReviewFailed = 4,

        /// <summary>
        /// 搜索无效
        /// </summary>
        InvalidSearch = 5,

        // 调用方使用的别名
        有效 = Normal,
        Valid = Normal,
        暂停 = Paused,
        待审核 = ToBeReview,
        Pending = ToBeReview,
        审核中 = Reviewing,
        审核拒绝 = ReviewFailed,
        Reject = ReviewFailed,
        搜索无效 = InvalidSearch,
        Invalid = InvalidSearch
    }

    /// <summary>
    /// 奇虎创意状态
    /// </summary>
    public enum QihuAdStatus
    {
        /// <summary>
        /// 可用
        /// </summary>
        Enable = 0,
        /// <summary>
        /// 暂停
        /// </summary>
        Pause = 1,
        /// <summary>
        /// 审核中
        /// </summary>
        Pending = 2,
        /// <summary>
        /// 未通过审核
        /// </summary>
        Reject = 3,
        /// <summary>
        /// 修改后重新提交，审核中
        /// </summary>
        UpdatePending = 4,

        // 调用方使用的别名
        有效 = Enable,
        Valid = Enable,
        暂停 = Pause,
        Paused = Pause,
        PauseByUser = Pause,
        待审核 = Pending,
        Checking = Pending,
        审核拒绝 = Reject,
        DisEnable = Reject,
        修改待审核 = UpdatePending,
        ModifyPending = UpdatePending
    }

    /// <summary>
    /// 奇虎账户状态
    /// </summary>
    public enum QihuUserStatus
    {
        /// <summary>
        /// 可用
        /// </summary>
        Open = 0,
        /// <summary>
        /// 关闭
        /// </summary>
        Close = 1
    }
     

    /// <summary>
    /// 搜狗子计划显示类型
    /// </summary>
    public enum SogouPlanShowType
    {
        /// <summary>
        /// 轮显
        /// </summary>
        Loop = 0,

        /// <summary>
        /// 优选
        /// </summary>
        Optimization = 1
    }
    /// <summary>
    /// 搜狗关键词匹配类型
    /// </summary>
    public enum SogouWordMatchType
    {
        /// <summary>
        /// 精准
        /// </summary>
        ExactMatch=1,

       /// <summary>
        /// 广泛
       /// </summary>
        AbroadMatch = 2,

       /// <summary>
        /// 短语核心
       /// </summary>
        PhraseCoreContainMatch = 3,

        /// <summary>
        /// 短语包含同义词
        /// </summary>
        PhraseSynonymyContainMatch = 4,

        /// <summary>
        /// 短语根据类别的内容
        /// </summary>
        PhraseExactContainMatch = 5
    }
    /// <summary>
    /// 搜狗账户预算类型
    /// </summary>
    public enum SogouBudgetType
    {
        /// <summary>
        /// Uses the same values as the Baidu and Qihu budget types.
        /// </summary>
        NoLimit=0,
        ByDay=1,
        ByWeek=2
    }
    /// <summary>
    /// 搜狗计划状态
    /// </summary>
    public enum SogouPlanStatus
    {
        /// <summary>
        /// 搜狗计划正常
        /// </summary>
        Normal = 21,

        /// <summary>
        /// 搜狗计划审核编辑中
        /// </summary>
        Pending = 22,

        /// <summary>
        /// 搜狗暂停
        /// </summary>
        Paused = 23,

        /// <summary>
        /// 搜狗计划的预算已下线
        /// </summary>
        PlanBudgetHasRunOut = 24,

        /// <summary>
        /// 搜狗账户的预算已下线
        /// </summary>
        AccountBudgetHasRunOut = 25
    }
    /// <summary>
    /// 搜狗单元状态
    /// </summary>
    public enum SogouUnitStatus
    {
        /// <summary>
        /// Uses the same 30s values as BaiduUnitStatus.
        /// </summary>
        Normal = 31,
        UnitPaused = 32,
        PlanPaused = 33
    }
    /// <summary>
    /// 搜狗关键词状态
    /// </summary>
    public enum SogouWordStatus
    {
        /// <summary>
        /// 有效
        /// </summary>
        Normal = 41,

        /// <summary>
        /// 已暂停
        /// </summary>
        Paused = 42,

        /// <summary>
        /// 不宜推广
        /// </summary>
        NotSuitable = 43,

        /// <summary>
        /// 暂无展现—搜索无效
        /// </summary>
        InvalidSearch = 44,

        /// <summary>
        /// 暂无展现—待激活
        /// </summary>
        ToBeActivated = 45,

        /// <summary>
        /// 暂无展现—审核中
        /// </summary>
        Reviewing = 46,

        /// <summary>
        /// 暂无展现—搜索量较低
        /// </summary>
        LowSearchVolume = 47,

        /// <summary>
        /// 出价较低—部分时段搜索无效
        /// </summary>
        InvalidPartSearch = 48,

        /// <summary>
        /// 出价较低—PC展现无效
        /// </summary>
        InvalidPCSearch = 49,

        /// <summary>
        /// 出价较低—移动展现无效
        /// </summary>
        InvalidMobileSearch = 50
    }
    /// <summary>
    /// 搜狗创意状态
    /// </summary>
    public enum SogouAdStatus
    {
        /// <summary>
        /// Uses the same 50s values as BaiduAdStatus.
        /// </summary>
        Eligible = 51,
        CreativePaused = 52,
        Disapproved = 53,
        ToBeActivated = 54,
        UnderReview = 55,
        InvalidPartSearch = 56
    }

    
}
