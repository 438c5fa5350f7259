/*
 * Reads keyword rows for an account, plan or unit from a paged endpoint, and sends keyword bid,
 * match-type and pause-state changes. Each request is a form post built from userId plus the
 * call's own fields, sent through DoRetryFunction and checked with CheckResponseResult.
 * GetKeywords fetches page one itself, queues one thread-pool work item for each remaining page,
 * and then blocks on locker until the shared runningThreads count falls to zero. Each worker,
 * GetKeywordList, adds its page to the shared KeywordList under that lock before counting down.
 * The bid writers either send one post for a list of ids or, in the dictionary forms, one post per
 * keyword; the bulk form spreads this over five threads that drain the caller's dictionary.
 */
using VALNOTRA.Medical.Material.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Collections.Concurrent;

namespace VALNOTRA.Medical.Material
{
    /// <summary>
    /// 关键词队列处理器
    /// </summary>
    public class OnlineKeywordProvider : OnlineProviderBase
    {
        /// <summary>
        /// The number of page workers GetKeywords is still waiting on. It is set before any worker
        /// is queued and lowered only in GetKeywordList's finally, under locker.
        /// </summary>
        private int runningThreads;
        /// <summary>
        /// 关键词队列处理器
        /// </summary>
        /// <param name="httpCookie"></param>
        public OnlineKeywordProvider(string httpCookie)
            : base(httpCookie)
        {
        }

        /// <summary>
        /// Each GetKeywords call starts this list afresh, adds its pages to it and returns it.
        /// </summary>
        private List<KeywordProperty> KeywordList = new List<KeywordProperty>();
        /// <summary>
        /// Guards KeywordList and runningThreads between the workers and the waiting caller, and is
        /// the monitor that GetKeywordList pulses after each page.
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// 获取关键词
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="planId"></param>
        /// <param name="uniteId"></param>
        /// <returns></returns>
        public List<KeywordProperty> GetKeywords(string startTime, string endTime, string planId, string uniteId)
        {
            // The list is replaced rather than cleared, so a list returned by an earlier call
            // keeps its own contents.
            KeywordList = new List<KeywordProperty>();
            // Null or empty dates fall back to today's local date in yyyy-MM-dd form, and these
            // resolved values are the ones handed to the page workers.
            startTime = string.IsNullOrEmpty(startTime) ? DateTime.Now.ToString("yyyy-MM-dd") : startTime;
            endTime = string.IsNullOrEmpty(endTime) ? DateTime.Now.ToString("yyyy-MM-dd") : endTime;
            var postData = new Dictionary<string, string>();
            postData.Add("userId", userId);
            postData.Add("startTime", startTime);
            postData.Add("endTime", endTime);
            // The scope picks navLevel. A plan id alone gives plan, plan and unit ids together
            // give unit, and anything else, including a unit id without a plan id, gives user,
            // where neither id is sent.
            if (!string.IsNullOrEmpty(planId) && string.IsNullOrEmpty(uniteId))
            {
                postData.Add("navLevel", "plan");
                postData.Add("planId", planId);
            }
            else if (!string.IsNullOrEmpty(planId) && !string.IsNullOrEmpty(uniteId))
            {
                postData.Add("navLevel", "unit");
                postData.Add("planId", planId);
                postData.Add("unitId", uniteId);
            }
            else
            {
                postData.Add("navLevel", "user");
            }
            // The first request is always page 1 with 100 rows, and the page count below divides
            // by that same page size.
            postData.Add("page", "1");
            postData.Add("pageSize", "100");
            postData.Add("precise", "0");
            postData.Add("search", "");
            postData.Add("stat", "0");
            try
            {
                HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestKeywordUrl, postData));
                CheckResponseResult(response);
                JObject json = JObject.Parse(response);
                // total is read from data.total and only decides whether more pages are fetched.
                int total = int.Parse(json["data"]["total"].ToString());

