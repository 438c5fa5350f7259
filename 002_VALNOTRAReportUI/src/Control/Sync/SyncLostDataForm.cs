using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using VALNOTRA.Common;
using VALNOTRA.Report.BLL.DataDownloader;
using VALNOTRA.Report.UI.Control.Common;

namespace VALNOTRA.Report.UI.Control.Sync
{
    /// <summary>
    /// 下载缺失的数据：打开后逐日下载列表中每个账户缺失的搜索词数据，并显示每一天的下载状态
    /// </summary>
    public class SyncLostDataForm : XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridControlLostData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewLostData;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAccountName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLostDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSyncState;
        private System.Windows.Forms.Label labelProgress;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private System.Windows.Forms.Timer timerRefresh;

        /// <summary>
        /// The grid is bound to this same list, so state changes made on the background thread
        /// appear at the next refresh.
        /// </summary>
        private readonly List<LostDataInfo> lostDatas;
        private CustomThread syncThread;
        /// <summary>
        /// Set on the UI thread in OnClosing and read by the background loop, hence volatile.
        /// </summary>
        private volatile bool isCancelRequested;

        /// <summary>
        /// 是否已下载完所有缺失的日期（中途取消为 false；下载失败的日期显示为“下载失败”）
        /// </summary>
        public bool IsSyncOver { get; private set; }

        public SyncLostDataForm(List<LostDataInfo> lostDatas)
        {
            this.lostDatas = lostDatas;
            InitializeComponent();
            gridControlLostData.DataSource = lostDatas;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridControlLostData = new DevExpress.XtraGrid.GridControl();
            this.gridViewLostData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLostDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSyncState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelProgress = new System.Windows.Forms.Label();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLostData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLostData)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlLostData
            // 
            this.gridControlLostData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlLostData.Location = new System.Drawing.Point(12, 12);
            this.gridControlLostData.MainView = this.gridViewLostData;
            this.gridControlLostData.Name = "gridControlLostData";
            this.gridControlLostData.Size = new System.Drawing.Size(410, 220);
            this.gridControlLostData.TabIndex = 0;
            this.gridControlLostData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLostData});
            // 
            // gridViewLostData
            // 
            this.gridViewLostData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnAccountName,
            this.gridColumnLostDate,
            this.gridColumnSyncState});
            this.gridViewLostData.GridControl = this.gridControlLostData;
            this.gridViewLostData.Name = "gridViewLostData";
            this.gridViewLostData.OptionsBehavior.Editable = false;
            this.gridViewLostData.OptionsView.ShowGroupPanel = false;
            this.gridViewLostData.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewLostData_CustomColumnDisplayText);
            // 
            // gridColumnAccountName
            // 
            this.gridColumnAccountName.Caption = "账户名称";
            this.gridColumnAccountName.FieldName = "AccountName";
            this.gridColumnAccountName.Name = "gridColumnAccountName";
            this.gridColumnAccountName.Visible = true;
            this.gridColumnAccountName.VisibleIndex = 0;
            this.gridColumnAccountName.Width = 150;
            // 
            // gridColumnLostDate
            // 
            this.gridColumnLostDate.Caption = "缺失日期";
            this.gridColumnLostDate.FieldName = "LostDate";
            this.gridColumnLostDate.Name = "gridColumnLostDate";
            this.gridColumnLostDate.Visible = true;
            this.gridColumnLostDate.VisibleIndex = 1;
            this.gridColumnLostDate.Width = 120;
            // 
            // gridColumnSyncState
            // 
            this.gridColumnSyncState.Caption = "状态";
            this.gridColumnSyncState.FieldName = "SyncStateText";
            this.gridColumnSyncState.Name = "gridColumnSyncState";
            this.gridColumnSyncState.Visible = true;
            this.gridColumnSyncState.VisibleIndex = 2;
            this.gridColumnSyncState.Width = 120;
            // 
            // labelProgress
            // 
            this.labelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelProgress.Location = new System.Drawing.Point(12, 245);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(320, 20);
            this.labelProgress.TabIndex = 1;
            this.labelProgress.Text = "正在下载缺失的数据...";
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonClose.Location = new System.Drawing.Point(347, 242);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonClose.TabIndex = 2;
            this.simpleButtonClose.Text = "取消";
            this.simpleButtonClose.Click += new System.EventHandler(this.simpleButtonClose_Click);
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 200;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // SyncLostDataForm
            // 
            this.ClientSize = new System.Drawing.Size(434, 277);
            this.Controls.Add(this.gridControlLostData);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.simpleButtonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncLostDataForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "下载缺失数据";
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLostData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLostData)).EndInit();
            this.ResumeLayout(false);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            timerRefresh.Start();
            // The timer starts before the thread so progress shows while the first day downloads.
            // Starting in OnShown means the download begins once the form is visible.
            syncThread = CustomThread.Start("sync lost data", SyncAll, OnSyncCompleted);
        }

        /// <summary>
        /// 逐日下载（后台线程）；每一天单独下载，失败的日期不影响其他日期
        /// </summary>
        private void SyncAll()
        {
            foreach (LostDataInfo info in lostDatas)
            {
                // The flag is checked only before each day, so a day already started is not
                // skipped by this check.
                if (isCancelRequested)
                {
                    return;
                }
                info.SyncState = SyncState.Syncing;
                try
                {
                    // The lost date is passed as both start and end, so each call covers exactly
                    // one day.
                    SearchKeywordDownloader.Default.DownloadData(info.SearchType, info.AccountId, info.LostDate, info.LostDate);
                    info.SyncState = SyncState.Success;
                }
                catch (Exception ex)
                {
                    // A failed day is logged and marked, and the loop moves on to the next day.
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    info.SyncState = SyncState.Failed;
                }
            }
        }

        private void OnSyncCompleted(CustomThreadResult result)
        {
            syncThread = null;
            // The thread may end after the form has been closed and disposed; nothing on the form
            // is touched then.
            if (this.IsDisposed)
            {
                return;
            }
            timerRefresh.Stop();
            RefreshState();
            // After a cancel the grid shows how far the download got, but IsSyncOver stays false.
            if (isCancelRequested)
            {
                return;
            }
            IsSyncOver = true;
            // DialogResult is OK only when every day succeeded. With any failure the form stays
            // open and the button becomes "确定".
            if (lostDatas.All(d => d.SyncState == SyncState.Success))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            // 有下载失败的日期时留在窗体上，让用户看到是哪几天
            labelProgress.Text = string.Format("{0}天的数据下载失败，报告中将缺少这几天的数据。", lostDatas.Count(d => d.SyncState == SyncState.Failed));
            simpleButtonClose.Text = "确定";
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            RefreshState();
        }

        private void RefreshState()
        {
            gridControlLostData.RefreshDataSource();
            // Counts finished days, success or failure alike; for example 3 of 5 done shows
            // "(3/5)".
            labelProgress.Text = string.Format("正在下载缺失的数据（{0}/{1}）...", lostDatas.Count(d => d.SyncState == SyncState.Success || d.SyncState == SyncState.Failed), lostDatas.Count);
        }

        private void gridViewLostData_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column == gridColumnLostDate && e.Value is DateTime)
            {
                e.DisplayText = ((DateTime)e.Value).ToString("yyyy-MM-dd");
            }
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // 下载中关闭：余下的日期不再下载，报告不生成
            if (syncThread != null && syncThread.Status == CustomThreadStatus.Running)
            {
                // SyncAll reads this flag, and syncThread.Cancel is called as well.
                isCancelRequested = true;
                syncThread.Cancel();
            }
            timerRefresh.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
