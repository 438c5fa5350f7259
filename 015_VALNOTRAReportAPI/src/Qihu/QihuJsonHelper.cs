/*
 * Converts between JSON text and objects with ServiceStack.Text, and builds JSON-style array
 * strings from any sequence.
 */
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Text;

namespace VALNOTRA.Report.API.Qihu
{
    public static class QihuJsonHelper
    {
        /// <summary>
        /// This lock is public and static, so every JsonDeserialize call in the process shares it
        /// and deserialization runs one call at a time.
        /// </summary>
        public static object LockObject = new object();

        public static T JsonDeserialize<T>(string strjson)
        {
            // Null, empty or the literal [] yields default(T), which is null for reference types,
            // without calling the serializer.
            if (string.IsNullOrEmpty(strjson))
            {
                return default(T);
            }
            if (strjson.Equals("[]", StringComparison.InvariantCultureIgnoreCase))
            {
                return default(T);
            }
            T obj;
            try
            {
                lock (LockObject)
                {
                    obj = JsonSerializer.DeserializeFromString<T>(strjson);
                    return obj;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string ToJsonArrayString<T>(this IEnumerable<T> collection, bool toStringElement = false)
        {
            if (collection != null)
            {
                StringBuilder sb = new StringBuilder("[");
                foreach (T item in collection)
                {
                    // A length above 1 means an element already follows the opening bracket, so
                    // commas go only between items: 1 and 2 give [1,2], or ["1","2"] with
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

            // A null collection gives an empty string, while an empty one gives [].
            return string.Empty;
        }

        public static string JsonSerialize<T>(T obj)
        {
            return JsonSerializer.SerializeToString(obj);
        }
    }
}
