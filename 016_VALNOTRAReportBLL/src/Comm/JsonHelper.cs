/*
 * Converts between JSON text and objects with ServiceStack.Text, and builds a JSON array string by
 * hand from a sequence. Deserialization returns the type's default for empty input or "[]", and
 * runs library calls one at a time under a shared lock. Serialization and array building take no
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ServiceStack.Text;

namespace VALNOTRA.Report.BLL.Comm
{
    public class JsonHelper
    {
        /// <summary>
        /// Shared by every JsonDeserialize call, so only one deserialization runs at a time across
        /// the process; JsonSerialize does not take it.
        /// </summary>
        public static object LockObject = new object();

        /// <param name="strjson">请确保该字符串为可反序列化为T类型的对象，如果为一个非json字符串，请不要调用该方法</param>
        public static T JsonDeserialize<T>(string strjson)
        {
            // Null or "" returns default(T): null for reference types, a zero value for value
            // types.
            if (string.IsNullOrEmpty(strjson))
            {
                return default(T);
            }
            //当字符串为 [] 时，表示对象为空，返回默认对象
            if (strjson.Equals("[]", StringComparison.InvariantCultureIgnoreCase))
            {
                return default(T);
            }
            try
            {
                lock (LockObject)
                {
                    T result = ServiceStack.Text.JsonSerializer.DeserializeFromString<T>(strjson);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 创建json数组字符串
        /// </summary>
        public static string ToJsonArrayString<T>(System.Collections.Generic.IEnumerable<T> collection, bool toStringElement = false)
        {
            if (collection != null)
            {
                StringBuilder json = new StringBuilder("[");
                foreach (var item in collection)
                {
                    // Length above 1 means an element already follows the "[", so commas go only
                    // between elements: {1,2} builds "[1", then ",2", then "]".
                    if (json.Length > 1)
                    {
                        json.Append(',');
                    }
                    if (toStringElement)
                    {
                        // Each element's ToString() text is wrapped in double quotes as returned,
                        // so {a,b} gives ["a","b"].
                        json.Append(string.Format("\"{0}\"", item.ToString()));
                    }
                    else
                    {
                        // Unquoted elements must already be JSON literals, such as numbers, for
                        // the result to parse.
                        json.Append(item.ToString());
                    }
                }
                json.Append("]");
                return json.ToString();
            }
            // A null collection gives an empty string, while an empty collection gives "[]".
            return string.Empty;
        }

        public static string JsonSerialize<T>(T obj)
        {
            return JsonSerializer.SerializeToString<T>(obj);
        }
    }
}
