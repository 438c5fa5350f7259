using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace VALNOTRA.Excel.ImportExportExcel
{
    /// <summary>
    /// 用OpenXML读取.xlsx文件（不需要安装Excel）
    /// </summary>
    public static class ImportXlsx
    {
        /// <summary>
        /// 读取指定工作表：第一行为列名，其后每行为一条数据，值都按文本读取
        /// </summary>
        /// <param name="sheetName">工作表名（不区分大小写；找不到时读第一个工作表）</param>
        /// <param name="stream">xlsx文件流</param>
        /// <param name="needColumns">需要的列（键为文件中的列名，值为改后的列名）；为空时读取全部列</param>
        public static DataTable ReadExcel(string sheetName, Stream stream, Dictionary<string, string> needColumns)
        {
            DataTable dt = new DataTable();
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(stream, false))
            {
                WorkbookPart workbookPart = doc.WorkbookPart;
                List<Sheet> sheets = workbookPart.Workbook.Descendants<Sheet>().ToList();
                // Matched by name, ignoring case, with the first sheet as fallback. A workbook
                // with no sheets gives an empty table.
                Sheet sheet = sheets.FirstOrDefault(s => string.Equals(s.Name, sheetName, StringComparison.OrdinalIgnoreCase)) ?? sheets.FirstOrDefault();
                if (sheet == null)
                {
                    return dt;
                }
                Worksheet worksheet = ((WorksheetPart)workbookPart.GetPartById(sheet.Id)).Worksheet;
                SharedStringTable sst = workbookPart.SharedStringTablePart == null ? null : workbookPart.SharedStringTablePart.SharedStringTable;

                bool isTitle = true;
                foreach (Row row in worksheet.Descendants<Row>())
                {
                    Dictionary<int, string> values = new Dictionary<int, string>();
                    int next = 0;
                    foreach (Cell cell in row.Elements<Cell>())
                    {
                        // Empty cells may be left out of a row, so the column comes from the
                        // reference. Without a reference, the cell follows the previous one.
                        int col = cell.CellReference == null ? next : GetColumnIndex(cell.CellReference.Value);
                        values[col] = GetCellText(cell, sst);
                        next = col + 1;
                    }
                    if (isTitle)
                    {
                        // 空的列名记为"Unrecognized"加列号
                        int colCount = values.Count == 0 ? 0 : values.Keys.Max() + 1;
                        // The width comes from the highest column in the title row. For example,
                        // titles only in A and C give a column C named "Unrecognized2"... and B
                        // named "Unrecognized2", with C keeping its title.
                        for (int i = 0; i < colCount; i++)
                        {
                            string colName = values.ContainsKey(i) && !string.IsNullOrEmpty(values[i]) ? values[i] : "Unrecognized" + (i + 1);
                            // Asterisks become spaces and the name is trimmed, so "*Name" becomes
                            // "Name". Duplicate names make Columns.Add throw.
                            dt.Columns.Add(new DataColumn(colName.Replace('*', ' ').Trim()));
                        }
                        isTitle = false;
                        continue;
                    }
                    DataRow dr = dt.NewRow();
                    foreach (KeyValuePair<int, string> kv in values)
                    {
                        // Values beyond the title row's columns are dropped.
                        if (kv.Key < dt.Columns.Count)
                        {
                            dr[kv.Key] = kv.Value;
                        }
                    }
                    dt.Rows.Add(dr);
                }
            }

            // 只保留需要的列，并改为预期的列名
            if (needColumns != null && needColumns.Any())
            {
                // The columns are copied to a list so that they can be removed inside the loop.
                foreach (DataColumn col in dt.Columns.Cast<DataColumn>().ToList())
                {
                    // Keys match column names ignoring case. When there is no match, the default
                    // pair has a null Key.
                    KeyValuePair<string, string> item = needColumns.FirstOrDefault(c => string.Compare(c.Key, col.ColumnName, StringComparison.InvariantCultureIgnoreCase) == 0);
                    if (!string.IsNullOrEmpty(item.Key))
                    {
                        col.ColumnName = item.Value;
                    }
                    else
                    {
                        dt.Columns.Remove(col);
                    }
                }
            }
            return dt;
        }

        private static string GetCellText(Cell cell, SharedStringTable sst)
        {
            if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
            {
                return cell.InlineString == null ? string.Empty : cell.InlineString.InnerText;
            }
            string text = cell.CellValue == null ? string.Empty : cell.CellValue.Text;
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString && sst != null)
            {
                // The cell value is a zero-based index into the shared string table.
                return sst.Elements<SharedStringItem>().ElementAt(int.Parse(text)).InnerText;
            }
            return text;
        }

        /// <summary>
        /// 单元格引用（如"AB3"）转为从0开始的列号
        /// </summary>
        private static int GetColumnIndex(string cellReference)
        {
            // For example, "AB3": A gives 1, then B gives 1*26+2=28, and minus 1 gives column 27.
            int index = 0;
            foreach (char c in cellReference.TakeWhile(char.IsLetter))
            {
                index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            }
            return index - 1;
        }
    }
}
