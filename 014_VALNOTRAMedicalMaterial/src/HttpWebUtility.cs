/*
 * Sends form-encoded HTTP POST requests that carry a fixed cookie and a Referer built from a user
 * id, and returns the decompressed UTF-8 body. SendHttpRequest calls CreatePostResponse, which
 * gets its headers from CreatePostRequest and its body from JoinParameterItems. The response is
 * then checked for a lost session in two ways: a final URL that differs from the requested one,
 * and known error texts matched by CheckResponseResult. These cases, and the text shown when
 * requests are too frequent, raise OnlineRequestException with a code. Callers can tell a session
 * problem (urn:network:003) from rate limiting (urn:network:004).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace VALNOTRA.Medical.Material
{
    public class HttpWebUtility
    {
        private const string DefaultUserAgent = "Mozilla/5.0 (compatible; MSIE 7.0; Windows NT 6.0)";
        private const string DefaultAccept = "text/*";
        private const string DefaultContentType = "text/html";
        /// <summary>
        /// Used both as the time allowed to get a response and as the time allowed for each stream
        /// read or write.
        /// </summary>
        private const int DefaultSyncTimeout = 30 * 1000; // ms
        private const bool DefaultAllowAutoRedirect = true;
        private const int DefaultConnectionLimit = 200;
        private const string RefererUrlFormat = "http://health.baidu.com/?userId={0}";

        private readonly string userId;
        private readonly string requestedCookie;
        private readonly Version defaultProtocolVersion = HttpVersion.Version10;

        public HttpWebUtility(string httpUserID, string httpCookie)
        {
            this.userId = httpUserID;
            this.requestedCookie = httpCookie;
        }
        /// <summary>
        /// 创建一个POST请求
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public HttpWebRequest CreatePostRequest(string url)
        {
            // The header setup below goes in order, and a property assigned twice keeps its second
            // value. The ContentType sent is application/x-www-form-urlencoded, matching the body
            // that JoinParameterItems builds.
            HttpWebRequest result = (HttpWebRequest)WebRequest.Create(url);

            result.Accept = DefaultAccept;
            result.ContentType = DefaultContentType;
            // With no container, cookies returned by the server are not kept. The only cookie sent
            // is the raw header added at the end.
            result.CookieContainer = null;
            result.KeepAlive = false;
            result.Referer = string.Format(RefererUrlFormat, userId);
            result.AllowAutoRedirect = DefaultAllowAutoRedirect;
            result.ProtocolVersion = this.defaultProtocolVersion;
            result.Timeout = DefaultSyncTimeout;
            result.ReadWriteTimeout = DefaultSyncTimeout;
            result.ServicePoint.ConnectionLimit = DefaultConnectionLimit;
            result.UserAgent = DefaultUserAgent;
            // Advertises gzip and deflate; SendHttpRequest decompresses according to the
            // response's ContentEncoding.
            result.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-cn");
            result.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
            result.Method = "Post";
            result.ContentType = "application/x-www-form-urlencoded";
            result.Headers.Add("x-requested-with", "XMLHttpRequest");
            result.Referer = string.Format(RefererUrlFormat, userId);
            // The single-string Headers.Add form takes "name:value", so this adds a Cookie header
            // whose value is the whole cookie string given to the constructor.
            result.Headers.Add("Cookie:" + requestedCookie);
            return result;
        }
        /// <summary>
        /// 创建一个POST响应
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public HttpWebResponse CreatePostResponse(string url, IDictionary<string, string> parameters)
        {
            HttpWebRequest request = null;
            request = CreatePostRequest(url);

            // When the dictionary is empty, no body is written and ContentLength is left unset. A
            // null dictionary throws here.
            if (parameters.Count > 0)
            {
                string parameterString = JoinParameterItems(parameters);
                // The joined string is encoded as ASCII, so any non-ASCII character in a key or
                // value is replaced rather than sent as-is.
                byte[] postBytes = new ASCIIEncoding().GetBytes(parameterString);

                request.ContentLength = postBytes.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(postBytes, 0, postBytes.Length);
                }
            }
            return (HttpWebResponse)request.GetResponse();
        }

        /// <summary>
        /// 获取请求的响应结果
        /// </summary>
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string SendHttpRequest(string url, IDictionary<string, string> parameters)
        {
            string result = string.Empty;
            HttpWebResponse response = null;

            try
            {
                response = CreatePostResponse(url, parameters);
                if (!response.ResponseUri.ToString().ToLower().StartsWith(url.ToLower()))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Message:无效的Token凭据");
                    Exception tokenException = new Exception(sb.ToString());
                    throw new OnlineRequestException("urn:network:003", tokenException.Message, tokenException, TraceEventType.Error);
                }

                using (Stream stream = response.GetResponseStream())
                {
                    Stream secondStream = stream;
                    // Picks the decompressing wrapper from the response's Content-Encoding: gzip
                    // wins if both names appear, and an unknown or empty encoding reads the raw
                    // stream.
                    if (response.ContentEncoding.ToLower().Contains("gzip"))
                    {
                        secondStream = new System.IO.Compression.GZipStream(stream,
                            System.IO.Compression.CompressionMode.Decompress);
                    }
                    else if (response.ContentEncoding.ToLower().Contains("deflate"))
                    {
                        secondStream = new System.IO.Compression.DeflateStream(stream,
                            System.IO.Compression.CompressionMode.Decompress);
                    }
                    if (secondStream != null)
                    {
                        using (StreamReader streamReader = new StreamReader(secondStream, System.Text.Encoding.UTF8))
                        {
                            result = streamReader.ReadToEnd();
                            // Runs on the full decoded text, so an error page can throw even after
                            // a successful HTTP status.
                            this.CheckResponseResult(result);
                        }
                    }
                }
            }
            finally
            {
                // The response is closed on every path, including when one of the session checks
                // throws.
                if (response != null)
                {
                    response.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// 检查百度返回结果
        /// </summary>
        /// <param name="result"></param>
        protected void CheckResponseResult(string result)
        {
            Regex regex = new Regex("\"status\":[\"]?(?<value>[^\":,]*)[\"]*");
            // The "you have no authority to perform this operation" page means the cookie lacks
            // access; it is reported as urn:network:003 together with the full body.
            if (result.Contains("对不起，您没有权力执行当前操作。"))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Message:无效的Token凭据,没有百度健康访问权限");
                sb.AppendLine(string.Format("Result:{0}", result));
                Exception tokenException = new Exception(sb.ToString());
                throw new OnlineRequestException("urn:network:003", tokenException.Message, tokenException, TraceEventType.Error);
            }
            // All three texts must appear together, which marks a redirect to the login service;
            // it is also reported as urn:network:003.
            if (result.Contains("redirectURL") &&  result.Contains("cas.baidu.com")  && result.Contains("health.baidu.com") )
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Message:无效的Token凭据");
                sb.AppendLine(string.Format("Result:{0}", result));
                Exception tokenException = new Exception(sb.ToString());
                throw new OnlineRequestException("urn:network:003", tokenException.Message, tokenException, TraceEventType.Error);
            }
            // The "take a break / access too frequent" page is given its own code,
            // urn:network:004, so callers can separate rate limiting from a bad session.
            if (result.Contains("休息一下吧") && result.Contains("访问过于频繁"))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(string.Format("Result:{0}", result));
                Exception tokenException = new Exception(sb.ToString());
                throw new OnlineRequestException("urn:network:004", tokenException.Message, tokenException, TraceEventType.Error);
            }
        }
        /// <summary>
        /// 拼接参数
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public string JoinParameterItems(IDictionary<string, string> parameters)
        {
            // Pairs come out in dictionary enumeration order, with no URL encoding: {a:1, b:2}
            // gives "a=1&b=2", and an empty dictionary gives "".
            StringBuilder result = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                if (result.Length != 0)
                {
                    result.Append("&");
                }

                result.AppendFormat("{0}={1}", pair.Key, pair.Value);
            }
            return result.ToString();
        }
    }
}
