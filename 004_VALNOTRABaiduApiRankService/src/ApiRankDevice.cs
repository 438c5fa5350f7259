namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// 请求设备
    /// </summary>
    public enum ApiRankDevice
    {
        /// <summary>
        /// PC
        /// </summary>
        PC=0,

        /// <summary>
        /// 移动
        /// </summary>
        Mobile=1
    }
}
