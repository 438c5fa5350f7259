using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 竞价历史：任务保存过的每次竞价汇总，最近的在前
    /// </summary>
    public class AutoBidHistoryForm : XtraForm
    {
        #region Field

        AutoBidTask _task;

        #endregion

        public AutoBidHistoryForm(AutoBidTask task)
        {
            InitializeComponent();
            _task = task;
            this.Text = string.Format("竞价历史：{0}", task.Name);
        }

        #region Override

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            List<AutoBidSummary> summaries;
            try
            {
                // A null result counts as no history. Sorting by StartTime descending puts the
                // latest run first.
                summaries = (TaskBll.Instance.GetTaskAutoBidSummary(_task.AccountId, _task.Id) ?? new AutoBidSummary[0])
                                .OrderByDescending(s => s.StartTime).ToList();
            }
            catch (Exception ex)
            {
                // On failure the error is logged and shown. The grid then binds an empty list, so
                // the form still opens and reads "共 0 次竞价".
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(this, "读取竞价历史失败：" + ex.Message, "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                summaries = new List<AutoBidSummary>();
            }
            // Columns bind by the FieldName strings in InitializeComponent. Renaming an
            // AutoBidSummary property leaves its column blank instead of failing to compile.
            gridControlHistory.DataSource = summaries;
            labelCount.Text = string.Format("共 {0} 次竞价", summaries.Count);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private IContainer components;
        private GridControl gridControlHistory;
        private GridView gridViewHistory;
        private Label labelCount;
        private SimpleButton simpleButtonClose;

        private void InitializeComponent()
        {
            this.gridControlHistory = new GridControl();
            this.gridViewHistory = new GridView();
            this.labelCount = new Label();
            this.simpleButtonClose = new SimpleButton();
            this.SuspendLayout();
            // 
            // gridControlHistory
            // 
            this.gridControlHistory.Location = new Point(12, 12);
            this.gridControlHistory.MainView = this.gridViewHistory;
            this.gridControlHistory.Name = "gridControlHistory";
            this.gridControlHistory.Size = new Size(960, 360);
            this.gridControlHistory.TabIndex = 0;
            this.gridControlHistory.ViewCollection.AddRange(new BaseView[] { this.gridViewHistory });
            // 
            // gridViewHistory
            // 
            this.gridViewHistory.Columns.AddRange(new GridColumn[] {
                new GridColumn { Caption = "开始时间", FieldName = "StartTimeText", VisibleIndex = 0, Width = 170 },
                new GridColumn { Caption = "结束时间", FieldName = "EndTimeText", VisibleIndex = 1, Width = 170 },
                new GridColumn { Caption = "耗时", FieldName = "TimeCostText", VisibleIndex = 2, Width = 90 },
                new GridColumn { Caption = "关键词数", FieldName = "WordTotalCount", VisibleIndex = 3, Width = 60 },
                new GridColumn { Caption = "完成数", FieldName = "WordCompletedCount", VisibleIndex = 4, Width = 60 },
                new GridColumn { Caption = "涨价词数", FieldName = "UpPriceCount", VisibleIndex = 5, Width = 60 },
                new GridColumn { Caption = "降价词数", FieldName = "DownPriceCount", VisibleIndex = 6, Width = 60 },
                new GridColumn { Caption = "排名上升", FieldName = "UpPositionCount", VisibleIndex = 7, Width = 60 },
                new GridColumn { Caption = "排名下降", FieldName = "DownPositionCount", VisibleIndex = 8, Width = 60 },
                new GridColumn { Caption = "原出价合计", FieldName = "OriginalTotalPrice", VisibleIndex = 9, Width = 70 },
                new GridColumn { Caption = "现出价合计", FieldName = "CurrentTotalPrice", VisibleIndex = 10, Width = 70 } });
            this.gridViewHistory.GridControl = this.gridControlHistory;
            this.gridViewHistory.Name = "gridViewHistory";
            this.gridViewHistory.OptionsBehavior.Editable = false;
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.Location = new Point(12, 386);
            this.labelCount.Name = "labelCount";
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.DialogResult = DialogResult.Cancel;
            this.simpleButtonClose.Location = new Point(892, 380);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new Size(80, 26);
            this.simpleButtonClose.TabIndex = 1;
            this.simpleButtonClose.Text = "关闭";
            // 
            // AutoBidHistoryForm
            // 
            this.CancelButton = this.simpleButtonClose;
            this.ClientSize = new Size(984, 418);
            this.Controls.Add(this.gridControlHistory);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.simpleButtonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoBidHistoryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "竞价历史";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
