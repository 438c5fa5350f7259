/*
 * Fetches Qihu 360 keyword and creative performance reports for one account, using the access
 * token and API key given at construction. Each method posts form data with JSON format, the start
 * and end dates and the account level to a 2.0 report endpoint from QihuApiConfig. It then reads
 * the body twice, once as ApiFailure and once as the expected result. The count methods return
 * total numbers and pages for a date range. The performance methods return one page of rows.
 * Failures are reported through the out error list instead of exceptions.
 */
namespace VALNOTRA.Report.API.Qihu
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VALNOTRA.Report.API.Qihu.QihuAPIModel;

    public class QihuApiReportService
    {
        /// <summary>
        /// Both values are sent unchanged with every request this instance makes.
        /// </summary>
        private string _accessToken;
        private string _apikey;

        public QihuApiReportService(string accessToken, string apikey)
        {
            _accessToken = accessToken;
            _apikey = apikey;
        }

        /// <summary>
        /// Returns one page of keyword rows for the whole account. When the response carries
        /// failures, the result is an empty list and the failure is in error.
        /// </summary>
        public List<QihuKeywodPerf> GetKeywordPerf(DateTime startDate, DateTime endDate, int page, out List<ApiFailure> error)
        {
            var data = new Dictionary<string, string>();
            data.Add("format", "json");
            // Dates are sent as four-digit year, two-digit month and two-digit day joined by
            // dashes. Any time part is dropped.
            data.Add("startDate", startDate.ToString("yyyy-MM-dd"));
            data.Add("endDate", endDate.ToString("yyyy-MM-dd"));
            // Every report request here asks for account-level data.
            data.Add("level", "account");
            data.Add("page", page.ToString());
            using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetKeywordPerf, _apikey, _accessToken, data))
            {
                // A new list on each call. It stays empty when the response has no failures.
                error = new List<ApiFailure>();
                // The header is read, but its values, such as the remaining quota, are not kept.
                QihuHttpRequestHelper.GetApiHeader(httpResponse);
                var resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                // Any body is first read as a failure shape. This decides which branch runs below.
                ApiFailure apiFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString);
                // The body is parsed as a map of lists, and the first value is taken. An error
                // body, or one with no lists, yields an empty list.
                var resultObj = (QihuJsonHelper.JsonDeserialize<Dictionary<string, List<QihuKeywodPerf>>>(resultString) ?? new Dictionary<string, List<QihuKeywodPerf>>()).Values;
                // Any non-null failures value counts as an error here, even an empty list.
                // ThrowException, by contrast, acts only when the list has items.
                if (apiFailure != null && apiFailure.failures != null)
                {
                    error.Add(apiFailure);
                    return new List<QihuKeywodPerf>();
                }
                return resultObj.FirstOrDefault() ?? new List<QihuKeywodPerf>();
            }
        }

        /// <summary>
        /// Uses the same date range and level as GetKeywordPerf but sends no page. It returns
        /// totalNumber and totalPage.
        /// </summary>
        public QihuPageCount GetKeywordCount(DateTime startDate, DateTime endDate, out List<ApiFailure> error)
        {
            var data = new Dictionary<string, string>();
            data.Add("format", "json");
            data.Add("startDate", startDate.ToString("yyyy-MM-dd"));
            data.Add("endDate", endDate.ToString("yyyy-MM-dd"));
            data.Add("level", "account");
            using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetKeywordCount, _apikey, _accessToken, data))
            {
                error = new List<ApiFailure>();
                QihuHttpRequestHelper.GetApiHeader(httpResponse);
                var resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                ApiFailure apiFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString);
                var resultObj = QihuJsonHelper.JsonDeserialize<QihuPageCount>(resultString);
                // The parsed count is returned even when a failure was recorded, so callers must
                // check error before trusting it.
                if (apiFailure != null && apiFailure.failures != null)
                {
                    error.Add(apiFailure);
                }
                return resultObj;
            }
        }

        /// <summary>
        /// The creative counterpart of GetKeywordCount, with the same error handling: failures are
        /// recorded but the parsed count is still returned.
        /// </summary>
        public QihuPageCount GetCreativeCount(DateTime startDate, DateTime endDate, out List<ApiFailure> error)
        {
            var data = new Dictionary<string, string>();
            data.Add("format", "json");
            data.Add("startDate", startDate.ToString("yyyy-MM-dd"));
            data.Add("endDate", endDate.ToString("yyyy-MM-dd"));
            data.Add("level", "account");
            using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetCreativeCount, _apikey, _accessToken, data))
            {
                error = new List<ApiFailure>();
                QihuHttpRequestHelper.GetApiHeader(httpResponse);
                var resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                ApiFailure apiFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString);
                var resultObj = QihuJsonHelper.JsonDeserialize<QihuPageCount>(resultString);
                if (apiFailure != null && apiFailure.failures != null)
                {
                    error.Add(apiFailure);
                }
                return resultObj;
            }
        }

        /// <summary>
        /// The creative counterpart of GetKeywordPerf, taking the same page parameter and returning
        /// one page of creative rows.
        /// </summary>
        public List<QihuCreativePerf> GetCreativePerf(DateTime startDate, DateTime endDate,int page, out List<ApiFailure> error)
        {
            var data = new Dictionary<string, string>();
            data.Add("format", "json");
            data.Add("startDate", startDate.ToString("yyyy-MM-dd"));
            data.Add("endDate", endDate.ToString("yyyy-MM-dd"));
            data.Add("level", "account");
            data.Add("page", page.ToString());
            using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetCreativePerf, _apikey, _accessToken, data))
            {
                error = new List<ApiFailure>();
                QihuHttpRequestHelper.GetApiHeader(httpResponse);
                var resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                ApiFailure apiFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString);
                // Same single-key map parsing as the keyword report, with the same handling when the
                // body is empty.
                var resultObj = (QihuJsonHelper.JsonDeserialize<Dictionary<string, List<QihuCreativePerf>>>(resultString) ?? new Dictionary<string, List<QihuCreativePerf>>()).Values;
                // On any failure the rows are discarded and an empty list is returned with the
                // failure in error.
                if (apiFailure != null && apiFailure.failures != null)
                {
                    error.Add(apiFailure);
                    return new List<QihuCreativePerf>();
                }
                return resultObj.FirstOrDefault() ?? new List<QihuCreativePerf>();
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
