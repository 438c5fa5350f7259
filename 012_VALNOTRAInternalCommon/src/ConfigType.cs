/*
 * Config kinds; Common and PowerOff are aliases sharing values 1 and 2.
 */
namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 系统文件类型
    /// </summary>
    public enum ConfigType
    {
        CommonConfig = 1,
        TimerPowerOffConfig = 2,
        Common = CommonConfig,
        PowerOff = TimerPowerOffConfig,
    }
}
