using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Reflection;
using System.IO;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;

namespace VALNOTRA.Excel
{
    // Microsoft.Office.Interop.Excel 不由NuGet提供：未定义 OFFICE_INTEROP 时，经Excel(COM)读取的代码不参与编译
#if OFFICE_INTEROP
    using Excel = Microsoft.Office.Interop.Excel;
#endif

    /// <summary>
    /// Excel工具类
    /// </summary>
    public static class ExcelHelper
    {
        // 文件过滤保存组合
        public static readonly string FileFilterCsv = string.Format("{0}|*.csv", "CSV文件(*.csv)");
        public static readonly string FileFilterXls = string.Format("{0}|*.xls", "Excel文件 97-2003版本(*.xls)");
        public static readonly string FileFilterXlsx = string.Format("{0}|*.xlsx", "Excel文件 2003以上版本(*.xlsx)");
        public static readonly string FileFilterTxt = string.Format("{0}|*.txt", "文本文件(*.txt)");
        public static readonly string FileFilterExcelAll = string.Format("{0}|*.xls;*.xlsx;*.csv;*.txt", "文件(*.xls;*.xlsx;*.csv;*.txt)");
        public static readonly string FileFilterExcelAllNoTxt= string.Format("{0}|*.xls;*.xlsx;*.csv", "文件(*.xls;*.xlsx;*.csv)");
        private const string FileFilterSplitChar = "|";

