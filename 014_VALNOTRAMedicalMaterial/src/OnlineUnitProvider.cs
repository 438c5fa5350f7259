/*
 * Loads units from the remote service, both as a paged list for the account or one plan and as
 * details for given ids. GetUnits fetches page 1 on the calling thread, queues one thread-pool
 * work item for each remaining page and blocks until all of them finish. Each worker runs
 * GetUnitList, which appends its rows to the shared UnitList under locker, decrements
 * runningThreads and pulses the waiting caller. GetUnitInfo requests each unit id in turn and
 * collects the ids reported as not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using VALNOTRA.Medical.Material.Entity;

namespace VALNOTRA.Medical.Material
{
    public class OnlineUnitProvider : OnlineProviderBase
    {
        /// <summary>
        /// Count of pages still being fetched by workers; GetUnits sets it before queueing and
        /// waits until it reaches zero.
        /// </summary>
        private int runningThreads;
        /// <summary>
        /// Replaced at the start of each GetUnits call and returned from it; two GetUnits calls
        /// running at once on one instance would share this list and runningThreads.
        /// </summary>
        List<UnitProperty> UnitList = new List<UnitProperty>();
        private object locker = new object();

        public OnlineUnitProvider(string httpCookie)
            : base(httpCookie)
        {
        }

        /// <summary>
        /// 获取单元列表
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="planId"></param>
        /// <returns></returns>
        public List<UnitProperty> GetUnits(string startTime, string endTime, string planId)
        {
            WaitCallback method = null;
            UnitList = new List<UnitProperty>();
            try
            {
                var postData = new Dictionary<string, string>();

                postData.Add("userId", userId);
                postData.Add("startTime", startTime);
                postData.Add("endTime", endTime);
                // An empty planId lists units for the whole account; otherwise only that plan's
                // units are listed.
                if (!string.IsNullOrEmpty(planId))
                {
                    postData.Add("navLevel", "plan");
                    postData.Add("planId", planId);
                }
                else
                {
                    postData.Add("navLevel", "user");
                }
                postData.Add("page", "1");
                postData.Add("pageSize", "100");
                postData.Add("precise", "0");
                postData.Add("search", "");
                postData.Add("stat", "0");

                var webUtility = new HttpWebUtility(userId, requestedCookie);
                string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUnitUrl, postData));
                CheckResponseResult(result);//检查返回结果
                JObject obj = JObject.Parse(result);
                List<JToken> list = obj["data"]["listData"].Children().ToList();

                foreach (JToken child in list)
                {
                    UnitProperty unit = JsonConvert.DeserializeObject<UnitProperty>(child.ToString());
                    UnitList.Add(unit);
                }
                int count = int.Parse(obj["data"]["total"].ToString());
                if (count > 100)
                {
                    int pageCount = count / 100 + (count % 100 == 0 ? 0 : 1);
                    // Set before any work item is queued, so a worker that finishes early cannot
                    // bring the count to zero while pages are still waiting. Example: a total of
                    // 350 gives 4 pages, runningThreads 3 and work items for pages 2, 3 and 4.
                    runningThreads = pageCount - 1;
                    for (int i = 0; i < pageCount - 1; i++)
                    {
                        // The callback is created once and reused for every page; only the state
                        // array differs.
                        if (method == null)
                        {
                            method = new WaitCallback((k) =>
                            {
                                try
                                {
                                    // The empty catch swallows the rethrown exception, so a failed
                                    // page drops its rows without failing GetUnits;
                                    // HandleException has already logged it.
                                    GetUnitList(k as string[]);
                                }
                                catch
                                {

                                }
                            });
                        }
                        // GetUnitList reads this array by index in the order page, planId,
                        // startTime, endTime.
                        ThreadPool.QueueUserWorkItem(method, new string[] { (i + 2).ToString(), planId, startTime, endTime });
                    }
                    lock (locker)
                    {
                        // Monitor.Wait releases locker while it waits so workers can take it. The
                        // count is checked under the lock and rechecked after each pulse, so a
                        // pulse sent before the wait starts is not missed.
                        while (runningThreads > 0)
                        {
                            Monitor.Wait(locker);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            // Rows from page 1 come first; later pages follow in the order their workers finished,
            // not in page order.
            return UnitList;
        }
        /// <summary>
        /// Fetches one extra page: obj[0] is the page number, obj[1] the plan id or null for the
        /// whole account, obj[2] and obj[3] the start and end time.
        /// </summary>
        private void GetUnitList(string[] obj)
        {
            // Rows are collected locally and merged only in the finally block, so UnitList is
            // changed only while locker is held.
            List<UnitProperty> list = new List<UnitProperty>();
            try
            {
                try
                {
                    // Later pages use the startTime and endTime given to GetUnits (obj[2], obj[3]).
                    var postData = new Dictionary<string, string>();
                    postData.Add("userId", userId);
                    postData.Add("startTime", obj[2]);
                    postData.Add("endTime", obj[3]);
                    if (!string.IsNullOrEmpty(obj[1]))
                    {
                        postData.Add("navLevel", "plan");
                        postData.Add("planId", obj[1]);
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
                    var webUtility = new HttpWebUtility(userId, requestedCookie);
                    string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUnitUrl, postData));
                    CheckResponseResult(result);//检查返回结果
                    JObject obj1 = JObject.Parse(result);
                    List<JToken> list1 = obj1["data"]["listData"].Children().ToList();

                    foreach (JToken child in list1)
                    {
                        UnitProperty unit = JsonConvert.DeserializeObject<UnitProperty>(child.ToString());

                        list.Add(unit);
                    }
                }
                catch (Exception ex)
                {
                    // HandleException rethrows, so the exception leaves this method once the
                    // finally block has run.
                    HandleException(ex);
                }
            }
            finally
            {
                // The finally block runs on success and on failure, so each queued page decrements
                // runningThreads exactly once and the waiting GetUnits call is always woken.
                lock (locker)
                {
                    UnitList.AddRange(list);
                    Interlocked.Decrement(ref runningThreads);
                    Monitor.Pulse(locker);
                }
            }
        }
        /// <summary>
        /// 获取单元详细信息
        /// </summary>
        /// <param name="unitIDs"></param>
        /// <returns></returns>
        public List<UnitInfoProperty> GetUnitInfo(List<long> unitIDs, out List<long> isnotexit)
        {
            List<UnitInfoProperty> list = new List<UnitInfoProperty>();
            isnotexit = new List<long>();
            try
            {
                foreach (long unitid in unitIDs)
                {
                    UnitInfoProperty unitinfo = new UnitInfoProperty();

                    var postData = new Dictionary<string, string>();
                    postData.Add("userId", userId);
                    postData.Add("unitId", unitid.ToString());
                    var webUtility = new HttpWebUtility(userId, requestedCookie);
                    string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestUnitInfoUrl, postData));
                    // An empty or HTML reply throws here and ends the whole call without returning
                    // the units already read.
                    CheckResponseResult(result);//检查返回结果
                    JObject obj1 = JObject.Parse(result);
                    int status = int.Parse(obj1["status"].ToString());
                    if (status != 0)
                    {
                        OnlineResultStatusInfo statusInfo = JsonConvert.DeserializeObject<OnlineResultStatusInfo>(obj1["statusInfo"].ToString());
                        // Only this exact error text marks the id as missing; any other non-zero
                        // status puts the id in neither list.
                        if (statusInfo.errorDesc == "unit is not found")
                        {
                            isnotexit.Add(unitid);
                        }
                        // A non-zero status skips only this id; later ids are still fetched.
                        continue;
                    }
                    JToken data = obj1["data"];

                    unitinfo = JsonConvert.DeserializeObject<UnitInfoProperty>(data.ToString());
                    // Json.NET does not fill UnitID, because its setter is internal and it has no
                    // JsonProperty attribute, so it is set here from the requested id.
                    unitinfo.UnitID = unitid;
                    list.Add(unitinfo);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return list;
        }
    }
}
