/*
 * Routes account, configuration and ad material calls to the data layer. Each method fetches a DAL
 * from DataAccessFactory on every call and returns its result unchanged. Account and config work
 * goes to the system data DAL, reads of plans, units, keywords and monitor folders go to the
 * material DAL, and bid or property changes go to the update DAL. The class keeps no state of its
 * own, so the shared Default instance can serve every caller.
 */
namespace VALNOTRA.Baidu.Medical.Business
{
    using VALNOTRA.Common;
    using VALNOTRA.Internal.Common;
    using VALNOTRA.MaterialDataAccess;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class LocalDataBLL
    {
        /// <summary>
        /// Shared instance. The class has no fields, so this instance and any separately
        /// constructed one behave the same.
        /// </summary>
        public static readonly LocalDataBLL Default = new LocalDataBLL();

        /// <summary>
        /// Does not touch storage: every call returns a new empty array. Accounts stored through
        /// SaveBaiduTuiguangUser are read back with GetAllBaiduTuiguangUser instead.
        /// </summary>
        public IEnumerable<VALNOTRAAccountData> GetLocalAccounts()
        {
            var temp = new VALNOTRAAccountData[] { };
            return temp;
        }

        public bool SaveBaiduTuiguangUser(VALNOTRAAccount account)
        {
            // The DAL is fetched again on each call rather than cached, so every method here sees
            // whatever DataAccessFactory hands out at that moment.
            return DataAccessFactory.GetISystemDataDal().SaveBaiduTuiguangUser(account);
        }

        public List<VALNOTRAAccountData> GetAllBaiduTuiguangUser()
        {
            return DataAccessFactory.GetISystemDataDal().GetAllBaiduTuiguangUser();
        }

        public void UpdateAccountDomain(VALNOTRAAccountData account)
        {
            DataAccessFactory.GetISystemDataDal().UpdateAccountDomain(account);
        }

        public VALNOTRAAccount UpdateBaiduTuiguangUser(VALNOTRAAccount account)
        {
            return DataAccessFactory.GetISystemDataDal().UpdateBaiduTuiguangUser(account);
        }

        public void DeleteBaiduTuiguangUser(IEnumerable<VALNOTRAAccountData> accounts)
        {
            DataAccessFactory.GetISystemDataDal().DeleteBaiduTuiguangUser(accounts);
        }

        public void SaveSystemConfig<T>(ConfigType configType, T config)
        {
            DataAccessFactory.GetISystemDataDal().SaveSystemConfig<T>(configType, config);
        }

        /// <summary>
        /// Returns object, so the caller has to cast to the type that was given to
        /// SaveSystemConfig&lt;T&gt; for the same configType.
        /// </summary>
        public object GetSystemConfig(ConfigType configType)
        {
            return DataAccessFactory.GetISystemDataDal().GetSystemConfig(configType);
        }

        public List<VALNOTRAPlanData> GetAllPlan(long accountId)
        {
            return DataAccessFactory.GetIMaterialDal().GetAllPlan(accountId);
        }

        public List<VALNOTRAUnitData> GetAllUnit(long accountId)
        {
            return DataAccessFactory.GetIMaterialDal().GetAllUnit(accountId);
        }

        public List<VALNOTRAWordData> GetAllKeyword(long accountId)
        {
            return DataAccessFactory.GetIMaterialDal().GetAllKeyword(accountId);
        }

        /// <summary>
        /// This overload filters by keyword ids, while the next one filters by plan and unit ids
        /// within the same account.
        /// </summary>
        public List<VALNOTRAWordData> GetKeywordByCondition(long accountId, List<long> keywordIds)
        {
            return DataAccessFactory.GetIMaterialDal().GetKeywordByCondition(accountId, keywordIds);
        }

        public List<VALNOTRAWordData> GetKeywordByCondition(long accountId, List<long> planIds, List<long> unitIds)
        {
            return DataAccessFactory.GetIMaterialDal().GetKeywordByCondition(accountId, planIds, unitIds);
        }

        public List<VALNOTRAWordData> GetKeywordsForSearch(long accountId, IEnumerable<long> planIds,
            IEnumerable<string> searchKeywords)
        {
            return DataAccessFactory.GetIMaterialDal().GetKeywordsForSearch(accountId, planIds, searchKeywords);
        }

        public List<VALNOTRA.Internal.Common.VALNOTRAModelExtension.VALNOTRAMonitorFolder> GetMonitorFolders(long accountId)
        {
            return DataAccessFactory.GetIMaterialDal().GetMonitorFolders(accountId);
        }

        public Dictionary<long, int> GetUnitKeywordCount(long accountId)
        {
            return DataAccessFactory.GetIMaterialDal().GetUnitKeywordCount(accountId);
        }

        public string[] GetHostHospitalInfo(long accountId)
        {
            return DataAccessFactory.GetIMaterialDal().GetHostHospitalInfo(accountId);
        }

        /// <summary>
        /// Takes the same id-to-float-array dictionary type that
        /// MedicalMaterialInterface.SyncAutoBidInfo fills for plans, units and keywords.
        /// </summary>
        public bool UpdatePlanBaseInfo(long accountId, IDictionary<long, float[]> planInfos)
        {
            return DataAccessFactory.GetIUpdateMaterialDal().UpdatePlanBaseInfo(accountId, planInfos);
        }

        /// <summary>
        /// Writes one value to the named property for every id in objectIds. The overload below
        /// takes a separate value for each id.
        /// </summary>
        public bool UpdatePlanBaseProperty(long accountId, string propertyName, IEnumerable<long> objectIds,
            object value)
        {
            return DataAccessFactory.GetIUpdateMaterialDal()
                .UpdatePlanBaseProperty(accountId, propertyName, objectIds, value);
        }

        public bool UpdatePlanBaseProperty(long accountId, string propertyName, IDictionary<long, object> objects)
        {
            return DataAccessFactory.GetIUpdateMaterialDal()
                .UpdatePlanBaseProperty(accountId, propertyName, objects);
        }

        public bool UpdateUnitBaseInfo(long accountId, IDictionary<long, float[]> unitInfos)
        {
            return DataAccessFactory.GetIUpdateMaterialDal().UpdateUnitBaseInfo(accountId, unitInfos);
        }

        public bool UpdateKeywordBaseProperty(long accountId, string propertyName, IEnumerable<long> objectIds,
            object value)
        {
            return DataAccessFactory.GetIUpdateMaterialDal()
                .UpdateKeywordBaseProperty(accountId, propertyName, objectIds, value);
        }

        /// <summary>
        /// Takes one price per keyword id, which is the same dictionary shape that UploadPrice
        /// sends online.
        /// </summary>
        public bool UpdateKeywordPrice(long accountId, IDictionary<long, float> keywordPrices)
        {
            return DataAccessFactory.GetIUpdateMaterialDal().UpdateKeywordPrice(accountId, keywordPrices);
        }

        public bool UpdateKeywordBaseInfo(long accountId, IDictionary<long, float[]> keywordInfos)
        {
            return DataAccessFactory.GetIUpdateMaterialDal().UpdateKeywordBaseInfo(accountId, keywordInfos);
        }

    }
}
