/*
 * Holds pending rank requests grouped by TaskId and hands them out one at a time. Requests within
 * a task are served first-in first-out, and tasks take turns in round-robin order through
 * TaskIndex. Every method locks the dictionary itself, since three worker threads and the host's
 * callers use it at the same time. Task lists stay in the dictionary after they drain; only
 * CancelTask removes a key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// 排名请求池
    /// </summary>
    static class ApiRankRequestManager
    {
        /// <summary>
        /// 请求池--关键词及其详细信息集
        /// </summary>
        static Dictionary<int, List<ApiRankRequest>> dicRequests = new Dictionary<int, List<ApiRankRequest>>();

        /// <summary>
        /// 按任务添加到任务URL池
        /// </summary>
        /// <param name="request">要入池的项目</param>
        public static void PushRequest(ApiRankRequest request)
        {
            // The dictionary itself is the lock object, shared by every method in this class.
            lock (dicRequests)
            {
                if (!dicRequests.ContainsKey(request.TaskId))
                {
                    dicRequests.Add(request.TaskId, new List<ApiRankRequest>());
                }
                // Appending to the end gives FIFO order within a task. This includes retried
                // requests, which go behind the ones still waiting.
                dicRequests[request.TaskId].Add(request);
            }
        }

        /// <summary>
        /// 索引，记录上次取到的索引
        /// </summary>
        private static int TaskIndex = -1;

        /// <summary>
        /// 获得下一个请求
        /// </summary>
        /// <returns></returns>
        public static ApiRankRequest PopNextRequest()
        {
            // Example with tasks A and B: TaskIndex moves from -1 to 0 and serves A, then to 1 and
            // serves B, then to 2, which equals Count and wraps to 0, so A is served again.
            lock (dicRequests)
            {
                if (dicRequests.Count == 0)
                    return null;

                //任务被取消后索引可能越界，则从头开始
                if (TaskIndex >= dicRequests.Count)
                {
                    // This happens when CancelTask has removed keys since the last pop.
                    TaskIndex = -1;
                }

                // The pass stops when it comes back to the last task served, so each task is
                // checked at most once per call.
                int lastIndex = TaskIndex;

                do
                {
                    TaskIndex++;

                    //如果到了最大值，则从0开始
                    if (TaskIndex == dicRequests.Count)
                    {
                        // Positions follow the dictionary's current key order, which is read again
                        // on every step.
                        TaskIndex = 0;
                    }

                    //判断指定索引位置的任务流下的工作流是否可用
                    var taskId = dicRequests.Keys.ToArray()[TaskIndex];
                    if (dicRequests[taskId].Count > 0)
                    {
                        //返还当前排名抓取工作流
                        var req = dicRequests[taskId][0];
                        // The head of the list is removed, so the request is handed to exactly one
                        // worker.
                        dicRequests[taskId].RemoveAt(0);
                        return req;
                    }
                }
                while (TaskIndex != lastIndex && !(lastIndex == -1 && TaskIndex == dicRequests.Count - 1));

                // The loop ends without a result when every list is empty. Example with 3 tasks
                // and lastIndex 1: it checks positions 2, 0 and 1, then stops.
                return null;
            }
        }

        /// <summary>
        /// 得到当前待抓取的关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetLeftCount()
        {
            lock (dicRequests)
            {
                var leftCount = 0;
                foreach (var kvp in dicRequests)
                {
                    // The total covers all tasks, including emptied lists, which add zero.
                    leftCount = leftCount + kvp.Value.Count;
                }
                return leftCount;
            }
        }

        /// <summary>
        /// 取消任务
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public static int CancelTask(int taskId)
        {
            lock (dicRequests)
            {
                if (dicRequests.ContainsKey(taskId))
                {
                    int leftCount = dicRequests[taskId].Count;
                    // Removing the key also drops the requests still waiting, and their count is
                    // returned to the caller.
                    dicRequests.Remove(taskId);
                    return leftCount;
                }
                else
                {
                    // An unknown or already cancelled task reports nothing left.
                    return 0;
                }
            }
        }
    }
}
