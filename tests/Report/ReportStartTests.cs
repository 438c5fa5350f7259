using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using StandIns;
using VALNOTRA.Common;
using VALNOTRA.Report.BLL;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Launch;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.UI;
using VALNOTRA.Report.UI.Control;
using VALNOTRA.Report.UI.Control.Navigation;
using Xunit;

namespace Backend.Tests.Report
{
    /// <summary>
    /// The stand-ins on the port App.config names (QihuApiUrl, the Baidu endpoints); also the proxy for
    /// the licence server (which always refuses) and the IP lookup, empty test databases, and an internal.ini beside the tests that
    /// redirects the start-up update check to a manifest the stand-in does not have (so no update is due).
    /// </summary>
    public sealed class ReportStartFixture : IDisposable
    {
        private readonly StandInServer server;
        /// <summary>
        /// Lies beside the test binaries and is deleted again in Dispose.
        /// </summary>
        private readonly string internalIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "internal.ini");

        public ReportStartFixture()
        {
            // The fixture is built once per collection, so these databases are wiped once, not per
            // test. Tests clear stored accounts themselves.
            foreach (string key in new[] { "EditorSystemDataDB", "EditorMaterialDB" })
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings[key];
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            server = new StandInServer(DataFolder());
            // The port is taken from QihuApiUrl, so one server answers every endpoint App.config
            // names on it.
            server.Start(new Uri(ConfigurationManager.AppSettings["QihuApiUrl"]).Port);
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            // A single line, e.g. RedirectUpdateUrlKey=<BaseUrl>update/none.
            File.WriteAllText(internalIni, "RedirectUpdateUrlKey=" + server.BaseUrl + "update/none");
        }

        public string BaseUrl
        {
            get { return server.BaseUrl; }
        }

