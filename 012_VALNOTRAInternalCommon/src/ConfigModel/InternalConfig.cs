/*
 * Holds flat internal tuning settings. Each property has a static key whose text is the property
 * name plus "Key". CommonConfigManager.LoadInternalConfig looks up that exact text in internal.ini
 * to override the property's default.
 */
using System;

namespace VALNOTRA.Internal.Common.ConfigModel
{
    [Serializable]
    public class InternalConfig
    {
        /// <summary>
        /// Flags such as this one, BidPrintDebugLog and BidIsLive are ints, so the file must hold a
        /// number such as 0 or 1; text like "true" fails Convert.ToInt32 and stops the loading of
        /// later keys.
        /// </summary>
        public int BidCheckTheReverse { get; set; }
        /// <summary>
        /// The key text is what the file must contain. Renaming the string makes an existing file
        /// line with the old key be skipped with no error.
        /// </summary>
        public static string BidCheckTheReverseKey { get { return "BidCheckTheReverseKey"; } }

        public int BidPrintDebugLog { get; set; }
        public static string BidPrintDebugLogKey { get { return "BidPrintDebugLogKey"; } }

        public int BidCPCEffectOfTime { get; set; }
        public static string BidCPCEffectOfTimeKey { get { return "BidCPCEffectOfTimeKey"; } }

        public int BidCheckPlanStatusTime { get; set; }
        public static string BidCheckPlanStatusTimeKey { get { return "BidCheckPlanStatusTimeKey"; } }

        public int BidReviewTime { get; set; }
        public static string BidReviewTimeKey { get { return "BidReviewTimeKey"; } }

        public int BidCrawlerTotalEquilibrium { get; set; }
        public static string BidCrawlerTotalEquilibriumKey { get { return "BidCrawlerTotalEquilibriumKey"; } }

        public int BidFast { get; set; }
        public static string BidFastKey { get { return "BidFastKey"; } }

        public int BidNormal { get; set; }
        public static string BidNormalKey { get { return "BidNormalKey"; } }

        public int BidSlow { get; set; }
        public static string BidSlowKey { get { return "BidSlowKey"; } }

        public int BidReviewSpeed { get; set; }
        public static string BidReviewSpeedKey { get { return "BidReviewSpeedKey"; } }

        public int BidIsLive { get; set; }
        public static string BidIsLiveKey { get { return "BidIsLiveKey"; } }

        /// <summary>
        /// The three precision values are doubles parsed with the current culture; their defaults
        /// are 1, 0.5 and 0.25 for fast, normal and slow.
        /// </summary>
        public double BidFastMinPrecision { get; set; }
        public static string BidFastMinPrecisionKey { get { return "BidFastMinPrecisionKey"; } }

        public double BidNormalMinPrecision { get; set; }
        public static string BidNormalMinPrecisionKey { get { return "BidNormalMinPrecisionKey"; } }

        public double BidSlowMinPrecision { get; set; }
        public static string BidSlowMinPrecisionKey { get { return "BidSlowMinPrecisionKey"; } }

        /// <summary>
        /// This is the only bool setting, parsed with Convert.ToBoolean, so the file must say true
        /// or false.
        /// </summary>
        public bool IsShowPriceChangeOnGrid { get; set; }
        public static string IsShowPriceChangeOnGridKey { get { return "IsShowPriceChangeOnGridKey"; } }

        public int MaxRunningTaskCount { get; set; }
        public static string MaxRunningTaskCountKey { get { return "MaxRunningTaskCountKey"; } }

        public int MaxTaskWordsCount { get; set; }
        public static string MaxTaskWordsCountKey { get { return "MaxTaskWordsCountKey"; } }

        public int MaxGetPositionWordsCount { get; set; }
        /// <summary>
        /// Keys pair with properties by their text, not by where they sit. This key feeds
        /// GetPositionTryTimes below, and the key declared after that property feeds
        /// MaxGetPositionWordsCount.
        /// </summary>
        public static string GetPositionTryTimesKey { get { return "GetPositionTryTimesKey"; } }

        public int GetPositionTryTimes { get; set; }
        public static string MaxGetPositionWordsCountKey { get { return "MaxGetPositionWordsCountKey"; } }

        public int AutoLoginTryTimes { get; set; }
        public static string AutoLoginTryTimesKey { get { return "AutoLoginTryTimesKey"; } }

        public int AutoLoginIntervalSeconds { get; set; }
        public static string AutoLoginIntervalSecondsKey { get { return "AutoLoginIntervalSecondsKey"; } }

        /// <summary>
        /// The float limits default to 1 and 999 and are taken from the file as given.
        /// </summary>
        public float DefaultMinBidLimit { get; set; }
        public static string DefaultMinBidLimitKey { get { return "DefaultMinBidLimitKey"; } }

        public float DefaultMaxBidLimit { get; set; }
        public static string DefaultMaxBidLimitKey { get { return "DefaultMaxBidLimitKey"; } }

        public int RefreshLogIntervalTime { get; set; }
        public static string RefreshLogIntervalTimeKey { get { return "RefreshLogIntervalTimeKey"; } }

        public int SaveLogIntervalTime { get; set; }
        public static string SaveLogIntervalTimeKey { get { return "SaveLogIntervalTimeKey"; } }

        public int LogControlCapacity { get; set; }
        public static string LogControlCapacityKey { get { return "LogControlCapacityKey"; } }

        public int LogFileStayDays { get; set; }
        public static string LogFileStayDaysKey { get { return "LogFileStayDaysKey"; } }

        /// <summary>
        /// This value is taken from the file without conversion, so it cannot fail. Its default is
        /// an empty string, and a line whose value holds '=' is dropped before it reaches here.
        /// </summary>
        public string RedirectUpdateUrl { get; set; }
        public static string RedirectUpdateUrlKey { get { return "RedirectUpdateUrlKey"; } }
    }
}
