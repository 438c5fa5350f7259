using System.Collections.Generic;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 更新本地物料。float[] 的排列见 MedicalMaterialInterface.SyncAutoBidInfo；属性名即列名（PlanProperty、WordProperty）
    /// </summary>
    public interface IUpdateMaterialDal
    {
        /// <summary>
        /// [状态, 暂停状态, 1, 1]
        /// </summary>
        bool UpdatePlanBaseInfo(long accountId, IDictionary<long, float[]> planInfos);

        bool UpdatePlanBaseProperty(long accountId, string propertyName, IEnumerable<long> objectIds, object value);

        bool UpdatePlanBaseProperty(long accountId, string propertyName, IDictionary<long, object> objects);

        /// <summary>
        /// [出价, 状态, 状态]
        /// </summary>
        bool UpdateUnitBaseInfo(long accountId, IDictionary<long, float[]> unitInfos);

        bool UpdateKeywordBaseProperty(long accountId, string propertyName, IEnumerable<long> objectIds, object value);

        /// <summary>
        /// winfoId → 新出价
        /// </summary>
        bool UpdateKeywordPrice(long accountId, IDictionary<long, float> keywordPrices);

        /// <summary>
        /// [出价, 状态, 暂停(1), 匹配方式(wmatch), PcQScore, ExactPhrase, MQScore]
        /// </summary>
        bool UpdateKeywordBaseInfo(long accountId, IDictionary<long, float[]> keywordInfos);
    }
}
