using System.Collections.Generic;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.VALNOTRAModelExtension;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 读取本地物料（关键词的Id即winfoId）
    /// </summary>
    public interface IMaterialDal
    {
        List<VALNOTRAPlanData> GetAllPlan(long accountId);

        List<VALNOTRAUnitData> GetAllUnit(long accountId);

        List<VALNOTRAWordData> GetAllKeyword(long accountId);

        /// <summary>
        /// Selects by an explicit list of keyword Ids; the overload below filters by plan and unit
        /// instead.
        /// </summary>
        List<VALNOTRAWordData> GetKeywordByCondition(long accountId, List<long> keywordIds);

        /// <summary>
        /// planIds、unitIds 为null时不按其筛选
        /// </summary>
        List<VALNOTRAWordData> GetKeywordByCondition(long accountId, List<long> planIds, List<long> unitIds);

        /// <summary>
        /// 计划下（planIds为null时全部计划）名称含任一搜索词的关键词
        /// </summary>
        List<VALNOTRAWordData> GetKeywordsForSearch(long accountId, IEnumerable<long> planIds, IEnumerable<string> searchKeywords);

        /// <summary>
        /// Monitor folders of one account, as stored by ISyncMaterialDal.SaveMonitorFolder.
        /// </summary>
        List<VALNOTRAMonitorFolder> GetMonitorFolders(long accountId);

        /// <summary>
        /// 单元Id → 关键词数
        /// </summary>
        Dictionary<long, int> GetUnitKeywordCount(long accountId);

        /// <summary>
        /// 账户的医院名称（未同步过时为空数组）
        /// </summary>
        string[] GetHostHospitalInfo(long accountId);
    }
}
