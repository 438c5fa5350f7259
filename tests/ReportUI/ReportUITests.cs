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
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using StandIns;
using VALNOTRA.Excel;
using VALNOTRA.Report.BLL.DataDownloader;
using VALNOTRA.Report.BLL.InterfaceImple;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Common.UIModel.ReportModel;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.UI.Control;
using VALNOTRA.Report.UI.Control.Custom;
using VALNOTRA.Report.UI.Control.Navigation;
using VALNOTRA.Report.UI.Control.Project;
using VALNOTRA.Report.UI.Control.ReportControl;
using VALNOTRA.Report.UI.Control.Sync;
using Xunit;

namespace Backend.Tests.ReportUI
{
    /// <summary>
    /// Empty test databases and every stand-in (Baidu SEM API on the App.config port, the search-keyword
    /// service through the proxy) over stubs/data; then, as a try past the licence check (which the
    /// stand-in licence server refuses), two valid accounts are put into CacheManager directly.
    /// </summary>
    public sealed class ReportUIFixture : IDisposable
    {
        /// <summary>
        /// Tests below use 6101001 literally, so it has to stay equal to this ID.
        /// </summary>
        public readonly BaiduAccount Baidu = new BaiduAccount { ID = 6101001, Name = "baidu-demo", Password = "demo-pass-1", Token = "demo-token-1", IsExpired = false };
        public readonly QihuAccount Qihu = new QihuAccount { ID = 3601001, Name = "qihu-demo", Password = "demo-pass-2", APIKey = "demo-api-key-360", IsExpired = false };
        private readonly StandInServer server;
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;

        public ReportUIFixture()
        {
            // Deleting both local database folders makes every run start from empty databases.
            foreach (string key in new[] { "EditorSystemDataDB", "EditorMaterialDB" })
            {
                // The paths are built by plain concatenation, so each configured value has to
                // begin with a path separator.
                string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings[key];
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            server = new StandInServer(DataFolder());
            // The port is fixed, so two fixtures cannot run side by side on one machine.
            server.Start(28600);
            // All WebRequest traffic is routed through the server as a proxy. Dispose restores the
            // previous proxy.
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            CacheManager.ResetAccountCache(new VALNOTRAAccountBase[] { Baidu, Qihu });
            // Tests start with no projects, and those that add some reset the cache afterwards.
            CacheManager.ResetProjectCache(null);
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = previousProxy;
            server.Dispose();
        }

        private static string DataFolder([CallerFilePath] string source = "")
        {
            // CallerFilePath is fixed at compile time to this source file, so the data folder is
            // found relative to the source tree, not the build output.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "data");
        }
    }

    /// <summary>
    /// All ReportUI tests share one fixture and run one after another. They share static caches and
    /// the default proxy, so they must not overlap.
    /// </summary>
    [CollectionDefinition("ReportUI")]
    public class ReportUICollection : ICollectionFixture<ReportUIFixture> { }

