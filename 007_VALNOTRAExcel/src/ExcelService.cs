using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using VALNOTRA.Excel.ImportExportExcel;

namespace VALNOTRA.Excel
{
	public static class ExcelService
	{
		private static readonly string InvalidCharsPattern = "[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]";
		private const char ITEM_SPLIT_CHAR = '\t';

		#region Write

		/// <summary>
		/// 创建导出窗口
		/// </summary>
		/// <param name="defaultName">默认导出的文件名</param>
		/// <param name="data">数据</param>
		public static void Export(IWin32Window owner, string defaultName, DataTable data, out string exportPath)
		{
			// exportPath stays null unless the chosen file was written without an exception,
			// including when the dialog is cancelled.
			exportPath = null;
			// Characters that are illegal in file names are removed from the suggested name, so
			// the dialog does not start with an invalid name.
			if (!ValidateFileName(defaultName))
			{
				defaultName = Regex.Replace(defaultName, InvalidCharsPattern, string.Empty);
			}

			SaveFileDialog saveDialog = new SaveFileDialog();
			saveDialog.AddExtension = true;
			saveDialog.DefaultExt = ExcelHelper.GetExt(ExportFileType.XLS);
			saveDialog.OverwritePrompt = true;
			saveDialog.Filter = ExcelHelper.BuildExcelAllFilter();
			saveDialog.FileName = defaultName;

			DialogResult dr = saveDialog.ShowDialog(owner);

			if (dr == DialogResult.OK)
			{
				string error = null;
				try
				{

					switch (ExcelHelper.GetFileType(saveDialog.FileName))
					{
						case ExportFileType.CSV:
							WriteCSV(data, saveDialog.FileName);
							break;
						// Choosing .xls writes the same tab-separated text as .txt, not a binary
						// workbook.
						case ExportFileType.XLS:
							WriteDataAsText(data, saveDialog.FileName);
							break;
						case ExportFileType.XLSX:
							ExportExcel2007(data, saveDialog.FileName);
							break;
						case ExportFileType.TXT:
							WriteDataAsText(data, saveDialog.FileName);
							break;
					}
					exportPath = saveDialog.FileName;
				}
				catch (PathTooLongException ex)
				{
					error = ex.Message;
				}
				catch (IOException)
				{
					error = string.Format("导出失败，无法创建文件：{0}, 原因可能是文件正被其他程序使用"
						, saveDialog.FileName);
				}
				catch (COMException)
				{
					error = "无法导出数据到Excel文件，你可能没有安装97或以上版本的Excel程序。";
				}
				catch (Exception ex)
				{
					error = "导出失败" + Environment.NewLine + Environment.NewLine + ex.Message;
				}

				if (!string.IsNullOrEmpty(error))
				{
					MessageBox.Show(owner, error, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		public static void Export(IWin32Window owner, string defaultName, System.Data.DataTable data)
		{
			string exportPath;
			Export(owner, defaultName, data, out exportPath);
		}

		private static bool ValidateFileName(string fileName)
		{
			char[] illegal = Path.GetInvalidFileNameChars();
			foreach (char c in illegal)
			{
				if (fileName.Contains(c)) { return false; }
			}
			return true;
		}

		/// <summary>
		/// 导出CSV文件
		/// </summary>
		/// <param name="exportData">数据</param>
		/// <param name="fileName">文件名</param>
		public static void WriteCSV(DataTable exportData, string fileName)
		{
			// A null table is rejected before the file is created, so an existing file is left
			// untouched.
			if (exportData == null) { throw new ArgumentNullException("table"); }
			if (exportData.Columns == null) { throw new ArgumentException(); }
			try
			{
				using (Stream fs = new FileStream(fileName,
					FileMode.Create,
					FileAccess.Write))
				{
					if (!fs.CanWrite) { return; }
					// Encoding.Unicode writes UTF-16 little-endian with a byte order mark. Fields
					// are separated by tabs, not commas.
					using (StreamWriter sw = new StreamWriter(fs, Encoding.Unicode))
					{
						sw.AutoFlush = true;

						// Column
						sw.WriteLine(BuildColumn(exportData.Columns));
						// Row
						foreach (DataRow dr in exportData.Rows)
						{
							sw.WriteLine(ArrayToString(dr.ItemArray));
						}
						sw.Flush();
						sw.Close();
					}
				}
			}
			catch (Exception) { throw; }
		}

		/// <summary>
		/// build columns
		/// </summary>
		/// <param name="columns">columns</param>
		/// <returns>string</returns>
		private static string BuildColumn(DataColumnCollection columns)
		{
			string[] colNames = new string[columns.Count];
			for (int i = 0; i < columns.Count; i++)
			{
				// The header uses each column's Caption, while the other writers use ColumnName.
				colNames[i] = columns[i].Caption;
			}
			// return
			return ArrayToString(colNames);
		}

		/// <summary>
		/// Array to String
		/// </summary>
		/// <param name="array">array</param>
		/// <returns>string</returns>
		private static string ArrayToString(ICollection array)
		{
			StringBuilder sb = new StringBuilder(1024);
			foreach (object item in array)
			{
				// DBNull values produce empty text through ToString().
				string strCSVFormatItem = CSVHelper.GetCSVFormanString(item.ToString());
				string strSplitChar = ITEM_SPLIT_CHAR.ToString();
				string strAppend = string.Format("{0}{1}", strCSVFormatItem, strSplitChar);
				sb.Append(strAppend);
			}
			// Drops the trailing tab after the last field. An empty collection gives an empty
			// string.
			if (sb.Length > 0) { sb.Length -= 1; }
			return sb.ToString();
		}



		public static void WriteDataAsText(DataTable data, string destPath)
		{
			if (!File.Exists(destPath))
			{
				FileStream fs = File.Create(destPath);
				fs.Close();
				fs.Dispose();
			}
			else
			{
				File.Delete(destPath);
				FileStream fs = File.Create(destPath);
				fs.Close();
				fs.Dispose();
			}

			// GB2312 is used, so characters outside that code page are not written as-is. Fields
			// containing a tab are wrapped in double quotes, and every line keeps a trailing tab.
			using (StreamWriter sw = new StreamWriter(destPath, false, Encoding.GetEncoding("GB2312")))
			{
				// Get Header
				StringBuilder header = new StringBuilder();
				foreach (var item in data.Columns)
				{
					if (item.ToString().Contains('\t'))
					{
						header.Append("\"" + item.ToString() + "\"");
					}
					else
					{
						header.Append(item.ToString());
					}
					header.Append('\t');
				}
				sw.WriteLine(header.ToString());

				foreach (DataRow dr in data.Rows)
				{
					StringBuilder detail = new StringBuilder();
					for (int i = 0; i < data.Columns.Count; i++)
					{
						if (dr[i].ToString().Contains('\t'))
						{
							detail.Append("\"" + dr[i].ToString() + "\"");
						}
						else
						{
							detail.Append(dr[i].ToString());
						}
						detail.Append('\t');
					}
					sw.WriteLine(detail.ToString());
				}
			}
		}

		public static void ExportExcel2007(DataTable table, string exportFile)
		{
			// Copy the dataTable header to the exportFile's spreadsheet header            
			CreateSpreadsheetWorkbook(exportFile);

			//从WorksheetPart获得Sheet data            
			using (SpreadsheetDocument ssDoc = SpreadsheetDocument.Open(exportFile, true))
			{
			    var workPart = ssDoc.WorkbookPart;
			    // CreateSpreadsheetWorkbook adds exactly one worksheet, so Last() is that sheet.
			    var wsPart = workPart.WorksheetParts.Last();
			    var sheetData = wsPart.Worksheet.GetFirstChild<SheetData>();

			    var shareStringPart = CreateSharedStringTablePart(ssDoc.WorkbookPart);
				shareStringPart.SharedStringTable = new SharedStringTable();
				shareStringPart.SharedStringTable.AppendChild(new SharedStringItem(new Text("ExcelReader")));
				shareStringPart.SharedStringTable.Save();

				// A Row object represents a row in the sheet, it is an open xml data object.
				var headerRow = new Row();
				// The header row is 1, so data rows are written from row 2 (i + 2).
				headerRow.RowIndex = 1;

				// This inserts the header row into the sheet.
				//because column header names are all string.so create it with CreateTextCell method.
				//To write spreadsheet document column by colum,iterate through each column of each row once.
				foreach (DataColumn column in table.Columns)
				{
					Cell cell = CreateTextCell(table.Columns.IndexOf(column) + 1, 1, column.ColumnName);
					headerRow.AppendChild(cell);
				}
				// Insert the header row to the Sheet Data
				sheetData.AppendChild(headerRow);

				//Insert the content into the spreadsheet document.ia is row index in open xml.
				for (int i = 0; i < table.Rows.Count; i++)
				{
					// idea is row index.i+2 means the data start at row 2.
					DataRow dataRow = table.Rows[i];
					sheetData.AppendChild(CreateContentRow(dataRow, i + 2));
				}
			}
		}

		private static SharedStringTablePart CreateSharedStringTablePart(WorkbookPart workbookPart)
		{
			SharedStringTablePart shareStringPart = null;

			if (workbookPart.GetPartsOfType<SharedStringTablePart>().Count() > 0)
			{
				shareStringPart = workbookPart.GetPartsOfType<SharedStringTablePart>().First();
			}
			else
			{
				shareStringPart = workbookPart.AddNewPart<SharedStringTablePart>();
			}
			return shareStringPart;
		}

		private static void CreateSpreadsheetWorkbook(string filepath)
		{
			// Create a spreadsheet document by supplying the filepath.
			// By default, AutoSave = true, Editable = true, and Type = xlsx.
			SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Create(filepath, SpreadsheetDocumentType.Workbook);

			// Add a WorkbookPart to the document.
			WorkbookPart workbookpart = spreadsheetDocument.AddWorkbookPart();
			workbookpart.Workbook = new Workbook();

			// Add a WorksheetPart to the WorkbookPart.
			WorksheetPart worksheetPart = workbookpart.AddNewPart<WorksheetPart>();

			//Create SheetData(连worksheet一同创建) because a worksheet cannot really function without cell data.
			worksheetPart.Worksheet = new Worksheet(new SheetData());

			// Add Sheets to the Workbook.
			Sheets sheets = spreadsheetDocument.WorkbookPart.Workbook.AppendChild(new Sheets());

			// Append a new worksheet and associate it with the workbook.
			Sheet sheet = new Sheet()
			{
				Id = spreadsheetDocument.WorkbookPart.GetIdOfPart(worksheetPart),
				SheetId = 1,
				Name = Path.GetFileNameWithoutExtension(filepath)
			};
			sheets.Append(sheet);

			spreadsheetDocument.Close();
		}

		/// <summary>
		/// 创建excel文件的单元格
		/// </summary>
		/// <param name="columnIndex">值为从左往右数第几列</param>
		/// <param name="rowIndex">值为从上往下数第几行</param>
		/// <param name="cellValue">cell内容</param>
		/// <returns>返回一个Excel Cell</returns>
		private static Cell CreateTextCell(int columnIndex, int rowIndex, object cellValue)
		{
			var cell = new Cell();
			// Values are stored as inline strings in the cell itself, so the shared string table
			// added in ExportExcel2007 is never referenced by any cell.
			cell.DataType = CellValues.InlineString;//设定为字符串格式，字符哈希存储。
			cell.CellReference = GetColumnName(columnIndex) + rowIndex;
			var istring = new InlineString();
			var t = new Text { Text = cellValue.ToString() };
			istring.AppendChild(t);//此处是Inline模式，不为XML创建ssharedstringtable.xml共享池
			cell.AppendChild(istring);

			return cell;
		}

		/// <summary>
		/// 创建excel文件中的数据行
		/// </summary>
		/// <param name="dataRow">DataRow</param>
		/// <param name="rowIndex">对应excel文件中的第几行</param>
		/// <returns>Row 对象</returns>
		private static Row CreateContentRow(DataRow dataRow, int rowIndex)
		{
			Row row = new Row();
			row.RowIndex = (uint)rowIndex;
			for (int i = 0; i < dataRow.Table.Columns.Count; i++)
			{
				//columnIndex index started from 1.
				Cell c = CreateTextCell(i + 1, rowIndex, dataRow[i]);
				row.AppendChild(c);
			}
			return row;
		}

		/// <summary>
		/// 返回一个excel表格的列名，按照ABCDEFG...AA,AB,AC...AAA,..XX排列
		/// </summary>
		/// <param name="columnIndex">从excel表格的第几列开始，如：C， 第三列</param>
		/// <returns>对应excel表格的列名</returns>
		private static string GetColumnName(int columnIndex)
		{
			// Converts a 1-based index to bijective base-26 letters. For 28: (28-1)%26=1 gives
			// 'B', then (28-1)/26=1 gives 'A', so the result is "AB". For 26 the result is "Z". An
			// index of zero or less returns an empty string.
			int dividend = columnIndex;
			string columnName = String.Empty;
			int modulo;
			while (dividend > 0)
			{
				modulo = (dividend - 1) % 26;
				columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
				dividend = (int)((dividend - modulo) / 26);
			}
			return columnName;
		}
		#endregion

		public static DataTable Import(string filePath)
		{
			try
			{
				// 读取csv
				if (Path.GetExtension(filePath).ToLowerInvariant().Equals(".txt"))
				{
					DataTable readTable = ImportTxt.ReadCsv(filePath, null);
					return readTable;
				}

				// 读取Excel
				List<string> sheets = ExcelHelper.GetSheets(filePath);
				string sheetName = sheets.Count > 0 ? sheets[0] : string.Empty;
				if (sheets.Count > 0 && !string.IsNullOrEmpty(sheetName))
				{
					// 如果是.xlsx格式的Excel，使用linq进行数据读取
					if (Path.GetExtension(filePath).ToLowerInvariant().Equals(".xlsx"))
					{
						FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
						DataTable readTable = ImportXlsx.ReadExcel(sheetName,
							fs,
							null);
						fs.Dispose();
						return readTable;
					}
					//否则使用默认机制进行读取
					else
					{
						DataTable readTable = ReadData(filePath, sheetName, null, 0, 0, 0);
						return readTable;
					}
				}
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("找不到该文件。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (FileLoadException)
			{
				MessageBox.Show("文件加载出错。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (IOException)
			{
				MessageBox.Show("文件读取错误，此文件可能正在被其他程序占用。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return null;
		}

		public static DataTable ImportCSVWithTitleByT(string filePath)
		{
			try
			{
				// 读取csv
				if (Path.GetExtension(filePath).ToLowerInvariant().Equals(".csv"))
				{
					DataTable readTable = ImportTxt.ReadCsv(filePath, null);
					return readTable;
				}

				return null;
			}
			catch (FileNotFoundException)
			{
				MessageBox.Show("找不到该文件。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (FileLoadException)
			{
				MessageBox.Show("文件加载出错。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (IOException)
			{
				MessageBox.Show("文件读取错误，此文件可能正在被其他程序占用。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return null;
		}

		public static DataTable Import(IWin32Window owner,
			Dictionary<string, string> needColumns,
			int titleIndex,
			int dataFromIndex)
		{
			return Import(owner, needColumns, titleIndex, dataFromIndex, int.MaxValue);
		}

		/// <summary>
		/// 读取Excel文件
		/// </summary>
		/// <param name="owner">提示窗口的依附窗口体</param>
		/// <param name="needColumns">需要的列</param>
		/// <param name="titleIndex">列标记索引(不是行)</param>
		/// <param name="dataFromIndex">数据读取开始的行</param>
		/// <returns></returns>
		public static DataTable Import(IWin32Window owner,
			Dictionary<string, string> needColumns,
			int titleIndex,
			int dataFromIndex,
			int dataToIndex)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Multiselect = false;
			openFileDialog.AddExtension = true;
			openFileDialog.CheckFileExists = true;
			openFileDialog.Filter = ExcelHelper.FileFilterExcelAllNoTxt;

			if (openFileDialog.ShowDialog(owner) == DialogResult.OK)
			{
				try
				{
					// 读取csv
					if (Path.GetExtension(openFileDialog.FileName).ToLowerInvariant().Equals(".txt"))
					{
						DataTable readTable = ImportTxt.ReadCsv(openFileDialog.FileName, needColumns);
						return readTable;
					}
					else if (Path.GetExtension(openFileDialog.FileName).ToLowerInvariant().Equals(".csv"))
					{
						return ImportTxt.ReadCsv(openFileDialog.FileName, needColumns);
					}


					// 读取Excel
					string sheetName = string.Empty;
					List<string> sheets = ExcelHelper.GetSheets(openFileDialog.FileName);
					if (sheets.Count > 0)
					{
						// A single sheet is used without asking. With several sheets the user
						// picks one, and cancelling returns null.
						if (sheets.Count == 1)
						{
							sheetName = sheets[0];
						}
						else
						{
							using (SheetSelectForm sheetSelected = new SheetSelectForm(sheets))
							{
								sheetSelected.ShowDialog(owner);
								if (sheetSelected.DialogResult != DialogResult.OK)
								{
									return null;
								}
								sheetName = sheetSelected.SelectSheetName;
							}
						}

						if (!string.IsNullOrEmpty(sheetName))
						{
							// 如果是.xlsx格式的Excel，使用linq进行数据读取
							if (Path.GetExtension(openFileDialog.FileName).ToLowerInvariant().Equals(".xlsx"))
							{
								using (FileStream fs = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read))
								{

									DataTable readTable = ImportXlsx.ReadExcel(sheetName,
										fs,
										needColumns);
									fs.Dispose();
									fs.Close();
									try
									{
										// After reading, any Excel process whose main window title
										// ends with this file name (compared in lower case) is
										// ended. Errors from this step are ignored so the table is
										// still returned.
										string fileName = Path.GetFileName(openFileDialog.FileName).ToLower();
										Process[] processes = Process.GetProcessesByName("Excel");
										foreach (Process temp in processes)
										{
											if (temp.MainWindowTitle.ToLower().EndsWith(fileName))
											{
												temp.Kill();
											}
										}
									}
									catch (Exception)
									{
									}
									return readTable;
								}
							}
							//否则使用默认机制进行读取
							else
							{
								DataTable readTable = ReadData(openFileDialog.FileName,
									sheetName,
									needColumns,
									titleIndex,
									dataFromIndex,
									dataToIndex);
								return readTable;
							}
						}
					}
				}
				catch (FileNotFoundException)
				{
					MessageBox.Show(owner, "找不到该文件。"
						, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (FileLoadException)
				{
					MessageBox.Show(owner, "文件加载出错。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (IOException)
				{
					MessageBox.Show(owner, "文件读取错误，此文件可能正在被其他程序占用。"
						, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception ex)
				{
					MessageBox.Show(owner, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// Null is returned on cancel, on any handled error (after a message box), or when no
			// sheet name was obtained.
			return null;
		}

		public static DataTable ReadData(string filePath,
			string sheetName,
			Dictionary<string, string> needColumns,
			int titleIndex,
			int dataFromIndex,
			int dataToIndex)
		{
			DataTable dt = null;
			if (Path.GetExtension(filePath).ToLowerInvariant().Equals(".csv"))
			{
				dt = ExcelHelper.ReadCSV(filePath);
			}
#if OFFICE_INTEROP
			else
			{
				dt = ExcelHelper.ReadExcel(filePath, sheetName, titleIndex, dataFromIndex, dataToIndex);
			}
#endif

			// A table with no rows is returned as read, with no column filtering or renaming.
			if (dt != null && dt.Rows.Count > 0)
			{
				// 判断那些不需要的列
				List<DataColumn> usedColumns = new List<DataColumn>();
				List<DataColumn> removedColumns = new List<DataColumn>();
				if (needColumns != null && needColumns.Any()) // 需要的列的集合有效
				{
					foreach (DataColumn col in dt.Columns)
					{
						// Keys are matched to column names ignoring case. The matched column is
						// renamed to the dictionary value, so callers receive their own expected
						// names. An empty key is treated the same as no match.
						KeyValuePair<string, string> item = needColumns.FirstOrDefault(c => string.Compare(c.Key, col.ColumnName, StringComparison.InvariantCultureIgnoreCase) == 0);
						if (!string.IsNullOrEmpty(item.Key))// 结果不为null，直接将数据表中的该列名修改为预期的名称列表中对应的键值
						{
							col.ColumnName = item.Value;
							usedColumns.Add(col);
						}
						else// 否则记录这一列，稍后进行删除
						{
							removedColumns.Add(col);
						}
					}
				}
				else// 如果设置需要读取的列名为空，则使用实际读取后的数据表内容
				{
					foreach (DataColumn col in dt.Columns)
					{
						usedColumns.Add(col);
					}
				}

				// 删除不需要的列
				foreach (DataColumn col in removedColumns)
				{
					dt.Columns.Remove(col);
				}

				// 删除那些指定的列名下没有数据的行
				bool isAllNull = false;
				// The loop runs backwards so RemoveAt(i) only shifts rows that have already been
				// checked.
				for (int i = dt.Rows.Count - 1; i >= 0; i--)
				{
					// Despite its name, isAllNull is set to true as soon as one used column holds
					// non-blank text. A row is removed only when every used column is null, empty
					// or whitespace.
					isAllNull = false;
					foreach (DataColumn col in usedColumns)
					{
						if (!string.IsNullOrEmpty(dt.Rows[i][col].ToString().Trim()))
						{
							isAllNull = true;
							break;
						}
					}
					if (!isAllNull)
					{
						dt.Rows.RemoveAt(i);
					}
				}
			}
			return dt;
		}

		/// <summary>
		/// 创建导出窗口
		/// </summary>
		/// <param name="defaultName">默认导出的文件名</param>
		/// <param name="data">数据</param>
		public static void Export(IWin32Window owner, string defaultName, Dictionary<string, DataTable> data)
		{
			if (!ValidateFileName(defaultName))
			{
				defaultName = Regex.Replace(defaultName, InvalidCharsPattern, string.Empty);
			}

			SaveFileDialog saveDialog = new SaveFileDialog();
			saveDialog.AddExtension = true;
			saveDialog.DefaultExt = ExcelHelper.GetExt(ExportFileType.XLS);
			saveDialog.OverwritePrompt = true;
			saveDialog.Filter = ExcelHelper.BuildExcelAllFilterXlsx();
			saveDialog.FileName = defaultName;

			DialogResult dr = saveDialog.ShowDialog(owner);

			if (dr == DialogResult.OK)
			{
				string error = null;
				try
				{

					switch (ExcelHelper.GetFileType(saveDialog.FileName))
					{
						// An existing file is deleted first so the copied template does not clash
						// with it. A failed copy is reported as an export error.
						case ExportFileType.XLSX:
							if (File.Exists(saveDialog.FileName)) File.Delete(saveDialog.FileName);
							try
							{
								string filePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/NCBaiduRankHelper/Analysis.xlsx";
								File.Copy(filePath, saveDialog.FileName);
								FileStream fs = new FileStream(saveDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
								fs.Dispose();
							}
							catch { throw; }
							ExportExcel2007(data, saveDialog.FileName);
							break;
						// For every type other than XLSX, this overload writes nothing and shows
						// no error.
						case ExportFileType.CSV:
							break;
						case ExportFileType.XLS:
							break;
						case ExportFileType.TXT:
							break;
					}
				}
				catch (PathTooLongException ex)
				{
					error = ex.Message;
				}
				catch (IOException ex)
				{
					error = string.Format("导出失败，无法创建文件：{0}{1}, 原因可能是文件正被其他程序使用"
						, saveDialog.FileName, ex.Message);
				}
				catch (COMException)
				{
					error = "无法导出数据到Excel文件，你可能没有安装97或以上版本的Excel程序。";
				}
				catch (Exception ex)
				{
					error = "导出失败" + Environment.NewLine + Environment.NewLine + ex.Message;
				}

				if (!string.IsNullOrEmpty(error))
				{
					MessageBox.Show(owner, error, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}



		/// <summary>
		/// Each table goes to the worksheet at the same 1-based position as the table in the
		/// dictionary, so the workbook at exportFile must already have that many sheets. Keys and
		/// Values enumerate in the same order, so Keys.ElementAt(index - 1) is the name for the
		/// current table.
		/// </summary>
		public static void ExportExcel2007(Dictionary<string, DataTable> tables, string exportFile)
		{

			int index = 1;
			foreach (var table in tables.Values)
			{
				//首先保证能读取到表头
				Dictionary<string, string> needColumns = new Dictionary<string, string>();
				foreach (DataColumn column in table.Columns)
				{
					needColumns.Add(column.ColumnName, column.ColumnName);
				}
				try
				{
					// The package is opened, saved and closed again for every table, so each sheet
					// is written to disk before the next one starts.
					var excel = SpreadsheetDocument.Open(exportFile, true);

					var sheet = excel.WorkbookPart.Workbook.Descendants<Sheet>().ElementAt(index - 1); //操作已有的某个表
					sheet.Name = tables.Keys.ElementAt(index - 1); //修改表的名称
					var ws = ((WorksheetPart)excel.WorkbookPart.GetPartById(sheet.Id)).Worksheet;
					for (int i = 0; i < needColumns.Count; i++)
					{
						SetCellText(ws, 1, i + 1, needColumns.ElementAt(i).Key);

					}
					for (int i = 0; i < table.Rows.Count; i++)
					{
						for (int j = 0; j < needColumns.Count; j++)
						{
							string columnName = needColumns.Keys.ElementAt(j);
							// Data starts on row 2 because row 1 holds the headers. Every value is
							// written as its ToString() text, so numbers and dates arrive as
							// strings.
							SetCellText(ws, i + 2, j + 1, table.Rows[i][needColumns[columnName]].ToString());
						}
					}
					excel.Save(); //保存
					excel.Close();
				}
				catch (Exception)
				{
					throw;
				}
				index++;
			}

		}

		/// <summary>
		/// 写入已有工作表的单元格（行、列从1开始）：没有的行和单元格按顺序插入，已有单元格保留其格式
		/// </summary>
		private static void SetCellText(Worksheet ws, int rowIndex, int columnIndex, string text)
		{
			var sheetData = ws.GetFirstChild<SheetData>() ?? ws.AppendChild(new SheetData());
			var row = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value >= rowIndex);
			if (row == null || row.RowIndex.Value != rowIndex)
			{
				var newRow = new Row() { RowIndex = (uint)rowIndex };
				row = row == null ? sheetData.AppendChild(newRow) : sheetData.InsertBefore(newRow, row);
			}
			var newCell = CreateTextCell(columnIndex, rowIndex, text);
			foreach (Cell cell in row.Elements<Cell>())
			{
				int index = GetColumnIndex(cell.CellReference.Value);
				if (index == columnIndex)
				{
					newCell.StyleIndex = cell.StyleIndex;
					row.ReplaceChild(newCell, cell);
					return;
				}
				if (index > columnIndex)
				{
					row.InsertBefore(newCell, cell);
					return;
				}
			}
			row.AppendChild(newCell);
		}

		private static int GetColumnIndex(string cellReference)
		{
			int index = 0;
			foreach (char c in cellReference.TakeWhile(char.IsLetter))
			{
				index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
			}
			return index;
		}
	}
}
