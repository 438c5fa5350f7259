/*
 * Drives the automatic bidding page as a DevExpress user control, split across partial class
 * files. The constructor builds the designer controls first. It then hooks the control to bidding,
 * ranking and logging events raised by shared objects, and installs cookie and token callbacks on
 * the crawler services. Last, it prepares the task tree, the account tree, the word grid and the
 * menus. The fields hold the tree and word sources, per-task log lines, a lock object and grid
 * row-handle state, which the event handlers and UI code in this class share. RefreshAfterSyncing
 * is the public entry point called after accounts have been synced: it clears cached words for
 * running tasks and reloads the page when the current account was one of those synced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

using VALNOTRA.Baidu.Medical.UI.Controls;
using VALNOTRA.Baidu.Medical.UI.Forms;
using VALNOTRA.Common;
using VALNOTRA.Excel;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;
using VALNOTRA.Medical.Model;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.CrawlerEngine.Entity;
using VALNOTRA.BaiduApiRank.Service;
using VALNOTRA.AutoBid.Engine;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    /// <summary>
    /// 获取自动竞价页面。
    /// </summary>
    public partial class AutoBidControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Public and writable from outside the control; it starts false for every new instance.
        /// </summary>
        public bool IsAutoBidPageLoaded = false;

        /// <summary>
        /// Starts as an empty list rather than null, so code that reads it before any load sees
        /// zero items instead of failing.
        /// </summary>
        List<CustomTaskNode> taskTreeSource = new List<CustomTaskNode>();

        /// <summary>
        /// Also created empty, so the adding-word tree source can be enumerated before anything has
        /// been filled in.
        /// </summary>
        List<CustomAddingTreeNode> accountTreeSource = new List<CustomAddingTreeNode>();

        /// <summary>
        /// Holds no thread until code elsewhere in the class assigns one, so any use of it must
        /// allow for null.
        /// </summary>
        CustomThread accountTreeThread;

        /// <summary>
        /// Starts at 0 before any account has been shown in the tree.
        /// </summary>
        long lastTreeAccountId = 0;

        bool IsResetingAddingTree = false;

        CheckState previousCheckState;

        /// <summary>
        /// Maps a long key to a list of adding-tree nodes. It starts empty, and because it is a
        /// Dictionary, adding a key that already exists throws, while the indexer replaces the
        /// value.
        /// </summary>
        Dictionary<long, List<CustomAddingTreeNode>> dicAddingTreeSourse = new Dictionary<long, List<CustomAddingTreeNode>>();

        /// <summary>
        /// Assigned in InitializeWordGrid, so it is null until the constructor has run
        /// InitializeControl.
        /// </summary>
        LoadingControler wordLoading;
        /// <summary>
        /// Created empty, like the tree sources, so the grid source is never null before words are
        /// loaded.
        /// </summary>
        List<AutoBidKeyword> wordSource = new List<AutoBidKeyword>();
        CustomThread wordThread;

        int NewAutoBidUIVersion = 2;

        AutoBidTask lastTask = null;

        string mainGridLayoutFolder = "layout";

        BidDevice LastLayoutDevice = BidDevice.Unknown;

        int StartRowHandle = -1;

        int CurrentRowHandle = -1;

        /// <summary>
        /// A WinForms timer raises Tick on the UI thread. It is created disabled, so nothing fires
        /// until it is enabled and given a handler.
        /// </summary>
        System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();

        /// <summary>
        /// A private object used only as a monitor target, so no outside code can take the same
        /// lock.
        /// </summary>
        object logLocker = new object();

        /// <summary>
        /// Maps an int key to a list of log strings and starts empty. A plain Dictionary does not
        /// support concurrent writers, so every use has to be serialized.
        /// </summary>
        Dictionary<int, List<string>> dicTaskLogs = new Dictionary<int, List<string>>();

        System.Windows.Forms.TextBox logTextBox;

        #region designer fields

        /// <summary>
        /// The designer fields below stay null until InitializeComponent creates and wires them,
        /// which is why the constructor calls it before anything else.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePcQS3;
        private DevExpress.XtraTreeList.TreeList treeListAddingWord;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListAccountColumnName;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePcQS2;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePcQS4;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePcQS1;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveOthers;
        private DevExpress.XtraBars.BarSubItem barSubRemovePcQS;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePcQS5;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveAll;
        private DevExpress.XtraBars.BarSubItem barSubRemoveMatchType;
        private DevExpress.XtraBars.BarSubItem barSubRemoveMQS;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveMQS5;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveExact;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveMQS4;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveMQS1;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveMQS3;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveSelection;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveMQS2;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPhraseExact;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPcQS5;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPhraseSynonyms;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPcQS4;
        private DevExpress.XtraBars.BarSubItem barSubSelectMQS;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPcQS3;
        private DevExpress.XtraBars.BarSubItem barSubSelectPcQS;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPcQS2;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectMQS1;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPcQS1;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectAbroad;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectMQS2;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectExact;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectPhraseCore;
        private DevExpress.XtraBars.BarSubItem barSubSelectMatchType;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectMQS3;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectMQS5;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveAbroad;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectMQS4;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePhraseCore;
        private DevExpress.XtraBars.BarSubItem barSubGridEditMatchType;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePhraseSynonyms;
        private DevExpress.XtraBars.BarButtonItem barButtonGridSetReplaceWord;
        private DevExpress.XtraBars.BarButtonItem barButtonGridNotPaused;
        private DevExpress.XtraBars.BarSubItem barSubGridEditPause;
        private DevExpress.XtraBars.BarButtonItem barButtonGridSetPhraseCore;
        private DevExpress.XtraBars.BarButtonItem barButtonGridSetPhraseExact;
        private DevExpress.XtraBars.BarButtonItem barButtonGridPaused;
        private DevExpress.XtraBars.BarButtonItem barButtonGridSetPhraseSynonyms;
        private DevExpress.XtraBars.BarButtonItem barButtonGridSetOldPrice;
        private DevExpress.XtraBars.BarButtonItem barButtonGetPcPosition;
        private DevExpress.XtraBars.BarButtonItem barButtonRunTask;
        private DevExpress.XtraBars.PopupMenu popupMenuGrid;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerTask;
        private DevExpress.XtraTreeList.TreeList treeListTask;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListTaskColumnName;
        private DevExpress.XtraEditors.PanelControl panelControl7;
        private DevExpress.XtraEditors.SimpleButton buttonEditTask;
        private DevExpress.XtraEditors.SimpleButton buttonDeleteTask;
        private DevExpress.XtraEditors.SimpleButton buttonAddTask;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerAccount;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.SimpleButton buttonRefreshAccountTree;
        private DevExpress.XtraEditors.SimpleButton buttonSearchAddWords;
        private DevExpress.XtraEditors.PanelControl panelControl8;
        private System.Windows.Forms.Label labelHideAccountTree;
        private System.Windows.Forms.Label labelAccountTreeTitle;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerLog;
        private DevExpress.XtraGrid.GridControl gridControlWords;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewWords;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWordName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAutoBidState;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOriginalPcPrice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOriginalPcPosition;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCurrentPcPrice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCurrentPcPosition;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnImpression;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClicks;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTotalCost;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCPC;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPCAdDistribution;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLastAd;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNextAd;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPlanName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnUnitName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMobileOriginalPrice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMobileOriginalPosition;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMobileCurrentPrice;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMobileCurrentPosition;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIsBanned;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private System.Windows.Forms.Label labelSelectedCount;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonGetPosition;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSyncWords;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonColumn;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonExport;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonRemove;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonSelect;
        private System.Windows.Forms.CheckBox checkBoxExactSearch;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlLogSummary;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageLog;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLogFolder;
        private DevExpress.XtraEditors.SimpleButton simpleButtonHistory;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBidDetail;
        private DevExpress.XtraEditors.MemoEdit memoEditLog;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectAll;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectCancel;
        private DevExpress.XtraBars.BarButtonItem barButtonSelectInvert;
        private DevExpress.XtraBars.BarButtonItem barButtonRemovePhraseExact;
        private DevExpress.XtraBars.BarSubItem barSubRemoveDuplicate;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveDuplicatePCQS;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveDuplicateMQS;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveDuplicateClicks;
        private DevExpress.XtraBars.BarButtonItem barButtonExportSelection;
        private DevExpress.XtraBars.BarButtonItem barButtonExportAll;
        private DevExpress.XtraBars.BarButtonItem barButtonGridRemoveSelection;
        private DevExpress.XtraBars.BarButtonItem barButtonGridCopySelection;
        private DevExpress.XtraBars.BarButtonItem barButtonGridExportSelection;
        private DevExpress.XtraBars.BarButtonItem barButtonGridAutoBidSelection;
        private DevExpress.XtraBars.BarButtonItem barButtonGridGetPosition;
        private DevExpress.XtraBars.BarButtonItem barButtonGridLivePosition;
        private DevExpress.XtraBars.BarButtonItem barButtonGridLocateWeb;
        private DevExpress.XtraBars.BarButtonItem barButtonGridEditPrice;
        private DevExpress.XtraBars.BarButtonItem barButtonGridEditFactor;
        private DevExpress.XtraBars.BarButtonItem barButtonGridEditMatchType;
        private DevExpress.XtraBars.BarButtonItem barButtonGridSetExact;
        private DevExpress.XtraBars.BarButtonItem barButtonGridSetAboard;
        private DevExpress.XtraBars.BarButtonItem barButtonGetMobilePosition;
        private DevExpress.XtraBars.BarButtonItem barButtonAddTask;
        private DevExpress.XtraBars.BarButtonItem barButtonDeleteTask;
        private DevExpress.XtraBars.BarButtonItem barButtonRenameTask;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMobileAdDistribution;
        private DevExpress.XtraBars.PopupMenu popupMenuTask;
        private SearchTextBox searchTextBoxAddWords;
        private SearchTextBox searchTextBoxWordsData;

        #endregion

        #region constructor

        public AutoBidControl()
        {
            // Must run first, because InitializeControl and the prompt assignment below use
            // designer fields that are null until this call creates them.
            InitializeComponent();

            // Subscribes to the shared bidding and logging events and installs the crawler
            // callbacks before the controls are prepared.
            InitialzeCommon();

            InitializeControl();

            // Set here, after InitializeComponent, because the search box object only exists once
            // the designer code has run.
            this.searchTextBoxAddWords.NullValuePrompt = "搜索计划/单元";
        }



        #endregion

        #region initialize events

        /// <summary>
        /// All subscriptions use +=, so each new AutoBidControl adds its own handlers. The
        /// singletons and static AutoBidPool events keep a reference to this control for as long as
        /// those handlers stay attached.
        /// </summary>
        void InitialzeCommon()
        {
            //排名某阶段刷新完成
            GettingPositionManager.Instance.RefreshPositionCompleted += new Action<AutoBidTask>(Instance_RefreshPositionCompleted);

            //某任务的某分块排名刷新完成
            GettingPositionManager.Instance.RefreshChunkCompleted += new Action<AutoBidTask, IEnumerable<AutoBidKeyword>, BidDevice>(Instance_RefreshChunkCompleted);

            //单次竞价完毕。
            AutoBidPool.PlanCompleted += new AutoBidPool.PlanCompletedEvent(AutoBidPool_PlanCompleted);

            // The same static AutoBidPool carries the cancel, per-word and log events too, so a
            // single pool notifies every subscribed page.
            AutoBidPool.PlanCaneled += new AutoBidPool.PlanCaneledEvent(AutoBidPool_PlanCaneled);

            AutoBidPool.WordChanged += new AutoBidPool.WordChangedEvent(AutoBidPool_WordChange);

            AutoBidPool.WordCompleted += new AutoBidPool.WordCompletedEvent(AutoBidPool_WordCompleted);

            AutoBidPool.PlanLog += new AutoBidPool.PlanLogEvent(AutoBidPool_PlanLog);

            //获取日志
            LoggingManager.Instance.LogStringPopRefresh += new Action<AutoBidTask, IEnumerable<string>>(Instance_LogStringPopRefresh);

            // Unlike the events above, these are plain assignments. The most recently constructed
            // control replaces any handler installed earlier on the object returned by
            // CrawlerService.GetInstance().
            CrawlerService.GetInstance().GetNewCookieHandler = GetNewCookieHandler;

            CrawlerService.GetInstance().GetCookieHandler = GetCookieHandler;

            // A static property assignment, so the token callback is shared process-wide and the
            // last control constructed owns it.
            ApiRankCrawlerService.GetCurrentApiTokenHandler = GetTokenHandler;
        }

        /// <summary>
        /// Runs the setup steps in a fixed sequence, each relying on the designer controls already
        /// existing.
        /// </summary>
        void InitializeControl()
        {
            InitializeTaskTree();
            InitializeTaskMenu();
            InitializeAddingWordTree();
            InitializeWordGrid();
            InitializeGridMenu();
            InitilazeLogControl();
        }

        /// <summary>
        /// 初始化任务队列树
        /// </summary>
        private void InitializeTaskTree()
        {
            // Image indexes follow the order of Add: 0 is ObjectAccount_16, 1 is Task_Nomal_16, 2
            // is Task_Run_16 and 3 is Task_TimerStatus_16. Nodes pick an icon by index, so
            // reordering these lines changes which icon each node shows.
            System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
            list.Images.Add(Properties.Resources.ObjectAccount_16);
            list.Images.Add(Properties.Resources.Task_Nomal_16);
            list.Images.Add(Properties.Resources.Task_Run_16);
            list.Images.Add(Properties.Resources.Task_TimerStatus_16);
            // SelectImageList makes the tree read each node's image index from this list.
            treeListTask.SelectImageList = list;
        }

        #region Account Binding

        /// <summary>
        /// 初始化添加关键词的账户树
        /// </summary>
        private void InitializeAddingWordTree()
        {
            // Indexes run from 0 to 6 in Add order: account, plan, paused plan, unit, paused unit,
            // root folder, then folder. Node image indexes elsewhere must match this order.
            System.Windows.Forms.ImageList list = new System.Windows.Forms.ImageList();
            list.Images.Add(Properties.Resources.ObjectAccount_16);
            list.Images.Add(Properties.Resources.ObjectPlan_16);
            list.Images.Add(Properties.Resources.ObjectPlan_Paused_16);
            list.Images.Add(Properties.Resources.ObjectUnit_16);
            list.Images.Add(Properties.Resources.ObjectUnit_Paused_16);
            list.Images.Add(Properties.Resources.Monitor_Folder_Root_16);
            list.Images.Add(Properties.Resources.Monitor_Folder_16);


            this.treeListAddingWord.SelectImageList = list;
        }
        #endregion



        #region GridViewInit

        private void InitializeWordGrid()
        {
            // The loading overlay is tied to Panel2 of splitContainerTask, so it covers the word
            // area and not the task tree in Panel1.
            this.wordLoading = LoadingControler.GetInstance(this.splitContainerTask.Panel2);
            this.wordLoading.SetLoadingText("正在加载数据...");
            // Runs last in this method, after the loading overlay is ready.
            this.LoadLayout();
        }



        #endregion
        #endregion

        #region external methods

        /// <summary>
        /// Looks up the tasks in the task tree for each synced account id and keeps only non-empty
        /// results. It resets the word cache for the tasks whose status is 正在运行, then reloads the
        /// page if the currently shown account was synced. For example, with syncedIds [5, 7],
        /// where account 5 has running task A and stopped task B and account 7 has none, ResetWords
        /// receives just A.Id, and RefreshAutoBid(true) runs only if CurrentAccount.ID is 5 or 7. A
        /// null list throws at the foreach, and an empty list resets nothing and does not reload.
        /// </summary>
        public void RefreshAfterSyncing(List<long> syncedIds)
        {
            List<AutoBidTask> tasksRefreshCache = new List<AutoBidTask>();

            // Duplicate ids are not removed, so a repeated id adds its tasks twice and their ids
            // reach ResetWords twice.
            foreach (long id in syncedIds)
            {
                var tasks = GetTasksFromTaskTree(id);
                // Checks for both null and empty, so an id with no tasks in the tree is skipped
                // instead of breaking AddRange.
                if (tasks != null && tasks.Any())
                {
                    tasksRefreshCache.AddRange(tasks);
                }
            }

            // Where and Select are deferred, so ResetWords receives a query that reads each task's
            // TaskStatus only when it is enumerated, not at this line.
            AutoBidWordCacheManager.ResetWords(tasksRefreshCache.Where(t => t.TaskStatus == TaskStatus.正在运行).Select(t => t.Id));

            // Only the account currently on screen needs a UI reload. Other synced accounts just
            // have their running tasks' cached words cleared above.
            if (syncedIds.Contains(CurrentAccount.ID))
            {
                this.RefreshAutoBid(true);
            }
        }
        #endregion

        /// <summary>
        /// Forwards to the base class without adding anything. The base call is what raises
        /// VisibleChanged to subscribers, so it has to stay.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }
    }
}
