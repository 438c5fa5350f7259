using System.Collections.Generic;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 竞价任务、任务关键词（含出价数据和排名）和竞价统计
    /// </summary>
    public interface ITaskDal
    {
        /// <summary>
        /// Only keywords already in the task are rewritten. A KeywordId the task does not have adds
        /// nothing.
        /// </summary>
        void UpdateKeywords(long accountId, int taskId, IEnumerable<AutoBidKeyword> keywords);

        void UpdateTaskAutoBidSchedule(AutoBidTask task);

        /// <summary>
        /// 新建任务，返回带新Id的任务
        /// </summary>
        AutoBidTask SaveTask(AutoBidTask task);

        IEnumerable<AutoBidTask> GetAllTasks(long accountId);

        /// <summary>
        /// 删除任务及其关键词库、日志库文件
        /// </summary>
        void DelTask(int taskId, long accountId);

        void UpdateTaskForbidKeywords(int taskId, string[] negativeKeywords, bool isForbidKeywordFilterEnabled, bool isShowForbidKeyword, bool isShowForbidKeywordRank);

        /// <summary>
        /// propertyName 为 TaskProperty 的名称（即列名）
        /// </summary>
        void UpdateTaskBaseProperty(int taskId, string propertyName, object value);

        void UpdateTaskAutoBigGroup(AutoBidTask task);

        /// <summary>
        /// Adding a KeywordId that is already in the task overwrites its stored data.
        /// </summary>
        void TaskAddKeyword(int taskId, long accountId, IEnumerable<AutoBidKeyword> keywords);

        void DeleteKeywords(long accountId, int taskId, IEnumerable<long> keywordIds);

        void UpdateReplaceKeyword(long accountId, int taskId, long keywordId, string replaceKeyword);

        IEnumerable<AutoBidKeyword> GetTaskKeyword(int taskId, long accountId);

        /// <summary>
        /// Only the position fields of the given device change. Status and the PC original price
        /// change for either device.
        /// </summary>
        void UpdateKeywordPositionInfo(long accountId, int taskId, IEnumerable<CurrentPositionInfo> positions, BidDevice deviceType);

        /// <summary>
        /// Appends, so earlier summaries stay.
        /// </summary>
        void SaveAutoBidSummary(long accountId, int taskId, IEnumerable<AutoBidSummary> summaries);

        IEnumerable<AutoBidSummary> GetTaskAutoBidSummary(long accountId, int taskId);
    }
}
