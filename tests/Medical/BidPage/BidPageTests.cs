using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using StandIns;
using VALNOTRA.AutoBid.Engine;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI;
using VALNOTRA.Baidu.Medical.UI.Controls;
using VALNOTRA.Baidu.Medical.UI.Forms;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.BaiduApiRank.Service;
using VALNOTRA.Common;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Excel;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.ConfigModel;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;
using Xunit;
using static Backend.Tests.Medical.MedicalUI.MedicalStartTests;
using Ui = Backend.Tests.ReportUI.Ui;

namespace Backend.Tests.Medical.BidPage
{
    /// <summary>
    /// The bid page (竞价) of program 001 as a user works it, from behind the licence check as the try does: the main window
    /// starts as Program.Main starts it (the licence stand-in refuses the stored demo account), then the demo account is put
    /// into AccountCacheManager as valid and logged in, and the 竞价 page is selected. Each test has a fresh local database
    /// (BaiduTuiguangTaskDB of tests/App.config) and its own stand-in server. Demo material (stubs/data/health/account.json): plan 种植牙 with units 种植牙价格
    /// (3 words) and 种植牙医院 (2), plan 牙齿矫正 with unit 隐形矫正 (3); folders 重点词 (5100001, 5100004) and 矫正.
    /// </summary>
    [Collection("MedicalUI")]
    public class BidPageTests : IDisposable
    {
        /// <summary>
        /// The same id is inside Cookie and is the stored account's ID, so change both together.
        /// </summary>
        private const long AccountId = 7100001;
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";
        /// <summary>
        /// Captured before any test replaces the process-wide proxy, so Dispose can put it back.
        /// </summary>
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private StandInServer server;
        private MainForm main;
        private AutoBidControl bid;

