using System;
using System.Collections.Generic;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.BLL.Interface
{

    /// <summary>
    /// 性能数据获取接口
    /// </summary>
    public interface IPerformanceBLL
    {
        #region 获取数据

        /// <summary>
        /// 获取本地数据库的数据日期
        /// </summary>
        /// <param name="account">账户</param>
        /// <returns>日期队列</returns>
        List<DateTime> GetLocalPerformanceDates(VALNOTRAAccountBase account);

        /// <summary>
        /// 获取账户的性能数据
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <returns></returns>
        Dictionary<long, VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate);


        /// <summary>
        /// 获取计划性能数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="ids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        Dictionary<long, VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 获取推广组性能数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="ids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        Dictionary<long, VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate);

        
        /// <summary>
        /// 获取关键词性能数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="ids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        Dictionary<long, VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate);
      
        /// <summary>
        /// 获取创意性能数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="ids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        Dictionary<long, VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate);
        #endregion

    }
}
