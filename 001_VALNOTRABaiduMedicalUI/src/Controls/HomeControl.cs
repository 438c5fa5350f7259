using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.API.Service;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI.Launch;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Permission;
using VALNOTRATools.Permission;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    /// <summary>
    /// 首页：本地保存的账户，带授权和登录状态；添加、手动登录和删除账户
    /// </summary>
    public class HomeControl : XtraUserControl
    {
        #region field
        /// <summary>
        /// 表格的数据：缓存中的本地账户（同一批对象）
        /// </summary>
        private readonly List<VALNOTRAAccountData> source = new List<VALNOTRAAccountData>();
        #endregion

        #region ctor
        public HomeControl()
        {
            InitializeComponent();
        }
        #endregion

        #region public
        /// <summary>
        /// 按账户缓存重新填充表格；登录状态取自 CookieManager
        /// </summary>
        public void ResetData()
        {
            // The same list instance stays bound to the grid, so it is cleared and refilled rather
            // than replaced. The grid does not see the change until RefreshDataSource is called.
            source.Clear();
            foreach (VALNOTRAAccountData account in AccountCacheManager.LocalAccounts)
            {
                // Rows show "已登录" only when CookieManager holds a cookie for the account's ID.
                // This is evaluated once per reset, not kept live.
                account.LoginStatusText = CookieManager.GetCookie(account.ID) != null ? "已登录" : "未登录";
                source.Add(account);
            }
            this.gridControlAccount.DataSource = source;
            this.gridControlAccount.RefreshDataSource();
        }

        /// <summary>
        /// 账户登录（Cookie 刷新）之后更新它的登录状态；可在任何线程调用
        /// </summary>
        public void RefreshAccountLoginStatus(BaiduAccountCookie cookie)
        {
            // The lookup and the grid refresh both run through RunInvokeAction with this control.
            CommonCenter.RunInvokeAction(() =>
            {
                // Rows are matched by account ID. A cookie for an account not in the grid is
                // ignored.
                VALNOTRAAccountData account = source.FirstOrDefault(a => a.ID == cookie.Account.ID);
                if (account != null)
                {
                    // A null cookie here follows a login attempt, so it reads "登录失败" rather than
                    // the "未登录" that ResetData shows.
                    account.LoginStatusText = cookie.Cookie != null ? "已登录" : "登录失败";
                    this.gridControlAccount.RefreshDataSource();
                }
            }, this, true);
        }

        /// <summary>
        /// 添加账户：填写账户名、密码和 Token；添加失败时提示原因，窗口不关闭
        /// </summary>
        public void AddAccount()
        {
            using (AccountAddForm addForm = new AccountAddForm())
            {
                // Validation and saving run while the dialog is closing, so the handler can cancel
                // the close and keep the entered values.
                addForm.FormClosing += new FormClosingEventHandler(addForm_FormClosing);
                addForm.ShowDialog(this);
            }
        }
        #endregion

        #region private
        private void addForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AccountAddForm form = sender as AccountAddForm;
            // Only an OK close adds an account. Cancelling or closing the window skips every
            // check.
            if (form.DialogResult != DialogResult.OK)
            {
                return;
            }
            try
            {
                AddAccount(form.AccountName, form.Password, form.Token);
                // The grid is rebuilt only after the account reaches the cache.
                ResetData();
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(form, "添加账户失败。" + Environment.NewLine + ex.Message, "添加账户", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling the close keeps the dialog open so the input can be corrected.
                // Resetting DialogResult keeps a failed attempt from being read as OK.
                e.Cancel = true;
                form.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// 账户 ID 取自百度 API（同时验证密码和 Token），再登录百度、验证授权、同步账户信息，
        /// 保存到本地并放入账户缓存。未授权的账户也保存，作为本地账户（已过期）显示，与启动时一样。
        /// </summary>
        private void AddAccount(string name, string password, string token)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(token))
            {
                throw new Exception("账户名称、密码和 Token 都不能为空。");
            }
            // Duplicates are matched by name with String.Equals, which is case-sensitive.
            if (AccountCacheManager.LocalAccounts.Any(a => a.Name.Equals(name)))
            {
                throw new Exception(string.Format("账户 {0} 已经添加过了。", name));
            }
            BaiduTuiguangApiService apiService = new BaiduTuiguangApiService(new ApiAuthHeader { UserName = name, Password = password, Token = token });
            // A wrong name, password or token makes this API call fail. The exception reaches the
            // closing handler before anything is stored.
            VALNOTRAAccountData account = new VALNOTRAAccountData { ID = apiService.GetAccountInfo().userid, Name = name, Password = password, Token = token };
            if (!CookieManager.EnsureCookie(account, this))
            {
                throw new Exception("登录百度推广失败，请检查账户名称和密码。");
            }
            // In text mode the permission check is skipped and the account is treated as
            // authorized and not expired.
            if (LaunchHelper.IsTextMode)
            {
                account.IsLocalAccount = false;
                account.IsExpired = false;
            }
            else
            {
                AccountInfo accountInfo = PermissionConnector.Default.ValidateAccount(name);
                if (accountInfo != null)
                {
                    account.StartDate = accountInfo.AuthorizedTime;
                    account.EndDate = accountInfo.ExpiredTime;
                    account.IsExpired = accountInfo.IsExpired;
                    account.IsLocalAccount = false;
                }
                else
                {
                    // An account with no authorization record is still saved, flagged as local and
                    // expired.
                    account.IsExpired = true;
                    account.IsLocalAccount = true;
                }
            }
            // The order is sync, then save, then cache. A failure at any step leaves the cache
            // without the account.
            TaskBll.Instance.SyncAccountData(account);
            LocalDataBLL.Default.SaveBaiduTuiguangUser(account);
            AccountCacheManager.AddAccount(account);
        }

        private void repositoryItemHyperLinkEditLogin_Click(object sender, EventArgs e)
        {
            VALNOTRAAccountData account = this.gridViewAccount.GetFocusedRow() as VALNOTRAAccountData;
            // A missing focused row does nothing. Only a failed login shows a message.
            if (account != null && !CookieManager.EnsureCookie(account, this))
            {
                XtraMessageBox.Show(this, string.Format("账户 {0} 登录失败，请检查密码。", account.Name), "手动登陆", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void repositoryItemHyperLinkEditRemove_Click(object sender, EventArgs e)
        {
            VALNOTRAAccountData account = this.gridViewAccount.GetFocusedRow() as VALNOTRAAccountData;
            if (account == null || XtraMessageBox.Show(this, string.Format("你确定从本地删除账户 {0} ？", account.Name), "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            try
            {
                // 正在竞价的账户不能删除：BeforeValidAccountRemove 拒绝时缓存抛出它的提示，本地不删除
                AccountCacheManager.RemoveAccount(account);
                // The local record is deleted only after the cache accepted the removal.
                LocalDataBLL.Default.DeleteBaiduTuiguangUser(new[] { account });
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(this, "删除账户失败。" + Environment.NewLine + ex.Message, "删除账户", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The grid is rebuilt even after a failure, so it always matches the cache.
            ResetData();
        }
        #endregion

        #region designer
        private void InitializeComponent()
        {
            this.gridControlAccount = new DevExpress.XtraGrid.GridControl();
            this.gridViewAccount = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.repositoryItemHyperLinkEditLogin = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.repositoryItemHyperLinkEditRemove = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAccount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAccount)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlAccount
            // 
            this.gridControlAccount.Dock = DockStyle.Fill;
            this.gridControlAccount.MainView = this.gridViewAccount;
            this.gridControlAccount.Name = "gridControlAccount";
            this.gridControlAccount.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemHyperLinkEditLogin,
            this.repositoryItemHyperLinkEditRemove});
            this.gridControlAccount.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAccount});
            // 
            // gridViewAccount: 账户名称、类型、余额、授权状态和期限、登录状态，手动登陆和删除链接
            // 
            this.gridViewAccount.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            Column("账户名称", "Name", 0, 160, null),
            Column("账户类型", "TuiGuangMedicalAccountTypeText", 1, 80, null),
            Column("余额", "AccountBalance", 2, 80, null),
            Column("授权状态", "LimitStatusText", 3, 70, null),
            Column("授权时间", "StartDateText", 4, 90, null),
            Column("到期时间", "EndDateText", 5, 90, null),
            Column("登录状态", "LoginStatusText", 6, 70, null),
            Column("手动登陆", "LoginText", 7, 70, this.repositoryItemHyperLinkEditLogin),
            Column("删除", "RemoveText", 8, 55, this.repositoryItemHyperLinkEditRemove)});
            this.gridViewAccount.GridControl = this.gridControlAccount;
            this.gridViewAccount.Name = "gridViewAccount";
            this.gridViewAccount.OptionsBehavior.Editable = false;
            this.gridViewAccount.OptionsView.ShowGroupPanel = false;
            // 
            // repositoryItemHyperLinkEditLogin / Remove
            // 
            this.repositoryItemHyperLinkEditLogin.Name = "repositoryItemHyperLinkEditLogin";
            this.repositoryItemHyperLinkEditLogin.Click += new EventHandler(this.repositoryItemHyperLinkEditLogin_Click);
            this.repositoryItemHyperLinkEditRemove.Name = "repositoryItemHyperLinkEditRemove";
            this.repositoryItemHyperLinkEditRemove.Click += new EventHandler(this.repositoryItemHyperLinkEditRemove_Click);
            // 
            // HomeControl
            // 
            this.Controls.Add(this.gridControlAccount);
            this.Name = "HomeControl";
            this.Size = new System.Drawing.Size(1018, 474);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlAccount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAccount)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Every column is read-only. Pass null as columnEdit for plain text, or a repository item
        /// for clickable links.
        /// </summary>
        private static DevExpress.XtraGrid.Columns.GridColumn Column(string caption, string fieldName, int visibleIndex, int width, DevExpress.XtraEditors.Repository.RepositoryItem columnEdit)
        {
            DevExpress.XtraGrid.Columns.GridColumn column = new DevExpress.XtraGrid.Columns.GridColumn();
            column.Caption = caption;
            column.FieldName = fieldName;
            column.ColumnEdit = columnEdit;
            column.OptionsColumn.ReadOnly = true;
            column.Visible = true;
            column.VisibleIndex = visibleIndex;
            column.Width = width;
            return column;
        }

        private DevExpress.XtraGrid.GridControl gridControlAccount;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAccount;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEditLogin;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEditRemove;
        #endregion
    }
}