        /// <summary>
        /// 返回扩展名
        /// </summary>
        /// <param name="extType"></param>
        /// <returns></returns>
        public static string GetExt(ExportFileType extType)
        {
            switch (extType)
            {
                case ExportFileType.CSV:
                    return ".csv";
                case ExportFileType.XLS:
                    return ".xls";
                case ExportFileType.XLSX:
                    return ".xlsx";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 获取所有文未过滤条件
        /// </summary>
        /// <returns></returns>
        internal static string BuildExcelAllFilter()
        {
            //这里的顺序种类导出窗体有关联，不要改变
            return BuildFileFiltersString(FileFilterXlsx, FileFilterXls, FileFilterCsv, FileFilterTxt);
        }
        internal static string BuildExcelAllFilterXlsx()
        {
            //这里的顺序种类导出窗体有关联，不要改变
            return BuildFileFiltersString(FileFilterXlsx);
        }
        /// <summary>
        /// 以|间隔的文本
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static string BuildFileFiltersString(params string[] values)
        {
            string str = string.Join(FileFilterSplitChar, values);
            return str.Trim(FileFilterSplitChar[0]);
        }

        /// <summary>
        /// 获取文件类型
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        internal static ExportFileType GetFileType(string path)
        {
            var fileType = ExportFileType.Unknown;
            if (string.IsNullOrEmpty(path))
            {
                return fileType;
            }
            // Extensions are compared in lower case, so ".XLSX" and ".xlsx" map to the same type;
            // anything else stays Unknown.
            string ext = Path.GetExtension(path).ToLowerInvariant();
            if (ext == ".csv")
            {
                fileType = ExportFileType.CSV;
            }
            else if (ext == ".xls")
            {
                fileType = ExportFileType.XLS;
            }
            else if (ext == ".xlsx")
            {
                fileType = ExportFileType.XLSX;
            }
            else if (ext == ".txt")
            {
                fileType = ExportFileType.TXT;
            }
            return fileType;
        }

        /// <summary>
        /// 获取excle的sheet名称
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static List<string> GetSheets(string filePath)
        {
            List<string> result = new List<string>();
            // A CSV file has no sheets, so one placeholder name "default" is returned; files that
            // are neither .csv nor .xlsx are opened through Excel.
            if (Path.GetExtension(filePath).ToLowerInvariant().Equals(".csv"))
            {
                result.Add("default");
            }
            else if (Path.GetExtension(filePath).ToLowerInvariant().Equals(".xlsx"))
            {
                result = GetSheetNamesX(filePath);
            }
#if OFFICE_INTEROP
            else
            {
                result = GetSheetNames(filePath);
            }
#endif
            return result;
        }


        /// <summary>
        /// Reads .xlsx sheet names with the Open XML SDK without starting Excel; hidden sheets are
        /// included here, unlike the Excel path.
        /// </summary>
        private static List<string> GetSheetNamesX(string filePath)
        {
            using (FileStream document = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (SpreadsheetDocument spreadSheet = SpreadsheetDocument.Open(document, false))
                {
                    IEnumerable<Sheet> sheets = spreadSheet.WorkbookPart.Workbook.Descendants<Sheet>();
                    List<string> r = new List<string>();
                    if (sheets != null)
                    {
                        foreach (Sheet item in sheets)
                        {
                            if (item != null)
                            {
                                r.Add(item.Name);
                            }
                        }
                    }
                    return r;
                }
            }
        }

#if OFFICE_INTEROP
        private static List<string> GetSheetNames(string path)
        {
            // The third argument opens the workbook read-only. The workbook is left open in the
            // shared Excel instance afterwards.
            Excel.Workbook workBook = ExcelApp.Workbooks.Open(path,
                Missing.Value,
                true,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value,
                Missing.Value);
            Excel.Worksheet[] sheets = GetSheets(workBook);
            List<string> result = new List<string>();
            if (sheets != null)
            {
                foreach (Excel.Worksheet sheet in sheets)
                {
                    if (sheet != null)
                    {
                        // Only visible sheets are listed, so hidden and very hidden sheets never
                        // appear.
                        if (sheet.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            result.Add(sheet.Name);
                        }
                    }
                }
            }
            return result;
        }
        static Excel._Application excelApp = null;
        /// <summary>
        /// One hidden Excel instance is created on first use and shared by all later calls; alerts
        /// are off and add-ins are uninstalled so that opening files shows no dialogs.
        /// </summary>
        static Excel._Application ExcelApp
        {
            get
            {
                if (excelApp == null)
                {
                    excelApp = new Excel.ApplicationClass();
                    excelApp.Visible = false;
                    excelApp.DisplayAlerts = false;
                    foreach (Excel.AddIn addin in excelApp.AddIns)
                    {
                        addin.Installed = false;
                    }
                }
                return excelApp;
            }
        }
        private static Excel.Worksheet[] GetSheets(Excel.Workbook workBook)
        {
            Excel.Worksheet[] worksheets = null;
            if (workBook != null)
            {
                int worksheetsCount = 0;
                // The array is sized to the worksheet count, and sheets that are not worksheets,
                // such as chart sheets, are skipped, so every slot is filled in order.
                worksheets = new Excel.Worksheet[workBook.Worksheets.Count];
                foreach (Object objSheet in workBook.Sheets)
                {
                    if (objSheet is Excel.Worksheet)
                    {
                        worksheets.SetValue(objSheet, worksheetsCount);
                        worksheetsCount++;
                    }
                }
            }
            return worksheets;
        }
#endif
        /// <summary>
        /// 读取CSV文件
        /// </summary>
        public static DataTable ReadCSV(string filePath)
        {
            DataTable csvDataTable = null;
            IList<string> list = new List<string>();
            using (StreamReader sr = new StreamReader(filePath, Encoding.Default, true))
            {
                while (!sr.EndOfStream)
                {
                    list.Add(sr.ReadLine());
                }
            }
            if (list.Count > 0)
            {
                char[] separators = new char[] { '\t' };
                // Tab is tried first; if the header line gives one field or fewer, comma is tried
                // instead. For example, "a,b,c" has no tab and becomes three columns with comma as
                // the separator.
                var titles = list[0].Split(separators);
                //首表头不Vp然后B接
                if (titles.Count() <= 1)
                {
                    separators = new char[] { ',' };
                    titles = list[0].Split(separators);
                }
                if (titles.Count() < 1)
                    return null;
                InitDataTable(out csvDataTable, titles);

                // The header line is removed before parsing, so every remaining line is treated as
                // data, including blank lines.
                list.Remove(list[0]);

                foreach (var line in list)
                {
                    var row = CSVHelper.CSVParser(line, separators).ToArray();
                    if (row != null && row.Length > 0)
                    {
                        if (row.Length > csvDataTable.Columns.Count)
                        {
                            // Extra values beyond the header count are dropped; a shorter row
                            // leaves the trailing columns empty.
                            row = row.Take(csvDataTable.Columns.Count).ToArray();
                        }
                        csvDataTable.Rows.Add(row);
                    }
                }

            }
            return csvDataTable;
        }

        /// <summary>
        /// 表头
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="cols"></param>
        private static void InitDataTable(out DataTable dt, string[] cols)
        {
            dt = new DataTable();
            string tempColName;
            foreach (var item in cols)
            {
                // Asterisks in headers, such as required-field marks like "*Name", become spaces
                // and are trimmed, so the column is named "Name".
                tempColName = item.Replace('*', ' ').Trim();
                dt.Columns.Add(new DataColumn(tempColName));
            }
        }

#if OFFICE_INTEROP
        /// <summary>
        /// 从起始行（depict --描述,titleIndex）读取表头，接着读数据
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sheetName"></param>
        /// <param name="titleIndex">表头</param>
        /// <param name="dataFromIndex"></param>
        /// <param name="dataToIndex"></param>
        /// <returns></returns>
        public static DataTable ReadExcel(string path, string sheetName, int titleIndex, int dataFromIndex, int dataToIndex)
        {

            DataTable detailTable = new DataTable();

            Excel.Workbook workBook = OpenWorkbook(path);
            Excel.Worksheet workSheet = GetWorkSheetByName(workBook, sheetName);
            // Value2 is a 1-based array that starts at the first used cell, so titleIndex and the
            // data indexes count from the top of the used range, not from sheet row 1.
            object[,] datas = (object[,])workSheet.UsedRange.Value2;//将数据读入到一个二维数组中
            if (datas == null)
            {
                return null;
            }
            //列数
            int colCount = datas.GetLength(1);
            var rowCount = datas.GetLength(0);
            for (int i = 1; i <= colCount; i++)
            {
                // An empty header cell is named "Unrecognized" plus its column number, for example
                // "Unrecognized3".
                var colName = (datas[titleIndex, i] ?? "Unrecognized" + i).ToString().Replace('*', ' ').Trim();
                detailTable.Columns.Add(new DataColumn(colName));
            }

            // Returns null when the data start row lies past the used range; an oversized
            // dataToIndex is cut to the last used row.
            if (rowCount < dataFromIndex)
            {
                return null;
            }
            dataToIndex = Math.Min(rowCount, dataToIndex);
            //循环读取数据
            for (int i = dataFromIndex; i <= dataToIndex; i++)
            {
                // The header row is skipped when it falls inside the data range.
                if (i != titleIndex)
                {
                    DataRow dr = detailTable.NewRow();
                    for (int j = 1; j <= colCount; j++)
                    {
                        dr[j - 1] = datas.GetValue(i, j);
                    }
                    detailTable.Rows.Add(dr);
                }
            }
            workBook.Close(Type.Missing, Type.Missing, Type.Missing);

            return detailTable;
        }

        #region 提取公共方法
        /// <summary>
        /// 根据指定的工作表名得到工作表
        /// </summary>
        /// <param name="workBook">工作表</param>
        /// <param name="sheetName">工作表名</param>
        /// <returns>工作表对象</returns>
        private static Excel.Worksheet GetWorkSheetByName(Excel.Workbook workBook, string sheetName)
        {
            Excel.Worksheet firstSheet = null;
            foreach (Excel.Worksheet workSheet in GetSheets(workBook))
            {
                if (workSheet != null)
                {
                    // The name is matched ignoring case; when no sheet matches, the first
                    // worksheet is returned instead.
                    if (string.Equals(workSheet.Name, sheetName, StringComparison.OrdinalIgnoreCase))
                    {
                        return workSheet;
                    }
                    if (firstSheet == null)
                    {
                        firstSheet = workSheet;
                    }
                }
            }
            return firstSheet;
        }

        /// <summary>
        /// 打开制定的Excel表格
        /// </summary>
        /// <param name="workBookName">Excel表格名称</param>
        /// <returns>Excel表格</returns>
        private static Excel.Workbook OpenWorkbook(string workBookName)
        {
            if (!File.Exists(workBookName))
            {
                throw new FileNotFoundException("File not found.", workBookName);
            }
            if (IsNotOpenWorkbook(workBookName))
            {
                // Uses the backing field directly, so ExcelApp must have been created before this
                // call; the just-opened workbook then becomes the active one that is returned.
                excelApp.Workbooks.Open(workBookName, Type.Missing,
                                        Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing,
                                        Type.Missing, Type.Missing,
                                        Type.Missing);
            }
            return GetCurrentWorkbook();
        }

        /// <summary>
        /// 获取当前的Excel的活动Workbook
        /// </summary>
        /// <returns>Excel的活动Workbook</returns>
        private static Excel.Workbook GetCurrentWorkbook()
        {
            Excel.Workbook workBook = ExcelApp.ActiveWorkbook;
            if (workBook == null)
            {
                workBook = CreateNewWorkbook();
            }
            return workBook;
        }

        /// <summary>
        /// 创建新的Workbook,并默认添加1个工作表.<br/>
        /// 主要用于解决Excel 2003和excel 2007对象属性存在不兼容问题
        /// </summary>
        /// <returns>Workbook</returns>
        private static Excel.Workbook CreateNewWorkbook()
        {
            Excel.Workbook workBook = excelApp.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            return workBook;
        }

        /// <summary>
        /// 是否未打开该Workbook
        /// </summary>
        /// <param name="workBookName"></param>
        /// <returns></returns>
        private static bool IsNotOpenWorkbook(string workBookName)
        {
            bool flag = false;
            // Returns true only for an existing file that is not already open; an already-open
            // workbook is activated instead so that the active workbook is the one returned.
            if (!string.IsNullOrEmpty(workBookName) && File.Exists(workBookName))
            {
                foreach (Excel._Workbook workbook in ExcelApp.Workbooks)
                {
                    // FullName is compared exactly, so a path that differs only in case or form is
                    // treated as not open.
                    if (workbook.FullName == workBookName)
                    {
                        flag = true;
                        workbook.Activate();
                    }
                }
                if (!flag)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
#endif
    }
}
