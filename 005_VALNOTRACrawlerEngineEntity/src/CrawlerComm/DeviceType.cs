namespace VALNOTRA.CrawlerComm
{
    /// <summary>
    /// 抓取设备类型
    /// </summary>
    public enum DeviceType
    {
        Pc,
        Mobile,
        Phone,
    }

    /// <summary>
    /// 移动设备类型
    /// </summary>
    public enum MobileType
    {
    }
}
