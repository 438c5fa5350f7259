using System.Collections.Generic;
using VALNOTRA.Internal.Common.KeywordModel;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 竞价日志（每个任务一个日志库）
    /// </summary>
    public interface ITaskLogDal
    {
        /// <summary>
        /// Appends the logs to the task's own log file.
        /// </summary>
        void SaveAutoBidLog(long accountId, int taskId, IEnumerable<AutoBidLog> autoBidLogs);
    }
}
