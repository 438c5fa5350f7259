using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    /// <summary>
    /// 按账户缓存任务树上的竞价任务，供定时竞价（AutoRunTaskManager）在子线程上读取。
    /// </summary>
    public static class AutoBidTaskCacheManager
    {
        static Dictionary<long, List<AutoBidTask>> dicAccountTasks = new Dictionary<long, List<AutoBidTask>>();

        /// <summary>
        /// Guards every read and write of dicAccountTasks: the task tree changes it on the UI thread
        /// while the schedule thread reads it.
        /// </summary>
        static readonly object obj = new object();

        /// <summary>
        /// 添加任务到缓存
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="task"></param>
        public static void AddTask(long accountId, AutoBidTask task)
        {
            lock (obj)
            {
                if (!dicAccountTasks.ContainsKey(accountId))
                    dicAccountTasks.Add(accountId, new List<AutoBidTask>());

                dicAccountTasks[accountId].Add(task);
            }
        }

        /// <summary>
        /// 从缓存移除任务
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="task"></param>
        public static void RemoveTask(long accountId, AutoBidTask task)
        {
            lock (obj)
            {
                // Matches by Id, so every cached copy of the task is removed.
                if (dicAccountTasks.ContainsKey(accountId))
                    dicAccountTasks[accountId].RemoveAll(t => t.Id == task.Id);
            }
        }

        /// <summary>
        /// 获取所有账户的任务
        /// </summary>
        /// <returns>A new list, so the caller can walk it while tasks are added or removed.</returns>
        public static List<AutoBidTask> GetTask()
        {
            lock (obj)
            {
                return dicAccountTasks.Values.SelectMany(tasks => tasks).ToList();
            }
        }
    }
}
