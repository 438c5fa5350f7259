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
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 同步账户：打开后即从线上下载账户的全部计划、单元和关键词（逐个计划显示进度），
    /// 再同步医院信息和监控文件夹。有计划同步成功时，账户ID记入 SyncedIds，由调用方刷新任务。
    /// </summary>
    public class SyncDataForm : XtraForm
    {
        #region Field

        VALNOTRAAccountData _account;
        List<SyncPlanData> _plans = new List<SyncPlanData>();
        bool _isSyncing;

        #endregion

        public SyncDataForm(VALNOTRAAccountData account, List<AutoBidTask> tasks)
        {
            InitializeComponent();
            // tasks：同步后调用方按 SyncedIds 刷新这些任务（正在运行的任务重载关键词），窗口本身不用它们
            _account = account;
            // Stays empty if the form closes without syncing or if no plan completes.
            SyncedIds = new List<long>();
            this.Text = string.Format("同步账户：{0}", account == null ? string.Empty : account.Name);
        }

        /// <summary>
        /// 本次同步了物料的账户ID
        /// </summary>
        public List<long> SyncedIds { get; private set; }

        #region Override

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_account == null)
            {
                Close();
                return;
            }
            // Set on the UI thread before the worker starts, so OnClosing refuses to close until
            // the completion callback clears the flag.
            _isSyncing = true;
            simpleButtonClose.Enabled = false;
            labelStatus.Text = "正在获取账户的推广计划...";
            var account = _account;
            CustomThread.Start("sync account material", () =>
            {
                // A failed login throws. The completion callback reports it through
                // result.Exception, with no plan counted as completed.
                if (!CookieManager.EnsureCookie(account, this))
                {
                    throw new InvalidOperationException("账户登录失败，无法同步。");
                }
                string cookie = CookieManager.GetCookie(account.ID).Cookie;
                PerformanceTimeRange timeRange = CommonConfigManager.CommonConfig.PerformanceTimeRange;
                var plans = MedicalMaterialInterface.Instance.GetAllCampaigns(account.ID, cookie, timeRange)
                                                            .Select(p => new SyncPlanData(p, 0)).ToList();
                // Every plan starts as Syncing, so a plan the download never reports on stays not
                // Completed and is counted as failed.
                plans.ForEach(p => p.Status = SyncPlanStatus.Syncing);
                CommonCenter.RunInvokeAction(() =>
                {
                    _plans = plans;
                    gridControlPlans.DataSource = _plans;
                    RefreshProgress();
                }, this);
                // 全账户下载：线上已不存在的计划同时从本地删除。每个计划完成或失败时回调（在下载线程上）。
                MedicalMaterialInterface.Instance.DownloadBaiduVALNOTRAMaterial(true, account.ID, cookie, plans.Select(p => p.ID).ToList(), timeRange,
                    plan => SetPlanStatus(plan.PlanID, SyncPlanStatus.Completed),
                    planId => SetPlanStatus(planId, SyncPlanStatus.Failed));
                CommonCenter.RunInvokeAction(() => labelStatus.Text = "正在同步医院信息和监控文件夹...", this, true);
                TaskBll.Instance.SyncHospitalInfo(account.ID, cookie);
                account.Hospital = LocalDataBLL.Default.GetHostHospitalInfo(account.ID);
                SyncMaterial.Default.DownloadMonitorFolder(account.ID, cookie);
            }, result =>
            {
                _isSyncing = false;
                if (IsDisposed)
                    return;
                simpleButtonClose.Enabled = true;
                int completed = _plans.Count(p => p.Status == SyncPlanStatus.Completed);
                // Counts every plan that is not Completed, including any left Syncing; e.g. 10
                // plans with 7 completed and 2 failed reports 3 failed.
                int failed = _plans.Count(p => p.Status != SyncPlanStatus.Completed);
                // Recorded as long as one plan completed, even when a later step (hospital info,
                // monitor folder) threw.
                if (completed > 0)
                {
                    SyncedIds.Add(account.ID);
                }
                RefreshProgress();
                labelStatus.Text = string.Format("同步结束：{0} 个计划同步完成，{1} 个计划同步失败。", completed, failed);
                if (result.Exception != null)
                {
                    LogHandlerService.DefaultLogger.WriteLog(result.Exception);
                    labelStatus.Text += "同步出错：" + result.Exception.Message;
                    XtraMessageBox.Show(this, "同步账户出错：" + result.Exception.Message, "同步账户", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            });
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // 下载线程结束前不能关闭
            e.Cancel = _isSyncing;
            base.OnClosing(e);
        }

        #endregion

        private void SetPlanStatus(long planId, SyncPlanStatus status)
        {
            // Runs on the download thread. An unknown plan ID changes nothing but still refreshes
            // the progress.
            var plan = _plans.FirstOrDefault(p => p.ID == planId);
            if (plan != null)
            {
                plan.Status = status;
            }
            CommonCenter.RunInvokeAction(RefreshProgress, this, true);
        }

        private void RefreshProgress()
        {
            int done = _plans.Count(p => p.Status == SyncPlanStatus.Completed || p.Status == SyncPlanStatus.Failed);
            // At least 1 so the bar stays valid with no plans. Value is clamped because a value
            // above Maximum throws.
            progressBarSync.Maximum = Math.Max(1, _plans.Count);
            progressBarSync.Value = Math.Min(done, progressBarSync.Maximum);
            if (_isSyncing)
            {
                labelStatus.Text = string.Format("正在同步推广计划：{0}/{1}", done, _plans.Count);
            }
            gridViewPlans.RefreshData();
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
        private GridControl gridControlPlans;
        private GridView gridViewPlans;
        private GridColumn gridColumnName;
        private GridColumn gridColumnStatus;
        private ProgressBar progressBarSync;
        private Label labelStatus;
        private SimpleButton simpleButtonClose;

        private void InitializeComponent()
        {
            this.gridControlPlans = new GridControl();
            this.gridViewPlans = new GridView();
            this.gridColumnName = new GridColumn();
            this.gridColumnStatus = new GridColumn();
            this.progressBarSync = new ProgressBar();
            this.labelStatus = new Label();
            this.simpleButtonClose = new SimpleButton();
            this.SuspendLayout();
            // 
            // gridControlPlans
            // 
            this.gridControlPlans.Location = new Point(12, 12);
            this.gridControlPlans.MainView = this.gridViewPlans;
            this.gridControlPlans.Name = "gridControlPlans";
            this.gridControlPlans.Size = new Size(460, 300);
            this.gridControlPlans.TabIndex = 0;
            this.gridControlPlans.ViewCollection.AddRange(new BaseView[] { this.gridViewPlans });
            // 
            // gridViewPlans
            // 
            this.gridViewPlans.Columns.AddRange(new GridColumn[] { this.gridColumnName, this.gridColumnStatus });
            this.gridViewPlans.GridControl = this.gridControlPlans;
            this.gridViewPlans.Name = "gridViewPlans";
            this.gridViewPlans.OptionsBehavior.Editable = false;
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "推广计划";
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.VisibleIndex = 0;
            this.gridColumnName.Width = 300;
            // 
            // gridColumnStatus
            // 
            this.gridColumnStatus.Caption = "同步状态";
            this.gridColumnStatus.FieldName = "StatusText";
            this.gridColumnStatus.Name = "gridColumnStatus";
            this.gridColumnStatus.VisibleIndex = 1;
            this.gridColumnStatus.Width = 140;
            // 
            // progressBarSync
            // 
            this.progressBarSync.Location = new Point(12, 320);
            this.progressBarSync.Name = "progressBarSync";
            this.progressBarSync.Size = new Size(460, 18);
            this.progressBarSync.TabIndex = 1;
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new Point(12, 344);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(370, 36);
            this.labelStatus.TabIndex = 2;
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.DialogResult = DialogResult.OK;
            this.simpleButtonClose.Location = new Point(392, 348);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new Size(80, 26);
            this.simpleButtonClose.TabIndex = 3;
            this.simpleButtonClose.Text = "关闭";
            // 
            // SyncDataForm
            // 
            this.ClientSize = new Size(484, 388);
            this.Controls.Add(this.gridControlPlans);
            this.Controls.Add(this.progressBarSync);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.simpleButtonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncDataForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "同步账户";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
