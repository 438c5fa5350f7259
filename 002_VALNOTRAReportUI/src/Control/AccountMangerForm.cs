/*
 * Shows the locally cached search-engine accounts in a DevExpress grid and lets the user add, edit
 * or delete them. ResetData rebuilds the grid's row list from CacheManager.LocalAccounts; it runs
 * when the form loads and again after add, edit and delete. Add and edit open AccountAddEditForm
 * modally and do their remote lookup and save inside that dialog's FormClosing handler. When that
 * work throws, the close is cancelled and the dialog stays open with what the user entered. Delete
 * asks for confirmation, then removes the account from the business layer, the cache and the grid,
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VALNOTRA.Report.BLL;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Model;
using VALNOTRA.Common;
using VALNOTRA.Report.UI.Properties;
using VALNOTRA.Report.Launch;
using VALNOTRA.Report.Permission;
using VALNOTRA.Report.API.Qihu;

namespace VALNOTRA.Report.UI.Control
{
    public class AccountMangerForm : Form
    {
        #region field
        /// <summary>
        /// The single list bound to the grid. ResetData clears and refills this same instance
        /// rather than replacing it.
        /// </summary>
        List<AccountPermissionUIModel> sourse = new List<AccountPermissionUIModel>();
        #endregion

        #region ctor
        public AccountMangerForm()
        {
            InitializeComponent();
        }
        #endregion

        #region public
        /// <summary>
        /// Wraps each cached account in an AccountPermissionUIModel, so the grid always reflects
        /// the cache at the time of the call; an empty cache gives an empty grid.
        /// </summary>
        public void ResetData()
        {
            sourse.Clear();
            foreach (var item in CacheManager.LocalAccounts)
            {
                sourse.Add(new AccountPermissionUIModel(item));
            }
            this.gridControlAccount.DataSource = sourse;
            // The DataSource reference does not change between calls and a plain List raises no
            // change events, so the grid is told to re-read its rows here.
            this.gridControlAccount.RefreshDataSource();
        }
        #endregion

        #region private
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The cache is read when the form is shown, not when it is constructed.
            ResetData();
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {
            using (AccountAddEditForm addForm = new AccountAddEditForm())
            {
                // The handler is attached before ShowDialog because validation and saving happen
                // while the dialog is closing; the using block disposes the dialog afterwards.
                addForm.FormClosing += new FormClosingEventHandler(addForm_FormClosing);
                addForm.ShowDialog();
            }
        }

        /// <summary>
        /// Runs on every close of the add dialog, but does work only when it closes with OK. Any
        /// exception below cancels the close, so the user can correct the input and try again.
        /// </summary>
        private void addForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var form = sender as AccountAddEditForm;
            if (form.DialogResult == DialogResult.OK)
            {
                try
                {
                    if (form.Account.SeachEngineType == SearchEngineType.Baidu)
                    {
                        // For Baidu the dialog's account is replaced by the object the lookup
                        // returns, using the token entered in the dialog; a null result means the
                        // name, password or token did not validate.
                        form.Account = MaterialDataFactory.GetIMaterialBll().GetBaiduAccountInfo(form.Account.Name, form.Account.Password, form.NewToken);
                        if (form.Account == null)
                            throw new Exception("验证账户失败，可能是密码错误，请确认。");
                    }
                    else if (form.Account.SeachEngineType == SearchEngineType.Qihu)
                    {
                        // Qihu lookups use the application-wide code and secret from CommonCenter
                        // along with the entered name and password.
                        var accountInfo = MaterialDataFactory.GetIMaterialBll().GetQihuAccountInfo(form.Account.Name, form.Account.Password, CommonCenter.QihuCode, CommonCenter.QihuSecret);
                        if (accountInfo == null)
                            throw new Exception("验证账户失败，可能是密码错误，请确认。");
                        List<ApiFailure> errs = null;
                        QihuApiUpdate updater = new QihuApiUpdate(accountInfo.Name, accountInfo.ParentID, accountInfo.APIKey, accountInfo.AccsessToken);
                        // Exclude IPs are fetched with the token just obtained and are kept only
                        // when the call reports no failures; otherwise the account keeps whatever
                        // the lookup returned.
                        var excludes = updater.GetExcludeIp(out errs);
                        if (errs.Count == 0)
                            accountInfo.ExcludeIp = excludes;
                        form.Account = accountInfo;
                    }
                    else if (form.Account.SeachEngineType == SearchEngineType.Sogou)
                    {
                        // Sogou accounts cannot be added: the throw lands in the catch below and
                        // the dialog stays open.
                        throw new Exception("Sogou add");
                    }
                    // The permission fields set below are assigned after this save and reach the
                    // cache through AddAccount.
                    MaterialDataFactory.GetIMaterialBll().SaveAccountInfo(form.Account);

                    if (LaunchHelper.IsTestMode)
                    {
                        // In test mode the remote permission check is skipped and the account is
                        // treated as not expired.
                        form.Account.IsExpired = false;
                    }
                    else
                    {
                        //getValidate
                        var perMission = PermissionConnector.Default.ValidateAccount(form.Account.Name, form.Account.SeachEngineType);
                        if (perMission == null)
                        {
                            // With no permission record all three fields become null, so stale
                            // values from the dialog's account are not shown.
                            form.Account.AuthorizedDate = null;
                            form.Account.ExpiredDate = null;
                            form.Account.IsExpired = null;
                        }
                        else
                        {
                            form.Account.AuthorizedDate = perMission.AuthorizedTime;
                            form.Account.ExpiredDate = perMission.ExpiredTime;
                            form.Account.IsExpired = perMission.IsExpired;
                        }
                    }
                    // Cache first, then ResetData, because ResetData reads from the cache.
                    CacheManager.AddAccount(form.Account);
                    ResetData();
                }
                catch (Exception ex)
                {
                    CommonCenter.HandleException(ex, null, "添加账户失败");
                    // Cancelling the close keeps the dialog open; the error has already been shown
                    // to the user and is logged next.
                    e.Cancel = true;
                    form.DialogResult = DialogResult.Cancel;
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                }
            }
        }

        private void repositoryItemHyperLinkEdit1_Click(object sender, EventArgs e)
        {
            // Relies on the row holding the clicked link being the focused row.
            var model = gridViewAccount.GetRow(gridViewAccount.FocusedRowHandle) as AccountPermissionUIModel;
            EditAccount(model.Account);
        }

        /// <summary>
        /// Also used by the double-click handler. ResetData runs after the dialog closes whatever
        /// its result, because the edit handler updates the account object in place.
        /// </summary>
        public void EditAccount(VALNOTRAAccountBase account)
        {
            using (AccountAddEditForm editForm = new AccountAddEditForm(account))
            {
                editForm.FormClosing += new FormClosingEventHandler(editForm_FormClosing);
                editForm.ShowDialog();
                ResetData();
            }
        }

        /// <summary>
        /// Unlike add, edit copies the freshly fetched values onto the existing account object
        /// instead of replacing it, so the instance already held by the cache is the one that
        /// changes.
        /// </summary>
        private void editForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var form = sender as AccountAddEditForm;
            if (form.DialogResult == DialogResult.OK)
            {
                try
                {
                    if (form.Account.SeachEngineType == SearchEngineType.Baidu)
                    {
                        var accountInfo = MaterialDataFactory.GetIMaterialBll().GetBaiduAccountInfo(form.Account.Name, form.Account.Password, form.NewToken);
                        if (accountInfo == null)
                            throw new Exception("验证账户失败，可能是密码错误，请确认。");
                        // Assumes a Baidu-type account is a BaiduAccount; only the listed balance,
                        // budget, region, domain and status fields are refreshed.
                        var account = (form.Account as BaiduAccount);
                        
                        account.Balance = accountInfo.Balance;
                        account.Cost = accountInfo.Cost;
                        account.Payment = accountInfo.Payment;
                        account.BudgetType = accountInfo.BudgetType;
                        account.Budget = accountInfo.Budget;
                        account.RegionTarget = accountInfo.RegionTarget;
                        account.ExcludeIp = accountInfo.ExcludeIp;
                        account.OpenDomains = accountInfo.OpenDomains;
                        account.RegDomain = accountInfo.RegDomain;
                        account.BudgetOfflineTime = accountInfo.BudgetOfflineTime;
                        account.UserStat = accountInfo.UserStat;
                        account.WeeklyBudget = accountInfo.WeeklyBudget;
                    }
                    else if(form.Account.SeachEngineType == SearchEngineType.Qihu)
                    {
                        var accountInfo = MaterialDataFactory.GetIMaterialBll().GetQihuAccountInfo(form.Account.Name, form.Account.Password, CommonCenter.QihuCode, CommonCenter.QihuSecret);
                        if (accountInfo == null)
                            throw new Exception("验证账户失败，可能是密码错误，请确认。");
                        var account = (form.Account as QihuAccount);
                        account.Balance = accountInfo.Balance;
                        account.Cost = accountInfo.Cost;
                        account.Budget = accountInfo.Budget;
                        // A null exclude list from the lookup is stored as an empty array.
                        account.ExcludeIp = accountInfo.ExcludeIp ?? new string[] { };
                        account.AccsessToken = accountInfo.AccsessToken;
                        account.AccsessTokenGetTime = accountInfo.AccsessTokenGetTime;
                        account.QuotaRemain = accountInfo.QuotaRemain;
                        account.AccountDomains = accountInfo.AccountDomains;
                    }
                    else if (form.Account.SeachEngineType == SearchEngineType.Sogou)
                    {
                        // As with add, Sogou accounts are rejected and the dialog stays open.
                        throw new Exception("Sogou add");
                    }
                    MaterialDataFactory.GetIMaterialBll().SaveAccountInfo(form.Account);
                }
                catch (Exception ex)
                {
                    // If the save throws, the values copied above stay on the account object; the
                    // close is cancelled and the error is shown and logged.
                    CommonCenter.HandleException(ex, null, "编辑账户失败。");
                    e.Cancel = true;
                    form.DialogResult = DialogResult.Cancel;
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                }
            }
        }

        #endregion

        private void gridViewAccount_DoubleClick(object sender, EventArgs e)
        {
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            // MousePosition is in screen coordinates, so it is converted to the grid's client
            // coordinates before hit testing.
            var p = view.GridControl.PointToClient(MousePosition);//获取鼠标的位置
            var info = view.CalcHitInfo(p);
            if (info == null)
                return;
            // Only double-clicks on a row or a row cell open the editor; clicks on headers or
            // empty space are ignored.
            if (info.InRow || info.InRowCell)
            {
                var model = this.gridViewAccount.GetRow(info.RowHandle) as AccountPermissionUIModel;
                if (model != null)
                {
                    EditAccount(model.Account);
                }
            }
        }

        private void repositoryItemHyperLinkEdit2_Click(object sender, EventArgs e)
        {
            var model = gridViewAccount.GetRow(gridViewAccount.FocusedRowHandle) as AccountPermissionUIModel;
            // The account name goes into the confirmation text; anything but OK leaves the account
            // untouched.
            DialogResult res = MessageBox.Show(this, string.Format("你确定从本地删除账户 {0} ？", model.Account.Name), "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res == DialogResult.OK)
            {
                try
                {
                    // The store entry is removed by engine type and ID before the cache entry. If
                    // either step throws, the grid is not refreshed and the error is logged and
                    // shown.
                    MaterialDataFactory.GetIMaterialBll().DelAccount(model.Account.SeachEngineType, model.Account.ID);
                    CacheManager.RemoveAccount(model.Account);
                    ResetData();
                }
                catch (Exception ex)
                {
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    CommonCenter.HandleException(ex, null, "删除账户失败。");
                }
            }
        }

        private void simpleButtonClose_Click(object sender, EventArgs e)
        {
            // Closing always reports OK. This button is also the form's AcceptButton, so pressing
            // Enter closes the form the same way.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void gridViewAccount_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // The column is matched by reference, so only the Cost column is affected.
            if (e.Column == this.gridColumnCost)
            {
                float value = Convert.ToSingle(e.Value);

                // Zero or negative costs show as "-". Convert.ToSingle turns a null value into 0,
                // which also shows "-"; for example 12.5 keeps its default text.
                if (value <= 0f)
                {
                    e.DisplayText = "-";
                }
            }
        }

        #region designer
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Only the nine columns passed to gridViewAccount.Columns.AddRange
        /// appear in the grid; the edit and delete columns use hyperlink editors whose Click events
        /// go to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.label1 = new System.Windows.Forms.Label();
            this.gridColumnLogin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEdit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnIsSpeedAccount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonAdd = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonClose = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlAccount = new DevExpress.XtraGrid.GridControl();
            this.gridViewAccount = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSearchEngine = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAccount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStartDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCost = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBalance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemHyperLinkEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemHyperLinkEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(802, 59);
            this.panelControl1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Image = global::VALNOTRA.Report.UI.Properties.Resources.ObjectAccount_32;
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(23, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 41);
            this.label1.TabIndex = 1;
            this.label1.Text = "本地账户信息";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gridColumnLogin
            // 
            this.gridColumnLogin.Caption = "手动登陆";
            this.gridColumnLogin.FieldName = "LoginText";
            this.gridColumnLogin.MinWidth = 40;
            this.gridColumnLogin.Name = "gridColumnLogin";
            this.gridColumnLogin.OptionsColumn.AllowMove = false;
            this.gridColumnLogin.OptionsColumn.AllowSize = false;
            this.gridColumnLogin.OptionsColumn.FixedWidth = true;
            this.gridColumnLogin.OptionsColumn.ReadOnly = true;
            this.gridColumnLogin.OptionsFilter.AllowFilter = false;
            this.gridColumnLogin.Visible = true;
            this.gridColumnLogin.VisibleIndex = 4;
            this.gridColumnLogin.Width = 70;
            // 
            // gridColumnDelete
            // 
            this.gridColumnDelete.Caption = "删除";
            this.gridColumnDelete.FieldName = "RemoveText";
            this.gridColumnDelete.MinWidth = 40;
            this.gridColumnDelete.Name = "gridColumnDelete";
            this.gridColumnDelete.OptionsColumn.AllowMove = false;
            this.gridColumnDelete.OptionsColumn.AllowSize = false;
            this.gridColumnDelete.OptionsColumn.FixedWidth = true;
            this.gridColumnDelete.OptionsColumn.ReadOnly = true;
            this.gridColumnDelete.OptionsFilter.AllowFilter = false;
            this.gridColumnDelete.Visible = true;
            this.gridColumnDelete.VisibleIndex = 4;
            this.gridColumnDelete.Width = 55;
            // 
            // gridColumnEdit
            // 
            this.gridColumnEdit.Caption = "编辑";
            this.gridColumnEdit.FieldName = "EditText";
            this.gridColumnEdit.MinWidth = 40;
            this.gridColumnEdit.Name = "gridColumnEdit";
            this.gridColumnEdit.OptionsColumn.AllowMove = false;
            this.gridColumnEdit.OptionsColumn.AllowSize = false;
            this.gridColumnEdit.OptionsColumn.FixedWidth = true;
            this.gridColumnEdit.OptionsColumn.ReadOnly = true;
            this.gridColumnEdit.OptionsFilter.AllowFilter = false;
            this.gridColumnEdit.Visible = true;
            this.gridColumnEdit.VisibleIndex = 4;
            this.gridColumnEdit.Width = 55;
            // 
            // gridColumnIsSpeedAccount
            // 
            this.gridColumnIsSpeedAccount.Caption = "是否加速";
            this.gridColumnIsSpeedAccount.FieldName = "IsSpeedAccount";
            this.gridColumnIsSpeedAccount.MinWidth = 40;
            this.gridColumnIsSpeedAccount.Name = "gridColumnIsSpeedAccount";
            this.gridColumnIsSpeedAccount.OptionsColumn.AllowSize = false;
            this.gridColumnIsSpeedAccount.OptionsColumn.FixedWidth = true;
            this.gridColumnIsSpeedAccount.OptionsFilter.AllowFilter = false;
            this.gridColumnIsSpeedAccount.Visible = true;
            this.gridColumnIsSpeedAccount.VisibleIndex = 4;
            this.gridColumnIsSpeedAccount.Width = 70;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.simpleButtonAdd);
            this.panelControl2.Controls.Add(this.simpleButtonClose);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 364);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(802, 49);
            this.panelControl2.TabIndex = 7;
            // 
            // simpleButtonAdd
            // 
            this.simpleButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.simpleButtonAdd.Location = new System.Drawing.Point(12, 14);
            this.simpleButtonAdd.Name = "simpleButtonAdd";
            this.simpleButtonAdd.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonAdd.TabIndex = 10;
            this.simpleButtonAdd.Text = "添加账户";
            this.simpleButtonAdd.Click += new System.EventHandler(this.simpleButtonAdd_Click);
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonClose.Location = new System.Drawing.Point(715, 14);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonClose.TabIndex = 7;
            this.simpleButtonClose.Text = "关闭";
            this.simpleButtonClose.Click += new System.EventHandler(this.simpleButtonClose_Click);
            // 
            // gridControlAccount
            // 
            this.gridControlAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlAccount.Location = new System.Drawing.Point(0, 59);
            this.gridControlAccount.MainView = this.gridViewAccount;
            this.gridControlAccount.Name = "gridControlAccount";
            this.gridControlAccount.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemHyperLinkEdit1,
            this.repositoryItemButtonEdit1,
            this.repositoryItemHyperLinkEdit2,
            this.repositoryItemHyperLinkEdit3,
            this.repositoryItemCheckEdit1});
            this.gridControlAccount.Size = new System.Drawing.Size(802, 305);
            this.gridControlAccount.TabIndex = 8;
            this.gridControlAccount.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAccount});
            // 
            // gridViewAccount
            // 
            this.gridViewAccount.ActiveFilterEnabled = false;
            this.gridViewAccount.Appearance.FocusedCell.BackColor = System.Drawing.Color.LightBlue;
            this.gridViewAccount.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gridViewAccount.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewAccount.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewAccount.Appearance.FocusedRow.BackColor = System.Drawing.Color.LightBlue;
            this.gridViewAccount.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewAccount.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewAccount.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewAccount.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.LightBlue;
            this.gridViewAccount.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewAccount.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewAccount.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewAccount.Appearance.SelectedRow.BackColor = System.Drawing.Color.LightBlue;
            this.gridViewAccount.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.gridViewAccount.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewAccount.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewAccount.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSearchEngine,
            this.gridColumnAccount,
            this.gridColumnStartDate,
            this.gridColumnEndDate,
            this.gridColumnStatus,
            this.gridColumnCost,
            this.gridColumnBalance,
            this.gridColumn2,
            this.gridColumn3});
            this.gridViewAccount.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewAccount.GridControl = this.gridControlAccount;
            this.gridViewAccount.Name = "gridViewAccount";
            this.gridViewAccount.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewAccount.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewAccount.OptionsMenu.EnableColumnMenu = false;
            this.gridViewAccount.OptionsMenu.EnableFooterMenu = false;
            this.gridViewAccount.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewAccount.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewAccount.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewAccount.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewAccount.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewAccount.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewAccount.OptionsView.ShowDetailButtons = false;
            this.gridViewAccount.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewAccount.OptionsView.ShowGroupPanel = false;
            this.gridViewAccount.RowHeight = 28;
            this.gridViewAccount.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewAccount_CustomColumnDisplayText);
            // 
            // gridColumnSearchEngine
            // 
            this.gridColumnSearchEngine.Caption = "搜索引擎";
            this.gridColumnSearchEngine.FieldName = "SearchEngineText";
            this.gridColumnSearchEngine.Name = "gridColumnSearchEngine";
            this.gridColumnSearchEngine.OptionsColumn.AllowEdit = false;
            this.gridColumnSearchEngine.OptionsColumn.AllowMove = false;
            this.gridColumnSearchEngine.OptionsColumn.ReadOnly = true;
            this.gridColumnSearchEngine.OptionsFilter.AllowFilter = false;
            this.gridColumnSearchEngine.Visible = true;
            this.gridColumnSearchEngine.VisibleIndex = 0;
            this.gridColumnSearchEngine.Width = 63;
            // 
            // gridColumnAccount
            // 
            this.gridColumnAccount.Caption = "账户名称";
            this.gridColumnAccount.FieldName = "Name";
            this.gridColumnAccount.MinWidth = 80;
            this.gridColumnAccount.Name = "gridColumnAccount";
            this.gridColumnAccount.OptionsColumn.AllowEdit = false;
            this.gridColumnAccount.OptionsColumn.AllowMove = false;
            this.gridColumnAccount.OptionsColumn.ReadOnly = true;
            this.gridColumnAccount.OptionsFilter.AllowFilter = false;
            this.gridColumnAccount.Visible = true;
            this.gridColumnAccount.VisibleIndex = 1;
            this.gridColumnAccount.Width = 189;
            // 
            // gridColumnStartDate
            // 
            this.gridColumnStartDate.Caption = "授权时间";
            this.gridColumnStartDate.FieldName = "StartDateText";
            this.gridColumnStartDate.MinWidth = 40;
            this.gridColumnStartDate.Name = "gridColumnStartDate";
            this.gridColumnStartDate.OptionsColumn.AllowEdit = false;
            this.gridColumnStartDate.OptionsColumn.AllowMove = false;
            this.gridColumnStartDate.OptionsColumn.FixedWidth = true;
            this.gridColumnStartDate.OptionsColumn.ReadOnly = true;
            this.gridColumnStartDate.OptionsFilter.AllowFilter = false;
            this.gridColumnStartDate.Visible = true;
            this.gridColumnStartDate.VisibleIndex = 2;
            this.gridColumnStartDate.Width = 85;
            // 
            // gridColumnEndDate
            // 
            this.gridColumnEndDate.Caption = "过期时间";
            this.gridColumnEndDate.FieldName = "EndDateText";
            this.gridColumnEndDate.MinWidth = 40;
            this.gridColumnEndDate.Name = "gridColumnEndDate";
            this.gridColumnEndDate.OptionsColumn.AllowEdit = false;
            this.gridColumnEndDate.OptionsColumn.AllowMove = false;
            this.gridColumnEndDate.OptionsColumn.FixedWidth = true;
            this.gridColumnEndDate.OptionsColumn.ReadOnly = true;
            this.gridColumnEndDate.OptionsFilter.AllowFilter = false;
            this.gridColumnEndDate.Visible = true;
            this.gridColumnEndDate.VisibleIndex = 3;
            this.gridColumnEndDate.Width = 85;
            // 
            // gridColumnStatus
            // 
            this.gridColumnStatus.Caption = "授权状态";
            this.gridColumnStatus.FieldName = "LimitStatusText";
            this.gridColumnStatus.MinWidth = 40;
            this.gridColumnStatus.Name = "gridColumnStatus";
            this.gridColumnStatus.OptionsColumn.AllowEdit = false;
            this.gridColumnStatus.OptionsColumn.AllowMove = false;
            this.gridColumnStatus.OptionsColumn.FixedWidth = true;
            this.gridColumnStatus.OptionsColumn.ReadOnly = true;
            this.gridColumnStatus.OptionsFilter.AllowFilter = false;
            this.gridColumnStatus.Visible = true;
            this.gridColumnStatus.VisibleIndex = 4;
            this.gridColumnStatus.Width = 80;
            // 
            // gridColumnCost
            // 
            this.gridColumnCost.Caption = "消费总额";
            this.gridColumnCost.FieldName = "Cost";
            this.gridColumnCost.Name = "gridColumnCost";
            this.gridColumnCost.OptionsColumn.AllowEdit = false;
            this.gridColumnCost.OptionsColumn.AllowMove = false;
            this.gridColumnCost.OptionsColumn.ReadOnly = true;
            this.gridColumnCost.OptionsFilter.AllowFilter = false;
            this.gridColumnCost.Visible = true;
            this.gridColumnCost.VisibleIndex = 5;
            this.gridColumnCost.Width = 88;
            // 
            // gridColumnBalance
            // 
            this.gridColumnBalance.Caption = "余额";
            this.gridColumnBalance.FieldName = "Balance";
            this.gridColumnBalance.Name = "gridColumnBalance";
            this.gridColumnBalance.OptionsColumn.AllowEdit = false;
            this.gridColumnBalance.OptionsColumn.AllowMove = false;
            this.gridColumnBalance.OptionsColumn.ReadOnly = true;
            this.gridColumnBalance.OptionsFilter.AllowFilter = false;
            this.gridColumnBalance.Visible = true;
            this.gridColumnBalance.VisibleIndex = 6;
            this.gridColumnBalance.Width = 99;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "编辑";
            this.gridColumn2.ColumnEdit = this.repositoryItemHyperLinkEdit1;
            this.gridColumn2.FieldName = "EditText";
            this.gridColumn2.MinWidth = 40;
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.AllowSize = false;
            this.gridColumn2.OptionsColumn.FixedWidth = true;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            this.gridColumn2.OptionsFilter.AllowFilter = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 7;
            this.gridColumn2.Width = 45;
            // 
            // repositoryItemHyperLinkEdit1
            // 
            this.repositoryItemHyperLinkEdit1.AutoHeight = false;
            this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
            this.repositoryItemHyperLinkEdit1.Click += new System.EventHandler(this.repositoryItemHyperLinkEdit1_Click);
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "删除";
            this.gridColumn3.ColumnEdit = this.repositoryItemHyperLinkEdit2;
            this.gridColumn3.FieldName = "RemoveText";
            this.gridColumn3.MinWidth = 40;
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowMove = false;
            this.gridColumn3.OptionsColumn.AllowSize = false;
            this.gridColumn3.OptionsColumn.FixedWidth = true;
            this.gridColumn3.OptionsColumn.ReadOnly = true;
            this.gridColumn3.OptionsFilter.AllowFilter = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 8;
            this.gridColumn3.Width = 45;
            // 
            // repositoryItemHyperLinkEdit2
            // 
            this.repositoryItemHyperLinkEdit2.AutoHeight = false;
            this.repositoryItemHyperLinkEdit2.Name = "repositoryItemHyperLinkEdit2";
            this.repositoryItemHyperLinkEdit2.Click += new System.EventHandler(this.repositoryItemHyperLinkEdit2_Click);
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "编辑", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.repositoryItemButtonEdit1.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemHyperLinkEdit3
            // 
            this.repositoryItemHyperLinkEdit3.AutoHeight = false;
            this.repositoryItemHyperLinkEdit3.Name = "repositoryItemHyperLinkEdit3";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.DisplayValueChecked = "加速";
            this.repositoryItemCheckEdit1.DisplayValueUnchecked = "不加速";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // AccountMangerForm
            // 
            this.AcceptButton = this.simpleButtonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(802, 413);
            this.Controls.Add(this.gridControlAccount);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountMangerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "账户管理";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Control fields created in InitializeComponent; the handlers above read the grid view,
        /// the Cost column and the two hyperlink editors.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLogin;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDelete;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIsSpeedAccount;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonClose;
        private DevExpress.XtraGrid.GridControl gridControlAccount;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAccount;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAccount;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAdd;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSearchEngine;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCost;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBalance;
        #endregion
     }
}
