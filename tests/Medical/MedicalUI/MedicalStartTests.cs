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
using StandIns;
using VALNOTRA.AutoBid.Engine;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.BaiduApiRank.Service;
using VALNOTRA.Baidu.Medical.UI;
using VALNOTRA.Baidu.Medical.UI.Controls;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.Common;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.Cookie;
using Xunit;

namespace Backend.Tests.Medical.MedicalUI
{
    /// <summary>
    /// Program 001 as Program.Main starts it, over a fresh local database (BaiduTuiguangTaskDB of tests/App.config, deleted
    /// first) and a fresh stand-in server on port 28600 (the SEM API's WCF endpoints of tests/App.config; licence server,
    /// sign-in and health.baidu.com through the proxy). The start-up check's update address is redirected to a manifest the
    /// stand-in does not have, so no update is due.
    /// </summary>
    [Collection("MedicalUI")]
    public class MedicalStartTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor replaces it, so Dispose can put it back.
        /// </summary>
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private readonly StandInServer server;
        /// <summary>
        /// Joined by concatenation, not Path.Combine, so the setting must start with a separator.
        /// </summary>
        private readonly string taskFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];

        public MedicalStartTests()
        {
            // Removed before every test, so start-up sees only the task files a test writes
            // itself.
            if (Directory.Exists(taskFolder))
            {
                Directory.Delete(taskFolder, true);
            }
            server = new StandInServer(DataFolder());
            // The port is fixed because the service endpoints in tests/App.config name 28600.
            server.Start(28600);
            WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
            CommonConfigManager.InternalConfig.RedirectUpdateUrl = server.BaseUrl + "update/none";
            // Reset here and in Dispose, so accounts cached by one test never reach the next.
            AccountCacheManager.ResetLocalAccounts(null);
        }

        public void Dispose()
        {
            // The session is dropped while the server still runs. The server goes last, after the
            // proxy is restored.
            DropSession(7100001);
            CommonConfigManager.InternalConfig.RedirectUpdateUrl = string.Empty;
            AccountCacheManager.ResetLocalAccounts(null);
            WebRequest.DefaultWebProxy = previousProxy;
            server.Dispose();
        }

        /// <summary>Drops the account's session from the process-wide CookieManager, so the next test logs in afresh.</summary>
        internal static void DropSession(long accountId)
        {
            BaiduAccountCookie cookie = CookieManager.GetCookie(accountId);
            if (cookie != null)
            {
                cookie.Account.Password = "wrong";
                cookie.AutoRefresh();
            }
        }

        internal static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", "..", "stubs", "data");
        }

        /// <summary>A private field of owner, declared on its type or a base type.</summary>
        internal static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            // GetField with NonPublic | Instance does not return private fields of base types,
            // hence the walk. A name no type declares walks past object to null and throws
            // NullReferenceException.
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>As Program.Main does: the constructor runs the start-up check and its data step, Show runs OnLoad.</summary>
        private static MainForm OpenMainForm()
        {
            MainForm form = new MainForm();
            form.Show();
            // Lets messages queued during construction and load run before the caller asserts.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Closes the window, takes its and its pages' handlers off the process-wide events and handlers it joined, and
        /// cancels the power-off and schedule watchers its OnLoad started, so a later start runs fresh ones (a program has
        /// one main window; the tests open several). A run still going (a test that failed mid-run) is stopped first as
        /// the power-off does it, so closing asks nothing.
        /// </summary>
        internal static void CloseMainForm(MainForm form)
        {
            AutoBidControl page = Field<AutoBidControl>(form, "autoBidControl1");
            // Taken before Dispose. Detach removes only handlers whose target is one of these.
            HashSet<object> ours = new HashSet<object> { form, page, Field<HomeControl>(form, "homeControl1") };
            // Must come before Close, so closing raises no question.
            page.OnAppClosing(true);
            form.Close();
            // A new delegate for the same target and method equals the one attached, so -= removes
            // it. A wrong method name makes GetMethod return null, and CreateDelegate then throws.
            Application.ThreadException -= (System.Threading.ThreadExceptionEventHandler)Handler(typeof(System.Threading.ThreadExceptionEventHandler), form, "Application_ThreadException");
            AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Handler(typeof(UnhandledExceptionEventHandler), form, "CurrentDomain_UnhandledException");
            form.Dispose();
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
                // Single needs exactly one static CustomThread field per type. OnLoad must have
                // started the watcher, or Cancel throws on null. Clearing the field lets the next
                // start create a fresh one.
                FieldInfo watcher = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Single(f => f.FieldType == typeof(CustomThread));
                ((CustomThread)watcher.GetValue(null)).Cancel();
                watcher.SetValue(null, null);
            }
        }

        private static Delegate Handler(Type type, object owner, string method)
        {
            return Delegate.CreateDelegate(type, owner, owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance));
        }

        private static void Detach(object owner, Type type, HashSet<object> targets)
        {
            // A field-like event keeps its handlers in a delegate field, which is what this finds.
            // Private fields of base types are not returned.
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (owner == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (FieldInfo field in type.GetFields(flags).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                Delegate handlers = (Delegate)field.GetValue(owner);
                // Delegates are immutable: each Remove returns a new list. So the field is re-read
                // and written back per handler, and it becomes null when the last handler goes.
                foreach (Delegate handler in handlers == null ? new Delegate[0] : handlers.GetInvocationList().Where(h => targets.Contains(h.Target)))
                {
                    field.SetValue(owner, Delegate.Remove((Delegate)field.GetValue(owner), handler));
                }
            }
        }

        /// <summary>
        /// Runs action while a timer hands each modal dialog that opens to the next handler (posted to the dialog);
        /// a dialog beyond them fails the test, and from then on every dialog still open (one that stays open after a
        /// failure it reports) is closed with Cancel.
        /// </summary>
        internal static void WithDialogs(Action action, params Action<Form>[] handlers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
            // Forms already open are never taken as dialogs.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            List<string> unexpected = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // seen.Add inside the filter counts each dialog once, and ToList runs it
                    // before the loop. Forms whose first control is a LoadingControl are passed
                    // over.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Controls.Count > 0 && !(f.Controls[0] is LoadingControl) && seen.Add(f)).ToList())
                    {
                        if (queue.Count > 0)
                        {
                            Action<Form> handler = queue.Dequeue();
                            // Posted so Tick returns first. A handler that opens its own modal
                            // dialog would otherwise block the timer.
                            dialog.BeginInvoke(new Action(() => handler(dialog)));
                        }
                        else
                        {
                            unexpected.Add(dialog.Text + " " + ReportUI.Ui.MessageText(dialog));
                        }
                    }
                    // Once anything is unexpected, every dialog seen, answered ones included, is
                    // cancelled on each tick so that action can return.
                    if (unexpected.Count > 0)
                    {
                        foreach (Form open in seen.Where(f => f.Modal && f.Visible).ToList())
                        {
                            open.DialogResult = DialogResult.Cancel;
                        }
                    }
                };
                timer.Start();
                action();
            }
            // An unused handler fails the test just as an extra dialog does.
            Assert.Empty(unexpected);
            Assert.Empty(queue);
        }

        [Fact]
        public void StartUp_StoredAccountRefusedByTheLicenceServer_LocalAndExpired_NoneValid_OrphanTaskFileCleaned()
        {
            LocalDataBLL.Default.SaveBaiduTuiguangUser(new VALNOTRAAccountData { ID = 7100001, Name = "health-demo", Password = "demo-pass-3", Token = "demo-token-3" });
            string orphan = Path.Combine(taskFolder, "Task_987654");
            File.WriteAllText(orphan, string.Empty);
            MainForm form = OpenMainForm();
            try
            {
                VALNOTRAAccountData account = Assert.Single(AccountCacheManager.LocalAccounts);
                Assert.Equal("demo-pass-3", account.Password);
                Assert.True(account.IsLocalAccount);
                Assert.True(account.IsExpired);
                Assert.Null(account.EndDate);
                Assert.Empty(AccountCacheManager.ValidAccounts);
                Assert.False(File.Exists(orphan));
                GridView view = Field<GridView>(Field<HomeControl>(form, "homeControl1"), "gridViewAccount");
                Assert.Equal("未授权", ((VALNOTRAAccountData)view.GetRow(0)).LimitStatusText);
            }
            finally
            {
                CloseMainForm(form);
            }
        }

        [Fact]
        public void AccountsPage_EmptyPasswordRefused_ThenTheDemoAccountLoggedInAndStoredAsNotAuthorised()
        {
            using (Form owner = new Form())
            {
                HomeControl home = new HomeControl();
                owner.Controls.Add(home);
                owner.Show();
                Form add = null;
                string refusal = null;
                int storedAtRefusal = -1;
                // The first click has no password and must be refused with a message. Nothing may
                // be stored at that point.
                WithDialogs(home.AddAccount, dialog =>
                {
                    add = dialog;
                    Field<TextBox>(dialog, "textBoxName").Text = "health-demo";
                    Field<TextBox>(dialog, "textBoxToken").Text = "demo-token-3";
                    Field<Button>(dialog, "buttonOK").PerformClick();
                }, message =>
                {
                    refusal = message.Text;
                    storedAtRefusal = LocalDataBLL.Default.GetAllBaiduTuiguangUser().Count;
                    message.DialogResult = DialogResult.OK;
                    // once the refusal has returned from the dialog's closing handler
                    Timer later = new Timer { Interval = 300 };
                    // later is disposed in its own first tick, so it fires once. The add dialog
                    // stays open after the refusal and is clicked again with the password.
                    later.Tick += (s, e) =>
                    {
                        later.Dispose();
                        Field<TextBox>(add, "textBoxPassword").Text = "demo-pass-3";
                        Field<Button>(add, "buttonOK").PerformClick();
                    };
                    later.Start();
                });

                Assert.Equal("添加账户", refusal);
                Assert.Equal(0, storedAtRefusal);
                VALNOTRAAccountData stored = Assert.Single(LocalDataBLL.Default.GetAllBaiduTuiguangUser());
                Assert.Equal(7100001, stored.ID);
                Assert.Equal("demo-token-3", stored.Token);
                Assert.Equal(5688.5, stored.AccountBalance);
                VALNOTRAAccountData cached = Assert.Single(AccountCacheManager.LocalAccounts);
                Assert.True(cached.IsLocalAccount && cached.IsExpired);
                Assert.Empty(AccountCacheManager.ValidAccounts);
                Assert.NotNull(CookieManager.GetCookie(7100001));
                VALNOTRAAccountData row = (VALNOTRAAccountData)Field<GridView>(home, "gridViewAccount").GetRow(0);
                Assert.Equal(new[] { "未授权", "已登录" }, new[] { row.LimitStatusText, row.LoginStatusText });
            }
        }

        [Fact]
        public void Skin_ChosenFromTheMenu_SavedAndAppliedAtTheNextStart()
        {
            const string key = "AutoBidTool_DefaultSkinSettingIndex";
            // Restored in finally, so the test leaves the saved config as it found it. 2 is only
            // the default when no index is stored.
            int saved = CustomConfig.Instance.Get<int>(key, 2);
            try
            {
                MainForm first = OpenMainForm();
                BarCheckItem choice = Field<BarSubItem>(first, "barSubItemSkin").ItemLinks.Select(l => (BarCheckItem)l.Item).Single(i => (int)i.Tag == 8);
                first.GetType().GetMethod("linkItem_ItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(first, new object[] { choice, new ItemClickEventArgs(choice, null) });
                CloseMainForm(first);
                // UserLookAndFeel.Default is process-wide. Clearing it makes the second start
                // apply the skin from the saved index, not from the first window.
                UserLookAndFeel.Default.SkinName = null;

                MainForm second = OpenMainForm();
                try
                {
                    Assert.Equal(CommonCenter.DevSkins[8], UserLookAndFeel.Default.SkinName);
                    Assert.Equal(new[] { 8 }, Field<BarSubItem>(second, "barSubItemSkin").ItemLinks.Select(l => (BarCheckItem)l.Item).Where(i => i.Checked).Select(i => (int)i.Tag));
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
    }
}
