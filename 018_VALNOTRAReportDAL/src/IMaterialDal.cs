using System.Collections.Generic;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// Storage contract for local campaign material: plans, units, keywords and ads, plus deletion,
    /// local status and id changes.
    /// </summary>
    public interface IMaterialDal
    {
        /// <summary>
        /// 获取单一账户下的计划对象
        /// 包括系统根目录【不限推广计划】中的关键词、创意、单元
        /// </summary>
        /// <param name="account">等于NULL时代表全部账户</param>
        /// <returns></returns>
        List<VALNOTRAPlanBase> GetLocalPlans(VALNOTRAAccountBase account, long[] planIds);
        /// <summary>
        /// 根据账户或者计划获取下面的Unit信息
        /// </summary>
        /// <param name="account">账户信息</param>
        /// <param name="planId">计划信息</param>
        /// <returns></returns>
        List<VALNOTRAUnitBase> GetLocalUnits(VALNOTRAAccountBase account, long? planId);
        /// <summary>
        /// Array overload: filters by several plan ids at once, where the other overload takes a
        /// single optional plan.
        /// </summary>
        List<VALNOTRAUnitBase> GetLocalUnits(VALNOTRAAccountBase account, long[] planIds);

        /// <summary>
        /// 根据情况获取关键词
        /// </summary>
        /// <param name="account"></param>
        /// <param name="planId"></param>
        /// <param name="unitId">为为空时将获取一个计划下【不含共享单元】的所有关键词</param>
        /// <returns></returns>
        List<VALNOTRAKeywordBase> GetLocalKeywords(VALNOTRAAccountBase account, long? planId, long? unitId);
        /// <summary>
        /// Array overload selecting keywords for a set of unit ids.
        /// </summary>
        List<VALNOTRAKeywordBase> GetLocalKeywords(VALNOTRAAccountBase account, long[] unitIds);

        /// <summary>
        /// 根据情况获取创意
        /// </summary>
        /// <param name="account"></param>
        /// <param name="planId"></param>
        /// <param name="unitId">为空时将获取一个计划下【不含共享单元】的所有创意</param>
        /// <returns></returns>
        List<VALNOTRAAdBase> GetLocalAds(VALNOTRAAccountBase account, long? planId, long? unitId);
        List<VALNOTRAAdBase> GetLocalAds(VALNOTRAAccountBase account, long[] unitIds);

        /// <summary>
        /// 取得本地账户补全本地账户信息 (包括账户余额,账户预算...)
        /// </summary>
        /// <returns></returns>
        List<VALNOTRAAccountBase> GetAllAccount();

        /// <summary>
        /// Each delete is scoped by engine and account, because each platform has its own
        /// per-account tables.
        /// </summary>
        bool DelAccount(SearchEngineType searchEngineType, long accountId);
        bool DelPlans(SearchEngineType searchEngineType, long accountId, long[] planIds);
        bool DelUnits(SearchEngineType searchEngineType, long accountId, long[] UnitIds);
        bool DelKeywords(SearchEngineType searchEngineType, long accountId, long[] keywordIds);
        bool DelAds(SearchEngineType searchEngineType, long accountId, long[] AdIds);

        /// <summary>
        ///保存账户素材
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool UpdateAccountMaterial(VALNOTRAAccountBase account);
        /// <summary>
        ///保存计划素材
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool UpdatePlanMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAPlanBase> plans);
        /// <summary>
        ///保存单元素材
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool UpdateUnitMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAUnitBase> units);
        /// <summary>
        ///保存关键词素材
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool UpdateKeywordMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAKeywordBase> keywords);

        /// <summary>
        ///保存广告（创意）素材
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool UpdateCreativeMaterial(SearchEngineType searchEngineType, long accountId, IEnumerable<VALNOTRAAdBase> ads);

        /// <summary>
        /// 更新object状态
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        bool UpdateObjectsLocalStatus(IEnumerable<VALNOTRAObjectBase> objs, LocalStatus status);

        /// <summary>
        /// Sets the local status by id without loaded objects; detailType picks the table at plan,
        /// unit, keyword or ad level.
        /// </summary>
        bool UpdateObjectsLocalStatus(long accountId, SearchEngineType searchType,
            VALNOTRAModelDetailType detailType, IEnumerable<long> ids, LocalStatus status);

        /// <summary>
        /// 批量更新
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="detailType"></param>
        /// <param name="ids"> key：新id  value：老id</param>
        /// <returns></returns>
        bool UpdateObjectIds(long accountId, VALNOTRAModelDetailType detailType, Dictionary<long, long> ids);

        /// <summary>
        /// The Upload methods return material waiting to be sent to the platform, presumably chosen
        /// by LocalStatus.
        /// </summary>
        List<VALNOTRAAdBase> GetUploadAds(VALNOTRAAccountBase account, long[] planIds);
        List<VALNOTRAKeywordBase> GetUploadKeywords(VALNOTRAAccountBase account, long[] planIds);
        List<VALNOTRAUnitBase> GetUploadUnits(VALNOTRAAccountBase account, long[] unitIds);
        List<VALNOTRAPlanBase> GetUploadPlans(VALNOTRAAccountBase account, long[] planIds);
    }
}
