/*
 * Resolves launcher settings for update handling. The static constructor opens the configuration
 * file of the executing assembly once and records the application base folder. The string
 * properties then read appSettings keys from that snapshot on each access and fall back to
 * built-in defaults when a key is absent. IsTestMode is derived from trial mode and the resolved
 * update address, and FirstStartAppTime stores the first-launch time in a shared custom store.
 */
using System;
using System.Linq;
using System.Configuration;
using System.IO;
using Newtonsoft.Json;
using System.Reflection;
using System.Security.Cryptography;
using VALNOTRA.Common;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.Common;

namespace VALNOTRA.Report.Launch
{
    public static class LaunchHelper
    {
        /// <summary>
        /// Runs once, before the first member is used; if opening the configuration throws, every
        /// later access to this class fails with a TypeInitializationException.
        /// </summary>
        static LaunchHelper()
        {
            Assembly app = Assembly.GetExecutingAssembly();
            FileInfo fi = new FileInfo(app.Location);
            Config = ConfigurationManager.OpenExeConfiguration(fi.FullName);
            AppBaseFolder = AppDomain.CurrentDomain.BaseDirectory;
        }
        /// <summary>
        /// Opened from the assembly's own file path, so it reflects that assembly's config file,
        /// not whatever the hosting process loaded.
        /// </summary>
        private static System.Configuration.Configuration Config;
        public static string AppBaseFolder { get; private set; }

        /// <summary>
        /// 升级地址
        /// </summary>
        public static string UpdateUrl
        {
            get
            {
                // The order is a non-empty internal redirect first, then the appSettings entry,
                // then the built-in address.
                if (!string.IsNullOrEmpty(CommonConfigManager.InternalConfig.RedirectUpdateUrl))
                {
                    return CommonConfigManager.InternalConfig.RedirectUpdateUrl;
                }
                else
                {
                    KeyValueConfigurationElement keyVal = Config.AppSettings.Settings["UpdateUrl"];
                    if (keyVal != null)
                    {
                        return keyVal.Value;
                    }
                    return "http://app.vendor.example/datareport/update/info";
                }
            }
        }

        /// <summary>
        /// 当前版本地址
        /// </summary>
        public static string VersionFile
        {
            get
            {
                KeyValueConfigurationElement keyVal = Config.AppSettings.Settings["VersionFile"];
                if (keyVal != null)
                {
                    return keyVal.Value;
                }
                return "version.dat";
            }
        }

        /// <summary>
        /// 升级程序的Exe地址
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
        /// 开发测试模式
        /// </summary>
        public static bool IsTestMode
        {
            get
            {
                if (CommonCenter.IsTrialMode)
                {
                    return true;
                }
                // Test mode applies in trial mode, or when the resolved update address contains
                // the fixed marker text; UpdateUrl is resolved again on each evaluation.
                return UpdateUrl != null && UpdateUrl.Contains("zhimakaimen");
            }
        }

        /// <summary>
        /// Both values are the same string "info".
        /// </summary>
        public static string UpdateInfoKey { get { return "info"; } }
        public static string UpdateInfoFileName { get { return "info"; } }

        public static string VersionKey { get { return "version"; } }

        /// <summary>
        /// Serializes the getter and the setter below, so within this process a read never overlaps
        /// a Set followed by Save.
        /// </summary>
        static readonly object obj = new object();

        public static DateTime? FirstStartAppTime
        {
            get
            {
                lock (obj)
                {
                    try
                    {
                        // DateTime.MinValue marks "not recorded", so a stored MinValue also reads
                        // back as null.
                        DateTime firstStartApp = CustomConfig.Instance.Get<DateTime>("FirstStartDaldaNoDataReportToolTime", DateTime.MinValue);
                        if (firstStartApp == DateTime.MinValue)
                        {
                            return null;
                        }
                        else
                        {
                            return firstStartApp;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged and reported as null, which looks the same to callers
                        // as an unrecorded time.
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
                        // Assigning null makes value.Value throw; that exception is caught and
                        // logged, and nothing is saved.
                        CustomConfig.Instance.Set("FirstStartDaldaNoDataReportToolTime", value.Value);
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
