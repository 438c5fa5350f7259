using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;

namespace VALNOTRA.Baidu.Medical.UI.Launch
{
    /// <summary>
    /// 启动和升级的设置（程序配置文件 appSettings、CustomConfig），与报表程序的 LaunchHelper 相对应
    /// </summary>
    public static class LaunchHelper
    {
        /// <summary>
        /// Runs once, on first use of any member, so Config and AppBaseFolder stay fixed for the
        /// life of the process.
        /// </summary>
        static LaunchHelper()
        {
            Assembly app = Assembly.GetExecutingAssembly();
            FileInfo fi = new FileInfo(app.Location);
            // 读取本程序集旁边的 .config 文件，无论哪个进程加载了本程序集
            Config = ConfigurationManager.OpenExeConfiguration(fi.FullName);
            // This is the app domain's base folder, which need not be the folder the config above
            // was read from when another process loads this assembly.
            AppBaseFolder = AppDomain.CurrentDomain.BaseDirectory;
        }
        private static System.Configuration.Configuration Config;
        public static string AppBaseFolder { get; private set; }

        /// <summary>
        /// 升级地址：内部配置的重定向地址优先，其次是 appSettings 的 UpdateUrl，最后是默认地址
        /// </summary>
        public static string UpdateUrl
        {
            get
            {
                // An empty redirect counts as none and falls through to appSettings.
                if (!string.IsNullOrEmpty(CommonConfigManager.InternalConfig.RedirectUpdateUrl))
                {
                    return CommonConfigManager.InternalConfig.RedirectUpdateUrl;
                }
                // A present UpdateUrl key is returned as is, even when empty; only a missing key
                // gives the default.
                KeyValueConfigurationElement keyVal = Config.AppSettings.Settings["UpdateUrl"];
                if (keyVal != null)
                {
                    return keyVal.Value;
                }
                return "http://app.vendor.example/baidumedicalbidding/update/info";
            }
        }

        /// <summary>
        /// 升级程序的Exe名称
        /// </summary>
        public static string UpdateExeName
        {
            get
            {
                KeyValueConfigurationElement keyVal = Config.AppSettings.Settings["UpdateExeName"];
                if (keyVal != null)
                {
                    return keyVal.Value;
                }
                return "update";
            }
        }

        /// <summary>
        /// 开发测试模式：试用版，或升级地址带有测试标记
        /// </summary>
        public static bool IsTextMode
        {
            get
            {
                if (CommonCenter.IsTrialMode)
                {
                    return true;
                }
                // Contains is ordinal and case-sensitive. UpdateUrl is read twice here, so the
                // redirect and appSettings are consulted twice.
                return UpdateUrl != null && UpdateUrl.Contains("zhimakaimen");
            }
        }

        static readonly object obj = new object();

        /// <summary>
        /// 第一次启动的时间（试用期从这里算起）；没有记录时为 null
        /// </summary>
        public static DateTime? FirstStartAppTime
        {
            get
            {
                // The lock only orders reads and writes of this key within this process.
                lock (obj)
                {
                    try
                    {
                        DateTime firstStartApp = CustomConfig.Instance.Get<DateTime>("FirstStartDaldaNoBaiduMedicalHelperTime", DateTime.MinValue);
                        // DateTime.MinValue marks "never recorded", so a stored MinValue also
                        // reads as null.
                        if (firstStartApp == DateTime.MinValue)
                        {
                            return null;
                        }
                        return firstStartApp;
                    }
                    catch (Exception ex)
                    {
                        // A failed read is logged and treated as not recorded.
                        LogHandlerService.DefaultLogger.WriteLog(ex);
                        return null;
                    }
                }
            }
            set
            {
                lock (obj)
                {
                    try
                    {
                        // Assigning null throws on value.Value; this is caught and logged, and
                        // nothing is stored. The value reaches storage only if Save succeeds.
                        CustomConfig.Instance.Set("FirstStartDaldaNoBaiduMedicalHelperTime", value.Value);
                        CustomConfig.Instance.Save();
                    }
                    catch (Exception ex)
                    {
                        LogHandlerService.DefaultLogger.WriteLog(ex);
                    }
                }
            }
        }
    }
}
