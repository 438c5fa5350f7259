using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Internal.Common.KeywordModel;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    public static class AutoBidWordCacheManager
    {
        static Dictionary<int, List<AutoBidKeyword>> dicTaskWords = new Dictionary<int, List<AutoBidKeyword>>();

        /// <summary>
        /// Guards every read and write of dicTaskWords, since Dictionary and List are not
        /// thread-safe on their own.
        /// </summary>
        static readonly object obj = new object();
        /// <summary>
        /// 获取任务的关键词
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public static List<AutoBidKeyword> GetTaskWords(int taskId)
        {
            var results = default(List<AutoBidKeyword>);
            lock (obj)
            {
                if (dicTaskWords.ContainsKey(taskId))
                    results = new List<AutoBidKeyword>(dicTaskWords[taskId]);
            }
            // A copy of the stored list taken under the lock, so words added or removed later do
            // not change it; it holds the same word objects as the cache. Null when the task has
            // no entry.
            return results;
        }
        /// <summary>
        /// 缓存任务的关键词
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="words"></param>
        public static void SetTaskWords(int taskId, List<AutoBidKeyword> words)
        {
            lock (obj)
            {
                // Null becomes an empty list only for a new task. An existing entry takes the
                // value as given.
                if (dicTaskWords.ContainsKey(taskId))
                    dicTaskWords[taskId] = words;
                else
                    dicTaskWords.Add(taskId, words == null ? new List<AutoBidKeyword>(0) : words);
            }
        }
        /// <summary>
        /// 添加词到缓存
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="words"></param>
        public static void AddWords(int taskId, List<AutoBidKeyword> words)
        {
            // Null or empty input does nothing and creates no entry.
            if (words != null && words.Any())
            {
                lock (obj)
                {
                    if (!dicTaskWords.ContainsKey(taskId))
                        dicTaskWords.Add(taskId, new List<AutoBidKeyword>());

                    // No duplicate check, so adding a keyword twice keeps both copies.
                    dicTaskWords[taskId].AddRange(words);
                }
            }
        }
        /// <summary>
        /// 减少词
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="words"></param>
        public static void RemoveWords(int taskId, List<AutoBidKeyword> words)
        {
            if (words != null && words.Any())
            {
                lock (obj)
                {
                    if (dicTaskWords.ContainsKey(taskId))
                    {
                        // Matches by KeywordId, so every cached copy with that id is removed.
                        dicTaskWords[taskId].RemoveAll(a => words.Any(w => w.KeywordId == a.KeywordId));
                    }
                }
            }
        }
        /// <summary>
        /// 更改计划下的词出价系数
        /// </summary>
        /// <param name="taskIds"></param>
        /// <param name="planId"></param>
        /// <param name="factor"></param>
        public static void UpdatePlanFactor(IEnumerable<int> taskIds, long planId, float factor)
        {
            if (taskIds != null && taskIds.Any())
            {
                lock (obj)
                {
                    foreach (int taskItem in taskIds)
                    {
                        if (dicTaskWords.ContainsKey(taskItem))
                            dicTaskWords[taskItem].ForEach(w =>
                            {
                                // Changes the cached keyword objects in place. Tasks without an
                                // entry are skipped.
                                if (w.Keyword.PlanID == planId)
                                    w.Keyword.MPriceFactor = factor;
                            });
                    }
                }
            }
        }
        /// <summary>
        /// 以任务为单位重置词
        /// </summary>
        /// <param name="taskIds"></param>
        public static void ResetWords(IEnumerable<int> taskIds)
        {
            if (taskIds != null && taskIds.Any())
            {
                lock (obj)
                {
                    foreach (int item in taskIds)
                        if (dicTaskWords.ContainsKey(item))
                        {
                            // Drops the whole entry, so GetTaskWords then returns null, not an
                            // empty list.
                            dicTaskWords.Remove(item);
                        }
                }
            }
        }
    }
}
