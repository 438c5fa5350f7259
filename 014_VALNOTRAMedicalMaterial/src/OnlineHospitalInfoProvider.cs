/*
 * Fetches the hospital information for the account in the cookie, using the same request, retry,
 * response check and data-node deserialization as the other providers.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALNOTRA.Medical.Material.Entity;

namespace VALNOTRA.Medical.Material
{
    public class OnlineHospitalInfoProvider : OnlineProviderBase
    {
        public OnlineHospitalInfoProvider(string httpCookie)
            : base(httpCookie)
        {        }

        /// <summary>
        /// 获取医院信息
        /// </summary>
        /// <returns></returns>
        public HospitalInfoProperty GetHospitalInfo()
        {
            HospitalInfoProperty unit = new HospitalInfoProperty();
            try
            {
                var postData = new Dictionary<string, string>();
                postData.Add("userId", userId);
                var webUtility = new HttpWebUtility(userId, requestedCookie);
                string result = DoRetryFunction(() => webUtility.SendHttpRequest(AjaxRequestHospitalInfoUrl, postData));

                CheckResponseResult(result);//检查返回结果
                JObject obj = JObject.Parse(result);
                JToken data = obj["data"];
                // If the reply has no data node, data is null and ToString throws; HandleException
                // then logs that exception and rethrows it.
                unit = JsonConvert.DeserializeObject<HospitalInfoProperty>(data.ToString());
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
            return unit;
        }
    }
}
