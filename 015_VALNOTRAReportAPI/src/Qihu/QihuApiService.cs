/*
 * Calls Qihu advertising API endpoints over HTTP with an API key and an access token, and asks for
 * JSON each time. Every request goes through QihuHttpRequestHelper. Apart from the id-list step of
 * GetCreativeIdListByGroupId, each response body is first read as an ApiFailure, so that
 * ThrowException can pass the first reported failure to QihuExceptionHandler. Only then is the
 * same body read again as the expected payload. GetCreativeIdListByGroupId chains an id lookup and
 * a detail lookup for each group and maps every detail into a QihuAd. It uses QihuAdInfo as the
 * deserialized shape and its ForQihuStatus to translate status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.API.Qihu
{
    public class QihuApiService
    {
        /// <summary>
        /// idList is sent only when campaignIds has entries; otherwise the request carries only
        /// format. The success body is read as a string-to-string map, and the method returns its
        /// first value, or an empty string when the map has no entries.
        /// </summary>
        public string GetAllObjects(long[] campaignIds, string accessToken, string apikey)
        {
            try
            {
                Dictionary<string, string> reqParams = new Dictionary<string, string>() { { "format", "json" } };
                if (campaignIds != null && campaignIds.Length > 0)
                {
                    reqParams.Add("idList", campaignIds.ToJsonArrayString(false));
                }
                using (HttpWebResponse response = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetAllObjectsUrl, apikey, accessToken, reqParams))
                {
                    // The value this returns is discarded here.
                    QihuHttpRequestHelper.GetApiHeader(response);
                    string jsonString = QihuHttpRequestHelper.GetHttpResponseString(response);

                    // The body is deserialized twice: first as ApiFailure for the error check,
                    // then as the success shape. The check comes first so that a failure response
                    // is handed to the exception handler before anything is read from it as data.
                    ApiFailure failure = QihuJsonHelper.JsonDeserialize<ApiFailure>(jsonString);

                    ThrowException(failure);
                    var jsonResult = QihuJsonHelper.JsonDeserialize<Dictionary<string, string>>(jsonString).Values;
                    if (jsonResult != null && jsonResult.Count > 0)
                    {
                        return jsonResult.First();
                    }

                    return "";
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Results come back through out parameters copied from a QihuDownloadFileState. They are
        /// assigned only after the failure check, so if any step throws, the method does not return
        /// them.
        /// </summary>
        public void GetFileState(string fileId, string accessToken, string apikey, out string isGenerated, out string filePath, out string fileMd5)
        {
            try
            {
                Dictionary<string, string> reqParams = new Dictionary<string, string>()  {   
                { "format", "json" },
                { "fileId", fileId }
                
                };
                using (HttpWebResponse response = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetFileStateUrl, apikey, accessToken, reqParams))
                {
                    QihuHttpRequestHelper.GetApiHeader(response);
                    string jsonString = QihuHttpRequestHelper.GetHttpResponseString(response);

                    ApiFailure failure = QihuJsonHelper.JsonDeserialize<ApiFailure>(jsonString);

                    ThrowException(failure);
                    QihuDownloadFileState downloadFileState = QihuJsonHelper.JsonDeserialize<QihuDownloadFileState>(jsonString);
                    isGenerated = downloadFileState.isGenerated;
                    filePath = downloadFileState.filePath;
                    fileMd5 = downloadFileState.fileMd5;
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Does nothing when failures is null or empty. Otherwise only the first entry is used,
        /// with its code converted to a string for Qihu360ApiException. Whether anything is then
        /// thrown is decided by QihuExceptionHandler.HandleException.
        /// </summary>
        private void ThrowException(ApiFailure apiFailure)
        {
            if (apiFailure.failures != null && apiFailure.failures.Any())
            {
                Qihu360ApiException exception = new Qihu360ApiException(apiFailure.failures[0].code.ToString(), apiFailure.failures[0].message);
                QihuExceptionHandler.HandleException(exception);
            }

        }

        /// <summary>
        /// Makes two requests for each group id in unitList: one for the group's creative ids and
        /// one for those creatives' details. Ads from all groups are appended to one list in
        /// unitList order. An empty unitList gives an empty list and sends no requests.
        /// </summary>
        internal List<QihuAd> GetCreativeIdListByGroupId(List<long> unitList, string accessToken, string apikey)
        {
            try
            {
                List<QihuAd> ll = new List<QihuAd>();

                foreach (long unit in unitList)
                {
                    Dictionary<string, string> reqParams = new Dictionary<string, string>()  {   
                                { "format", "json" },
                                { "groupId", unit.ToString() }
                
                        };

                    using (HttpWebResponse response = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetCreativeIdListByGroupId, apikey, accessToken, reqParams))
                    {
                        // This id-list response does not go through ThrowException; only the
                        // detail response below does.
                        string jsonString = QihuHttpRequestHelper.GetHttpResponseString(response);
                        // Only the first value of the returned map is used as the id list sent to
                        // the detail endpoint.
                        var jsonResult = QihuJsonHelper.JsonDeserialize<Dictionary<string, List<long>>>(jsonString).Values;

                        if (jsonResult != null&&jsonResult.Count>0)
                        {
                            #region
                            Dictionary<string, string> inreqParams = new Dictionary<string, string>()  {   
                                { "format", "json" },
                                { "idList", jsonResult.First().ToArray().ToJsonArrayString(false) }
                                
                        };
                            using (HttpWebResponse inRresponse = QihuHttpRequestHelper.GetHttpResponse(QihuApiConfig.GetCreativeInfoById, apikey, accessToken, inreqParams))
                            {
                                string infoJsonString = QihuHttpRequestHelper.GetHttpResponseString(inRresponse);
                                ApiFailure infoFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(infoJsonString);
                                ThrowException(infoFailure);
                                var creativeInfoResult = QihuJsonHelper.JsonDeserialize<Dictionary<string, List<QihuAdInfo>>>(infoJsonString).Values;
                                // Each returned QihuAdInfo becomes one QihuAd: campaignId maps to
                                // PlanId, groupId to ParentID, title to Name, and status goes
                                // through ForQihuStatus.
                                if (creativeInfoResult != null && creativeInfoResult.First() != null)
                                {
                                    foreach (QihuAdInfo adInfo in creativeInfoResult.First())
                                    {
                                        var ad = new QihuAd()
                                        {
                                            ID = adInfo.id,
                                            PlanId = adInfo.campaignId,
                                            ParentID = adInfo.groupId,
                                            Name = adInfo.title,
                                            Description1 = adInfo.description1,
                                            Description2 = adInfo.description2,
                                            DestinationUrl = adInfo.destinationUrl,
                                            DisplayUrl = adInfo.displayUrl,
                                            Status = adInfo.ForQihuStatus,
                                            AddTime = adInfo.addTime,
                                            UpdateTime = adInfo.updateTime
                                        };
                                        ll.Add(ad);
                                    }
                                }

                            }
                            #endregion
                        }
                    }
                }

                return ll;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Deserialized from the creative detail response in GetCreativeIdListByGroupId and copied
    /// field by field into a QihuAd.
    /// </summary>
    public class QihuAdInfo
    {
        public long id { get; set; }

        public long campaignId { get; set; }

        public long groupId { get; set; }

        public string title { get; set; }

        public string description1 { get; set; }

        public string description2 { get; set; }

        /// <summary>
        /// [创意] 链接
        /// </summary>
        public string destinationUrl { get; set; }

        /// <summary>
        /// [创意] 显示网址
        /// </summary>
        public string displayUrl { get; set; }

        /// <summary>
        /// The status as received; it reaches QihuAd only through ForQihuStatus.
        /// </summary>
        public QihuAdStatusInfo status { get; set; }

        public DateTime addTime { get; set; }

        public DateTime updateTime { get; set; }

        /// <summary>
        /// Translates the received status: enable becomes Enable, pause becomes PauseByUser,
        /// pending becomes Checking, and reject becomes DisEnable. Any value not listed falls
        /// through to Enable.
        /// </summary>
        public QihuAdStatus ForQihuStatus
        {
            get
            {
                switch (this.status)
                {
                    case QihuAdStatusInfo.enable: return QihuAdStatus.Enable;
                    case QihuAdStatusInfo.pause: return QihuAdStatus.PauseByUser;
                    case QihuAdStatusInfo.pending: return QihuAdStatus.Checking;
                    case QihuAdStatusInfo.reject: return QihuAdStatus.DisEnable;
                    default: return QihuAdStatus.Enable;
                }
            }
        }
    }
}
