using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VALNOTRA.Report.UI.Control.Project
{
    using Common = VALNOTRA.Report.Common;

    public class ProjectEditForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkedListBoxAccount = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.label3 = new System.Windows.Forms.Label();
            this.textEditName = new DevExpress.XtraEditors.TextEdit();
            this.listBoxControlAccount = new DevExpress.XtraEditors.ListBoxControl();
            this.treeListSingle = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.checkEditSingle = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditMulti = new DevExpress.XtraEditors.CheckEdit();
            this.treeListMulti = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListSingle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSingle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMulti.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListMulti)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonOK.Location = new System.Drawing.Point(257, 391);
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonOK.TabIndex = 0;
            this.simpleButtonOK.Text = "确定";
            this.simpleButtonOK.Click += new System.EventHandler(this.simpleButtonOK_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Location = new System.Drawing.Point(338, 391);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonCancel.TabIndex = 1;
            this.simpleButtonCancel.Text = "取消";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "选择账户：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 150);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "选择推广计划：";
            // 
            // checkedListBoxAccount
            // 
            this.checkedListBoxAccount.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkedListBoxAccount.Location = new System.Drawing.Point(103, 36);
            this.checkedListBoxAccount.Name = "checkedListBoxAccount";
            this.checkedListBoxAccount.Size = new System.Drawing.Size(286, 95);
            this.checkedListBoxAccount.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 360);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "项目名称：";
            // 
            // textEditName
            // 
            this.textEditName.Location = new System.Drawing.Point(103, 357);
            this.textEditName.Name = "textEditName";
            this.textEditName.Properties.MaxLength = 50;
            this.textEditName.Size = new System.Drawing.Size(310, 21);
            this.textEditName.TabIndex = 8;
            this.textEditName.EditValueChanged += new System.EventHandler(this.textEditName_EditValueChanged);
            // 
            // listBoxControlAccount
            // 
            this.listBoxControlAccount.Location = new System.Drawing.Point(103, 36);
            this.listBoxControlAccount.Name = "listBoxControlAccount";
            this.listBoxControlAccount.Size = new System.Drawing.Size(310, 95);
            this.listBoxControlAccount.TabIndex = 9;
            // 
            // treeListSingle
            // 
            this.treeListSingle.Appearance.FocusedCell.BackColor = System.Drawing.Color.LightBlue;
            this.treeListSingle.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeListSingle.Appearance.FocusedRow.BackColor = System.Drawing.Color.LightBlue;
            this.treeListSingle.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListSingle.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LightBlue;
            this.treeListSingle.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeListSingle.Appearance.SelectedRow.BackColor = System.Drawing.Color.LightBlue;
            this.treeListSingle.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeListSingle.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName});
            this.treeListSingle.Location = new System.Drawing.Point(103, 150);
            this.treeListSingle.Name = "treeListSingle";
            this.treeListSingle.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.treeListSingle.OptionsBehavior.Editable = false;
            this.treeListSingle.OptionsBehavior.ExpandNodeOnDrag = false;
            this.treeListSingle.OptionsLayout.AddNewColumns = false;
            this.treeListSingle.OptionsMenu.EnableColumnMenu = false;
            this.treeListSingle.OptionsMenu.EnableFooterMenu = false;
            this.treeListSingle.OptionsPrint.AutoWidth = false;
            this.treeListSingle.OptionsPrint.PrintHorzLines = false;
            this.treeListSingle.OptionsPrint.PrintImages = false;
            this.treeListSingle.OptionsPrint.PrintPageHeader = false;
            this.treeListSingle.OptionsPrint.PrintReportFooter = false;
            this.treeListSingle.OptionsPrint.PrintTree = false;
            this.treeListSingle.OptionsPrint.PrintVertLines = false;
            this.treeListSingle.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListSingle.OptionsView.ShowCheckBoxes = true;
            this.treeListSingle.OptionsView.ShowColumns = false;
            this.treeListSingle.OptionsView.ShowFocusedFrame = false;
            this.treeListSingle.OptionsView.ShowHorzLines = false;
            this.treeListSingle.OptionsView.ShowIndicator = false;
            this.treeListSingle.OptionsView.ShowVertLines = false;
            this.treeListSingle.Size = new System.Drawing.Size(310, 189);
            this.treeListSingle.TabIndex = 10;
            this.treeListSingle.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListSingle_AfterCheckNode);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "推广计划";
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.MinWidth = 32;
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "账户类型：";
            // 
            // checkEditSingle
            // 
            this.checkEditSingle.EditValue = true;
            this.checkEditSingle.Location = new System.Drawing.Point(101, 6);
            this.checkEditSingle.Name = "checkEditSingle";
            this.checkEditSingle.Properties.Caption = "单账户项目";
            this.checkEditSingle.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditSingle.Properties.RadioGroupIndex = 0;
            this.checkEditSingle.Size = new System.Drawing.Size(102, 19);
            this.checkEditSingle.TabIndex = 13;
            this.checkEditSingle.CheckedChanged += new System.EventHandler(this.checkEditSingle_CheckedChanged);
            // 
            // checkEditMulti
            // 
            this.checkEditMulti.Location = new System.Drawing.Point(231, 6);
            this.checkEditMulti.Name = "checkEditMulti";
            this.checkEditMulti.Properties.Caption = "跨账户项目";
            this.checkEditMulti.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditMulti.Properties.RadioGroupIndex = 0;
            this.checkEditMulti.Size = new System.Drawing.Size(109, 19);
            this.checkEditMulti.TabIndex = 14;
            this.checkEditMulti.TabStop = false;
            this.checkEditMulti.Visible = false;
            this.checkEditMulti.CheckedChanged += new System.EventHandler(this.checkEditMulti_CheckedChanged);
            // 
            // treeListMulti
            // 
            this.treeListMulti.Appearance.FocusedCell.BackColor = System.Drawing.Color.LightBlue;
            this.treeListMulti.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeListMulti.Appearance.FocusedRow.BackColor = System.Drawing.Color.LightBlue;
            this.treeListMulti.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListMulti.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LightBlue;
            this.treeListMulti.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeListMulti.Appearance.SelectedRow.BackColor = System.Drawing.Color.LightBlue;
            this.treeListMulti.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeListMulti.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeListMulti.Location = new System.Drawing.Point(103, 150);
            this.treeListMulti.Name = "treeListMulti";
            this.treeListMulti.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.treeListMulti.OptionsBehavior.Editable = false;
            this.treeListMulti.OptionsBehavior.ExpandNodeOnDrag = false;
            this.treeListMulti.OptionsLayout.AddNewColumns = false;
            this.treeListMulti.OptionsMenu.EnableColumnMenu = false;
            this.treeListMulti.OptionsMenu.EnableFooterMenu = false;
            this.treeListMulti.OptionsPrint.AutoWidth = false;
            this.treeListMulti.OptionsPrint.PrintHorzLines = false;
            this.treeListMulti.OptionsPrint.PrintImages = false;
            this.treeListMulti.OptionsPrint.PrintPageHeader = false;
            this.treeListMulti.OptionsPrint.PrintReportFooter = false;
            this.treeListMulti.OptionsPrint.PrintTree = false;
            this.treeListMulti.OptionsPrint.PrintVertLines = false;
            this.treeListMulti.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListMulti.OptionsView.ShowCheckBoxes = true;
            this.treeListMulti.OptionsView.ShowColumns = false;
            this.treeListMulti.OptionsView.ShowFocusedFrame = false;
            this.treeListMulti.OptionsView.ShowHorzLines = false;
            this.treeListMulti.OptionsView.ShowIndicator = false;
            this.treeListMulti.OptionsView.ShowVertLines = false;
            this.treeListMulti.Size = new System.Drawing.Size(286, 189);
            this.treeListMulti.TabIndex = 15;
            this.treeListMulti.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListMulti_AfterCheckNode);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "推广计划";
            this.treeListColumn1.FieldName = "Name";
            this.treeListColumn1.MinWidth = 32;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 395);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(221, 12);
            this.label5.TabIndex = 16;
            this.label5.Text = "跨账户项目必须选择多余一个账户的数据";
            this.label5.Visible = false;
            // 
            // ProjectEditForm
            // 
            this.AcceptButton = this.simpleButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new System.Drawing.Size(425, 426);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.checkEditMulti);
            this.Controls.Add(this.checkEditSingle);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.treeListSingle);
            this.Controls.Add(this.listBoxControlAccount);
            this.Controls.Add(this.textEditName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkedListBoxAccount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.simpleButtonOK);
            this.Controls.Add(this.treeListMulti);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "项目";
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListSingle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSingle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditMulti.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListMulti)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxAccount;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.TextEdit textEditName;
        private DevExpress.XtraEditors.ListBoxControl listBoxControlAccount;
        private DevExpress.XtraTreeList.TreeList treeListSingle;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.CheckEdit checkEditSingle;
        private DevExpress.XtraEditors.CheckEdit checkEditMulti;
        private DevExpress.XtraTreeList.TreeList treeListMulti;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private System.Windows.Forms.Label label5;

        public VALNOTRA.Report.Common.UIModel.DataProject Project { get; private set; }
        public VALNOTRA.Report.Common.UIModel.ProjectType CurrentType
        {
            get { return checkEditSingle.Checked ? VALNOTRA.Report.Common.UIModel.ProjectType.Single : VALNOTRA.Report.Common.UIModel.ProjectType.MuliAccount; }
        }

        public List<VALNOTRA.Report.Model.VALNOTRAAccountBase> SelectedAccounts
        {
            get
            {
                List<VALNOTRA.Report.Model.VALNOTRAAccountBase> result = new List<Model.VALNOTRAAccountBase>();
                if (CurrentType == Common.UIModel.ProjectType.Single)
                {
                    if (listBoxControlAccount.SelectedItem != null)
                    {
                        result.Add(listBoxControlAccount.SelectedItem as VALNOTRA.Report.Model.VALNOTRAAccountBase);
                    }
                }
                else
                {
                    foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in checkedListBoxAccount.Items)
                    {
                        if (item.CheckState == CheckState.Checked)
                        {
                            result.Add(item.Value as VALNOTRA.Report.Model.VALNOTRAAccountBase);
                        }
                    }
                }
                return result;
            }
        }

        public Dictionary<VALNOTRA.Report.Model.VALNOTRAAccountBase, List<VALNOTRA.Report.Model.VALNOTRAPlanBase>> SelectedPlans
        {
            get
            {
                Dictionary<VALNOTRA.Report.Model.VALNOTRAAccountBase, List<VALNOTRA.Report.Model.VALNOTRAPlanBase>> result = new Dictionary<Model.VALNOTRAAccountBase, List<Model.VALNOTRAPlanBase>>();
                if (CurrentType == Common.UIModel.ProjectType.Single)//单账户
                {
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode accountNode in treeListSingle.Nodes)
                    {
                        VALNOTRA.Report.Model.VALNOTRAAccountBase account = treeListSingle.GetDataRecordByNode(accountNode) as VALNOTRA.Report.Model.VALNOTRAAccountBase;
                        if (accountNode.CheckState != CheckState.Unchecked)
                        {
                            result.Add(account, new List<Model.VALNOTRAPlanBase>());
                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode planNode in accountNode.Nodes)
                            {
                                if (planNode.Checked)
                                {
                                    VALNOTRA.Report.Model.VALNOTRAPlanBase plan = treeListSingle.GetDataRecordByNode(planNode) as VALNOTRA.Report.Model.VALNOTRAPlanBase;
                                    result[account].Add(plan);
                                }
                            }
                            if (result[account].Count == 0)
                            {
                                result.Remove(account);
                            }
                        }
                    }
                }
                else
                {//跨账户
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode accountNode in treeListMulti.Nodes)
                    {
                        VALNOTRA.Report.Model.VALNOTRAAccountBase account = treeListMulti.GetDataRecordByNode(accountNode) as VALNOTRA.Report.Model.VALNOTRAAccountBase;
                        if (accountNode.CheckState != CheckState.Unchecked)
                        {
                            result.Add(account, new List<Model.VALNOTRAPlanBase>());
                            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode planNode in accountNode.Nodes)
                            {
                                if (planNode.Checked)
                                {
                                    VALNOTRA.Report.Model.VALNOTRAPlanBase plan = treeListMulti.GetDataRecordByNode(planNode) as VALNOTRA.Report.Model.VALNOTRAPlanBase;
                                    result[account].Add(plan);
                                }
                            }
                            if (result[account].Count == 0)
                            {
                                result.Remove(account);
                            }
                        }
                    }
                }
                return result;
            }
        }
        public string ProjectName
        {
            get { return this.textEditName.Text.Trim(); }
        }

        private bool isCreateNewOne = false;
        private VALNOTRA.Common.CustomThread planThread = null;

        private VALNOTRA.Common.LoadingControler sloader;
        private VALNOTRA.Common.LoadingControler mloader;

        /// <summary>
        /// 查询的数据项目编辑窗口
        /// </summary>
        /// <param name="project">数据项目，null表示创建新的项目</param>
        public ProjectEditForm(VALNOTRA.Report.Common.UIModel.DataProject project)
        {
            InitializeComponent();
            this.InitializeControl(project);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!isCreateNewOne)
            {
                this.LoadPlans(true);
            }
            RefreshSubmitEnable();
        }

        private void InitializeControl(VALNOTRA.Report.Common.UIModel.DataProject project)
        {
            sloader = VALNOTRA.Common.LoadingControler.GetInstance(treeListSingle);
            sloader.SetLoadingText("正在加载推广计划...");
            mloader = VALNOTRA.Common.LoadingControler.GetInstance(treeListMulti);
            mloader.SetLoadingText("正在加载推广计划...");
            ImageList il = new ImageList();
            il.Images.Add(VALNOTRA.Report.UI.Properties.Resources.ObjectAccount_16);
            il.Images.Add(VALNOTRA.Report.UI.Properties.Resources.ObjectPlan_16);
            il.Images.Add(VALNOTRA.Report.UI.Properties.Resources.ObjectPlan_Paused_16);
            treeListSingle.SelectImageList = il;
            treeListMulti.SelectImageList = il;
            if (project == null)//创建新的项目
            {
                this.Text = "创建数据项目";
                this.Project = new Common.UIModel.DataProject();
                isCreateNewOne = true;
                foreach (VALNOTRA.Report.Model.VALNOTRAAccountBase account in VALNOTRA.Report.Common.CacheManager.ValidAccounts)
                {
                    listBoxControlAccount.Items.Add(account);
                    checkedListBoxAccount.Items.Add(account);
                }
                listBoxControlAccount.SelectedItem = null;
                listBoxControlAccount.SelectedIndex = -1;
                ResetControl(checkEditSingle.Checked);
            }
            else //编辑或复制新的项目
            {
                this.Text = "编辑数据项目";
                this.Project = project;
                isCreateNewOne = false;
                checkEditSingle.Checked = project.Type == Common.UIModel.ProjectType.Single;
                checkEditMulti.Checked = project.Type == Common.UIModel.ProjectType.MuliAccount;
                checkEditSingle.Enabled = false;
                checkEditMulti.Enabled = false;
                foreach (VALNOTRA.Report.Model.VALNOTRAAccountBase account in VALNOTRA.Report.Common.CacheManager.ValidAccounts)
                {
                    listBoxControlAccount.Items.Add(account);
                    checkedListBoxAccount.Items.Add(account);
                }

                textEditName.Text = this.Project.Name;
                ResetControl(checkEditSingle.Checked);
                if (this.Project.Type == Common.UIModel.ProjectType.Single)
                {
                    listBoxControlAccount.SelectedItem = Common.CacheManager.ValidAccounts.FirstOrDefault(
                        a => a.ID == this.Project.AccountId && a.SeachEngineType == this.Project.SearchType);
                }
                else if (this.Project.Type == Common.UIModel.ProjectType.MuliAccount)
                {
                    foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in checkedListBoxAccount.Items)
                    {
                        VALNOTRA.Report.Model.VALNOTRAAccountBase acc = item.Value as VALNOTRA.Report.Model.VALNOTRAAccountBase;
                        if (this.Project.PlanIdData.Any(
                            d =>
                            d.AccountId == acc.ID && d.SearchType == acc.SeachEngineType))
                        {
                            item.CheckState = CheckState.Checked;
                        }
                        else
                        {
                            item.CheckState = CheckState.Unchecked;
                        }
                    }
                }
            }
            listBoxControlAccount.SelectedIndexChanged += listBoxControlAccount_SelectedIndexChanged;
            checkedListBoxAccount.ItemCheck += checkedListBoxAccount_ItemCheck;
            RefreshSubmitEnable();
        }

        private List<VALNOTRA.Report.Model.VALNOTRAObjectBase> planSource = new List<Model.VALNOTRAObjectBase>();
        private Dictionary<string, List<VALNOTRA.Report.Model.VALNOTRAPlanBase>> planCache = new Dictionary<string, List<VALNOTRA.Report.Model.VALNOTRAPlanBase>>();

        private void LoadPlans(bool isSetDefault = false)
        {
            if (planThread != null && planThread.Status == VALNOTRA.Common.CustomThreadStatus.Running)
            {
                this.planThread.Cancel();
            }
            planSource.Clear();
            if (CurrentType == Common.UIModel.ProjectType.Single)
            {
                sloader.ShowLoading();
            }
            else
            {
                mloader.ShowLoading();
            }
            simpleButtonOK.Enabled = false;
            List<VALNOTRA.Report.Model.VALNOTRAAccountBase> accounts = SelectedAccounts;
            planThread = VALNOTRA.Common.CustomThread.Start("load plans",
                () =>
                {
                    // 平台计划数据
                    if (accounts != null && accounts.Any())
                    {
                        foreach (VALNOTRA.Report.Model.VALNOTRAAccountBase account in accounts)
                        {
                            planSource.Add(account);
                            List<VALNOTRA.Report.Model.VALNOTRAPlanBase> accountPlans = new List<Model.VALNOTRAPlanBase>();
                            string cacheKey = account.SeachEngineType + ":" + account.ID;
                            if (planCache.ContainsKey(cacheKey))
                            {
                                accountPlans = planCache[cacheKey];
                            }
                            else
                            {
                                accountPlans = VALNOTRA.Report.BLL.MaterialDataFactory.GetIMaterialBll().GetOnlinePlans(account);
                                if (accountPlans != null && accountPlans.Any())
                                {
                                    planCache.Add(cacheKey, accountPlans);
                                }
                            }
                            if (accountPlans != null)
                            {
                                planSource.AddRange(accountPlans.Cast<VALNOTRA.Report.Model.VALNOTRAObjectBase>());
                            }
                        }
                        foreach (VALNOTRA.Report.Model.VALNOTRAObjectBase item in planSource)
                        {
                            if (item.VALNOTRAModelType == VALNOTRA.Report.Model.VALNOTRAModelType.VALNOTRAAccount)
                            {
                                item.ImageIndex = 0;
                            }
                            else if (item.VALNOTRAModelType == VALNOTRA.Report.Model.VALNOTRAModelType.VALNOTRAPlan)
                            {
                                item.ImageIndex = (item as VALNOTRA.Report.Model.VALNOTRAPlanBase).Paused ? 2 : 1;
                            }
                        }
                    }
                },
                arg =>
                {
                    if (!arg.IsCancelled)
                    {
                        if (arg.Exception == null)
                        {
                            if (CurrentType == Common.UIModel.ProjectType.Single)
                            {
                                treeListSingle.DataSource = this.planSource;
                                treeListSingle.RefreshDataSource();
                                if (treeListSingle.Nodes.Count == 1)
                                {
                                    treeListSingle.Nodes.FirstNode.Expanded = true;
                                }
                            }
                            else
                            {
                                treeListMulti.DataSource = this.planSource;
                                treeListMulti.RefreshDataSource();
                                if (treeListMulti.Nodes.Count == 1)
                                {
                                    treeListMulti.Nodes.FirstNode.Expanded = true;
                                }
                            }
                            if (isSetDefault)
                            {
                                SetDefaultSelectedPlans();
                            }
                        }
                        else
                        {
                            DevExpress.XtraEditors.XtraMessageBox.Show(this, "加载推广计划失败" + Environment.NewLine + arg.Exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            VALNOTRA.Common.LogHandlerService.DefaultLogger.WriteLog(arg.Exception);
                        }
                        if (CurrentType == Common.UIModel.ProjectType.Single)
                        {
                            sloader.HideLoading();
                        }
                        else
                        {
                            mloader.HideLoading();
                        }
                    }
                    RefreshSubmitEnable();
                });
        }

        private void SetDefaultSelectedPlans()
        {
            if (this.Project.Type == Common.UIModel.ProjectType.Single)
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode accountNode in treeListSingle.Nodes)
                {
                    VALNOTRA.Report.Model.VALNOTRAAccountBase account = treeListSingle.GetDataRecordByNode(accountNode) as VALNOTRA.Report.Model.VALNOTRAAccountBase;
                    VALNOTRA.Report.Common.UIModel.PlanIdData idData = this.Project.PlanIdData.FirstOrDefault(
                        d =>
                        {
                            return d.SearchType == account.SeachEngineType && d.AccountId == account.ID;
                        }
                    );
                    if (idData != null)
                    {
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode planNode in accountNode.Nodes)
                        {
                            VALNOTRA.Report.Model.VALNOTRAPlanBase plan = treeListSingle.GetDataRecordByNode(planNode) as VALNOTRA.Report.Model.VALNOTRAPlanBase;
                            planNode.Checked = idData.PlanIds.Any(id => id == plan.ID);
                        }
                        if (accountNode.Nodes.Count > 0)
                        {
                            this.ResetParentNode(accountNode.Nodes[0]);
                        }
                    }
                }
            }
            else
            {
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode accountNode in treeListMulti.Nodes)
                {
                    VALNOTRA.Report.Model.VALNOTRAAccountBase account = treeListMulti.GetDataRecordByNode(accountNode) as VALNOTRA.Report.Model.VALNOTRAAccountBase;
                    VALNOTRA.Report.Common.UIModel.PlanIdData idData = this.Project.PlanIdData.FirstOrDefault(
                        d =>
                        {
                            return d.SearchType == account.SeachEngineType && d.AccountId == account.ID;
                        }
                    );
                    if (idData != null)
                    {
                        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode planNode in accountNode.Nodes)
                        {
                            VALNOTRA.Report.Model.VALNOTRAPlanBase plan = treeListMulti.GetDataRecordByNode(planNode) as VALNOTRA.Report.Model.VALNOTRAPlanBase;
                            planNode.Checked = idData.PlanIds.Any(id => id == plan.ID);
                        }
                        if (accountNode.Nodes.Count > 0)
                        {
                            this.ResetParentNode(accountNode.Nodes[0]);
                        }
                    }
                }
            }
        }

        #region ListBox相关
        private void checkEditSingle_CheckedChanged(object sender, EventArgs e)
        {
            if (checkEditSingle.Checked)
            {
                this.ResetControl(true);
                RefreshSubmitEnable();
            }
        }

        private void checkEditMulti_CheckedChanged(object sender, EventArgs e)
        {
            if (checkEditMulti.Checked)
            {
                this.ResetControl(false);
                RefreshSubmitEnable();
            }
        }

        private void ResetControl(bool isSingleAccount)
        {
            listBoxControlAccount.Visible = isSingleAccount;
            checkedListBoxAccount.Visible = !isSingleAccount;
            treeListSingle.Visible = isSingleAccount;
            treeListMulti.Visible = !isSingleAccount;
        }

        void listBoxControlAccount_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadPlans();
        }
        #endregion


        #region TreeList相关
        void checkedListBoxAccount_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            this.LoadPlans();
        }

        private void treeListSingle_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (e.Node.CheckState == CheckState.Indeterminate)
            {
                e.Node.Checked = true;
            }
            VALNOTRA.Report.Model.VALNOTRAObjectBase obj = treeListSingle.GetDataRecordByNode(e.Node) as VALNOTRA.Report.Model.VALNOTRAObjectBase;
            if (obj.VALNOTRAModelType == VALNOTRA.Report.Model.VALNOTRAModelType.VALNOTRAAccount)
            {
                this.ResetChildrenNodes(e.Node, e.Node.Checked);
            }
            else if (obj.VALNOTRAModelType == VALNOTRA.Report.Model.VALNOTRAModelType.VALNOTRAPlan)
            {
                this.ResetParentNode(e.Node);
            }
            RefreshSubmitEnable();
        }

        private void treeListMulti_AfterCheckNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (e.Node.CheckState == CheckState.Indeterminate)
            {
                e.Node.Checked = true;
            }
            VALNOTRA.Report.Model.VALNOTRAObjectBase obj = treeListMulti.GetDataRecordByNode(e.Node) as VALNOTRA.Report.Model.VALNOTRAObjectBase;
            if (obj.VALNOTRAModelType == VALNOTRA.Report.Model.VALNOTRAModelType.VALNOTRAAccount)
            {
                this.ResetChildrenNodes(e.Node, e.Node.Checked);
            }
            else if (obj.VALNOTRAModelType == VALNOTRA.Report.Model.VALNOTRAModelType.VALNOTRAPlan)
            {
                this.ResetParentNode(e.Node);
            }
            RefreshSubmitEnable();
        }

        /// <summary>
        /// 重置子菜单的状态
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="isChecked"></param>
        private void ResetChildrenNodes(DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, bool isChecked)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in parentNode.Nodes)
            {
                node.Checked = isChecked;
            }
        }

        /// <summary>
        /// 根据子菜单的选择重置父菜单的状态
        /// </summary>
        private void ResetParentNode(DevExpress.XtraTreeList.Nodes.TreeListNode subNode)
        {
            if (subNode.ParentNode != null)
            {
                int count = subNode.ParentNode.Nodes.Count;
                int count2 = 0;
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in subNode.ParentNode.Nodes)
                {
                    if (node.Checked)
                    {
                        count2++;
                    }
                }
                if (count2 == count)
                {
                    subNode.ParentNode.Checked = true;
                }
                else if (count2 == 0)
                {
                    subNode.ParentNode.Checked = false;
                }
                else
                {
                    subNode.ParentNode.CheckState = CheckState.Indeterminate;
                }
            }
        }
        #endregion
 
        private void textEditName_EditValueChanged(object sender, EventArgs e)
        {
            this.RefreshSubmitEnable();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (this.planThread != null && planThread.Status == VALNOTRA.Common.CustomThreadStatus.Running)
            {
                this.planThread.Cancel();
                this.planThread = null;
            }
            if (this.DialogResult == DialogResult.OK)
            {
                this.Project.Name = this.ProjectName;
                this.Project.PlanIdData = new List<VALNOTRA.Report.Common.UIModel.PlanIdData>();
                foreach (var item in this.SelectedPlans)
                {
                    this.Project.PlanIdData.Add(new Common.UIModel.PlanIdData
                        {
                            AccountId = item.Key.AccountId,
                            SearchType = item.Key.SeachEngineType,
                            PlanIds = item.Value.Select(p=>p.ID).ToArray()
                        });
                }
            }
        }
        private void simpleButtonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void RefreshSubmitEnable()
        {
            this.simpleButtonOK.Enabled =
                ((CurrentType == Common.UIModel.ProjectType.Single && SelectedPlans.Count == 1 && !string.IsNullOrEmpty(this.ProjectName))
                || (CurrentType == Common.UIModel.ProjectType.MuliAccount && SelectedPlans.Count > 1 && !string.IsNullOrEmpty(this.ProjectName)));
        }
    }
}
