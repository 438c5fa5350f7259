/*
 * A DevExpress user control that shows the search-word report for the account or project chosen in
 * a report tree. RefreshData stores the load condition, updates the project label, looks up any
 * cached data group for that condition in dataPool and redraws every pane. The create-report
 * button first finds dates in the selected range with no stored report data, offers a sync dialog
 * for them, and only then loads keyword data. The loaded data is stored in dataPool under the
 * condition, and the panes are redrawn. The button path needs CurrentCondition to have been set by
 * RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.UI.Control.Common;
using VALNOTRA.Report.BLL.InterfaceImple;
using VALNOTRA.Report.UI.Control.Sync;
using DevExpress.XtraCharts;
using VALNOTRA.Report.BLL;
using VALNOTRA.Report.Common.UIModel.ReportModel;
namespace VALNOTRA.Report.UI.Control.ReportControl
{
    public partial class ACSearchWordReportControl : DevExpress.XtraEditors.XtraUserControl, ISEMReportContext
    {
        /// <summary>
        /// Cache of loaded data groups, at most one per condition added by LoadSearchKeyword, so
        /// returning to an earlier condition reuses its data without reloading; entries are never
        /// removed here.
        /// </summary>
        List<ACTrackDataGroup> dataPool = new List<ACTrackDataGroup>();

        public ACSearchWordReportControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it sets properties on the chart that
            // InitializeComponent creates.
            InitializeSummaryReport();
        }

        #region IValnotraReportContext Members
        public ReportType ContextType
        {
            get { return ReportType.ACSearchWordReport; }
        }

        public string Title
        {
            get { return ReportHelper.GetTextByReportType(ContextType); }
        }

        public System.Windows.Forms.Control ReportControl
        {
            get { return this; }
        }

        /// <summary>
        /// Set only by RefreshData. CheckLostDates and LoadSearchKeyword read CurrentNode from it
        /// without a null check, so a condition with a node must be loaded before the button is
        /// used.
        /// </summary>
        ReportLoadCondition _currentCondition;
        public ReportLoadCondition CurrentCondition
        {
            get { return _currentCondition; }
        }

        DateRange CurrentDateRange
        {
            get { return this.dateRangeSelectorComboBox.CurrentDateRange; }
        }

        /// <summary>
        /// The order matters: the field is set first because RefreshProjectInfo reads it, and
        /// LoadDataGroup sets currentData before RefreshAll runs.
        /// </summary>
        public void RefreshData(ReportLoadCondition newCondition)
        {
            _currentCondition = newCondition;
            RefreshProjectInfo();
            LoadDataGroup(newCondition);
            RefreshAll();
        }

        void RefreshProjectInfo()
        {
            // A null condition or node clears the label; a node type other than the three handled
            // leaves the previous text unchanged.
            if (_currentCondition != null && _currentCondition.CurrentNode != null)
            {
                if (_currentCondition.CurrentNode.Type == NodeType.ACCOUNT_NODE)
                {
                    labelProject.Text = string.Format("账户：{0}", _currentCondition.CurrentNode.Name);
                }
                else if (_currentCondition.CurrentNode.Type == NodeType.SINGLE_PROJECT_NODE)
                {
                    labelProject.Text = string.Format("单账户项目：{0}", _currentCondition.CurrentNode.Name);
                }
                else if (_currentCondition.CurrentNode.Type == NodeType.CROSS_PROJECT_NODE)
                {
                    labelProject.Text = string.Format("跨账户项目：{0}", _currentCondition.CurrentNode.Name);
                }
            }
            else
            {
                labelProject.ResetText();
            }
        }

        void LoadDataGroup(ReportLoadCondition condition)
        {
            // Matches through the condition's Equals; when nothing matches, currentData becomes
            // null, which makes LoadSearchKeyword create and pool a new group.
            currentData = dataPool.FirstOrDefault(g => g.Codition.Equals(condition));
        }

        /// <summary>
        /// The group for the current condition, or null until data has been generated for it.
        /// </summary>
        ACTrackDataGroup currentData;

        void RefreshAll()
        {
            RefreshSearchKeywordReport();
            RefreshKeywordAnalysis();
            RefreshIPAnalysis();
            RefreshURLAnalysis();
            RefreshOriginalData();
        }
     
        public void SaveLayout()
        {
        }
        #endregion

        /// <summary>
        /// Each step is read only after the RunAction call before it returns: the missing-date list
        /// feeds the sync dialog, and the pane refresh comes after loading.
        /// </summary>
        private void buttonCreateReport_Click(object sender, EventArgs e)
        {
            List<LostDataInfo> lostDates = new List<LostDataInfo>();
            
            VALNOTRA.Common.AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在检查缺失数据...";
            VALNOTRA.Common.AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                {
                    lostDates = this.CheckLostDates();
                });
            // Loading goes ahead only when no dates are missing or the sync dialog reports that
            // syncing finished.
            bool isOk = this.SyncLostData(lostDates);
            if (isOk)
            {
                VALNOTRA.Common.AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在生成数据...";
                VALNOTRA.Common.AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                    {
                        LoadSearchKeyword();
                    });
                RefreshAll();
            }
        }

        /// <summary>
        /// 检测缺失的数据
        /// </summary>
        /// <returns></returns>
        List<LostDataInfo> CheckLostDates()
        {
            List<LostDataInfo> lostDates = new List<LostDataInfo>();
            // An account node checks its one account; any other node checks every PlanIdData entry
            // of its project. Two entries for the same account and search type each add their own
            // rows.
            if (CurrentCondition.CurrentNode.Type == NodeType.ACCOUNT_NODE)
            {
                List<DateTime> accountDates = ReportBLL.Default.GetExistReportDates(CurrentCondition.CurrentNode.Account.ID, CurrentCondition.CurrentNode.Account.SeachEngineType);
                // Both ends of the range are inclusive and time of day is dropped. Example: for
                // the range 1st to 3rd with stored dates only on the 2nd, rows are added for the
                // 1st and the 3rd. A null date list marks every day as missing.
                for (DateTime d = CurrentDateRange.StartDate.Date; d <= CurrentDateRange.EndDate.Date; d = d.AddDays(1))
                {
                    if (accountDates == null || !accountDates.Any(date => date.Date == d))
                    {
                        lostDates.Add(new LostDataInfo()
                        {
                            AccountId = CurrentCondition.CurrentNode.Account.ID,
                            AccountName = CurrentCondition.CurrentNode.Account.Name,
                            SearchType = CurrentCondition.CurrentNode.Account.SeachEngineType,
                            SyncState = SyncState.NoSync,
                            LostDate = d
                        });
                    }
                }
            }
            else
            {
                foreach (PlanIdData planData in CurrentCondition.CurrentNode.Project.PlanIdData)
                {
                    // Entries whose account is not in the cache are skipped, so they add no
                    // missing-date rows.
                    VALNOTRAAccountBase account = CacheManager.FindAccount(planData.AccountId, planData.SearchType);
                    if (account != null)
                    {
                        List<DateTime> accountDates = ReportBLL.Default.GetExistReportDates(planData.AccountId, planData.SearchType);
                        for (DateTime d = CurrentDateRange.StartDate.Date; d <= CurrentDateRange.EndDate.Date; d = d.AddDays(1))
                        {
                            if (accountDates == null || !accountDates.Any(date => date.Date == d))
                            {
                                lostDates.Add(new LostDataInfo()
                                {
                                    AccountId = account.AccountId,
                                    AccountName = account.Name,
                                    SearchType = account.SeachEngineType,
                                    SyncState = SyncState.NoSync,
                                    LostDate = d
                                });
                            }
                        }
                    }
                }
            }
            return lostDates;
        }

        /// <summary>
        /// 弹出窗体，同步数据
        /// </summary>
        /// <returns></returns>
        bool SyncLostData(List<LostDataInfo> lostDates)
        {
            // A null or empty list returns true without showing the dialog.
            if (lostDates != null && lostDates.Any())
            {
                using (SyncLostDataForm frm = new SyncLostDataForm(lostDates))
                {
                    // The dialog is modal. Its IsSyncOver value is read after it closes and before
                    // the using block disposes it.
                    frm.ShowDialog(this);
                    return frm.IsSyncOver;
                }
            }
            else
            {
                return true;
            }
        }

        private void LoadSearchKeyword()
        {
            List<ACTrackData> dataSource = new List<ACTrackData>();
            // An account node passes null as the plan filter; a project queries each entry with
            // its own PlanIds and joins the results, skipping any that come back null.
            if (CurrentCondition.CurrentNode.Type == NodeType.ACCOUNT_NODE)
            {
                List<ACTrackData> datas = ReportBLL.Default.GetSearchKeywordData(CurrentCondition.CurrentNode.Account.ID, CurrentCondition.CurrentNode.Account.SeachEngineType, null, CurrentDateRange.StartDate.Date, CurrentDateRange.EndDate.Date);
                if (datas != null)
                {
                    dataSource.AddRange(datas);
                }
            }
            else
            {
                foreach (PlanIdData data in CurrentCondition.CurrentNode.Project.PlanIdData)
                {
                    List<ACTrackData> datas = ReportBLL.Default.GetSearchKeywordData(data.AccountId, data.SearchType, data.PlanIds, CurrentDateRange.StartDate.Date, CurrentDateRange.EndDate.Date);
                    if (datas != null)
                    {
                        dataSource.AddRange(datas);
                    }
                }
            }
            // An existing group is the same object held in dataPool, so overwriting its fields in
            // place also updates the cached entry.
            if (currentData == null)
            {
                currentData = new ACTrackDataGroup() { Codition = CurrentCondition, DateRange = CurrentDateRange, DataSource = dataSource };
                dataPool.Add(currentData);
            }
            else
            {
                currentData.Codition = CurrentCondition;
                currentData.DateRange = CurrentDateRange;
                currentData.DataSource = dataSource;
            }
        }

        Dictionary<string, int> dicClicks = new Dictionary<string, int>();
        Dictionary<string, double> dicCost = new Dictionary<string, double>();
        Dictionary<string, double> dicCPC = new Dictionary<string, double>();

        #region 搜索词报告

        /// <summary>
        /// Hides the border and legend of the match-type chart.
        /// </summary>
        void InitializeSummaryReport()
        {
            chartControlMatchType.BorderOptions.Visible = false;
            chartControlMatchType.Legend.Visible = false;
        }

        ReportCoverControl _cover = null;
        ReportCoverControl Cover
        {
            // Created lazily on first read: it is docked to fill xtraTabPage1, wired to
            // cover_LoadReportClicked and brought to the front. The this.Cover call inside returns
            // the field, which is already assigned by then.
            get
            {
                if (_cover == null)
                {
                    _cover = new ReportCoverControl();
                    _cover.LoadReportClicked += new System.Action(cover_LoadReportClicked);
                    _cover.Dock = DockStyle.Fill;
                    xtraTabPage1.Controls.Add(this.Cover);
                    _cover.BringToFront();
                }
                return _cover;
            }
        }
        #endregion
    }
}
