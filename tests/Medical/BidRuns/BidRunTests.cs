using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Data.SQLite;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using StandIns;
using VALNOTRA.AutoBid.Engine;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI;
using VALNOTRA.Baidu.Medical.UI.Controls;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;
using Xunit;
using static Backend.Tests.Medical.MedicalUI.MedicalStartTests;
using Ui = Backend.Tests.ReportUI.Ui;

namespace Backend.Tests.Medical.BidRuns
{
    /// <summary>
    /// The bid page's runs as a user drives them, behind the licence check as the medical try gets there: the demo account
    /// stored and synced (material and hospital from the health.baidu.com stand-in) with a task 竞价任务 over 隐形矫正,
    /// 种植牙价格, 种植牙多少钱 and the paused 半口种植牙 (PC, target rank 2, max price 3.4, slow), over a fresh local database and a fresh stand-in
    /// server on port 28600; the program started as Program.Main does, the account then put into AccountCacheManager as valid
    /// and logged in, and the 竞价 page opened with the task's words in the grid. Bids (stubs/data/health): 隐形矫正 仁和 2.6,
    /// 青禾 2.3, demo 2.0, 明德 1.5; 种植牙价格 明德 3.0, demo 2.8, 康华 2.2; 种植牙多少钱 康华 4.0, 仁和 3.5, demo 3.2, 明德 2.5.
    /// </summary>
    [Collection("MedicalUI")]
    public class BidRunTests : IDisposable
    {
        /// <summary>
        /// The id is also inside the cookie used by the constructor.
        /// </summary>
        private const long AccountId = 7100001;
        private static readonly string[] Names = { "隐形矫正", "种植牙价格", "种植牙多少钱" };
        /// <summary>
        /// In the same order as Names, so 5100006 is 隐形矫正; 5100003, the paused 半口种植牙, is only put
        /// into the task.
        /// </summary>
        private static readonly long[] WinfoIds = { 5100006, 5100002, 5100001 };
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;
        private readonly StandInServer server;
        /// <summary>
        /// Kept so Dispose can put back the speed the runs set to 0.
        /// </summary>
        private readonly int slowSeconds = CommonConfigManager.InternalConfig.BidSlow;
        /// <summary>
        /// Deleted in the constructor, so a run's text log is the only file in its task folder.
        /// </summary>
        private readonly string logFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backup/bidlog", AccountId.ToString());
        private readonly MainForm form;
        private readonly AutoBidControl page;
        private readonly GridView grid;
        private readonly AutoBidTask task;
        private readonly string taskFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];

        public BidRunTests()
        {
            foreach (string folder in new[] { taskFolder, logFolder }.Where(Directory.Exists))
            {
                Directory.Delete(folder, true);
            }
            server = new StandInServer(DataFolder());
            // A fixed port for the WCF endpoints; if it is busy, construction fails.
            server.Start(28600);
            try
            {
                WebRequest.DefaultWebProxy = new WebProxy(server.BaseUrl);
                CommonConfigManager.InternalConfig.RedirectUpdateUrl = server.BaseUrl + "update/none";
                AccountCacheManager.ResetLocalAccounts(null);

                // Stored and synced as 添加账户 and 同步账户 leave it; the task as the task tree and the material tree save it
                const string cookie = "__cas__st__3=DEMOHEALTHSESSION3; __cas__id__3=7100001";
                var account = new VALNOTRAAccountData { ID = AccountId, Name = "health-demo", Password = "demo-pass-3", Token = "demo-token-3" };
                LocalDataBLL.Default.SaveBaiduTuiguangUser(account);
                List<long> planIds = MedicalMaterialInterface.Instance.GetAllCampaigns(AccountId, cookie, PerformanceTimeRange.Today).Select(p => p.PlanID).ToList();
                MedicalMaterialInterface.Instance.DownloadBaiduVALNOTRAMaterial(true, AccountId, cookie, planIds, PerformanceTimeRange.Today);
                TaskBll.Instance.SyncHospitalInfo(AccountId, cookie);
                AutoBidTask saved = TaskBll.Instance.SaveTask(new AutoBidTask
                {
                    AccountId = AccountId, Name = "竞价任务", BidSpeed = BidSpeed.Slow, BidDevice = BidDevice.PC, LeftDesiredPosition = 2, LeftMaxBid = 3.4f,
                    StrategyOverlimitedPrice = StrategyOverlimitedPrice.CeilingPrice, StrategyReachedPosition = StrategyReachedPosition.NoSkip,
                });
                // Four words: the three of WinfoIds and the paused 5100003.
                TaskBll.Instance.TaskAddKeyword(saved.Id, AccountId, LocalDataBLL.Default.GetKeywordByCondition(AccountId, WinfoIds.Concat(new[] { 5100003L }).ToList()).Select(w => AutoBidKeyword.ConvertFromWord(account, saved, w)));

                form = new MainForm();
                VALNOTRAAccountData demo = AccountCacheManager.LocalAccounts.Single();
                demo.IsLocalAccount = demo.IsExpired = false;
                // Reset with the changed account so the cache takes it as valid, before its
                // cookies are loaded.
                AccountCacheManager.ResetLocalAccounts(AccountCacheManager.LocalAccounts.ToList());
                CookieManager.AutoLoadCookie(AccountCacheManager.ValidAccounts);
                form.Show();
                Field<DevExpress.XtraBars.Ribbon.RibbonControl>(form, "ribbon").SelectedPage = Field<DevExpress.XtraBars.Ribbon.RibbonPage>(form, "ribbonPageAutoBid");
                page = Field<AutoBidControl>(form, "autoBidControl1");
                grid = Field<GridView>(page, "gridViewWords");
                // The words load in the background; 4 rows means the task's words are all shown.
                Pump(() => grid.RowCount == 4);
                task = page.CurrentTask;
            }
            catch
            {
                // Dispose copes with a null form and task, because these stay unassigned when
                // construction fails before them.
                Dispose();   // a failed start leaves no server, window or session behind for the next test
                throw;
            }
        }

