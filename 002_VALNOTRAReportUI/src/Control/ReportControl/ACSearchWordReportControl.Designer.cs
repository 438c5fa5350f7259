namespace VALNOTRA.Report.UI.Control.ReportControl
{
    partial class ACSearchWordReportControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            this.panelControlTop = new DevExpress.XtraEditors.PanelControl();
            this.labelProject = new System.Windows.Forms.Label();
            this.labelDateRange = new System.Windows.Forms.Label();
            this.dateRangeSelectorComboBox = new VALNOTRA.Report.UI.Control.Custom.DateRangeSelectorComboBox();
            this.buttonCreateReport = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControlReport = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanelSummary = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxMatchType = new System.Windows.Forms.GroupBox();
            this.chartControlMatchType = new DevExpress.XtraCharts.ChartControl();
            this.groupBoxRefUrl = new System.Windows.Forms.GroupBox();
            this.chartControlRefUrl = new DevExpress.XtraCharts.ChartControl();
            this.groupBoxRegion = new System.Windows.Forms.GroupBox();
            this.chartControlRegion = new DevExpress.XtraCharts.ChartControl();
            this.groupBoxClickTime = new System.Windows.Forms.GroupBox();
            this.chartControlClickTime = new DevExpress.XtraCharts.ChartControl();
            this.panelControlSummary = new DevExpress.XtraEditors.PanelControl();
            this.label1 = new System.Windows.Forms.Label();
            this.labelKeywordCountWithClick = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelKeywordTotalCost = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelKeywordClicks = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelKeywordCPC = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelSearchWordClicks = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labelExactCount = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labelExactRate = new System.Windows.Forms.Label();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlKeyword = new DevExpress.XtraGrid.GridControl();
            this.gridViewKeywordDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridViewKeyword = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControlKeywordItem = new DevExpress.XtraEditors.PanelControl();
            this.chartControlKeyword = new DevExpress.XtraCharts.ChartControl();
            this.comboBoxEditKeyword = new DevExpress.XtraEditors.ComboBoxEdit();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlIp = new DevExpress.XtraGrid.GridControl();
            this.gridViewIpDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridViewIp = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControlIp = new DevExpress.XtraEditors.PanelControl();
            this.label8 = new System.Windows.Forms.Label();
            this.enterNumericTextEditAccessLimit = new VALNOTRA.Report.UI.Control.Custom.EnterNumericTextEdit();
            this.searchTextBoxIP = new VALNOTRA.Common.SearchTextBox();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlURL = new DevExpress.XtraGrid.GridControl();
            this.gridViewUrlDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridViewURL = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlOriginalData = new DevExpress.XtraGrid.GridControl();
            this.gridViewOriginalData = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.panelControlOriginalData = new DevExpress.XtraEditors.PanelControl();
            this.labelOrigilDataCount = new System.Windows.Forms.Label();
            this.simpleButtonExport = new DevExpress.XtraEditors.SimpleButton();
            this.colKeywordMatchType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordKeywordCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordDetailKeyword = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordDetailAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordDetailPlanName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordDetailUnitName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordDetailClicks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordDetailCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKeywordDetailKeywordCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpIpRange = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpAccountName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpProvince = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpCity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpAccessCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpDetailIp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIpDetailAccessCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUrlUrlDomain = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUrlAccessCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUrlDetailUrl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUrlDetailAccessCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalCampaignName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalAdGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalKeywordName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalMatchTypeText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalSearchKeyword = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalCPC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalClickTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalClientIp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalProvince = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalCity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalRefUrl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalRedirectUrl = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalBrowserType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalImpression = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalClicks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOriginalCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barButtonCopyKeyword = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCopyIp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCopyUrl = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCopySearchWord = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExportAll = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuKeyword = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenuIp = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenuUrl = new DevExpress.XtraBars.PopupMenu(this.components);
            this.popupMenuOriginalData = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).BeginInit();
            this.panelControlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeSelectorComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlReport)).BeginInit();
            this.xtraTabControlReport.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.tableLayoutPanelSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlMatchType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlRefUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlRegion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlClickTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSummary)).BeginInit();
            this.panelControlSummary.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlKeyword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKeywordDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKeyword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlKeywordItem)).BeginInit();
            this.panelControlKeywordItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlKeyword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditKeyword.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIpDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlIp)).BeginInit();
            this.panelControlIp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.enterNumericTextEditAccessLimit.Properties)).BeginInit();
            this.xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlURL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewUrlDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewURL)).BeginInit();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOriginalData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOriginalData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlOriginalData)).BeginInit();
            this.panelControlOriginalData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlTop
            // 
            this.panelControlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTop.Controls.Add(this.labelProject);
            this.panelControlTop.Controls.Add(this.labelDateRange);
            this.panelControlTop.Controls.Add(this.dateRangeSelectorComboBox);
            this.panelControlTop.Controls.Add(this.buttonCreateReport);
            this.panelControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlTop.Location = new System.Drawing.Point(0, 0);
            this.panelControlTop.Name = "panelControlTop";
            this.panelControlTop.Size = new System.Drawing.Size(800, 36);
            this.panelControlTop.TabIndex = 0;
            // 
            // labelProject
            // 
            this.labelProject.AutoSize = true;
            this.labelProject.Location = new System.Drawing.Point(8, 11);
            this.labelProject.Name = "labelProject";
            this.labelProject.Size = new System.Drawing.Size(0, 12);
            this.labelProject.TabIndex = 0;
            // 
            // labelDateRange
            // 
            this.labelDateRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDateRange.AutoSize = true;
            this.labelDateRange.Location = new System.Drawing.Point(370, 11);
            this.labelDateRange.Name = "labelDateRange";
            this.labelDateRange.Size = new System.Drawing.Size(65, 12);
            this.labelDateRange.TabIndex = 1;
            this.labelDateRange.Text = "日期范围：";
            // 
            // dateRangeSelectorComboBox
            // 
            this.dateRangeSelectorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateRangeSelectorComboBox.Location = new System.Drawing.Point(440, 7);
            this.dateRangeSelectorComboBox.Name = "dateRangeSelectorComboBox";
            this.dateRangeSelectorComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateRangeSelectorComboBox.Size = new System.Drawing.Size(260, 21);
            this.dateRangeSelectorComboBox.TabIndex = 2;
            // 
            // buttonCreateReport
            // 
            this.buttonCreateReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCreateReport.Location = new System.Drawing.Point(710, 6);
            this.buttonCreateReport.Name = "buttonCreateReport";
            this.buttonCreateReport.Size = new System.Drawing.Size(80, 23);
            this.buttonCreateReport.TabIndex = 3;
            this.buttonCreateReport.Text = "生成报告";
            this.buttonCreateReport.Click += new System.EventHandler(this.buttonCreateReport_Click);
            // 
            // xtraTabControlReport
            // 
            this.xtraTabControlReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlReport.Location = new System.Drawing.Point(0, 36);
            this.xtraTabControlReport.Name = "xtraTabControlReport";
            this.xtraTabControlReport.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControlReport.Size = new System.Drawing.Size(800, 464);
            this.xtraTabControlReport.TabIndex = 1;
            this.xtraTabControlReport.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.tableLayoutPanelSummary);
            this.xtraTabPage1.Controls.Add(this.panelControlSummary);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(794, 435);
            this.xtraTabPage1.Text = "搜索词报告";
            // 
            // tableLayoutPanelSummary
            // 
            this.tableLayoutPanelSummary.ColumnCount = 2;
            this.tableLayoutPanelSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSummary.Controls.Add(this.groupBoxMatchType, 0, 0);
            this.tableLayoutPanelSummary.Controls.Add(this.groupBoxRefUrl, 1, 0);
            this.tableLayoutPanelSummary.Controls.Add(this.groupBoxRegion, 0, 1);
            this.tableLayoutPanelSummary.Controls.Add(this.groupBoxClickTime, 1, 1);
            this.tableLayoutPanelSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSummary.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanelSummary.Name = "tableLayoutPanelSummary";
            this.tableLayoutPanelSummary.RowCount = 2;
            this.tableLayoutPanelSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelSummary.Size = new System.Drawing.Size(794, 371);
            this.tableLayoutPanelSummary.TabIndex = 1;
            // 
            // groupBoxMatchType
            // 
            this.groupBoxMatchType.Controls.Add(this.chartControlMatchType);
            this.groupBoxMatchType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxMatchType.Name = "groupBoxMatchType";
            this.groupBoxMatchType.TabIndex = 0;
            this.groupBoxMatchType.TabStop = false;
            this.groupBoxMatchType.Text = "触发关键词匹配类型";
            // 
            // chartControlMatchType
            // 
            this.chartControlMatchType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControlMatchType.Name = "chartControlMatchType";
            this.chartControlMatchType.TabIndex = 0;
            // 
            // groupBoxRefUrl
            // 
            this.groupBoxRefUrl.Controls.Add(this.chartControlRefUrl);
            this.groupBoxRefUrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxRefUrl.Name = "groupBoxRefUrl";
            this.groupBoxRefUrl.TabIndex = 1;
            this.groupBoxRefUrl.TabStop = false;
            this.groupBoxRefUrl.Text = "来路域名（前5名）";
            // 
            // chartControlRefUrl
            // 
            this.chartControlRefUrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControlRefUrl.Name = "chartControlRefUrl";
            this.chartControlRefUrl.TabIndex = 0;
            // 
            // groupBoxRegion
            // 
            this.groupBoxRegion.Controls.Add(this.chartControlRegion);
            this.groupBoxRegion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxRegion.Name = "groupBoxRegion";
            this.groupBoxRegion.TabIndex = 2;
            this.groupBoxRegion.TabStop = false;
            this.groupBoxRegion.Text = "地域分布（前5名）";
            // 
            // chartControlRegion
            // 
            this.chartControlRegion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControlRegion.Name = "chartControlRegion";
            this.chartControlRegion.TabIndex = 0;
            // 
            // groupBoxClickTime
            // 
            this.groupBoxClickTime.Controls.Add(this.chartControlClickTime);
            this.groupBoxClickTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxClickTime.Name = "groupBoxClickTime";
            this.groupBoxClickTime.TabIndex = 3;
            this.groupBoxClickTime.TabStop = false;
            this.groupBoxClickTime.Text = "时段分布（点）";
            // 
            // chartControlClickTime
            // 
            this.chartControlClickTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControlClickTime.Name = "chartControlClickTime";
            this.chartControlClickTime.TabIndex = 0;
            // 
            // panelControlSummary
            // 
            this.panelControlSummary.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlSummary.Controls.Add(this.label1);
            this.panelControlSummary.Controls.Add(this.labelKeywordCountWithClick);
            this.panelControlSummary.Controls.Add(this.label2);
            this.panelControlSummary.Controls.Add(this.labelKeywordTotalCost);
            this.panelControlSummary.Controls.Add(this.label3);
            this.panelControlSummary.Controls.Add(this.labelKeywordClicks);
            this.panelControlSummary.Controls.Add(this.label4);
            this.panelControlSummary.Controls.Add(this.labelKeywordCPC);
            this.panelControlSummary.Controls.Add(this.label5);
            this.panelControlSummary.Controls.Add(this.labelSearchWordClicks);
            this.panelControlSummary.Controls.Add(this.label6);
            this.panelControlSummary.Controls.Add(this.labelExactCount);
            this.panelControlSummary.Controls.Add(this.label7);
            this.panelControlSummary.Controls.Add(this.labelExactRate);
            this.panelControlSummary.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlSummary.Location = new System.Drawing.Point(0, 0);
            this.panelControlSummary.Name = "panelControlSummary";
            this.panelControlSummary.Size = new System.Drawing.Size(794, 64);
            this.panelControlSummary.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "触发关键词数：";
            // 
            // labelKeywordCountWithClick
            // 
            this.labelKeywordCountWithClick.AutoSize = true;
            this.labelKeywordCountWithClick.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelKeywordCountWithClick.Location = new System.Drawing.Point(103, 12);
            this.labelKeywordCountWithClick.Name = "labelKeywordCountWithClick";
            this.labelKeywordCountWithClick.TabIndex = 1;
            this.labelKeywordCountWithClick.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(168, 12);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "花费：";
            // 
            // labelKeywordTotalCost
            // 
            this.labelKeywordTotalCost.AutoSize = true;
            this.labelKeywordTotalCost.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelKeywordTotalCost.Location = new System.Drawing.Point(263, 12);
            this.labelKeywordTotalCost.Name = "labelKeywordTotalCost";
            this.labelKeywordTotalCost.TabIndex = 3;
            this.labelKeywordTotalCost.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(328, 12);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "点击量：";
            // 
            // labelKeywordClicks
            // 
            this.labelKeywordClicks.AutoSize = true;
            this.labelKeywordClicks.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelKeywordClicks.Location = new System.Drawing.Point(423, 12);
            this.labelKeywordClicks.Name = "labelKeywordClicks";
            this.labelKeywordClicks.TabIndex = 5;
            this.labelKeywordClicks.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(488, 12);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "平均点击价格：";
            // 
            // labelKeywordCPC
            // 
            this.labelKeywordCPC.AutoSize = true;
            this.labelKeywordCPC.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelKeywordCPC.Location = new System.Drawing.Point(583, 12);
            this.labelKeywordCPC.Name = "labelKeywordCPC";
            this.labelKeywordCPC.TabIndex = 7;
            this.labelKeywordCPC.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 40);
            this.label5.Name = "label5";
            this.label5.TabIndex = 8;
            this.label5.Text = "搜索词点击数：";
            // 
            // labelSearchWordClicks
            // 
            this.labelSearchWordClicks.AutoSize = true;
            this.labelSearchWordClicks.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelSearchWordClicks.Location = new System.Drawing.Point(103, 40);
            this.labelSearchWordClicks.Name = "labelSearchWordClicks";
            this.labelSearchWordClicks.TabIndex = 9;
            this.labelSearchWordClicks.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(168, 40);
            this.label6.Name = "label6";
            this.label6.TabIndex = 10;
            this.label6.Text = "精确匹配数：";
            // 
            // labelExactCount
            // 
            this.labelExactCount.AutoSize = true;
            this.labelExactCount.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelExactCount.Location = new System.Drawing.Point(263, 40);
            this.labelExactCount.Name = "labelExactCount";
            this.labelExactCount.TabIndex = 11;
            this.labelExactCount.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(328, 40);
            this.label7.Name = "label7";
            this.label7.TabIndex = 12;
            this.label7.Text = "精确匹配率：";
            // 
            // labelExactRate
            // 
            this.labelExactRate.AutoSize = true;
            this.labelExactRate.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelExactRate.Location = new System.Drawing.Point(423, 40);
            this.labelExactRate.Name = "labelExactRate";
            this.labelExactRate.TabIndex = 13;
            this.labelExactRate.Text = "0";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.gridControlKeyword);
            this.xtraTabPage2.Controls.Add(this.panelControlKeywordItem);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(794, 435);
            this.xtraTabPage2.Text = "关键词分析";
            // 
            // gridControlKeyword
            // 
            this.gridControlKeyword.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.LevelTemplate = this.gridViewKeywordDetail;
            gridLevelNode1.RelationName = "KeywordDetail";
            this.gridControlKeyword.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControlKeyword.Location = new System.Drawing.Point(0, 200);
            this.gridControlKeyword.MainView = this.gridViewKeyword;
            this.gridControlKeyword.Name = "gridControlKeyword";
            this.gridControlKeyword.Size = new System.Drawing.Size(794, 235);
            this.gridControlKeyword.TabIndex = 1;
            this.gridControlKeyword.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewKeywordDetail,
            this.gridViewKeyword});
            // 
            // gridViewKeywordDetail
            // 
            this.gridViewKeywordDetail.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKeywordDetailKeyword,
            this.colKeywordDetailAccountName,
            this.colKeywordDetailPlanName,
            this.colKeywordDetailUnitName,
            this.colKeywordDetailClicks,
            this.colKeywordDetailCost,
            this.colKeywordDetailKeywordCount});
            this.gridViewKeywordDetail.GridControl = this.gridControlKeyword;
            this.gridViewKeywordDetail.Name = "gridViewKeywordDetail";
            this.gridViewKeywordDetail.OptionsBehavior.Editable = false;
            this.gridViewKeywordDetail.OptionsSelection.MultiSelect = true;
            this.gridViewKeywordDetail.OptionsView.ShowGroupPanel = false;
            this.gridViewKeywordDetail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewKeywordDetail_MouseUp);
            // 
            // gridViewKeyword
            // 
            this.gridViewKeyword.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colKeywordMatchType,
            this.colKeywordKeywordCount});
            this.gridViewKeyword.GridControl = this.gridControlKeyword;
            this.gridViewKeyword.Name = "gridViewKeyword";
            this.gridViewKeyword.OptionsBehavior.Editable = false;
            this.gridViewKeyword.OptionsView.ShowGroupPanel = false;
            // 
            // panelControlKeywordItem
            // 
            this.panelControlKeywordItem.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlKeywordItem.Controls.Add(this.chartControlKeyword);
            this.panelControlKeywordItem.Controls.Add(this.comboBoxEditKeyword);
            this.panelControlKeywordItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlKeywordItem.Location = new System.Drawing.Point(0, 0);
            this.panelControlKeywordItem.Name = "panelControlKeywordItem";
            this.panelControlKeywordItem.Size = new System.Drawing.Size(794, 200);
            this.panelControlKeywordItem.TabIndex = 0;
            // 
            // chartControlKeyword
            // 
            this.chartControlKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartControlKeyword.Location = new System.Drawing.Point(0, 32);
            this.chartControlKeyword.Name = "chartControlKeyword";
            this.chartControlKeyword.Size = new System.Drawing.Size(794, 168);
            this.chartControlKeyword.TabIndex = 1;
            // 
            // comboBoxEditKeyword
            // 
            this.comboBoxEditKeyword.EditValue = "点击量";
            this.comboBoxEditKeyword.Location = new System.Drawing.Point(8, 6);
            this.comboBoxEditKeyword.Name = "comboBoxEditKeyword";
            this.comboBoxEditKeyword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditKeyword.Properties.Items.AddRange(new object[] {
            "点击量",
            "花费",
            "平均点击价格"});
            this.comboBoxEditKeyword.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditKeyword.Size = new System.Drawing.Size(150, 21);
            this.comboBoxEditKeyword.TabIndex = 0;
            this.comboBoxEditKeyword.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditKeyword_SelectedIndexChanged);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.gridControlIp);
            this.xtraTabPage3.Controls.Add(this.panelControlIp);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(794, 435);
            this.xtraTabPage3.Text = "IP分析";
            // 
            // gridControlIp
            // 
            this.gridControlIp.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode2.LevelTemplate = this.gridViewIpDetail;
            gridLevelNode2.RelationName = "IpDetail";
            this.gridControlIp.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            this.gridControlIp.Location = new System.Drawing.Point(0, 32);
            this.gridControlIp.MainView = this.gridViewIp;
            this.gridControlIp.Name = "gridControlIp";
            this.gridControlIp.Size = new System.Drawing.Size(794, 403);
            this.gridControlIp.TabIndex = 1;
            this.gridControlIp.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewIpDetail,
            this.gridViewIp});
            // 
            // gridViewIpDetail
            // 
            this.gridViewIpDetail.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIpDetailIp,
            this.colIpDetailAccessCount});
            this.gridViewIpDetail.GridControl = this.gridControlIp;
            this.gridViewIpDetail.Name = "gridViewIpDetail";
            this.gridViewIpDetail.OptionsBehavior.Editable = false;
            this.gridViewIpDetail.OptionsSelection.MultiSelect = true;
            this.gridViewIpDetail.OptionsView.ShowGroupPanel = false;
            this.gridViewIpDetail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewIpDetail_MouseUp);
            // 
            // gridViewIp
            // 
            this.gridViewIp.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colIpIpRange,
            this.colIpAccountName,
            this.colIpProvince,
            this.colIpCity,
            this.colIpAccessCount});
            this.gridViewIp.GridControl = this.gridControlIp;
            this.gridViewIp.Name = "gridViewIp";
            this.gridViewIp.OptionsBehavior.Editable = false;
            this.gridViewIp.OptionsView.ShowGroupPanel = false;
            this.gridViewIp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewIp_MouseUp);
            // 
            // panelControlIp
            // 
            this.panelControlIp.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlIp.Controls.Add(this.label8);
            this.panelControlIp.Controls.Add(this.enterNumericTextEditAccessLimit);
            this.panelControlIp.Controls.Add(this.searchTextBoxIP);
            this.panelControlIp.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlIp.Location = new System.Drawing.Point(0, 0);
            this.panelControlIp.Name = "panelControlIp";
            this.panelControlIp.Size = new System.Drawing.Size(794, 32);
            this.panelControlIp.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "IP段访问次数≥";
            // 
            // enterNumericTextEditAccessLimit
            // 
            this.enterNumericTextEditAccessLimit.EditValue = "1";
            this.enterNumericTextEditAccessLimit.IsIntegerInput = true;
            this.enterNumericTextEditAccessLimit.Location = new System.Drawing.Point(115, 6);
            this.enterNumericTextEditAccessLimit.MaxLength = 6;
            this.enterNumericTextEditAccessLimit.MinValue = 1D;
            this.enterNumericTextEditAccessLimit.Name = "enterNumericTextEditAccessLimit";
            this.enterNumericTextEditAccessLimit.Size = new System.Drawing.Size(60, 21);
            this.enterNumericTextEditAccessLimit.TabIndex = 1;
            this.enterNumericTextEditAccessLimit.EnterCompleted += new System.Action<object>(this.enterNumericTextEditAccessLimit_EnterCompleted);
            // 
            // searchTextBoxIP
            // 
            this.searchTextBoxIP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchTextBoxIP.Location = new System.Drawing.Point(620, 6);
            this.searchTextBoxIP.Name = "searchTextBoxIP";
            this.searchTextBoxIP.NullValuePrompt = "请输入IP";
            this.searchTextBoxIP.Size = new System.Drawing.Size(166, 21);
            this.searchTextBoxIP.TabIndex = 2;
            this.searchTextBoxIP.UseClearButton = true;
            this.searchTextBoxIP.SearchButtonClicked += new System.Action<string>(this.searchTextBoxIP_SearchButtonClicked);
            this.searchTextBoxIP.ClearButtonClicked += new System.Action(this.searchTextBoxIP_ClearButtonClicked);
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Controls.Add(this.gridControlURL);
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(794, 435);
            this.xtraTabPage4.Text = "来路分析";
            // 
            // gridControlURL
            // 
            this.gridControlURL.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode3.LevelTemplate = this.gridViewUrlDetail;
            gridLevelNode3.RelationName = "RefURLDetail";
            this.gridControlURL.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode3});
            this.gridControlURL.Location = new System.Drawing.Point(0, 0);
            this.gridControlURL.MainView = this.gridViewURL;
            this.gridControlURL.Name = "gridControlURL";
            this.gridControlURL.Size = new System.Drawing.Size(794, 435);
            this.gridControlURL.TabIndex = 0;
            this.gridControlURL.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewUrlDetail,
            this.gridViewURL});
            // 
            // gridViewUrlDetail
            // 
            this.gridViewUrlDetail.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colUrlDetailUrl,
            this.colUrlDetailAccessCount});
            this.gridViewUrlDetail.GridControl = this.gridControlURL;
            this.gridViewUrlDetail.Name = "gridViewUrlDetail";
            this.gridViewUrlDetail.OptionsBehavior.Editable = false;
            this.gridViewUrlDetail.OptionsSelection.MultiSelect = true;
            this.gridViewUrlDetail.OptionsView.ShowGroupPanel = false;
            this.gridViewUrlDetail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewUrlDetail_MouseUp);
            // 
            // gridViewURL
            // 
            this.gridViewURL.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colUrlUrlDomain,
            this.colUrlAccessCount});
            this.gridViewURL.GridControl = this.gridControlURL;
            this.gridViewURL.Name = "gridViewURL";
            this.gridViewURL.OptionsBehavior.Editable = false;
            this.gridViewURL.OptionsSelection.MultiSelect = true;
            this.gridViewURL.OptionsView.ShowGroupPanel = false;
            this.gridViewURL.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewURL_MouseUp);
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.gridControlOriginalData);
            this.xtraTabPage5.Controls.Add(this.panelControlOriginalData);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(794, 435);
            this.xtraTabPage5.Text = "原始数据";
            // 
            // gridControlOriginalData
            // 
            this.gridControlOriginalData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlOriginalData.Location = new System.Drawing.Point(0, 32);
            this.gridControlOriginalData.MainView = this.gridViewOriginalData;
            this.gridControlOriginalData.Name = "gridControlOriginalData";
            this.gridControlOriginalData.Size = new System.Drawing.Size(794, 403);
            this.gridControlOriginalData.TabIndex = 1;
            this.gridControlOriginalData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewOriginalData});
            // 
            // gridViewOriginalData
            // 
            this.gridViewOriginalData.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOriginalUserName,
            this.colOriginalCampaignName,
            this.colOriginalAdGroupName,
            this.colOriginalKeywordName,
            this.colOriginalMatchTypeText,
            this.colOriginalSearchKeyword,
            this.colOriginalCPC,
            this.colOriginalClickTime,
            this.colOriginalClientIp,
            this.colOriginalProvince,
            this.colOriginalCity,
            this.colOriginalRefUrl,
            this.colOriginalRedirectUrl,
            this.colOriginalBrowserType,
            this.colOriginalPrice,
            this.colOriginalImpression,
            this.colOriginalClicks,
            this.colOriginalCost});
            this.gridViewOriginalData.GridControl = this.gridControlOriginalData;
            this.gridViewOriginalData.Name = "gridViewOriginalData";
            this.gridViewOriginalData.OptionsBehavior.Editable = false;
            this.gridViewOriginalData.OptionsSelection.MultiSelect = true;
            this.gridViewOriginalData.OptionsView.ColumnAutoWidth = false;
            this.gridViewOriginalData.OptionsView.ShowGroupPanel = false;
            this.gridViewOriginalData.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewOriginalData_MouseUp);
            // 
            // panelControlOriginalData
            // 
            this.panelControlOriginalData.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlOriginalData.Controls.Add(this.labelOrigilDataCount);
            this.panelControlOriginalData.Controls.Add(this.simpleButtonExport);
            this.panelControlOriginalData.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlOriginalData.Location = new System.Drawing.Point(0, 0);
            this.panelControlOriginalData.Name = "panelControlOriginalData";
            this.panelControlOriginalData.Size = new System.Drawing.Size(794, 32);
            this.panelControlOriginalData.TabIndex = 0;
            // 
            // labelOrigilDataCount
            // 
            this.labelOrigilDataCount.AutoSize = true;
            this.labelOrigilDataCount.Location = new System.Drawing.Point(8, 10);
            this.labelOrigilDataCount.Name = "labelOrigilDataCount";
            this.labelOrigilDataCount.Size = new System.Drawing.Size(0, 12);
            this.labelOrigilDataCount.TabIndex = 0;
            // 
            // simpleButtonExport
            // 
            this.simpleButtonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonExport.Location = new System.Drawing.Point(711, 5);
            this.simpleButtonExport.Name = "simpleButtonExport";
            this.simpleButtonExport.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonExport.TabIndex = 1;
            this.simpleButtonExport.Text = "导出";
            this.simpleButtonExport.Click += new System.EventHandler(this.simpleButtonExport_Click);
            // 
            // colKeywordMatchType
            // 
            this.colKeywordMatchType.Caption = "匹配类型";
            this.colKeywordMatchType.FieldName = "MatchType";
            this.colKeywordMatchType.Name = "colKeywordMatchType";
            this.colKeywordMatchType.Visible = true;
            this.colKeywordMatchType.VisibleIndex = 0;
            this.colKeywordMatchType.Width = 200;
            // 
            // colKeywordKeywordCount
            // 
            this.colKeywordKeywordCount.Caption = "跟踪次数";
            this.colKeywordKeywordCount.FieldName = "KeywordCount";
            this.colKeywordKeywordCount.Name = "colKeywordKeywordCount";
            this.colKeywordKeywordCount.Visible = true;
            this.colKeywordKeywordCount.VisibleIndex = 1;
            this.colKeywordKeywordCount.Width = 100;
            // 
            // colKeywordDetailKeyword
            // 
            this.colKeywordDetailKeyword.Caption = "关键词";
            this.colKeywordDetailKeyword.FieldName = "Keyword";
            this.colKeywordDetailKeyword.Name = "colKeywordDetailKeyword";
            this.colKeywordDetailKeyword.Visible = true;
            this.colKeywordDetailKeyword.VisibleIndex = 0;
            this.colKeywordDetailKeyword.Width = 150;
            // 
            // colKeywordDetailAccountName
            // 
            this.colKeywordDetailAccountName.Caption = "账户";
            this.colKeywordDetailAccountName.FieldName = "AccountName";
            this.colKeywordDetailAccountName.Name = "colKeywordDetailAccountName";
            this.colKeywordDetailAccountName.Visible = true;
            this.colKeywordDetailAccountName.VisibleIndex = 1;
            this.colKeywordDetailAccountName.Width = 100;
            // 
            // colKeywordDetailPlanName
            // 
            this.colKeywordDetailPlanName.Caption = "推广计划";
            this.colKeywordDetailPlanName.FieldName = "PlanName";
            this.colKeywordDetailPlanName.Name = "colKeywordDetailPlanName";
            this.colKeywordDetailPlanName.Visible = true;
            this.colKeywordDetailPlanName.VisibleIndex = 2;
            this.colKeywordDetailPlanName.Width = 120;
            // 
            // colKeywordDetailUnitName
            // 
            this.colKeywordDetailUnitName.Caption = "推广单元";
            this.colKeywordDetailUnitName.FieldName = "UnitName";
            this.colKeywordDetailUnitName.Name = "colKeywordDetailUnitName";
            this.colKeywordDetailUnitName.Visible = true;
            this.colKeywordDetailUnitName.VisibleIndex = 3;
            this.colKeywordDetailUnitName.Width = 120;
            // 
            // colKeywordDetailClicks
            // 
            this.colKeywordDetailClicks.Caption = "点击";
            this.colKeywordDetailClicks.FieldName = "Clicks";
            this.colKeywordDetailClicks.Name = "colKeywordDetailClicks";
            this.colKeywordDetailClicks.Visible = true;
            this.colKeywordDetailClicks.VisibleIndex = 4;
            this.colKeywordDetailClicks.Width = 60;
            // 
            // colKeywordDetailCost
            // 
            this.colKeywordDetailCost.Caption = "花费";
            this.colKeywordDetailCost.FieldName = "Cost";
            this.colKeywordDetailCost.Name = "colKeywordDetailCost";
            this.colKeywordDetailCost.Visible = true;
            this.colKeywordDetailCost.VisibleIndex = 5;
            this.colKeywordDetailCost.Width = 60;
            // 
            // colKeywordDetailKeywordCount
            // 
            this.colKeywordDetailKeywordCount.Caption = "跟踪次数";
            this.colKeywordDetailKeywordCount.FieldName = "KeywordCount";
            this.colKeywordDetailKeywordCount.Name = "colKeywordDetailKeywordCount";
            this.colKeywordDetailKeywordCount.Visible = true;
            this.colKeywordDetailKeywordCount.VisibleIndex = 6;
            this.colKeywordDetailKeywordCount.Width = 70;
            // 
            // colIpIpRange
            // 
            this.colIpIpRange.Caption = "IP段";
            this.colIpIpRange.FieldName = "IpRange";
            this.colIpIpRange.Name = "colIpIpRange";
            this.colIpIpRange.Visible = true;
            this.colIpIpRange.VisibleIndex = 0;
            this.colIpIpRange.Width = 120;
            // 
            // colIpAccountName
            // 
            this.colIpAccountName.Caption = "账户";
            this.colIpAccountName.FieldName = "AccountName";
            this.colIpAccountName.Name = "colIpAccountName";
            this.colIpAccountName.Visible = true;
            this.colIpAccountName.VisibleIndex = 1;
            this.colIpAccountName.Width = 100;
            // 
            // colIpProvince
            // 
            this.colIpProvince.Caption = "省份";
            this.colIpProvince.FieldName = "Province";
            this.colIpProvince.Name = "colIpProvince";
            this.colIpProvince.Visible = true;
            this.colIpProvince.VisibleIndex = 2;
            this.colIpProvince.Width = 80;
            // 
            // colIpCity
            // 
            this.colIpCity.Caption = "城市";
            this.colIpCity.FieldName = "City";
            this.colIpCity.Name = "colIpCity";
            this.colIpCity.Visible = true;
            this.colIpCity.VisibleIndex = 3;
            this.colIpCity.Width = 80;
            // 
            // colIpAccessCount
            // 
            this.colIpAccessCount.Caption = "访问次数";
            this.colIpAccessCount.FieldName = "AccessCount";
            this.colIpAccessCount.Name = "colIpAccessCount";
            this.colIpAccessCount.Visible = true;
            this.colIpAccessCount.VisibleIndex = 4;
            this.colIpAccessCount.Width = 80;
            // 
            // colIpDetailIp
            // 
            this.colIpDetailIp.Caption = "IP地址";
            this.colIpDetailIp.FieldName = "Ip";
            this.colIpDetailIp.Name = "colIpDetailIp";
            this.colIpDetailIp.Visible = true;
            this.colIpDetailIp.VisibleIndex = 0;
            this.colIpDetailIp.Width = 150;
            // 
            // colIpDetailAccessCount
            // 
            this.colIpDetailAccessCount.Caption = "访问次数";
            this.colIpDetailAccessCount.FieldName = "AccessCount";
            this.colIpDetailAccessCount.Name = "colIpDetailAccessCount";
            this.colIpDetailAccessCount.Visible = true;
            this.colIpDetailAccessCount.VisibleIndex = 1;
            this.colIpDetailAccessCount.Width = 80;
            // 
            // colUrlUrlDomain
            // 
            this.colUrlUrlDomain.Caption = "来路域名";
            this.colUrlUrlDomain.FieldName = "UrlDomain";
            this.colUrlUrlDomain.Name = "colUrlUrlDomain";
            this.colUrlUrlDomain.Visible = true;
            this.colUrlUrlDomain.VisibleIndex = 0;
            this.colUrlUrlDomain.Width = 250;
            // 
            // colUrlAccessCount
            // 
            this.colUrlAccessCount.Caption = "访问次数";
            this.colUrlAccessCount.FieldName = "AccessCount";
            this.colUrlAccessCount.Name = "colUrlAccessCount";
            this.colUrlAccessCount.Visible = true;
            this.colUrlAccessCount.VisibleIndex = 1;
            this.colUrlAccessCount.Width = 80;
            // 
            // colUrlDetailUrl
            // 
            this.colUrlDetailUrl.Caption = "来路网址";
            this.colUrlDetailUrl.FieldName = "Url";
            this.colUrlDetailUrl.Name = "colUrlDetailUrl";
            this.colUrlDetailUrl.Visible = true;
            this.colUrlDetailUrl.VisibleIndex = 0;
            this.colUrlDetailUrl.Width = 400;
            // 
            // colUrlDetailAccessCount
            // 
            this.colUrlDetailAccessCount.Caption = "访问次数";
            this.colUrlDetailAccessCount.FieldName = "AccessCount";
            this.colUrlDetailAccessCount.Name = "colUrlDetailAccessCount";
            this.colUrlDetailAccessCount.Visible = true;
            this.colUrlDetailAccessCount.VisibleIndex = 1;
            this.colUrlDetailAccessCount.Width = 80;
            // 
            // colOriginalUserName
            // 
            this.colOriginalUserName.Caption = "账户名称";
            this.colOriginalUserName.FieldName = "UserName";
            this.colOriginalUserName.Name = "colOriginalUserName";
            this.colOriginalUserName.Visible = true;
            this.colOriginalUserName.VisibleIndex = 0;
            this.colOriginalUserName.Width = 90;
            // 
            // colOriginalCampaignName
            // 
            this.colOriginalCampaignName.Caption = "推广计划名称";
            this.colOriginalCampaignName.FieldName = "CampaignName";
            this.colOriginalCampaignName.Name = "colOriginalCampaignName";
            this.colOriginalCampaignName.Visible = true;
            this.colOriginalCampaignName.VisibleIndex = 1;
            this.colOriginalCampaignName.Width = 100;
            // 
            // colOriginalAdGroupName
            // 
            this.colOriginalAdGroupName.Caption = "推广单元名称";
            this.colOriginalAdGroupName.FieldName = "AdGroupName";
            this.colOriginalAdGroupName.Name = "colOriginalAdGroupName";
            this.colOriginalAdGroupName.Visible = true;
            this.colOriginalAdGroupName.VisibleIndex = 2;
            this.colOriginalAdGroupName.Width = 100;
            // 
            // colOriginalKeywordName
            // 
            this.colOriginalKeywordName.Caption = "关键词";
            this.colOriginalKeywordName.FieldName = "KeywordName";
            this.colOriginalKeywordName.Name = "colOriginalKeywordName";
            this.colOriginalKeywordName.Visible = true;
            this.colOriginalKeywordName.VisibleIndex = 3;
            this.colOriginalKeywordName.Width = 100;
            // 
            // colOriginalMatchTypeText
            // 
            this.colOriginalMatchTypeText.Caption = "匹配类型";
            this.colOriginalMatchTypeText.FieldName = "MatchTypeText";
            this.colOriginalMatchTypeText.Name = "colOriginalMatchTypeText";
            this.colOriginalMatchTypeText.Visible = true;
            this.colOriginalMatchTypeText.VisibleIndex = 4;
            this.colOriginalMatchTypeText.Width = 60;
            // 
            // colOriginalSearchKeyword
            // 
            this.colOriginalSearchKeyword.Caption = "搜索词";
            this.colOriginalSearchKeyword.FieldName = "SearchKeyword";
            this.colOriginalSearchKeyword.Name = "colOriginalSearchKeyword";
            this.colOriginalSearchKeyword.Visible = true;
            this.colOriginalSearchKeyword.VisibleIndex = 5;
            this.colOriginalSearchKeyword.Width = 120;
            // 
            // colOriginalCPC
            // 
            this.colOriginalCPC.Caption = "平均点击价格";
            this.colOriginalCPC.FieldName = "CPC";
            this.colOriginalCPC.Name = "colOriginalCPC";
            this.colOriginalCPC.Visible = true;
            this.colOriginalCPC.VisibleIndex = 6;
            this.colOriginalCPC.Width = 80;
            // 
            // colOriginalClickTime
            // 
            this.colOriginalClickTime.Caption = "点击时间";
            this.colOriginalClickTime.FieldName = "ClickTime";
            this.colOriginalClickTime.Name = "colOriginalClickTime";
            this.colOriginalClickTime.Visible = true;
            this.colOriginalClickTime.VisibleIndex = 7;
            this.colOriginalClickTime.Width = 130;
            // 
            // colOriginalClientIp
            // 
            this.colOriginalClientIp.Caption = "IP地址";
            this.colOriginalClientIp.FieldName = "ClientIp";
            this.colOriginalClientIp.Name = "colOriginalClientIp";
            this.colOriginalClientIp.Visible = true;
            this.colOriginalClientIp.VisibleIndex = 8;
            this.colOriginalClientIp.Width = 100;
            // 
            // colOriginalProvince
            // 
            this.colOriginalProvince.Caption = "省份";
            this.colOriginalProvince.FieldName = "Province";
            this.colOriginalProvince.Name = "colOriginalProvince";
            this.colOriginalProvince.Visible = true;
            this.colOriginalProvince.VisibleIndex = 9;
            this.colOriginalProvince.Width = 60;
            // 
            // colOriginalCity
            // 
            this.colOriginalCity.Caption = "城市";
            this.colOriginalCity.FieldName = "City";
            this.colOriginalCity.Name = "colOriginalCity";
            this.colOriginalCity.Visible = true;
            this.colOriginalCity.VisibleIndex = 10;
            this.colOriginalCity.Width = 60;
            // 
            // colOriginalRefUrl
            // 
            this.colOriginalRefUrl.Caption = "来源网址";
            this.colOriginalRefUrl.FieldName = "RefUrl";
            this.colOriginalRefUrl.Name = "colOriginalRefUrl";
            this.colOriginalRefUrl.Visible = true;
            this.colOriginalRefUrl.VisibleIndex = 11;
            this.colOriginalRefUrl.Width = 200;
            // 
            // colOriginalRedirectUrl
            // 
            this.colOriginalRedirectUrl.Caption = "跳转网址";
            this.colOriginalRedirectUrl.FieldName = "RedirectUrl";
            this.colOriginalRedirectUrl.Name = "colOriginalRedirectUrl";
            this.colOriginalRedirectUrl.Visible = true;
            this.colOriginalRedirectUrl.VisibleIndex = 12;
            this.colOriginalRedirectUrl.Width = 200;
            // 
            // colOriginalBrowserType
            // 
            this.colOriginalBrowserType.Caption = "浏览器类型";
            this.colOriginalBrowserType.FieldName = "BrowserType";
            this.colOriginalBrowserType.Name = "colOriginalBrowserType";
            this.colOriginalBrowserType.Visible = true;
            this.colOriginalBrowserType.VisibleIndex = 13;
            this.colOriginalBrowserType.Width = 80;
            // 
            // colOriginalPrice
            // 
            this.colOriginalPrice.Caption = "出价";
            this.colOriginalPrice.FieldName = "Price";
            this.colOriginalPrice.Name = "colOriginalPrice";
            this.colOriginalPrice.Visible = true;
            this.colOriginalPrice.VisibleIndex = 14;
            this.colOriginalPrice.Width = 50;
            // 
            // colOriginalImpression
            // 
            this.colOriginalImpression.Caption = "展示";
            this.colOriginalImpression.FieldName = "Impression";
            this.colOriginalImpression.Name = "colOriginalImpression";
            this.colOriginalImpression.Visible = true;
            this.colOriginalImpression.VisibleIndex = 15;
            this.colOriginalImpression.Width = 50;
            // 
            // colOriginalClicks
            // 
            this.colOriginalClicks.Caption = "点击";
            this.colOriginalClicks.FieldName = "Clicks";
            this.colOriginalClicks.Name = "colOriginalClicks";
            this.colOriginalClicks.Visible = true;
            this.colOriginalClicks.VisibleIndex = 16;
            this.colOriginalClicks.Width = 50;
            // 
            // colOriginalCost
            // 
            this.colOriginalCost.Caption = "花费";
            this.colOriginalCost.FieldName = "Cost";
            this.colOriginalCost.Name = "colOriginalCost";
            this.colOriginalCost.Visible = true;
            this.colOriginalCost.VisibleIndex = 17;
            this.colOriginalCost.Width = 50;
            // 
            // barManager1
            // 
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 5;
            // 
            // barButtonCopyKeyword
            // 
            this.barButtonCopyKeyword.Caption = "复制关键词";
            this.barButtonCopyKeyword.Id = 0;
            this.barButtonCopyKeyword.Name = "barButtonCopyKeyword";
            this.barButtonCopyKeyword.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCopyKeyword_ItemClick);
            // 
            // barButtonCopyIp
            // 
            this.barButtonCopyIp.Caption = "复制IP";
            this.barButtonCopyIp.Id = 1;
            this.barButtonCopyIp.Name = "barButtonCopyIp";
            this.barButtonCopyIp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCopyIp_ItemClick);
            // 
            // barButtonCopyUrl
            // 
            this.barButtonCopyUrl.Caption = "复制来路域名";
            this.barButtonCopyUrl.Id = 2;
            this.barButtonCopyUrl.Name = "barButtonCopyUrl";
            this.barButtonCopyUrl.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCopyUrl_ItemClick);
            // 
            // barButtonCopySearchWord
            // 
            this.barButtonCopySearchWord.Caption = "复制搜索词";
            this.barButtonCopySearchWord.Id = 3;
            this.barButtonCopySearchWord.Name = "barButtonCopySearchWord";
            this.barButtonCopySearchWord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCopySearchWord_ItemClick);
            // 
            // barButtonExportAll
            // 
            this.barButtonExportAll.Caption = "全部导出";
            this.barButtonExportAll.Id = 4;
            this.barButtonExportAll.Name = "barButtonExportAll";
            this.barButtonExportAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExportAll_ItemClick);
            // 
            // popupMenuKeyword
            // 
            this.popupMenuKeyword.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCopyKeyword)});
            this.popupMenuKeyword.Manager = this.barManager1;
            // 
            // popupMenuIp
            // 
            this.popupMenuIp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCopyIp)});
            this.popupMenuIp.Manager = this.barManager1;
            // 
            // popupMenuUrl
            // 
            this.popupMenuUrl.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCopyUrl)});
            this.popupMenuUrl.Manager = this.barManager1;
            // 
            // popupMenuOriginalData
            // 
            this.popupMenuOriginalData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCopySearchWord),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonExportAll, true)});
            this.popupMenuOriginalData.Manager = this.barManager1;
            // 
            // ACSearchWordReportControl
            // 
            this.Controls.Add(this.xtraTabControlReport);
            this.Controls.Add(this.panelControlTop);
            this.Name = "ACSearchWordReportControl";
            this.Size = new System.Drawing.Size(800, 500);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).EndInit();
            this.panelControlTop.ResumeLayout(false);
            this.panelControlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeSelectorComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlReport)).EndInit();
            this.xtraTabControlReport.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.tableLayoutPanelSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartControlMatchType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlRefUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlRegion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControlClickTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSummary)).EndInit();
            this.panelControlSummary.ResumeLayout(false);
            this.panelControlSummary.PerformLayout();
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlKeyword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKeywordDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKeyword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlKeywordItem)).EndInit();
            this.panelControlKeywordItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartControlKeyword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditKeyword.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIpDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlIp)).EndInit();
            this.panelControlIp.ResumeLayout(false);
            this.panelControlIp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.enterNumericTextEditAccessLimit.Properties)).EndInit();
            this.xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlURL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewUrlDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewURL)).EndInit();
            this.xtraTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOriginalData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOriginalData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlOriginalData)).EndInit();
            this.panelControlOriginalData.ResumeLayout(false);
            this.panelControlOriginalData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControlTop;
        private System.Windows.Forms.Label labelProject;
        private System.Windows.Forms.Label labelDateRange;
        private VALNOTRA.Report.UI.Control.Custom.DateRangeSelectorComboBox dateRangeSelectorComboBox;
        private DevExpress.XtraEditors.SimpleButton buttonCreateReport;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlReport;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSummary;
        private System.Windows.Forms.GroupBox groupBoxMatchType;
        private DevExpress.XtraCharts.ChartControl chartControlMatchType;
        private System.Windows.Forms.GroupBox groupBoxRefUrl;
        private DevExpress.XtraCharts.ChartControl chartControlRefUrl;
        private System.Windows.Forms.GroupBox groupBoxRegion;
        private DevExpress.XtraCharts.ChartControl chartControlRegion;
        private System.Windows.Forms.GroupBox groupBoxClickTime;
        private DevExpress.XtraCharts.ChartControl chartControlClickTime;
        private DevExpress.XtraEditors.PanelControl panelControlSummary;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelKeywordCountWithClick;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelKeywordTotalCost;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelKeywordClicks;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelKeywordCPC;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelSearchWordClicks;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelExactCount;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelExactRate;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraGrid.GridControl gridControlKeyword;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewKeywordDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewKeyword;
        private DevExpress.XtraEditors.PanelControl panelControlKeywordItem;
        private DevExpress.XtraCharts.ChartControl chartControlKeyword;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditKeyword;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.GridControl gridControlIp;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewIpDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewIp;
        private DevExpress.XtraEditors.PanelControl panelControlIp;
        private System.Windows.Forms.Label label8;
        private VALNOTRA.Report.UI.Control.Custom.EnterNumericTextEdit enterNumericTextEditAccessLimit;
        private VALNOTRA.Common.SearchTextBox searchTextBoxIP;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
        private DevExpress.XtraGrid.GridControl gridControlURL;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewUrlDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewURL;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private DevExpress.XtraGrid.GridControl gridControlOriginalData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewOriginalData;
        private DevExpress.XtraEditors.PanelControl panelControlOriginalData;
        private System.Windows.Forms.Label labelOrigilDataCount;
        private DevExpress.XtraEditors.SimpleButton simpleButtonExport;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordMatchType;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordKeywordCount;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordDetailKeyword;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordDetailAccountName;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordDetailPlanName;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordDetailUnitName;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordDetailClicks;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordDetailCost;
        private DevExpress.XtraGrid.Columns.GridColumn colKeywordDetailKeywordCount;
        private DevExpress.XtraGrid.Columns.GridColumn colIpIpRange;
        private DevExpress.XtraGrid.Columns.GridColumn colIpAccountName;
        private DevExpress.XtraGrid.Columns.GridColumn colIpProvince;
        private DevExpress.XtraGrid.Columns.GridColumn colIpCity;
        private DevExpress.XtraGrid.Columns.GridColumn colIpAccessCount;
        private DevExpress.XtraGrid.Columns.GridColumn colIpDetailIp;
        private DevExpress.XtraGrid.Columns.GridColumn colIpDetailAccessCount;
        private DevExpress.XtraGrid.Columns.GridColumn colUrlUrlDomain;
        private DevExpress.XtraGrid.Columns.GridColumn colUrlAccessCount;
        private DevExpress.XtraGrid.Columns.GridColumn colUrlDetailUrl;
        private DevExpress.XtraGrid.Columns.GridColumn colUrlDetailAccessCount;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalUserName;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalCampaignName;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalAdGroupName;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalKeywordName;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalMatchTypeText;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalSearchKeyword;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalCPC;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalClickTime;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalClientIp;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalProvince;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalCity;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalRefUrl;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalRedirectUrl;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalBrowserType;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalPrice;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalImpression;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalClicks;
        private DevExpress.XtraGrid.Columns.GridColumn colOriginalCost;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem barButtonCopyKeyword;
        private DevExpress.XtraBars.BarButtonItem barButtonCopyIp;
        private DevExpress.XtraBars.BarButtonItem barButtonCopyUrl;
        private DevExpress.XtraBars.BarButtonItem barButtonCopySearchWord;
        private DevExpress.XtraBars.BarButtonItem barButtonExportAll;
        private DevExpress.XtraBars.PopupMenu popupMenuKeyword;
        private DevExpress.XtraBars.PopupMenu popupMenuIp;
        private DevExpress.XtraBars.PopupMenu popupMenuUrl;
        private DevExpress.XtraBars.PopupMenu popupMenuOriginalData;
    }
}
