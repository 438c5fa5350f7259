using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using StandIns;
using VALNOTRA.Report.BLL;
using VALNOTRA.Report.BLL.DataDownloader;
using VALNOTRA.Report.BLL.InterfaceImple;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;
using Xunit;

namespace Backend.Tests.ReportData
{
    /// <summary>
    /// Empties the test database folders named in App.config, and serves the search-keyword
    /// records of stubs/data (copied to a temp folder) through the stand-in server as the proxy.
    /// </summary>
    public class ReportDataFixture : IDisposable
    {
        public ReportDataFixture()
        {
            foreach (string key in new[] { "EditorSystemDataDB", "EditorMaterialDB" })
            {
                string folder = ConfigurationManager.AppSettings[key];
                if (string.IsNullOrEmpty(folder) || !folder.Contains("Tests"))
                {
                    throw new InvalidOperationException("the test App.config must name a test folder for " + key);
                }
                string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + folder;
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            DataFolder = Path.Combine(Path.GetTempPath(), "skapi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(DataFolder, "searchkeyword"));
            File.Copy(Path.Combine(RepoRoot(), "stubs", "data", "searchkeyword", "records.json"), RecordsFile);
            Server = new StandInServer(DataFolder);
            Random random = new Random();
            for (int i = 0; ; i++)
            {
                try
                {
                    Server.Start(random.Next(20000, 60000));
                    break;
                }
                catch (Exception) when (i < 20)
                {
                    Server = new StandInServer(DataFolder);
                }
            }
            WebRequest.DefaultWebProxy = new WebProxy(Server.BaseUrl);
        }

        public StandInServer Server { get; private set; }

        public string DataFolder { get; private set; }

        public string RecordsFile
        {
            get { return Path.Combine(DataFolder, "searchkeyword", "records.json"); }
        }

        private static string RepoRoot([CallerFilePath] string sourceFile = "")
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "data")))
                {
                    return dir.FullName;
                }
            }
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(sourceFile), "..", ".."));
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(DataFolder, true);
        }
    }

    /// <summary>
    /// Runs alone: the fixture sets the process-wide WebRequest.DefaultWebProxy and empties the test databases.
    /// </summary>
    [CollectionDefinition("ReportData", DisableParallelization = true)]
    public class ReportDataCollection
    {
    }

    [Collection("ReportData")]
    public class ReportDataTests : IClassFixture<ReportDataFixture>
    {
        private const long BaiduSkAccount = 10001;   // records in stubs/data/searchkeyword/records.json
        private const long QihuSkAccount = 20002;
        private readonly ReportDataFixture fixture;

        public ReportDataTests(ReportDataFixture fixture)
        {
            this.fixture = fixture;
        }

        private static DateTime Day(int day)
        {
            return new DateTime(2024, 3, day);
        }

        private static string RawPassword(string table, long id)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["EditorSystemDataDB"], "SystemData.db");
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + file))
            using (SQLiteCommand cmd = new SQLiteCommand("select Password from " + table + " where Id=@Id", conn))
            {
                conn.Open();
                cmd.Parameters.AddWithValue("@Id", id);
                return (string)cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void Accounts_BaiduAndQihu_SaveReadUpdateDelete_PasswordStoredEncrypted()
        {
            IMaterialBLL bll = MaterialDataFactory.GetIMaterialBll();
            BaiduAccount baidu = new BaiduAccount
            {
                ID = 30001, Name = "bd-user", Password = "百度密码1", Token = "bd-token", Balance = 100, Cost = 1, Payment = 2, Budget = 50,
                RegionTarget = new[] { 1000, 2000 }, ExcludeIp = new string[0], OpenDomains = new[] { "example.com" }, RegDomain = "example.com",
                WeeklyBudget = new double[0], LocalStatus = LocalStatus.Normal
            };
            QihuAccount qihu = new QihuAccount
            {
                ID = 30002, Name = "qh-user", Password = "qh-pass", APIKey = "qh-key", APISecret = "qh-secret", AccsessToken = "qh-token",
                AccsessTokenGetTime = new DateTime(2024, 3, 1, 8, 30, 0), AccountDomains = new[] { "example.com" }, Balance = 10, Budget = 20, Cost = 3,
                LocalStatus = LocalStatus.Normal
            };
            Assert.True(bll.SaveAccountInfo(baidu));
            Assert.True(bll.SaveAccountInfo(qihu));

            string rawBaidu = RawPassword("tblBaiduTuiguangAccount", 30001);
            string rawQihu = RawPassword("tblQihu360TuiguangAccount", 30002);
            Assert.False(string.IsNullOrEmpty(rawBaidu));
            Assert.NotEqual("百度密码1", rawBaidu);
            Assert.NotEqual("qh-pass", rawQihu);

            List<VALNOTRAAccountBase> all = bll.GetAllAccount();
            BaiduAccount readBaidu = all.OfType<BaiduAccount>().Single(a => a.ID == 30001);
            QihuAccount readQihu = all.OfType<QihuAccount>().Single(a => a.ID == 30002);
            Assert.Equal("百度密码1", readBaidu.Password);
            Assert.Equal(new[] { 1000, 2000 }, readBaidu.RegionTarget);
            Assert.Equal("qh-pass", readQihu.Password);
            Assert.Equal("qh-secret", readQihu.APISecret);
            Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 0), readQihu.AccsessTokenGetTime);

            baidu.Password = "百度密码2";
            baidu.Budget = 80;
            qihu.Password = "qh-pass2";
            Assert.True(bll.UpdateAccount(baidu));
            Assert.True(bll.UpdateAccount(qihu));
            all = bll.GetAllAccount();
            readBaidu = all.OfType<BaiduAccount>().Single(a => a.ID == 30001);
            Assert.Equal("百度密码2", readBaidu.Password);
            Assert.Equal(80, readBaidu.Budget);
            Assert.Equal("example.com", readBaidu.RegDomain);
            Assert.Equal("qh-pass2", all.OfType<QihuAccount>().Single(a => a.ID == 30002).Password);

            Assert.True(bll.DelAccount(SearchEngineType.Baidu, 30001));
            Assert.True(bll.DelAccount(SearchEngineType.Qihu, 30002));
            Assert.DoesNotContain(bll.GetAllAccount(), a => a.ID == 30001 || a.ID == 30002);
        }

        [Fact]
        public void Projects_AddUpdateDeleteList()
        {
            ReportBLL bll = ReportBLL.Default;
            DataProject project = new DataProject
            {
                Name = "品牌项目'A",
                PlanIdData = new List<PlanIdData> { new PlanIdData { AccountId = 10001, SearchType = SearchEngineType.Baidu, PlanIds = new long[] { 501, 502 } } }
            };
            int id = bll.AddProject(project);
            DataProject listed = bll.GetAllProjects().Single(p => p.Id == id);
            Assert.Equal("品牌项目'A", listed.Name);
            Assert.Equal(new long[] { 501, 502 }, listed.PlanIdData.Single().PlanIds.OrderBy(p => p));

            project.Name = "项目B";
            project.PlanIdData = new List<PlanIdData>
            {
                new PlanIdData { AccountId = 10001, SearchType = SearchEngineType.Baidu, PlanIds = new long[] { 501 } },
                new PlanIdData { AccountId = 20002, SearchType = SearchEngineType.Qihu, PlanIds = new long[] { 801 } }
            };
            bll.UpdateProject(project);
            listed = bll.GetAllProjects().Single(p => p.Id == id);
            Assert.Equal("项目B", listed.Name);
            Assert.Equal(new long[] { 501 }, listed.PlanIdData.Single(d => d.AccountId == 10001).PlanIds);
            Assert.Equal(SearchEngineType.Qihu, listed.PlanIdData.Single(d => d.AccountId == 20002).SearchType);

            bll.DeleteProject(project);
            Assert.DoesNotContain(bll.GetAllProjects(), p => p.Id == id);
        }

        [Fact]
        public void SearchKeywords_DownloadTwoDays_ReadBackAndRecordedDates()
        {
            SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, BaiduSkAccount, Day(1), Day(2));

            List<ACTrackData> rows = ReportBLL.Default.GetSearchKeywordData(BaiduSkAccount, SearchEngineType.Baidu, null, Day(1), Day(2));
            Assert.Equal(3, rows.Count);
            ACTrackData row = rows.Single(r => r.SearchKeyword == "广告数据报表工具");
            Assert.Equal(new DateTime(2024, 3, 1, 14, 2, 45), row.ClickTime);
            Assert.Equal(502, row.CampaignId);
            Assert.Equal(2, row.MatchType);
            Assert.Equal("上海", row.City);
            Assert.Equal(2, ReportBLL.Default.GetSearchKeywordData(BaiduSkAccount, SearchEngineType.Baidu, new long[] { 501 }, Day(1), Day(2)).Count);
            Assert.Single(ReportBLL.Default.GetSearchKeywordData(BaiduSkAccount, SearchEngineType.Baidu, null, Day(2), Day(2)));
            Assert.Equal(new[] { Day(1), Day(2) }, ReportBLL.Default.GetExistReportDates(BaiduSkAccount, SearchEngineType.Baidu).OrderBy(d => d));

            // 360 accounts keep their own tables (text match type)
            SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Qihu, QihuSkAccount, Day(1), Day(1));
            Assert.Equal("精确", ReportBLL.Default.GetSearchKeywordData(QihuSkAccount, SearchEngineType.Qihu, null, Day(1), Day(2)).Single().MatchTypeText);
            Assert.Equal(new[] { Day(1) }, ReportBLL.Default.GetExistReportDates(QihuSkAccount, SearchEngineType.Qihu));
        }

        [Fact]
        public void SearchKeywords_EmptyDay_DuplicateDownload_BadFile()
        {
            // a day the service has nothing for is not recorded, so it stays missing
            SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, BaiduSkAccount, Day(5), Day(5));
            Assert.DoesNotContain(Day(5), ReportBLL.Default.GetExistReportDates(BaiduSkAccount, SearchEngineType.Baidu));
            Assert.Empty(ReportBLL.Default.GetSearchKeywordData(BaiduSkAccount, SearchEngineType.Baidu, null, Day(5), Day(5)));

            // downloading the same day again replaces its rows
            SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, BaiduSkAccount, Day(1), Day(1));
            SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, BaiduSkAccount, Day(1), Day(1));
            Assert.Equal(2, ReportBLL.Default.GetSearchKeywordData(BaiduSkAccount, SearchEngineType.Baidu, null, Day(1), Day(1)).Count);
            Assert.Single(ReportBLL.Default.GetExistReportDates(BaiduSkAccount, SearchEngineType.Baidu), d => d == Day(1));

            // an unreadable records file fails the download and leaves the day unrecorded
            string good = File.ReadAllText(fixture.RecordsFile);
            File.WriteAllText(fixture.RecordsFile, "[{\"UserId\":10001,");
            try
            {
                Assert.Throws<WebException>(() => SearchKeywordDownloader.Default.DownloadData(SearchEngineType.Baidu, BaiduSkAccount, Day(6), Day(6)));
            }
            finally
            {
                File.WriteAllText(fixture.RecordsFile, good);
            }
            Assert.DoesNotContain(Day(6), ReportBLL.Default.GetExistReportDates(BaiduSkAccount, SearchEngineType.Baidu));
        }
    }
}
