/*
 * Holds the bulk-export file state model and a static helper that calls the Qihu version-check
 * endpoint. QihuDownloadFileState keeps the generation state, file URL and MD5 as strings.
 * Get360VersionControl sends an unauthenticated request and reads the header and body without
 * returning either.
 */
namespace VALNOTRA.Report.API.Qihu
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Security.Cryptography;
    using System.Runtime.Serialization.Json;
    using ServiceStack.Text;
    using VALNOTRA.Report.Model.VALNOTRAQihuModel;

    /// <summary>
    /// isGenerated is kept as text. The downloader turns a state string like this into
    /// QihuFileDownloadStatus with a case-insensitive parse.
    /// </summary>
    public class QihuDownloadFileState
    {
        /// <summary>
        /// 是否生成
        /// </summary>
        public string isGenerated { get; set; }
        /// <summary>
        /// 文件下载地址
        /// </summary>
        public string filePath { get; set; }
        /// <summary>
        /// 文件MD5
        /// </summary>
        public string fileMd5 { get; set; }
    }


    /// <summary>
    /// 360 开放平台工具方法
    /// </summary>
    public static class AppID360
    {
        /// <summary>
        /// 获取360 api 版本信息
        /// </summary>
        public static void Get360VersionControl(string apikey)
        {
            var data = new Dictionary<string, string>();
            // This URL is written here rather than taken from QihuApiConfig, so the QihuApiUrl
            // setting does not redirect it.
            string url = "https://api.e.360.cn/tool/checkUpdate";
            // Only the API key is sent. The access token is null and the form data is empty.
            using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(url, apikey, null, data))
            {
                ApiHeader apiHeader = QihuHttpRequestHelper.GetApiHeader(httpResponse);
                //版本更新信息
                var resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
            }
        }

        private static void ThrowException(ApiFailure apiFailure)
        {
            if (apiFailure.failures != null && apiFailure.failures.Any())
            {
                var ex = new Qihu360ApiException(apiFailure.failures[0].code.ToString(), apiFailure.failures[0].message);
                QihuExceptionHandler.HandleException(ex);
            }
        }
    }

}
