using System.Collections.Generic;
using System.Windows.Forms;

namespace VALNOTRA.Excel.ImportExportExcel
{
    /// <summary>
    /// Excel文件有多个工作表时，选择要导入的工作表
    /// </summary>
    public class SheetSelectForm : Form
    {
        /// <summary>
        /// Holds the sheet names in the order the caller passed them.
        /// </summary>
        private readonly ListBox lbSheets = new ListBox();

        public SheetSelectForm(List<string> sheets)
        {
            Text = "选择工作表";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(260, 220);

            lbSheets.SetBounds(10, 10, 240, 165);
            // Throws if sheets is null; an empty list gives an empty box.
            lbSheets.Items.AddRange(sheets.ToArray());
            if (lbSheets.Items.Count > 0)
            {
                // Preselects the first sheet so OK or Enter returns a name without a click. With
                // no sheets nothing is selected and SelectSheetName is null.
                lbSheets.SelectedIndex = 0;
            }
            // A double click closes with OK only when an item is selected.
            lbSheets.DoubleClick += (s, e) => { if (lbSheets.SelectedItem != null) { DialogResult = DialogResult.OK; } };

            Button btnOk = new Button { Text = "确定", DialogResult = DialogResult.OK };
            btnOk.SetBounds(94, 185, 75, 25);
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(175, 185, 75, 25);

            Controls.Add(lbSheets);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// 选中的工作表名
        /// </summary>
        public string SelectSheetName
        {
            // Null when nothing is selected; callers must check it even after OK.
            get { return lbSheets.SelectedItem as string; }
        }
    }
}
