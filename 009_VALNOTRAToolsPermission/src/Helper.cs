/*
 * Provides static helpers for the permission client: a Unix-seconds timestamp used in request
 * signing, a POST request factory for form-encoded bodies, and JSON conversion through
 * ServiceStack.Text. Deserialization runs under one shared lock, so concurrent callers take turns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ServiceStack.Text;

namespace VALNOTRATools.Permission
{
    public class Helper
    {
        /// <summary>
        /// Shared by every JsonDeserialize call, across all threads and all generic types.
        /// </summary>
        public static object LockObject = new object();

        /// <summary>
        /// 获得Now time linux 时间戳
        /// </summary>
        /// <returns></returns>
        public static string GetNowTimeStamp()
        {
            // Subtracting the 1970 epoch from UtcNow gives elapsed seconds since the epoch, e.g.
            // about 1357200101 for a moment early in 2013.
            TimeSpan ts = DateTime.UtcNow - DateTime.Parse("1970-01-01 00:00:00");
            // The "0" format rounds to whole seconds, so 1357200101.6 becomes "1357200102".
            return ts.TotalSeconds.ToString("0");
        }

        /// <summary>
        /// 生成post request
        /// </summary>
        /// <returns></returns>
        public static HttpWebRequest CreateRequest(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST";
            return request;
        }


        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strjson"></param>
        /// <returns></returns>
        public static T JsonDeserialize<T>(string strjson)
        {
            // Null, empty or a bare empty array all yield default(T), which is null for class
            // types such as ServiceResult.
            if (string.IsNullOrEmpty(strjson)) return default(T);
            if (strjson.Equals("[]", StringComparison.InvariantCultureIgnoreCase)) return default(T);
            try
            {
                lock (LockObject)
                {
                    // Only one deserialization runs at a time process-wide because of the lock
                    // above.
                    return JsonSerializer.DeserializeFromString<T>(strjson);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获得Json'数组'类型的字符串形如："[1, '2', {}]"
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection"></param>
        /// <param name="toStringElement">是否将所有子元素都转换为字符串</param>
        /// <returns></returns>
        public static string ToJsonArrayString<T>(IEnumerable<T> collection, bool toStringElement = false)
        {
            if (collection != null)
            {
                StringBuilder sb = new StringBuilder("[");
                foreach (T item in collection)
                {
                    // The builder starts as "[" with length 1, so a comma is added before each
                    // item except the first: items 1 and 2 give "[1,2]", or "[\"1\",\"2\"]" with
                    // toStringElement.
                    if (sb.Length > 1)
                    {
                        sb.Append(',');
                    }
                    if (toStringElement)
                    {
                        sb.Append(string.Format("\"{0}\"", item.ToString()));
                    }
                    else
                    {
                        sb.Append(item.ToString());
                    }
                }
                return sb.Append("]").ToString();
            }
            // A null collection gives an empty string, not "[]".
            return string.Empty;
        }

        /// <summary>
        /// 将对象序列化为Json字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">要序列化的对象</param>
        /// <returns></returns>
        public static string JsonSerialize<T>(T obj)
        {
            return JsonSerializer.SerializeToString(obj);
        }
    }
}
