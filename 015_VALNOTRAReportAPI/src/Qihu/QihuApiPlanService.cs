namespace VALNOTRA.Report.API.Qihu
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// 推广计划服务：账户下的计划ID列表和计划信息。接口返回错误时抛出第一个错误的异常。
    /// </summary>
    public class QihuApiPlanService
    {
        private string _accessToken;
        private string _apikey;

        public QihuApiPlanService(string accessToken, string apikey)
        {
            _accessToken = accessToken;
            _apikey = apikey;
        }

        /// <summary>
        /// 获取账户下全部推广计划的信息
        /// </summary>
        public List<QihuCampaignInfo> GetAllCampaign()
        {
            var campaignIds = GetCampaignIdList();
            // An account with no campaigns returns an empty list without sending the second
            // request.
            if (campaignIds.Length == 0)
            {
                return new List<QihuCampaignInfo>();
            }
            var data = new Dictionary<string, string>();
            data.Add("format", "json");
            data.Add("idList", campaignIds.ToJsonArrayString(false));
            var resultString = Post(QihuApiConfig.GetCampaignInfoByIdListUrl, data);
            var result = QihuJsonHelper.JsonDeserialize<Dictionary<string, List<QihuCampaignInfo>>>(resultString);
            // The reply is an object wrapping the list under one key; the first key's value is
            // taken, and a null or empty reply gives an empty list.
            return result == null || result.Count == 0 ? new List<QihuCampaignInfo>() : result.Values.First();
        }

        /// <summary>
        /// 获取账户下推广计划ID
        /// </summary>
        public long[] GetCampaignIdList()
        {
            var data = new Dictionary<string, string>();
            data.Add("format", "json");
            var resultString = Post(QihuApiConfig.GetGetCampaignIdUrl, data);
            var result = QihuJsonHelper.JsonDeserialize<Dictionary<string, List<long>>>(resultString);
            // Same single-key wrapping as GetAllCampaign; a null or empty reply gives an empty
            // array.
            return result == null || result.Count == 0 ? new long[0] : result.Values.First().ToArray();
        }

        private string Post(string url, Dictionary<string, string> data)
        {
            using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(url, _apikey, _accessToken, data))
            {
                QihuHttpRequestHelper.GetApiHeader(httpResponse);
                var resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                // The body is checked for failures before the caller parses it, and only the first
                // failure is passed on.
                ThrowException(QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString));
                return resultString;
            }
        }

        /// <summary>
        /// 如果apiFailure.failures 不为null
        /// 则说明API返回部分错误或者全部错误，这里抛出第一个错误的异常
        /// </summary>
        private void ThrowException(ApiFailure apiFailure)
        {
            if (apiFailure.failures != null && apiFailure.failures.Any())
            {
                var ex = new Qihu360ApiException(apiFailure.failures[0].code.ToString(), apiFailure.failures[0].message);
                QihuExceptionHandler.HandleException(ex);
            }
        }
    }
}
