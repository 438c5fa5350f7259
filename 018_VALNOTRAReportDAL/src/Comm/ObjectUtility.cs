/*
 * Parses and builds comma-separated strings. GetArray and GetStringFrom convert between a flat
 * list and a typed array. The two Convert methods split on commas first and then read each item's
 * own fields, which are separated by "**". Empty input gives null from GetArray but an empty array
 * from the Convert methods.
 */
using System;
using System.Globalization;
using System.Linq;
using VALNOTRA.Report.Model.VALNOTRABaiduModel;

namespace VALNOTRA.Report.DAL.Comm
{
    public static class ObjectUtility
    {
        public const char defaultSplitter = ',';
        /// <summary>
        /// Each piece goes through Convert.ChangeType, so "1,2,3" with T = int gives [1, 2, 3], and
        /// a piece that cannot be converted to T throws. Null or empty input gives null, not an
        /// empty array.
        /// </summary>
        public static T[] GetArray<T>(string flatString)
        {
            if (string.IsNullOrEmpty(flatString))
                return null;
            T[] result;
            var arr = flatString.Split(defaultSplitter);
            var count = arr.Length;
            result = new T[count];
            for (int i = 0; i < count; i++)
                result[i] = (T)Convert.ChangeType(arr[i], typeof(T));
            return result;
        }

        /// <summary>
        /// Joins the ToString of each element with commas, so [1, 2, 3] gives "1,2,3", which
        /// GetArray&lt;int&gt; reads back. A null array gives an empty string, and a null element
        /// throws.
        /// </summary>
        public static string GetStringFrom<T>(T[] array)
        {
            if (array == null)
                return string.Empty;
            return string.Join(",", array.Select(p => p.ToString()).ToArray());
        }

        /// <summary>
        /// 转换为BudgetOfflineTime[]
        /// </summary>
        /// <param name="objStr"></param>
        /// <returns></returns>
        public static BudgetOfflineTime[] ConvertBudgetOfflineTime(string objStr)
        {
            if (string.IsNullOrEmpty(objStr))
            {
                return new BudgetOfflineTime[0];
            }

            string[] strArray = objStr.Split(',');
            int count = strArray.Length;
            BudgetOfflineTime[] result = new BudgetOfflineTime[count];
            for (int i = 0; i < count; i++)
            {
                // Inside one item, fields are separated by "**"; the item is rewritten with commas
                // and split again. str[0] must match the pattern exactly, including the literal
                // zone text CST, and str[1] is the integer flag. An item with no "**" has no
                // second field, so the index throws.
                string[] str = strArray[i].Replace("**", ",").Split(',');
                DateTime blTime = System.DateTime.ParseExact(str[0], "ddd MMM dd HH:mm:ss CST yyyy", CultureInfo.InvariantCulture);
                BudgetOfflineTime budOffTime = new BudgetOfflineTime();
                budOffTime.Time = blTime;
                budOffTime.Flag = Convert.ToInt32(str[1]);

                result[i] = budOffTime;
            }

            return result;
        }

        /// <summary>
        /// 转换为Schedule[]
        /// </summary>
        /// <param name="objStr"></param>
        /// <returns></returns>
        public static Schedule[] ConvertSchedule(string objStr)
        {
            if (string.IsNullOrEmpty(objStr))
            {
                return new Schedule[0];
            }

            string[] strArray = objStr.Split(',');
            int count = strArray.Length;
            Schedule[] result = new Schedule[count];
            for (int i = 0; i < count; i++)
            {
                // For example, "1**8**18" becomes WeekDay 1, StartHour 8 and EndHour 18. Each item
                // needs at least three fields.
                string[] str = strArray[i].Replace("**", ",").Split(',');

                Schedule scheTime = new Schedule();
                scheTime.WeekDay = Convert.ToInt32(str[0]);
                scheTime.StartHour = Convert.ToInt32(str[1]);
                scheTime.EndHour = Convert.ToInt32(str[2]);
                result[i] = scheTime;
            }

            return result;
        }

    }
}
