/*
 * Wraps a landing link in a tracking link and recovers the link again. MakeTracking formats one of
 * two public, writable templates with the account ID, word ID and URL-encoded link. IsTracked
 * recognises such a link by the tracker host in the templates, then pulls the _r parameter back
 * out and URL-decodes it, so passing MakeTracking's output to IsTracked gives the link back.
 */
using System;
using System.Linq;
using System.Web;

namespace VALNOTRA.Report.Model.Trcking
{
    /// <summary>
    /// 跟踪地址帮助类
    /// </summary>
    public static class TrackingHelper
    {
        #region 公开属性

        /// <summary>
        /// 百度的跟踪地址
        /// </summary>
        public static string baiduTrackingUrl = "http://trac.tracker.example/v1/tracking/ex?_e=&_u={0}&_a={0}&_k={1}&_r={2}&_s=1";

        /// <summary>
        /// 奇虎的跟踪地址
        /// </summary>
        public static string qihuTrackingUrl = "http://trac.tracker.example/v1/tracking/ex?_e=&_u={0}&_a={0}&_k={1}&_r={2}&_s=2";

        #endregion

        #region 公开方法

        /// <summary>
        /// 得到跟踪地址
        /// </summary>
        /// <param name="url">要跟踪的地址</param>
        /// <param name="accountId">账户Id</param>
        /// <param name="engineType">引擎类型</param>
        /// <returns>得到跟踪地址</returns>
        public static string MakeTracking(string url, long accountId, SearchEngineType engineType, long wordId)
        {
            //加上跟踪地址
            if (!string.IsNullOrEmpty(url))
            {
                if (url.ToLower().StartsWith("www."))
                {
                    url = "http://" + url;
                }
                string finalUrl = url;

                // Only Baidu and Qihu have templates. For Sogou or any other value, finalUrl stays
                // the link itself, possibly with the added prefix.
                if (engineType == SearchEngineType.Baidu)
                {
                    // Encoding turns the link's own & and = into percent escapes, which keeps
                    // IsTracked's split on & from cutting the embedded link apart.
                    finalUrl = string.Format(baiduTrackingUrl, accountId, wordId, HttpUtility.UrlEncode(url));
                }
                else if (engineType == SearchEngineType.Qihu)
                {
                    finalUrl = string.Format(qihuTrackingUrl, accountId, wordId, HttpUtility.UrlEncode(url));
                }

                return finalUrl;
            }
            return url;
        }

        #region IsTracked 方法 

        static string urlParam = "_r=";

        /// <summary>
        /// 确定是否加了跟踪地址
        /// </summary>
        /// <param name="url">原始地址</param>
        /// <param name="oldUrl">删除跟踪地址之后的地址</param>
        /// <returns>是否存在跟踪地址</returns>
        public static bool IsTracked(string url, out string oldUrl)
        {
            if (!string.IsNullOrEmpty(url) && url.ToLower().Contains("trac.tracker.example"))
            {
                string[] urlPars = url.Split('&');
                foreach (string s in urlPars)
                {
                    // The first piece holds the path and the start of the query, so only a later
                    // piece can begin with _r=. A bare _r= with no value after it is skipped.
                    if (s.StartsWith(urlParam) && s.Length > urlParam.Length)
                    {
                        oldUrl = s.Substring(urlParam.Length, s.Length - urlParam.Length);
                        //解码
                        oldUrl = HttpUtility.UrlDecode(oldUrl);
                        return true;
                    }
                }
            }
            oldUrl = url;
            return false;
        }
        #endregion
        #endregion
    }
}
