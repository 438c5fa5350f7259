namespace VALNOTRA.Report.API.Qihu
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using VALNOTRA.Report.Model;

    /// <summary>
    /// 账户与物料的上传（增、改、删）及排除IP读取。接口返回的错误不抛出，按请求收集到 failures 中，
    /// 每个错误的 Position 为出错对象在传入数组中的位置。
    /// </summary>
    public class QihuApiUpdate
    {
        /// <summary>
        /// Only the key and token are passed with each request; the user name and parent ID are
        /// stored but never sent by this class.
        /// </summary>
        private string _userName;
        private long _parentId;
        private string _apiKey;
        private string _accessToken;

        public QihuApiUpdate(string userName, long parentId, string apiKey, string accessToken)
        {
            _userName = userName;
            _parentId = parentId;
            _apiKey = apiKey;
            _accessToken = accessToken;
        }

        #region 账户

        /// <summary>
        /// 获取账户的排除IP，出错时返回null
        /// </summary>
        public string[] GetExcludeIp(out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // Position -1 tells Post not to overwrite positions, so errors keep any position the
            // server reported.
            var resultString = Post(QihuApiConfig.GetExcludeIp, new Dictionary<string, string>(), failures, -1);
            // Any reported failure gives null, which callers can tell apart from an empty array
            // meaning no excluded IPs.
            if (failures.Count > 0)
            {
                return null;
            }
            var result = QihuJsonHelper.JsonDeserialize<Dictionary<string, List<string>>>(resultString);
            // The body is an object with one list-valued member, and only the first member is
            // read; an empty or unparseable body gives an empty array.
            return result == null || result.Count == 0 ? new string[0] : result.Values.First().ToArray();
        }

        /// <summary>
        /// 修改账户日预算
        /// </summary>
        public void UpdateAccountBudget(double budget, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            Post(QihuApiConfig.UpdateAccountBudget, new Dictionary<string, string> { { "budget", budget.ToString() } }, failures, -1);
        }

        /// <summary>
        /// 修改账户排除IP
        /// </summary>
        public void UpdateAccountExcludeIp(string[] excludeIp, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // A null list is sent as an empty JSON array rather than left out of the request.
            Post(QihuApiConfig.UpdateAccountExcludeIp, new Dictionary<string, string> { { "excludeIp", (excludeIp ?? new string[0]).ToJsonArrayString(true) } }, failures, -1);
        }

        #endregion

        #region 推广计划

        /// <summary>
        /// 新增推广计划，返回新ID，与传入数组按位置对应，失败的为0
        /// </summary>
        public long[] AddCampaign(QihuPlan[] plans, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // All plans go in one request, so failures are not given an index here; without an id
            // the server assigns new IDs.
            var resultString = Post(QihuApiConfig.AddCampaign, new Dictionary<string, string> { { "campaigns", Json(plans.Select(p => ToCampaign(p, false))) } }, failures, -1);
            var result = QihuJsonHelper.JsonDeserialize<AddCampaignInfo>(resultString);
            // If the response has no ID list, including when the request failed, the result is an
            // empty array, not one holding a 0 for each plan.
            return result == null || result.campaignIdList == null ? new long[0] : result.campaignIdList;
        }

        public void UpdateCampaign(QihuPlan[] plans, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // Updates send each plan's id so the server can find the record.
            Post(QihuApiConfig.UpdateCampaign, new Dictionary<string, string> { { "campaigns", Json(plans.Select(p => ToCampaign(p, true))) } }, failures, -1);
        }

        /// <summary>
        /// 计划按ID逐个删除
        /// </summary>
        public void DeleteCampaign(long[] campaignIds, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // One request per ID; each failure gets the index of its ID, and later IDs are still
            // sent after a failure.
            for (int i = 0; i < campaignIds.Length; i++)
            {
                Post(QihuApiConfig.DeleteCampaign, new Dictionary<string, string> { { "id", campaignIds[i].ToString() } }, failures, i);
            }
        }

        #endregion

        #region 推广组

        public long[] AddGroup(QihuUnit[] units, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // All groups go in one request; the server assigns the IDs.
            var resultString = Post(QihuApiConfig.AddGroup, new Dictionary<string, string> { { "groups", Json(units.Select(u => ToGroup(u, false))) } }, failures, -1);
            var result = QihuJsonHelper.JsonDeserialize<AddGroupInfo>(resultString);
            // If the response has no ID list, the result is an empty array rather than zeros.
            return result == null || result.groupIdList == null ? new long[0] : result.groupIdList;
        }

        public void UpdateGroup(QihuUnit[] units, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // Updates carry each group's id.
            Post(QihuApiConfig.UpdateGroup, new Dictionary<string, string> { { "groups", Json(units.Select(u => ToGroup(u, true))) } }, failures, -1);
        }

        /// <summary>
        /// 组按ID逐个删除
        /// </summary>
        public void DeleteGroup(long[] groupIds, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // One request per ID; each failure's position is the index of that ID.
            for (int i = 0; i < groupIds.Length; i++)
            {
                Post(QihuApiConfig.DeleteGroup, new Dictionary<string, string> { { "id", groupIds[i].ToString() } }, failures, i);
            }
        }

        #endregion

        #region 关键词

        public long[] AddKeyword(QihuKeyword[] keywords, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            var resultString = Post(QihuApiConfig.AddKeyword, new Dictionary<string, string> { { "keywords", Json(keywords.Select(k => ToKeyword(k, false))) } }, failures, -1);
            var result = QihuJsonHelper.JsonDeserialize<AddKeywordInfo>(resultString);
            return result == null || result.keywordIdList == null ? new long[0] : result.keywordIdList;
        }

        /// <summary>
        /// 修改关键词，返回修改失败的关键词ID
        /// </summary>
        public long[] UpdateKeyword(QihuKeyword[] keywords, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            var resultString = Post(QihuApiConfig.UpdateKeyword, new Dictionary<string, string> { { "keywords", Json(keywords.Select(k => ToKeyword(k, true))) } }, failures, -1);
            var result = QihuJsonHelper.JsonDeserialize<AddKeywordInfo>(resultString);
            // Null when the body cannot be parsed; failKeywordIds may itself be null when every
            // keyword succeeded.
            return result == null ? null : result.failKeywordIds;
        }

        public void DeleteKeyword(long[] keywordIds, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // All IDs go in one request as a JSON array, unlike campaign and group deletion, so
            // failures keep the positions the server reports.
            Post(QihuApiConfig.DeleteKeyword, new Dictionary<string, string> { { "idList", keywordIds.ToJsonArrayString(false) } }, failures, -1);
        }

        #endregion

        #region 创意

        public long[] AddCreative(QihuAd[] ads, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            var resultString = Post(QihuApiConfig.AddCreatives, new Dictionary<string, string> { { "creatives", Json(ads.Select(a => ToCreative(a, false))) } }, failures, -1);
            var result = QihuJsonHelper.JsonDeserialize<AddCreativeInfo>(resultString);
            return result == null || result.creativeIdList == null ? new long[0] : result.creativeIdList;
        }

        public void UpdateCreative(QihuAd[] ads, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            Post(QihuApiConfig.UpdateCreatives, new Dictionary<string, string> { { "creatives", Json(ads.Select(a => ToCreative(a, true))) } }, failures, -1);
        }

        public void DeleteCreative(long[] creativeIds, out List<ApiFailure> failures)
        {
            failures = new List<ApiFailure>();
            // All IDs go in one request, so failure positions come from the server.
            Post(QihuApiConfig.DeleteCreative, new Dictionary<string, string> { { "idList", creativeIds.ToJsonArrayString(false) } }, failures, -1);
        }

        #endregion

        /// <summary>
        /// 发送请求并返回响应体；返回体中的错误加入 failures，position 不小于0时作为这些错误的位置。
        /// </summary>
        private string Post(string url, Dictionary<string, string> data, List<ApiFailure> failures, int position)
        {
            // Every request asks for JSON. This also adds a key to the caller's dictionary.
            data["format"] = "json";
            using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(url, _apiKey, _accessToken, data))
            {
                QihuHttpRequestHelper.GetApiHeader(httpResponse);
                var resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                // Every body, including a successful one, is tried as a failure object; a body
                // without a non-empty failures list adds nothing.
                var apiFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString);
                if (apiFailure != null && apiFailure.failures != null && apiFailure.failures.Any())
                {
                    if (position >= 0)
                    {
                        // The caller's index replaces any position the server sent.
                        apiFailure.failures.ForEach(f => f.Position = position);
                    }
                    failures.Add(apiFailure);
                }
                // The body is returned even when failures were recorded, so callers parse it in
                // both cases.
                return resultString;
            }
        }

        /// <summary>
        /// 对象数组转为JSON并做URL编码（请求体只能是ASCII）
        /// </summary>
        private static string Json<T>(IEnumerable<T> items)
        {
            // UrlEncode uses UTF-8, so each Chinese character becomes three %XX escapes, e.g. "一"
            // becomes %e4%b8%80.
            return HttpUtility.UrlEncode(QihuJsonHelper.JsonSerialize(items.ToList()));
        }

        private static string Status(bool paused)
        {
            // Only these two states can be sent.
            return paused ? "pause" : "enable";
        }

        private static Dictionary<string, object> ToCampaign(QihuPlan plan, bool withId)
        {
            // Dates are sent as yyyy-MM-dd; a missing end date is sent as an empty string, and a
            // null region as an empty array.
            var campaign = new Dictionary<string, object>
            {
                { "name", plan.Name },
                { "budget", plan.Budget },
                { "region", plan.RegionTarget ?? new int[0] },
                { "schedule", plan.Schedule },
                { "startDate", plan.StartDate.ToString("yyyy-MM-dd") },
                { "endDate", plan.EndDate.HasValue ? plan.EndDate.Value.ToString("yyyy-MM-dd") : string.Empty },
                { "status", Status(plan.Paused) }
            };
            // Only updates carry id; adds leave it out.
            if (withId)
            {
                campaign["id"] = plan.ID;
            }
            return campaign;
        }

        private static Dictionary<string, object> ToGroup(QihuUnit unit, bool withId)
        {
            // Null negative word lists are sent as empty arrays.
            var group = new Dictionary<string, object>
            {
                { "campaignId", unit.ParentID },
                { "name", unit.Name },
                { "price", unit.Price },
                { "negativeWords", unit.NegativeWords ?? new string[0] },
                { "exactNegativeWords", unit.ExactNegativeWords ?? new string[0] },
                { "status", Status(unit.Paused) }
            };
            if (withId)
            {
                group["id"] = unit.ID;
            }
            return group;
        }

        private static Dictionary<string, object> ToKeyword(QihuKeyword keyword, bool withId)
        {
            var word = new Dictionary<string, object>
            {
                { "groupId", keyword.ParentID },
                { "word", keyword.Name },
                { "price", keyword.Price },
                { "matchType", keyword.MatchType == QihuWordMatchType.exact ? "exact" : keyword.MatchType == QihuWordMatchType.phrase ? "phrase" : "broad" },
                { "url", keyword.PcLinkUrl },
                { "mobileUrl", keyword.MobileLinkUrl },
                { "status", Status(keyword.Paused) }
            };
            if (withId)
            {
                word["id"] = keyword.ID;
            }
            return word;
        }

        private static Dictionary<string, object> ToCreative(QihuAd ad, bool withId)
        {
            var creative = new Dictionary<string, object>
            {
                { "groupId", ad.ParentID },
                { "title", ad.Name },
                { "description1", ad.Description1 },
                { "description2", ad.Description2 },
                { "destinationUrl", ad.DestinationUrl },
                { "displayUrl", ad.DisplayUrl },
                { "status", Status(ad.Paused) }
            };
            if (withId)
            {
                creative["id"] = ad.ID;
            }
            return creative;
        }
    }

    /// <summary>
    /// 新增计划的返回：新计划ID，与请求数组按位置对应
    /// </summary>
    public class AddCampaignInfo
    {
        /// <summary>
        /// IDs are in the same order as the request array.
        /// </summary>
        public long[] campaignIdList { get; set; }
    }

    /// <summary>
    /// 新增组的返回：新组ID，与请求数组按位置对应
    /// </summary>
    public class AddGroupInfo
    {
        public long[] groupIdList { get; set; }
    }
}
