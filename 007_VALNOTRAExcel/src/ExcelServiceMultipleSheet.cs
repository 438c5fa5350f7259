/*
 * Writes a list of DataTables into a new Excel workbook through COM, one worksheet per table, then
 * lets the user choose where to save it. ExportExcel fills the workbook's first sheet from the
 * first table and adds a new sheet after the previous one for each later table, so sheet order
 * follows list order. Each sheet gets a bold, gray header row of column names followed by one row
 * per DataRow. The Excel instance is created for each call and quit at the end, whether or not the
 * file was saved.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace VALNOTRA.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// excel生成类
    /// </summary>
    public class ExcelServiceMultipleSheet
    {
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="defaultName"></param>
        /// <param name="tbs"></param>
        public static void ExportExcel(IWin32Window owner, string defaultName ,List<DataTable> tbs)
        {
            // A new Excel process is started for each export; the list must hold at least one
            // table, since tbs[0] is read without a check.
            Excel.Application xlApp = new Excel.ApplicationClass();
            object Nothing = Missing.Value;
            if (xlApp == null)
            {
                MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel");
                return;
            }
            else
            {
                Excel.Workbooks workbooks = xlApp.Workbooks;
                Excel.Workbook workbook = workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet worksheet = null;

                int sheetIndex = 0;
                // The single-sheet template leaves exactly one worksheet, which receives the first
                // table; Worksheets is 1-based.
                worksheet = (Excel.Worksheet)workbook.Worksheets[1];//取得sheet1
                //写入字段 
                worksheet.Name = tbs[sheetIndex].TableName;
                for (int i = 0; i < tbs[sheetIndex].Columns.Count; i++)
                {
                    worksheet.Cells[1, i + 1] = tbs[sheetIndex].Columns[i].ColumnName;

                    Excel.Range range = (Excel.Range)worksheet.Cells[1, i + 1];
                    range.Interior.ColorIndex = 15;
                    range.Font.Bold = true;
                }
                //写入数值
                for (int r = 0; r < tbs[sheetIndex].Rows.Count; r++)
                {
                    for (int i = 0; i < tbs[sheetIndex].Columns.Count; i++)
                    {
                        // DataTable row r, column i lands in sheet row r + 2, column i + 1,
                        // because Excel cells are 1-based and row 1 holds the headers; for example
                        // Rows[0][0] goes to cell A2.
                        worksheet.Cells[r + 2, i + 1] = tbs[sheetIndex].Rows[r][i];
                    }

                }


                for (sheetIndex = 1; sheetIndex < tbs.Count; sheetIndex++)
                {
                    int starIndex = 1;
                    // Passing the previous sheet as the After argument puts each new sheet to the
                    // right of the last one, keeping the order of the list.
                    worksheet = (Excel.Worksheet)workbook.Worksheets.Add(Nothing, worksheet, 1, Nothing);//添加一个sheet


                    //写入字段 
                    worksheet.Name = tbs[sheetIndex].TableName;

                    for (int i = 0; i < tbs[sheetIndex].Columns.Count; i++)
                    {
                        worksheet.Cells[starIndex, i + 1] = tbs[sheetIndex].Columns[i].ColumnName;

                        Excel.Range range = (Excel.Range)worksheet.Cells[starIndex, i + 1];
                        range.Interior.ColorIndex = 15;
                        range.Font.Bold = true;
                    }
                    //写入数值
                    for (int r = 0; r < tbs[sheetIndex].Rows.Count; r++)
                    {
                        for (int i = 0; i < tbs[sheetIndex].Columns.Count; i++)
                        {
                            worksheet.Cells[r + starIndex + 1, i + 1] = tbs[sheetIndex].Rows[r][i];
                        }
                    }
                    starIndex += tbs[sheetIndex].Rows.Count + 2;
                }

                // The user picks the target file; the workbook is saved there and closed before Quit.
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.FileName = defaultName;
                    if (dialog.ShowDialog(owner) == DialogResult.OK)
                    {
                        workbook.SaveAs(dialog.FileName, Nothing, Nothing, Nothing, Nothing, Nothing, Excel.XlSaveAsAccessMode.xlNoChange, Nothing, Nothing, Nothing, Nothing, Nothing);
                    }
                }
                // SaveChanges is false, so when the dialog was cancelled the workbook is discarded
                // and nothing is written.
                workbook.Close(false, Nothing, Nothing);
                xlApp.Quit();
            }

        }

        private void KillProcess(string processName)
        {
            Process myproc = new Process();
            //得到所有打开的进程   
            try
            {
                foreach (Process thisproc in Process.GetProcessesByName(processName))
                {
                    // Each process with the given name is first asked to close its main window; if
                    // that message cannot be sent, for example because it has no main window, the
                    // process is killed.
                    if (!thisproc.CloseMainWindow())
                    {
                        thisproc.Kill();
                    }
                }
            }
            catch (Exception Exc)
            {
                throw new Exception("", Exc);
            }
        }
    }
}
