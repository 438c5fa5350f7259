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

namespace Backend.Tests.Medical.BidPage
{
    /// <summary>
    /// The bid page (竞价) of program 001 as a user works it, from behind the licence check as the try does: the main window
    /// starts as Program.Main starts it (the licence stand-in refuses the stored demo account), then the demo account is put
    /// into AccountCacheManager as valid and logged in, and the 竞价 page is selected. Fresh local database and stand-in
    /// server on port 28600 for each test. Demo material (stubs/data/health/account.json): plan 种植牙 with units 种植牙价格
    /// (3 words) and 种植牙医院 (2), plan 牙齿矫正 with unit 隐形矫正 (3); folders 重点词 (5100001, 5100004) and 矫正.
    /// </summary>
    [Collection("MedicalUI")]
    public class BidPageTests : IDisposable
    {
        private const long AccountId = 7100001;
        private const string Cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private StandInServer server;
        private MainForm main;
        private AutoBidControl bid;

        public BidPageTests()
        {
            string taskFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];
            if (Directory.Exists(taskFolder))
            {
                Directory.Delete(taskFolder, true);
            }
            AccountCacheManager.ResetLocalAccounts(null);
            LocalDataBLL.Default.SaveBaiduTuiguangUser(new VALNOTRAAccountData { ID = AccountId, Name = "health-demo", Password = "demo-pass-3", Token = "demo-token-3" });
        }

        public void Dispose()
        {
            CloseBidPage();
            BaiduAccountCookie cookie = CookieManager.GetCookie(AccountId);
            if (cookie != null)
            {
                cookie.Account.Password = "wrong";   // drops this test's session from the process-wide CookieManager
                cookie.AutoRefresh();
            }
            CommonConfigManager.InternalConfig.RedirectUpdateUrl = string.Empty;
            AccountCacheManager.ResetLocalAccounts(null);
            WebRequest.DefaultWebProxy = previousProxy;
            if (server != null)
            {
                server.Dispose();
            }
        }

        #region helpers

        private static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private T Bid<T>(string name)
        {
            return Field<T>(bid, name);
        }

        /// <summary>
        /// The stand-ins, reached through the proxy, on a free port; on port 28600 where the SEM API's WCF endpoints of
        /// tests/App.config are needed.
        /// </summary>
        private void Serve(bool api = false)
        {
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
            List<long> planIds = MedicalMaterialInterface.Instance.GetAllCampaigns(AccountId, Cookie, PerformanceTimeRange.Today).Select(p => p.PlanID).ToList();
            MedicalMaterialInterface.Instance.DownloadBaiduVALNOTRAMaterial(true, AccountId, Cookie, planIds, PerformanceTimeRange.Today);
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
            Application.DoEvents();
            VALNOTRAAccountData demo = AccountCacheManager.LocalAccounts.Single();
            demo.IsLocalAccount = false;
            demo.IsExpired = false;
            AccountCacheManager.ResetLocalAccounts(new List<VALNOTRAAccountData> { demo });
            CookieManager.AutoLoadCookie(AccountCacheManager.ValidAccounts);
            bid = Field<AutoBidControl>(main, "autoBidControl1");
            RibbonControl ribbon = Field<RibbonControl>(main, "ribbon");
            ribbon.SelectedPage = Field<RibbonPage>(main, "ribbonPageAutoBid");
            Settle();
        }

        /// <summary>As MedicalStartTests closes its main windows: off every process-wide event and watcher it joined.</summary>
        private void CloseBidPage()
        {
            if (main == null)
            {
                return;
            }
            HashSet<object> ours = new HashSet<object> { main, bid, Field<HomeControl>(main, "homeControl1") };
            main.Close();
            main.Dispose();
            main = null;
            foreach (Type type in new[] { typeof(AccountCacheManager), typeof(CookieManager), typeof(CommonConfigManager), typeof(AutoRunTaskManager), typeof(AutoBidPool), typeof(ApiRankCrawlerService) })
            {
                Detach(null, type, ours);
            }
            foreach (object instance in new object[] { GettingPositionManager.Instance, LoggingManager.Instance, CrawlerService.GetInstance() })
            {
                Detach(instance, instance.GetType(), ours);
            }
            foreach (Type type in new[] { typeof(CommonConfigManager), typeof(AutoRunTaskManager) })
            {
                FieldInfo watcher = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Single(f => f.FieldType == typeof(CustomThread));
                ((CustomThread)watcher.GetValue(null)).Cancel();
                watcher.SetValue(null, null);
            }
            // the task caches are process-wide, and the next test's fresh database numbers its tasks from 1 again
            AutoBidTaskCacheManager.GetTask().ForEach(t => AutoBidTaskCacheManager.RemoveTask(t.AccountId, t));
            AutoBidWordCacheManager.ResetWords(Enumerable.Range(1, 20));
        }

        private static void Detach(object owner, Type type, HashSet<object> targets)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (owner == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (FieldInfo field in type.GetFields(flags).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                Delegate handlers = (Delegate)field.GetValue(owner);
                foreach (Delegate handler in handlers == null ? new Delegate[0] : handlers.GetInvocationList().Where(h => targets.Contains(h.Target)))
                {
                    field.SetValue(owner, Delegate.Remove((Delegate)field.GetValue(owner), handler));
                }
            }
        }

