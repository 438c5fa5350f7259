/*
 * Loads promotion plans from the remote service, either as a full paged list or one plan at a time
 * by id. GetAllPlanInfo requests page 1 with 100 rows, reads the reported total and then calls
 * GetPlanList for each further page in order, appending the rows. GetPlanInfo sends one request
 * per id and collects the ids the service reports as not found. Every request shares the base
 * class retry, response check and exception mapping, so a failure ends the whole call with an
 * exception instead of a partial list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALNOTRA.Medical.Material.Entity;

namespace VALNOTRA.Medical.Material
{
    public class OnlinePlanProvider : OnlineProviderBase
    {
        public OnlinePlanProvider(string httpCookie)
            : base(httpCookie)
        {
        }

        /// <summary>
        /// 获取计划列表
        /// </summary>
        /// <returns></returns>
        public  List<PlanEntity> GetAllPlanInfo(string startTime, string endTime)
        {
            List<PlanEntity> list = new List<PlanEntity>();
            try
            {
                // These paging and filter fields match those in GetPlanList, so the later pages
                // continue the same listing.
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                postData.Add("startTime", startTime);
                postData.Add("endTime", endTime);
                postData.Add("navLevel", "user");
                postData.Add("page", "1");
                postData.Add("pageSize", "100");
                postData.Add("precise", "0");
                postData.Add("search", "");
                postData.Add("stat", "0");
                var webUtility = new HttpWebUtility(userId, requestedCookie);
                string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestPlanUrl, postData));
                CheckResponseResult(result);//检查返回结果
                JObject obj = JObject.Parse(result);
                List<JToken> list1 = obj["data"]["listData"].Children().ToList();

                foreach (JToken child in list1)
                {
                    PlanEntity unit = JsonConvert.DeserializeObject<PlanEntity>(child.ToString());
                    list.Add(unit);
                }
                // total is treated as the row count across all pages, not the rows in this reply.
                int count = int.Parse(obj["data"]["total"].ToString());
                if (count > 100)
                {
                    // Ceiling division: a total of 250 gives 2 + 1 = 3 pages, and a total of 200
                    // gives exactly 2.
                    int pageCount = count / 100 +(count%100==0?0:1);
                    // Page 1 is already loaded, so the loop fetches pages 2 to pageCount one after
                    // another; with 3 pages it requests pages 2 and 3.
                    for (int i = 0; i < pageCount - 1; i++)
                    {
                        list.AddRange(GetPlanList(i + 2, startTime, endTime));
                    }
                }
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return list;
        }
        /// <summary>
        /// Fetches a single page with the same filters as GetAllPlanInfo and ignores total.
        /// </summary>
        private List<PlanEntity> GetPlanList(int page, string startTime, string endTime)
        {
            List<PlanEntity> list = new List<PlanEntity>();
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                postData.Add("startTime", startTime);
                postData.Add("endTime", endTime);
                postData.Add("navLevel", "user");
                postData.Add("page", page.ToString());
                postData.Add("pageSize", "100");
                postData.Add("precise", "0");
                postData.Add("search", "");
                postData.Add("stat", "0");
                var webUtility = new HttpWebUtility(userId, requestedCookie);
                string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestPlanUrl, postData));
                CheckResponseResult(result);//检查返回结果
                JObject obj = JObject.Parse(result);
                List<JToken> list1 = obj["data"]["listData"].Children().ToList();

                foreach (JToken child in list1)
                {
                    PlanEntity unit = JsonConvert.DeserializeObject<PlanEntity>(child.ToString());
                    list.Add(unit);
                }
            }
            catch (Exception ex)
            {
                // An error here is logged and rethrown, then logged again and rethrown by the
                // catch in GetAllPlanInfo.
                HandleException(ex);
            }
            return list;
        }
        public List<PlanEntity> GetPlanInfo(List<long> listPlanId, out List<long> isnotexit)
        {
            List<PlanEntity> list = new List<PlanEntity>();
            // Starts empty and collects only the ids whose reply reports "plan is not found".
            isnotexit = new List<long>();
            try
            {
                foreach (long planId in listPlanId)
                {
                    var postData = new Dictionary<string, string>();
                    postData.Add("userId", userId);
                    postData.Add("planId", planId.ToString());
                    var webUtility = new HttpWebUtility(userId, requestedCookie);
                    string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestPlanInfoUrl, postData));
                    // An empty or HTML reply throws here, before status is read, and ends the call
                    // for all remaining ids.
                    CheckResponseResult(result);//检查返回结果
                    JObject obj1 = JObject.Parse(result);
                    int status = int.Parse(obj1["status"].ToString());
                    if (status != 0)
                    {
                        OnlineResultStatusInfo statusInfo = JsonConvert.DeserializeObject<OnlineResultStatusInfo>(obj1["statusInfo"].ToString());
                        // Only this exact error text marks an id as missing; any other non-zero
                        // status puts the id in neither list.
                        if (statusInfo.errorDesc == "plan is not found")
                        {
                            isnotexit.Add(planId);
                        }
                        // A non-zero status skips only this id; later ids are still fetched.
                        continue;
                    }
                    JToken data = obj1["data"];
                    PlanEntity planEntity = JsonConvert.DeserializeObject<PlanEntity>(data.ToString());
                    // PlanID is set from the requested id, whatever the data node contained.
                    planEntity.PlanID = planId;
                    list.Add(planEntity);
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
