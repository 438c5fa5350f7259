namespace VALNOTRA.Report.Model.VALNOTRAQihuModel
{
    /// <summary>
    /// 奇虎计划一天的推广时段：Hour 为 24 个小时的开关（1 推广，0 不推广）
    /// </summary>
    public class QihuSchedule
    {
        public Week Week { get; set; }
        public int[] Hour { get; set; }
    }

    /// <summary>
    /// 星期几 【1-7】，七 和 日 都是星期日
    /// </summary>
    public enum Week
    {
        一 = 1,
        二 = 2,
        三 = 3,
        四 = 4,
        五 = 5,
        六 = 6,
        七 = 7,
        日 = 7
    }
}
