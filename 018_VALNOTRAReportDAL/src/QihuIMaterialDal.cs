using System.Collections.Generic;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.VALNOTRAQihuModel;

namespace VALNOTRA.Report.DAL
{
    /// <summary>
    ///账户中的计划，单元，关键字，监控文件夹访问接口
    /// </summary>
    public interface QihuIMaterialDal
    {
        /// <summary>
        /// 获取账户下的所有计划信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        List<QihuPlan> GetAllPlan(long accountId);

        /// <summary>
        /// Returns every unit of the account, across all plans.
        /// </summary>
        List<QihuUnit> GetAllUnit(long accountId);

        /// <summary>
        /// 获取账户下的所有关键词信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        List<QihuKeyword> GetAllKeyword(long accountId);
        /// <summary>
        /// 根据关键词ID获取关键词集合
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="keywordIds"></param>
        /// <returns></returns>
        List<QihuKeyword> GetKeywordByCondition(long accountId, List<long> keywordIds);

        /// <summary>
        /// Filters by plan ids and by unit ids.
        /// </summary>
        List<QihuKeyword> GetKeywordByCondition(long accountId, List<long> planIds, List<long> unitIds);

        /// <summary>
        /// Picks keywords under the given plans whose text matches one of the search terms.
        /// </summary>
        List<QihuKeyword> GetKeywordsForSearch(long accountId, IEnumerable<long> planIds, IEnumerable<string> searchKeywords);

        /// <summary>
        /// 获取账户下的所有监控文件夹
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        List<VALNOTRAMonitorFolder> GetMonitorFolders(long accountId);

        /// <summary>
        /// Maps each unit id to the number of keywords stored under it.
        /// </summary>
        Dictionary<long, int> GetUnitKeywordCount(long accountId);
    }
}
