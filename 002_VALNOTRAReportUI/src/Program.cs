/*
 * Starts the report application as a single instance. Main registers skins and visual styles, then
 * takes a named mutex and runs the main form only if this process created it, so a second launch
 * simply exits. StartApp fixes the thread culture to zh-CN before the form opens.
 * XtraStringLocalizerService is a singleton whose Activate installs the custom localizers for
 * editors, bars, grid, nav bar, layout and tree list.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using VALNOTRA.Report.UI.DevExpressLocalizer;

namespace VALNOTRA.Report.UI
{
    static class Program
    {
        /// <summary>
        /// Every launch uses this same mutex name, which is what lets a second process see that one
        /// is already running.
        /// </summary>
        static string MutexString = "3E11D1E1-8CAD-4572-91F6-571CC191D089";

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Mono: the first HttpUtility call would otherwise switch the process config to web.config.
            System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
            DevExpress.UserSkins.OfficeSkins.Register();
            DevExpress.UserSkins.BonusSkins.Register();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            bool flag;
            // The flag is true only when this call created the mutex and took ownership of it;
            // otherwise Main returns without showing anything.
            Mutex mutex = new Mutex(true, MutexString, out flag);
            if (flag)
            {
                try
                {
                    StartApp();
                }
                finally
                {
                    // This runs even if the form throws, so the mutex name is freed for the next
                    // launch.
                    mutex.ReleaseMutex();
                    mutex.Close();
                }
            }
        }

        static void StartApp()
        {
            // Culture is set on the thread that goes on to call Application.Run, so formatting in
            // the forms follows zh-CN conventions.
            CultureInfo ci = new CultureInfo("zh-CN");
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            Application.Run(new MainForm());
        }
    }

    public class XtraStringLocalizerService
    {
        #region Singleton

        public static XtraStringLocalizerService Default
        {
            get
            {
                if (obj == null)
                {
                    lock (typeof(XtraStringLocalizerService))
                    {
                        if (obj == null)
                            obj = new XtraStringLocalizerService();
                    }
                }
                return obj;
            }
        }
        #endregion

        public const string SectionName = "DevExpress";

        static XtraStringLocalizerService obj;

        #region Constructors

        /// <summary>
        /// The constructor is private, so Default supplies the only instance.
        /// </summary>
        XtraStringLocalizerService() { }

        #endregion

        /// <summary>
        /// Each assignment makes one of the custom localizer singletons the active localizer for
        /// its DevExpress component family.
        /// </summary>
        public void Activate()
        {
            DevExpress.XtraEditors.Controls.Localizer.Active = XtraEditorsLocalizer.Instance;
            DevExpress.XtraBars.Localization.BarLocalizer.Active = XtraBarsLocalizer.Instance;
            DevExpress.XtraGrid.Localization.GridLocalizer.Active = XtraGridLocalizer.Instance;
            DevExpress.XtraNavBar.NavBarLocalizer.Active = XtraNavBarLocalizer.Instance;
            DevExpress.XtraLayout.Localization.LayoutLocalizer.Active = XtraLayoutLocalizer.Instance;
            DevExpress.XtraTreeList.Localization.TreeListLocalizer.Active = XtraTreeListLocalizer.Instance;
        }
    }
}