        /// <summary>Pumps messages until the page's material-tree and word loads have finished and their results are shown.</summary>
        private void Settle()
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            Func<string, bool> busy = name => { CustomThread t = Bid<CustomThread>(name); return t != null && t.Status != CustomThreadStatus.Completed; };
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            while ((busy("accountTreeThread") || busy("wordThread") || Bid<bool>("IsResetingAddingTree")) && DateTime.Now < end);
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
            }
        }

        /// <summary>A click on a ribbon or menu item, as the toolkit raises it.</summary>
        private static void Click(BarItem item)
        {
            typeof(BarItem).GetMethod("OnItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { null });
        }

        /// <summary>A click on the check box of the material-tree node showing the named plan, unit or folder.</summary>
        private void Tick(string name)
        {
            TreeList tree = Bid<TreeList>("treeListAddingWord");
            TreeListNode node = Nodes(tree.Nodes).Single(n => ((CustomAddingTreeNode)tree.GetDataRecordByNode(n)).Name == name);
            typeof(TreeList).GetMethod("UserCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { node });
            Settle();
        }

        private static IEnumerable<TreeListNode> Nodes(IEnumerable<TreeListNode> nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        private List<AutoBidKeyword> GridWords()
        {
            GridView view = Bid<GridView>("gridViewWords");
            return Enumerable.Range(0, view.DataRowCount).Select(i => (AutoBidKeyword)view.GetRow(i)).ToList();
        }

        private AutoBidTask StoredTask()
        {
            return TaskBll.Instance.GetAllTasks(AccountId).Single(t => t.Id == bid.CurrentTask.Id);
        }

        /// <summary>The task's keywords as stored by TaskBll.</summary>
        private IEnumerable<string> StoredWords()
        {
            return TaskBll.Instance.GetTaskKeyword(StoredTask(), AccountId).Select(w => w.Name).OrderBy(n => n);
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm), else null.</summary>
        private static string MessageText(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? null : (string)text.GetValue(f);
        }

        private static void Answer(Form dialog, DialogResult result = DialogResult.OK)
        {
            dialog.DialogResult = result;
        }

        /// <summary>
        /// Runs action while a timer hands each modal dialog that opens to the next handler (posted to the dialog);
        /// a dialog beyond them is closed with Cancel and fails the test.
        /// </summary>
        private static void WithDialogs(Action action, params Action<Form>[] handlers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            List<string> unexpected = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Controls.Count > 0 && !(f.Controls[0] is LoadingControl) && seen.Add(f)).ToList())
                    {
                        if (queue.Count > 0)
                        {
                            Action<Form> handler = queue.Dequeue();
                            dialog.BeginInvoke(new Action(() => handler(dialog)));
                        }
                        else
                        {
                            unexpected.Add(dialog.Text + " " + MessageText(dialog));
                            dialog.DialogResult = DialogResult.Cancel;
                        }
                    }
                };
                timer.Start();
                action();
            }
            Assert.Empty(unexpected);
            Assert.Empty(queue);
        }

        /// <summary>Picks the entry with the given value in a ribbon combo box, as the user does.</summary>
        private void Choose(string edit, object value)
        {
            BarEditItem item = Field<BarEditItem>(main, edit);
            item.EditValue = ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)item.Edit).Items.Cast<CustomBarItemModel>().Single(m => m.Value.Equals(value));
        }

        private object Shown(string edit)
        {
            object value = Field<BarEditItem>(main, edit).EditValue;
            return value is CustomBarItemModel ? ((CustomBarItemModel)value).Value : value;
        }

        #endregion

        [Fact]
        public void Tasks_AddedRenamedInlineAndDeleted_ThroughButtonsAndMenu_AnEmptyNameRefused()
        {
            Serve();
            OpenBidPage();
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
            OpenBidPage();
            GridView view = Bid<GridView>("gridViewWords");
            Choose("barEditSpeed", BidSpeed.Fast);
            Choose("barEditDevice", BidDevice.PC);
            view.Columns["Impressions"].Visible = false;   // 展示量 hidden from the column menu while the device is PC
            Choose("barEditDevice", BidDevice.All);
            Assert.True(view.Columns["Impressions"].Visible);
            Choose("barEditDevice", BidDevice.PC);
            Assert.False(view.Columns["Impressions"].Visible);
            Choose("barEditLeftRank", 3);
            Field<BarEditItem>(main, "barEditLeftMaxBid").EditValue = "12.5";
            Choose("barEditOverLimit", StrategyOverlimitedPrice.CeilingPrice);
            Choose("barEditReached", StrategyReachedPosition.EqualSkip);
            Field<BarEditItem>(main, "barEditIsReview").EditValue = true;
            BarCheckItem region = Field<Dictionary<int, BarCheckItem>>(main, "dicRegionItems").Values.Single(i => i.Caption == "北京");
            Click(region);

            CloseBidPage();
            OpenBidPage();
            Assert.Equal(new object[] { BidSpeed.Fast, BidDevice.PC, 3, 12.5f, StrategyOverlimitedPrice.CeilingPrice, StrategyReachedPosition.EqualSkip, true },
                new[] { "barEditSpeed", "barEditDevice", "barEditLeftRank", "barEditLeftMaxBid", "barEditOverLimit", "barEditReached", "barEditIsReview" }.Select(Shown));
            Assert.True(region.Checked);
            Assert.False(Bid<GridView>("gridViewWords").Columns["Impressions"].Visible);
        }
    }
}
