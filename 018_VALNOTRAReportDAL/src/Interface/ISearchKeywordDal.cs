using System;
using System.Collections.Generic;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.DAL.Interface
{
    /// <summary>
    /// 搜索词非性能表数据库操作类
    /// </summary>
    public interface ISearchKeywordDal
    {

        /// <summary>
        /// 保存搜索词列表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        bool SaveSearyKeyword(SearchEngineType searchEngineType, long accountId, DateTime date, object data);

        /// <summary>
        /// 获取搜索词列表
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        List<ACTrackData> GetSearchKeyword(SearchEngineType searchEngineType, long accountId, long[] planIds, DateTime startDate, DateTime endDate);


        /// <summary>
        /// 保存下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        bool SaveDownloadRecord(SearchEngineType searchEngineType, long accountId, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 取得下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        List<DateTime> GetDowloadRecord(SearchEngineType searchEngineType, long accountId);
    }
}
