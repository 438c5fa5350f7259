/*
 * Holds general bid settings. CommonConfigManager fills them on first access with these defaults:
 * a one-week performance range, a price effect time of 30 and a price fall percentage of 30.
 * Callers may replace the whole instance.
 */
using VALNOTRA.Medical.Material;
using System;

namespace VALNOTRA.Internal.Common.ConfigModel
{
    [Serializable]
    public class CommonConfig
    {
        public PerformanceTimeRange PerformanceTimeRange { get; set; }
        /// <summary>
        /// 价格生效时长
        /// </summary>
        public int PriceEffectTime { get; set; }
        /// <summary>
        /// 跳过执价异常数据
        /// </summary>
        public bool IsSkipAutoBidException { get; set; }
        public float PriceFallPercentage { get; set; }
    }
}
