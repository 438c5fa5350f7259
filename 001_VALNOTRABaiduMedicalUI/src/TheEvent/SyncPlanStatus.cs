namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    /// <summary>
    /// 同步列表中一个计划的同步状态（SyncPlanData.StatusText 显示为 未同步/正在同步.../同步完成/同步失败）。
    /// </summary>
    public enum SyncPlanStatus
    {
        Ready,
        Syncing,
        Completed,
        Failed
    }
}
