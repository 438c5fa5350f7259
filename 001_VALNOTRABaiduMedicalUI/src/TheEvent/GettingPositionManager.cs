/*
 * Looks up the current PC and mobile positions of a bid task's keywords through the shared
 * GettingPositionCrawler and reports the results in batches. RefreshPosiiton gives each new word a
 * retry counter of zero per task and device, queues it in the task's GetingPositionInfo, and makes
 * sure two background loops are running. The lookup loop takes batches from the tasks in turn,
 * only while the number of words in flight is within a configured cap, and passes them to the
 * crawler. The crawler's completion events lower that count and then either queue a failed or busy
 * word again or move it to the task's completed list. The update loop checks every second for
 * completed words per task and device and raises the chunk and task-completed events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Internal.Common;
using VALNOTRA.Common;
using System.Threading;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.BaiduApiRank.Service;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    /// <summary>
    /// 获取排名工具管理器
    /// </summary>
    public sealed class GettingPositionManager
    {
        #region 单实例
        /// <summary>
        /// 单实例，静态只读且需立即实例化
        /// </summary>
        private static readonly GettingPositionManager _instance = new GettingPositionManager();

        /// <summary>
        /// 获取排名工具管理器
        /// </summary>
        public static GettingPositionManager Instance { get { return _instance; } }
        #endregion

        #region 自定义事件
        /// <summary>
        /// 刷新排名完成，传出的参数为任务
        /// </summary>
        public event Action<AutoBidTask> RefreshPositionCompleted;

        /// <summary>
        /// 刷新排名信息
        /// 当某任务的一批词刷新完成时回调，因为刷新流程中的每一批词是一批一批处理，所以会多次回调，回调的参数为任务，刷新的词，排名设备
        /// </summary>
        public event Action<AutoBidTask, IEnumerable<AutoBidKeyword>, BidDevice> RefreshChunkCompleted;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public GettingPositionManager()
        {
            // Each manager that is constructed subscribes here; Instance builds one such manager
            // when the class is first used, so results from the crawler singleton come back to it.
            GettingPositionCrawler.Instance.CrawlAsyncCompleted += Instance_CrawlAsyncCompleted;
            GettingPositionCrawler.Instance.ApiAsyncCompleted += Instance_ApiAsyncCompleted;
        }

        /// <summary>
        /// Handles one word from the crawler. Example with GetPositionTryTimes = 3: a word that
        /// keeps failing raises its counter from 0 to 1 and then to 2, and is queued again each
        /// time; on the third failure the counter reaches 3, which is not below 3, so the word goes
        /// to the completed list with its failure value kept.
        /// </summary>
        private void Instance_CrawlAsyncCompleted(GetingPositionInfo info, AutoBidKeyword word, BidDevice device)
        {
            // The word leaves the running count before the retry decision, so a word that is
            // queued again is only counted once more when GetNextKeyword hands it out.
            lock (runningCountLocker)
            {
                currentRunningWordCount--;
            }

            lock (timesLocker)
            {
                if (device == BidDevice.PC)
                {
                    // The counter indexed here must exist already; RefreshPosiiton creates it for
                    // every word it queues. The position is set back to 0 before the word is
                    // queued again, so this attempt's failure value does not stay on the word.
                    if (word.PcCurrentPosition == PositionValue.GetFailed || word.PcCurrentPosition == PositionValue.VisitBusy)
                    {
                        dicGetPcPositionTimes[info.Task.Id][word.KeywordId]++;
                        if (dicGetPcPositionTimes[info.Task.Id][word.KeywordId] < CommonConfigManager.InternalConfig.GetPositionTryTimes)
                        {
                            word.PcCurrentPosition = 0;
                            info.PushWaitingWord(word, device, false);
                            return;
                        }
                    }
                }
                if (device == BidDevice.MOBILE)
                {
                    if (word.MoblieCurrentPosition == PositionValue.GetFailed || word.MoblieCurrentPosition == PositionValue.VisitBusy)
                    {
                        dicGetMobilePositionTimes[info.Task.Id][word.KeywordId]++;
                        if (dicGetMobilePositionTimes[info.Task.Id][word.KeywordId] < CommonConfigManager.InternalConfig.GetPositionTryTimes)
                        {
                            word.MoblieCurrentPosition = 0;
                            info.PushWaitingWord(word, device, false);
                            return;
                        }
                    }
                }

                // Removing the counter closes the word's cycle. While a counter exists,
                // RefreshPosiiton skips that keyword as already pending, and once it is removed
                // the keyword can be registered again.
                if (device == BidDevice.PC)
                {
                    dicGetPcPositionTimes[info.Task.Id].Remove(word.KeywordId);
                }
                else if (device == BidDevice.MOBILE)
                {
                    dicGetMobilePositionTimes[info.Task.Id].Remove(word.KeywordId);
                }

                // Completed words stay in the task's info until the update loop pops them and
                // raises the events.
                info.PushCompletedWord(word, device);
            }
        }

        /// <summary>
        /// This is the batch version of the handler above. info1 is used only for its task id, and
        /// the GetingPositionInfo currently stored for that id receives the words.
        /// </summary>
        private void Instance_ApiAsyncCompleted(ApiRankRequest rankInfo, GetingPositionInfo info1, List<AutoBidKeyword> keywords, BidDevice device)
        {
            lock (timesLocker)
            {
                GetingPositionInfo info = null;
                // The batch's words leave the running count whether or not the task is still tracked.
                lock (runningCountLocker)
                {
                    currentRunningWordCount -= keywords.Count;
                }
                lock (infoLocker)
                {
                    // The task is no longer tracked, so the batch's results are dropped.
                    if (!dicGettingPositionInfo.Keys.Contains(info1.Task.Id))
                    {
                        return;
                    }
                    info = dicGettingPositionInfo[info1.Task.Id];
                }
                lock (timesLocker)
                {
                    // Each word in the batch goes through the same retry rule as in the
                    // single-word handler; continue takes the place of return so that the rest of
                    // the batch is still processed.
                    foreach (var word in keywords)
                    {
                        if (device == BidDevice.PC)
                        {
                            if (word.PcCurrentPosition == PositionValue.GetFailed || word.PcCurrentPosition == PositionValue.VisitBusy)
                            {
                                dicGetPcPositionTimes[info.Task.Id][word.KeywordId]++;
                                if (dicGetPcPositionTimes[info.Task.Id][word.KeywordId] < CommonConfigManager.InternalConfig.GetPositionTryTimes)
                                {
                                    word.PcCurrentPosition = 0;
                                    info.PushWaitingWord(word, device, false);
                                    continue;
                                }
                            }
                        }
                        if (device == BidDevice.MOBILE)
                        {
                            if (word.MoblieCurrentPosition == PositionValue.GetFailed || word.MoblieCurrentPosition == PositionValue.VisitBusy)
                            {
                                dicGetMobilePositionTimes[info.Task.Id][word.KeywordId]++;
                                if (dicGetMobilePositionTimes[info.Task.Id][word.KeywordId] < CommonConfigManager.InternalConfig.GetPositionTryTimes)
                                {
                                    word.MoblieCurrentPosition = 0;
                                    info.PushWaitingWord(word, device, false);
                                    continue;
                                }
                            }
                        }
                        if (device == BidDevice.PC)
                        {
                            dicGetPcPositionTimes[info.Task.Id].Remove(word.KeywordId);
                        }
                        else if (device == BidDevice.MOBILE)
                        {
                            dicGetMobilePositionTimes[info.Task.Id].Remove(word.KeywordId);
                        }
                        info.PushCompletedWord(word, device);
                    }
                }
            }
        }

        /// <summary>
        /// 重试次数字典的锁
        /// </summary>
        private object timesLocker = new object();

        /// <summary>
        /// 存放每个关键词的重试次数, key1为任务ID，key2 = 词ID value=重试失败次数
        /// </summary>
        private Dictionary<int, Dictionary<long, int>> dicGetPcPositionTimes = new Dictionary<int, Dictionary<long, int>>();

        /// <summary>
        /// 存放每个关键词的重试次数, key1为任务ID，key2 = 词ID value=重试失败次数
        /// </summary>
        private Dictionary<int, Dictionary<long, int>> dicGetMobilePositionTimes = new Dictionary<int, Dictionary<long, int>>();

        /// <summary>
        /// 正在刷新队列排名任务的信息
        /// </summary>
        private object infoLocker = new object();
        /// <summary>
        /// This dictionary is keyed by task id and filled in RefreshPosiiton. Both background loops
        /// use ElementAt to pick entries by their position in Values.
        /// </summary>
        private Dictionary<int, GetingPositionInfo> dicGettingPositionInfo = new Dictionary<int, GetingPositionInfo>();

        /// <summary>
        /// 获取任务
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="task">要获取其词的排名的任务</param>
        /// <param name="words">要获取其排名的词</param>
        /// <param name="device">排名设备</param>
        public void RefreshPosiiton(VALNOTRAAccountData account, AutoBidTask task, IEnumerable<AutoBidKeyword> words, BidDevice device)
        {
            // 全部：电脑端和移动端的排名各取一次
            if (device == BidDevice.All)
            {
                // PC and mobile keep separate counter dictionaries, so the same word can be
                // pending for both devices at once.
                RefreshPosiiton(account, task, words, BidDevice.PC);
                RefreshPosiiton(account, task, words, BidDevice.MOBILE);
                return;
            }
            lock (infoLocker)
            {
                // Only words with no counter yet for this task and device end up here. Example: if
                // words A and B are passed while A is still pending, only B is queued.
                List<AutoBidKeyword> newWords = new List<AutoBidKeyword>();
                lock (timesLocker)
                {
                    if (device == BidDevice.PC)
                    {
                        //刷新任务不存在于任务重试次数的字典中
                        if (!dicGetPcPositionTimes.ContainsKey(task.Id))
                        {
                            dicGetPcPositionTimes.Add(task.Id, new Dictionary<long, int>());
                        }

                        // When the same keyword id appears twice in words, only its first
                        // occurrence is added, because the counter exists by the time the second
                        // one is checked.
                        foreach (var word in words)
                        {
                            if (!dicGetPcPositionTimes[task.Id].ContainsKey(word.KeywordId))
                            {
                                dicGetPcPositionTimes[task.Id].Add(word.KeywordId, 0);
                                newWords.Add(word);
                            }
                        }
                    }
                    else if (device == BidDevice.MOBILE)
                    {
                        //刷新任务不存在于任务重试次数的字典中
                        if (!dicGetMobilePositionTimes.ContainsKey(task.Id))
                        {
                            dicGetMobilePositionTimes.Add(task.Id, new Dictionary<long, int>());
                        }
                        foreach (var word in words)
                        {
                            if (!dicGetMobilePositionTimes[task.Id].ContainsKey(word.KeywordId))
                            {
                                dicGetMobilePositionTimes[task.Id].Add(word.KeywordId, 0);
                                newWords.Add(word);
                            }
                        }
                    }
                }
                // If every word was already pending, the call returns before starting the threads,
                // because nothing new was queued.
                if (newWords.Count == 0)
                {
                    return;
                }
                if (dicGettingPositionInfo.ContainsKey(task.Id))
                {
                    dicGettingPositionInfo[task.Id].PushWaitingWord(newWords, device, true);
                }
                else
                {
                    GetingPositionInfo info = new GetingPositionInfo(account, task);
                    info.PushWaitingWord(newWords, device, true);
                    dicGettingPositionInfo.Add(task.Id, info);
                }
            }
            // The threads are started after the lock has been released. Each Run method starts a
            // new thread only when the current one is missing or not Running, so repeated calls do
            // not add more loops.
            RunGettingPosition();
            RunUpdateWords();
        }

        /// <summary>
        /// 获取排名线程
        /// </summary>
        private CustomThread gettingPositonThread;

        /// <summary>
        /// 正在获取排名的词数量
        /// </summary>
        private int currentRunningWordCount = 0;
        private object runningCountLocker = new object();


        /// <summary>
        /// 运行获取排名
        /// </summary>
        private void RunGettingPosition()
        {
            if (gettingPositonThread == null || gettingPositonThread.Status != CustomThreadStatus.Running)
            {
                // The loop has no exit of its own. GetNextKeyword blocks until a batch is
                // available, and the crawler call returns without waiting, so a new batch is taken
                // as soon as the cap allows it.
                gettingPositonThread = CustomThread.Start("geting position", () =>
                {
                    while (true)
                    {
                        GetingPositionInfo info; BidDevice bidDevice;
                        var wordToGet = GetNextKeyword(out info, out bidDevice);
                        GetPosition(info, wordToGet, bidDevice);
                    }
                }, r => { });
            }
        }

        /// <summary>
        /// lastTaskIndex keeps its value between calls, so each scan starts at the task after the
        /// one served last. This spreads the lookups across tasks instead of draining one task
        /// first.
        /// </summary>
        private int lastTaskIndex = -1;
        private int taskCount = -1;
        /// <summary>
        /// 获取下一个待排名的关键词
        /// </summary>
        /// <param name="info">任务相关的信息</param>
        private List<AutoBidKeyword> GetNextKeyword(out GetingPositionInfo info, out BidDevice bidDevice)
        {
            while (true)
            {
                lock (infoLocker)
                {
                    taskCount = dicGettingPositionInfo.Count;
                }
                // The cap is checked before a batch is added, so the running count can go over
                // MaxGetPositionWordsCount by up to one batch. With a cap of 100 and exactly 100
                // words in flight, one more batch is still taken.
                if (taskCount > 0 && currentRunningWordCount <= CommonConfigManager.InternalConfig.MaxGetPositionWordsCount)
                {
                    // Example with 3 tasks and lastTaskIndex = 1: the scan starts at 2 and checks
                    // 2, 0 and 1, stopping when the index wraps back to 2. If task 0 gives a
                    // batch, lastTaskIndex becomes 0.
                    lastTaskIndex++;
                    if (lastTaskIndex >= taskCount)
                    {
                        lastTaskIndex = 0;
                    }
                    int taskIndex = lastTaskIndex;
                    do
                    {
                        lock (infoLocker)
                        {
                            info = dicGettingPositionInfo.Values.ElementAt(taskIndex);
                        }
                        // The info decides which device the batch is for. A null or empty result
                        // means this task has nothing waiting, so the scan moves to the next task.
                        var wordToGet = info.PopFirstWaitingWord(out bidDevice);
                        if (wordToGet != null && wordToGet.Any())
                        {
                            lastTaskIndex = taskIndex;
                            lock (runningCountLocker)
                            {
                                // The whole batch is counted here and taken off again by the
                                // completion handlers: one word at a time for crawled results, and
                                // keywords.Count words for API results.
                                currentRunningWordCount += wordToGet.Count;
                            }
                            return wordToGet;
                        }
                        taskIndex++;
                        if (taskIndex >= taskCount)
                        {
                            taskIndex = 0;
                        }
                    } while (taskIndex != lastTaskIndex);
                }
                // The loop waits one second when there are no tasks, the cap has been reached, or
                // a full scan found no waiting words.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 使用API获取排名
        /// </summary>
        /// <param name="info">任务信息</param>
        /// <param name="words">要获取排名的词</param>
        private void GetPosition(GetingPositionInfo info, List<AutoBidKeyword> words, BidDevice bidDevice)
        {
            // The call does not wait for results. They come back through CrawlAsyncCompleted or
            // ApiAsyncCompleted, which the constructor subscribed to.
            GettingPositionCrawler.Instance.AsyncGetPosition(info, words, bidDevice);
        }

        /// <summary>
        /// 中止线程
        /// </summary>
        public void Cancel()
        {
            // Only the lookup thread is cancelled here. A later RefreshPosiiton goes through
            // RunGettingPosition's status check, which can start a new lookup thread.
            if (gettingPositonThread != null)
            {
                gettingPositonThread.Cancel();
            }
        }

        /// <summary>
        /// 运行遍历更新词
        /// </summary>
        private void RunUpdateWords()
        {
            if (updatingPositonThread == null || updatingPositonThread.Status != CustomThreadStatus.Running)
            {
                updatingPositonThread = CustomThread.Start("updating position", () =>
                {
                    while (true)
                    {
                        // Completed words are collected once a second, so the events come up to
                        // about a second after a result arrives.
                        Thread.Sleep(1000);
                        lock (infoLocker)
                        {
                            taskCount = dicGettingPositionInfo.Count;
                        }
                        if (taskCount > 0)
                        {
                            // The loop uses the task count read just above and fetches each entry
                            // by its index under the lock, so the dictionary is not held locked
                            // while events are raised.
                            for (int taskIndex = 0; taskIndex < taskCount; taskIndex++)
                            {
                                GetingPositionInfo info=null;
                                lock (infoLocker)
                                {
                                    info = dicGettingPositionInfo.Values.ElementAt(taskIndex);
                                }
                                UpdateWords(info, BidDevice.PC);
                                UpdateWords(info, BidDevice.MOBILE);
                            }
                        }
                    }
                }, r => { });
            }
        }
        /// <summary>
        /// 更新已经获取到的词
        /// </summary>
        /// <param name="info">任务排名信息</param>
        /// <param name="device">要更新的设备排名</param>
        private void UpdateWords(GetingPositionInfo info, BidDevice device)
        {
            // Popping takes the completed words for this device off the info, so each batch is
            // reported only once.
            var words = info.PopCompletedWord(device);
            if (words != null && words.Any())
            {
                // IsCompleted is checked only after words were popped, so a task with nothing new
                // to pop raises no event in this call. When the task is complete, the last chunk
                // is reported before the task-completed event, so subscribers receive every chunk
                // first.
                if (info.IsCompleted)
                {
                    if (RefreshChunkCompleted != null)
                    {
                        RefreshChunkCompleted(info.Task, words, device);
                    }
                    if (RefreshPositionCompleted != null)
                    {
                        RefreshPositionCompleted(info.Task);
                    }
                }
                else if (RefreshChunkCompleted != null)
                {
                    RefreshChunkCompleted(info.Task, words, device);
                }
            } 
        }

        /// <summary>
        /// 遍历更新的线程
        /// </summary>
        private CustomThread updatingPositonThread;
    }
}
