using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VALNOTRA.Excel;
using Xunit;

namespace Backend.Tests.Excel
{
    public class ExcelServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own folder, which Dispose
        /// deletes.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "excel-tests-" + Guid.NewGuid().ToString("N"));

        public ExcelServiceTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        private static DataTable Sample()
        {
            var t = new DataTable("报告");
            t.Columns.Add("关键词", typeof(string));
            t.Columns.Add("展现", typeof(int));
            t.Columns.Add("说明", typeof(string));
            t.Columns.Add("消费", typeof(decimal));
            // The first row holds a space, a comma and quotes that the CSV writer must quote and
            // escape. The third row holds an empty string.
            t.Rows.Add("北京 医院", 1203, "含,逗号与\"引号\"", 45.67m);
            t.Rows.Add("上海", 0, "普通文本", 0.5m);
            t.Rows.Add("广州", 7, "", 2m);
            return t;
        }

        // The writers that Export runs for the file type the user picks, read back by Import (016's path).
        [Theory]
        [InlineData(".xlsx")]
        [InlineData(".csv")]
        [InlineData(".txt")]
        public void ExportedTableImportsBackWithSameContent(string ext)
        {
            DataTable data = Sample();
            string path = Path.Combine(folder, "搜索词报告" + ext);
            switch (ext)
            {
                case ".xlsx": ExcelService.ExportExcel2007(data, path); break;
                case ".csv": ExcelService.WriteCSV(data, path); break;
                default: ExcelService.WriteDataAsText(data, path); break;
            }

            DataTable back = ExcelService.Import(path);

            Assert.NotNull(back);
            // Column names come back from the header row, in the same order.
            Assert.Equal(data.Columns.Cast<DataColumn>().Select(c => c.ColumnName), back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(data.Rows.Count, back.Rows.Count);
            for (int r = 0; r < data.Rows.Count; r++)
            {
                // Values are compared as strings because the import may not restore the int and
                // decimal column types.
                Assert.Equal(data.Rows[r].ItemArray.Select(v => v.ToString()), back.Rows[r].ItemArray.Select(v => v.ToString()));
            }
        }

        // A file that can't be read: Import shows an error box and returns null instead of throwing.
        [Theory]
        [InlineData("坏文件.xlsx", "this is not a zip package")]
        [InlineData("不存在.csv", null)]
        public void UnreadableFileShowsErrorAndReturnsNull(string name, string content)
        {
            string path = Path.Combine(folder, name);
            if (content != null) { File.WriteAllText(path, content); }
            var captions = new List<string>();
            // Import blocks in a modal message box. This WinForms timer ticks inside that box's
            // message loop, records its caption and closes it.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) { captions.Add(f.Text); f.Close(); }
                };
                timer.Start();

                Assert.Null(ExcelService.Import(path));
            }
            // Each failure must show exactly one box, captioned 错误.
            Assert.Equal(new[] { "错误" }, captions);
        }
    }
}
