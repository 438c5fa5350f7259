/*
 * Reads a tab-separated text file encoded as GB2312 into a DataTable, taking column names from the
 * first line and optionally renaming them. ReadCsv only forwards to IOCsvToTable, which splits
 * each line on tabs, strips a leading quote from the first field and a trailing quote from the
 * last, and adds every following line as a row. All values are kept as strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;


namespace VALNOTRA.Excel
{
    /// <summary>
    /// 导入Txt文件
    /// </summary>
    public static class ImportTxt
    {
        /// <summary>
        /// 明确需要的列字段（因为我的栏位中需要替换列名）
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="needColumns"></param>
        /// <returns></returns>
        public static DataTable ReadCsv(string filePath, Dictionary<string, string> needColumns)
        {
            return IOCsvToTable(filePath, needColumns);
        }



        private static DataTable IOCsvToTable(string filePath, Dictionary<string, string> needColumns)
        {
            int coulumsCounts = 0; //列数
            DataTable dt = new DataTable("myTableName");  //构造dt  
            DataRow dr;
            int i;
            string strline1;
            string[] aryline;
            using (var tr = new StreamReader(filePath, Encoding.GetEncoding("gb2312")))//创建一个读取对象  
            {
                int lineIndex = 0; //行数  
                          //按行读取 并写入到dt 中  
                while ((strline1 = tr.ReadLine()) != null)
                {
                    // Empty fields are kept by the split, so each value stays in its own column;
                    // the tab that ends every exported line is trimmed first.
                    aryline = strline1.TrimEnd('\t').Split(new string[] { "\t" }, StringSplitOptions.None);
                    // TrimEnd removes every trailing tab, so trailing empty fields vanish too:
                    // "a\tb\t\t" gives two fields. The count is taken per line, so a data line may
                    // yield fewer values than the header has columns.
                    coulumsCounts = aryline.Length;
                    if (lineIndex == 0) //定义列  
                        for (i = 0; i < aryline.Length; i++)
                        {
                            DataColumn mydc;
                            if (i == 0)
                            {
                                // Only the quotes at the very start and end of the line are
                                // stripped: a first header of "Name becomes Name, while quotes
                                // inside or around other fields stay.
                                mydc = new DataColumn(aryline[i].TrimStart('\"'));
                            }
                            else if (i == coulumsCounts - 1)
                            {
                                mydc = new DataColumn(aryline[i].TrimEnd('\"'));
                            }
                            else
                            {
                                mydc = new DataColumn(aryline[i]);
                            }
                            if (needColumns != null)
                            {
                                // Keys are matched ignoring case; when none matches,
                                // FirstOrDefault returns a default pair whose Key is null, which
                                // the next check treats as no match. For example, with {"qty":
                                // "Quantity"} a header QTY becomes the column Quantity.
                                var curKV = needColumns.FirstOrDefault(c => string.Compare(c.Key, mydc.ColumnName, StringComparison.InvariantCultureIgnoreCase) == 0);
                                if (!string.IsNullOrEmpty(curKV.Key))
                                {
                                    mydc.ColumnName = curKV.Value;
                                    dt.Columns.Add(mydc);
                                }
                                else
                                {
                                    // Unmapped headers keep their own names; two headers that end
                                    // with the same name make Columns.Add throw.
                                    dt.Columns.Add(mydc);
                                }
                            }
                            else
                            {
                                dt.Columns.Add(mydc);
                            }


                        }
                    else //添加列数据  
                    {
                        dr = dt.NewRow();
                        // Values fill columns by position; when a line has fewer fields than the
                        // header, the remaining columns of the row stay DBNull.
                        for (i = 0; i < coulumsCounts; i++)
                        {
                            if (i == 0)
                            {
                                dr[i] = aryline[i].TrimStart('\"');
                            }
                            else if (i == coulumsCounts - 1)
                            {
                                dr[i] = aryline[i].TrimEnd('\"');
                            }
                            else
                            {
                                dr[i] = aryline[i];
                            }

                        }
                        dt.Rows.Add(dr);
                    }
                    lineIndex++;
                }
            }
            return dt;
        }

    }
}
