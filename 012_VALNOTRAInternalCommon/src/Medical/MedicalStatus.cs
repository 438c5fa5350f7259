namespace VALNOTRA.Medical.Model
{
    /// <summary>
    /// 健康推广计划状态：值为 health.baidu.com 返回的 stat（1 启用，2 暂停）
    /// </summary>
    public enum MedicalPlanStatus
    {
        Normal = 1,
        Paused = 2,
        Pending = 3,
        BudgetExceeded = 4,
        Deleted = 5,
        Locked = 6,
        Other = 7,
    }

    /// <summary>
    /// 健康推广单元状态：值为 health.baidu.com 返回的 stat（1 启用，2 暂停）
    /// </summary>
    public enum MedicalUnitStatus
    {
        Enabled = 1,
        Paused = 2,
        BudgetExceeded = 3,
        Failed = 4,
        Deleted = 5,
        Locked = 6,
        Other = 7,
    }

    /// <summary>
    /// 健康关键词状态：值为 health.baidu.com 返回的 stat（1 为有效，不在此列）
    /// </summary>
    public enum MedicalWordStatus
    {
        Paused = 2,
        SystemPause = 3,
        WaitActivate = 4,
        OnCheck = 5,
        LowSearchVolume = 6,
        AUTHED = 7,
        AUTHING = 8,
        CHANGING = 9,
        CHANGE_FAILED = 10,
    }

    /// <summary>
    /// 健康关键词匹配方式：值为 health.baidu.com 的 wmatch（1 精确，2 短语，3 广泛）
    /// </summary>
    public enum MedicalWordMatchType
    {
        ExactMatch = 1,
        PhraseCore = 2,
        BroadlyMatch = 3,
    }
}
