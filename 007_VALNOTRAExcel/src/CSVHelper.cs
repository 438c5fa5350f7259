using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VALNOTRA.Excel
{
    /// <summary>
    /// CSV字段的转义与解析
    /// </summary>
    public static class CSVHelper
    {
        private static readonly char[] SpecialChars = new char[] { '"', ',', '\t', '\r', '\n' };

        /// <summary>
        /// 含有分隔符、引号或换行的字段用双引号包起，字段内的引号写两次
        /// </summary>
        public static string GetCSVFormanString(string str)
        {
            // Null, or text without special characters, is returned unchanged. For example, a"b,c
            // becomes "a""b,c".
            if (str == null || str.IndexOfAny(SpecialChars) < 0)
            {
                return str;
            }
            return "\"" + str.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// 按分隔符拆分一行，双引号内的分隔符不拆分，""还原为"
        /// </summary>
        public static IEnumerable<string> CSVParser(string line, char[] separators)
        {
            List<string> result = new List<string>();
            StringBuilder field = new StringBuilder();
            bool inQuotes = false;
            // A quote outside quotes starts a quoted run. For example, "a,b",c with ',' splits
            // into a,b and c.
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (inQuotes)
                {
                    if (c == '"')
                    {
                        // A doubled quote inside quotes is one literal quote. A single quote ends
                        // the quoted run.
                        if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            field.Append('"');
                            i++;
                        }
                        else
                        {
                            inQuotes = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    inQuotes = true;
                }
                else if (separators.Contains(c))
                {
                    result.Add(field.ToString());
                    field.Length = 0;
                }
                else
                {
                    field.Append(c);
                }
            }
            // The last field is always added. An empty line gives one empty field, and a trailing
            // separator gives a trailing empty field.
            result.Add(field.ToString());
            return result;
        }
    }
}