        public BidPageTests()
        {
            // The setting is appended rather than combined, so it has to begin with a path
            // separator to name a folder under LocalApplicationData.
            string taskFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];
            // the grid layouts (layout/<device>.layout beside the tests) of an earlier run are not this test's either
            foreach (string folder in new[] { taskFolder, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "layout") }.Where(Directory.Exists))
            {
                // Each test starts with no task database and no saved grid layouts, so 竞价任务_1 and
                // the column states come only from this test.
                Directory.Delete(folder, true);
            }
            AccountCacheManager.ResetLocalAccounts(null);
            // OpenBidPage reads AccountCacheManager.LocalAccounts with Single, so exactly this one
            // account has to be stored before the window starts.
            LocalDataBLL.Default.SaveBaiduTuiguangUser(new VALNOTRAAccountData { ID = AccountId, Name = "health-demo", Password = "demo-pass-3", Token = "demo-token-3" });
        }

        public void Dispose()
        {
            // The window goes first, so its loads and task caches are gone before the session, the
            // update redirect, the proxy and the server are taken away.
            CloseBidPage();
            DropSession(AccountId);
            CommonConfigManager.InternalConfig.RedirectUpdateUrl = string.Empty;
            AccountCacheManager.ResetLocalAccounts(null);
            WebRequest.DefaultWebProxy = previousProxy;
            // Null when a test never called Serve, as in
            // HospitalNames_ForNoAccount_RefusedWithAMessage_NothingSaved.
            if (server != null)
            {
                server.Dispose();
            }
        }

        #region helpers

        private T Bid<T>(string name)
        {
            // Private members are read by name, so renaming a designer field breaks these tests
            // only at run time.
            return Field<T>(bid, name);
        }

        /// <summary>
        /// The stand-ins, reached through the proxy, on a free port; on port 28600 where the SEM API's WCF endpoints of
        /// tests/App.config are needed.
        /// </summary>
        private void Serve(bool api = false)
        {
            // For example, three busy ports in a row mean three attempts; with api the port is
            // fixed and the filter is false, so the first failure is thrown at once.
            Random random = new Random();
            for (int i = 0; ; i++)
            {
                server = new StandInServer(DataFolder());
                try
                {
                    server.Start(api ? 28600 : random.Next(20000, 60000));
                    break;
                }
                catch (Exception) when (i < 20 && !api)
                {
                }
            }
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            CommonConfigManager.InternalConfig.RedirectUpdateUrl = server.BaseUrl + "update/none";
        }

        /// <summary>The demo account's material in the local database, as 同步账户 leaves it.</summary>
        private static void SyncMaterial()
        {
            // The plan ids are needed first because the material download takes the list of plans
            // to fetch.
            List<long> planIds = MedicalMaterialInterface.Instance.GetAllCampaigns(AccountId, Cookie, PerformanceTimeRange.Today).Select(p => p.PlanID).ToList();
            MedicalMaterialInterface.Instance.DownloadBaiduVALNOTRAMaterial(true, AccountId, Cookie, planIds, PerformanceTimeRange.Today);
            // The folders 重点词 and 矫正 come only from this download; without it the material tree
            // ends after the plans.
            VALNOTRA.Baidu.Medical.Business.SyncMaterial.Default.DownloadMonitorFolder(AccountId, Cookie);
        }

        /// <summary>
        /// Starts the program as Program.Main does, then (as if the licence check had passed) makes the stored demo account
        /// valid, logs it in and selects the 竞价 page; waits until its trees and word grid are loaded.
        /// </summary>
        private void OpenBidPage()
        {
            main = new MainForm();
            main.Show();
            // Lets the start run as Program.Main leaves it, with the demo account still refused,
            // before it is made valid below.
            Application.DoEvents();
            VALNOTRAAccountData demo = AccountCacheManager.LocalAccounts.Single();
            demo.IsLocalAccount = false;
            demo.IsExpired = false;
            // Resetting with the changed account lets the page react as it does after a login; the
            // cookies are loaded after this, for ValidAccounts only.
            AccountCacheManager.ResetLocalAccounts(new List<VALNOTRAAccountData> { demo });
            CookieManager.AutoLoadCookie(AccountCacheManager.ValidAccounts);
            bid = Field<AutoBidControl>(main, "autoBidControl1");
            RibbonControl ribbon = Field<RibbonControl>(main, "ribbon");
            // Selecting the page starts its tree and word loads, which Settle waits for.
            ribbon.SelectedPage = Field<RibbonPage>(main, "ribbonPageAutoBid");
            Settle();
        }

        /// <summary>Closes the main window as MedicalStartTests does, and empties the process-wide task caches.</summary>
        private void CloseBidPage()
        {
            if (main == null)
            {
                // Dispose calls this too, after a test that never opened the page or that already
                // closed it.
                return;
            }
            CloseMainForm(main);
            main = null;
            // the task caches and the schedule's run counts are process-wide, and the next test's fresh database numbers its
            // tasks from 1 again
            AutoBidTaskCacheManager.GetTask().ForEach(t => { AutoBidTaskCacheManager.RemoveTask(t.AccountId, t); AutoRunTaskManager.Reset(t.Id); });
            // For example, the task test makes tasks 1 and 2; clearing ids 1 to 20 assumes no test
            // makes more than 20 tasks in its fresh database.
            AutoBidWordCacheManager.ResetWords(Enumerable.Range(1, 20));
        }

        /// <summary>Pumps messages until the page's material-tree and word loads have finished and their results are shown.</summary>
        private void Settle()
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            // A thread that has not been made yet counts as idle.
            Func<string, bool> busy = name => { CustomThread t = Bid<CustomThread>(name); return t != null && t.Status != CustomThreadStatus.Completed; };
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            while ((busy("accountTreeThread") || busy("wordThread") || Bid<bool>("IsResetingAddingTree")) && DateTime.Now < end);
            // A few more passes let the results that the finished loads post back to the window be
            // shown.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>A click on a ribbon or menu item, as the toolkit raises it.</summary>
        private static void Click(BarItem item)
        {
            // The args are null, and unlike Click in BidRunTests the item's Enabled state is not
            // asserted.
            typeof(BarItem).GetMethod("OnItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { null });
        }

        /// <summary>A click on the check box of the material-tree node showing the named plan, unit or folder.</summary>
        private void Tick(string name)
        {
            TreeList tree = Bid<TreeList>("treeListAddingWord");
            // Single: the plan, unit and folder names have to stay unique across the whole tree.
            TreeListNode node = Nodes(tree.Nodes).Single(n => ((CustomAddingTreeNode)tree.GetDataRecordByNode(n)).Name == name);
            // UserCheck runs the tree's own check handling, which passes the state down to
            // children and up to parents, as the material-tree test asserts.
            typeof(TreeList).GetMethod("UserCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { node });
            Settle();
        }

        private static IEnumerable<TreeListNode> Nodes(IEnumerable<TreeListNode> nodes)
        {
            // Depth first, each parent before its children; the expected name lists are written in
            // this order.
            return nodes.SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        private List<AutoBidKeyword> GridWords()
        {
            GridView view = Bid<GridView>("gridViewWords");
            // The rows in the grid's shown order, with row handles 0 to DataRowCount - 1.
            return Enumerable.Range(0, view.DataRowCount).Select(i => (AutoBidKeyword)view.GetRow(i)).ToList();
        }

        private AutoBidTask StoredTask()
        {
            // Read from the database, not the cache, so the assertions check what was saved.
            return TaskBll.Instance.GetAllTasks(AccountId).Single(t => t.Id == bid.CurrentTask.Id);
        }

        /// <summary>The task's keywords as stored by TaskBll.</summary>
        private IEnumerable<string> StoredWords()
        {
            // Sorted with the default string comparer, so the expected literals are written in
            // that same order.
            return TaskBll.Instance.GetTaskKeyword(StoredTask(), AccountId).Select(w => w.Name).OrderBy(n => n);
        }

        private static void Answer(Form dialog, DialogResult result = DialogResult.OK)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // result.
            dialog.DialogResult = result;
        }

        /// <summary>Picks the entry with the given value in a ribbon combo box, as the user does.</summary>
        private void Choose(string edit, object value)
        {
            BarEditItem item = Field<BarEditItem>(main, edit);
            // Value.Equals needs the same type as the item's value, e.g. an int 3 for the rank;
            // anything else matches nothing and Single throws.
            item.EditValue = ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)item.Edit).Items.Cast<CustomBarItemModel>().Single(m => m.Value.Equals(value));
        }

        private object Shown(string edit)
        {
            object value = Field<BarEditItem>(main, edit).EditValue;
            // Combo edits hold a CustomBarItemModel; the price text and the review check hold
            // their plain value.
            return value is CustomBarItemModel ? ((CustomBarItemModel)value).Value : value;
        }

        /// <summary>Runs then on the dialog's thread once ready holds (polled), e.g. when a download has finished.</summary>
        private static void When(Func<bool> ready, Action then)
        {
            Timer poll = new Timer { Interval = 100 };
            // The Windows Forms timer ticks on the pumping thread, so this runs inside the modal
            // dialog's loop.
            poll.Tick += (s, e) =>
            {
                if (ready())
                {
                    // Disposed before then runs, so it fires once even when then shows another
                    // modal window.
                    poll.Dispose();
                    then();
                }
            };
            poll.Start();
        }

        /// <summary>Answers the save dialog (Mono's managed FileDialog) with a path, as ReportUITests does.</summary>
        private static void SaveAs(Form f, string path)
        {
            // The dialog form keeps the FileDialog that owns it in its private owner field.
            FileDialog dialog = (FileDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
            // Posted, so the click runs once this handler has returned and the dialog's loop is
            // taking messages.
            f.BeginInvoke(new Action(Field<Button>(dialog, "openSaveButton").PerformClick));
        }

        /// <summary>A setting dialog's check boxes, option buttons, text boxes and number boxes, top to bottom.</summary>
        private static List<T> Inputs<T>(Form dialog) where T : Control
        {
            // Ordered by Top, so an index like [1] picks the second input from the top.
            return Field<Panel>(dialog, "panelSetting").Controls.OfType<T>().OrderBy(c => c.Top).ToList();
        }

        /// <summary>Types a number into a number box's text, as the user does.</summary>
        private static void Type(NumericUpDown box, string text)
        {
            // The text goes through the box's own parsing as typed text does; setting Value would
            // skip it.
            box.Controls.OfType<TextBox>().Single().Text = text;
        }

        private void Setting(string button, Action<Form> fill)
        {
            WithDialogs(() => Click(Field<BarButtonItem>(main, button)), dialog =>
            {
                fill(dialog);
                // The dialog closes on save; if it stays open, WithDialogs is left waiting on it.
                Field<Button>(dialog, "simpleButtonSave").PerformClick();
            });
        }

        #endregion

        [Fact]
        public void Tasks_AddedRenamedInlineAndDeleted_ThroughButtonsAndMenu_AnEmptyNameRefused()
        {
            Serve();
            OpenBidPage();
            // Opening the page for an account without tasks makes 竞价任务_1.
            Assert.Equal(new[] { "竞价任务_1" }, TaskBll.Instance.GetAllTasks(AccountId).Select(t => t.Name));

            Bid<Button>("buttonAddTask").PerformClick();
            Assert.Equal("竞价任务_2", bid.CurrentTask.Name);
            Assert.Equal(new[] { "竞价任务_1", "竞价任务_2" }, TaskBll.Instance.GetAllTasks(AccountId).Select(t => t.Name));

            // 重命名: the inline editor; an empty name is refused and the editor stays open, then a name is taken
            TreeView tree = (TreeView)Bid<TreeList>("treeListTask").Controls[0];
            Bid<Button>("buttonEditTask").PerformClick();
            Application.DoEvents();
            TextBox editor = Field<TextBox>(tree, "edit_text_box");
            MethodInfo key = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            editor.Text = string.Empty;
            key.Invoke(editor, new object[] { new KeyEventArgs(Keys.Enter) });
            Application.DoEvents();
            Assert.Equal("竞价任务_2", StoredTask().Name);
            // Looked up again after the refused Enter, and it has to still be visible.
            editor = Field<TextBox>(tree, "edit_text_box");
            Assert.True(editor.Visible);
            editor.Text = "种植牙";
            key.Invoke(editor, new object[] { new KeyEventArgs(Keys.Enter) });
            Application.DoEvents();
            Assert.Equal(new[] { "竞价任务_1", "种植牙" }, TaskBll.Instance.GetAllTasks(AccountId).Select(t => t.Name));
            Assert.Equal("种植牙", bid.CurrentTask.Name);

            // 删除 from the task tree's context menu: the account's other task takes focus
            Click(Bid<BarButtonItem>("barButtonDeleteTask"));
            Assert.Equal(new[] { "竞价任务_1" }, TaskBll.Instance.GetAllTasks(AccountId).Select(t => t.Name));
            Assert.Equal("竞价任务_1", bid.CurrentTask.Name);
            Assert.Equal(new[] { "竞价任务_1" }, AutoBidTaskCacheManager.GetTask().Where(t => t.AccountId == AccountId).Select(t => t.Name));
        }

        [Fact]
        public void TaskSettings_ChosenOnTheRibbon_SavedAndShownAgainAfterARestart_TheDeviceWithItsOwnGridLayout()
        {
            Serve();
            SyncMaterial();
            TaskBll.Instance.SyncHospitalInfo(AccountId, Cookie);   // as 同步账户 leaves it, so that 开始调词 checks the price
            OpenBidPage();
            GridView view = Bid<GridView>("gridViewWords");
            Choose("barEditSpeed", BidSpeed.Fast);
            Choose("barEditDevice", BidDevice.PC);
            view.Columns["Impressions"].Visible = false;   // 展示量 hidden from the column menu while the device is PC
            Choose("barEditDevice", BidDevice.All);
            // The layout is kept per device: the column hidden under PC comes back under All and
            // is hidden again under PC.
            Assert.True(view.Columns["Impressions"].Visible);
            Choose("barEditDevice", BidDevice.PC);
            Assert.False(view.Columns["Impressions"].Visible);
            Choose("barEditLeftRank", 3);
            // 限价 typed as a user does (emptied, then a new price): nothing is stored until Enter, or Tab
            Func<string, ToolStripItem> barView = item => Field<List<ToolStripItem>>(Field<BarItem>(main, item), "views").Single();
            // The typing box is the second child of the hosted control.
            Func<TextBox> maxBid = () => Field<TextBox>(((ToolStripControlHost)barView("barEditLeftMaxBid")).Control.Controls[1], "Box");
            new[] { "", "1", "12" }.ToList().ForEach(text => maxBid().Text = text);
            // 50 is the task's stored price before this test changes it, so the three keystrokes
            // stored nothing.
            Assert.Equal(50f, StoredTask().LeftMaxBid);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(maxBid(), new object[] { new KeyEventArgs(Keys.Enter) });
            Assert.Equal(12f, StoredTask().LeftMaxBid);
            maxBid().Text = "12.5";
            Message tab = Message.Create(maxBid().Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero);   // WM_KEYDOWN
            // Tab commits 12.5 without Enter; the restart below shows it saved.
            maxBid().PreProcessControlMessage(ref tab);
            Choose("barEditOverLimit", StrategyOverlimitedPrice.CeilingPrice);
            Choose("barEditReached", StrategyReachedPosition.EqualSkip);
            Field<BarEditItem>(main, "barEditIsReview").EditValue = true;
            BarCheckItem region = Field<Dictionary<int, BarCheckItem>>(main, "dicRegionItems").Values.Single(i => i.Caption == "北京");
            Click(region);

            // A restart over the same database; CloseBidPage empties the caches, so the values
            // below are read back from storage.
            CloseBidPage();
            OpenBidPage();
            Assert.Equal(new object[] { BidSpeed.Fast, BidDevice.PC, 3, 12.5f, StrategyOverlimitedPrice.CeilingPrice, StrategyReachedPosition.EqualSkip, true },
                new[] { "barEditSpeed", "barEditDevice", "barEditLeftRank", "barEditLeftMaxBid", "barEditOverLimit", "barEditReached", "barEditIsReview" }.Select(Shown));
            Assert.True(region.Checked);
            Assert.False(Bid<GridView>("gridViewWords").Columns["Impressions"].Visible);

            // 1000 typed, then 开始调词 on the ribbon clicked at once: the price is posted first and refused, nothing starts
            Tick("种植牙");
            maxBid().Text = "1000";
            string refusal = null;
            WithDialogs(() => barView("barButtonRun").PerformClick(), box => { refusal = Ui.MessageText(box); Answer(box); });
            // 1000 is outside 1.0 to 999.0, so the typed price is refused when it is posted before
            // the run.
            Assert.Equal("目标排名的最高限价超出限制范围。(1.0~999.0)", refusal);
            Assert.Equal(TaskStatus.NotRunning, bid.CurrentTask.TaskStatus);
        }

        [Fact]
        public void MaterialTree_APlanTickedIntoTheTask_AUnitUntickedOut_FoldersFollow()
        {
            Serve();
            SyncMaterial();
            OpenBidPage();
            TreeList tree = Bid<TreeList>("treeListAddingWord");
            // The state as text keeps the expected arrays short.
            Func<string, string> state = name => Nodes(tree.Nodes).Single(n => ((CustomAddingTreeNode)tree.GetDataRecordByNode(n)).Name == name).CheckState.ToString();
            Assert.Equal(new[] { "health-demo", "种植牙", "种植牙价格", "种植牙医院", "牙齿矫正", "隐形矫正", "监控文件夹", "重点词", "矫正" },
                Nodes(tree.Nodes).Select(n => ((CustomAddingTreeNode)tree.GetDataRecordByNode(n)).Name));

            Tick("种植牙");
            string[] plan = { "北京种牙哪家好", "半口种植牙", "种植牙价格", "种植牙医院", "种植牙多少钱" };
            Assert.Equal(plan.OrderBy(n => n), StoredWords());
            Assert.Equal(plan.OrderBy(n => n), GridWords().Select(w => w.Name).OrderBy(n => n));
            // Ticking the plan ticks its units and the folder 重点词, whose words are all in it; the
            // account is partly ticked because 牙齿矫正 is not.
            Assert.Equal(new[] { "Checked", "Checked", "Indeterminate" }, new[] { "种植牙医院", "重点词", "health-demo" }.Select(state));

            Tick("种植牙医院");
            // 种植牙医院 had 2 of the plan's 5 words, so 3 remain.
            Assert.Equal(new[] { "半口种植牙", "种植牙价格", "种植牙多少钱" }, StoredWords());
            Assert.Equal(3, GridWords().Count);
            // The plan and 重点词 are now partly ticked, because one word of each has gone.
            Assert.Equal(new[] { "Indeterminate", "Unchecked", "Indeterminate" }, new[] { "种植牙", "种植牙医院", "重点词" }.Select(state));
            // 0 selected of 3 rows.
            Assert.Equal("0/3", Bid<Label>("labelSelectedCount").Text);
        }

        [Fact]
        public void WordGrid_SearchSelectsTheMatches_SelectAndRemoveMenus()
        {
            Serve();
            SyncMaterial();
            OpenBidPage();
            Tick("种植牙");
            GridView view = Bid<GridView>("gridViewWords");
            Func<IEnumerable<string>> selected = () => view.GetSelectedRows().Select(h => ((AutoBidKeyword)view.GetRow(h)).Name).OrderBy(n => n);

            DevExpress.XtraEditors.ButtonEdit search = Field<DevExpress.XtraEditors.ButtonEdit>(Bid<SearchTextBox>("searchTextBoxWordsData"), "buttonEdit");
            search.EditValue = "种植牙";
            search.PerformClick(search.Properties.Buttons[0]);
            // The search selects the matches and hides nothing: 4 of the 5 words contain 种植牙, and
            // 北京种牙哪家好 does not.
            Assert.Equal(new[] { "半口种植牙", "种植牙价格", "种植牙医院", "种植牙多少钱" }, selected());

            Click(Bid<BarButtonItem>("barButtonSelectAbroad"));
            Assert.Equal(new[] { "北京种牙哪家好", "半口种植牙" }, selected());
            Click(Bid<BarButtonItem>("barButtonRemoveSelection"));
            // The two selected words are removed, so 3 remain.
            Assert.Equal(new[] { "种植牙价格", "种植牙医院", "种植牙多少钱" }, StoredWords());
            Click(Bid<BarButtonItem>("barButtonRemovePhraseCore"));
            Assert.Equal(new[] { "种植牙价格" }, StoredWords());
            Assert.Equal(new[] { "种植牙价格" }, GridWords().Select(w => w.Name));
            Assert.Equal("0/1", Bid<Label>("labelSelectedCount").Text);
        }

        [Fact]
        public void SyncAccount_DownloadsTheDemoAccountPlanByPlan_ThenTheMaterialTreeShowsIt()
        {
            Serve();
            OpenBidPage();
            TreeList tree = Bid<TreeList>("treeListAddingWord");
            // Nothing is in the fresh database until 同步账户 has run.
            Assert.Equal(0, tree.Nodes.Count);
            SyncDataForm sync = null;
            string[] rows = null;
            WithDialogs(() => Click(Field<BarButtonItem>(main, "barButtonSyncAccount")), dialog =>
            {
                sync = (SyncDataForm)dialog;
                Button close = Field<Button>(dialog, "simpleButtonClose");
                // The close button is enabled only when the sync has ended, so the plan rows are
                // read then.
                When(() => close.Enabled, () =>
                {
                    GridView plans = Field<GridView>(dialog, "gridViewPlans");
                    rows = Enumerable.Range(0, plans.DataRowCount).Select(i => ((SyncPlanData)plans.GetRow(i)).Name + " " + ((SyncPlanData)plans.GetRow(i)).StatusText).ToArray();
                    close.PerformClick();
                });
            });
            Settle();

            Assert.Equal(new[] { "种植牙 同步完成", "牙齿矫正 同步完成" }, rows);
            Assert.Equal(new[] { AccountId }, sync.SyncedIds);
            Assert.Equal(new[] { "health-demo", "种植牙", "种植牙价格", "种植牙医院", "牙齿矫正", "隐形矫正", "监控文件夹", "重点词", "矫正" },
                Nodes(tree.Nodes).Select(n => ((CustomAddingTreeNode)tree.GetDataRecordByNode(n)).Name));
        }

        [Fact]
        public void SyncWords_TheTaskKeywordsStatesRefreshedFromTheAccount()
        {
            // The word sync uses the SEM API's WCF endpoints, which are only served on port 28600.
            Serve(true);
            SyncMaterial();
            OpenBidPage();
            Tick("种植牙");
            string message = null;
            WithDialogs(() => Bid<Button>("simpleButtonSyncWords").PerformClick(), box => { message = Ui.MessageText(box); Answer(box); });

            Assert.Equal("同步竞价关键词成功", message);
            // 半口种植牙 is paused, 种植牙医院 and 北京种牙哪家好 are in the paused unit
            Assert.Equal(new[] { "种植牙多少钱", "种植牙价格", "半口种植牙", "种植牙医院", "北京种牙哪家好" }, GridWords().Select(w => w.Name));
            Assert.Equal(new[] { DetailInfo.None, DetailInfo.None, DetailInfo.KeywordPaused, DetailInfo.UnitPaused, DetailInfo.UnitPaused }, GridWords().Select(w => w.BidData.DetailInfoCode).ToArray());
            // The grid and the stored task words show the same states, in the same order.
            Assert.Equal(GridWords().Select(w => w.StatusText), TaskBll.Instance.GetTaskKeyword(StoredTask(), AccountId).Select(w => w.StatusText));
        }

        [Fact]
        public void SearchAndAddWords_TheKeywordsFoundInAPlanAddedToTheTask()
        {
            Serve();
            SyncMaterial();
            OpenBidPage();
            WithDialogs(() => Bid<Button>("buttonSearchAddWords").PerformClick(), dialog =>
            {
                Field<ComboBox>(dialog, "comboBoxPlan").SelectedItem = "牙齿矫正";
                Field<TextBox>(dialog, "textBoxSearch").Text = "矫正";
                Field<Button>(dialog, "simpleButtonSearch").PerformClick();
                Field<GridView>(dialog, "gridViewWords").SelectAll();
                Field<Button>(dialog, "simpleButtonAdd").PerformClick();
            });
            Settle();

            Assert.Equal(new[] { "成人牙齿矫正", "牙齿矫正费用", "隐形矫正" }, StoredWords());
            Assert.Equal(3, GridWords().Count);
            TreeList tree = Bid<TreeList>("treeListAddingWord");
            // The folder's tick follows words added from outside the material tree.
            Assert.Equal(CheckState.Checked, Nodes(tree.Nodes).Single(n => ((CustomAddingTreeNode)tree.GetDataRecordByNode(n)).Name == "矫正").CheckState);
        }

        [Fact]
        public void ForbidWords_SavedToTheTask_AndTheForbiddenKeywordMarkedInTheGrid()
        {
            Serve();
            SyncMaterial();
            OpenBidPage();
            Tick("种植牙价格");
            Setting("barButtonForbidWords", dialog =>
            {
                Inputs<CheckBox>(dialog).Take(2).ToList().ForEach(c => c.Checked = true);   // 启用, 在关键词列表中显示
                Inputs<TextBox>(dialog).Single().Text = "价格";
            });

            AutoBidTask stored = StoredTask();
            Assert.Equal(new object[] { "价格", true, true }, new object[] { stored.ForbidKeywords.Single(), stored.IsForbidKeywordFilterEnabled, stored.IsShowForbidKeyword });
            Assert.Equal(new[] { "种植牙价格 禁止关键词" }, GridWords().Where(w => w.IsBanned).Select(w => w.Name + " " + w.StatusText));
            Assert.Equal(3, GridWords().Count);
        }

        [Fact]
        public void HospitalNamesScheduleGroupAndCommonSettings_EachSavedWhereTheProgramReadsItBack()
        {
            Serve();
            OpenBidPage();
            // CommonConfig is one object for the whole process, and the dialog changes it; the
            // finally puts back its values for later tests.
            CommonConfig common = CommonConfigManager.CommonConfig;
            PerformanceTimeRange range = common.PerformanceTimeRange;
            int effect = common.PriceEffectTime;
            try
            {
                Setting("barButtonWebsite", dialog =>
                {
                    Inputs<CheckBox>(dialog).Single().Checked = true;
                    // The two lines are stored as two entries.
                    Inputs<TextBox>(dialog).Single().Text = "www.health-demo.example\r\n演示口腔医院";
                });
                Setting("barButtonTimer", dialog =>
                {
                    Inputs<CheckBox>(dialog).Single().Checked = true;
                    Inputs<RadioButton>(dialog)[1].Checked = true;   // 指定次数出价
                    // Both number boxes get 5: the interval in minutes and the number of runs.
                    Inputs<NumericUpDown>(dialog).ForEach(n => Type(n, "5"));
                });
                Setting("barButtonGroup", dialog =>
                {
                    Inputs<CheckBox>(dialog).Single().Checked = true;
                    Inputs<RadioButton>(dialog)[1].Checked = true;   // 跟随竞争
                    Inputs<TextBox>(dialog).Single().Text = "www.group-a.example";
                });
                Setting("barButtonGlobalSetting", dialog =>
                {
                    Field<ComboBox>(dialog, "comboTimeRange").SelectedItem = "最近一周";
                    Type(Inputs<NumericUpDown>(dialog)[0], "120");   // 价格生效时长
                });

                VALNOTRAAccountData account = LocalDataBLL.Default.GetAllBaiduTuiguangUser().Single();
                Assert.True(account.IsSpecifiedDomains);
                Assert.Equal(new[] { "www.health-demo.example", "演示口腔医院" }, account.UserSettingDomain);
                AutoBidTask task = StoredTask();
                Assert.Equal(new object[] { true, TaskScheduleType.Circle, 5, 5, true, GroupBidType.Follow, "www.group-a.example" },
                    new object[] { task.IsAutoBidScheduleEnabled, task.TaskScheduleType, task.IntervalMinuteTime, task.CycleTimes, task.IsGroupAutoBidEnabled, task.GroupBidType, task.GroupDomain.Single() });
                CommonConfig stored = (CommonConfig)LocalDataBLL.Default.GetSystemConfig(ConfigType.Common);
                Assert.Equal(new object[] { PerformanceTimeRange.OneWeek, 120 }, new object[] { stored.PerformanceTimeRange, stored.PriceEffectTime });
                // Saving the common settings leaves the power-off setting off.
                Assert.False(((PowerOffConfig)LocalDataBLL.Default.GetSystemConfig(ConfigType.PowerOff)).IsTimerPowerOffEnabled);
            }
            finally
            {
                common.PerformanceTimeRange = range;
                common.PriceEffectTime = effect;
            }
        }

        [Fact]
        public void Export_SelectionAndAll_WrittenThrough007_ReadBackWithTheGridsCaptions()
        {
            Serve();
            SyncMaterial();
            OpenBidPage();
            Tick("种植牙");
            GridView view = Bid<GridView>("gridViewWords");
            view.ClearSelection();
            // Rows 0 and 2 are expected in the export in this order.
            view.SelectRow(0);
            view.SelectRow(2);
            // A unique folder per run, deleted in the finally, so old files are never read back.
            string folder = Path.Combine(Path.GetTempPath(), "bid-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // One xlsx and one csv, so ExcelService.Import reads both formats.
                string selection = Path.Combine(folder, "selection.xlsx"), all = Path.Combine(folder, "all.csv");
                WithDialogs(() => Click(Bid<BarButtonItem>("barButtonExportSelection")), f => SaveAs(f, selection));
                WithDialogs(() => Click(Bid<BarButtonItem>("barButtonExportAll")), f => SaveAs(f, all));

                // The 24 grid captions, in column order, as the export writes them.
                string[] captions = { "关键词名称", "调价状态", "PC原价", "PC原始排名", "PC现价", "PC当前排名", "PC质量分", "移动质量分", "匹配模式", "展示量", "点击量", "历史消费", "平均点击价格", "广告位分布", "上一位", "下一位", "计划名称", "单元名称", "移动出价比例", "移动原价", "移动原排名", "移动现价", "移动当前排名", "是否禁止词" };
                DataTable back = ExcelService.Import(selection);
                Assert.Equal(captions, back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { GridWords()[0].Name, GridWords()[2].Name }, back.Rows.Cast<DataRow>().Select(r => r["关键词名称"]));
                DataRow first = back.Rows[0];
                // The price is compared as its ToString text in the current culture.
                Assert.Equal(new object[] { "种植牙", "种植牙价格", GridWords()[0].Keyword.Price.ToString() }, new[] { first["计划名称"], first["单元名称"], first["PC原价"] });
                back = ExcelService.Import(all);
                Assert.Equal(captions, back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(GridWords().Select(w => w.Name), back.Rows.Cast<DataRow>().Select(r => r["关键词名称"]));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HospitalNames_ForNoAccount_RefusedWithAMessage_NothingSaved()
        {
            // No window here: the setting form gets a null account straight away.
            AutoBidTask task = TaskBll.Instance.SaveTask(new AutoBidTask { AccountId = AccountId, Name = "竞价任务_1" });
            string message = null;
            bool saved = false;
            using (SettingForm form = new SettingForm(SettingType.Website, null, task))
            {
                form.SettingSaved += (t, type) => saved = true;
                // The handlers take the windows in order: the setting form first, then the refusal
                // message.
                WithDialogs(() => form.ShowDialog(), setting => { }, box => { message = Ui.MessageText(box); Answer(box); });
            }
            Assert.Equal("请先选择账户。", message);
            Assert.False(saved);
            // The stored account's domain setting is left off.
            Assert.False(LocalDataBLL.Default.GetAllBaiduTuiguangUser().Single().IsSpecifiedDomains);
        }
    }
}
