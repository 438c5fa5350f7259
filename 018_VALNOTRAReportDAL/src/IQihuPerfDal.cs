using VALNOTRA.Report.API.Qihu.QihuAPIModel;
using VALNOTRA.Report.Model;
using System.Collections.Generic;
namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// Storage contract for 360 performance data; unit, plan and account saves take typed lists,
    /// while keyword and creative saves take an untyped object.
    /// </summary>
    public interface IQihuPerfDal
    {
        /// <summary>
        /// 保存关键词性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveKeywordPerf(long accountId, object data);
        /// <summary>
        /// 保存创意性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveCreativePerf(long accountId, object data);
        /// <summary>
        /// 保存单元性能表性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveGroupPerf(long accountId, List<QihuUnitPerf> data);
        /// <summary>
        /// 保存计划性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SavePlanPerf(long accountId, List<QihuPlanPerf> data);
        /// <summary>
        /// 保存账户性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveAccountPerf(long accountId, List<QihuAccountPerf> data);

        #region 读取性能表
        /// <summary>
        /// 根据账号和起止日期查询关键词性能数据
        /// </summary>
        /// <param name="account"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, System.DateTime startDate, System.DateTime endDate);
        /// <summary>
        /// 读取关键词性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, List<System.DateTime> dates);
        /// <summary>
        /// 读取创意性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, System.DateTime startDate, System.DateTime endDate);
        /// <summary>
        /// 读取创意性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="dates"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, List<System.DateTime> dates);

        #endregion

        /// <summary>
        /// 保存下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        bool SaveDownloadRecord(long accountId, System.DateTime startDate, System.DateTime endDate);

        /// <summary>
        /// 取得下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        List<System.DateTime> GetDowloadRecord(long accountId);

        #region 读取性能表
        /// <summary>
        /// 读取账户性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="lostDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, List<System.DateTime> lostDate);
        /// <summary>
        /// 读取计划性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="lostDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, List<System.DateTime> lostDate);
        /// <summary>
        /// 读取单元性能表
        /// </summary>
        /// <param name="account"></param>
        /// <param name="lostDate"></param>
        /// <returns></returns>
        List<VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, List<System.DateTime> lostDate);

        #endregion

    }
}
