/*
 * Settings for shutting down: one flag enables timed power-off, another selects power-off at a
 * fixed time, and SpecifiedPowerOffTime holds that time.
 */
using System;

namespace VALNOTRA.Internal.Common.ConfigModel
{
    [Serializable]
    public class PowerOffConfig
    {
        /// <summary>
        /// 是否启用定时关机
        /// </summary>
        public bool IsTimerPowerOffEnabled { get; set; }

        /// <summary>
        /// 是否启用指定时间关机
        /// </summary>
        public bool IsSpecifiedPowerOffTime { get; set; }

        /// <summary>
        /// 指定时间关机
        /// </summary>
        public DateTime SpecifiedPowerOffTime { get; set; }
    }
}
