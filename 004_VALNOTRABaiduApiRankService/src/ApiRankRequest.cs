using System;
using System.Collections.Generic;

namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// 排名抓取请求
    /// </summary>
    public class ApiRankRequest
    {
        /// <summary>
        /// 任务Id
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// 账户Id
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// 区域代码
        /// </summary>
        public int RegionApiCode { get; set; }

        /// <summary>
        /// 设备代码
        /// </summary>
        public ApiRankDevice DeviceCode { get; set; }

        /// <summary>
        /// 关键词列表
        /// </summary>
        public List<string> Keywords { get; set; }

        /// <summary>
        /// 调用API请求记录
        /// </summary>
        public ApiRankCrawlerResult Result { get; set; }

        /// <summary>
        /// 回掉方法
        /// </summary>
        public Action<ApiRankRequest> RequestCallBack;
    }
}