    /// <summary>
    /// Drives the program's dialogs: while an action runs (dialogs are modal), a UI timer hands every
    /// open form to the handler, which answers it like a user would.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Returns, in order, the text of every form that was answered or closed.
        /// </summary>
        public static List<string> Run(Action action, Func<Form, bool> answer)
        {
            var seen = new List<string>();
            var done = new HashSet<Form>();
            // Saved and restored in finally, so later tests keep their own context.
            var previous = System.Threading.SynchronizationContext.Current;
            // the program's background work reports back through the UI thread's context, as in the program
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // A Windows Forms timer ticks on the UI thread, including inside a modal dialog's
            // message loop. That lets it answer dialogs while the action is still blocked.
            using (var timer = new Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Each form is handled once, and hidden forms are skipped until they are
                        // shown.
                        if (done.Contains(f) || !f.Visible) continue;
                        string text = MessageText(f);
                        // When the handler returns false for a form that is not a message box, the
                        // form is checked again on the next tick. This lets a handler wait for
                        // state, such as a tree being filled.
                        if (answer(f)) { done.Add(f); seen.Add(text ?? f.Text); }
                        else if (text != null) { done.Add(f); seen.Add(text); f.Close(); }   // an unexpected message fails the test, not hangs it
                    }
                };
                timer.Start();
                // Once the action returns, the timer is disposed, so any form still open is no
                // longer answered.
                try { action(); }
                finally { System.Threading.SynchronizationContext.SetSynchronizationContext(previous); }
            }
            return seen;
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm), else null.</summary>
        public static string MessageText(Form f)
        {
            // Reflection on a private field: any form without it is treated as a non-message form.
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi == null ? null : (string)fi.GetValue(f);
        }

        public static T Get<T>(object owner, string field)
        {
            // Searches base types until the field is found. A missing name throws
            // NullReferenceException once BaseType becomes null.
            for (Type t = owner.GetType(); ; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                if (fi != null) return (T)fi.GetValue(owner);
            }
        }

        public static void Call(object owner, string method, params object[] args)
        {
            // Private methods declared on base types are not found. A missing name throws
            // NullReferenceException.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>Clicks after the timer's tick returns, so a dialog the click opens runs its own loop.</summary>
        public static void Click(Control owner, string button)
        {
            Button b = Get<Button>(owner, button);
            owner.BeginInvoke(new Action(b.PerformClick));
        }

        /// <summary>Answers the save dialog (Mono's managed FileDialog) with a path.</summary>
        public static bool SaveAs(Form f, string path)
        {
            var dialog = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f) as FileDialog;
            // Not a file dialog: leave the form for a later tick.
            if (dialog == null) return false;
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            // Deferred like Click, so the dialog closes only after this handler has returned.
            f.BeginInvoke(new Action(Get<Button>(dialog, "openSaveButton").PerformClick));
            return true;
        }
    }

    [Collection("ReportUI")]
    public class ReportUITests
    {
        /// <summary>
        /// Column order of the raw-data export; the comparisons below depend on this order.
        /// </summary>
        private static readonly string[] ExportColumns = { "账户名称", "推广计划名称", "推广单元名称", "关键词", "匹配类型", "搜索词", "平均点击价格", "点击时间", "IP地址", "省份", "城市", "来源网址", "跳转网址", "浏览器类型", "出价", "展示", "点击", "花费" };
        private readonly ReportUIFixture fixture;

        public ReportUITests(ReportUIFixture fixture) { this.fixture = fixture; }

        private static DateTime Day(int month, int day) { return new DateTime(2024, month, day); }

        /// <summary>
        /// As MainForm does when a tree node gets focus: the manager puts the report pages into the main
        /// window's tab control and refreshes the selected report for the node.
        /// </summary>
        private static ACSearchWordReportControl OpenReport(Form host, NavigationNode node)
        {
            var tabs = new XtraTabControl { Dock = DockStyle.Fill };
            host.Controls.Add(tabs);
            host.Size = new System.Drawing.Size(1000, 700);
            host.Show();
            ReportControlManager.Default.ActiveManager(tabs);
            // The call without a node rebuilds the pages; the next call loads them for the node.
            ReportControlManager.Default.RefreshTabControl(new ReportLoadCondition());   // no node: the pages are built anew
            // Set before the refresh that uses it.
            CacheManager.CurrentNode = node;
            ReportControlManager.Default.RefreshTabControl(new ReportLoadCondition { CurrentNode = node, IsForceRefresh = false });
            // Lets queued UI work run so the selected tab already holds the report control.
            Application.DoEvents();
            return (ACSearchWordReportControl)tabs.SelectedTabPage.Controls.OfType<ACSearchWordReportControl>().Single();
        }

        /// <summary>Picks 自定义时间 in the date combo and answers DateRangeSelectorForm.</summary>
        private static List<string> ChooseRange(ACSearchWordReportControl report, DateTime start, DateTime end, bool thenCancel = false)
        {
            var combo = Ui.Get<DateRangeSelectorComboBox>(report, "dateRangeSelectorComboBox");
            bool answered = false;
            // Setting the index opens the range dialog modally, which is why this runs inside
            // Ui.Run.
            return Ui.Run(() => combo.SelectedIndex = 4, f =>
            {
                if (f is DateRangeSelectorForm && !answered)
                {
                    answered = true;
                    Ui.Get<DevExpress.XtraEditors.DateEdit>(f, "dateEditStart").EditValue = start;
                    Ui.Get<DevExpress.XtraEditors.DateEdit>(f, "dateEditEnd").EditValue = end;
                    Ui.Click(f, "simpleButtonOK");
                    // False keeps the form under watch and out of the returned list.
                    return false;
                }
                if (Ui.MessageText(f) != null)
                {
                    f.Close();
                    // After the message closes, the range dialog is still open and modal. It is
                    // cancelled from a queued call, since otherwise it would block.
                    if (thenCancel) f.BeginInvoke(new Action(() => Application.OpenForms.OfType<DateRangeSelectorForm>().Single().Close()));
                    return true;
                }
                // The missing-day dialog counts as answered and is left to run on its own.
                return f is SyncLostDataForm;
            });
        }

        /// <summary>
        /// Clicks 生成报告. The missing-day dialog downloads on its own and closes when every day succeeded;
        /// with a failed day it waits for 确定, which is clicked (the dialog's caption is returned then).
        /// </summary>
        private static List<string> BuildReport(ACSearchWordReportControl report)
        {
            return Ui.Run(() => Ui.Get<Button>(report, "buttonCreateReport").PerformClick(), f =>
            {
                // The dialog is ignored until its button reads 确定, which only happens after a
                // failed day.
                if (!(f is SyncLostDataForm) || Ui.Get<Button>(f, "simpleButtonClose").Text != "确定") return false;
                Ui.Click(f, "simpleButtonClose");
                return true;
            });
        }

        [Fact]
        public void ClosingWithNoNodeEverSelected_SavesWithoutError()
        {
            // A manager that never had a node must still close without throwing.
            new ReportControlManager().Close();
        }

        [Fact]
        public void RenamingTheFocusedProject_TheReportHeaderTakesTheNewName()
        {
            // A single Baidu plan makes this a single-account project, whose header prefix the
            // asserts check.
            DataProject project = new DataProject { Id = 903, Name = "旧项目名", PlanIdData = new List<PlanIdData> { new PlanIdData { AccountId = 6101001, SearchType = SearchEngineType.Baidu, PlanIds = new long[] { 7001 } } } };
            CacheManager.ResetProjectCache(new[] { project });
            try
            {
                using (var host = new Form())
                {
                    ACSearchWordReportControl report = OpenReport(host, new NavigationNode(fixture.Baidu));
                    var navigation = new VALNOTRANavigationControl { Dock = DockStyle.Left };
                    host.Controls.Add(navigation);
                    // as MainForm joins them: the focused node refreshes the report tabs
                    navigation.FocusedNodeChanged += node => ReportControlManager.Default.RefreshTabControl(new ReportLoadCondition { CurrentNode = node, IsForceRefresh = false });
                    navigation.RefreshControl();
                    TreeList tree = Ui.Get<TreeList>(navigation, "treeList");
                    tree.FocusedNode = tree.Nodes[0].Nodes[0];
                    Assert.Equal("单账户项目：旧项目名", Ui.Get<Label>(report, "labelProject").Text);

                    project.Name = "新项目名";   // 编辑项目: the dialog renames the project in place, then its node is refreshed
                    navigation.RefreshNavigationNode(new NavigationNode(project));
                    Assert.Equal("单账户项目：新项目名", Ui.Get<Label>(report, "labelProject").Text);
                }
            }
            finally
            {
                CacheManager.ResetProjectCache(null);
            }
        }

        [Fact]
        public void Project_AddEditDelete_TwoPlansFromTheBaiduStandIn()
        {
            DataProject project;
            using (var form = new ProjectEditForm(null))
            {
                // This handler runs on every tick: first it selects the account, then it waits
                // until the tree shows that account with its two plans.
                var shown = Ui.Run(() => Assert.Equal(DialogResult.OK, form.ShowDialog()), f =>
                {
                    if (f != form) return false;
                    var accounts = Ui.Get<ListBox>(form, "listBoxControlAccount");
                    var tree = Ui.Get<TreeList>(form, "treeListSingle");
                    if (accounts.SelectedItem == null) { accounts.SelectedItem = fixture.Baidu; return false; }
                    if (tree.Nodes.Count != 1 || tree.Nodes[0].Nodes.Count != 2) return false;
                    // UserCheck is private and is called by reflection to act as a user's tick, so
                    // the change spreads to child nodes.
                    Ui.Call(tree, "UserCheck", tree.Nodes[0]);   // ticks the account: both plans follow
                    Ui.Get<DevExpress.XtraEditors.TextEdit>(form, "textEditName").Text = "品牌项目";
                    Ui.Click(form, "simpleButtonOK");
                    return true;
                });
                // Only the form itself was answered; any message box would add an entry here.
                Assert.Single(shown);
                project = form.Project;
            }
            // MainForm's 添加项目: save, then the cache (which adds the tree node)
            project.Id = ReportBLL.Default.AddProject(project);
            CacheManager.AddProject(project);
            DataProject saved = ReportBLL.Default.GetAllProjects().Single(p => p.Id == project.Id);
            Assert.Equal("品牌项目", saved.Name);
            Assert.Equal(6101001, saved.PlanIdData.Single().AccountId);
            Assert.Equal(new long[] { 7001, 7002 }, saved.PlanIdData.Single().PlanIds.OrderBy(p => p));
            Assert.Contains(project, CacheManager.GetSingleProject(6101001, SearchEngineType.Baidu));

            // 编辑项目: the stored plans come up ticked; untick one and rename
            using (var form = new ProjectEditForm(project))
            {
                Ui.Run(() => Assert.Equal(DialogResult.OK, form.ShowDialog()), f =>
                {
                    var tree = Ui.Get<TreeList>(form, "treeListSingle");
                    // Waits until the stored plans have been ticked on load.
                    if (f != form || tree.Nodes.Count != 1 || !tree.Nodes[0].Checked) return false;
                    Ui.Call(tree, "UserCheck", tree.Nodes[0].Nodes.Single(n => ((VALNOTRAPlanBase)tree.GetDataRecordByNode(n)).ID == 7002));
                    Ui.Get<DevExpress.XtraEditors.TextEdit>(form, "textEditName").Text = "品牌项目2";
                    Ui.Click(form, "simpleButtonOK");
                    return true;
                });
            }
            // The dialog changed project in place; this stores the change.
            ReportBLL.Default.UpdateProject(project);
            saved = ReportBLL.Default.GetAllProjects().Single(p => p.Id == project.Id);
            Assert.Equal("品牌项目2", saved.Name);
            Assert.Equal(new long[] { 7001 }, saved.PlanIdData.Single().PlanIds);

            // 删除项目
            ReportBLL.Default.DeleteProject(project);
            CacheManager.RemoveProject(project);
            Assert.DoesNotContain(ReportBLL.Default.GetAllProjects(), p => p.Id == project.Id);
            Assert.Empty(CacheManager.GetSingleProject(6101001, SearchEngineType.Baidu));
        }

        [Fact]
        public void Report_ForAccountOverRange_DownloadsTheMissingDayAndFillsTheAnalyses()
        {
            // Days 1 and 2 are downloaded beforehand, so day 3 is the only day missing from the
            // chosen range.
            SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, 6101001, Day(3, 1), Day(3, 1));
            SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, 6101001, Day(3, 2), Day(3, 2));
            using (var host = new Form())
            {
                ACSearchWordReportControl report = OpenReport(host, new NavigationNode(fixture.Baidu));
                ChooseRange(report, Day(3, 1), Day(3, 3));
                // Precondition: day 3 is not yet stored before the report is built.
                Assert.DoesNotContain(Day(3, 3), ReportBLL.Default.GetExistReportDates(6101001, SearchEngineType.Baidu));

                Assert.Empty(BuildReport(report));   // the missing day downloads without a failure left to confirm

                Assert.Contains(Day(3, 3), ReportBLL.Default.GetExistReportDates(6101001, SearchEngineType.Baidu));
                Assert.Equal("3", Ui.Get<Label>(report, "labelKeywordCountWithClick").Text);
                Assert.Equal("6", Ui.Get<Label>(report, "labelKeywordClicks").Text);
                // Totals cover all three keywords: clicks 6 = 3 + 2 + 1 and cost 7.60 = 4.80 +
                // 1.70 + 1.10.
                Assert.Equal("7.60", Ui.Get<Label>(report, "labelKeywordTotalCost").Text);
                Assert.Equal("共6条数据", Ui.Get<Label>(report, "labelOrigilDataCount").Text);
                var keywords = ((List<KeywordAnalysisModel>)Ui.Get<DevExpress.XtraGrid.GridControl>(report, "gridControlKeyword").DataSource)
                    .SelectMany(m => m.KeywordDetail).ToDictionary(k => k.Keyword);
                Assert.Equal(3, keywords["示例诊所"].Clicks);
                Assert.Equal(4.8, keywords["示例诊所"].Cost, 6);
                Assert.Equal(3, keywords["示例诊所"].KeywordCount);
                Assert.Equal(2, keywords["口腔医院"].Clicks);
                Assert.Equal(1.7, keywords["口腔医院"].Cost, 6);
                var ips = (List<IpAnalysisModel>)Ui.Get<DevExpress.XtraGrid.GridControl>(report, "gridControlIp").DataSource;
                // IPs are grouped by their first three octets.
                Assert.Equal(5, ips.Single(i => i.IpRange == "198.51.100.*").AccessCount);
                var urls = (List<UrlAnalysisModel>)Ui.Get<DevExpress.XtraGrid.GridControl>(report, "gridControlURL").DataSource;
                Assert.Equal(4, urls.Single(u => u.UrlDomain == "www.baidu.com").AccessCount);
            }
        }

        [Fact]
        public void RawData_ExportsToXlsxCsvAndTxt_AndReadsBack()
        {
            // A unique folder for each run, removed in finally.
            string folder = Path.Combine(Path.GetTempPath(), "report-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, 6101001, Day(3, 1), Day(3, 2));
                using (var host = new Form())
                {
                    ACSearchWordReportControl report = OpenReport(host, new NavigationNode(fixture.Baidu));
                    ChooseRange(report, Day(3, 1), Day(3, 2));
                    BuildReport(report);
                    // the 原始数据 page, where the 导出 button is
                    Ui.Get<XtraTabControl>(report, "xtraTabControlReport").SelectedTabPage = Ui.Get<XtraTabPage>(report, "xtraTabPage5");
                    foreach (string ext in new[] { ".xlsx", ".csv", ".txt" })
                    {
                        string path = Path.Combine(folder, "原始数据" + ext);
                        var answered = Ui.Run(() => Ui.Get<Button>(report, "simpleButtonExport").PerformClick(), f => Ui.SaveAs(f, path));
                        // Only the save dialog was answered; an error box would add a second
                        // entry.
                        Assert.Single(answered);   // the save dialog only, no error message

                        DataTable back = ExcelService.Import(path);
                        Assert.Equal(ExportColumns, back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                        Assert.Equal(5, back.Rows.Count);
                        DataRow row = back.Rows.Cast<DataRow>().Single(r => (string)r["搜索词"] == "附近口腔医院");
                        Assert.Equal("口腔医院", row["关键词"]);
                        Assert.Equal("广泛", row["匹配类型"]);
                        // Cost reads back as "0.9" in all three formats.
                        Assert.Equal("0.9", row["花费"].ToString());
                    }
                    // a column hidden in the grid is left out, the rest still exported
                    Ui.Get<DevExpress.XtraGrid.Columns.GridColumn>(report, "colOriginalProvince").Visible = false;
                    string hidden = Path.Combine(folder, "原始数据-省份隐藏.csv");
                    // A failed export would show a message starting with 导出失败.
                    Assert.DoesNotContain(Ui.Run(() => Ui.Get<Button>(report, "simpleButtonExport").PerformClick(), f => Ui.SaveAs(f, hidden)), m => m.StartsWith("导出失败"));
                    Assert.Equal(ExportColumns.Where(c => c != "省份"), ExcelService.Import(hidden).Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void EmptyRangeIsRefused_RangeWithoutDataShowsNoRows()
        {
            using (var host = new Form())
            {
                ACSearchWordReportControl report = OpenReport(host, new NavigationNode(fixture.Baidu));
                var combo = Ui.Get<DateRangeSelectorComboBox>(report, "dateRangeSelectorComboBox");
                // Kept to check that the refused range does not replace it.
                DateRange before = combo.CurrentDateRange;

                // end before start: the dialog says so and stays; cancelling it keeps the former range
                Assert.Contains("开始日期不能晚于结束日期。", ChooseRange(report, Day(3, 5), Day(3, 1), thenCancel: true));
                // The same instance, not just equal values.
                Assert.Same(before, combo.CurrentDateRange);

                // a range the service has no data for: both days are fetched, the report has no rows
                ChooseRange(report, Day(4, 1), Day(4, 2));
                Assert.Empty(BuildReport(report));
                Assert.Equal("共0条数据", Ui.Get<Label>(report, "labelOrigilDataCount").Text);
                Assert.Equal("0", Ui.Get<Label>(report, "labelKeywordClicks").Text);
                // The grid is bound to an empty list rather than null.
                Assert.Empty((List<ACTrackData>)Ui.Get<DevExpress.XtraGrid.GridControl>(report, "gridControlOriginalData").DataSource);
            }
        }
    }
}
