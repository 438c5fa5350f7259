// A try of program 002's report tab from behind the licence check, not a test and not
// part of the test project. It starts the program as Program.Main does and lets the main window's
// start-up check run against the stand-ins (the licence stand-in refuses every account); then, as
// if the check had passed, it puts two valid accounts (the Baidu and 360 stand-ins' demo accounts)
// and a project over two Baidu plans into CacheManager before the window loads. README: "Try the
// report tab" has the commands (compile into the program's output folder, run under Xvfb).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VALNOTRA.Report.BLL.InterfaceImple;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.UI;

static class ReportTry
{
    [STAThread]
    static void Main()
    {
        System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
        DevExpress.UserSkins.OfficeSkins.Register();
        DevExpress.UserSkins.BonusSkins.Register();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");

        MainForm main = new MainForm();

        var baidu = new BaiduAccount { ID = 6101001, Name = "baidu-demo", Password = "demo-pass-1", Token = "demo-token-1", IsExpired = false };
        var qihu = new QihuAccount { ID = 3601001, Name = "qihu-demo", Password = "demo-pass-2", APIKey = "demo-api-key-360", IsExpired = false };
        CacheManager.ResetAccountCache(new VALNOTRAAccountBase[] { baidu, qihu });
        DataProject project = ReportBLL.Default.GetAllProjects().FirstOrDefault(p => p.Name == "品牌项目");
        if (project == null)
        {
            project = new DataProject
            {
                Name = "品牌项目",
                PlanIdData = new List<PlanIdData> { new PlanIdData { AccountId = baidu.ID, SearchType = SearchEngineType.Baidu, PlanIds = new long[] { 7001, 7002 } } }
            };
            project.Id = ReportBLL.Default.AddProject(project);
        }
        CacheManager.ResetProjectCache(new[] { project });

        Application.Run(main);
    }
}
