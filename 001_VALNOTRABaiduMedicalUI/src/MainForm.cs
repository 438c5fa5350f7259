/*
 * Main ribbon window of the bidding helper. Its constructor keeps the machine awake, installs
 * global error handlers, builds the designer layout, applies the saved skin, and shows a startup
 * dialog that may hand off to an external updater and exit. On load it enforces the trial period,
 * restores stored configuration, fills the auto-bid ribbon with speed, region, device and strategy
 * choices, and subscribes to static account, cookie and schedule events. The ribbon edits the task
 * selected in autoBidControl1: selecting a task copies its settings into the ribbon with change
 * handlers detached, and each user edit is written back to the task and saved through TaskBll. The
 * home and auto-bid controls share one panel and are swapped by the selected ribbon page.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI;
using VALNOTRA.Baidu.Medical.UI.Forms;
using VALNOTRA.Baidu.Medical.UI.Launch;
using VALNOTRA.Baidu.Medical.UI.Properties;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.BaiduApiRank.Service;
using VALNOTRA.Common;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.ConfigModel;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Internal.Permission;
using VALNOTRATools.Permission;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
namespace VALNOTRA.Baidu.Medical.UI
{
	/// <summary>
	/// 主窗口
	/// </summary>
	public class MainForm : RibbonForm
	{
		/// <summary>
		/// 执行的状态
		/// </summary>
		[Flags]
		private enum ExecutionFlag : uint
		{
			/// <summary>
			/// 系统
			/// </summary>
			System = 1u,
			/// <summary>
			/// Passed to the Windows SetThreadExecutionState call; the constructor uses only System
			/// together with Continus.
			/// </summary>
			Display = 2u,
			/// <summary>
			/// 连续
			/// </summary>
			Continus = 2147483648u,
		}
		/// <summary>
		/// Container for designer components; Dispose releases it when the form is disposed with
		/// disposing set to true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHome;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
		private DevExpress.XtraBars.BarButtonItem barButtonAddAccount;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		private DevExpress.XtraBars.BarButtonItem barButtonTry;
		private DevExpress.XtraBars.BarButtonItem barButtonItem4;
		private DevExpress.XtraBars.BarSubItem barSubItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonSyncAccount;
		private DevExpress.XtraBars.BarButtonItem barButtonRun;
		private DevExpress.XtraBars.BarEditItem barEditSpeed;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBoxSpeed;
		private DevExpress.XtraBars.BarSubItem barSubItemBidRegion;
		private DevExpress.XtraBars.BarEditItem barEditDevice;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBoxDevice;
		private DevExpress.XtraBars.BarEditItem barEditLeftRank;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBoxLeft;
		private DevExpress.XtraBars.BarEditItem barEditOverLimit;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBoxOverLimit;
		private DevExpress.XtraBars.BarEditItem barEditReached;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryComboBoxReached;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryTextEditLeftMaxBid;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageAutoBid;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup7;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup8;
		private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox7;
		private DevExpress.XtraBars.BarSubItem barSubItemSkin;
		private DevExpress.XtraBars.BarButtonItem barButtonForbidWords;
		private DevExpress.XtraBars.BarButtonItem barButtonWebsite;
		private DevExpress.XtraBars.BarButtonItem barButtonTimer;
		private DevExpress.XtraBars.BarStaticItem barStaticItem2;
		private DevExpress.XtraBars.BarButtonItem barButtonGroup;
		private DevExpress.XtraBars.BarButtonItem barButtonHelpAccount;
		private DevExpress.XtraBars.BarButtonItem barButtonGlobalSetting;
		private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup9;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private VALNOTRA.Baidu.Medical.UI.Controls.HomeControl homeControl1;
		private DevExpress.XtraBars.BarStaticItem barStaticVersion;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarEditItem barEditTaskProgress;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
		private VALNOTRA.Baidu.Medical.UI.Controls.AutoBidControl autoBidControl1;
		private DevExpress.XtraBars.BarCheckItem barCheckItem1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarDockControl barDockControl1;
		private DevExpress.XtraBars.BarDockControl barDockControl2;
		private DevExpress.XtraBars.BarDockControl barDockControl3;
		private DevExpress.XtraBars.BarDockControl barDockControl4;
		private DevExpress.XtraBars.BarCheckItem barCheckAddWords;
		private DevExpress.XtraBars.BarCheckItem barCheckLog;
		private DevExpress.XtraBars.BarCheckItem barCheckSkinGray;
		private DevExpress.XtraBars.BarCheckItem barCheckSkinBlack;
		private DevExpress.XtraBars.BarCheckItem barCheckSkinLilian;
		private DevExpress.XtraBars.BarCheckItem barCheckSkinMT;
		private DevExpress.XtraBars.BarCheckItem barCheckSkinCaramel;
		private DevExpress.XtraBars.BarCheckItem barCheckSkinBlue;
		private DevExpress.XtraBars.BarEditItem barEditIsReview;
		private DevExpress.XtraBars.BarEditItem barEditLeftMaxBid;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
		/// <summary>
		/// Maps a region id to its check item in the region menu. Parent and leaf regions are keyed
		/// by ApiId, child regions by AjaxId. Dictionary.Add throws on a repeated key, so ids must
		/// be unique across both kinds. SetRegionControl looks items up here, and the bind/unbind
		/// routine walks its values.
		/// </summary>
		private Dictionary<int, BarCheckItem> dicRegionItems = new Dictionary<int, BarCheckItem>(400);
		/// <summary>
		/// Read from SynchronizationContext.Current after the startup dialog has closed.
		/// </summary>
		private SynchronizationContext context;
		/// <summary>
		/// Startup dialog built in LaunchApplication; CheckUpdate shows it modally and then reads
		/// IsNeedUpdate from it.
		/// </summary>
		private CheckingForm wellcomeForm;
		/// <summary>
		/// Parsed from LaunchHelper.UpdateUrl by LoadUpdateUrl; null when that value cannot be
		/// parsed as a URI.
		/// </summary>
		private Uri updateUri;
		/// <summary>
		/// Windows API that sets the calling thread's power request flags; the constructor passes a
		/// Continus combination so the request lasts until it is changed.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern uint SetThreadExecutionState(MainForm.ExecutionFlag flags);
		/// <summary>
		/// 构造函数
		/// </summary>
		public MainForm()
		{
			// System plus Continus asks Windows to keep the system from sleeping while this
			// thread's request stays in force, so long bidding runs are not interrupted.
			MainForm.SetThreadExecutionState(MainForm.ExecutionFlag.System | MainForm.ExecutionFlag.Continus);
			// Publishes this form through CommonCenter before anything else runs.
			CommonCenter.AppMainForm = this;
			// The exception hooks are installed before InitializeComponent and LaunchApplication,
			// so unhandled failures in the rest of startup go to SystemError.
			this.InitializeErrorFeedback();
			this.InitializeComponent();
			// Must follow InitializeComponent, because it reads the check items under
			// barSubItemSkin.
			this.InitializeSkin();
			// Shows the startup dialog modally inside the constructor; the process may exit here
			// if an update is required.
			this.LaunchApplication();
		}
		protected override void Dispose(bool disposing)
		{
			// Standard designer dispose pattern: components is released only on an explicit
			// dispose, not from the finalizer.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// 启动应用程序
		/// </summary>
		private void LaunchApplication()
		{
			// The update URI has to be resolved first, because the startup dialog receives it as a
			// constructor argument.
			this.LoadUpdateUrl();
			// The dialog gets the update URI and one status caption mapped to LoadInitializeData.
			this.wellcomeForm = new CheckingForm(this.updateUri, new Dictionary<string, Action>
			{
				{
					"正在初始化数据...",
					new Action(this.LoadInitializeData)
				}
			});
			bool flag = false;
			flag = this.CheckUpdate();
			// When an update is needed, the updater is launched and this process ends with exit
			// code 1, so the main window never opens.
			if (flag)
			{
				this.StartUpdate();
				this.KillMyself();
			}
		}
		/// <summary>
		/// 检查更新
		/// </summary>
		private bool CheckUpdate()
		{
			// ShowDialog blocks until the startup dialog closes; IsNeedUpdate is read only after
			// that.
			this.wellcomeForm.StartPosition = FormStartPosition.CenterScreen;
			this.wellcomeForm.ShowDialog();
			this.context = SynchronizationContext.Current;
			return this.wellcomeForm.IsNeedUpdate;
		}
		/// <summary>
		/// 开启更新程序
		/// </summary>
		private void StartUpdate()
		{
			// Loops while a process named LaunchHelper.UpdateExeName is running. Retry checks
			// again; any other answer ends the process with exit code 0. The loop exits only when
			// no such process is found.
			while (true)
			{
				Process[] processesByName = Process.GetProcessesByName(LaunchHelper.UpdateExeName);
				if (processesByName == null || !processesByName.Any<Process>())
				{
					break;
				}
				DialogResult dialogResult = MessageBox.Show(this, "升级程序 " + LaunchHelper.UpdateExeName + ".exe 正在运行，请升级结束后运行本软件，或关闭升级程序后重试。", "启动失败", MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);
				if (dialogResult != DialogResult.Retry)
				{
					Environment.Exit(0);
				}
			}
			// The updater executable is expected in the application base folder.
			string fileName = Path.Combine(LaunchHelper.AppBaseFolder, LaunchHelper.UpdateExeName + ".exe");
			// The updater receives two space-separated arguments: the update URL and a fixed
			// application identifier.
			Process.Start(fileName, LaunchHelper.UpdateUrl + " " + "DaldaNo.BaiduMedicalHelper");
		}
		/// <summary>
		/// 结束自己
		/// </summary>
		private void KillMyself()
		{
			// Exit code 1 separates an exit for an update from the exit code 0 used when the user
			// cancels.
			Environment.Exit(1);
		}
		/// <summary>
		/// 加载更新的URL
		/// </summary>
		private void LoadUpdateUrl()
		{
			string updateUrl = null;
			updateUrl = LaunchHelper.UpdateUrl;
			try
			{
				// The Uri constructor throws on a null or malformed string; the catch logs the
				// error and leaves updateUri null instead of stopping startup.
				this.updateUri = new Uri(updateUrl);
			}
			catch (Exception ex)
			{
				LogHandlerService.DefaultLogger.WriteLog(ex);
				this.updateUri = null;
			}
		}
		/// <summary>
		/// 初始化异常反馈
		/// </summary>
		private void InitializeErrorFeedback()
		{
			// Both hooks send the exception to SystemError. The AppDomain hook covers non-UI
			// threads; the Application hook covers exceptions raised on the WinForms message loop.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.CurrentDomain_UnhandledException);
			Application.ThreadException += new ThreadExceptionEventHandler(this.Application_ThreadException);
		}
		/// <summary>
		/// Application线程异常
		/// </summary>
		private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			this.SystemError(e.Exception);
		}
		/// <summary>
		/// Current Domain未处理异常
		/// </summary>
		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject is typed as object, so a non-Exception payload reaches SystemError
			// as null.
			this.SystemError(e.ExceptionObject as Exception);
		}
		/// <summary>
		/// 系统异常
		/// </summary>
		private void SystemError(Exception ex)
		{
			LogHandlerService.DefaultLogger.WriteLog(ex);
			// The error dialog goes through CommonCenter.RunInvokeAction with this form as owner,
			// so it can be requested from any thread that raised the error.
			CommonCenter.RunInvokeAction(delegate
			{
				// The format string puts the newline ({1}) ahead of the message ({0}), so the
				// message text appears on its own line under the fixed sentence.
				XtraMessageBox.Show(this, string.Format("软件发生系统错误，请重启软件。{1}{0}", ex.Message, Environment.NewLine), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}, this, false);
		}
		/// <summary>
		/// OnLoad事件
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Trial check. For example, with a first start at day 0, AddDays(30) is less than or
			// equal to Now from day 30 onward, and the app shows the expiry message and exits with
			// code 0. The first trial run records the current time instead.
			if (CommonCenter.IsTrialMode)
			{
				DateTime? firstStartAppTime = LaunchHelper.FirstStartAppTime;
				if (firstStartAppTime.HasValue)
				{
					DateTime? dateTime = firstStartAppTime;
					if (dateTime.Value.AddDays(30.0) <= DateTime.Now)
					{
						MessageBox.Show(this, "你的软件已经过了试用期限，并停止使用，请联系软件管理人员处理。", "软件过期", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						Environment.Exit(0);
					}
				}
				if (!firstStartAppTime.HasValue)
				{
					LaunchHelper.FirstStartAppTime = new DateTime?(DateTime.Now);
				}
			}
			// The trial check runs before base.OnLoad, so an expired trial exits before any Load
			// handlers or data setup run.
			base.OnLoad(e);
			// The order matters: configuration is restored, then the controls and event
			// subscriptions are set up, then the home view is filled.
			this.InitializeData();
			this.InitializeControl();
			this.homeControl1.ResetData();
		}
		/// <summary>
		/// 初始化化控件
		/// </summary>
		private void InitializeControl()
		{
			// Activates the localized DevExpress strings before any ribbon text is set.
			XtraStringLocalizerService.Default.Activate();
			// Every link under barSubItemSkin is assumed to be a BarCheckItem; the cast result is
			// used without a null check.
			foreach (BarItemLink barItemLink in this.barSubItemSkin.ItemLinks)
			{
				BarCheckItem barCheckItem = barItemLink.Item as BarCheckItem;
				barCheckItem.ItemClick += new ItemClickEventHandler(this.linkItem_ItemClick);
			}
			this.ribbon.SelectedPage = this.ribbonPageHome;
			this.barStaticVersion.Caption = CommonCenter.GetVersionText(4);
			this.InitializeAutoBidRibbon();
			// Change handlers are bound only after InitializeAutoBidRibbon has filled the combos
			// and region items, so filling them does not write to any task.
			this.InitializeAutoBidRibbonItemsEvent(true);
			// These are static events, so this form stays subscribed for the life of the process.
			AccountCacheManager.AfterValidAccountAdd += new Action<VALNOTRAAccountData>(this.AccountCacheManager_AfterValidAccountAdd);
			AccountCacheManager.BeforeValidAccountRemove += new Action<AccountChangedCancelEventArgs>(this.AccountCacheManager_BeforeValidAccountRemove);
			AccountCacheManager.AfterValidAccountRemove += new Action<VALNOTRAAccountData>(this.AccountCacheManager_AfterValidAccountRemove);
			AutoRunTaskManager.RunTaskBySchedule += new Action<AutoBidTask>(this.AutoRunTaskManager_RunTaskBySchedule);
			CookieManager.AfterRefreshCookie += new Action<BaiduAccountCookie>(this.CookieManager_AfterRefreshCookie);
		}
		private void CookieManager_AfterRefreshCookie(BaiduAccountCookie obj)
		{
			// Passes the refreshed cookie to the home view so it can show the account's login
			// state.
			this.homeControl1.RefreshAccountLoginStatus(obj);
		}
		/// <summary>
		/// 初始化皮肤
		/// </summary>
		private void InitializeSkin()
		{
			// The stored skin index selects an entry in CommonCenter.DevSkins. The default is 2,
			// and the same fallback is used when the stored value is out of range. For example, a
			// saved value of 15 with 11 skins becomes 2.
			int num = CustomConfig.Instance.Get<int>("AutoBidTool_DefaultSkinSettingIndex", 2);
			if (num < 0 || num >= CommonCenter.DevSkins.Count<string>())
			{
				num = 2;
			}
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = CommonCenter.DevSkins[num];
			foreach (BarItemLink barItemLink in this.barSubItemSkin.ItemLinks)
			{
				BarCheckItem barCheckItem = barItemLink.Item as BarCheckItem;
				// Each skin check item's Tag holds its index into DevSkins, so only the item whose
				// Tag equals the chosen index is checked.
				int num2 = Convert.ToInt32(barCheckItem.Tag);
				if (num2 == num)
				{
					barCheckItem.Checked = true;
				}
			}
		}
		/// <summary>
		/// 皮肤菜单点击
		/// </summary>
		private void linkItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Check items do not act as a radio group on their own, so every other skin item is
			// unchecked by hand before the clicked one is applied.
			BarCheckItem barCheckItem = e.Item as BarCheckItem;
			foreach (BarItemLink barItemLink in this.barSubItemSkin.ItemLinks)
			{
				BarCheckItem barCheckItem2 = barItemLink.Item as BarCheckItem;
				if (barCheckItem2 != barCheckItem)
				{
					barCheckItem2.Checked = false;
				}
			}
			int num = Convert.ToInt32(barCheckItem.Tag);
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = CommonCenter.DevSkins[num];
			// The chosen index is saved right away, so InitializeSkin restores it on the next
			// start.
			CustomConfig.Instance.Set<int>("AutoBidTool_DefaultSkinSettingIndex", num);
			CustomConfig.Instance.Save();
			this.Refresh();
		}
		/// <summary>
		/// 初始化数据
		/// </summary>
		private void InitializeData()
		{
			this.InitializeCommonConfig();
		}
		/// <summary>
		/// 初始化公共配置
		/// </summary>
		private void InitializeCommonConfig()
		{
			// A missing stored configuration is created from the current defaults in
			// CommonConfigManager; a stored one replaces those defaults. Both kinds follow this
			// rule.
			PowerOffConfig powerOffConfig = LocalDataBLL.Default.GetSystemConfig(ConfigType.PowerOff) as PowerOffConfig;
			CommonConfig commonConfig = LocalDataBLL.Default.GetSystemConfig(ConfigType.Common) as CommonConfig;
			if (powerOffConfig == null)
			{
				LocalDataBLL.Default.SaveSystemConfig<PowerOffConfig>(ConfigType.PowerOff, CommonConfigManager.PowerOffConfig);
			}
			else
			{
				CommonConfigManager.PowerOffConfig = powerOffConfig;
			}
			if (commonConfig == null)
			{
				LocalDataBLL.Default.SaveSystemConfig<CommonConfig>(ConfigType.Common, CommonConfigManager.CommonConfig);
			}
			else
			{
				CommonConfigManager.CommonConfig = commonConfig;
			}
			// The power-off hook is attached, and the auto power-off and auto tasks are started,
			// only after the stored settings are in place.
			CommonConfigManager.BeforePowerOffAction += new Action(this.CommonConfigManager_BeforePowerOffAction);
			CommonConfigManager.RunAutoPowerOff();
			AutoRunTaskManager.RunAutoTask();
		}
		private void CommonConfigManager_BeforePowerOffAction()
		{
			try
			{
				// Passes true to OnAppClosing for a power-off, while OnClosing passes false.
				// Errors are logged and not rethrown, so the power-off handler does not fail
				// because of them.
				this.autoBidControl1.OnAppClosing(true);
				CustomConfig.Instance.Save();
			}
			catch (Exception ex)
			{
				LogHandlerService.DefaultLogger.WriteLog(ex);
			}
		}
		private void AccountCacheManager_AfterValidAccountRemove(VALNOTRAAccountData obj)
		{
			// The auto-bid view is updated only if its page has been loaded; before that the view
			// has no account list to change.
			if (this.autoBidControl1.IsAutoBidPageLoaded)
			{
				this.autoBidControl1.RemoveAccount(obj.ID);
			}
		}
		private void AccountCacheManager_BeforeValidAccountRemove(AccountChangedCancelEventArgs obj)
		{
			// Setting Cancel with a message tells AccountCacheManager to keep an account whose
			// bidding task is still running.
			if (this.autoBidControl1.IsRunning(obj.Account.ID))
			{
				obj.Cancel = true;
				obj.CancelMessage = "该账户正在竞价，不能删除。";
			}
		}
		private void AccountCacheManager_AfterValidAccountAdd(VALNOTRAAccountData obj)
		{
			if (this.autoBidControl1.IsAutoBidPageLoaded)
			{
				// New accounts are wrapped in a task node with id 0 before being added to the
				// auto-bid tree.
				this.autoBidControl1.AddAccount(new CustomTaskNode(0L, obj, 0));
			}
		}
		private void barButtonAddAccount_ItemClick(object sender, ItemClickEventArgs e)
		{
			this.homeControl1.AddAccount();
		}
		private void barButtonHelp_ItemClick(object sender, ItemClickEventArgs e)
		{
			CommonCenter.CallQQ(CommonCenter.AfterSalesQQ);
		}
		private void barButtonTry_ItemClick(object sender, ItemClickEventArgs e)
		{
			CommonCenter.CallQQ(CommonCenter.PreSalesQQ);
		}
		private void barButtonFeedback_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				// Opens the default mail handler through a mailto URI. A failure, for example when
				// no mail client is registered, is only logged.
				Process.Start(string.Format("mailto:{0}?subject={1}", CommonCenter.FeedbackEmail, CommonCenter.FeedbackTitle));
			}
			catch (Exception ex)
			{
				LogHandlerService.DefaultLogger.WriteLog(ex);
			}
		}
		/// <summary>
		/// 加载初始化的数据
		/// </summary>
		private void LoadInitializeData()
		{
			// Collects the accounts that will become the local account cache. Each stored account
			// is completed with its hospital info and tagged with authorization state before the
			// cache, cookies and API tokens are built from it.
			List<VALNOTRAAccountData> list = new List<VALNOTRAAccountData>();
			Exception ex = null;
			try
			{
				List<VALNOTRAAccountData> allBaiduTuiguangUser = LocalDataBLL.Default.GetAllBaiduTuiguangUser();
				if (allBaiduTuiguangUser != null && allBaiduTuiguangUser.Any<VALNOTRAAccountData>())
				{
					foreach (VALNOTRAAccountData current in allBaiduTuiguangUser)
					{
						current.Hospital = LocalDataBLL.Default.GetHostHospitalInfo(current.ID);
					}
					// In text mode every account is treated as authorized and unexpired, with no
					// permission lookup.
					if (LaunchHelper.IsTextMode)
					{
						foreach (VALNOTRAAccountData current2 in allBaiduTuiguangUser)
						{
							current2.IsLocalAccount = false;
							current2.IsExpired = false;
							list.Add(current2);
						}
					}
					else
					{
						List<AccountInfo> list2 = new List<AccountInfo>();
						foreach (VALNOTRAAccountData current3 in allBaiduTuiguangUser)
						{
							// Each stored account is validated by name. Accounts with no response
							// are simply missing from list2.
							AccountInfo item = PermissionConnector.Default.ValidateAccount(current3.Name);
							if (item != null)
							{
								list2.Add(item);
							}
						}
						// If at least one account validated, matched accounts get their authorized
						// and expiry dates and are marked non-local. Unmatched accounts lose their
						// dates and are marked local and expired. If none validated, the else
						// branch marks every account local and expired.
						if (list2 != null && list2.Any<AccountInfo>())
						{
							foreach (VALNOTRAAccountData current4 in allBaiduTuiguangUser)
							{
								// Copied into a local variable so the Find lambda captures this
								// iteration's account.
								VALNOTRAAccountData localAccount = current4;
								AccountInfo accountInfo = list2.ToList<AccountInfo>().Find((AccountInfo acc) => acc.AccountName.Equals(localAccount.Name));
								if (accountInfo != null)
								{
									localAccount.StartDate = accountInfo.AuthorizedTime;
									localAccount.EndDate = accountInfo.ExpiredTime;
									localAccount.IsExpired = accountInfo.IsExpired;
									localAccount.IsLocalAccount = false;
								}
								else
								{
									localAccount.StartDate = null;
									localAccount.EndDate = null;
									localAccount.IsExpired = true;
									localAccount.IsLocalAccount = true;
								}
								list.Add(localAccount);
							}
						}
						else
						{
							foreach (VALNOTRAAccountData current5 in allBaiduTuiguangUser)
							{
								current5.StartDate = null;
								current5.EndDate = null;
								current5.IsExpired = true;
								current5.IsLocalAccount = true;
								list.Add(current5);
							}
						}
					}
				}
				// The cache is reset even when no accounts were loaded, so an empty store gives an
				// empty cache.
				AccountCacheManager.ResetLocalAccounts(list);
				// Cookies and the login record below use ValidAccounts from the cache, not every
				// loaded account; the API token loop below uses the full list.
				CookieManager.AutoLoadCookie(AccountCacheManager.ValidAccounts);
				foreach (VALNOTRAAccountData current6 in list)
				{
					ApiTokenInfo value = new ApiTokenInfo
					{
						AccountId = current6.ID,
						AccountName = current6.Name,
						Cost = current6.AccountCost,
						Password = current6.Password,
						Token = current6.Token,
						IsAssistValid = current6.IsSpeedAccount
					};
					ApiRankCrawlerService.AddAccountToken(value);
				}
				// Old-file cleanup runs here because it needs AccountCacheManager.LocalAccounts,
				// which was filled just above.
				this.CleanRedundancyData();
				PermissionConnector.Default.RecordLogin(AccountCacheManager.ValidAccounts.ToArray());
			}
			catch (Exception ex2)
			{
				ex = ex2;
			}
			// Any failure is logged and thrown again as one exception whose message starts with an
			// account authorization failure notice and ends with the original message.
			if (ex != null)
			{
				LogHandlerService.DefaultLogger.WriteLog(ex);
				throw new Exception("百度账户授权验证失败。" + Environment.NewLine + ex.Message);
			}
		}
		/// <summary>
		/// 初始化自动竞价Ribbon
		/// </summary>
		private void InitializeAutoBidRibbon()
		{
			// Each combo item wraps a dictionary key as Value with its display text.
			// GetBarItemByValue later matches task settings against these Values.
			foreach (BidSpeed current in TaskEnumerationCenter.DicBidSpeed.Keys)
			{
				this.repositoryComboBoxSpeed.Items.Add(new CustomBarItemModel(current, TaskEnumerationCenter.DicBidSpeed[current]));
			}
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowQuickCustomization = false;
			BarCheckItem item = new BarCheckItem();
			// A region without children becomes a direct check item. A region with children
			// becomes a submenu that holds a check item for the parent region itself, followed by
			// one for each child. Every check item is also recorded in dicRegionItems.
			foreach (VALNOTRARegion current2 in CommonCenter.Regions)
			{
				if (current2.Children == null || !current2.Children.Any<VALNOTRARegion>())
				{
					item = new BarCheckItem
					{
						Tag = current2,
						Caption = current2.Name,
						Name = current2.Name
					};
					this.barSubItemBidRegion.AddItem(item);
					this.dicRegionItems.Add(current2.ApiId, item);
				}
				else
				{
					BarSubItem barSubItem = new BarSubItem(this.barManager1, current2.Name)
					{
						Tag = current2,
						Name = current2.Name
					};
					item = new BarCheckItem
					{
						Tag = current2,
						Caption = current2.Name,
						Name = current2.Name
					};
					barSubItem.AddItem(item);
					this.dicRegionItems.Add(current2.ApiId, item);
					foreach (VALNOTRARegion current3 in current2.Children)
					{
						item = new BarCheckItem
						{
							Tag = current3,
							Caption = current3.Name,
							Name = current3.Name
						};
						barSubItem.AddItem(item);
						this.dicRegionItems.Add(current3.AjaxId, item);
					}
					this.barSubItemBidRegion.AddItem(barSubItem);
				}
			}
			// A last entry for VALNOTRARegion.CurrentRegion is added to the end of the region
			// menu, keyed by its ApiId.
			item = new BarCheckItem
			{
				Tag = VALNOTRARegion.CurrentRegion,
				Caption = VALNOTRARegion.CurrentRegion.Name,
				Name = VALNOTRARegion.CurrentRegion.Name
			};
			this.dicRegionItems.Add(VALNOTRARegion.CurrentRegion.ApiId, item);
			this.barSubItemBidRegion.AddItem(item);
			foreach (BidDevice current4 in TaskEnumerationCenter.DicBidDevice.Keys)
			{
				this.repositoryComboBoxDevice.Items.Add(new CustomBarItemModel(current4, TaskEnumerationCenter.DicBidDevice[current4]));
			}
			// The left-rank combo starts with a "none" entry whose value is 0, ahead of the
			// positions from DicPCBidLeftPosition.
			this.repositoryComboBoxLeft.Items.Add(new CustomBarItemModel(0, "无"));
			foreach (int current5 in TaskEnumerationCenter.DicPCBidLeftPosition.Keys)
			{
				this.repositoryComboBoxLeft.Items.Add(new CustomBarItemModel(current5, TaskEnumerationCenter.DicPCBidLeftPosition[current5]));
			}
			foreach (StrategyOverlimitedPrice current6 in TaskEnumerationCenter.DicStrategyOverlimitedPrice.Keys)
			{
				this.repositoryComboBoxOverLimit.Items.Add(new CustomBarItemModel(current6, TaskEnumerationCenter.DicStrategyOverlimitedPrice[current6]));
			}
			foreach (StrategyReachedPosition current7 in TaskEnumerationCenter.DicStrategyReachedPosition.Keys)
			{
				this.repositoryComboBoxReached.Items.Add(new CustomBarItemModel(current7, TaskEnumerationCenter.DicStrategyReachedPosition[current7]));
			}
		}
		private void autoBidControl1_TaskTreeSelectedChanged(CustomTaskNode obj)
		{
			// The ribbon values are filled first, then buttons are enabled or disabled by the
			// task's status.
			this.SetAutoBidRibbon(obj.Task);
			this.RefreshAutoBidRibbon(obj.Task);
		}
		private void autoBidControl1_TaskProgressChanged(AutoBidTask task, int totalCount, int completedCount)
		{
			CommonCenter.RunInvokeAction(delegate
			{
				this.barEditTaskProgress.Caption = string.Format("调词进度 {0}/{1} ", completedCount, totalCount);
				// Integer percentage with a guard for zero totals. For example, 37 of 120 gives
				// 3700 / 120 = 30, and 0 of 0 gives 0 instead of a division by zero.
				int num = (totalCount == 0) ? 0 : (completedCount * 100 / totalCount);
				this.barEditTaskProgress.EditValue = num;
			}, this, false);
		}
		private void autoBidControl1_AutoBidTaskStatusChanged(AutoBidTask obj)
		{
			this.RefreshAutoBidRibbon(obj);
		}
		private void RefreshAutoBidRibbon(AutoBidTask task)
		{
			// The run button's look follows the status: NotRunning shows start, IsRunning shows
			// stop, BidFinished clears Enabled. The assignment further down sets Enabled again
			// from whether a task exists, and that value is the one that stays.
			if (task != null && task.TaskStatus == TaskStatus.NotRunning)
			{
				this.barButtonRun.Glyph = Resources.Run_32;
				this.barButtonRun.Caption = "开始调词";
				this.barButtonRun.Enabled = true;
			}
			else
			{
				if (task != null && task.TaskStatus == TaskStatus.IsRunning)
				{
					this.barButtonRun.Glyph = Resources.Stop_32;
					this.barButtonRun.Caption = "停止调词";
					this.barButtonRun.Enabled = true;
				}
				else
				{
					if (task != null && task.TaskStatus == TaskStatus.BidFinished)
					{
						this.barButtonRun.Enabled = false;
					}
				}
			}
			// Setting controls can be edited only while the selected task is not running; with no
			// task, all of them are disabled.
			bool enabled = task != null && task.TaskStatus == TaskStatus.NotRunning;
			this.barButtonSyncAccount.Enabled = true;
			this.barButtonRun.Enabled = (task != null);
			this.barEditSpeed.Enabled = enabled;
			this.barSubItemBidRegion.Enabled = enabled;
			this.barEditDevice.Enabled = enabled;
			this.barEditLeftMaxBid.Enabled = enabled;
			this.barEditLeftRank.Enabled = enabled;
			this.barEditOverLimit.Enabled = enabled;
			this.barEditReached.Enabled = enabled;
			this.barEditIsReview.Enabled = enabled;
			this.barButtonForbidWords.Enabled = enabled;
			this.barButtonTimer.Enabled = enabled;
			this.barButtonWebsite.Enabled = enabled;
			this.barButtonGroup.Enabled = enabled;
			this.barButtonHelpAccount.Enabled = enabled;
			this.barButtonGlobalSetting.Enabled = enabled;
		}
		/// <summary>
		/// 设置调词ribbon
		/// </summary>
		private void SetAutoBidRibbon(AutoBidTask task)
		{
			// With no task selected, the ribbon keeps its current values.
			if (task == null)
			{
				return;
			}
			// Handlers are detached while values are set from code, so loading a task does not
			// raise barEdit_EditValueChanged and save the same values back. They are attached
			// again at the end.
			this.InitializeAutoBidRibbonItemsEvent(false);
			this.barEditSpeed.EditValue = this.GetBarItemByValue(this.repositoryComboBoxSpeed, task.BidSpeed);
			// Region is not a combo: the matching check item is ticked and the submenu caption is
			// updated.
			this.SetRegionControl(task.RegionParentApiId, task.RegionChildAjaxId);
			this.barEditDevice.EditValue = this.GetBarItemByValue(this.repositoryComboBoxDevice, task.BidDevice);
			this.LoadLayoutForBidDeviceChanged(task.BidDevice);
			this.barEditLeftRank.EditValue = this.GetBarItemByValue(this.repositoryComboBoxLeft, task.LeftDesiredPosition);
			this.barEditLeftMaxBid.EditValue = task.LeftMaxBid;
			this.barEditOverLimit.EditValue = this.GetBarItemByValue(this.repositoryComboBoxOverLimit, task.StrategyOverlimitedPrice);
			this.barEditReached.EditValue = this.GetBarItemByValue(this.repositoryComboBoxReached, task.StrategyReachedPosition);
			this.barEditIsReview.EditValue = task.IsReview;
			this.ResetTopRightByBidDevice(task);
			this.InitializeAutoBidRibbonItemsEvent(true);
		}
		/// <summary>
		/// Returns the first combo item whose Value.Equals(value), or null when none matches.
		/// Equals on boxed values also compares types, so a boxed int 3 does not match a boxed enum
		/// whose value is 3.
		/// </summary>
		private CustomBarItemModel GetBarItemByValue(RepositoryItemComboBox barEditor, object value)
		{
			CustomBarItemModel result;
			foreach (CustomBarItemModel customBarItemModel in barEditor.Items)
			{
				if (customBarItemModel.Value.Equals(value))
				{
					result = customBarItemModel;
					return result;
				}
			}
			result = null;
			return result;
		}
		/// <summary>
		/// 初始化调词的ribbonItem的事件
		/// </summary>
		/// <param name="isBinding">if set to <c>true</c> is binding.</param>
		private void InitializeAutoBidRibbonItemsEvent(bool isBinding)
		{
			// Only ribbon edit items are bound, excluding the progress bar. Its EditValue is
			// changed from code on every progress update and is not a task setting.
			foreach (object current in this.ribbon.Items)
			{
				if (current is BarEditItem && current != this.barEditTaskProgress)
				{
					if (isBinding)
					{
						(current as BarEditItem).EditValueChanged += new EventHandler(this.barEdit_EditValueChanged);
					}
					else
					{
						(current as BarEditItem).EditValueChanged -= new EventHandler(this.barEdit_EditValueChanged);
					}
				}
			}
			foreach (BarCheckItem current2 in this.dicRegionItems.Values)
			{
				if (isBinding)
				{
					current2.ItemClick += new ItemClickEventHandler(this.regionItem_ItemClick);
				}
				else
				{
					current2.ItemClick -= new ItemClickEventHandler(this.regionItem_ItemClick);
				}
			}
		}
		private void regionItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Only items whose Tag holds a region react. A region with no Parent stores
			// int.MinValue as its child id, so SetRegionControl falls back to the parent id. A
			// child region stores both its parent's ApiId and its own AjaxId.
			VALNOTRARegion valnoTraRegion = e.Item.Tag as VALNOTRARegion;
			if (valnoTraRegion != null)
			{
				AutoBidTask currentTask = this.autoBidControl1.CurrentTask;
				if (valnoTraRegion.Parent == null)
				{
					currentTask.RegionParentApiId = valnoTraRegion.ApiId;
					currentTask.RegionChildAjaxId = int.MinValue;
				}
				else
				{
					currentTask.RegionParentApiId = valnoTraRegion.Parent.ApiId;
					currentTask.RegionChildAjaxId = valnoTraRegion.AjaxId;
				}
				this.SetRegionControl(currentTask.RegionParentApiId, currentTask.RegionChildAjaxId);
				// Parent and child ids are saved as two separate task properties.
				TaskBll.Instance.UpdateTaskBaseProperty(this.autoBidControl1.CurrentTask.Id, TaskProperty.TaskRegionParentId.ToString(), currentTask.RegionParentApiId);
				TaskBll.Instance.UpdateTaskBaseProperty(this.autoBidControl1.CurrentTask.Id, TaskProperty.TaskRegionChildId.ToString(), currentTask.RegionChildAjaxId);
			}
		}
		private void SetRegionControl(int parentApiId, int childAjaxId)
		{
			// A positive child id takes priority over the parent id. For example, parent 5 with
			// child int.MinValue looks up key 5, while parent 5 with child 12 looks up key 12.
			int key = (childAjaxId > 0) ? childAjaxId : parentApiId;
			foreach (KeyValuePair<int, BarCheckItem> current in this.dicRegionItems)
			{
				if (current.Key == key)
				{
					current.Value.Checked = true;
					VALNOTRARegion valnoTraRegion = current.Value.Tag as VALNOTRARegion;
					string text = string.Format("调词地域：{0}", valnoTraRegion.Name);
					// The caption is cut to 9 characters plus an ellipsis. The prefix is 5
					// characters, so a 6-character region name gives 11 characters, shortened to
					// the prefix, the first 4 name characters and "...".
					if (text.Length > 9)
					{
						text = text.Substring(0, 9) + "...";
					}
					this.barSubItemBidRegion.Caption = text;
				}
				else
				{
					// Every other item is unchecked, so at most one region shows as selected.
					if (current.Value.Checked)
					{
						current.Value.Checked = false;
					}
				}
			}
		}
		/// <summary>
		/// barEdit编辑值改变
		/// </summary>
		private void barEdit_EditValueChanged(object sender, EventArgs e)
		{
			// Edits are ignored when no task is selected. Otherwise the sender decides which task
			// property changes, and the new value is saved under the matching TaskProperty key.
			BarEditItem barEditItem = sender as BarEditItem;
			if (this.autoBidControl1.CurrentTask == null || barEditItem == null)
			{
				return;
			}
			string settingKey = string.Empty;
			object value = string.Empty;
			if (barEditItem == this.barEditSpeed)
			{
				settingKey = TaskProperty.TaskSpeed.ToString();
				CustomBarItemModel customBarItemModel = barEditItem.EditValue as CustomBarItemModel;
				// Combo values come back as CustomBarItemModel. Value is converted to int and cast
				// to the enum before it is stored on the task.
				this.autoBidControl1.CurrentTask.BidSpeed = (BidSpeed)Convert.ToInt32(customBarItemModel.Value);
				value = this.autoBidControl1.CurrentTask.BidSpeed;
			}
			else
			{
				if (barEditItem == this.barEditDevice)
				{
					settingKey = TaskProperty.TaskDevice.ToString();
					CustomBarItemModel customBarItemModel2 = barEditItem.EditValue as CustomBarItemModel;
					BidDevice bidDevice = (BidDevice)Convert.ToInt32(customBarItemModel2.Value);
					this.autoBidControl1.CurrentTask.BidDevice = bidDevice;
					value = (int)bidDevice;
					// A device change also recomputes the left-rank and max-bid enabled state and
					// reloads the auto-bid layout for the new device.
					this.ResetTopRightByBidDevice(this.autoBidControl1.CurrentTask);
					this.LoadLayoutForBidDeviceChanged(bidDevice);
				}
				else
				{
					if (barEditItem == this.barEditLeftRank)
					{
						settingKey = TaskProperty.TaskLeftRank.ToString();
						CustomBarItemModel customBarItemModel3 = barEditItem.EditValue as CustomBarItemModel;
						this.autoBidControl1.CurrentTask.LeftDesiredPosition = Convert.ToInt32(customBarItemModel3.Value);
						value = this.autoBidControl1.CurrentTask.LeftDesiredPosition;
					}
					else
					{
						if (barEditItem == this.barEditLeftMaxBid)
						{
							settingKey = TaskProperty.TaskLeftMaxBidOrAddition.ToString();
							// Convert.ToSingle throws on text that is not a number, for example a
							// left max bid of "abc".
							this.autoBidControl1.CurrentTask.LeftMaxBid = Convert.ToSingle(barEditItem.EditValue);
							value = this.autoBidControl1.CurrentTask.LeftMaxBid;
						}
						else
						{
							if (barEditItem == this.barEditOverLimit)
							{
								settingKey = TaskProperty.TaskStrategyOverlimitedPrice.ToString();
								CustomBarItemModel customBarItemModel4 = barEditItem.EditValue as CustomBarItemModel;
								this.autoBidControl1.CurrentTask.StrategyOverlimitedPrice = (StrategyOverlimitedPrice)Convert.ToInt32(customBarItemModel4.Value);
								value = (int)this.autoBidControl1.CurrentTask.StrategyOverlimitedPrice;
							}
							else
							{
								if (barEditItem == this.barEditReached)
								{
									settingKey = TaskProperty.TaskStrategyOPtimizedPrice.ToString();
									CustomBarItemModel customBarItemModel5 = barEditItem.EditValue as CustomBarItemModel;
									this.autoBidControl1.CurrentTask.StrategyReachedPosition = (StrategyReachedPosition)Convert.ToInt32(customBarItemModel5.Value);
									value = (int)this.autoBidControl1.CurrentTask.StrategyReachedPosition;
								}
								else
								{
									if (barEditItem == this.barEditIsReview)
									{
										settingKey = TaskProperty.TaskIsReview.ToString();
										this.autoBidControl1.CurrentTask.IsReview = Convert.ToBoolean(barEditItem.EditValue);
										value = this.autoBidControl1.CurrentTask.IsReview;
									}
								}
							}
						}
					}
				}
			}
			// Every change is saved at once through TaskBll, keyed by task id.
			TaskBll.Instance.UpdateTaskBaseProperty(this.autoBidControl1.CurrentTask.Id, settingKey, value);
		}
		private void repositoryTextEditMaxBid_Click(object sender, EventArgs e)
		{
			TextEdit textEdit = sender as TextEdit;
			if (textEdit != null)
			{
				// Selects the whole text on click. When the text already parses as a number, the
				// input method editor is turned off so further digits are typed directly.
				textEdit.SelectAll();
				double num = 0.0;
				if (double.TryParse(textEdit.Text, out num))
				{
					textEdit.ImeMode = ImeMode.Disable;
				}
			}
		}
		/// <summary>
		/// 重设右上角的控件
		/// </summary>
		/// <param name="task">The task.</param>
		private void ResetTopRightByBidDevice(AutoBidTask task)
		{
			// Both Mac and Wise devices enable the left-rank and max-bid editors; no branch here
			// disables them.
			if (task.BidDevice == BidDevice.Mac)
			{
				this.barEditLeftRank.Enabled = true;
				this.barEditLeftMaxBid.Enabled = true;
				return;
			}
			if (task.BidDevice == BidDevice.Wise)
			{
				this.barEditLeftRank.Enabled = true;
				this.barEditLeftMaxBid.Enabled = true;
			}
		}
		private void LoadLayoutForBidDeviceChanged(BidDevice device)
		{
			// Passes the device to the auto-bid control so it can switch to the matching layout.
			this.autoBidControl1.LoadLayoutForBidDeviceChanged(device);
		}
		private void barButtonForbidWords_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Each setting dialog gets the current account and task and is disposed when closed.
			// SettingSaved goes to from_SettingSaved, which reacts only to forbidden-word and
			// timer changes.
			using (SettingForm settingForm = new SettingForm(SettingType.ForbidWord, this.autoBidControl1.CurrentAccount, this.autoBidControl1.CurrentTask))
			{
				settingForm.SettingSaved += new Action<AutoBidTask, SettingType>(this.from_SettingSaved);
				settingForm.ShowDialog(this);
			}
		}
		private void barButtonTimer_ItemClick(object sender, ItemClickEventArgs e)
		{
			using (SettingForm settingForm = new SettingForm(SettingType.Timer, this.autoBidControl1.CurrentAccount, this.autoBidControl1.CurrentTask))
			{
				settingForm.SettingSaved += new Action<AutoBidTask, SettingType>(this.from_SettingSaved);
				settingForm.ShowDialog(this);
			}
		}
		private void barButtonWebsite_ItemClick(object sender, ItemClickEventArgs e)
		{
			using (SettingForm settingForm = new SettingForm(SettingType.Website, this.autoBidControl1.CurrentAccount, this.autoBidControl1.CurrentTask))
			{
				settingForm.SettingSaved += new Action<AutoBidTask, SettingType>(this.from_SettingSaved);
				settingForm.ShowDialog(this);
			}
		}
		private void barButtonGroup_ItemClick(object sender, ItemClickEventArgs e)
		{
			using (SettingForm settingForm = new SettingForm(SettingType.AccountGroup, this.autoBidControl1.CurrentAccount, this.autoBidControl1.CurrentTask))
			{
				settingForm.SettingSaved += new Action<AutoBidTask, SettingType>(this.from_SettingSaved);
				settingForm.ShowDialog(this);
			}
		}
		private void barButtonHelpAccount_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Switches to the home page rather than opening a dialog.
			this.ribbon.SelectedPage = this.ribbonPageHome;
		}
		private void barButtonGlobalSetting_ItemClick(object sender, ItemClickEventArgs e)
		{
			using (SettingForm settingForm = new SettingForm(SettingType.Common, this.autoBidControl1.CurrentAccount, this.autoBidControl1.CurrentTask))
			{
				settingForm.SettingSaved += new Action<AutoBidTask, SettingType>(this.from_SettingSaved);
				settingForm.ShowDialog(this);
			}
		}
		private void from_SettingSaved(AutoBidTask task, SettingType type)
		{
			// A forbidden-word save refreshes the banned word list for the current task. A timer
			// save reschedules the task through AutoRunTaskManager and redraws the task tree.
			// Other types need no follow-up here.
			if (type == SettingType.ForbidWord)
			{
				this.autoBidControl1.RefreshBannedWords(this.autoBidControl1.CurrentTask, true);
				return;
			}
			if (type == SettingType.Timer)
			{
				AutoRunTaskManager.Reset(task.Id);
				this.autoBidControl1.RefreshTaskTree();
			}
		}
		private void barButtonSyncAccount_ItemClick(object sender, ItemClickEventArgs e)
		{
			// A null argument to GetTasksFromTaskTree is passed through unchanged. The tree is
			// refreshed only when the sync dialog reports at least one synced id.
			List<AutoBidTask> tasksFromTaskTree = this.autoBidControl1.GetTasksFromTaskTree(null);
			using (SyncDataForm syncDataForm = new SyncDataForm(this.autoBidControl1.CurrentAccount, tasksFromTaskTree))
			{
				syncDataForm.ShowDialog(this);
				if (syncDataForm.SyncedIds.Any<long>())
				{
					this.autoBidControl1.RefreshAfterSyncing(syncDataForm.SyncedIds);
				}
			}
		}
		private void barButtonRun_ItemClick(object sender, ItemClickEventArgs e)
		{
			AutoBidTask currentTask = this.autoBidControl1.CurrentTask;
			// Starts the current task when it is not running and cancels it when it is running;
			// other statuses do nothing.
			if (currentTask.TaskStatus == TaskStatus.NotRunning)
			{
				this.autoBidControl1.RunAutoBid();
				return;
			}
			if (currentTask.TaskStatus == TaskStatus.IsRunning)
			{
				this.autoBidControl1.CancelAutoBid(currentTask);
			}
		}
		private void AutoRunTaskManager_RunTaskBySchedule(AutoBidTask task)
		{
			// Scheduled runs find the task's account by AccountId before handing both to the
			// auto-bid control.
			VALNOTRAAccountData account = AccountCacheManager.GetAccount(task.AccountId);
			this.autoBidControl1.RunAutoBidBySchedule(account, task);
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			// The auto-bid control can refuse to close, for example when the user declines to stop
			// running work. In that case the close is cancelled and configuration is not saved.
			bool flag = this.autoBidControl1.OnAppClosing(false);
			if (!flag)
			{
				e.Cancel = true;
				return;
			}
			CustomConfig.Instance.Save();
			base.OnClosing(e);
		}
		private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
		{
			// Hides the ribbon's right-click customization menu; the bar manager also turns
			// customization off in InitializeAutoBidRibbon.
			e.ShowCustomizationMenu = false;
		}
		private void ribbon_SelectedPageChanging(object sender, RibbonPageChangingEventArgs e)
		{
			// The auto-bid page cannot be selected while the cache holds no valid account.
			if (e.Page == this.ribbonPageAutoBid && !AccountCacheManager.ValidAccounts.Any<VALNOTRAAccountData>())
			{
				MessageBox.Show(this, "你没有任何有效的百度竞价账户。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
			}
		}
		private void ribbon_SelectedPageChanged(object sender, EventArgs e)
		{
			if (this.ribbon.SelectedPage == this.ribbonPageAutoBid)
			{
				this.autoBidControl1.Visible = true;
				this.homeControl1.Visible = false;
				// The auto-bid page is loaded every time it becomes the selected page, not only
				// the first time.
				this.autoBidControl1.LoadAutoBidPage();
				return;
			}
			if (this.ribbon.SelectedPage == this.ribbonPageHome)
			{
				this.autoBidControl1.Visible = false;
				this.homeControl1.Visible = true;
			}
		}
		/// <summary>
		/// 清理多余数据
		/// </summary>
		private void CleanRedundancyData()
		{
			try
			{
				// Deletes .log files older than LogFileStayDays found exactly two folder levels
				// below backup/bidlog; files at other depths are not touched. For example, with a
				// 7-day setting, a log created 8 days ago is deleted.
				string text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backup/bidlog");
				if (Directory.Exists(text))
				{
					DirectoryInfo directoryInfo = new DirectoryInfo(text);
					DirectoryInfo[] directories = directoryInfo.GetDirectories();
					for (int i = 0; i < directories.Length; i++)
					{
						DirectoryInfo directoryInfo2 = directories[i];
						DirectoryInfo[] directories2 = directoryInfo2.GetDirectories();
						for (int j = 0; j < directories2.Length; j++)
						{
							DirectoryInfo directoryInfo3 = directories2[j];
							FileInfo[] files = directoryInfo3.GetFiles("*.log");
							for (int k = 0; k < files.Length; k++)
							{
								FileInfo fileInfo = files[k];
								if (fileInfo.CreationTime < DateTime.Now.AddDays((double)(-CommonConfigManager.InternalConfig.LogFileStayDays)))
								{
									fileInfo.Delete();
								}
							}
						}
					}
				}
				// The crawler log folder is pruned by the same age rule, one level deep.
				text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CrawlerEngineLog");
				if (Directory.Exists(text))
				{
					DirectoryInfo directoryInfo4 = new DirectoryInfo(text);
					FileInfo[] files2 = directoryInfo4.GetFiles("*.log");
					for (int l = 0; l < files2.Length; l++)
					{
						FileInfo fileInfo2 = files2[l];
						if (fileInfo2.CreationTime < DateTime.Now.AddDays((double)(-CommonConfigManager.InternalConfig.LogFileStayDays)))
						{
							fileInfo2.Delete();
						}
					}
				}
				// Collects the ids of every task that belongs to a local account. Task database
				// files whose id is not in this list are deleted below.
				List<int> list = new List<int>();
				List<VALNOTRAAccountData> localAccounts = AccountCacheManager.LocalAccounts;
				if (localAccounts != null && localAccounts.Any<VALNOTRAAccountData>())
				{
					foreach (VALNOTRAAccountData current in localAccounts)
					{
						IEnumerable<AutoBidTask> allTasks = TaskBll.Instance.GetAllTasks(current.ID);
						if (allTasks != null && allTasks.Any<AutoBidTask>())
						{
							list.AddRange(
								from t in allTasks
								select t.Id);
						}
					}
				}
				string text2 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				string text3 = ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];
				// The app setting is appended directly to the local app data path, so it has to
				// include its own leading separator.
				text = text2 + text3;
				if (Directory.Exists(text))
				{
					DirectoryInfo directoryInfo5 = new DirectoryInfo(text);
					FileInfo[] files3 = directoryInfo5.GetFiles();
					for (int m = 0; m < files3.Length; m++)
					{
						FileInfo fileInfo3 = files3[m];
						string[] array = fileInfo3.Name.Split(new char[]
						{
							'_'
						});
						// Only names of the form Log_N or Task_N are candidates. For example,
						// Task_17 gives id 17 and is deleted if 17 is not a known task id. A name
						// with anything after the digits fails TryParse and is kept.
						if (array.Length == 2)
						{
							if (array[0].Equals("Log") || array[0].Equals("Task"))
							{
								int item;
								if (int.TryParse(array[1], out item) && !list.Contains(item))
								{
									fileInfo3.Delete();
								}
							}
						}
					}
				}
				// The request log folder is built the same way from another app setting, then
				// pruned by the same age rule.
				text = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduAutoBidLog"];
				text = Path.Combine(text, "AjaxRequestLog");
				if (Directory.Exists(text))
				{
					DirectoryInfo directoryInfo6 = new DirectoryInfo(text);
					FileInfo[] files4 = directoryInfo6.GetFiles("*.log");
					for (int n = 0; n < files4.Length; n++)
					{
						FileInfo fileInfo4 = files4[n];
						if (fileInfo4.CreationTime < DateTime.Now.AddDays((double)(-CommonConfigManager.InternalConfig.LogFileStayDays)))
						{
							fileInfo4.Delete();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// A cleanup failure is logged and does not stop startup; files after the failure
				// point are left in place.
				LogHandlerService.DefaultLogger.WriteLog(ex);
			}
		}
		/// <summary>
		/// 加载远程爬虫配置
		/// </summary>
		private void LoadRemoteCrawlerConfig()
		{
			try
			{
				int num = -1;
				// cc.dat stores one key,value pair per line. A line is split at its first comma,
				// both parts are trimmed, and the first line with a given key wins.
				string text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cc.dat");
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				int num2 = -1;
				Dictionary<string, string> remoteDicInfo = new Dictionary<string, string>();
				if (File.Exists(text))
				{
					try
					{
						string[] array = File.ReadAllLines(text, Encoding.Default);
						for (int i = 0; i < array.Length; i++)
						{
							string text2 = array[i];
							int num3 = text2.IndexOf(',');
							if (num3 >= 0)
							{
								string key = text2.Substring(0, num3).Trim();
								string value = text2.Substring(num3 + 1, text2.Length - num3 - 1).Trim();
								if (!dictionary.ContainsKey(key))
								{
									dictionary.Add(key, value);
								}
							}
						}
						if (dictionary.Count > 0)
						{
							// The local version comes from the CrawlerConfigVersion entry. If that
							// key is missing, the exception is caught and the version stays -1.
							num = int.Parse(dictionary["CrawlerConfigVersion"]);
						}
					}
					catch (Exception ex)
					{
						LogHandlerService.DefaultLogger.WriteLog(ex);
					}
				}
				try
				{
					// The remote configuration is requested through RunRetryAction with a count of
					// 3. Its version defaults to -1 when nothing comes back.
					CommonCenter.RunRetryAction(delegate
					{
						remoteDicInfo = CrawlerConfigUpgrader.Instance.GetCrawlerConfig(-1);
					}, 3);
					if (remoteDicInfo != null && remoteDicInfo.Count > 0)
					{
						num2 = int.Parse(remoteDicInfo["CrawlerConfigVersion"]);
					}
				}
				catch (Exception ex2)
				{
					LogHandlerService.DefaultLogger.WriteLog(ex2);
				}
				// When neither side has a version, nothing is applied.
				if (num < 0 && num2 < 0)
				{
					return;
				}
				// A strictly newer remote version is applied and written to cc.dat in key,value
				// form. Otherwise the local entries are applied. For example, local 3 and remote 4
				// use the remote entries; equal versions keep the local ones.
				if (num2 > num)
				{
					CrawlerService.GetInstance().UpdateConfigInfo(remoteDicInfo);
					if (!File.Exists(text))
					{
						File.Create(text).Close();
					}
					File.WriteAllLines(text, (
						from dic in remoteDicInfo
						select string.Format("{0},{1}", dic.Key, dic.Value)).ToArray<string>(), Encoding.Default);
				}
				else
				{
					CrawlerService.GetInstance().UpdateConfigInfo(dictionary);
				}
			}
			catch (Exception ex3)
			{
				LogHandlerService.DefaultLogger.WriteLog(ex3);
			}
		}
		private void ribbon_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// Draws the logo at the right of the ribbon panel. Drawing is skipped when view
				// info, panel or groups are missing, when the panel is shorter than the logo, or
				// when the logo would overlap the last page group.
				RibbonViewInfo viewInfo = this.ribbon.ViewInfo;
				if (viewInfo == null)
				{
					return;
				}
				RibbonPanelViewInfo panel = viewInfo.Panel;
				if (panel == null)
				{
					return;
				}
				Rectangle bounds = panel.Bounds;
				int num = bounds.X;
				RibbonPageGroupViewInfoCollection groups = panel.Groups;
				if (groups == null)
				{
					return;
				}
				if (groups.Count > 0)
				{
					// The right edge of the last group marks the leftmost x at which the logo may
					// start.
					num = groups[groups.Count - 1].Bounds.Right;
				}
				Image logo_eldavia = Resources.Logo_eldavia;
				if (bounds.Height >= logo_eldavia.Height)
				{
					// Centers the logo vertically and leaves a 15-pixel right margin. For example,
					// a 100-pixel panel and a 60-pixel logo give a top offset of 20.
					int num2 = (bounds.Height - logo_eldavia.Height) / 2;
					int num3 = logo_eldavia.Width + 15;
					bounds.X = bounds.Width - num3;
					if (bounds.X >= num)
					{
						bounds.Width = logo_eldavia.Width;
						bounds.Y += num2;
						bounds.Height = logo_eldavia.Height;
						e.Graphics.DrawImage(logo_eldavia, bounds);
					}
				}
			}
			catch (Exception ex)
			{
				LogHandlerService.DefaultLogger.WriteLog(ex);
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout. Each skin check item's Tag holds its index into
		/// CommonCenter.DevSkins, which InitializeSkin and linkItem_ItemClick read. The ribbon page
		/// events, the paint handler and the three autoBidControl1 events are wired here, and the
		/// auto-bid control starts hidden behind the home control in the shared panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.barButtonAddAccount = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonTry = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
			this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
			this.barButtonSyncAccount = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonRun = new DevExpress.XtraBars.BarButtonItem();
			this.barEditSpeed = new DevExpress.XtraBars.BarEditItem();
			this.repositoryComboBoxSpeed = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barSubItemBidRegion = new DevExpress.XtraBars.BarSubItem();
			this.barEditDevice = new DevExpress.XtraBars.BarEditItem();
			this.repositoryComboBoxDevice = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barEditLeftRank = new DevExpress.XtraBars.BarEditItem();
			this.repositoryComboBoxLeft = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barEditOverLimit = new DevExpress.XtraBars.BarEditItem();
			this.repositoryComboBoxOverLimit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barEditReached = new DevExpress.XtraBars.BarEditItem();
			this.repositoryComboBoxReached = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barButtonForbidWords = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonWebsite = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonTimer = new DevExpress.XtraBars.BarButtonItem();
			this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
			this.barButtonGroup = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonHelpAccount = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonGlobalSetting = new DevExpress.XtraBars.BarButtonItem();
			this.barStaticVersion = new DevExpress.XtraBars.BarStaticItem();
			this.barEditTaskProgress = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
			this.barEditLeftMaxBid = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.ribbonPageHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageAutoBid = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.barEditIsReview = new DevExpress.XtraBars.BarEditItem();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup8 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
			this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.repositoryTextEditLeftMaxBid = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.repositoryItemComboBox7 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
			this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckAddWords = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckLog = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckSkinGray = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckSkinBlack = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckSkinLilian = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckSkinMT = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckSkinCaramel = new DevExpress.XtraBars.BarCheckItem();
			this.barCheckSkinBlue = new DevExpress.XtraBars.BarCheckItem();
			this.barSubItemSkin = new DevExpress.XtraBars.BarSubItem();
			this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup9 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.homeControl1 = new VALNOTRA.Baidu.Medical.UI.Controls.HomeControl();
			this.autoBidControl1 = new VALNOTRA.Baidu.Medical.UI.Controls.AutoBidControl();
			this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
			this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
			this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
			this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxDevice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxOverLimit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxReached)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryTextEditLeftMaxBid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// ribbon
			// 
			this.ribbon.ApplicationButtonText = null;
			this.ribbon.ApplicationIcon = ((System.Drawing.Bitmap)(resources.GetObject("ribbon.ApplicationIcon")));
			this.ribbon.ExpandCollapseItem.Id = 0;
			this.ribbon.ExpandCollapseItem.Name = "";
			this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.ribbon.ExpandCollapseItem,
			this.barButtonAddAccount,
			this.barButtonItem2,
			this.barButtonTry,
			this.barButtonItem4,
			this.barSubItem1,
			this.barButtonSyncAccount,
			this.barButtonRun,
			this.barEditSpeed,
			this.barSubItemBidRegion,
			this.barEditDevice,
			this.barEditLeftRank,
			this.barEditOverLimit,
			this.barEditReached,
			this.barButtonForbidWords,
			this.barButtonWebsite,
			this.barButtonTimer,
			this.barStaticItem2,
			this.barButtonGroup,
			this.barButtonHelpAccount,
			this.barButtonGlobalSetting,
			this.barStaticVersion,
			this.barEditTaskProgress,
			this.barEditLeftMaxBid,
			this.barEditIsReview});
			this.ribbon.Location = new System.Drawing.Point(0, 0);
			this.ribbon.MaxItemId = 42;
			this.ribbon.MdiMergeStyle = DevExpress.XtraBars.Ribbon.RibbonMdiMergeStyle.Always;
			this.ribbon.Name = "ribbon";
			this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
			this.ribbonPageHome,
			this.ribbonPageAutoBid});
			this.ribbon.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemColorEdit1,
			this.repositoryItemDateEdit1,
			this.repositoryItemButtonEdit1,
			this.repositoryItemButtonEdit2,
			this.repositoryItemTextEdit1,
			this.repositoryComboBoxSpeed,
			this.repositoryComboBoxDevice,
			this.repositoryComboBoxLeft,
			this.repositoryComboBoxOverLimit,
			this.repositoryComboBoxReached,
			this.repositoryTextEditLeftMaxBid,
			this.repositoryItemCheckEdit1,
			this.repositoryItemComboBox7,
			this.repositoryItemProgressBar1,
			this.repositoryItemTextEdit2});
			this.ribbon.SelectedPage = this.ribbonPageHome;
			this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
			this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.True;
			this.ribbon.ShowToolbarCustomizeItem = false;
			this.ribbon.Size = new System.Drawing.Size(1018, 151);
			this.ribbon.StatusBar = this.ribbonStatusBar;
			this.ribbon.Toolbar.ShowCustomizeItem = false;
			this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbon_ShowCustomizationMenu);
			this.ribbon.SelectedPageChanging += new DevExpress.XtraBars.Ribbon.RibbonPageChangingEventHandler(this.ribbon_SelectedPageChanging);
			this.ribbon.SelectedPageChanged += new System.EventHandler(this.ribbon_SelectedPageChanged);
			this.ribbon.Paint += new System.Windows.Forms.PaintEventHandler(this.ribbon_Paint);
			// 
			// barButtonAddAccount
			// 
			this.barButtonAddAccount.Caption = "添加账户";
			this.barButtonAddAccount.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonAddAccount.Glyph")));
			this.barButtonAddAccount.Id = 1;
			this.barButtonAddAccount.Name = "barButtonAddAccount";
			this.barButtonAddAccount.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.barButtonAddAccount.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAddAccount_ItemClick);
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Caption = "帮助文档";
			this.barButtonItem2.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Helper_Docs_32;
			this.barButtonItem2.Id = 2;
			this.barButtonItem2.Name = "barButtonItem2";
			this.barButtonItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.barButtonItem2.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// barButtonTry
			// 
			this.barButtonTry.Caption = "试用软件";
			this.barButtonTry.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Trial_32;
			this.barButtonTry.Id = 3;
			this.barButtonTry.Name = "barButtonTry";
			this.barButtonTry.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.barButtonTry.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTry_ItemClick);
			// 
			// barButtonItem4
			// 
			this.barButtonItem4.Caption = "问题反馈";
			this.barButtonItem4.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Feedback_32;
			this.barButtonItem4.Id = 4;
			this.barButtonItem4.Name = "barButtonItem4";
			this.barButtonItem4.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonFeedback_ItemClick);
			// 
			// barSubItem1
			// 
			this.barSubItem1.Caption = "皮肤";
			this.barSubItem1.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.skin_colors_32;
			this.barSubItem1.Id = 10;
			this.barSubItem1.Name = "barSubItem1";
			this.barSubItem1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			// 
			// barButtonSyncAccount
			// 
			this.barButtonSyncAccount.Caption = "同步账户";
			this.barButtonSyncAccount.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.AccountDownload_32;
			this.barButtonSyncAccount.Id = 11;
			this.barButtonSyncAccount.Name = "barButtonSyncAccount";
			this.barButtonSyncAccount.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.barButtonSyncAccount.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSyncAccount_ItemClick);
			// 
			// barButtonRun
			// 
			this.barButtonRun.Caption = "开始调词";
			this.barButtonRun.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Run_32;
			this.barButtonRun.Id = 12;
			this.barButtonRun.Name = "barButtonRun";
			this.barButtonRun.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.barButtonRun.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRun_ItemClick);
			// 
			// barEditSpeed
			// 
			this.barEditSpeed.Caption = " 调词速度";
			this.barEditSpeed.Edit = this.repositoryComboBoxSpeed;
			this.barEditSpeed.Id = 17;
			this.barEditSpeed.Name = "barEditSpeed";
			this.barEditSpeed.Width = 70;
			// 
			// repositoryComboBoxSpeed
			// 
			this.repositoryComboBoxSpeed.AutoHeight = false;
			this.repositoryComboBoxSpeed.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryComboBoxSpeed.Name = "repositoryComboBoxSpeed";
			// 
			// barSubItemBidRegion
			// 
			this.barSubItemBidRegion.Caption = "调价地域：当前地域";
			this.barSubItemBidRegion.Id = 18;
			this.barSubItemBidRegion.Name = "barSubItemBidRegion";
			this.barSubItemBidRegion.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
			this.barSubItemBidRegion.SmallWithTextWidth = 137;
			// 
			// barEditDevice
			// 
			this.barEditDevice.Caption = " 调词设备";
			this.barEditDevice.Edit = this.repositoryComboBoxDevice;
			this.barEditDevice.Id = 19;
			this.barEditDevice.Name = "barEditDevice";
			this.barEditDevice.Width = 70;
			// 
			// repositoryComboBoxDevice
			// 
			this.repositoryComboBoxDevice.AutoHeight = false;
			this.repositoryComboBoxDevice.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryComboBoxDevice.Name = "repositoryComboBoxDevice";
			// 
			// barEditLeftRank
			// 
			this.barEditLeftRank.Caption = "排      名";
			this.barEditLeftRank.Edit = this.repositoryComboBoxLeft;
			this.barEditLeftRank.Id = 21;
			this.barEditLeftRank.Name = "barEditLeftRank";
			this.barEditLeftRank.Width = 70;
			// 
			// repositoryComboBoxLeft
			// 
			this.repositoryComboBoxLeft.AutoHeight = false;
			this.repositoryComboBoxLeft.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryComboBoxLeft.Name = "repositoryComboBoxLeft";
			// 
			// barEditOverLimit
			// 
			this.barEditOverLimit.Caption = "超过限价";
			this.barEditOverLimit.Edit = this.repositoryComboBoxOverLimit;
			this.barEditOverLimit.Id = 22;
			this.barEditOverLimit.Name = "barEditOverLimit";
			this.barEditOverLimit.Width = 70;
			// 
			// repositoryComboBoxOverLimit
			// 
			this.repositoryComboBoxOverLimit.AutoHeight = false;
			this.repositoryComboBoxOverLimit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryComboBoxOverLimit.Name = "repositoryComboBoxOverLimit";
			// 
			// barEditReached
			// 
			this.barEditReached.Caption = "已达排名";
			this.barEditReached.Edit = this.repositoryComboBoxReached;
			this.barEditReached.Id = 23;
			this.barEditReached.Name = "barEditReached";
			this.barEditReached.Width = 70;
			// 
			// repositoryComboBoxReached
			// 
			this.repositoryComboBoxReached.AutoHeight = false;
			this.repositoryComboBoxReached.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryComboBoxReached.Name = "repositoryComboBoxReached";
			// 
			// barButtonForbidWords
			// 
			this.barButtonForbidWords.Caption = "禁止关键词";
			this.barButtonForbidWords.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Task_WordsStop_16;
			this.barButtonForbidWords.Id = 30;
			this.barButtonForbidWords.Name = "barButtonForbidWords";
			this.barButtonForbidWords.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonForbidWords_ItemClick);
			// 
			// barButtonWebsite
			// 
			this.barButtonWebsite.Caption = "医院名设置";
			this.barButtonWebsite.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Task_Timer_16;
			this.barButtonWebsite.Id = 31;
			this.barButtonWebsite.Name = "barButtonWebsite";
			this.barButtonWebsite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonWebsite_ItemClick);
			// 
			// barButtonTimer
			// 
			this.barButtonTimer.Caption = "定时设置";
			this.barButtonTimer.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Account_WebSiteEdit_16;
			this.barButtonTimer.Id = 32;
			this.barButtonTimer.Name = "barButtonTimer";
			this.barButtonTimer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTimer_ItemClick);
			// 
			// barStaticItem2
			// 
			this.barStaticItem2.Id = 34;
			this.barStaticItem2.Name = "barStaticItem2";
			this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barButtonGroup
			// 
			this.barButtonGroup.Caption = "集团竞价";
			this.barButtonGroup.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Account_Group_16;
			this.barButtonGroup.Id = 35;
			this.barButtonGroup.Name = "barButtonGroup";
			this.barButtonGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonGroup_ItemClick);
			// 
			// barButtonHelpAccount
			// 
			this.barButtonHelpAccount.Caption = "加速账户";
			this.barButtonHelpAccount.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Global_Accelerate_16;
			this.barButtonHelpAccount.Id = 37;
			this.barButtonHelpAccount.Name = "barButtonHelpAccount";
			this.barButtonHelpAccount.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonHelpAccount_ItemClick);
			// 
			// barButtonGlobalSetting
			// 
			this.barButtonGlobalSetting.Caption = "常用设置";
			this.barButtonGlobalSetting.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.Global_Settings_16;
			this.barButtonGlobalSetting.Id = 38;
			this.barButtonGlobalSetting.Name = "barButtonGlobalSetting";
			this.barButtonGlobalSetting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonGlobalSetting_ItemClick);
			// 
			// barStaticVersion
			// 
			this.barStaticVersion.Caption = "版本 0.0.0.0";
			this.barStaticVersion.Id = 39;
			this.barStaticVersion.Name = "barStaticVersion";
			this.barStaticVersion.TextAlignment = System.Drawing.StringAlignment.Near;
			// 
			// barEditTaskProgress
			// 
			this.barEditTaskProgress.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.barEditTaskProgress.Caption = "调词进度 0/0";
			this.barEditTaskProgress.Edit = this.repositoryItemProgressBar1;
			this.barEditTaskProgress.Id = 40;
			this.barEditTaskProgress.Name = "barEditTaskProgress";
			// 
			// repositoryItemProgressBar1
			// 
			this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
			// 
			// barEditLeftMaxBid
			// 
			this.barEditLeftMaxBid.Caption = "限       价";
			this.barEditLeftMaxBid.Edit = this.repositoryItemTextEdit2;
			this.barEditLeftMaxBid.Id = 41;
			this.barEditLeftMaxBid.Name = "barEditLeftMaxBid";
			// 
			// repositoryItemTextEdit2
			// 
			this.repositoryItemTextEdit2.AutoHeight = false;
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			// 
			// ribbonPageHome
			// 
			this.ribbonPageHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.ribbonPageGroup1,
			this.ribbonPageGroup2,
			this.ribbonPageGroup3});
			this.ribbonPageHome.Name = "ribbonPageHome";
			this.ribbonPageHome.Text = "首页";
			// 
			// ribbonPageGroup1
			// 
			this.ribbonPageGroup1.ItemLinks.Add(this.barButtonAddAccount);
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.ribbonPageGroup1.Text = "账户管理";
			// 
			// ribbonPageGroup2
			// 
			this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem2);
			this.ribbonPageGroup2.ItemLinks.Add(this.barButtonTry);
			this.ribbonPageGroup2.ItemLinks.Add(this.barButtonItem4);
			this.ribbonPageGroup2.Name = "ribbonPageGroup2";
			this.ribbonPageGroup2.ShowCaptionButton = false;
			this.ribbonPageGroup2.Text = "使用购买";
			// 
			// ribbonPageGroup3
			// 
			this.ribbonPageGroup3.ItemLinks.Add(this.barSubItemSkin);
			this.ribbonPageGroup3.Name = "ribbonPageGroup3";
			this.ribbonPageGroup3.ShowCaptionButton = false;
			this.ribbonPageGroup3.Text = "外观设置";
			// 
			// ribbonPageAutoBid
			// 
			this.ribbonPageAutoBid.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.ribbonPageGroup4,
			this.ribbonPageGroup5,
			this.ribbonPageGroup6,
			this.ribbonPageGroup7,
			this.ribbonPageGroup8});
			this.ribbonPageAutoBid.Name = "ribbonPageAutoBid";
			this.ribbonPageAutoBid.Text = "竞价";
			// 
			// ribbonPageGroup4
			// 
			this.ribbonPageGroup4.ItemLinks.Add(this.barButtonSyncAccount);
			this.ribbonPageGroup4.ItemLinks.Add(this.barButtonRun);
			this.ribbonPageGroup4.Name = "ribbonPageGroup4";
			this.ribbonPageGroup4.ShowCaptionButton = false;
			this.ribbonPageGroup4.Text = "调词功能";
			// 
			// ribbonPageGroup5
			// 
			this.ribbonPageGroup5.ItemLinks.Add(this.barEditSpeed);
			this.ribbonPageGroup5.ItemLinks.Add(this.barSubItemBidRegion);
			this.ribbonPageGroup5.ItemLinks.Add(this.barEditDevice);
			this.ribbonPageGroup5.Name = "ribbonPageGroup5";
			this.ribbonPageGroup5.ShowCaptionButton = false;
			this.ribbonPageGroup5.Text = "调词设置";
			// 
			// ribbonPageGroup6
			// 
			this.ribbonPageGroup6.ItemLinks.Add(this.barEditLeftRank);
			this.ribbonPageGroup6.ItemLinks.Add(this.barEditOverLimit);
			this.ribbonPageGroup6.ItemLinks.Add(this.barEditReached);
			this.ribbonPageGroup6.ItemLinks.Add(this.barEditLeftMaxBid);
			this.ribbonPageGroup6.ItemLinks.Add(this.barEditIsReview);
			this.ribbonPageGroup6.ItemLinks.Add(this.barStaticItem2);
			this.ribbonPageGroup6.Name = "ribbonPageGroup6";
			this.ribbonPageGroup6.ShowCaptionButton = false;
			this.ribbonPageGroup6.Text = "排位设置";
			// 
			// barEditIsReview
			// 
			this.barEditIsReview.Caption = " 是否复查";
			this.barEditIsReview.Edit = this.repositoryItemCheckEdit1;
			this.barEditIsReview.Id = 23;
			this.barEditIsReview.Name = "barEditIsReview";
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// ribbonPageGroup7
			// 
			this.ribbonPageGroup7.ItemLinks.Add(this.barButtonForbidWords);
			this.ribbonPageGroup7.ItemLinks.Add(this.barButtonWebsite);
			this.ribbonPageGroup7.ItemLinks.Add(this.barButtonTimer);
			this.ribbonPageGroup7.Name = "ribbonPageGroup7";
			this.ribbonPageGroup7.ShowCaptionButton = false;
			this.ribbonPageGroup7.Text = "竞价设置";
			// 
			// ribbonPageGroup8
			// 
			this.ribbonPageGroup8.ItemLinks.Add(this.barButtonGroup);
			this.ribbonPageGroup8.ItemLinks.Add(this.barButtonHelpAccount);
			this.ribbonPageGroup8.ItemLinks.Add(this.barButtonGlobalSetting);
			this.ribbonPageGroup8.Name = "ribbonPageGroup8";
			this.ribbonPageGroup8.ShowCaptionButton = false;
			this.ribbonPageGroup8.Text = "全局设置";
			// 
			// repositoryItemColorEdit1
			// 
			this.repositoryItemColorEdit1.AutoHeight = false;
			this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
			// 
			// repositoryItemDateEdit1
			// 
			this.repositoryItemDateEdit1.AutoHeight = false;
			this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
			this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			// 
			// repositoryItemButtonEdit1
			// 
			this.repositoryItemButtonEdit1.AutoHeight = false;
			this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			// 
			// repositoryItemButtonEdit2
			// 
			this.repositoryItemButtonEdit2.AutoHeight = false;
			this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// repositoryTextEditLeftMaxBid
			// 
			this.repositoryTextEditLeftMaxBid.AutoHeight = false;
			this.repositoryTextEditLeftMaxBid.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryTextEditLeftMaxBid.Name = "repositoryTextEditLeftMaxBid";
			// 
			// repositoryItemComboBox7
			// 
			this.repositoryItemComboBox7.AutoHeight = false;
			this.repositoryItemComboBox7.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox7.Name = "repositoryItemComboBox7";
			// 
			// ribbonStatusBar
			// 
			this.ribbonStatusBar.ItemLinks.Add(this.barStaticVersion);
			this.ribbonStatusBar.ItemLinks.Add(this.barEditTaskProgress);
			this.ribbonStatusBar.Location = new System.Drawing.Point(0, 625);
			this.ribbonStatusBar.Name = "ribbonStatusBar";
			this.ribbonStatusBar.Ribbon = this.ribbon;
			this.ribbonStatusBar.Size = new System.Drawing.Size(1018, 31);
			// 
			// barCheckItem1
			// 
			this.barCheckItem1.Id = -1;
			this.barCheckItem1.Name = "barCheckItem1";
			// 
			// barCheckAddWords
			// 
			this.barCheckAddWords.Id = -1;
			this.barCheckAddWords.Name = "barCheckAddWords";
			// 
			// barCheckLog
			// 
			this.barCheckLog.Id = -1;
			this.barCheckLog.Name = "barCheckLog";
			// 
			// barCheckSkinGray
			// 
			this.barCheckSkinGray.Caption = "Office 2010 银色";
			this.barCheckSkinGray.Id = -1;
			this.barCheckSkinGray.Name = "barCheckSkinGray";
			this.barCheckSkinGray.Tag = 3;
			// 
			// barCheckSkinBlack
			// 
			this.barCheckSkinBlack.Caption = "Office 2010 黑色";
			this.barCheckSkinBlack.Id = -1;
			this.barCheckSkinBlack.Name = "barCheckSkinBlack";
			this.barCheckSkinBlack.Tag = 2;
			// 
			// barCheckSkinLilian
			// 
			this.barCheckSkinLilian.Caption = "丁香";
			this.barCheckSkinLilian.Id = -1;
			this.barCheckSkinLilian.Name = "barCheckSkinLilian";
			this.barCheckSkinLilian.Tag = 9;
			// 
			// barCheckSkinMT
			// 
			this.barCheckSkinMT.Caption = "Money Twins";
			this.barCheckSkinMT.Id = -1;
			this.barCheckSkinMT.Name = "barCheckSkinMT";
			this.barCheckSkinMT.Tag = 10;
			// 
			// barCheckSkinCaramel
			// 
			this.barCheckSkinCaramel.Caption = "焦糖";
			this.barCheckSkinCaramel.Id = -1;
			this.barCheckSkinCaramel.Name = "barCheckSkinCaramel";
			this.barCheckSkinCaramel.Tag = 8;
			// 
			// barCheckSkinBlue
			// 
			this.barCheckSkinBlue.Caption = "Office 2010 蓝色";
			this.barCheckSkinBlue.Id = -1;
			this.barCheckSkinBlue.Name = "barCheckSkinBlue";
			this.barCheckSkinBlue.Tag = 1;
			// 
			// barSubItemSkin
			// 
			this.barSubItemSkin.Caption = "皮肤";
			this.barSubItemSkin.Glyph = global::VALNOTRA.Baidu.Medical.UI.Properties.Resources.skin_colors_32;
			this.barSubItemSkin.Id = 38;
			this.barSubItemSkin.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.barCheckSkinGray),
			new DevExpress.XtraBars.LinkPersistInfo(this.barCheckSkinBlack),
			new DevExpress.XtraBars.LinkPersistInfo(this.barCheckSkinLilian),
			new DevExpress.XtraBars.LinkPersistInfo(this.barCheckSkinMT),
			new DevExpress.XtraBars.LinkPersistInfo(this.barCheckSkinCaramel),
			new DevExpress.XtraBars.LinkPersistInfo(this.barCheckSkinBlue)});
			this.barSubItemSkin.Name = "barSubItemSkin";
			this.barSubItemSkin.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			// 
			// ribbonPage1
			// 
			this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
			this.ribbonPageGroup9});
			this.ribbonPage1.Name = "ribbonPage1";
			this.ribbonPage1.Text = "ribbonPage1";
			// 
			// ribbonPageGroup9
			// 
			this.ribbonPageGroup9.Name = "ribbonPageGroup9";
			this.ribbonPageGroup9.Text = "ribbonPageGroup1";
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.homeControl1);
			this.panelControl1.Controls.Add(this.autoBidControl1);
			this.panelControl1.Controls.Add(this.barDockControl1);
			this.panelControl1.Controls.Add(this.barDockControl2);
			this.panelControl1.Controls.Add(this.barDockControl3);
			this.panelControl1.Controls.Add(this.barDockControl4);
			this.panelControl1.Controls.Add(this.barDockControlLeft);
			this.panelControl1.Controls.Add(this.barDockControlRight);
			this.panelControl1.Controls.Add(this.barDockControlBottom);
			this.panelControl1.Controls.Add(this.barDockControlTop);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(0, 151);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(1018, 474);
			this.panelControl1.TabIndex = 14;
			// 
			// homeControl1
			// 
			this.homeControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.homeControl1.Location = new System.Drawing.Point(0, 0);
			this.homeControl1.Name = "homeControl1";
			this.homeControl1.Size = new System.Drawing.Size(1018, 474);
			this.homeControl1.TabIndex = 12;
			// 
			// autoBidControl1
			// 
			this.autoBidControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoBidControl1.Location = new System.Drawing.Point(0, 0);
			this.autoBidControl1.MinimumSize = new System.Drawing.Size(920, 500);
			this.autoBidControl1.Name = "autoBidControl1";
			this.autoBidControl1.Size = new System.Drawing.Size(1018, 500);
			this.autoBidControl1.TabIndex = 13;
			this.autoBidControl1.Visible = false;
			this.autoBidControl1.TaskTreeSelectedChanged += new System.Action<VALNOTRA.Internal.Common.TaskModel.CustomTaskNode>(this.autoBidControl1_TaskTreeSelectedChanged);
			this.autoBidControl1.AutoBidTaskStatusChanged += new System.Action<VALNOTRA.Internal.Common.TaskModel.AutoBidTask>(this.autoBidControl1_AutoBidTaskStatusChanged);
			this.autoBidControl1.TaskProgressChanged += new System.Action<VALNOTRA.Internal.Common.TaskModel.AutoBidTask, int, int>(this.autoBidControl1_TaskProgressChanged);
			// 
			// barDockControl1
			// 
			this.barDockControl1.CausesValidation = false;
			this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControl1.Location = new System.Drawing.Point(0, 0);
			this.barDockControl1.Size = new System.Drawing.Size(1018, 0);
			// 
			// barDockControl2
			// 
			this.barDockControl2.CausesValidation = false;
			this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControl2.Location = new System.Drawing.Point(0, 474);
			this.barDockControl2.Size = new System.Drawing.Size(1018, 0);
			// 
			// barDockControl3
			// 
			this.barDockControl3.CausesValidation = false;
			this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControl3.Location = new System.Drawing.Point(0, 0);
			this.barDockControl3.Size = new System.Drawing.Size(0, 474);
			// 
			// barDockControl4
			// 
			this.barDockControl4.CausesValidation = false;
			this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControl4.Location = new System.Drawing.Point(1018, 0);
			this.barDockControl4.Size = new System.Drawing.Size(0, 474);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 474);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(1018, 0);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 474);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 474);
			this.barDockControlBottom.Size = new System.Drawing.Size(1018, 0);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(1018, 0);
			// 
			// barManager1
			// 
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.MaxItemId = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1018, 656);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.ribbonStatusBar);
			this.Controls.Add(this.ribbon);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 500);
			this.Name = "MainForm";
			this.Ribbon = this.ribbon;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.StatusBar = this.ribbonStatusBar;
			this.Text = "云帆健康竞价助手";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxDevice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxOverLimit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryComboBoxReached)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryTextEditLeftMaxBid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
