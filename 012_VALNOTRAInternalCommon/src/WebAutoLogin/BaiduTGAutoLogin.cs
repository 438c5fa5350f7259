using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using VALNOTRA.CrawlerComm;

namespace VALNOTRA.WebAutoLogin
{
    /// <summary>
    /// 通过百度登录服务（cas.baidu.com）登录：POST 用户名、密码和密保问题/答案，
    /// 返回 JSON：{"status":0,"cookie":"..."} 为成功，其他 status 附 errorMsg 为失败原因
    /// </summary>
    internal class BaiduTGAutoLogin : IWebAutoLogin
    {
        private const string LoginUrl = "http://cas.baidu.com/?action=login";
        private const int Timeout = 30 * 1000;

        /// <summary>
        /// 连不上登录服务时的错误代码（网络错误）
        /// </summary>
        private const string NetworkErrorCode = "20001";

        /// <summary>
        /// On success it returns (true, null) and sets the cookie. Otherwise it returns (false,
        /// error) and cookie stays null. Null arguments are sent as empty fields.
        /// </summary>
        public KeyValuePair<bool, CrawlException> LoginMedical(string userName, string password, string secretQuestion, string secretAnswer, out string cookie)
        {
            cookie = null;
            JObject json;
            try
            {
                // Each field is percent-escaped so that &, = or non-ASCII text in a password or
                // answer cannot break the form body.
                string body = string.Format("username={0}&password={1}&question={2}&answer={3}",
                    Uri.EscapeDataString(userName ?? string.Empty), Uri.EscapeDataString(password ?? string.Empty),
                    Uri.EscapeDataString(secretQuestion ?? string.Empty), Uri.EscapeDataString(secretAnswer ?? string.Empty));
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(LoginUrl);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                request.Timeout = Timeout;
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    json = JObject.Parse(reader.ReadToEnd());
                }
            }
            catch (Exception ex)
            {
                // Any failure up to and including parsing is reported under the network code,
                // including a timeout or a reply that is not JSON.
                return new KeyValuePair<bool, CrawlException>(false, new CrawlException(NetworkErrorCode, "登录服务访问失败：" + ex.Message, ex));
            }

            // This is outside the try, so a reply without status throws to the caller instead of
            // returning a result.
            int status = (int)json["status"];
            if (status == 0)
            {
                cookie = (string)json["cookie"];
                return new KeyValuePair<bool, CrawlException>(true, null);
            }
            string message = (string)json["errorMsg"];
            // The service's status becomes the error code, so status 5 gives code "5".
            return new KeyValuePair<bool, CrawlException>(false, new CrawlException(status.ToString(), message, new Exception(message)));
        }
    }
}
