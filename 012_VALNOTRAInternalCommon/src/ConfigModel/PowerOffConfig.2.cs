using System;

namespace VALNOTRA.Internal.Common.ConfigModel
{
    /// <summary>
    /// The power-off loop acts on SpecifiedPowerOffTime only when both flags are true.
    /// </summary>
    public class PowerOffConfig
    {
        /// <summary>
        /// 定时关机开启
        /// </summary>
        public bool IsTimerPowerOffEnabled { get; set; }
        /// <summary>
        /// 指定关机时间
        /// </summary>
        public DateTime SpecifiedPowerOffTime { get; set; }
        /// <summary>
        /// 是否在指定时间关机
        /// </summary>
        public bool IsSpecifiedPowerOffTime { get; set; }
    }
}
