using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace VALNOTRA.Baidu.Medical.UI
{
    static class Program
    {
        /// <summary>
        /// 每个实例都打开这个名称的互斥量，同一时间只运行一个本程序
        /// </summary>
        static string MutexString = "A4909208-1F1F-423E-B89F-950C2ACAC256";

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Mono: the first HttpUtility call would otherwise switch the process config to web.config.
            System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
            // 皮肤在创建任何窗口之前注册
            DevExpress.UserSkins.OfficeSkins.Register();
            DevExpress.UserSkins.BonusSkins.Register();
            // EnableVisualStyles and SetCompatibleTextRenderingDefault must run before any window
            // is created; the latter throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool flag;
            // 只有第一个实例得到 flag 为 true；以后启动的实例什么也不显示就退出
            Mutex mutex = new Mutex(true, MutexString, out flag);
            // Later instances do not own the mutex, so they skip StartApp and never call
            // ReleaseMutex.
            if (flag)
            {
                try
                {
                    StartApp();
                }
                finally
                {
                    // Released on the thread that acquired it, even when StartApp throws.
                    mutex.ReleaseMutex();
                    mutex.Close();
                }
            }
        }

        static void StartApp()
        {
            // 在创建主窗口之前设置区域，主窗口加载的日期、数字和资源都用 zh-CN
            CultureInfo ci = new CultureInfo("zh-CN");
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            Application.Run(new MainForm());
        }
    }
}
