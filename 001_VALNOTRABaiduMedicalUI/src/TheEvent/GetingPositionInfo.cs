/*
 * Holds one account's automatic-bidding keywords in a PC and a mobile waiting pool, a PC and a
 * mobile completed pool, and a counter of outstanding words. Producers queue keywords with
 * PushWaitingWord. Workers take batches of up to five with PopFirstWaitingWord, which alternates
 * between devices, and hand finished words back through PushCompletedWord. A consumer drains each
 * completed pool with PopCompletedWord. The counter rises once for each device a new word is
 * queued for and falls once per completed push, so IsCompleted turns true when every queued
 * word-device pair has come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    /// <summary>
    /// 出价出价词厅，由于一个账户拆分，故出价词厅共用
    /// </summary>
    public class GetingPositionInfo
    {
        /// <summary>
        /// Only stores the account and task; the pools start empty and the outstanding counter
        /// starts at zero.
        /// </summary>
        public GetingPositionInfo(VALNOTRAAccountData account, AutoBidTask task)
        {
            this.Account = account;
            this.Task = task;
        }

        /// <summary>
        /// 账户信息
        /// </summary>
        public VALNOTRAAccountData Account { get; private set; }

        /// <summary>
        /// 任务信息
        /// 任务信息同时决定出价策略
        /// </summary>
        public AutoBidTask Task { get; private set; }

        #region Word Pool
        /// <summary>
        /// 所有词控制
        /// </summary>
        object wordLocker = new object();
        /// <summary>
        /// Waiting pools are taken from the front, so words leave in the order they were pushed;
        /// both lists are guarded by wordLocker.
        /// </summary>
        List<AutoBidKeyword> wordsSoursePc = new List<AutoBidKeyword>();
        List<AutoBidKeyword> wordsSourseMobile = new List<AutoBidKeyword>();
        /// <summary>
        /// 已经得到排名的词
        /// </summary>
        object completedWordLocker = new object();
        /// <summary>
        /// Completed pools are guarded by completedWordLocker and are replaced, not cleared, when
        /// popped.
        /// </summary>
        List<AutoBidKeyword> completedPcWordSourse = new List<AutoBidKeyword>();
        List<AutoBidKeyword> completedMobileWordSourse = new List<AutoBidKeyword>();
        

        /// <summary>
        /// 最后出池的程序
        /// </summary>
        BidDevice lastPopDevice = BidDevice.Mobile;

        /// <summary>
        /// 从待得排名池中拿出一个词进行出价
        /// </summary>
        /// <param name="Device"></param>
        /// <returns></returns>
        public List<AutoBidKeyword> PopFirstWaitingWord(out BidDevice device)
        {
            // 交差取出
            lock (wordLocker)
            {
                // lastPopDevice starts as Mobile, so the first successful pop takes PC words.
                if (lastPopDevice == BidDevice.Mobile && wordsSoursePc.Any())
                {
                    List<AutoBidKeyword> result = new List<AutoBidKeyword>();
                    // Takes at most five words from the front of the pool; a pool holding 3 yields
                    // a batch of 3 and is left empty.
                    for (int i = 1; i <= 5; i++)
                    {
                        if (wordsSoursePc.Count <= 0) break;
                        var tempWord = wordsSoursePc[0];
                        wordsSoursePc.RemoveAt(0);
                        result.Add(tempWord);
                    }
                    lastPopDevice = BidDevice.Computer;
                    device = lastPopDevice;
                    return result;
                }
                if (lastPopDevice == BidDevice.Computer && wordsSourseMobile.Any())
                {

                    List<AutoBidKeyword> result = new List<AutoBidKeyword>();
                    for (int i = 1; i <= 5; i++)
                    {
                        if (wordsSourseMobile.Count <= 0) break;
                        var tempWord = wordsSourseMobile[0];
                        wordsSourseMobile.RemoveAt(0);
                        result.Add(tempWord);
                    }
                    lastPopDevice = BidDevice.Mobile;
                    device = lastPopDevice;
                    return result;
                }
            }
            // Reached when the pool for the device due next is empty; flipping makes the next call
            // try the other device. Example: PC holds 7, mobile 0, last pop was Mobile. The first
            // call returns 5 PC words, the second flips back to Mobile and returns null, and the
            // third returns the last 2.
            if (lastPopDevice == BidDevice.Computer) lastPopDevice = BidDevice.Mobile;
            else lastPopDevice = BidDevice.Computer;
            // On an empty result the device is reported as Computer regardless, so callers must
            // test the list for null rather than rely on the device.
            device = BidDevice.Computer;
            return null;
        }

        /// <summary>
        /// 压入等待出价池
        /// </summary>
        /// <param name="word">关键词</param>
        /// <param name="device">设备类型</param>
        public void PushWaitingWord(AutoBidKeyword word, BidDevice device, bool isNewWord = true)
        {
            // Wraps the single word in an array so both overloads share one path and one lock.
            PushWaitingWord(new[] { word }, device,isNewWord);
        }
        /// <summary>
        /// 将某个词重新排位
        /// </summary>
        /// <param name="words"></param>
        /// <param name="device"></param>
        public void PushWaitingWord(IEnumerable<AutoBidKeyword> words, BidDevice device, bool isNewWord = true)
        {
            // Null or empty input changes nothing: no pool, status or counter update.
            if (words != null && words.Any())
            {
                lock (wordLocker)
                {
                    // 压入PC
                    if (device == BidDevice.Computer || device == BidDevice.Both)
                    {
                        wordsSoursePc.AddRange(words);
                        // Re-queued words (isNewWord false) keep their status and do not raise the
                        // counter, because they were already counted when first pushed.
                        if (isNewWord)
                        {
                            foreach (var t in words) t.BidData.Status = AutoBidKeywordStatus.WaitingInquire;
                            // With Both, the same words go into both pools and the counter rises
                            // twice, once per device, matching the two completed pushes expected
                            // for them.
                            lock (leftWordCountLocker) leftWordCount += words.Count();
                        }
                    }
                    // 压入无线
                    if (device == BidDevice.Mobile || device == BidDevice.Both)
                    {
                        wordsSourseMobile.AddRange(words);
                        if (isNewWord)
                        {
                            foreach (var t in words)
                                t.BidData.Status = AutoBidKeywordStatus.WaitingInquire;
                            lock (leftWordCountLocker) leftWordCount += words.Count();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 将已经处理后的词压入正在
        /// </summary>
        /// <param name="word"></param>
        /// <param name="device"></param>
        public void PushCompletedWord(AutoBidKeyword word, BidDevice device)
        {
            // Takes completedWordLocker before leftWordCountLocker, so the pool add and the
            // counter decrement happen together.
            lock (completedWordLocker)
            {
                lock (leftWordCountLocker)
                {
                    word.BidData.Status = AutoBidKeywordStatus.Success;
                    
                    // With Both, neither branch matches: the status becomes Success but no pool or
                    // counter changes.
                    if (device == BidDevice.Computer)
                    {
                        completedPcWordSourse.Add(word);
                        leftWordCount--;
                    }
                    if (device == BidDevice.Mobile)
                    {
                        completedMobileWordSourse.Add(word);
                        leftWordCount--;
                    }
                }
            }
        }
        /// <summary>
        /// 从已经完成的多个词
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public IEnumerable<AutoBidKeyword> PopCompletedWord(BidDevice device)
        {
            lock (completedWordLocker)
            {
                if (device == BidDevice.Computer)
                {
                    // Returns the existing list and installs a fresh one, so the caller gets every
                    // word completed since the last pop and later pushes go to the new list.
                    var returnValue = completedPcWordSourse;
                    completedPcWordSourse = new List<AutoBidKeyword>();
                    return returnValue;
                }
                if (device == BidDevice.Mobile)
                {
                    var returnValue = completedMobileWordSourse;
                    completedMobileWordSourse = new List<AutoBidKeyword>();
                    return returnValue;
                }
            }
            // Reached only for a device other than Computer or Mobile, such as Both.
            return null;
        }
        /// <summary>
        /// 剩余词量
        /// </summary>
        public int leftWordCount = 0;
        /// <summary>
        /// 控制剩余词量的锁
        /// </summary>
        private object leftWordCountLocker = new object();
        /// <summary>
        /// 是否已执行完毕
        /// 注意为了让取词序列，剩余词量逻辑上由 处理次数+剩余词数 = 词总数
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                bool result;
                // Reads the counter under the same lock the push methods use when they change it.
                lock (leftWordCountLocker) result = leftWordCount == 0;
                return  result;
            }
        }

      
        #endregion
    }

}
