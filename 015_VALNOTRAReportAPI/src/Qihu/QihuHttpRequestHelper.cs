/*
 * Sends form-encoded POST requests to the Qihu API and reads back their headers and bodies.
 * CreateRequest builds each request with fixed settings plus the appId, apiKey, accessToken and a
 * fresh serveToken header. CreatePostResponse writes the joined parameters as the body and returns
 * the response, and GetHttpResponse passes straight through to it. Callers then read the result
 * code and quota from the headers with GetApiHeader, and the body with GetHttpResponseString,
 * which decompresses gzip or deflate content.
 */
using VALNOTRA.Report.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
namespace VALNOTRA.Report.API.Qihu
{
    public static class QihuHttpRequestHelper
    {
        /// <summary>
        /// 接口返回值设置在Header中，如果header中返回的是错误，则代表发生异常了。请求体中Response将不会返回数据，且会抛出异常。
        /// </summary>
        /// <param name="url"></param>
        /// <param name="apiKey"></param>
        /// <param name="accessToken"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static HttpWebResponse GetHttpResponse(string url, string apiKey, string accessToken, IDictionary<string, string> parameters)
        {
            HttpWebResponse response = null;
            try
            {
                // Exceptions from the request, such as a WebException from GetResponse on an error
                // status or timeout, reach the caller with their type unchanged.
                response = CreatePostResponse(url, apiKey, accessToken, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return response;
        }

        /// <summary>
        /// 从HttpWebResponse中读取请求体，HttpWebResponse报错后读取HttpWebResponse流为空，所以要先读取。
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static string GetHttpResponseString(HttpWebResponse response) 
        {
            var responseString = string.Empty;
            Stream stream;
            using (var responseStream = response.GetResponseStream())
            {
                stream = responseStream;
                #region 解压
                // ContentEncoding picks the wrapper: a value containing gzip uses GZipStream, one
                // containing deflate uses DeflateStream, and anything else reads the raw stream.
                if (response.ContentEncoding.ToLower().Contains("gzip"))
                {
                    stream = new GZipStream(stream, CompressionMode.Decompress);
                }
                else if (response.ContentEncoding.ToLower().Contains("deflate"))
                {
                    stream = new DeflateStream(stream, CompressionMode.Decompress);
                }
                #endregion
                if (stream != null)
                {
                    // The reader decodes the body as UTF-8 regardless of any charset in the
                    // response headers, and disposing it also disposes the decompression wrapper.
                    using (StreamReader myStreamReader = new StreamReader(stream, Encoding.UTF8))
                    {
                        responseString = myStreamReader.ReadToEnd();
                    }
                }
                return responseString;
            }
        }

        /// <summary>
        /// 不抛异常，返回Response
        /// </summary>
        /// <param name="url"></param>
        /// <param name="apiKey"></param>
        /// <param name="accessToken"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static HttpWebResponse CreatePostResponse(string url, string apiKey, string accessToken, IDictionary<string, string> parameters)
        {
            HttpWebRequest testRequest = null;
            testRequest = CreateRequest(url, apiKey, accessToken);
            // With an empty dictionary no body is written before the response is requested.
            if (parameters.Count > 0)
            {
                string postContent = JoinParameterItems(parameters);
                byte[] buf = new ASCIIEncoding().GetBytes(postContent);
                // ContentLength must be set before GetRequestStream is called, since
                // HttpWebRequest rejects changes to it once the stream is opened.
                testRequest.ContentLength = buf.Length;
                using (var stream = testRequest.GetRequestStream())
                {
                    stream.Write(buf, 0, buf.Length);
                }
            }
            // GetResponse throws WebException for error status codes and timeouts, so those cases
            // never return a response here.
            return (HttpWebResponse)testRequest.GetResponse();
        }

        public static HttpWebRequest CreateRequest(string url, string apiKey, string accessToken)
        {
            HttpWebRequest request = null;
            // This callback is assigned process-wide on every call, so it governs certificate
            // checks for all HTTPS requests in the application, accepting only certificates with
            // no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
            request = (HttpWebRequest)WebRequest.Create(url);   
            request.Method = "Post";
            request.Accept = "*/*";
            request.ContentType = "application/x-www-form-urlencoded";
            // HTTP/1.0 with KeepAlive off opens a new connection for each request.
            request.ProtocolVersion = HttpVersion.Version10;
            request.AllowAutoRedirect = false;          // 禁止302跳转
            request.Timeout = 60 * 1000;
            // Turning off Expect100Continue sends the body at once instead of waiting for a 100
            // Continue reply.
            request.ServicePoint.Expect100Continue = false;
            request.ServicePoint.ConnectionLimit = 200;
            request.CookieContainer = null;
            request.KeepAlive = false;      // 不支持长连接 ,如果返回Connection: close，那么就会报错：基础连接已经关闭: 连接被意外关闭。
            request.AllowAutoRedirect = true;
            request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:26.0) Gecko/20100101 Firefox/26.0";
            request.Headers["appId"] = CommonCenter.QihuiAppID;
            // apiKey and accessToken headers are added only when non-empty, so a call without a
            // token still goes out with appId and serveToken.
            if (!string.IsNullOrEmpty(apiKey))
            {
                request.Headers.Add("apiKey", apiKey);
            }
            if (!string.IsNullOrEmpty(accessToken))
            {
                request.Headers.Add("accessToken", accessToken);
            }
            // A new serveToken is generated for each request.
            request.Headers.Add("serveToken", GenerateServeToken().ToString());
            return request;
        }

        /// <summary>
        /// http表单方式，将字典拼接成key=value&key=value 格式。
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string JoinParameterItems(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            var sb = new StringBuilder();
            foreach (var dritem in parameters)
            {
                // A separator is added before every item except the first: for a=1 and b=2 the
                // result is a=1&b=2, and an empty input gives an empty string.
                if (sb.Length != 0)
                {
                    sb.Append("&");
                }
                sb.AppendFormat("{0}={1}", dritem.Key, dritem.Value);
            }
            return sb.ToString();
        }

        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        public static long GenerateServeToken()
        {
            // The first eight bytes of a new Guid are read as a long, giving a value that changes
            // on each call and may be negative.
            byte[] byteArray = Guid.NewGuid().ToByteArray();
            return BitConverter.ToInt64(byteArray, 0);
        }

        /// <summary>
        /// 从Http头中获取接口返回结果，判断是否成功。
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static ApiHeader GetApiHeader(HttpWebResponse response) 
        {
            var apiResponse = new ApiHeader();
            if (response.Headers != null)
            {
                // Each of quotaCost, quotaRemain and resultCode must be present and numeric, or
                // int.Parse throws.
                apiResponse.QuotaCost = int.Parse(response.Headers["quotaCost"]);
                apiResponse.QuotaRemain = int.Parse(response.Headers["quotaRemain"]);
                apiResponse.ResultCode = int.Parse(response.Headers["resultCode"]);
            }
            return apiResponse;
        }
    }
}
