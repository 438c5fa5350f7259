/*
 * Main ribbon window that runs a startup check, enforces a trial period, and then shows a
 * navigation tree of accounts and projects beside a tab area of reports. The constructor hooks
 * global error reporting, builds the controls and applies the saved skin. It then shows a modal
 * checking dialog that loads and validates accounts; if that dialog reports an update is needed,
 * the updater process is started and this process exits. OnLoad wires cache events so account and
 * project adds or removes update the navigation tree, and focus changes in the tree refresh the
 * report tabs and the ribbon's project buttons. Project add, edit and delete run their storage
 * calls through AsyncMaskRunner with a progress message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.Utils;

using VALNOTRA.Report.BLL.InterfaceImple;
using VALNOTRA.Report.Common;
using VALNOTRA.Common;
using VALNOTRA.Report.Launch;
using System.Diagnostics;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.BLL;
using VALNOTRA.Report.UI.Control;
using VALNOTRA.Report.UI.Control.Navigation;
using VALNOTRA.Report.UI.Control.Project;
using System.Linq;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Permission;
using VALNOTRATools.Permission;

namespace VALNOTRA.Report.UI
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.BarButtonItem barButtonAccount;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.BarSubItem barSubItemSkin;
        private DevExpress.XtraBars.BarStaticItem barStaticVersion;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.BarButtonItem barButtonTrial;
        private DevExpress.XtraBars.BarButtonItem barButtonFeedback;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlReport;
        private VALNOTRA.Report.UI.Control.Navigation.VALNOTRANavigationControl valnotraNavigationControl;
        private DevExpress.XtraBars.BarButtonItem barButtonProjectAdd;
        private DevExpress.XtraBars.BarButtonItem barButtonProjectDel;
        private DevExpress.XtraBars.BarButtonItem barButtonProjectEdit;
        private DevExpress.XtraBars.BarButtonItem barButtonSetting;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;

        /// <summary>
        /// Set by CheckUpdate from the thread's current synchronization context after the checking
        /// dialog closes.
        /// </summary>
        SynchronizationContext context;
        /// <summary>
        /// Created in LaunchApplication and read by CheckUpdate, so CheckUpdate must only run after
        /// LaunchApplication has built it.
        /// </summary>
        CheckingForm wellcomeForm = null;

        /// <summary>
        /// Left null when the configured update URL cannot be parsed; the null is still handed to
        /// the checking dialog.
        /// </summary>
        Uri updateUri;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on the explicit dispose path, not when called
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon with its four groups, the version status bar, and a split view with
        /// the navigation control on the left and the report tab control on the right. The settings
        /// group is created hidden and its button has no click handler, and the add-project button
        /// is wired to barButtonItem1_ItemClick. BeginInit/EndInit and SuspendLayout/ResumeLayout
        /// bracket the setup so sizes and docking are computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonAccount = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemSkin = new DevExpress.XtraBars.BarSubItem();
            this.barStaticVersion = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonTrial = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonFeedback = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonProjectAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonProjectDel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonProjectEdit = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSetting = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.valnotraNavigationControl = new VALNOTRA.Report.UI.Control.Navigation.VALNOTRANavigationControl();
            this.xtraTabControlReport = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.navBarControl1.SuspendLayout();
            this.navBarGroupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlReport)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonText = null;
            this.ribbon.ApplicationIcon = VALNOTRA.Report.UI.Properties.Resources.Logo_481;
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.ExpandCollapseItem.Name = "";
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbon.ExpandCollapseItem,
            this.barButtonAccount,
            this.barSubItemSkin,
            this.barStaticVersion,
            this.barButtonTrial,
            this.barButtonFeedback,
            this.barButtonProjectAdd,
            this.barButtonProjectDel,
            this.barButtonProjectEdit,
            this.barButtonSetting});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 15;
            this.ribbon.MdiMergeStyle = DevExpress.XtraBars.Ribbon.RibbonMdiMergeStyle.Always;
            this.ribbon.Name = "ribbon";
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbon.SelectedPage = this.ribbonPage1;
            this.ribbon.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbon.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(912, 151);
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbon_ShowCustomizationMenu);
            this.ribbon.Paint += new System.Windows.Forms.PaintEventHandler(this.ribbon_Paint);
            // 
            // barButtonAccount
            // 
            this.barButtonAccount.Caption = "账户管理";
            this.barButtonAccount.Glyph = VALNOTRA.Report.UI.Properties.Resources.ObjectAccount_32;
            this.barButtonAccount.Id = 1;
            this.barButtonAccount.Name = "barButtonAccount";
            this.barButtonAccount.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonAccount.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAccount_ItemClick);
            // 
            // barSubItemSkin
            // 
            this.barSubItemSkin.Caption = "皮肤设置";
            this.barSubItemSkin.Glyph = VALNOTRA.Report.UI.Properties.Resources.skin_colors_32;
            this.barSubItemSkin.Id = 3;
            this.barSubItemSkin.Name = "barSubItemSkin";
            this.barSubItemSkin.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barStaticVersion
            // 
            this.barStaticVersion.Caption = "软件版本";
            this.barStaticVersion.Id = 4;
            this.barStaticVersion.Name = "barStaticVersion";
            this.barStaticVersion.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonTrial
            // 
            this.barButtonTrial.Caption = "试用授权";
            this.barButtonTrial.Glyph = VALNOTRA.Report.UI.Properties.Resources.Trial_32;
            this.barButtonTrial.Id = 8;
            this.barButtonTrial.Name = "barButtonTrial";
            this.barButtonTrial.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonTrial.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTrial_ItemClick);
            // 
            // barButtonFeedback
            // 
            this.barButtonFeedback.Caption = "问题反馈";
            this.barButtonFeedback.Glyph = VALNOTRA.Report.UI.Properties.Resources.Feedback_32;
            this.barButtonFeedback.Id = 9;
            this.barButtonFeedback.Name = "barButtonFeedback";
            this.barButtonFeedback.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonFeedback.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonFeedback_ItemClick);
            // 
            // barButtonProjectAdd
            // 
            this.barButtonProjectAdd.Caption = "添加项目";
            this.barButtonProjectAdd.Id = 11;
            this.barButtonProjectAdd.LargeGlyph = VALNOTRA.Report.UI.Properties.Resources.Project_Add_32;
            this.barButtonProjectAdd.Name = "barButtonProjectAdd";
            this.barButtonProjectAdd.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonProjectAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // barButtonProjectDel
            // 
            this.barButtonProjectDel.Caption = "删除项目";
            this.barButtonProjectDel.Id = 12;
            this.barButtonProjectDel.LargeGlyph = VALNOTRA.Report.UI.Properties.Resources.Project_Remove_32;
            this.barButtonProjectDel.Name = "barButtonProjectDel";
            this.barButtonProjectDel.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonProjectDel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonProjectDel_ItemClick);
            // 
            // barButtonProjectEdit
            // 
            this.barButtonProjectEdit.Caption = "编辑项目";
            this.barButtonProjectEdit.Id = 13;
            this.barButtonProjectEdit.LargeGlyph = VALNOTRA.Report.UI.Properties.Resources.Project_Edit_32;
            this.barButtonProjectEdit.Name = "barButtonProjectEdit";
            this.barButtonProjectEdit.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.barButtonProjectEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonProjectEdit_ItemClick);
            // 
            // barButtonSetting
            // 
            this.barButtonSetting.Caption = "设置";
            this.barButtonSetting.Glyph = VALNOTRA.Report.UI.Properties.Resources.Settings_32;
            this.barButtonSetting.Id = 14;
            this.barButtonSetting.Name = "barButtonSetting";
            this.barButtonSetting.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup3,
            this.ribbonPageGroup2,
            this.ribbonPageGroup4});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "首页";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonAccount);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "数据项目";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonProjectAdd);
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonProjectDel);
            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonProjectEdit);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "项目管理";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonTrial);
            this.ribbonPageGroup2.ItemLinks.Add(this.barButtonFeedback);
            this.ribbonPageGroup2.ItemLinks.Add(this.barSubItemSkin);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "软件";
            // 
            // ribbonPageGroup4
            // 
            this.ribbonPageGroup4.ItemLinks.Add(this.barButtonSetting);
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "设置";
            this.ribbonPageGroup4.Visible = false;
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticVersion);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 546);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            this.ribbonStatusBar.Size = new System.Drawing.Size(912, 31);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 151);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.navBarControl1);
            this.splitContainerControl1.Panel1.MinSize = 50;
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControlReport);
            this.splitContainerControl1.Panel2.MinSize = 600;
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(912, 395);
            this.splitContainerControl1.SplitterPosition = 251;
            this.splitContainerControl1.TabIndex = 2;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.AnimationFramesCount = 1;
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 220;
            this.navBarControl1.OptionsNavPane.ShowOverflowButton = false;
            this.navBarControl1.OptionsNavPane.ShowOverflowPanel = false;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navBarControl1.Size = new System.Drawing.Size(251, 395);
            this.navBarControl1.SkinExplorerBarViewScrollStyle = DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle.ScrollBar;
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "navBarControl1";
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "数据项目";
            this.navBarGroup1.ControlContainer = this.navBarGroupControlContainer1;
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupClientHeight = 354;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Controls.Add(this.valnotraNavigationControl);
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            this.navBarGroupControlContainer1.Size = new System.Drawing.Size(251, 355);
            this.navBarGroupControlContainer1.TabIndex = 0;
            // 
            // valnotraNavigationControl
            // 
            this.valnotraNavigationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valnotraNavigationControl.Location = new System.Drawing.Point(0, 0);
            this.valnotraNavigationControl.Name = "valnotraNavigationControl";
            this.valnotraNavigationControl.Size = new System.Drawing.Size(251, 355);
            this.valnotraNavigationControl.TabIndex = 0;
            // 
            // xtraTabControlReport
            // 
            this.xtraTabControlReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControlReport.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControlReport.Name = "xtraTabControlReport";
            this.xtraTabControlReport.Size = new System.Drawing.Size(656, 395);
            this.xtraTabControlReport.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(912, 577);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 450);
            this.Name = "MainForm";
            this.Ribbon = this.ribbon;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "爱玛威数据大师";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.navBarGroupControlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlReport)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 主窗体
        /// </summary>
        public MainForm()
        {
            // Registered first so any code that reaches the main form through CommonCenter during
            // construction already finds it.
            CommonCenter.AppMainForm = this;

            // Hooked before InitializeComponent so exceptions thrown while building the controls
            // or during the startup check are logged and reported.
            InitializeErrorFeedback();
            InitializeComponent();

            // Must follow InitializeComponent because it fills barSubItemSkin, which only exists
            // after the designer code has run.
            InitializeSkin();

            // Runs the blocking startup dialog inside the constructor, before the window is shown;
            // when an update is needed it never returns.
            LaunchApplication();
        }

        /// <summary>
        /// 启动检查：加载数据并检查更新
        /// </summary>
        private void LaunchApplication()
        {
            // Parsed first because the checking dialog takes the resulting Uri, which may be null.
            LoadUpdateUrl();

            // Each entry pairs a progress text with an action the dialog runs; the only step here
            // is LoadInitializeData, which fills the account and project caches.
            wellcomeForm = new CheckingForm(updateUri, new Dictionary<string, Action>
            {
                { "正在初始化数据...", new Action(LoadInitializeData) }
            });

            bool isNeedUpdate = CheckUpdate();
            if (isNeedUpdate)
            {
                // The updater is started and the process then exits, so construction never
                // finishes when an update is required.
                StartUpdate();
                KillMyself();
            }
        }

        private bool CheckUpdate()
        {
            CommonCenter.QihuiAppID = "1.0.146.1";
            wellcomeForm.StartPosition = FormStartPosition.CenterScreen;
            // Blocks until the dialog closes; its IsNeedUpdate result is read afterwards.
            wellcomeForm.ShowDialog();

            context = SynchronizationContext.Current;

            return wellcomeForm.IsNeedUpdate;
        }

        private void StartUpdate()
        {
            // Polls until no process with the updater's name is running; Retry checks again, and
            // any other answer ends this application with exit code 0 without starting the
            // updater.
            while (true)
            {
                Process[] processes = Process.GetProcessesByName(LaunchHelper.UpdateExeName);
                if (processes == null || !processes.Any())
                {
                    break;
                }

                DialogResult dr = MessageBox.Show(this, "升级程序 " + LaunchHelper.UpdateExeName + ".exe 正在运行，请升级结束后运行本软件，或关闭升级程序后重试。", "启动失败", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                if (dr != DialogResult.Retry)
                {
                    Environment.Exit(0);
                }
            }

            string updateExePath = Path.Combine(LaunchHelper.AppBaseFolder, LaunchHelper.UpdateExeName + ".exe");
            // The updater receives the update URL and a fixed second token as one argument string
            // separated by a space.
            Process.Start(updateExePath, LaunchHelper.UpdateUrl + " DaldaNo.DataReport");
        }

        private void KillMyself()
        {
            // Uses exit code 1, unlike the code 0 used when the user cancels in StartUpdate or the
            // trial has expired.
            Environment.Exit(1);
        }

        private void LoadUpdateUrl()
        {
            string url = LaunchHelper.UpdateUrl;
            // A null or malformed URL makes the Uri constructor throw; the error is logged and
            // startup continues with no update address.
            try
            {
                updateUri = new Uri(url);
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                updateUri = null;
            }
        }

        private void InitializeErrorFeedback()
        {
            // UI-thread exceptions arrive through Application.ThreadException; exceptions from
            // other threads reach AppDomain.UnhandledException, after which the process still
            // terminates.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            SystemError(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            SystemError(e.ExceptionObject as Exception);
        }

        private void SystemError(Exception ex)
        {
            // Logged before the message box so the record exists even if showing the box fails.
            LogHandlerService.DefaultLogger.WriteLog(ex);

            // Routed through CommonCenter.RunInvokeAction with this form as target because the
            // error may come from a non-UI thread. The format puts the line break ({1}) before the
            // exception text ({0}), so the text sits on its own line under the restart notice.
            CommonCenter.RunInvokeAction(new Action(() =>
            {
                XtraMessageBox.Show(this, string.Format("软件发生系统错误，请重启软件。{1}{0}", ex.Message, Environment.NewLine), "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }), this, false);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The trial lasts 30 days from the recorded first start and the comparison uses <=, so
            // a first start at noon expires exactly at noon 30 days later. Expiry shows a warning
            // and exits with code 0 before base.OnLoad, so no Load handlers run.
            if (CommonCenter.IsTrialMode)
            {
                DateTime? startDate = VALNOTRA.Report.Launch.LaunchHelper.FirstStartAppTime;
                if (startDate != null && startDate.HasValue)
                {
                    if (startDate.Value.AddDays(30) <= DateTime.Now)
                    {
                        MessageBox.Show(this, "你的软件已经过了试用期限，并停止使用，请联系软件管理人员处理。", "软件过期", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        Environment.Exit(0);
                        return;
                    }
                }

                // On the first trial run the current time is stored as the trial start; later runs
                // keep the stored value.
                if (startDate == null || !startDate.HasValue)
                {
                    VALNOTRA.Report.Launch.LaunchHelper.FirstStartAppTime = DateTime.Now;
                }
            }


            // base.OnLoad raises the Load event only after the trial check has passed.
            base.OnLoad(e);

            //通过配置文件获取初始化数据
            InitializeData();
            //初始化界面
            InitializeControl();

            // Called last, after the handlers in InitializeControl are attached.
            valnotraNavigationControl.RefreshControl();
        }

        private void InitializeSkin()
        {
            // The saved index selects a skin by position in CommonCenter.DicDevSkins; 6 is used
            // when nothing is saved.
            int index = CustomConfig.Instance.Get<int>("VALNOTRADataReport_DefaultSkinSettingIndex", 6);

            // An out-of-range value falls back to 6, for example a negative number, or a saved 40
            // when the dictionary holds 20 skins.
            if (index < 0 || index >= CommonCenter.DicDevSkins.Count())
            {
                index = 6;
            }

            UserLookAndFeel.Default.SkinName = CommonCenter.DicDevSkins.Keys.ToArray()[index];

            // One check item per skin, in dictionary order; Tag holds the position so
            // linkItem_ItemClick can map a click back to the same key, and only the item at the
            // applied index starts checked.
            for (int cont = 0; cont < CommonCenter.DicDevSkins.Keys.Count; cont++)
            {
                BarCheckItem temp = new BarCheckItem();
                temp.ItemClick += new ItemClickEventHandler(this.linkItem_ItemClick);
                temp.Tag = cont;
                temp.Caption = CommonCenter.DicDevSkins.Values.ToArray()[cont];
                barSubItemSkin.ItemLinks.Add(temp);

                if (cont == index)
                {
                    temp.Checked = true;
                }
            }

        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeControl()
        {
            XtraStringLocalizerService.Default.Activate();
            barStaticVersion.Caption = CommonCenter.GetVersionText(4);

            // Hands the tab control to ReportControlManager, which RefreshTabControl and Close
            // later act on.
            ReportControlManager.Default.ActiveManager(xtraTabControlReport);

            // These subscriptions happen in OnLoad, after the constructor's startup load has
            // already reset the caches; from here on, account and project changes in the cache are
            // mirrored into the navigation tree.
            CacheManager.AfterValidAccountAdd += new Action<VALNOTRAAccountBase>(AccountCacheManager_AfterValidAccountAdd);
            CacheManager.AfterValidAccountRemove += new Action<VALNOTRAAccountBase>(AccountCacheManager_AfterValidAccountRemove);
            CacheManager.BeforeValidAccountRemove += new Action<AccountChangedCancelEventArgs>(AccountCacheManager_BeforeValidAccountRemove);

            CacheManager.AfterProjectAdd += new Action<DataProject>(CacheManager_AfterProjectAdd);
            CacheManager.AfterProjectRemove += new Action<DataProject>(CacheManager_AfterProjectRemove);

            // Focus changes drive both the ribbon button states and the report tabs.
            this.valnotraNavigationControl.FocusedNodeChanged += new Action<NavigationNode>(valnotraNavigationControl_FocusedNodeChanged);
        }

        private void RefreshProjectOp(NavigationNode node)
        {
            // Adding needs any focused node; deleting and editing need a focused node that is not
            // an account, so a null focus disables all three.
            this.barButtonProjectAdd.Enabled = (node != null);
            this.barButtonProjectDel.Enabled = (node != null && node.Type != NodeType.Account);
            this.barButtonProjectEdit.Enabled = (node != null && node.Type != NodeType.Account);
        }

        void CacheManager_AfterProjectRemove(DataProject obj)
        {
            // A new NavigationNode is built around the removed project and passed to the
            // navigation control, rather than a node the control already holds.
            valnotraNavigationControl.RemoveNavigationNode(new NavigationNode(obj));
        }

        void CacheManager_AfterProjectAdd(DataProject obj)
        {
            valnotraNavigationControl.AddNavigationObject(new NavigationNode(obj));
        }

        void valnotraNavigationControl_FocusedNodeChanged(NavigationNode node)
        {
            RefreshProjectOp(node);

            // A null node is passed on as is; RefreshProjectOp has already disabled every project
            // button in that case.
            ReportLoadCondition loadCondition = new ReportLoadCondition
            {
                CurrentNode = node,
                IsForceRefresh = false
            };

            ReportControlManager.Default.RefreshTabControl(loadCondition);
        }

        #region 账户缓存操作相关

        /// <summary>
        /// Subscribed to the before-remove event but empty, so no account removal is cancelled
        /// here.
        /// </summary>
        void AccountCacheManager_BeforeValidAccountRemove(AccountChangedCancelEventArgs obj)
        {

        }

        void AccountCacheManager_AfterValidAccountRemove(VALNOTRAAccountBase obj)
        {
            valnotraNavigationControl.RemoveNavigationNode(new NavigationNode(obj));
        }

        void AccountCacheManager_AfterValidAccountAdd(VALNOTRAAccountBase obj)
        {
            valnotraNavigationControl.AddNavigationObject(new NavigationNode(obj));
        }



        #endregion

        /// <summary>
        /// 事件：当菜单单击时
        /// </summary>
        void linkItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Unchecks every other skin item so only one stays checked; every link in this menu is
            // a BarCheckItem added by InitializeSkin.
            foreach (BarItemLink link in this.barSubItemSkin.ItemLinks)
            {
                BarCheckItem item = link.Item as BarCheckItem;
                if (item != (e.Item as BarCheckItem))
                {
                    item.Checked = false;
                }
            }

            // The Tag set in InitializeSkin is the skin's position, so Tag 3 selects the fourth
            // key of DicDevSkins.
            int selectedSkinIndex = Convert.ToInt32((e.Item as BarCheckItem).Tag);

            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = CommonCenter.DicDevSkins.Keys.ToArray()[selectedSkinIndex];

            // Saved at once so the next start's InitializeSkin applies the same skin.
            CustomConfig.Instance.Set("VALNOTRADataReport_DefaultSkinSettingIndex", selectedSkinIndex);
            CustomConfig.Instance.Save();

            this.Refresh();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitializeData()
        {
            // Calls only InitializeCommonConfig, which has an empty body.
            InitializeCommonConfig();
        }

        /// <summary>
        /// 初始化公共配置节点
        /// </summary>
        private void InitializeCommonConfig()
        {
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadInitializeData()
        {
            // Runs as a step of the checking dialog during construction. Any failure is logged and
            // rethrown as a new exception whose message is an authorization-failure text followed
            // by the original message.
            try
            {
                //账户列表初始化
                List<VALNOTRAAccountBase> accountList = MaterialDataFactory.GetIMaterialBll().GetAllAccount();
                // With no local accounts nothing is validated and neither cache is reset; only the
                // log cleanup runs.
                if (accountList != null && accountList.Any())
                {
                    // In test mode every account is marked not expired without contacting the
                    // permission service.
                    if (LaunchHelper.IsTestMode)
                    {
                        //内测调试模式下密码没进行验证，账户设置为授权自动设置为用
                        foreach (var account in accountList)
                        {
                            account.IsExpired = false;
                        }
                    }
                    else
                    {
                        // Accounts are validated one search engine type at a time, sending all
                        // names of that group in one ValidateAccounts call.
                        var accountGroup = accountList.GroupBy(a => a.SeachEngineType);
                        foreach (var SEGroup in accountGroup)//循环搜索引擎
                        {
                            var remoteAccountList = PermissionConnector.Default.ValidateAccounts(SEGroup.Select(a => a.Name), SEGroup.Key);

                            AccountInfo remoteAccount;
                            foreach (var localAccount in SEGroup)
                            {
                                // Remote results are matched by name ignoring case; an account
                                // missing from the reply, or every account in the group when the
                                // reply is null, gets null dates and a null IsExpired.
                                remoteAccount = remoteAccountList == null ? null : remoteAccountList.ToList().Find(acc => acc.AccountName.Equals(localAccount.Name, StringComparison.InvariantCultureIgnoreCase));
                                if (remoteAccount != null)
                                {
                                    localAccount.AuthorizedDate = remoteAccount.AuthorizedTime;
                                    localAccount.ExpiredDate = remoteAccount.ExpiredTime;
                                    localAccount.IsExpired = remoteAccount.IsExpired;
                                }
                                else
                                {
                                    localAccount.AuthorizedDate = null;
                                    localAccount.ExpiredDate = null;
                                    localAccount.IsExpired = null;
                                }
                            }

                            // Only accounts whose IsExpired is explicitly false count as valid;
                            // null is excluded along with true, and RecordLogin is skipped when
                            // none are left.
                            VALNOTRAAccountBase[] vaildAccountList = SEGroup.Where(acc => acc.IsExpired != null && !acc.IsExpired.Value).ToArray();

                            if (vaildAccountList.Length > 0)
                            {
                                PermissionConnector.Default.RecordLogin(vaildAccountList, SEGroup.Key);
                            }
                        }
                    }

                    //更新360的账户和余额信息
                    foreach (var account in accountList)
                    {
                        // Qihu accounts refresh token, budget and balance when the token was
                        // obtained 8 or more hours ago: a token fetched 9 hours ago is refreshed,
                        // one fetched 2 hours ago is kept.
                        if (account.SeachEngineType == SearchEngineType.Qihu)
                        {
                            QihuAccount qihuAccount = account as QihuAccount;
                            try
                            {
                                if (qihuAccount.AccsessTokenGetTime <= DateTime.Now.AddHours(-8))
                                {
                                    QihuAccount temp = MaterialDataFactory.GetIMaterialBll().GetQihuAccountInfo(account.Name, account.Password, CommonCenter.QihuCode, CommonCenter.QihuSecret);
                                    qihuAccount.AccsessToken = temp.AccsessToken;
                                    qihuAccount.AccsessTokenGetTime = temp.AccsessTokenGetTime;
                                    qihuAccount.Budget = temp.Budget;
                                    qihuAccount.Balance = temp.Balance;
                                    MaterialDataFactory.GetIMaterialBll().SaveAccountInfo(qihuAccount);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed refresh is logged and the loop moves on, so one
                                // account's error does not stop loading the others.
                                LogHandlerService.DefaultLogger.WriteLog(ex);
                            }
                        }
                    }

                    // The account cache gets every local account, expired or not; projects are
                    // loaded and cached afterwards, only on this non-empty path.
                    CacheManager.ResetAccountCache(accountList);

                    //项目列表
                    List<DataProject> projectList = ReportBLL.Default.GetAllProjects();
                    CacheManager.ResetProjectCache(projectList);
                }

                // Log cleanup runs whether or not accounts exist; its own errors are caught
                // inside.
                CleanRedundancyData();
            }
            catch (Exception exc)
            {
                LogHandlerService.DefaultLogger.WriteLog(exc);

                throw new Exception("账户授权验证失败。" + Environment.NewLine + exc.Message);
            }
        }

        private void ribbon_ShowCustomizationMenu(object sender, DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventArgs e)
        {
            // Suppresses the ribbon's right-click customization menu.
            e.ShowCustomizationMenu = false;
        }

        private void CleanRedundancyData()
        {
            try
            {
                //日志文件清理，保留3天
                string temp = string.Empty;
                // The folder path is the local application data path followed directly by the text
                // Log.
                temp = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "Log";

                if (Directory.Exists(temp))
                {
                    DirectoryInfo tDir = new DirectoryInfo(temp);
                    FileInfo[] tFiles = tDir.GetFiles("*.log");
                    foreach (var tFile in tFiles)
                    {
                        // Files created more than three days before now are deleted: one created
                        // four days ago goes, one created two days ago stays.
                        if (tFile.CreationTime < DateTime.Now.AddDays(-3))
                        {
                            tFile.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, such as a file in use, are logged and end the cleanup without failing
                // startup.
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }

        }

        private void barButtonAccount_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opened modally over this window and disposed when it closes.
            using (AccountMangerForm form = new AccountMangerForm())
            {
                form.ShowDialog(this);
            }
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Passing null opens the editor for a new project.
            using (ProjectEditForm form = new ProjectEditForm(null))
            {
                DialogResult dr = form.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在保存数据...";
                    AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                                                                     {
                                                                         // The Id returned by ReportBLL.AddProject is written
                                                                         // onto the form's project before
                                                                         // CacheManager.AddProject is called below.
                                                                         form.Project.Id = ReportBLL.Default.AddProject(form.Project);
                                                                     });

                    // The navigation tree is not updated directly here; the AfterProjectAdd
                    // handler wired in InitializeControl adds nodes for projects the cache
                    // reports.
                    CacheManager.AddProject(form.Project);
                }
            }
        }

        private void barButtonProjectDel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Re-checks the node type although RefreshProjectOp already disables the button for
            // account nodes; deletion acts on CacheManager.CurrentNode, not on a node passed in.
            if (CacheManager.CurrentNode.Type != NodeType.Account)
            {
                DialogResult dr = XtraMessageBox.Show(this, string.Format("您确定删除项目“{0}”吗？", CacheManager.CurrentNode.Name), "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在删除项目...";
                    AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                    {
                        // The project is deleted from storage first, then removed from the cache
                        // below on the UI thread.
                        ReportBLL.Default.DeleteProject(CacheManager.CurrentNode.Project);

                    });

                    CacheManager.RemoveProject(CacheManager.CurrentNode.Project);
                }
            }
        }

        private void barButtonProjectEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (CacheManager.CurrentNode.Type != NodeType.Account)
            {
                // The editor gets the existing project; after OK, form.Project is saved with
                // UpdateProject.
                using (ProjectEditForm form = new ProjectEditForm(CacheManager.CurrentNode.Project))
                {
                    DialogResult dr = form.ShowDialog(this);
                    if (dr == DialogResult.OK)
                    {
                        AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在保存数据...";
                        AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                        {
                            ReportBLL.Default.UpdateProject(form.Project);
                        });

                        // Edits bypass the cache; the tree node is refreshed directly from the
                        // edited project.
                        valnotraNavigationControl.RefreshNavigationNode(new NavigationNode(form.Project));
                    }
                }
            }
        }

        private void barButtonTrial_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hands the after-sales contact to CommonCenter.CallQQ.
            CommonCenter.CallQQ(CommonCenter.AfterSalesQQ);
        }

        private void barButtonFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The mailto URI opens the default mail handler with the feedback address and
                // subject filled in.
                Process.Start(string.Format("mailto:{0}?subject={1}", CommonCenter.FeedbackEmail, CommonCenter.FeedbackTitle));
            }
            catch (Exception exc)
            {
                //最可能是用户没有安装默认的邮件程序
                LogHandlerService.DefaultLogger.WriteLog(exc);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // base.OnClosing runs first; then ReportControlManager.Close, acting on the tab
            // control activated in InitializeControl, runs under a save message.
            base.OnClosing(e);
            VALNOTRA.Common.AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在保存数据...";
            AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
            {
                ReportControlManager.Default.Close();
            });
        }

        /// <summary>
        /// Draws the logo at the right end of the ribbon panel, vertically centered with a 15-pixel
        /// right margin, and skips drawing when the panel is too short or the logo would overlap
        /// the last page group.
        /// </summary>
        private void ribbon_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                DevExpress.XtraBars.Ribbon.ViewInfo.RibbonViewInfo vi = ribbon.ViewInfo;
                if (vi == null) return;

                DevExpress.XtraBars.Ribbon.ViewInfo.RibbonPanelViewInfo panel = vi.Panel;
                if (panel == null) return;

                Rectangle rect = panel.Bounds;
                int startGroupPosition = rect.X;

                DevExpress.XtraBars.Ribbon.ViewInfo.RibbonPageGroupViewInfoCollection groups = panel.Groups;
                if (groups == null) return;
                if (groups.Count > 0)
                {
                    startGroupPosition = groups[groups.Count - 1].Bounds.Right;

                }

                Image image = VALNOTRA.Report.UI.Properties.Resources.Logo_eldavia;

                if (rect.Height < image.Height) return;


                // Example: a panel 900 wide and 90 high with a 120×60 image gives yBlank 15 and X
                // 765 (900 − 135); if the last group ends at 800, X lies left of it and nothing is
                // drawn.
                int yBlank = (rect.Height - image.Height) / 2;
                int right = image.Width + 15;
                rect.X = rect.Width - right;

                if (rect.X < startGroupPosition) return;

                rect.Width = image.Width;
                rect.Y = rect.Y + yBlank;

                rect.Height = image.Height;
                e.Graphics.DrawImage(image, rect);
            }
            catch (Exception ex)
            {
                // Paint errors are logged and swallowed so a failed logo draw does not break
                // ribbon painting.
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
        }
    }
}
