/*
 * Keeps a sliding window of one token's recent request outcomes and uses it to scale the token's
 * call interval. AddOneRequestResult must run before GetNewIntervalTime, because the latter reads
 * the newest entry; ApiTokenInfo.SetRequestOnce calls them in that order. A failure multiplies the
 * interval by 1.5, and two successes in a row multiply it by 0.98. The result is always kept
 * within 3000 to 70000 ms. Each instance locks its own object, so separate tokens do not block
 * each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// 请求历史记录
    /// </summary>
    public class RequestHistory
    {
        /// <summary>
        /// Entries older than 3 minutes are pruned on each add.
        /// </summary>
        private static readonly int MaxHistoryStayMinitues = 3;
        private static readonly int AdjustDependMinitues = 1;

        /// <summary>
        /// This is the number of most recent outcomes that must all be successes before the
        /// interval shrinks.
        /// </summary>
        private static readonly int ReduceByContinueSuccessCount = 2;

        private static readonly int ReduceTime = 500;

        private static readonly int IncreaseByContinueFailedCount = 1;

        private static readonly int IncreaseTime = 1000;

        /// <summary>
        /// These limits bound the interval in milliseconds after every adjustment.
        /// </summary>
        private static readonly int MinIntervalTime = 3000;

        private static readonly int MaxIntervalTime = 70000;

        List<HistoryItem> _history = new List<HistoryItem>();

        object locker = new object();

        /// <summary>
        /// 添加一次请求结果记录
        /// </summary>
        /// <param name="isSuccess"></param>
        public void AddOneRequestResult(bool isSuccess)
        {
            lock (locker)
            {
                DateTime now = DateTime.Now;
                _history.Add(new HistoryItem(now, isSuccess));
                // The list is replaced by a filtered copy, so it holds only the last 3 minutes,
                // counted from this add.
                _history = _history
                    .Where(h => h.RequestTime >= now.AddMinutes(-MaxHistoryStayMinitues))
                    .ToList();
            }
        }

        /// <summary>
        /// 获得新的Interval
        /// </summary>
        /// <param name="currentIntervalTime"></param>
        /// <returns></returns>
        public int GetNewIntervalTime(int currentIntervalTime)
        {
            lock (locker)
            {
                DateTime now = DateTime.Now;
                // Last() throws on an empty list, which is why a result must be added first.
                var latestRequestResult = _history.Last();
                if (latestRequestResult.IsSuccess)
                {
                    var cacheHistory = _history;
                    // With a single entry, even a success leaves the interval unchanged, apart
                    // from the clamp below.
                    if (cacheHistory.Count >= ReduceByContinueSuccessCount)
                    {
                        if (cacheHistory.Skip(cacheHistory.Count - ReduceByContinueSuccessCount)
                                    .All(h => h.IsSuccess))
                        {
                            // Example: 8000 × 0.98 = 7840. The cast truncates, so 3059 × 0.98 =
                            // 2997.82 becomes 2997.
                            currentIntervalTime = (int)(currentIntervalTime * 0.98);
                        }
                    }
                }
                else
                {
                    // Example: 8000 rises to 12000, then 18000, 27000, 40500 and 60750. The next
                    // failure gives 91125, which is capped to 70000.
                    currentIntervalTime = (int)(currentIntervalTime * 1.5);
                }

                //校正增加和减少的上下限
                if (currentIntervalTime > MaxIntervalTime)
                {
                    currentIntervalTime = MaxIntervalTime;
                }
                if (currentIntervalTime < MinIntervalTime)
                {
                    // Example: 3060 × 0.98 = 2998.8 truncates to 2998 and is raised to 3000.
                    currentIntervalTime = MinIntervalTime;
                }
                return currentIntervalTime;
            }
        }
    }

    /// <summary>
    /// 请求历史记录项
    /// </summary>
    class HistoryItem
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="isSuccess"></param>
        public HistoryItem(DateTime dt, bool isSuccess)
        {
            this.RequestTime = dt;
            this.IsSuccess = isSuccess;
        }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime RequestTime { get; private set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess { get; private set; }
    }
}