        public void Dispose()
        {
            File.Delete(internalIni);
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            // Two levels up from tests/Report is the repository root, giving <root>/stubs/data,
            // the folder the Medical tests use.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "data");
        }
    }

    [CollectionDefinition("ReportStart", DisableParallelization = true)]
    public class ReportStartCollection : ICollectionFixture<ReportStartFixture> { }

    [Collection("ReportStart")]
    public class ReportStartTests
    {
        private readonly ReportStartFixture fixture;
        /// <summary>
        /// xUnit makes a new class instance per test, so each test gets its own bll.
        /// </summary>
        private readonly IMaterialBLL bll = MaterialDataFactory.GetIMaterialBll();

        public ReportStartTests(ReportStartFixture fixture)
        {
            this.fixture = fixture;
        }

        private static T Field<T>(object owner, string name)
        {
            // Looks only at the object's own type. A field declared on a base type gives null and
            // a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Call(object owner, string method, params object[] args)
        {
            // Found by name alone, so overloads make GetMethod throw AmbiguousMatchException.
            // Exceptions from the handler arrive wrapped in TargetInvocationException.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>As Program.Main does: the constructor runs the start-up check, Show runs OnLoad.</summary>
        private static MainForm OpenMainForm()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static void CloseMainForm(MainForm form)
        {
            // Unlike the Medical tests, no handlers are detached here.
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Runs action while a timer hands each modal dialog that opens to the next handler. A dialog
        /// beyond them fails the test (its caption is reported): it and every dialog opened since are
        /// closed with Cancel, so the action returns.
        /// </summary>
        private static void WithDialogs(Action action, params Action<Form>[] handlers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
            List<string> unexpected = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> seen = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Only modal forms opened after the call began are considered.
                    List<Form> dialogs = Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !before.Contains(f)).ToList();
                    // One dialog per tick: two that open together are handed over 100 ms apart, in
                    // OpenForms order.
                    Form dialog = dialogs.FirstOrDefault(f => !seen.Contains(f));
                    if (dialog != null && queue.Count > 0)
                    {
                        seen.Add(dialog);
                        // posted: a dialog the handler opens must not block this timer (Mono does not re-enter Tick)
                        Action<Form> handler = queue.Dequeue();
                        dialog.BeginInvoke(new Action(() => handler(dialog)));
                    }
                    else if (dialog != null || unexpected.Count > 0)
                    {
                        // Reached when no handler is left or a failure was already recorded. Only
                        // dialogs not yet seen are reported, each once.
                        unexpected.AddRange(dialogs.Where(f => !seen.Contains(f)).Select(f => f.Text));
                        seen.UnionWith(dialogs);
                        // Reversed so the most recently opened dialog is cancelled first; a nested
                        // modal loop must end before the one around it can.
                        dialogs.Reverse();
                        dialogs.ForEach(f => f.DialogResult = DialogResult.Cancel);
                    }
                };
                timer.Start();
                action();
            }
            Assert.Empty(unexpected);
            Assert.Empty(queue);
        }

        /// <summary>Answers a message box with OK.</summary>
        private static void ClickOK(Form dialog)
        {
            dialog.DialogResult = DialogResult.OK;
        }

        private static void DeleteStoredAccounts(IMaterialBLL bll)
        {
            foreach (VALNOTRAAccountBase account in bll.GetAllAccount())
            {
                // Deletes every stored account by engine type and id.
                bll.DelAccount(account.SeachEngineType, account.ID);
            }
        }

        private static string NodeName(TreeList tree, DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            object record = tree.GetDataRecordByNode(node);
            // The record type must have a readable string Name property, or this throws.
            return (string)record.GetType().GetProperty("Name").GetValue(record);
        }

        [Fact]
        public void StartUp_TwoStoredAccounts_LicenceRefused_ShownUnauthorisedNoneInTree()
        {
            // The databases are shared by the whole collection, so stored accounts are cleared
            // before and after.
            DeleteStoredAccounts(bll);
            bll.SaveAccountInfo(new BaiduAccount { ID = 40001, Name = "bd-start", Password = "p1", Token = "t1", RegionTarget = new int[0], ExcludeIp = new string[0], OpenDomains = new string[0] });
            bll.SaveAccountInfo(new QihuAccount { ID = 40002, Name = "qh-start", Password = "p2", APIKey = "k", APISecret = "s", AccsessToken = "t", AccountDomains = new string[0], AccsessTokenGetTime = DateTime.Now });
            try
            {
                MainForm form = OpenMainForm();
                try
                {
                    Assert.Equal(new[] { "bd-start", "qh-start" }, CacheManager.LocalAccounts.Select(a => a.Name).OrderBy(n => n));
                    Assert.Empty(CacheManager.ValidAccounts);
                    TreeList tree = Field<TreeList>(Field<VALNOTRANavigationControl>(form, "valnotraNavigationControl"), "treeList");
                    Assert.Equal(0, tree.Nodes.Count);
                    Assert.Null(CacheManager.CurrentNode);
                    Assert.False(Field<BarButtonItem>(form, "barButtonProjectAdd").Enabled);

                    using (AccountMangerForm manager = new AccountMangerForm())
                    {
                        manager.Show();
                        GridView view = Field<GridView>(manager, "gridViewAccount");
                        Assert.Equal(2, view.RowCount);
                        Assert.All(Enumerable.Range(0, 2), i => Assert.Equal("未授权", ((AccountPermissionUIModel)view.GetRow(i)).LimitStatusText));
                    }
                }
                finally
                {
                    CloseMainForm(form);
                }
            }
            finally
            {
                DeleteStoredAccounts(bll);
            }
        }

        [Fact]
        public void AccountManager_Add360AccountThenDelete_SavedUnauthorisedThenGone()
        {
            DeleteStoredAccounts(bll);
            // Clears accounts a previous test left cached.
            CacheManager.ResetAccountCache(null);
            using (AccountMangerForm manager = new AccountMangerForm())
            {
                manager.Show();
                // 添加账户: the 360 demo account of the stand-in (stubs/data/qihu/accounts.json)
                WithDialogs(() => Call(manager, "simpleButtonAdd_Click", null, EventArgs.Empty), add =>
                {
                    Field<ComboBox>(add, "comboBoxEngine").SelectedIndex = 1;
                    Field<TextBox>(add, "textBoxName").Text = "qihu-demo";
                    Field<TextBox>(add, "textBoxPassword").Text = "demo-pass-2";
                    Field<Button>(add, "buttonOK").PerformClick();
                });

                // Single requires that exactly one 360 account was saved. Its id and excluded IPs
                // come from the server's account data.
                QihuAccount stored = bll.GetAllAccount().OfType<QihuAccount>().Single();
                Assert.Equal(3601001, stored.ID);
                Assert.Equal(new[] { "10.1.1.1", "172.16.0.9" }, stored.ExcludeIp);
                VALNOTRAAccountBase cached = CacheManager.LocalAccounts.Single();
                Assert.Null(cached.IsExpired);
                Assert.Empty(CacheManager.ValidAccounts);
                GridView view = Field<GridView>(manager, "gridViewAccount");
                Assert.Equal("未授权", ((AccountPermissionUIModel)view.GetRow(0)).LimitStatusText);

                // 删除, confirmed
                view.FocusedRowHandle = 0;
                WithDialogs(() => Call(manager, "repositoryItemHyperLinkEdit2_Click", null, EventArgs.Empty), ClickOK);
                Assert.Empty(bll.GetAllAccount());
                Assert.Empty(CacheManager.LocalAccounts);
                Assert.Equal(0, view.RowCount);
            }
        }

        [Fact]
        public void Skin_ChosenFromMenu_SavedAndAppliedAtNextStart()
        {
            const string key = "VALNOTRADataReport_DefaultSkinSettingIndex";
            // Restored in finally; 6 is only the default when no index is stored.
            int saved = CustomConfig.Instance.Get<int>(key, 6);
            try
            {
                MainForm first = OpenMainForm();
                BarCheckItem choice = Field<BarSubItem>(first, "barSubItemSkin").ItemLinks.Select(l => (BarCheckItem)l.Item).Single(i => (int)i.Tag == 2);
                Call(first, "linkItem_ItemClick", choice, new ItemClickEventArgs(choice, null));
                CloseMainForm(first);
                // Cleared so the second start must apply the saved index itself.
                UserLookAndFeel.Default.SkinName = null;

                MainForm second = OpenMainForm();
                try
                {
                    // Tag 2 maps to the third key of DicDevSkins.
                    Assert.Equal(CommonCenter.DicDevSkins.Keys.ElementAt(2), UserLookAndFeel.Default.SkinName);
                    Assert.Equal(new[] { 2 }, Field<BarSubItem>(second, "barSubItemSkin").ItemLinks.Select(l => (BarCheckItem)l.Item).Where(i => i.Checked).Select(i => (int)i.Tag));
                }
                finally
                {
                    CloseMainForm(second);
                }
            }
            finally
            {
                CustomConfig.Instance.Set(key, saved);
                CustomConfig.Instance.Save();
            }
        }

        [Fact]
        public void NavigationTree_TwoValidAccountsAndProject_NodesAndCurrentNode()
        {
            // A try past the licence check: the accounts enter the cache as valid; with no stored
            // accounts the start-up step leaves the cache as it is.
            DeleteStoredAccounts(bll);
            BaiduAccount baidu = new BaiduAccount { ID = 41001, Name = "bd-valid", IsExpired = false };
            QihuAccount qihu = new QihuAccount { ID = 41002, Name = "qh-valid", IsExpired = false };
            DataProject project = new DataProject { Id = 901, Name = "品牌项目", PlanIdData = new List<PlanIdData> { new PlanIdData { AccountId = 41001, SearchType = SearchEngineType.Baidu, PlanIds = new long[] { 7001 } } } };
            CacheManager.ResetAccountCache(new VALNOTRAAccountBase[] { baidu, qihu });
            CacheManager.ResetProjectCache(new[] { project });
            MainForm form = OpenMainForm();
            try
            {
                TreeList tree = Field<TreeList>(Field<VALNOTRANavigationControl>(form, "valnotraNavigationControl"), "treeList");
                Assert.Equal(new[] { "bd-valid", "qh-valid" }, tree.Nodes.Select(n => NodeName(tree, n)));
                Assert.Equal(new[] { "品牌项目" }, tree.Nodes[0].Nodes.Select(n => NodeName(tree, n)));
                // On start the first account becomes the current node. Deleting a project is
                // enabled only on a project node.
                Assert.Same(baidu, CacheManager.CurrentNode.Account);
                Assert.False(Field<BarButtonItem>(form, "barButtonProjectDel").Enabled);

                tree.FocusedNode = tree.Nodes[0].Nodes[0];
                Assert.Same(project, CacheManager.CurrentNode.Project);
                Assert.True(Field<BarButtonItem>(form, "barButtonProjectDel").Enabled);

                // a cross-account project added to the cache becomes a top-level node
                DataProject multi = new DataProject { Id = 902, Name = "跨账户项目", PlanIdData = new List<PlanIdData>
                {
                    new PlanIdData { AccountId = 41001, SearchType = SearchEngineType.Baidu, PlanIds = new long[] { 7001 } },
                    new PlanIdData { AccountId = 41002, SearchType = SearchEngineType.Qihu, PlanIds = new long[] { 5001 } }
                } };
                // Added while the window is open: the tree follows the cache and puts a project
                // over two accounts after the account nodes. It is removed again before the
                // finally resets.
                CacheManager.AddProject(multi);
                Assert.Equal(new[] { "bd-valid", "qh-valid", "跨账户项目" }, tree.Nodes.Select(n => NodeName(tree, n)));
                CacheManager.RemoveProject(multi);
            }
            finally
            {
                // The window is closed before the caches are reset.
                CloseMainForm(form);
                CacheManager.ResetAccountCache(null);
                CacheManager.ResetProjectCache(null);
            }
        }

        [Fact]
        public void CheckingForm_NewerManifest_NeedsUpdateAndRunsNoStep()
        {
            // no local info file beside the tests: the stand-in's manifest (stubs/data/update/info) is newer
            bool ran = false;
            // The step must not run when an update is due. ShowDialog blocks until the form closes
            // itself, since no dialog handler runs here.
            using (CheckingForm form = new CheckingForm(new Uri(fixture.BaseUrl + "update/info"), new Dictionary<string, Action> { { "正在初始化数据...", () => ran = true } }))
            {
                form.ShowDialog();
                Assert.True(form.IsNeedUpdate);
            }
            Assert.False(ran);
        }
    }
}
