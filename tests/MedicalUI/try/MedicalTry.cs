// A try of program 001's bid page (竞价) from behind the licence check, not a test and
// not part of the test project. It starts the program as Program.Main does and lets the main
// window's start-up check run against the stand-ins (the licence stand-in refuses every account,
// so none is valid); then, as if the check had passed, it puts the health.baidu.com stand-in's demo
// account (health-demo) into AccountCacheManager as valid and logs it in as the start-up step does
// for valid accounts, so the 竞价 page opens. README: "Start the medical program (001)" has the
// commands (compile into the program's output folder, run under Xvfb).
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;

static class MedicalTry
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

        // the stored demo account (added on the accounts page) or a new one with its ID at the stand-ins
        VALNOTRAAccountData demo = AccountCacheManager.LocalAccounts.FirstOrDefault(a => a.Name == "health-demo")
            ?? new VALNOTRAAccountData { ID = 7100001, Name = "health-demo", Password = "demo-pass-3", Token = "demo-token-3" };
        if (!AccountCacheManager.LocalAccounts.Contains(demo))
        {
            // stored as an added account is, so its tasks are kept at the next start
            LocalDataBLL.Default.SaveBaiduTuiguangUser(demo);
        }
        demo.IsLocalAccount = false;
        demo.IsExpired = false;
        AccountCacheManager.ResetLocalAccounts(AccountCacheManager.LocalAccounts.Where(a => a != demo).Concat(new[] { demo }).ToList());
        CookieManager.AutoLoadCookie(AccountCacheManager.ValidAccounts);

        Application.Run(main);
    }
}
