using System;
using System.Collections.Generic;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// Storage contract for Baidu performance reports, one save and two reads per level. The Get
    /// overloads take either a date range or a list of single dates.
    /// </summary>
    public interface IBaiduPerfDal
    {
        /// <summary>
        /// 保存账户性能表
        /// </summary>
        /// <param name="accountId">账户ID</param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveAccountPerf(long accountId, Object data);
        /// <summary>
        /// 保存计划性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SavePlanPerf(long accountId, Object data);
        /// <summary>
        /// 保存单元性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveUnitPerf(long accountId, Object data);
        /// <summary>
        /// 保存关键词性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveKeywordPerf(long accountId, Object data);
        /// <summary>
        /// 保存创意性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveCreativePerf(long accountId, Object data);
        /// <summary>
        /// 保存区域性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveAreaPerf(long accountId, Object data);
        /// <summary>
        /// 保存关键词创意组合性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SavePairPerf(long accountId, Object data);
        /// <summary>
        /// 保存关键词排名性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveRankHistoryPerf(long accountId, Object data);

        /// <summary>
        /// 保存下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        bool SaveDownloadRecord(long accountId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 取得下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        List<DateTime> GetDowloadRecord(long accountId);

        #region 读取性能表
        /// <summary>
        /// 读取账户性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate);
        /// <summary>
        /// 读取账户性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, List<DateTime> dates);

        /// <summary>
        /// 读取计划性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate);
        /// <summary>
        /// 读取计划性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, List<DateTime> dates);

        /// <summary>
        /// 读取单元性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate);
        /// <summary>
        /// 读取单元性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, List<DateTime> dates);

        /// <summary>
        /// 读取关键词性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate);
        /// <summary>
        /// 读取关键词性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, List<DateTime> dates);

        /// <summary>
        /// 读取创意性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate);
        /// <summary>
        /// 读取创意性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, List<DateTime> dates);
        #endregion

    }
}
