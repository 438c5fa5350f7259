using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.UI.Control.Custom
{
    /// <summary>
    /// 自定义时间段：选择开始和结束日期，确定后由 SelectedDateRange 取得
    /// </summary>
    public class DateRangeSelectorForm : XtraForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraEditors.DateEdit dateEditEnd;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;

        /// <summary>
        /// 选择的时间段（确定后有效）
        /// </summary>
        public DateRange SelectedDateRange { get; private set; }

        /// <param name="searchEngineType">数据所属的搜索引擎（各引擎的可选日期相同）</param>
        public DateRangeSelectorForm(SearchEngineType searchEngineType)
        {
            InitializeComponent();
            // 默认为昨天
            dateEditStart.EditValue = DateTime.Now.Date.AddDays(-1);
            dateEditEnd.EditValue = DateTime.Now.Date.AddDays(-1);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
            this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Name = "label1";
            this.label1.Text = "开始日期：";
            // 
            // dateEditStart
            // 
            this.dateEditStart.Location = new System.Drawing.Point(100, 20);
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Size = new System.Drawing.Size(150, 21);
            this.dateEditStart.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 58);
            this.label2.Name = "label2";
            this.label2.Text = "结束日期：";
            // 
            // dateEditEnd
            // 
            this.dateEditEnd.Location = new System.Drawing.Point(100, 55);
            this.dateEditEnd.Name = "dateEditEnd";
            this.dateEditEnd.Size = new System.Drawing.Size(150, 21);
            this.dateEditEnd.TabIndex = 1;
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.Location = new System.Drawing.Point(94, 98);
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonOK.TabIndex = 2;
            this.simpleButtonOK.Text = "确定";
            this.simpleButtonOK.Click += new System.EventHandler(this.simpleButtonOK_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(175, 98);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonCancel.TabIndex = 3;
            this.simpleButtonCancel.Text = "取消";
            // 
            // DateRangeSelectorForm
            // 
            this.AcceptButton = this.simpleButtonOK;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new System.Drawing.Size(272, 135);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateEditStart);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateEditEnd);
            this.Controls.Add(this.simpleButtonOK);
            this.Controls.Add(this.simpleButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DateRangeSelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自定义时间";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            // EditValue is null when a date is cleared, so both values are checked before casting.
            if (!(dateEditStart.EditValue is DateTime) || !(dateEditEnd.EditValue is DateTime))
            {
                XtraMessageBox.Show(this, "请选择开始日期和结束日期。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // .Date drops the time of day; a start equal to the end selects a single day.
            DateTime start = ((DateTime)dateEditStart.EditValue).Date;
            DateTime end = ((DateTime)dateEditEnd.EditValue).Date;
            if (start > end)
            {
                XtraMessageBox.Show(this, "开始日期不能晚于结束日期。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SelectedDateRange = new DateRange() { StartDate = start, EndDate = end };
            // DialogResult is set before Close, so ShowDialog returns OK rather than Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
