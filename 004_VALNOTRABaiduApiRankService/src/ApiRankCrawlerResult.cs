using System;
using System.Collections.Generic;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// 排名抓取Api请求结果
    /// </summary>
    public class ApiRankCrawlerResult
    {
        /// <summary>
        /// 排名结果
        /// </summary>
        public List<ApiAdResult> ApiAdResults;

        /// <summary>
        /// 请求异常记录
        /// </summary>
        public Exception Error { get; set; }

        /// <summary>
        /// 邀请通过的请求次数
        /// </summary>
        public int RequestNormalTimes { get; set; }

        /// <summary>
        /// 请求异常的次数
        /// </summary>
        /// <remarks>
        /// 请求未响应等等
        /// </remarks>
        public int RequestExceptionTimes { get; set; }

        /// <summary>
        /// 请求返回结果为null的次数
        /// </summary>
        public int RequestNullTimes { get; set; }

        /// <summary>
        /// 最近一次所使用的账户Id
        /// </summary>
        public long UsedAccountId { get; set; }

        /// <summary>
        /// 最近一次所使用的Token
        /// </summary>
        public string UsedToken { get; set; }

        /// <summary>
        /// 最近一次的剩余的请求机会
        /// </summary>
        public int LeftQuota { get; set; }
    }
}
