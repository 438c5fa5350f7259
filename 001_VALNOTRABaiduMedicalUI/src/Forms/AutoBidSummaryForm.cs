using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 竞价详情：任务最近一次竞价的汇总；竞价中时随任务进度（TaskProgressChanged）刷新
    /// </summary>
    public class AutoBidSummaryForm : XtraForm
    {
        #region Field

        AutoBidTask _task;

        #endregion

        public AutoBidSummaryForm(AutoBidTask task)
        {
            InitializeComponent();
            _task = task;
            this.Text = string.Format("竞价详情：{0}", task.Name);
            var summary = task.Summary;
            // A task that has never bid has no Summary, so both counts start at 0.
            ShowSummary(summary == null ? 0 : summary.WordTotalCount, summary == null ? 0 : summary.WordCompletedCount);
        }

        /// <summary>
        /// 竞价控件的进度事件：只处理本窗口的任务
        /// </summary>
        public void autoBidControl1_TaskProgressChanged(AutoBidTask task, int totalCount, int completedCount)
        {
            // Progress for every task arrives here, so other tasks are ignored. IsDisposed stops
            // updates once this window is closed.
            if (task == null || task.Id != _task.Id || IsDisposed)
                return;
            // ShowSummary touches controls, so it goes through RunInvokeAction with this form
            // rather than being called straight from the event.
            CommonCenter.RunInvokeAction(() => ShowSummary(totalCount, completedCount), this, true);
        }

        private void ShowSummary(int totalCount, int completedCount)
        {
            // Checked again because this may run after the event-side check, and the form may have
            // closed in between.
            if (IsDisposed)
                return;
            // Maximum is kept at least 1 and Value is capped at Maximum. Total 0 gives Maximum 1
            // and Value 0, and 12 completed of 10 shows a full bar.
            progressBarTask.Maximum = Math.Max(1, totalCount);
            progressBarTask.Value = Math.Min(completedCount, progressBarTask.Maximum);
            labelProgress.Text = string.Format("进度：{0}/{1}", completedCount, totalCount);
            // Clearing and refilling inside BeginUpdate/EndUpdate repaints once instead of per
            // row.
            listViewSummary.BeginUpdate();
            listViewSummary.Items.Clear();
            // The counts come from the event, but the other figures are read from _task.Summary at
            // refresh time.
            var s = _task.Summary;
            if (s == null)
            {
                AddItem("状态", "该任务还没有竞价过");
            }
            else
            {
                // 竞价中只统计进度，价格和排名的变化在竞价结束时计算
                string none = "-";
                AddItem("状态", s.IsBiding ? "竞价中" : "竞价结束");
                AddItem("开始时间", s.StartTimeText);
                AddItem("结束时间", s.IsBiding ? none : s.EndTimeText);
                AddItem("耗时", s.TimeCostText);
                AddItem("关键词总数", totalCount.ToString());
                AddItem("已完成", completedCount.ToString());
                AddItem("平均每词耗时", s.AverageTimeCostText);
                AddItem("涨价关键词", s.IsBiding ? none : string.Format("{0} 个，共涨 {1:F2} 元", s.UpPriceCount, s.UpTotalPrice));
                AddItem("降价关键词", s.IsBiding ? none : string.Format("{0} 个，共降 {1:F2} 元", s.DownPriceCount, s.DownTotalPrice));
                AddItem("价格不变", s.IsBiding ? none : string.Format("{0} 个", s.SamePriceCount));
                // The original total is shown even while bidding, unlike the other price lines.
                AddItem("原出价合计", string.Format("{0:F2} 元", s.OriginalTotalPrice));
                AddItem("现出价合计", s.IsBiding ? none : string.Format("{0:F2} 元（变化 {1:F2} 元）", s.CurrentTotalPrice, s.ChangedTotalPrice));
                AddItem("排名上升", s.IsBiding ? none : string.Format("{0} 个", s.UpPositionCount));
                AddItem("排名下降", s.IsBiding ? none : string.Format("{0} 个", s.DownPositionCount));
                AddItem("排名不变", s.IsBiding ? none : string.Format("{0} 个", s.SamePositionCount));
            }
            listViewSummary.EndUpdate();
        }

        private void AddItem(string name, string value)
        {
            // Each item fills two columns, name then value.
            listViewSummary.Items.Add(new ListViewItem(new[] { name, value }));
        }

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
        private ListView listViewSummary;
        private ProgressBar progressBarTask;
        private Label labelProgress;
        private SimpleButton simpleButtonClose;

        private void InitializeComponent()
        {
            this.listViewSummary = new ListView();
            this.progressBarTask = new ProgressBar();
            this.labelProgress = new Label();
            this.simpleButtonClose = new SimpleButton();
            this.SuspendLayout();
            // 
            // listViewSummary
            // 
            this.listViewSummary.Columns.Add("项目", 110);
            this.listViewSummary.Columns.Add("数值", 250);
            this.listViewSummary.FullRowSelect = true;
            this.listViewSummary.HeaderStyle = ColumnHeaderStyle.None;
            this.listViewSummary.Location = new Point(12, 12);
            this.listViewSummary.Name = "listViewSummary";
            this.listViewSummary.Size = new Size(380, 290);
            this.listViewSummary.TabIndex = 0;
            this.listViewSummary.View = View.Details;
            // 
            // progressBarTask
            // 
            this.progressBarTask.Location = new Point(12, 312);
            this.progressBarTask.Name = "progressBarTask";
            this.progressBarTask.Size = new Size(380, 18);
            this.progressBarTask.TabIndex = 1;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new Point(12, 344);
            this.labelProgress.Name = "labelProgress";
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.DialogResult = DialogResult.Cancel;
            this.simpleButtonClose.Location = new Point(312, 338);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new Size(80, 26);
            this.simpleButtonClose.TabIndex = 2;
            this.simpleButtonClose.Text = "关闭";
            // 
            // AutoBidSummaryForm
            // 
            this.CancelButton = this.simpleButtonClose;
            this.ClientSize = new Size(404, 376);
            this.Controls.Add(this.listViewSummary);
            this.Controls.Add(this.progressBarTask);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.simpleButtonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoBidSummaryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "竞价详情";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