                // Each entry of data.listData is mapped onto KeywordProperty through its
                // JsonProperty names; fields without an attribute, such as LinkUrl, are matched by
                // property name.
                IList<JToken> keywordList = (json["data"]["listData"].Children()).ToList();
                foreach (JToken item in keywordList)
                {
                    KeywordProperty keyword = JsonConvert.DeserializeObject<KeywordProperty>(item.ToString());
                    KeywordList.Add(keyword);
                }
                // Page one is already in KeywordList, so only pages 2 and up are queued.
                if (total > 100)
                {
                    #region
                    // Ceiling division: a total of 250 gives 2 + 1 = 3 pages, so 2 work items
                    // fetch pages 2 and 3. A total of 200 gives exactly 2 pages and one work item.
                    int num = total / 100 + (total % 100 == 0 ? 0 : 1);
                    // Set before queuing, so a worker that finishes early cannot decrement a count
                    // that has not been raised yet.
                    runningThreads = num - 1;
                    for (int i = 0; i < num - 1; i++)
                    {
                        // The page number is computed when the state array is built, so each item
                        // gets its own page. GetKeywordList indexes the array in this order: page,
                        // planId, unitId, startTime, endTime.
                        ThreadPool.QueueUserWorkItem(obj =>
                        {
                            // An exception escaping a thread-pool item ends the process, so it is
                            // swallowed here; GetKeywordList's finally still counts the page down.
                            try
                            {
                                GetKeywordList(obj as string[]);
                            }
                            catch
                            {
                            }
                        }, new string[] { (i + 2).ToString(), planId, uniteId, startTime, endTime });
                    }
                    // Monitor.Wait releases locker while blocked and takes it back on waking,
                    // which lets workers add their rows. The while loop rechecks the count after
                    // each pulse because one pulse stands for one finished page.
                    lock (locker)
                    {
                        while (runningThreads > 0)
                        {
                            Monitor.Wait(locker);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception exception)
            {
                // If HandleException returns, whatever rows were collected so far are returned.
                HandleException(exception);
            }

            // Rows from page one come first, and later pages follow in the order their workers
            // finished, not in page order.
            return KeywordList;
        }

        /// <summary>
        /// Fetches one later page for GetKeywords. It builds the same form as the first request,
        /// taking the page number from obj[0], and collects rows in a local list so the shared list
        /// is touched only once, under lock.
        /// </summary>
        private void GetKeywordList(string[] obj)
        {
            List<KeywordProperty> tempPlanList = new List<KeywordProperty>();
            // The caller has already resolved the dates, so this fallback only matters when this
            // method receives empty ones.
            string startTime = string.IsNullOrEmpty(obj[3]) ? DateTime.Now.ToString("yyyy-MM-dd") : obj[3];
            string endTime = string.IsNullOrEmpty(obj[4]) ? DateTime.Now.ToString("yyyy-MM-dd") : obj[4];
            var postData = new Dictionary<string, string>();
            postData.Add("userId", userId);
            postData.Add("startTime", startTime);
            postData.Add("endTime", endTime);
            if (!string.IsNullOrEmpty(obj[1]) && string.IsNullOrEmpty(obj[2]))
            {
                postData.Add("navLevel", "plan");
                postData.Add("planId", obj[1]);
            }
            else if (!string.IsNullOrEmpty(obj[1]) && !string.IsNullOrEmpty(obj[2]))
            {
                postData.Add("navLevel", "unit");
                postData.Add("planId", obj[1]);
                postData.Add("unitId", obj[2]);
            }
            else
            {
                postData.Add("navLevel", "user");
            }
            postData.Add("page", obj[0]);
            postData.Add("pageSize", "100");
            postData.Add("precise", "0");
            postData.Add("search", "");
            postData.Add("stat", "0");
            try
            {
                HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestKeywordUrl, postData));
                CheckResponseResult(response);
                JObject json = JObject.Parse(response);
                // Unlike the first page, total is not read here; only the rows are used.
                IList<JToken> keywordList = (json["data"]["listData"].Children()).ToList();
                foreach (JToken item in keywordList)
                {
                    KeywordProperty keyword = JsonConvert.DeserializeObject<KeywordProperty>(item.ToString());
                    tempPlanList.Add(keyword);
                }
            }
            catch (Exception exception)
            {
                // After an error, tempPlanList may be partial or empty, but the finally still adds
                // it and counts down, so a failed page does not leave the waiting caller one
                // short.
                HandleException(exception);
            }
            finally
            {
                // Adding, decrementing and pulsing all happen under locker. The waiter checks
                // runningThreads while holding the same lock, so it cannot miss the last pulse.
                lock (locker)
                {
                    KeywordList.AddRange(tempPlanList);
                    Interlocked.Decrement(ref runningThreads);
                    Monitor.Pulse(locker);
                }

            }
        }
        /// <summary>
        /// 更新关键词出价
        /// </summary>
        /// <param name="keywordID"></param>
        /// <param name="newBid"></param>
        /// <returns></returns>
        public KeyValuePair<long, string> UploadKeywordBid(long keywordID, decimal newBid)
        {
            // The default pair (0, null) means success; a non-zero status turns it into -1 with
            // the server's errorDesc.
            KeyValuePair<long, string> result = new KeyValuePair<long, string>();
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                postData.Add("bid", newBid.ToString());
                // The id is sent as winfoId, the same field that KeywordProperty.WinfoId is read
                // from.
                postData.Add("winfoId", keywordID.ToString());
                HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUploadPrice, postData));
                CheckResponseResult(response);
                JObject json = JObject.Parse(response);
                // status is read from the top level of the response, and any non-zero value is
                // reported through statusInfo.
                int status = int.Parse(json["status"].ToString());
                if (status != 0)
                {
                    OnlineResultStatusInfo info =
                        JsonConvert.DeserializeObject<OnlineResultStatusInfo>(json["statusInfo"].ToString());
                    result = new KeyValuePair<long, string>(-1, info.errorDesc);
                }
            }
            catch (Exception exception)
            {
                // If HandleException returns, the default pair is returned.
                HandleException(exception);
            }
            return result;
        }

        /// <summary>
        /// 批量更新关键词出价
        /// </summary>
        ///  <param name="keywordIds">关键词id集</param>
        /// <param name="newBid">新出价</param>
        /// <returns></returns>
        public KeyValuePair<long, string> UploadKeywordBid(List<string> keywordIds, decimal newBid)
        {
            // Same request as the single-id form, but every id in keywordIds gets the one bid in a
            // single post, so one status covers the whole batch.
            KeyValuePair<long, string> result = new KeyValuePair<long, string>();
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                postData.Add("bid", newBid.ToString());
                // Ids are joined with commas, so ["11","12"] becomes "11,12"; an empty list sends
                // an empty winfoId.
                postData.Add("winfoId", string.Join(",", keywordIds.ToArray()));
                HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUploadPrice, postData));
                CheckResponseResult(response);
                JObject json = JObject.Parse(response);
                int status = int.Parse(json["status"].ToString());
                if (status != 0)
                {
                    OnlineResultStatusInfo info =
                        JsonConvert.DeserializeObject<OnlineResultStatusInfo>(json["statusInfo"].ToString());
                    result = new KeyValuePair<long, string>(-1, info.errorDesc);
                }
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
            return result;
        }

        /// <summary>
        /// 批量更新关键词出价
        /// </summary>
        ///  <param name="keywordBids">关键词出价</param>
        /// <returns></returns>
        public IDictionary<long, string> UploadKeywordBid(IDictionary<long, float> keywordBids)
        {
            // Collects one entry per failed keyword: the server's errorDesc for a non-zero status,
            // or the exception text when the request or parsing throws. An empty result means
            // every post succeeded.
            Dictionary<long, string> errorList = new Dictionary<long, string>();
            object UploadLockObj = new object();
            bool isUploadProcessing = true;
            // Each pass takes the first remaining pair and removes it from the caller's
            // dictionary, so that dictionary is empty when the method returns. Because dictionary
            // keys are unique, errorList.Add never meets a duplicate.
            while (isUploadProcessing)
            {
                KeyValuePair<long, float> keywordBidPair = new KeyValuePair<long, float>();
                lock (UploadLockObj)
                {
                    if (keywordBids.Any())
                    {
                        keywordBidPair = keywordBids.First();
                        keywordBids.Remove(keywordBidPair.Key);
                    }
                    else
                    {
                        isUploadProcessing = false;
                    }
                }

                if (!isUploadProcessing)
                    break;
                // Unlike the other writers, failures here are caught and recorded per keyword
                // instead of going to HandleException, so one failing keyword does not stop the
                // rest.
                try
                {
                    var postData = new Dictionary<string, string>();
                    postData.Add("userId", userId);
                    postData.Add("bid", keywordBidPair.Value.ToString());
                    postData.Add("winfoId", keywordBidPair.Key.ToString());
                    HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                    var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUploadPrice, postData));
                    CheckResponseResult(response);
                    JObject json = JObject.Parse(response);
                    // A non-zero status is recorded in errorList with the server's message.
                    int status = int.Parse(json["status"].ToString());
                    if (status != 0)
                    {
                        OnlineResultStatusInfo info =
                            JsonConvert.DeserializeObject<OnlineResultStatusInfo>(json["statusInfo"].ToString());
                        errorList.Add(keywordBidPair.Key, info.errorDesc);
                    }
                }
                catch (Exception exception)
                {
                    errorList.Add(keywordBidPair.Key, exception.ToString());
                }
            }
            
            return errorList;

        }
			
		/// <summary>
        /// 修改匹配方式
        /// </summary>
        /// <param name="keywordIds"></param>
        /// <param name="matchType"></param>
        /// <returns></returns>
        public KeyValuePair<long, string> UpdateMatchType(List<string> keywordIds, int matchType)
        {
            // Sends one post that sets wmatch to matchType for all ids. The result follows the
            // same convention as UploadKeywordBid: (0, null) on success and (-1, errorDesc) on a
            // non-zero status.
            KeyValuePair<long, string> result = new KeyValuePair<long, string>();
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                postData.Add("wmatch", matchType.ToString());
                postData.Add("winfoId", string.Join(",", keywordIds.ToArray()));
                HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUpdateMatchtype, postData));
                CheckResponseResult(response);
                JObject json = JObject.Parse(response);
                int status = int.Parse(json["status"].ToString());
                if (status != 0)
                {
                    OnlineResultStatusInfo info =
                        JsonConvert.DeserializeObject<OnlineResultStatusInfo>(json["statusInfo"].ToString());
                    result = new KeyValuePair<long, string>(-1, info.errorDesc);
                }
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
            return result;
        }

        /// <summary>
        /// 修改关键词状态
        /// </summary>
        /// <param name="keywordIds"></param>
        /// <param name="WordStat"></param>
        /// <returns></returns>
        public KeyValuePair<long, string> UpdateWordStat(List<string> keywordIds, int WordStat)
        {
            KeyValuePair<long, string> result = new KeyValuePair<long, string>();
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                // WordStat is sent as pauseStat, the same field that KeywordProperty.PauseStatus
                // is read from.
                postData.Add("pauseStat", WordStat.ToString());
                postData.Add("winfoId", string.Join(",", keywordIds.ToArray()));
                HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUpdateWordStat, postData));
                CheckResponseResult(response);
                JObject json = JObject.Parse(response);
                int status = int.Parse(json["status"].ToString());
                if (status != 0)
                {
                    OnlineResultStatusInfo info =
                        JsonConvert.DeserializeObject<OnlineResultStatusInfo>(json["statusInfo"].ToString());
                    result = new KeyValuePair<long, string>(-1, info.errorDesc);
                }
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
            return result;
        }

        /// <summary>
        /// 批量更新关键词出价
        /// </summary>
        ///  <param name="keywordBids">关键词出价</param>
        /// <param name="errorList">出错的关键词</param>
        /// <returns></returns>
        public IDictionary<long, int> BulkUploadKeywordBid(IDictionary<long, decimal> keywordBids,
            out IDictionary<long, string> errorList)
        {
            // Five background threads share the work. Each loops taking and removing the first
            // pair from keywordBids under UploadLockObj, posts that one bid, and records failures
            // in errorListTemp under the same lock. Each thread sets its own ManualResetEvent once
            // the dictionary is empty, and WaitAll blocks until all five are set.
            Dictionary<long, int> result = new Dictionary<long, int>();
            Dictionary<long, string> errorListTemp = new Dictionary<long, string>();
            ManualResetEvent[] uploadHandles = new ManualResetEvent[5];
            List<Thread> uploadKeywordBidThreads = new List<Thread>();
            object UploadLockObj = new object();
            // threadNum must not exceed the five handles allocated above, or uploadHandles[index]
            // goes out of range.
            int threadNum = 5;
            for (int index = 0; index < threadNum; index++)
            {
                uploadHandles[index] = new ManualResetEvent(false);
            }
            for (int i = 0; i < threadNum; i++)
            {
                // The handle index arrives through Thread.Start's argument rather than the loop
                // variable, so each thread sets its own event.
                var thread = new Thread(delegate(object id)
                {
                    bool isUploadProcessing = true;
                    while (isUploadProcessing)
                    {
                        KeyValuePair<long, decimal> keywordBidPair = new KeyValuePair<long, decimal>();
                        // Taking and removing a pair under one lock keeps two threads from posting
                        // the same keyword.
                        lock (UploadLockObj)
                        {
                            if (keywordBids.Any())
                            {
                                keywordBidPair = keywordBids.First();
                                keywordBids.Remove(keywordBidPair.Key);
                            }
                            else
                            {
                                isUploadProcessing = false;
                            }
                        }

                        if (!isUploadProcessing)
                            break;
                        try
                        {
                            var postData = new Dictionary<string, string>();
                            postData.Add("userId", userId);
                            postData.Add("bid", keywordBidPair.Value.ToString());
                            postData.Add("winfoId", keywordBidPair.Key.ToString());
                            HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                            var response =
                                DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUploadPrice, postData));
                            // CheckResponseResult runs through ParseUpdateResult; if it throws,
                            // the catch below records that keyword with the exception text.
                            ParseUpdateResult(response);
                            JObject json = JObject.Parse(response);
                            int status = int.Parse(json["status"].ToString());
                            if (status != 0)
                            {
                                OnlineResultStatusInfo info =
                                    JsonConvert.DeserializeObject<OnlineResultStatusInfo>(json["statusInfo"].ToString());
                                // errorListTemp is a plain Dictionary, so writes from the five
                                // threads are serialized on the same lock used for taking work.
                                lock (UploadLockObj)
                                {
                                    errorListTemp.Add(keywordBidPair.Key, info.errorDesc);
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            lock (UploadLockObj)
                            {
                                errorListTemp.Add(keywordBidPair.Key, exception.ToString());
                            }
                        }
                    }
                    // Per-keyword errors are caught inside the loop, so a failed post does not
                    // stop a thread from reaching this Set.
                    uploadHandles[(int) id].Set();
                });
                // Background threads do not keep the process alive if it exits while uploads are
                // still running.
                thread.IsBackground = true;
                uploadKeywordBidThreads.Add(thread);
                thread.Start(i);
            }
            // Blocks the caller until all five threads have run out of work. errorList is assigned
            // only after that, so it is complete when returned.
            WaitHandle.WaitAll(uploadHandles);
            errorList = errorListTemp;
            return result;
        }

        /// <summary>
        /// Sends an update response through the base class's CheckResponseResult and does nothing
        /// else.
        /// </summary>
        void ParseUpdateResult(string result)
        {
            CheckResponseResult(result);
        }




    }
}
