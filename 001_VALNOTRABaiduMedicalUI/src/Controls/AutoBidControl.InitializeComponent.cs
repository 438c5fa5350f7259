namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    /// <summary>
    /// 调词页面的设计器部分：左侧任务树，中间账户结构（计划/单元/监控文件夹）树，右侧关键词表格和竞价日志。
    /// 字段声明在 AutoBidControl.cs；表格列的标题与导出（AutoBidControl.6.cs）按标题取值的名称一致。
    /// 弹出菜单的链接、图标和树的图片列表由构造函数中的 Initialize* 方法设置。
    /// </summary>
    partial class AutoBidControl
    {
        // 导出按标题写出的四列（PC质量分、移动质量分、匹配模式、移动出价比例）在 AutoBidControl.cs 中没有字段。
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPcQScore;
        /// <summary>
        /// These columns bind to text properties (PcQScoreText, MQScoreText, MatchTypeText), but
        /// MFactor binds to its raw field; all four start visible.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMQScore;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMatchType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMFactor;

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerTask = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.treeListTask = new DevExpress.XtraTreeList.TreeList();
            this.treeListTaskColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
            this.buttonAddTask = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEditTask = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDeleteTask = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainerAccount = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.treeListAddingWord = new DevExpress.XtraTreeList.TreeList();
            this.treeListAccountColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.searchTextBoxAddWords = new VALNOTRA.Common.SearchTextBox();
            this.buttonRefreshAccountTree = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSearchAddWords = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
            this.labelHideAccountTree = new System.Windows.Forms.Label();
            this.labelAccountTreeTitle = new System.Windows.Forms.Label();
            this.splitContainerLog = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.gridControlWords = new DevExpress.XtraGrid.GridControl();
            this.gridViewWords = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnWordName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAutoBidState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnOriginalPcPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnOriginalPcPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCurrentPcPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCurrentPcPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPcQScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMQScore = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMatchType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnImpression = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnClicks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTotalCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCPC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPCAdDistribution = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLastAd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNextAd = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPlanName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnUnitName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMFactor = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMobileOriginalPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMobileOriginalPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMobileCurrentPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMobileCurrentPosition = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIsBanned = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.dropDownButtonSelect = new DevExpress.XtraEditors.DropDownButton();
            this.dropDownButtonRemove = new DevExpress.XtraEditors.DropDownButton();
            this.dropDownButtonExport = new DevExpress.XtraEditors.DropDownButton();
            this.dropDownButtonGetPosition = new DevExpress.XtraEditors.DropDownButton();
            this.simpleButtonSyncWords = new DevExpress.XtraEditors.SimpleButton();
            this.dropDownButtonColumn = new DevExpress.XtraEditors.DropDownButton();
            this.labelSelectedCount = new System.Windows.Forms.Label();
            this.checkBoxExactSearch = new System.Windows.Forms.CheckBox();
            this.searchTextBoxWordsData = new VALNOTRA.Common.SearchTextBox();
            this.xtraTabControlLogSummary = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageLog = new DevExpress.XtraTab.XtraTabPage();
            this.memoEditLog = new DevExpress.XtraEditors.MemoEdit();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.label3 = new System.Windows.Forms.Label();
            this.simpleButtonBidDetail = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonHistory = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLogFolder = new DevExpress.XtraEditors.SimpleButton();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupMenuTask = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenuGrid = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonAddTask = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeleteTask = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRenameTask = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRunTask = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectCancel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectInvert = new DevExpress.XtraBars.BarButtonItem();
            this.barSubSelectPcQS = new DevExpress.XtraBars.BarSubItem();
            this.barButtonSelectPcQS1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectPcQS2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectPcQS3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectPcQS4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectPcQS5 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubSelectMQS = new DevExpress.XtraBars.BarSubItem();
            this.barButtonSelectMQS1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectMQS2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectMQS3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectMQS4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectMQS5 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubSelectMatchType = new DevExpress.XtraBars.BarSubItem();
            this.barButtonSelectExact = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectAbroad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectPhraseCore = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectPhraseSynonyms = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSelectPhraseExact = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveSelection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveOthers = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveAll = new DevExpress.XtraBars.BarButtonItem();
            this.barSubRemovePcQS = new DevExpress.XtraBars.BarSubItem();
            this.barButtonRemovePcQS1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemovePcQS2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemovePcQS3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemovePcQS4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemovePcQS5 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubRemoveMQS = new DevExpress.XtraBars.BarSubItem();
            this.barButtonRemoveMQS1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveMQS2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveMQS3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveMQS4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveMQS5 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubRemoveMatchType = new DevExpress.XtraBars.BarSubItem();
            this.barButtonRemoveExact = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveAbroad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemovePhraseCore = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemovePhraseSynonyms = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemovePhraseExact = new DevExpress.XtraBars.BarButtonItem();
            this.barSubRemoveDuplicate = new DevExpress.XtraBars.BarSubItem();
            this.barButtonRemoveDuplicatePCQS = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveDuplicateMQS = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveDuplicateClicks = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportSelection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportAll = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGetPcPosition = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGetMobilePosition = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridRemoveSelection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridCopySelection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridExportSelection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridAutoBidSelection = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridGetPosition = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridLivePosition = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridLocateWeb = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridSetOldPrice = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridEditPrice = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridEditFactor = new DevExpress.XtraBars.BarButtonItem();
            this.barSubGridEditMatchType = new DevExpress.XtraBars.BarSubItem();
            this.barButtonGridSetExact = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridSetAboard = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridSetPhraseCore = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridSetPhraseExact = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridSetPhraseSynonyms = new DevExpress.XtraBars.BarButtonItem();
            this.barSubGridEditPause = new DevExpress.XtraBars.BarSubItem();
            this.barButtonGridPaused = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridNotPaused = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGridSetReplaceWord = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTask)).BeginInit();
            this.splitContainerTask.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
            this.panelControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAccount)).BeginInit();
            this.splitContainerAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListAddingWord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
            this.panelControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLog)).BeginInit();
            this.splitContainerLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWords)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlLogSummary)).BeginInit();
            this.xtraTabControlLogSummary.SuspendLayout();
            this.xtraTabPageLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditLog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerTask：左侧任务树，右侧（Panel2，加载提示也显示在这里）为账户结构和关键词
            // 
            this.splitContainerTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTask.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTask.Name = "splitContainerTask";
            this.splitContainerTask.Panel1.Controls.Add(this.panelControl1);
            this.splitContainerTask.Panel1.MinSize = 150;
            this.splitContainerTask.Panel1.Text = "Panel1";
            this.splitContainerTask.Panel2.Controls.Add(this.splitContainerAccount);
            this.splitContainerTask.Panel2.Text = "Panel2";
            this.splitContainerTask.Size = new System.Drawing.Size(1018, 500);
            this.splitContainerTask.SplitterPosition = 180;
            this.splitContainerTask.TabIndex = 0;
            this.splitContainerTask.Text = "splitContainerTask";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.treeListTask);
            this.panelControl1.Controls.Add(this.panelControl7);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(180, 500);
            this.panelControl1.TabIndex = 0;
            // 
            // treeListTask
            // 
            this.treeListTask.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListTaskColumnName});
            this.treeListTask.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListTask.Location = new System.Drawing.Point(0, 56);
            this.treeListTask.Name = "treeListTask";
            this.treeListTask.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListTask.OptionsView.ShowColumns = false;
            this.treeListTask.OptionsView.ShowHorzLines = false;
            this.treeListTask.OptionsView.ShowIndicator = false;
            this.treeListTask.OptionsView.ShowVertLines = false;
            this.treeListTask.Size = new System.Drawing.Size(180, 444);
            this.treeListTask.TabIndex = 1;
            this.treeListTask.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeListTask_BeforeFocusNode);
            this.treeListTask.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListTask_FocusedNodeChanged);
            this.treeListTask.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeListTask_ShowingEditor);
            this.treeListTask.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.treeListTask_ValidatingEditor);
            this.treeListTask.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeListTask_KeyDown);
            this.treeListTask.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListTask_MouseUp);
            // 
            // treeListTaskColumnName
            // 
            this.treeListTaskColumnName.Caption = "竞价任务";
            this.treeListTaskColumnName.FieldName = "Name";
            this.treeListTaskColumnName.MinWidth = 50;
            this.treeListTaskColumnName.Name = "treeListTaskColumnName";
            this.treeListTaskColumnName.Visible = true;
            this.treeListTaskColumnName.VisibleIndex = 0;
            // 
            // panelControl7
            // 
            this.panelControl7.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl7.Controls.Add(this.buttonAddTask);
            this.panelControl7.Controls.Add(this.buttonEditTask);
            this.panelControl7.Controls.Add(this.buttonDeleteTask);
            this.panelControl7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl7.Location = new System.Drawing.Point(0, 24);
            this.panelControl7.Name = "panelControl7";
            this.panelControl7.Size = new System.Drawing.Size(180, 32);
            this.panelControl7.TabIndex = 2;
            // 
            // buttonAddTask
            // 
            this.buttonAddTask.Location = new System.Drawing.Point(3, 4);
            this.buttonAddTask.Name = "buttonAddTask";
            this.buttonAddTask.Size = new System.Drawing.Size(55, 23);
            this.buttonAddTask.TabIndex = 0;
            this.buttonAddTask.Text = "新建";
            this.buttonAddTask.Click += new System.EventHandler(this.buttonAddTask_Click);
            // 
            // buttonEditTask
            // 
            this.buttonEditTask.Location = new System.Drawing.Point(62, 4);
            this.buttonEditTask.Name = "buttonEditTask";
            this.buttonEditTask.Size = new System.Drawing.Size(55, 23);
            this.buttonEditTask.TabIndex = 1;
            this.buttonEditTask.Text = "重命名";
            this.buttonEditTask.Click += new System.EventHandler(this.buttonEditTask_Click);
            // 
            // buttonDeleteTask
            // 
            this.buttonDeleteTask.Location = new System.Drawing.Point(121, 4);
            this.buttonDeleteTask.Name = "buttonDeleteTask";
            this.buttonDeleteTask.Size = new System.Drawing.Size(55, 23);
            this.buttonDeleteTask.TabIndex = 2;
            this.buttonDeleteTask.Text = "删除";
            this.buttonDeleteTask.Click += new System.EventHandler(this.buttonDeleteTask_Click);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(180, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "竞价任务";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitContainerAccount：左侧（Panel1，可隐藏）为账户结构树，右侧为关键词和日志
            // 
            this.splitContainerAccount.CollapsePanel = DevExpress.XtraEditors.SplitFixedPanel.Panel1;
            this.splitContainerAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerAccount.Location = new System.Drawing.Point(0, 0);
            this.splitContainerAccount.Name = "splitContainerAccount";
            this.splitContainerAccount.Panel1.Controls.Add(this.panelControl2);
            this.splitContainerAccount.Panel1.MinSize = 150;
            this.splitContainerAccount.Panel1.Text = "Panel1";
            this.splitContainerAccount.Panel2.Controls.Add(this.splitContainerLog);
            this.splitContainerAccount.Panel2.MinSize = 400;
            this.splitContainerAccount.Panel2.Text = "Panel2";
            this.splitContainerAccount.Size = new System.Drawing.Size(833, 500);
            this.splitContainerAccount.SplitterPosition = 210;
            this.splitContainerAccount.TabIndex = 0;
            this.splitContainerAccount.Text = "splitContainerAccount";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.treeListAddingWord);
            this.panelControl2.Controls.Add(this.panelControl3);
            this.panelControl2.Controls.Add(this.panelControl8);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(210, 500);
            this.panelControl2.TabIndex = 0;
            // 
            // treeListAddingWord
            // 
            this.treeListAddingWord.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListAccountColumnName});
            this.treeListAddingWord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListAddingWord.Location = new System.Drawing.Point(0, 82);
            this.treeListAddingWord.Name = "treeListAddingWord";
            this.treeListAddingWord.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.treeListAddingWord.OptionsBehavior.Editable = false;
            this.treeListAddingWord.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListAddingWord.OptionsView.ShowCheckBoxes = true;
            this.treeListAddingWord.OptionsView.ShowColumns = false;
            this.treeListAddingWord.OptionsView.ShowHorzLines = false;
            this.treeListAddingWord.OptionsView.ShowIndicator = false;
            this.treeListAddingWord.OptionsView.ShowVertLines = false;
            this.treeListAddingWord.Size = new System.Drawing.Size(210, 418);
            this.treeListAddingWord.TabIndex = 2;
            this.treeListAddingWord.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeListAccount_BeforeCheckNode);
            this.treeListAddingWord.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListAccount_AfterCheckNode);
            this.treeListAddingWord.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListAddingWord_CustomDrawNodeCell);
            this.treeListAddingWord.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.treeListAddingWord_CustomDrawNodeCheckBox);
            // 
            // treeListAccountColumnName
            // 
            this.treeListAccountColumnName.Caption = "账户结构";
            this.treeListAccountColumnName.FieldName = "Name";
            this.treeListAccountColumnName.MinWidth = 50;
            this.treeListAccountColumnName.Name = "treeListAccountColumnName";
            this.treeListAccountColumnName.Visible = true;
            this.treeListAccountColumnName.VisibleIndex = 0;
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Controls.Add(this.searchTextBoxAddWords);
            this.panelControl3.Controls.Add(this.buttonRefreshAccountTree);
            this.panelControl3.Controls.Add(this.buttonSearchAddWords);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl3.Location = new System.Drawing.Point(0, 24);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Padding = new System.Windows.Forms.Padding(3);
            this.panelControl3.Size = new System.Drawing.Size(210, 58);
            this.panelControl3.TabIndex = 1;
            // 
            // searchTextBoxAddWords
            // 
            this.searchTextBoxAddWords.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchTextBoxAddWords.Location = new System.Drawing.Point(3, 3);
            this.searchTextBoxAddWords.Name = "searchTextBoxAddWords";
            this.searchTextBoxAddWords.Size = new System.Drawing.Size(204, 22);
            this.searchTextBoxAddWords.TabIndex = 0;
            this.searchTextBoxAddWords.SearchButtonClicked += new System.Action<string>(this.searchTextBoxAddWords_SearchButtonClicked);
            this.searchTextBoxAddWords.ClearButtonClicked += new System.Action(this.searchTextBoxAddWords_ClearButtonClicked);
            // 
            // buttonRefreshAccountTree
            // 
            this.buttonRefreshAccountTree.Location = new System.Drawing.Point(3, 30);
            this.buttonRefreshAccountTree.Name = "buttonRefreshAccountTree";
            this.buttonRefreshAccountTree.Size = new System.Drawing.Size(60, 23);
            this.buttonRefreshAccountTree.TabIndex = 1;
            this.buttonRefreshAccountTree.Text = "刷新";
            this.buttonRefreshAccountTree.Click += new System.EventHandler(this.buttonRefreshAccountTree_Click);
            // 
            // buttonSearchAddWords
            // 
            this.buttonSearchAddWords.Location = new System.Drawing.Point(67, 30);
            this.buttonSearchAddWords.Name = "buttonSearchAddWords";
            this.buttonSearchAddWords.Size = new System.Drawing.Size(100, 23);
            this.buttonSearchAddWords.TabIndex = 2;
            this.buttonSearchAddWords.Text = "搜索添加关键词";
            this.buttonSearchAddWords.Click += new System.EventHandler(this.buttonSearchAddWords_Click);
            // 
            // panelControl8
            // 
            this.panelControl8.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl8.Controls.Add(this.labelAccountTreeTitle);
            this.panelControl8.Controls.Add(this.labelHideAccountTree);
            this.panelControl8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl8.Location = new System.Drawing.Point(0, 0);
            this.panelControl8.Name = "panelControl8";
            this.panelControl8.Size = new System.Drawing.Size(210, 24);
            this.panelControl8.TabIndex = 0;
            // 
            // labelAccountTreeTitle
            // 
            this.labelAccountTreeTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAccountTreeTitle.Location = new System.Drawing.Point(0, 0);
            this.labelAccountTreeTitle.Name = "labelAccountTreeTitle";
            this.labelAccountTreeTitle.Size = new System.Drawing.Size(170, 24);
            this.labelAccountTreeTitle.TabIndex = 0;
            this.labelAccountTreeTitle.Text = "勾选添加关键词";
            this.labelAccountTreeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHideAccountTree
            // 
            this.labelHideAccountTree.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelHideAccountTree.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelHideAccountTree.ForeColor = System.Drawing.Color.Blue;
            this.labelHideAccountTree.Location = new System.Drawing.Point(170, 0);
            this.labelHideAccountTree.Name = "labelHideAccountTree";
            this.labelHideAccountTree.Size = new System.Drawing.Size(40, 24);
            this.labelHideAccountTree.TabIndex = 1;
            this.labelHideAccountTree.Text = "隐藏";
            this.labelHideAccountTree.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelHideAccountTree.Click += new System.EventHandler(this.labelHideAccountTree_Click);
            // 
            // splitContainerLog：上方（Panel1）关键词表格，下方（Panel2）竞价日志
            // 
            this.splitContainerLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerLog.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerLog.Horizontal = false;
            this.splitContainerLog.Location = new System.Drawing.Point(0, 0);
            this.splitContainerLog.Name = "splitContainerLog";
            this.splitContainerLog.Panel1.Controls.Add(this.panelControl5);
            this.splitContainerLog.Panel1.MinSize = 150;
            this.splitContainerLog.Panel1.Text = "Panel1";
            this.splitContainerLog.Panel2.Controls.Add(this.xtraTabControlLogSummary);
            this.splitContainerLog.Panel2.Controls.Add(this.panelControl4);
            this.splitContainerLog.Panel2.MinSize = 80;
            this.splitContainerLog.Panel2.Text = "Panel2";
            this.splitContainerLog.Size = new System.Drawing.Size(618, 500);
            this.splitContainerLog.SplitterPosition = 150;
            this.splitContainerLog.TabIndex = 0;
            this.splitContainerLog.Text = "splitContainerLog";
            // 
            // panelControl5
            // 
            this.panelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl5.Controls.Add(this.gridControlWords);
            this.panelControl5.Controls.Add(this.panelControl6);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl5.Location = new System.Drawing.Point(0, 0);
            this.panelControl5.Name = "panelControl5";
            this.panelControl5.Size = new System.Drawing.Size(618, 345);
            this.panelControl5.TabIndex = 0;
            // 
            // gridControlWords
            // 
            this.gridControlWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlWords.Location = new System.Drawing.Point(0, 32);
            this.gridControlWords.MainView = this.gridViewWords;
            this.gridControlWords.Name = "gridControlWords";
            this.gridControlWords.Size = new System.Drawing.Size(618, 313);
            this.gridControlWords.TabIndex = 1;
            this.gridControlWords.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewWords});
            // 
            // gridViewWords
            // 
            this.gridViewWords.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnWordName,
            this.gridColumnAutoBidState,
            this.gridColumnOriginalPcPrice,
            this.gridColumnOriginalPcPosition,
            this.gridColumnCurrentPcPrice,
            this.gridColumnCurrentPcPosition,
            this.gridColumnPcQScore,
            this.gridColumnMQScore,
            this.gridColumnMatchType,
            this.gridColumnImpression,
            this.gridColumnClicks,
            this.gridColumnTotalCost,
            this.gridColumnCPC,
            this.gridColumnPCAdDistribution,
            this.gridColumnLastAd,
            this.gridColumnNextAd,
            this.gridColumnPlanName,
            this.gridColumnUnitName,
            this.gridColumnMFactor,
            this.gridColumnMobileOriginalPrice,
            this.gridColumnMobileOriginalPosition,
            this.gridColumnMobileCurrentPrice,
            this.gridColumnMobileCurrentPosition,
            this.gridColumnIsBanned});
            this.gridViewWords.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewWords.GridControl = this.gridControlWords;
            this.gridViewWords.Name = "gridViewWords";
            this.gridViewWords.OptionsBehavior.Editable = false;
            this.gridViewWords.OptionsMenu.EnableColumnMenu = false;
            this.gridViewWords.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewWords.OptionsSelection.MultiSelect = true;
            this.gridViewWords.OptionsView.ColumnAutoWidth = false;
            this.gridViewWords.OptionsView.ShowGroupPanel = false;
            this.gridViewWords.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewWords_CustomDrawCell);
            this.gridViewWords.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewWords_SelectionChanged);
            this.gridViewWords.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewWords_MouseDown);
            this.gridViewWords.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewWords_MouseUp);
            this.gridViewWords.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewWords_MouseMove);
            this.gridViewWords.DoubleClick += new System.EventHandler(this.gridViewWords_DoubleClick);
            // 
            // gridColumn*：标题即导出时的列名
            // 
            this.gridColumnWordName.Caption = "关键词名称";
            this.gridColumnWordName.FieldName = "Name";
            this.gridColumnWordName.Name = "gridColumnWordName";
            this.gridColumnWordName.Visible = true;
            this.gridColumnWordName.VisibleIndex = 0;
            this.gridColumnWordName.Width = 140;
            this.gridColumnAutoBidState.Caption = "调价状态";
            this.gridColumnAutoBidState.FieldName = "StatusText";
            this.gridColumnAutoBidState.Name = "gridColumnAutoBidState";
            this.gridColumnAutoBidState.Visible = true;
            this.gridColumnAutoBidState.VisibleIndex = 1;
            this.gridColumnAutoBidState.Width = 100;
            this.gridColumnOriginalPcPrice.Caption = "PC原价";
            this.gridColumnOriginalPcPrice.FieldName = "PcOriginalPriceDisplay";
            this.gridColumnOriginalPcPrice.Name = "gridColumnOriginalPcPrice";
            this.gridColumnOriginalPcPrice.Visible = true;
            this.gridColumnOriginalPcPrice.VisibleIndex = 2;
            this.gridColumnOriginalPcPrice.Width = 60;
            this.gridColumnOriginalPcPosition.Caption = "PC原始排名";
            this.gridColumnOriginalPcPosition.FieldName = "PcOriginalPositionText";
            this.gridColumnOriginalPcPosition.Name = "gridColumnOriginalPcPosition";
            this.gridColumnOriginalPcPosition.Visible = true;
            this.gridColumnOriginalPcPosition.VisibleIndex = 3;
            this.gridColumnCurrentPcPrice.Caption = "PC现价";
            this.gridColumnCurrentPcPrice.FieldName = "PcCurrentPriceDisplay";
            this.gridColumnCurrentPcPrice.Name = "gridColumnCurrentPcPrice";
            this.gridColumnCurrentPcPrice.Visible = true;
            this.gridColumnCurrentPcPrice.VisibleIndex = 4;
            this.gridColumnCurrentPcPrice.Width = 60;
            this.gridColumnCurrentPcPosition.Caption = "PC当前排名";
            this.gridColumnCurrentPcPosition.FieldName = "PcCurrentPositionText";
            this.gridColumnCurrentPcPosition.Name = "gridColumnCurrentPcPosition";
            this.gridColumnCurrentPcPosition.Visible = true;
            this.gridColumnCurrentPcPosition.VisibleIndex = 5;
            this.gridColumnPcQScore.Caption = "PC质量分";
            this.gridColumnPcQScore.FieldName = "PcQScoreText";
            this.gridColumnPcQScore.Name = "gridColumnPcQScore";
            this.gridColumnPcQScore.Visible = true;
            this.gridColumnPcQScore.VisibleIndex = 6;
            this.gridColumnMQScore.Caption = "移动质量分";
            this.gridColumnMQScore.FieldName = "MQScoreText";
            this.gridColumnMQScore.Name = "gridColumnMQScore";
            this.gridColumnMQScore.Visible = true;
            this.gridColumnMQScore.VisibleIndex = 7;
            this.gridColumnMatchType.Caption = "匹配模式";
            this.gridColumnMatchType.FieldName = "MatchTypeText";
            this.gridColumnMatchType.Name = "gridColumnMatchType";
            this.gridColumnMatchType.Visible = true;
            this.gridColumnMatchType.VisibleIndex = 8;
            this.gridColumnImpression.Caption = "展示量";
            this.gridColumnImpression.FieldName = "Impressions";
            this.gridColumnImpression.Name = "gridColumnImpression";
            this.gridColumnImpression.Visible = true;
            this.gridColumnImpression.VisibleIndex = 9;
            this.gridColumnImpression.Width = 60;
            this.gridColumnClicks.Caption = "点击量";
            this.gridColumnClicks.FieldName = "Clicks";
            this.gridColumnClicks.Name = "gridColumnClicks";
            this.gridColumnClicks.Visible = true;
            this.gridColumnClicks.VisibleIndex = 10;
            this.gridColumnClicks.Width = 60;
            this.gridColumnTotalCost.Caption = "历史消费";
            this.gridColumnTotalCost.FieldName = "TotalCost";
            this.gridColumnTotalCost.Name = "gridColumnTotalCost";
            this.gridColumnTotalCost.Visible = true;
            this.gridColumnTotalCost.VisibleIndex = 11;
            this.gridColumnTotalCost.Width = 60;
            this.gridColumnCPC.Caption = "平均点击价格";
            this.gridColumnCPC.FieldName = "CPC";
            this.gridColumnCPC.Name = "gridColumnCPC";
            this.gridColumnCPC.Visible = true;
            this.gridColumnCPC.VisibleIndex = 12;
            this.gridColumnPCAdDistribution.Caption = "广告位分布";
            this.gridColumnPCAdDistribution.FieldName = "PCAdDistributionText";
            this.gridColumnPCAdDistribution.Name = "gridColumnPCAdDistribution";
            this.gridColumnPCAdDistribution.Visible = true;
            this.gridColumnPCAdDistribution.VisibleIndex = 13;
            this.gridColumnLastAd.Caption = "上一位";
            this.gridColumnLastAd.FieldName = "LastAd";
            this.gridColumnLastAd.Name = "gridColumnLastAd";
            this.gridColumnLastAd.Visible = true;
            this.gridColumnLastAd.VisibleIndex = 14;
            this.gridColumnLastAd.Width = 100;
            this.gridColumnNextAd.Caption = "下一位";
            this.gridColumnNextAd.FieldName = "NextAd";
            this.gridColumnNextAd.Name = "gridColumnNextAd";
            this.gridColumnNextAd.Visible = true;
            this.gridColumnNextAd.VisibleIndex = 15;
            this.gridColumnNextAd.Width = 100;
            this.gridColumnPlanName.Caption = "计划名称";
            this.gridColumnPlanName.FieldName = "PlanName";
            this.gridColumnPlanName.Name = "gridColumnPlanName";
            this.gridColumnPlanName.Visible = true;
            this.gridColumnPlanName.VisibleIndex = 16;
            this.gridColumnPlanName.Width = 100;
            this.gridColumnUnitName.Caption = "单元名称";
            this.gridColumnUnitName.FieldName = "UnitName";
            this.gridColumnUnitName.Name = "gridColumnUnitName";
            this.gridColumnUnitName.Visible = true;
            this.gridColumnUnitName.VisibleIndex = 17;
            this.gridColumnUnitName.Width = 100;
            this.gridColumnMFactor.Caption = "移动出价比例";
            this.gridColumnMFactor.FieldName = "MFactor";
            this.gridColumnMFactor.Name = "gridColumnMFactor";
            this.gridColumnMFactor.Visible = true;
            this.gridColumnMFactor.VisibleIndex = 18;
            this.gridColumnMobileOriginalPrice.Caption = "移动原价";
            this.gridColumnMobileOriginalPrice.FieldName = "MobileOriginalPriceDisplay";
            this.gridColumnMobileOriginalPrice.Name = "gridColumnMobileOriginalPrice";
            this.gridColumnMobileOriginalPrice.Visible = true;
            this.gridColumnMobileOriginalPrice.VisibleIndex = 19;
            this.gridColumnMobileOriginalPrice.Width = 60;
            this.gridColumnMobileOriginalPosition.Caption = "移动原排名";
            this.gridColumnMobileOriginalPosition.FieldName = "MobileOriginalPositionText";
            this.gridColumnMobileOriginalPosition.Name = "gridColumnMobileOriginalPosition";
            this.gridColumnMobileOriginalPosition.Visible = true;
            this.gridColumnMobileOriginalPosition.VisibleIndex = 20;
            this.gridColumnMobileCurrentPrice.Caption = "移动现价";
            this.gridColumnMobileCurrentPrice.FieldName = "MobileCurrentPriceDisplay";
            this.gridColumnMobileCurrentPrice.Name = "gridColumnMobileCurrentPrice";
            this.gridColumnMobileCurrentPrice.Visible = true;
            this.gridColumnMobileCurrentPrice.VisibleIndex = 21;
            this.gridColumnMobileCurrentPrice.Width = 60;
            this.gridColumnMobileCurrentPosition.Caption = "移动当前排名";
            this.gridColumnMobileCurrentPosition.FieldName = "MobileCurrentPositionText";
            this.gridColumnMobileCurrentPosition.Name = "gridColumnMobileCurrentPosition";
            this.gridColumnMobileCurrentPosition.Visible = true;
            this.gridColumnMobileCurrentPosition.VisibleIndex = 22;
            this.gridColumnIsBanned.Caption = "是否禁止词";
            this.gridColumnIsBanned.FieldName = "IsBanned";
            this.gridColumnIsBanned.Name = "gridColumnIsBanned";
            this.gridColumnIsBanned.Visible = true;
            this.gridColumnIsBanned.VisibleIndex = 23;
            this.gridColumnIsBanned.Width = 70;
            // 
            // panelControl6：关键词操作按钮和搜索
            // 
            this.panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl6.Controls.Add(this.dropDownButtonSelect);
            this.panelControl6.Controls.Add(this.dropDownButtonRemove);
            this.panelControl6.Controls.Add(this.dropDownButtonExport);
            this.panelControl6.Controls.Add(this.dropDownButtonGetPosition);
            this.panelControl6.Controls.Add(this.simpleButtonSyncWords);
            this.panelControl6.Controls.Add(this.dropDownButtonColumn);
            this.panelControl6.Controls.Add(this.labelSelectedCount);
            this.panelControl6.Controls.Add(this.checkBoxExactSearch);
            this.panelControl6.Controls.Add(this.searchTextBoxWordsData);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl6.Location = new System.Drawing.Point(0, 0);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.panelControl6.Size = new System.Drawing.Size(618, 32);
            this.panelControl6.TabIndex = 0;
            // 
            // dropDownButtonSelect
            // 
            this.dropDownButtonSelect.Location = new System.Drawing.Point(3, 4);
            this.dropDownButtonSelect.Name = "dropDownButtonSelect";
            this.dropDownButtonSelect.Size = new System.Drawing.Size(60, 23);
            this.dropDownButtonSelect.TabIndex = 0;
            this.dropDownButtonSelect.Text = "选择";
            this.dropDownButtonSelect.Click += new System.EventHandler(this.dropDownButtonCollumns_Click);
            // 
            // dropDownButtonRemove
            // 
            this.dropDownButtonRemove.Location = new System.Drawing.Point(67, 4);
            this.dropDownButtonRemove.Name = "dropDownButtonRemove";
            this.dropDownButtonRemove.Size = new System.Drawing.Size(60, 23);
            this.dropDownButtonRemove.TabIndex = 1;
            this.dropDownButtonRemove.Text = "移除";
            this.dropDownButtonRemove.Click += new System.EventHandler(this.dropDownButtonCollumns_Click);
            // 
            // dropDownButtonExport
            // 
            this.dropDownButtonExport.Location = new System.Drawing.Point(131, 4);
            this.dropDownButtonExport.Name = "dropDownButtonExport";
            this.dropDownButtonExport.Size = new System.Drawing.Size(60, 23);
            this.dropDownButtonExport.TabIndex = 2;
            this.dropDownButtonExport.Text = "导出";
            this.dropDownButtonExport.Click += new System.EventHandler(this.dropDownButtonCollumns_Click);
            // 
            // dropDownButtonGetPosition
            // 
            this.dropDownButtonGetPosition.Location = new System.Drawing.Point(195, 4);
            this.dropDownButtonGetPosition.Name = "dropDownButtonGetPosition";
            this.dropDownButtonGetPosition.Size = new System.Drawing.Size(80, 23);
            this.dropDownButtonGetPosition.TabIndex = 3;
            this.dropDownButtonGetPosition.Text = "获取排名";
            this.dropDownButtonGetPosition.Click += new System.EventHandler(this.dropDownButtonCollumns_Click);
            // 
            // simpleButtonSyncWords
            // 
            this.simpleButtonSyncWords.Location = new System.Drawing.Point(279, 4);
            this.simpleButtonSyncWords.Name = "simpleButtonSyncWords";
            this.simpleButtonSyncWords.Size = new System.Drawing.Size(50, 23);
            this.simpleButtonSyncWords.TabIndex = 4;
            this.simpleButtonSyncWords.Text = "同步";
            this.simpleButtonSyncWords.Click += new System.EventHandler(this.simpleButtonSync_Click);
            // 
            // dropDownButtonColumn
            // 
            this.dropDownButtonColumn.Location = new System.Drawing.Point(333, 4);
            this.dropDownButtonColumn.Name = "dropDownButtonColumn";
            this.dropDownButtonColumn.Size = new System.Drawing.Size(70, 23);
            this.dropDownButtonColumn.TabIndex = 5;
            this.dropDownButtonColumn.Text = "列设置";
            this.dropDownButtonColumn.Click += new System.EventHandler(this.dropDownButtonCollumns_Click);
            // 
            // labelSelectedCount
            // 
            this.labelSelectedCount.Location = new System.Drawing.Point(407, 4);
            this.labelSelectedCount.Name = "labelSelectedCount";
            this.labelSelectedCount.Size = new System.Drawing.Size(60, 23);
            this.labelSelectedCount.TabIndex = 6;
            this.labelSelectedCount.Text = "0/0";
            this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxExactSearch
            // 
            this.checkBoxExactSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.checkBoxExactSearch.Location = new System.Drawing.Point(421, 5);
            this.checkBoxExactSearch.Name = "checkBoxExactSearch";
            this.checkBoxExactSearch.Size = new System.Drawing.Size(50, 22);
            this.checkBoxExactSearch.TabIndex = 7;
            this.checkBoxExactSearch.Text = "精确";
            // 
            // searchTextBoxWordsData
            // 
            this.searchTextBoxWordsData.Dock = System.Windows.Forms.DockStyle.Right;
            this.searchTextBoxWordsData.Location = new System.Drawing.Point(475, 5);
            this.searchTextBoxWordsData.Name = "searchTextBoxWordsData";
            this.searchTextBoxWordsData.NullValuePrompt = "搜索关键词";
            this.searchTextBoxWordsData.Size = new System.Drawing.Size(140, 22);
            this.searchTextBoxWordsData.TabIndex = 8;
            this.searchTextBoxWordsData.SearchButtonClicked += new System.Action<string>(this.searchTextBoxWordsData_SearchButtonClicked);
            // 
            // xtraTabControlLogSummary
            // 
            this.xtraTabControlLogSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlLogSummary.Location = new System.Drawing.Point(0, 28);
            this.xtraTabControlLogSummary.Name = "xtraTabControlLogSummary";
            this.xtraTabControlLogSummary.Size = new System.Drawing.Size(618, 122);
            this.xtraTabControlLogSummary.TabIndex = 1;
            this.xtraTabControlLogSummary.TabPages.Add(this.xtraTabPageLog);
            // 
            // xtraTabPageLog
            // 
            this.xtraTabPageLog.Controls.Add(this.memoEditLog);
            this.xtraTabPageLog.Name = "xtraTabPageLog";
            this.xtraTabPageLog.Size = new System.Drawing.Size(612, 96);
            this.xtraTabPageLog.Text = "日志";
            // 
            // memoEditLog
            // 
            this.memoEditLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoEditLog.Location = new System.Drawing.Point(0, 0);
            this.memoEditLog.Name = "memoEditLog";
            this.memoEditLog.Properties.ReadOnly = true;
            this.memoEditLog.Size = new System.Drawing.Size(612, 96);
            this.memoEditLog.TabIndex = 0;
            // 
            // panelControl4：日志按钮
            // 
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.label3);
            this.panelControl4.Controls.Add(this.simpleButtonBidDetail);
            this.panelControl4.Controls.Add(this.simpleButtonHistory);
            this.panelControl4.Controls.Add(this.simpleButtonLogFolder);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelControl4.Size = new System.Drawing.Size(618, 28);
            this.panelControl4.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 22);
            this.label3.TabIndex = 0;
            this.label3.Text = "竞价日志";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // simpleButtonBidDetail
            // 
            this.simpleButtonBidDetail.Dock = System.Windows.Forms.DockStyle.Right;
            this.simpleButtonBidDetail.Location = new System.Drawing.Point(379, 2);
            this.simpleButtonBidDetail.Name = "simpleButtonBidDetail";
            this.simpleButtonBidDetail.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonBidDetail.TabIndex = 1;
            this.simpleButtonBidDetail.Text = "竞价详情";
            this.simpleButtonBidDetail.Click += new System.EventHandler(this.simpleButtonBidDetail_Click);
            // 
            // simpleButtonHistory
            // 
            this.simpleButtonHistory.Dock = System.Windows.Forms.DockStyle.Right;
            this.simpleButtonHistory.Location = new System.Drawing.Point(458, 2);
            this.simpleButtonHistory.Name = "simpleButtonHistory";
            this.simpleButtonHistory.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonHistory.TabIndex = 2;
            this.simpleButtonHistory.Text = "历史";
            this.simpleButtonHistory.Click += new System.EventHandler(this.simpleButtonHistory_Click);
            // 
            // simpleButtonLogFolder
            // 
            this.simpleButtonLogFolder.Dock = System.Windows.Forms.DockStyle.Right;
            this.simpleButtonLogFolder.Location = new System.Drawing.Point(537, 2);
            this.simpleButtonLogFolder.Name = "simpleButtonLogFolder";
            this.simpleButtonLogFolder.Size = new System.Drawing.Size(78, 23);
            this.simpleButtonLogFolder.TabIndex = 3;
            this.simpleButtonLogFolder.Text = "日志文件夹";
            this.simpleButtonLogFolder.Click += new System.EventHandler(this.simpleButtonLogFolder_Click);
            // 
            // barManager：弹出菜单（任务树、表格、选择/移除/导出/获取排名/列设置下拉）的项
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            // 
            // barDockControl*
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            // 
            // popupMenuTask / popupMenuGrid
            // 
            this.popupMenuTask.Manager = this.barManager;
            this.popupMenuGrid.Manager = this.barManager;
            // 
            // 任务树菜单
            // 
            this.barButtonAddTask.Caption = "新建任务";
            this.barButtonAddTask.Name = "barButtonAddTask";
            this.barButtonDeleteTask.Caption = "删除任务";
            this.barButtonDeleteTask.Name = "barButtonDeleteTask";
            this.barButtonRenameTask.Caption = "重命名";
            this.barButtonRenameTask.Name = "barButtonRenameTask";
            this.barButtonRunTask.Caption = "开始调词";
            this.barButtonRunTask.Name = "barButtonRunTask";
            // 
            // 选择菜单
            // 
            this.barButtonSelectAll.Caption = "全选";
            this.barButtonSelectAll.Name = "barButtonSelectAll";
            this.barButtonSelectCancel.Caption = "全不选";
            this.barButtonSelectCancel.Name = "barButtonSelectCancel";
            this.barButtonSelectInvert.Caption = "反选";
            this.barButtonSelectInvert.Name = "barButtonSelectInvert";
            this.barSubSelectPcQS.Caption = "按PC质量度选择";
            this.barSubSelectPcQS.Name = "barSubSelectPcQS";
            this.barButtonSelectPcQS1.Caption = "1-2分";
            this.barButtonSelectPcQS1.Name = "barButtonSelectPcQS1";
            this.barButtonSelectPcQS2.Caption = "3-4分";
            this.barButtonSelectPcQS2.Name = "barButtonSelectPcQS2";
            this.barButtonSelectPcQS3.Caption = "5-6分";
            this.barButtonSelectPcQS3.Name = "barButtonSelectPcQS3";
            this.barButtonSelectPcQS4.Caption = "7-8分";
            this.barButtonSelectPcQS4.Name = "barButtonSelectPcQS4";
            this.barButtonSelectPcQS5.Caption = "9-10分";
            this.barButtonSelectPcQS5.Name = "barButtonSelectPcQS5";
            this.barSubSelectMQS.Caption = "按移动质量度选择";
            this.barSubSelectMQS.Name = "barSubSelectMQS";
            this.barButtonSelectMQS1.Caption = "1-2分";
            this.barButtonSelectMQS1.Name = "barButtonSelectMQS1";
            this.barButtonSelectMQS2.Caption = "3-4分";
            this.barButtonSelectMQS2.Name = "barButtonSelectMQS2";
            this.barButtonSelectMQS3.Caption = "5-6分";
            this.barButtonSelectMQS3.Name = "barButtonSelectMQS3";
            this.barButtonSelectMQS4.Caption = "7-8分";
            this.barButtonSelectMQS4.Name = "barButtonSelectMQS4";
            this.barButtonSelectMQS5.Caption = "9-10分";
            this.barButtonSelectMQS5.Name = "barButtonSelectMQS5";
            this.barSubSelectMatchType.Caption = "按匹配模式选择";
            this.barSubSelectMatchType.Name = "barSubSelectMatchType";
            this.barButtonSelectExact.Caption = "精确匹配";
            this.barButtonSelectExact.Name = "barButtonSelectExact";
            this.barButtonSelectAbroad.Caption = "广泛匹配";
            this.barButtonSelectAbroad.Name = "barButtonSelectAbroad";
            this.barButtonSelectPhraseCore.Caption = "短语-核心包含";
            this.barButtonSelectPhraseCore.Name = "barButtonSelectPhraseCore";
            this.barButtonSelectPhraseSynonyms.Caption = "短语-同义包含";
            this.barButtonSelectPhraseSynonyms.Name = "barButtonSelectPhraseSynonyms";
            this.barButtonSelectPhraseExact.Caption = "短语-精确包含";
            this.barButtonSelectPhraseExact.Name = "barButtonSelectPhraseExact";
            // 
            // 移除菜单
            // 
            this.barButtonRemoveSelection.Caption = "移除选中的词";
            this.barButtonRemoveSelection.Name = "barButtonRemoveSelection";
            this.barButtonRemoveOthers.Caption = "移除未选中的词";
            this.barButtonRemoveOthers.Name = "barButtonRemoveOthers";
            this.barButtonRemoveAll.Caption = "移除全部";
            this.barButtonRemoveAll.Name = "barButtonRemoveAll";
            this.barSubRemovePcQS.Caption = "按PC质量度移除";
            this.barSubRemovePcQS.Name = "barSubRemovePcQS";
            this.barButtonRemovePcQS1.Caption = "1-2分";
            this.barButtonRemovePcQS1.Name = "barButtonRemovePcQS1";
            this.barButtonRemovePcQS2.Caption = "3-4分";
            this.barButtonRemovePcQS2.Name = "barButtonRemovePcQS2";
            this.barButtonRemovePcQS3.Caption = "5-6分";
            this.barButtonRemovePcQS3.Name = "barButtonRemovePcQS3";
            this.barButtonRemovePcQS4.Caption = "7-8分";
            this.barButtonRemovePcQS4.Name = "barButtonRemovePcQS4";
            this.barButtonRemovePcQS5.Caption = "9-10分";
            this.barButtonRemovePcQS5.Name = "barButtonRemovePcQS5";
            this.barSubRemoveMQS.Caption = "按移动质量度移除";
            this.barSubRemoveMQS.Name = "barSubRemoveMQS";
            this.barButtonRemoveMQS1.Caption = "1-2分";
            this.barButtonRemoveMQS1.Name = "barButtonRemoveMQS1";
            this.barButtonRemoveMQS2.Caption = "3-4分";
            this.barButtonRemoveMQS2.Name = "barButtonRemoveMQS2";
            this.barButtonRemoveMQS3.Caption = "5-6分";
            this.barButtonRemoveMQS3.Name = "barButtonRemoveMQS3";
            this.barButtonRemoveMQS4.Caption = "7-8分";
            this.barButtonRemoveMQS4.Name = "barButtonRemoveMQS4";
            this.barButtonRemoveMQS5.Caption = "9-10分";
            this.barButtonRemoveMQS5.Name = "barButtonRemoveMQS5";
            this.barSubRemoveMatchType.Caption = "按匹配模式移除";
            this.barSubRemoveMatchType.Name = "barSubRemoveMatchType";
            this.barButtonRemoveExact.Caption = "精确匹配";
            this.barButtonRemoveExact.Name = "barButtonRemoveExact";
            this.barButtonRemoveAbroad.Caption = "广泛匹配";
            this.barButtonRemoveAbroad.Name = "barButtonRemoveAbroad";
            this.barButtonRemovePhraseCore.Caption = "短语-核心包含";
            this.barButtonRemovePhraseCore.Name = "barButtonRemovePhraseCore";
            this.barButtonRemovePhraseSynonyms.Caption = "短语-同义包含";
            this.barButtonRemovePhraseSynonyms.Name = "barButtonRemovePhraseSynonyms";
            this.barButtonRemovePhraseExact.Caption = "短语-精确包含";
            this.barButtonRemovePhraseExact.Name = "barButtonRemovePhraseExact";
            this.barSubRemoveDuplicate.Caption = "移除重复关键词";
            this.barSubRemoveDuplicate.Name = "barSubRemoveDuplicate";
            this.barButtonRemoveDuplicatePCQS.Caption = "保留PC质量度最高的";
            this.barButtonRemoveDuplicatePCQS.Name = "barButtonRemoveDuplicatePCQS";
            this.barButtonRemoveDuplicateMQS.Caption = "保留移动质量度最高的";
            this.barButtonRemoveDuplicateMQS.Name = "barButtonRemoveDuplicateMQS";
            this.barButtonRemoveDuplicateClicks.Caption = "保留点击量最高的";
            this.barButtonRemoveDuplicateClicks.Name = "barButtonRemoveDuplicateClicks";
            // 
            // 导出、获取排名菜单
            // 
            this.barButtonExportSelection.Caption = "导出选中的词";
            this.barButtonExportSelection.Name = "barButtonExportSelection";
            this.barButtonExportAll.Caption = "导出全部";
            this.barButtonExportAll.Name = "barButtonExportAll";
            this.barButtonGetPcPosition.Caption = "获取PC排名";
            this.barButtonGetPcPosition.Name = "barButtonGetPcPosition";
            this.barButtonGetMobilePosition.Caption = "获取移动排名";
            this.barButtonGetMobilePosition.Name = "barButtonGetMobilePosition";
            // 
            // 表格右键菜单
            // 
            this.barButtonGridRemoveSelection.Caption = "移除";
            this.barButtonGridRemoveSelection.Name = "barButtonGridRemoveSelection";
            this.barButtonGridCopySelection.Caption = "复制";
            this.barButtonGridCopySelection.Name = "barButtonGridCopySelection";
            this.barButtonGridExportSelection.Caption = "导出";
            this.barButtonGridExportSelection.Name = "barButtonGridExportSelection";
            this.barButtonGridAutoBidSelection.Caption = "竞价所选关键词";
            this.barButtonGridAutoBidSelection.Name = "barButtonGridAutoBidSelection";
            this.barButtonGridGetPosition.Caption = "获取排名";
            this.barButtonGridGetPosition.Name = "barButtonGridGetPosition";
            this.barButtonGridLivePosition.Caption = "实时排名";
            this.barButtonGridLivePosition.Name = "barButtonGridLivePosition";
            this.barButtonGridLocateWeb.Caption = "定位关键词";
            this.barButtonGridLocateWeb.Name = "barButtonGridLocateWeb";
            this.barButtonGridSetOldPrice.Caption = "恢复原价";
            this.barButtonGridSetOldPrice.Name = "barButtonGridSetOldPrice";
            this.barButtonGridEditPrice.Caption = "修改出价";
            this.barButtonGridEditPrice.Name = "barButtonGridEditPrice";
            this.barButtonGridEditFactor.Caption = "修改移动出价比例";
            this.barButtonGridEditFactor.Name = "barButtonGridEditFactor";
            this.barSubGridEditMatchType.Caption = "修改匹配模式";
            this.barSubGridEditMatchType.Name = "barSubGridEditMatchType";
            this.barButtonGridSetExact.Caption = "精确匹配";
            this.barButtonGridSetExact.Name = "barButtonGridSetExact";
            this.barButtonGridSetAboard.Caption = "广泛匹配";
            this.barButtonGridSetAboard.Name = "barButtonGridSetAboard";
            this.barButtonGridSetPhraseCore.Caption = "短语-核心包含";
            this.barButtonGridSetPhraseCore.Name = "barButtonGridSetPhraseCore";
            this.barButtonGridSetPhraseExact.Caption = "短语-精确包含";
            this.barButtonGridSetPhraseExact.Name = "barButtonGridSetPhraseExact";
            this.barButtonGridSetPhraseSynonyms.Caption = "短语-同义包含";
            this.barButtonGridSetPhraseSynonyms.Name = "barButtonGridSetPhraseSynonyms";
            this.barSubGridEditPause.Caption = "暂停/启用";
            this.barSubGridEditPause.Name = "barSubGridEditPause";
            this.barButtonGridPaused.Caption = "暂停";
            this.barButtonGridPaused.Name = "barButtonGridPaused";
            this.barButtonGridNotPaused.Caption = "启用";
            this.barButtonGridNotPaused.Name = "barButtonGridNotPaused";
            this.barButtonGridSetReplaceWord.Caption = "替换关键词";
            this.barButtonGridSetReplaceWord.Name = "barButtonGridSetReplaceWord";
            // 
            // timer1：拖动多选时鼠标移出表格后继续滚动
            // 
            this.timer1.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // AutoBidControl
            // 
            this.Controls.Add(this.splitContainerTask);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AutoBidControl";
            this.Size = new System.Drawing.Size(1018, 500);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTask)).EndInit();
            this.splitContainerTask.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
            this.panelControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAccount)).EndInit();
            this.splitContainerAccount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListAddingWord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
            this.panelControl8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLog)).EndInit();
            this.splitContainerLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlWords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewWords)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlLogSummary)).EndInit();
            this.xtraTabControlLogSummary.ResumeLayout(false);
            this.xtraTabPageLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditLog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
