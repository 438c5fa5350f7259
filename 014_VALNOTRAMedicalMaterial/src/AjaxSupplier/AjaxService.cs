using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALNOTRA.Ajax.Supplier.AjaxModel;
using VALNOTRA.Common;
using VALNOTRA.Medical.Material;

namespace VALNOTRA.Ajax.Supplier
{
    public static class AjaxServiceFactory
    {
        public static IAjaxService GetIAjaxService()
        {
            return new AjaxService();
        }
    }

    /// <summary>
    /// 凤巢Web Ajax接口（以账户登录后的Cookie调用）
    /// </summary>
    public interface IAjaxService
    {
        List<MonitorFolderEntity> GetMonitorFolder(long accountId, string cookie);

        void UploadMPriceFactor(string cookie, long planId, float mPriceFactor);

        void UploadMatchType(string cookie, IEnumerable<long> keywordIds, WordMatchType matchType);
    }

    public class AjaxService : IAjaxService
    {
        /// <summary>
        /// 获取监控文件夹（accountId为本地账户，文件夹属于Cookie的账户）
        /// </summary>
        public List<MonitorFolderEntity> GetMonitorFolder(long accountId, string cookie)
        {
            // accountId is not sent. Which folders come back depends only on the account behind
            // the cookie.
            return new AjaxRequester(cookie).Request("GET/monitorFolder", new JObject())["data"].ToObject<List<MonitorFolderEntity>>();
        }

        /// <summary>
        /// 修改计划的移动出价比例
        /// </summary>
        public void UploadMPriceFactor(string cookie, long planId, float mPriceFactor)
        {
            new AjaxRequester(cookie).Request("MOD/plan", new JObject { ["planId"] = planId, ["mPriceFactor"] = mPriceFactor });
        }

        /// <summary>
        /// 修改关键词匹配方式：wmatch 1精确、2短语（各短语匹配）、3广泛
        /// </summary>
        public void UploadMatchType(string cookie, IEnumerable<long> keywordIds, WordMatchType matchType)
        {
            // Every WordMatchType other than exact and broad maps to 2 (phrase), including values
            // added later.
            int wmatch = matchType == WordMatchType.ExactMatch ? 1 : (matchType == WordMatchType.AbroadMatch ? 3 : 2);
            // All ids go in one request. An empty sequence sends an empty winfoIds array.
            new AjaxRequester(cookie).Request("MOD/word", new JObject { ["winfoIds"] = new JArray(keywordIds), ["wmatch"] = wmatch });
        }

    }

    /// <summary>
    /// POST到 request.ajax：表单 userid、path、params（URL编码的JSON），回复 {"status":0,"data":…}。
    /// 会话失效（回复转向登录页）、status不为0和网络错误都以OnlineRequestException抛出。
    /// </summary>
    internal class AjaxRequester : OnlineProviderBase
    {
        public AjaxRequester(string httpCookie)
            : base(httpCookie)
        {
        }

        public JObject Request(string path, JObject parameters)
        {
            JObject json = null;
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userid", userId);
                postData.Add("path", path);
                // The compact JSON is percent-escaped before it goes into the form field.
                postData.Add("params", Uri.EscapeDataString(parameters.ToString(Formatting.None)));
                HttpWebUtility webUtility = new HttpWebUtility(userId, requestedCookie);
                // Only the HTTP send is retried. A reply with a non-zero status is not sent again.
                var response = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestBaseUrl, postData));
                CheckResponseResult(response);
                json = JObject.Parse(response);
                if ((int)json["status"] != 0)
                {
                    // A redirectURL in the reply marks an expired session. It is reported as
                    // AccessDenied so callers can tell it from a data error.
                    throw new OnlineRequestException(json["redirectURL"] != null ? OnlineRequestErrorCode.Network.AccessDenied : OnlineRequestErrorCode.Network.GetDataError,
                        json.ToString(Formatting.None), TraceEventType.Error);
                }
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
            // If HandleException returns normally, this is null when sending or parsing failed, or
            // it is the rejected reply when status was not 0.
            return json;
        }
    }
}
