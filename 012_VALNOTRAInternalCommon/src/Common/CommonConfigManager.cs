/*
 * Keeps three process-wide settings objects: CommonConfig, PowerOffConfig and InternalConfig. Each
 * is built lazily on first read, under a lock on its own Type. CommonConfig and PowerOffConfig
 * start from hard-coded defaults and can be replaced through their setters. InternalConfig has no
 * setter: it starts from defaults, then takes overrides from key=value lines in internal.ini
 * beside the executable. RunAutoPowerOff starts a background loop that rereads PowerOffConfig
 * every minute. When the loop ends normally, the loop's completion callback raises
 * BeforePowerOffAction and then calls ShutDownManager.PowerOff.
 */
using VALNOTRA.Common;
using VALNOTRA.Internal.Common.ConfigModel;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace VALNOTRA.Internal.Common.Common
{
    public static class CommonConfigManager
    {
        private static CommonConfig _commonConfig;
        public static CommonConfig CommonConfig
        {
            get
            {
                // The getter and the setter share this lock, so LoadCommonConfig runs at most once
                // for concurrent first readers. A reader never races a replacement.
                lock (typeof(CommonConfig))
                {
                    if (_commonConfig == null)
                    {
                        LoadCommonConfig();
                    }
                    return _commonConfig;
                }
            }
            set
            {
                // Assigning null is allowed; the next read then rebuilds the defaults through
                // LoadCommonConfig.
                lock (typeof(CommonConfig))
                {
                    _commonConfig = value;
                }
            }
        }

        /// <summary>
        /// Only defaults are set here, with no file read, so a replacement made through the setter
        /// lasts until the process ends.
        /// </summary>
        private static void LoadCommonConfig()
        {
            _commonConfig = new CommonConfig();
            _commonConfig.IsSkipAutoBidException = true;
            _commonConfig.PerformanceTimeRange = Medical.Material.PerformanceTimeRange.OneWeek;
            _commonConfig.PriceEffectTime = 30;
            _commonConfig.PriceFallPercentage = 30f;
        }

        private static PowerOffConfig _powerOffConfig;
        public static PowerOffConfig PowerOffConfig
        {
            get
            {
                lock (typeof(PowerOffConfig))
                {
                    if (_powerOffConfig == null)
                    {
                        LoadPowerOffConfig();
                    }
                    return _powerOffConfig;
                }
            }
            set
            {
                lock (typeof(PowerOffConfig))
                {
                    _powerOffConfig = value;
                }
            }
        }

        /// <summary>
        /// Both flags start false, so the power-off loop never fires until a caller enables them.
        /// The default time is one day after the first read of PowerOffConfig.
        /// </summary>
        private static void LoadPowerOffConfig()
        {
            _powerOffConfig = new PowerOffConfig();
            _powerOffConfig.IsTimerPowerOffEnabled = false;
            _powerOffConfig.IsSpecifiedPowerOffTime = false;
            _powerOffConfig.SpecifiedPowerOffTime = DateTime.Now.AddDays(1);
        }

        /// <summary>
        /// Holds the most recently started power-off thread so RunAutoPowerOff can tell whether one
        /// is still running.
        /// </summary>
        private static CustomThread powerOffThread;

        public static void RunAutoPowerOff()
        {
            // Repeated calls while a loop is Running do nothing. A changed schedule needs no
            // restart, because the loop rereads the config on every pass.
            if (powerOffThread != null && powerOffThread.Status == CustomThreadStatus.Running)
            {
                return;
            }
            powerOffThread = CustomThread.Start("auto power off", () => 
            {
                while (true)
                {
                    // The loop sleeps before it checks, so the earliest check comes one minute
                    // after start.
                    System.Threading.Thread.Sleep(1000 * 60);
                    // The config is read through the property each pass, so an instance replaced
                    // through the setter takes effect on the next check.
                    PowerOffConfig config = CommonConfigManager.PowerOffConfig;
                    if (config != null)
                    {
                        if (config.IsTimerPowerOffEnabled)
                        {
                            if (config.IsSpecifiedPowerOffTime)
                            {
                                DateTime now = DateTime.Now;
                                // Both comparisons are strict. For a time of 22:00:00, a check at
                                // 22:00:30 matches, but a check at exactly 22:00:00 does not. A
                                // time already more than a minute in the past never matches, so
                                // the loop keeps polling.
                                if (now > config.SpecifiedPowerOffTime
                                    && now < config.SpecifiedPowerOffTime.AddMinutes(1))
                                {
                                    // Leaving the loop by break ends the thread without an
                                    // exception, which is the only way the completion callback
                                    // goes on to power off.
                                    break;
                                }
                            }
                        }
                    }
                }
            },
            (CustomThreadResult arg) => 
            {
                // A cancelled thread, or one that threw, skips both the event and the shutdown.
                if (!arg.IsCancelled && arg.Exception == null)
                {
                    // Handlers run synchronously on the callback's thread, so PowerOff waits until
                    // every subscriber returns.
                    if (BeforePowerOffAction != null)
                    {
                        BeforePowerOffAction();
                    }
                    ShutDownManager.PowerOff();
                }
            });
        }

        public static event Action BeforePowerOffAction;

        /// <summary>
        /// Resolved against AppDomain.CurrentDomain.BaseDirectory, not the current working
        /// directory.
        /// </summary>
        private static readonly string internalConfigFile = "internal.ini";
        private static InternalConfig _internalConfig;
        public static InternalConfig InternalConfig
        {
            get
            {
                // With no setter, the first loaded values stay for the life of the process; edits
                // to internal.ini need a restart.
                lock (typeof(InternalConfig))
                {
                    if (_internalConfig == null)
                    {
                        LoadInternalConfig();
                    }
                    return _internalConfig;
                }
            }
        }

        /// <summary>
        /// Defaults are assigned first, then only keys found in the file overwrite them. A missing
        /// or unreadable file yields an empty dictionary, so every default stays.
        /// </summary>
        private static void LoadInternalConfig()
        {
            _internalConfig = new InternalConfig();
            _internalConfig.BidCheckTheReverse = 1;
            _internalConfig.BidPrintDebugLog = 0;
            _internalConfig.BidCPCEffectOfTime = 20;
            _internalConfig.BidCheckPlanStatusTime = 30;
            _internalConfig.BidReviewTime = 60;
            _internalConfig.BidCrawlerTotalEquilibrium = 50;
            _internalConfig.BidFast = 3;
            _internalConfig.BidNormal = 4;
            _internalConfig.BidSlow = 5;
            _internalConfig.BidReviewSpeed = 1;
            _internalConfig.BidIsLive = 0;
            _internalConfig.BidFastMinPrecision = 1;
            _internalConfig.BidNormalMinPrecision = 0.5;
            _internalConfig.BidSlowMinPrecision = 0.25;
            _internalConfig.MaxRunningTaskCount = 10;
            _internalConfig.MaxTaskWordsCount = 50000;
            _internalConfig.MaxGetPositionWordsCount = 500;
            _internalConfig.GetPositionTryTimes = 3;
            _internalConfig.AutoLoginTryTimes = 5;
            _internalConfig.AutoLoginIntervalSeconds = 600;
            _internalConfig.DefaultMaxBidLimit = 999f;
            _internalConfig.DefaultMinBidLimit = 1f;
            _internalConfig.RefreshLogIntervalTime = 1;
            _internalConfig.SaveLogIntervalTime = 5;
            _internalConfig.LogControlCapacity = 100;
            _internalConfig.LogFileStayDays = 2;
            _internalConfig.RedirectUpdateUrl = string.Empty;
            _internalConfig.IsShowPriceChangeOnGrid = false;
            string internalConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, internalConfigFile);
            Dictionary<string, string> dic = LoadInternalConfigFromFile(internalConfigFilePath);
            // One try block covers every assignment, so the first bad value stops the rest. For
            // example, BidFastKey=abc throws a FormatException, which is logged. Values from
            // BidCheckTheReverseKey through BidCrawlerTotalEquilibriumKey are already applied from
            // the file, while BidFast and everything after it keep their defaults.
            try
            {
                if (dic.ContainsKey(InternalConfig.BidCheckTheReverseKey))
                {
                    _internalConfig.BidCheckTheReverse = Convert.ToInt32(dic[InternalConfig.BidCheckTheReverseKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidPrintDebugLogKey))
                {
                    _internalConfig.BidPrintDebugLog = Convert.ToInt32(dic[InternalConfig.BidPrintDebugLogKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidCPCEffectOfTimeKey))
                {
                    _internalConfig.BidCPCEffectOfTime = Convert.ToInt32(dic[InternalConfig.BidCPCEffectOfTimeKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidCheckPlanStatusTimeKey))
                {
                    _internalConfig.BidCheckPlanStatusTime = Convert.ToInt32(dic[InternalConfig.BidCheckPlanStatusTimeKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidReviewTimeKey))
                {
                    _internalConfig.BidReviewTime = Convert.ToInt32(dic[InternalConfig.BidReviewTimeKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidCrawlerTotalEquilibriumKey))
                {
                    _internalConfig.BidCrawlerTotalEquilibrium = Convert.ToInt32(dic[InternalConfig.BidCrawlerTotalEquilibriumKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidFastKey))
                {
                    _internalConfig.BidFast = Convert.ToInt32(dic[InternalConfig.BidFastKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidNormalKey))
                {
                    _internalConfig.BidNormal = Convert.ToInt32(dic[InternalConfig.BidNormalKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidSlowKey))
                {
                    _internalConfig.BidSlow = Convert.ToInt32(dic[InternalConfig.BidSlowKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidReviewSpeedKey))
                {
                    _internalConfig.BidReviewSpeed = Convert.ToInt32(dic[InternalConfig.BidReviewSpeedKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidIsLiveKey))
                {
                    _internalConfig.BidIsLive = Convert.ToInt32(dic[InternalConfig.BidIsLiveKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidFastMinPrecisionKey))
                {
                    _internalConfig.BidFastMinPrecision = Convert.ToDouble(dic[InternalConfig.BidFastMinPrecisionKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidNormalMinPrecisionKey))
                {
                    _internalConfig.BidNormalMinPrecision = Convert.ToDouble(dic[InternalConfig.BidNormalMinPrecisionKey]);
                }
                if (dic.ContainsKey(InternalConfig.BidSlowMinPrecisionKey))
                {
                    _internalConfig.BidSlowMinPrecision = Convert.ToDouble(dic[InternalConfig.BidSlowMinPrecisionKey]);
                }
                if (dic.ContainsKey(InternalConfig.MaxRunningTaskCountKey))
                {
                    _internalConfig.MaxRunningTaskCount = Convert.ToInt32(dic[InternalConfig.MaxRunningTaskCountKey]);
                }
                if (dic.ContainsKey(InternalConfig.MaxTaskWordsCountKey))
                {
                    _internalConfig.MaxTaskWordsCount = Convert.ToInt32(dic[InternalConfig.MaxTaskWordsCountKey]);
                }
                if (dic.ContainsKey(InternalConfig.MaxGetPositionWordsCountKey))
                {
                    _internalConfig.MaxGetPositionWordsCount = Convert.ToInt32(dic[InternalConfig.MaxGetPositionWordsCountKey]);
                }
                if (dic.ContainsKey(InternalConfig.GetPositionTryTimesKey))
                {
                    _internalConfig.GetPositionTryTimes = Convert.ToInt32(dic[InternalConfig.GetPositionTryTimesKey]);
                }
                if (dic.ContainsKey(InternalConfig.AutoLoginTryTimesKey))
                {
                    _internalConfig.AutoLoginTryTimes = Convert.ToInt32(dic[InternalConfig.AutoLoginTryTimesKey]);
                }
                if (dic.ContainsKey(InternalConfig.AutoLoginIntervalSecondsKey))
                {
                    _internalConfig.AutoLoginIntervalSeconds = Convert.ToInt32(dic[InternalConfig.AutoLoginIntervalSecondsKey]);
                }
                // The min and max limits are float values parsed with the current culture, like
                // the doubles above.
                if (dic.ContainsKey(InternalConfig.DefaultMinBidLimitKey))
                {
                    _internalConfig.DefaultMinBidLimit = Convert.ToSingle(dic[InternalConfig.DefaultMinBidLimitKey]);
                }
                if (dic.ContainsKey(InternalConfig.DefaultMaxBidLimitKey))
                {
                    _internalConfig.DefaultMaxBidLimit = Convert.ToSingle(dic[InternalConfig.DefaultMaxBidLimitKey]);
                }
                if (dic.ContainsKey(InternalConfig.RefreshLogIntervalTimeKey))
                {
                    _internalConfig.RefreshLogIntervalTime = Convert.ToInt32(dic[InternalConfig.RefreshLogIntervalTimeKey]);
                }
                if (dic.ContainsKey(InternalConfig.SaveLogIntervalTimeKey))
                {
                    _internalConfig.SaveLogIntervalTime = Convert.ToInt32(dic[InternalConfig.SaveLogIntervalTimeKey]);
                }
                if (dic.ContainsKey(InternalConfig.LogControlCapacityKey))
                {
                    _internalConfig.LogControlCapacity = Convert.ToInt32(dic[InternalConfig.LogControlCapacityKey]);
                }
                if (dic.ContainsKey(InternalConfig.LogFileStayDaysKey))
                {
                    _internalConfig.LogFileStayDays = Convert.ToInt32(dic[InternalConfig.LogFileStayDaysKey]);
                }
                if (dic.ContainsKey(InternalConfig.RedirectUpdateUrlKey))
                {
                    _internalConfig.RedirectUpdateUrl = dic[InternalConfig.RedirectUpdateUrlKey];
                }
                if (dic.ContainsKey(InternalConfig.IsShowPriceChangeOnGridKey))
                {
                    // Convert.ToBoolean accepts only "true" or "false" in any case; a value such
                    // as 1 throws and stops this key and any later ones.
                    _internalConfig.IsShowPriceChangeOnGrid = Convert.ToBoolean(dic[InternalConfig.IsShowPriceChangeOnGridKey]);
                }
            }
            catch (Exception e)
            {
                LogHandlerService.DefaultLogger.WriteLog(e);
            }
        }

        /// <summary>
        /// Never returns null. On an I/O or decoding error the error is logged and whatever entries
        /// were parsed so far are returned.
        /// </summary>
        private static Dictionary<string, string> LoadInternalConfigFromFile(string file)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {
                if (File.Exists(file))
                {
                    using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        // The file is decoded as GB2312, not UTF-8.
                        using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("GB2312")))
                        {
                            while (!sr.EndOfStream)
                            {
                                string line = sr.ReadLine();
                                if (!string.IsNullOrEmpty(line))
                                {
                                    // Only lines with exactly one '=' count. A line without '=' is
                                    // skipped, and so is a line such as a=b=c; this means no value
                                    // can contain '='.
                                    string[] parts = line.Split('=');
                                    if (parts.Length == 2)
                                    {
                                        string key = parts[0].Trim();
                                        string value = parts[1].Trim();
                                        // Empty keys or values are ignored. For a repeated key the
                                        // first line wins, and keys match case-sensitively.
                                        if (!string.IsNullOrEmpty(key)
                                            && !string.IsNullOrEmpty(value)
                                            && !dic.ContainsKey(key))
                                        {
                                            dic.Add(key, value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHandlerService.DefaultLogger.WriteLog(e);
            }
            return dic;
        }

    }
}