        public void Dispose()
        {
            if (form != null)
            {
                CloseMainForm(form);
            }
            // The end-of-run notices are their own windows and would stay open into the next test.
            foreach (Form popup in Application.OpenForms.Cast<Form>().Where(f => f.Text == "系统提示").ToList())
            {
                popup.Close();
            }
            if (task != null)
            {
                AutoBidTaskCacheManager.RemoveTask(AccountId, task);
                // The task caches are process-wide and the next test's fresh database numbers
                // tasks from 1 again.
                AutoBidWordCacheManager.ResetWords(new[] { task.Id });
                AutoRunTaskManager.Reset(task.Id);
            }
            CommonConfigManager.InternalConfig.BidSlow = slowSeconds;
            DropSession(AccountId);
            CommonConfigManager.InternalConfig.RedirectUpdateUrl = string.Empty;
            AccountCacheManager.ResetLocalAccounts(null);
            WebRequest.DefaultWebProxy = previousProxy;
            server.Dispose();
        }

        /// <summary>Runs the message loop until done holds (30 s at most).</summary>
        private static void Pump(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                // Unlike Settle in BidPageTests, running out of time fails the test.
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Clicks a menu or ribbon item of owner as a user does (it must be enabled).</summary>
        private static void Click(object owner, string item)
        {
            BarItem bar = Field<BarItem>(owner, item);
            Assert.True(bar.Enabled, item);
            typeof(BarItem).GetMethod("OnItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { null });
        }

        /// <summary>Selects the grid rows of these keywords (the first focused) and opens the grid's context menu.</summary>
        private void SelectWords(params string[] names)
        {
            grid.ClearSelection();
            // The first name gets the focus; the menu's item states depend on the focused and
            // selected rows.
            grid.FocusedRowHandle = Enumerable.Range(0, grid.RowCount).First(h => Word(h).Name == names[0]);
            foreach (int h in Enumerable.Range(0, grid.RowCount).Where(h => names.Contains(Word(h).Name)))
            {
                grid.SelectRow(h);
            }
            // The menu is not opened for real, so its item states are refreshed here before Click
            // checks Enabled.
            page.GetType().GetMethod("RefreshGridContextMenuStatus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, null);
        }

        private AutoBidKeyword Word(int handle)
        {
            return (AutoBidKeyword)grid.GetRow(handle);
        }

        private AutoBidKeyword Word(string name)
        {
            return Enumerable.Range(0, grid.RowCount).Select(Word).Single(w => w.Name == name);
        }

        private AutoBidKeyword Stored(string name)
        {
            return TaskBll.Instance.GetTaskKeyword(task, AccountId).Single(w => w.Name == name);
        }

        private string LogText()
        {
            return Field<DevExpress.XtraEditors.MemoEdit>(page, "memoEditLog").Text;
        }

        private double LiveBid(long winfoId)
        {
            HealthData live = HealthData.For(server);
            lock (live.SyncRoot)   // the stand-in updates the bids under it
            {
                return (double)live.Root["words"].First(w => (long)w["winfoId"] == winfoId)["bid"];
            }
        }

        private bool Notified()
        {
            // The end-of-run notice carries this title.
            return Application.OpenForms.Cast<Form>().Any(f => f.Text == "系统提示");
        }

        /// <summary>The bid log rows saved in the task's Log_ file.</summary>
        private long SavedLogCount()
        {
            // Each task keeps its bid log rows in its own Log_<id> database in the task folder.
            using (var c = new SQLiteConnection("Data Source=" + Path.Combine(taskFolder, "Log_" + task.Id)))
            {
                c.Open();
                return (long)new SQLiteCommand("select count(*) from AutoBidLogs", c).ExecuteScalar();
            }
        }

        [Fact]
        public void GetRank_TwoKeywordsOnPc_TheGridShowsRankAndNeighbours_Stored()
        {
            SelectWords("种植牙价格", "种植牙多少钱");
            Click(page, "barButtonGridGetPosition");
            Pump(() => LogText().Contains("获取排名结束"));

            // 种植牙价格 at 2.8 is below 明德's 3.0 and above 康华's 2.2, so rank 2; 种植牙多少钱 at 3.2 is below
            // 4.0 and 3.5, so rank 3.
            Assert.Equal(new[] { "第 2 位", "第 3 位" }, new[] { Word("种植牙价格").PcOriginalPositionText, Word("种植牙多少钱").PcOriginalPositionText });
            Assert.Equal(new[] { "明德口腔医院", "康华口腔医院" }, new[] { Word("种植牙价格").LastAd, Word("种植牙价格").NextAd });
            Assert.Equal(new[] { "仁和口腔门诊", "明德口腔医院" }, new[] { Word("种植牙多少钱").LastAd, Word("种植牙多少钱").NextAd });
            // 隐形矫正 was not selected, so it keeps no rank.
            Assert.Equal("-", Word("隐形矫正").PcOriginalPositionText);
            Assert.Equal(new[] { 2, 3 }, new[] { Stored("种植牙价格").PcCurrentPosition, Stored("种植牙多少钱").PcCurrentPosition });
            Assert.Equal(new[] { 1, 1 }, new[] { Stored("种植牙价格").PcCurrentPositionType, Stored("种植牙多少钱").PcCurrentPositionType });
        }

        [Fact]
        public void GetRank_FromTheGridMenuOnATaskForBothDevices_PcAndMobileRanksShownAndStored()
        {
            // Set only on the task object, which the rank query reads.
            task.BidDevice = BidDevice.All;   // 调词设备 全部
            string[] names = { "种植牙价格", "种植牙多少钱" };
            SelectWords(names);
            Click(page, "barButtonGridGetPosition");
            Pump(() => LogText().Contains("获取排名结束"));

            Assert.Equal(new[] { "第 2 位", "顶2", "第 3 位", "顶3" }, names.Select(Word).SelectMany(w => new[] { w.PcOriginalPositionText, w.MobileOriginalPositionText }));
            Assert.Equal(new[] { 2, 2, 3, 3 }, names.Select(Stored).SelectMany(w => new[] { w.PcCurrentPosition, w.MoblieCurrentPosition }));
        }

        [Fact]
        public void AutoBid_ThreeKeywordsAndAPausedOne_EndAtTheStandInsBidsAndRanks_SummaryLogAndHistorySaved()
        {
            CommonConfigManager.InternalConfig.BidSlow = 0;
            Click(form, "barButtonRun");
            Assert.Equal("停止调词", Field<BarItem>(form, "barButtonRun").Caption);
            Pump(Notified);

            // as AutoBidPoolTests: 隐形矫正 up to rank 2, 种植牙价格 lowered while it holds rank 2, 种植牙多少钱 stops at the max price;
            // the paused 半口种植牙 is not bid
            Assert.Equal(new[] { 2.5, 2.3, 3.4 }, WinfoIds.Select(LiveBid));
            Assert.Equal(new[] { "第 2 位", "第 2 位", "第 3 位" }, Names.Select(n => Word(n).PcCurrentPositionText));
            Assert.Equal(new[] { 2.5f, 2.3f, 3.4f }, Names.Select(n => Word(n).PcCurrentPrice));
            Assert.Equal(new[] { 2, 2, 3 }, Names.Select(n => Stored(n).PcCurrentPosition));
            Assert.Equal("开始调词", Field<BarItem>(form, "barButtonRun").Caption);
            AutoBidSummary summary = Assert.Single(TaskBll.Instance.GetTaskAutoBidSummary(AccountId, task.Id));
            // Up for 2.0 to 2.5 and for 3.2 to 3.4, down for 2.8 to 2.3; the fourth completed
            // word, counted as same, is the paused one whose price is not changed.
            Assert.Equal((4, 2, 1, 1), (summary.WordCompletedCount, summary.UpPriceCount, summary.DownPriceCount, summary.SamePriceCount));
            Assert.Equal(Names.Sum(n => Word(n).BidData.logs.Count + Word(n).BidData.lastLogs.Count), SavedLogCount());
            // The text log is written in GB2312 and is the only file in the task's log folder.
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(logFolder, task.Id.ToString())).Single(), Encoding.GetEncoding("GB2312"));
            Assert.Contains("开始竞价，共3个关键词", log);
            Assert.Contains("竞价任务 竞价任务 结束。", log);

            string history = null, detail = null;
            WithDialogs(() => Field<SimpleButton>(page, "simpleButtonHistory").PerformClick(), dialog =>
            {
                history = Field<Label>(dialog, "labelCount").Text;
                dialog.Close();
            });
            WithDialogs(() => Field<SimpleButton>(page, "simpleButtonBidDetail").PerformClick(), dialog =>
            {
                detail = Field<Label>(dialog, "labelProgress").Text;
                dialog.Close();
            });
            Assert.Equal(new[] { "共 1 次竞价", "进度：4/4" }, new[] { history, detail });
        }

        [Fact]
        public void StopAutoBid_MidRun_KeepsTheFirstRoundsBids_ThenTheOriginalPricesRestored()
        {
            SelectWords(Names);
            Click(page, "barButtonGridAutoBidSelection");
            // 2.25 is 隐形矫正's bid after the first round, so the stop comes mid-run.
            Pump(() => LiveBid(5100006) == 2.25);
            Click(page, "barButtonRunTask");
            Pump(() => LogText().Contains("竞价已停止") && LogText().Contains("竞价任务被手动停止"));   // the stop's own line may show after the engine's

            // The first round's bids stay after the stop: 2.0 to 2.25 and 2.8 to 2.55, with 3.4
            // already at the limit.
            Assert.Equal(new[] { 2.25, 2.55, 3.4 }, WinfoIds.Select(LiveBid));
            Assert.Equal(new[] { 2.25f, 2.55f, 3.4f }, Names.Select(n => Stored(n).PcCurrentPrice));
            // A stopped task reports Original, not NotRunning.
            Assert.Equal(TaskStatus.Original, task.TaskStatus);
            Assert.Contains("竞价任务被手动停止", LogText());
            Assert.False(Notified());

            SelectWords(Names);
            Click(page, "barButtonGridSetOldPrice");
            // The prices from before the run: 2.0, 2.8 and 3.2.
            Assert.Equal(new[] { 2.0, 2.8, 3.2 }, WinfoIds.Select(LiveBid));
            // The stopped run is saved once, and restoring the prices adds no summary.
            Assert.Single(TaskBll.Instance.GetTaskAutoBidSummary(AccountId, task.Id));
        }

        [Fact]
        public void Schedule_DueTask_StartedByAutoRunTaskManager()
        {
            CommonConfigManager.InternalConfig.BidSlow = 0;
            // as 定时设置 saves it: bid once, now
            task.IsAutoBidScheduleEnabled = true;
            task.TaskScheduleType = TaskScheduleType.Circle;
            task.CycleTimes = 1;
            TaskBll.Instance.UpdateTaskAutoBidSchedule(task);
            // 70 s covers one look of a thread that looks once a minute.
            Pump(Notified, 70);   // the schedule thread looks once a minute

            Assert.Equal(new[] { 2.5, 2.3, 3.4 }, WinfoIds.Select(LiveBid));
            Assert.Contains("开始竞价，共3个关键词", LogText());
            Assert.Single(TaskBll.Instance.GetTaskAutoBidSummary(AccountId, task.Id));
        }

        [Fact]
        public void EditPrice_TwoKeywords_AndReplaceWord_ReadBack()
        {
            SelectWords("隐形矫正", "种植牙价格");
            WithDialogs(() => Click(page, "barButtonGridEditPrice"), dialog =>
            {
                Field<RadioButton>(dialog, "radioAmount").Checked = true;
                Field<TextBox>(dialog, "textBoxValue").Text = "0.3";
                Field<SimpleButton>(dialog, "simpleButtonOk").PerformClick();
            });
            SelectWords("种植牙多少钱");
            WithDialogs(() => Click(page, "barButtonGridSetReplaceWord"), dialog =>
            {
                Field<TextBox>(dialog, "textBoxReplace").Text = "种植牙";
                Field<SimpleButton>(dialog, "simpleButtonOk").PerformClick();
            });

            // Plus 0.3 on each: 2.0 to 2.3 and 2.8 to 3.1.
            Assert.Equal(new[] { 2.3, 3.1 }, WinfoIds.Take(2).Select(LiveBid));
            // Ordered by price, because the query's order is not the order of WinfoIds.
            Assert.Equal(new[] { 2.3f, 3.1f }, LocalDataBLL.Default.GetKeywordByCondition(AccountId, WinfoIds.Take(2).ToList()).OrderBy(w => w.Price).Select(w => w.Price));
            Assert.Equal(new[] { 2.3f, 3.1f }, new[] { Word("隐形矫正").PcCurrentPrice, Word("种植牙价格").PcCurrentPrice });
            Assert.Equal("种植牙", Stored("种植牙多少钱").ReplaceKeyword);
        }

        [Fact]
        public void GridEdits_MatchTypePauseAndMobileFactor_ReachTheStandIn()
        {
            SelectWords("种植牙价格");
            Click(page, "barButtonGridSetAboard");
            Click(page, "barButtonGridPaused");
            WithDialogs(() => Click(page, "barButtonGridEditFactor"), dialog =>
            {
                Field<TextBox>(dialog, "textBoxFactor").Text = "1.5";
                Field<SimpleButton>(dialog, "simpleButtonOk").PerformClick();
            });

            var live = HealthData.For(server).Root;
            var word = live["words"].First(w => (long)w["winfoId"] == 5100002);
            Assert.Equal((3, 1), ((int)word["wmatch"], (int)word["pauseStat"]));
            Assert.Equal(1.5, (double)live["plans"].First(p => (long)p["planId"] == 3100001)["mPriceFactor"]);
            VALNOTRAWordData stored = LocalDataBLL.Default.GetKeywordByCondition(AccountId, new List<long> { 5100002 }).Single();
            Assert.Equal((VALNOTRA.Common.WordMatchType.Broad, true, 1.5f), (stored.MatchType, stored.Pause, Word("种植牙价格").MFactor));
        }

        [Fact]
        public void EditPrice_AboveTheLimitOrEmpty_RefusedAndNothingUploaded()
        {
            SelectWords("隐形矫正");
            var messages = new List<string>();
            WithDialogs(() => Click(page, "barButtonGridEditPrice"), dialog =>
            {
                Field<TextBox>(dialog, "textBoxValue").Text = "1000";
                Field<SimpleButton>(dialog, "simpleButtonOk").PerformClick();
                Field<TextBox>(dialog, "textBoxValue").Text = " ";
                Field<SimpleButton>(dialog, "simpleButtonOk").PerformClick();
                // Each refusal leaves the dialog open, so both texts are tried before Cancel
                // closes it.
                Field<SimpleButton>(dialog, "simpleButtonCancel").PerformClick();
            }, message => { messages.Add(Ui.MessageText(message)); message.Close(); }, message => { messages.Add(Ui.MessageText(message)); message.Close(); });

            Assert.Equal(new[] { "出价超出限制范围。(1.00~999.00)", "请输入出价。" }, messages);
            Assert.Equal(2.0, LiveBid(5100006));
            Assert.Equal(2.0f, Word("隐形矫正").PcCurrentPrice);
        }

        [Fact]
        public void Run_NewTaskWithoutKeywords_NothingStarts()
        {
            Click(page, "barButtonAddTask");
            Pump(() => Field<Label>(page, "labelSelectedCount").Text == "0/0");   // the new task's (empty) word list loaded
            AutoBidTask empty = page.CurrentTask;
            // No handler: the run has to end without a dialog to answer.
            WithDialogs(() => Click(form, "barButtonRun"));

            Assert.Equal(TaskStatus.Original, empty.TaskStatus);
            Assert.Equal("开始调词", Field<BarItem>(form, "barButtonRun").Caption);
            Assert.Empty(TaskBll.Instance.GetTaskAutoBidSummary(AccountId, empty.Id));
            // Dispose removes only the constructor's task from the cache, so the new task is
            // removed here.
            AutoBidTaskCacheManager.RemoveTask(AccountId, empty);
        }
    }
}
