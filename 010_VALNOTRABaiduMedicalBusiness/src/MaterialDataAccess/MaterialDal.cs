using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dapper;
using Newtonsoft.Json;
using VALNOTRA.Ajax.Supplier.AjaxModel;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.VALNOTRAModelExtension;
using VALNOTRA.Medical.Material.Entity;
using VALNOTRA.Medical.Model;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 账户的物料（SystemData.db，按AccountId区分）：计划、单元、关键词（Id为winfoId）、监控文件夹、医院。
    /// 状态列存健康推广的stat原值；关键词的匹配方式存为 WordMatchType。
    /// </summary>
    class MaterialDal : IMaterialDal, IUpdateMaterialDal, ISyncMaterialDal
    {
        internal const string Schema =
            "create table Plans(AccountId integer, ID integer, Name text, MedicalStatus integer, PauseStatus integer, MPriceFactor real default 1, primary key(AccountId, ID));" +
            "create table Units(AccountId integer, ID integer, ParentID integer, Name text, MedicalStatus integer, PauseStatus integer, Bid real, primary key(AccountId, ID));" +
            "create table Keywords(AccountId integer, ID integer, WinfoId integer, PlanID integer, ParentID integer, Name text, Price real, Pause integer, MatchType integer, MedicalStatus integer," +
            " PcQScore integer, MQScore integer, ExactPhrase integer, Impressions integer, Clicks integer, TotalCost real, primary key(AccountId, ID));" +
            "create table MonitorFolders(AccountId integer, Id integer, Name text, KeywordIds text);" +
            "create table Hospitals(AccountId integer primary key, HospitalId integer, HospitalName text, WebSite text, Address text);";

        private const string KeywordSelect = "select k.ID, k.WinfoId, k.PlanID, k.ParentID, k.Name, k.Name as WordName, k.Price, k.Pause, k.MatchType, k.MedicalStatus, k.PcQScore, k.MQScore," +
            " k.Impressions, k.Clicks, k.TotalCost, case when k.Clicks > 0 then k.TotalCost / k.Clicks else 0 end as CPC, p.Name as PlanName, p.MPriceFactor, u.Name as UnitName" +
            " from Keywords k left join Plans p on p.AccountId = k.AccountId and p.ID = k.PlanID left join Units u on u.AccountId = k.AccountId and u.ID = k.ParentID where k.AccountId = @AccountId";

        /// <summary>
        /// 可按属性名更新的关键词列（WordProperty 中的物料属性）
        /// </summary>
        private static readonly string[] KeywordColumns = { "Pause", "MatchType", "Price" };

        private static string Column(string propertyName, IEnumerable<string> columns)
        {
            if (!columns.Contains(propertyName))
            {
                throw new ArgumentException("未知的属性：" + propertyName);
            }
            return propertyName;
        }

        private static int Save<T>(string table, IEnumerable<T> rows)
        {
            string sql = SqliteDb.InsertSql(table, typeof(T).GetProperties().Select(p => p.Name));
            return SystemDataDal.Run(c => SqliteDb.ExecuteAll(c, sql, rows.Cast<object>()));
        }

        private static int Execute<T>(string sql, IEnumerable<T> rows)
        {
            return SystemDataDal.Run(c => SqliteDb.ExecuteAll(c, sql, rows.Cast<object>()));
        }

        /// <summary>
        /// 健康推广的wmatch（1精确、2短语、3广泛）与 WordMatchType 互换
        /// </summary>
        internal static WordMatchType ToMatchType(int wmatch)
        {
            return wmatch == 1 ? WordMatchType.ExactMatch : (wmatch == 3 ? WordMatchType.AbroadMatch : WordMatchType.PhraseCoreContainMatch);
        }

        private static MedicalWordMatchType ToMedicalMatchType(WordMatchType matchType)
        {
            return matchType == WordMatchType.ExactMatch ? MedicalWordMatchType.ExactMatch : (matchType == WordMatchType.AbroadMatch ? MedicalWordMatchType.BroadlyMatch : MedicalWordMatchType.PhraseCore);
        }

        #region 读取

        public List<VALNOTRAPlanData> GetAllPlan(long accountId)
        {
            return SystemDataDal.Run(c => SqliteDb.Query<VALNOTRAPlanData>(c, "select ID, AccountId as ParentID, Name, MedicalStatus from Plans where AccountId=@accountId order by ID", new { accountId }));
        }

        public List<VALNOTRAUnitData> GetAllUnit(long accountId)
        {
            return SystemDataDal.Run(c => SqliteDb.Query<VALNOTRAUnitData>(c, "select ID, ParentID, Name, MedicalStatus from Units where AccountId=@accountId order by ID", new { accountId }));
        }

        private static List<VALNOTRAWordData> Keywords(long accountId, string condition, object param)
        {
            DynamicParameters parameters = new DynamicParameters(param);
            parameters.Add("AccountId", accountId);
            List<VALNOTRAWordData> words = SystemDataDal.Run(c => SqliteDb.Query<VALNOTRAWordData>(c, KeywordSelect + condition + " order by k.ID", parameters));
            words.ForEach(w => w.MedicalMatchType = ToMedicalMatchType(w.MatchType));
            return words;
        }

        public List<VALNOTRAWordData> GetAllKeyword(long accountId)
        {
            return Keywords(accountId, string.Empty, null);
        }

        public List<VALNOTRAWordData> GetKeywordByCondition(long accountId, List<long> keywordIds)
        {
            return Keywords(accountId, " and k.ID in @keywordIds", new { keywordIds });
        }

        public List<VALNOTRAWordData> GetKeywordByCondition(long accountId, List<long> planIds, List<long> unitIds)
        {
            return Keywords(accountId, (planIds == null ? "" : " and k.PlanID in @planIds") + (unitIds == null ? "" : " and k.ParentID in @unitIds"), new { planIds, unitIds });
        }

        public List<VALNOTRAWordData> GetKeywordsForSearch(long accountId, IEnumerable<long> planIds, IEnumerable<string> searchKeywords)
        {
            return Keywords(accountId, planIds == null ? "" : " and k.PlanID in @planIds", new { planIds })
                .Where(w => searchKeywords.Any(s => w.Name.Contains(s))).ToList();
        }

        public List<VALNOTRAMonitorFolder> GetMonitorFolders(long accountId)
        {
            return SystemDataDal.Run(c => SqliteDb.Query<VALNOTRAMonitorFolder>(c, "select Id, Name, KeywordIds from MonitorFolders where AccountId=@accountId order by rowid", new { accountId }));
        }

        public Dictionary<long, int> GetUnitKeywordCount(long accountId)
        {
            return SystemDataDal.Run(c => c.Query("select ParentID, count(*) as Count from Keywords where AccountId=@accountId group by ParentID", new { accountId })
                .ToDictionary(r => (long)r.ParentID, r => Convert.ToInt32(r.Count)));
        }

        public string[] GetHostHospitalInfo(long accountId)
        {
            return SystemDataDal.Run(c => c.Query<string>("select HospitalName from Hospitals where AccountId=@accountId", new { accountId }).ToArray());
        }

        #endregion

        #region 更新

        public bool UpdatePlanBaseInfo(long accountId, IDictionary<long, float[]> planInfos)
        {
            Execute("update Plans set MedicalStatus=@Status, PauseStatus=@Pause where AccountId=@AccountId and ID=@ID",
                planInfos.Select(p => new { AccountId = accountId, ID = p.Key, Status = (int)p.Value[0], Pause = (int)p.Value[1] }));
            return true;
        }

        public bool UpdatePlanBaseProperty(long accountId, string propertyName, IEnumerable<long> objectIds, object value)
        {
            return UpdatePlanBaseProperty(accountId, propertyName, objectIds.ToDictionary(id => id, id => value));
        }

        public bool UpdatePlanBaseProperty(long accountId, string propertyName, IDictionary<long, object> objects)
        {
            Execute("update Plans set " + Column(propertyName, Enum.GetNames(typeof(PlanProperty))) + "=@Value where AccountId=@AccountId and ID=@ID",
                objects.Select(p => new { AccountId = accountId, ID = p.Key, Value = SqliteDb.ToDb(p.Value) }));
            return true;
        }

        public bool UpdateUnitBaseInfo(long accountId, IDictionary<long, float[]> unitInfos)
        {
            Execute("update Units set Bid=@Bid, MedicalStatus=@Status where AccountId=@AccountId and ID=@ID",
                unitInfos.Select(u => new { AccountId = accountId, ID = u.Key, Bid = u.Value[0], Status = (int)u.Value[1] }));
            return true;
        }

        public bool UpdateKeywordBaseProperty(long accountId, string propertyName, IEnumerable<long> objectIds, object value)
        {
            Execute("update Keywords set " + Column(propertyName, KeywordColumns) + "=@Value where AccountId=@AccountId and ID=@ID",
                objectIds.Select(id => new { AccountId = accountId, ID = id, Value = SqliteDb.ToDb(value) }));
            return true;
        }

        public bool UpdateKeywordPrice(long accountId, IDictionary<long, float> keywordPrices)
        {
            Execute("update Keywords set Price=@Price where AccountId=@AccountId and WinfoId=@WinfoId",
                keywordPrices.Select(p => new { AccountId = accountId, WinfoId = p.Key, Price = p.Value }));
            return true;
        }

        public bool UpdateKeywordBaseInfo(long accountId, IDictionary<long, float[]> keywordInfos)
        {
            Execute("update Keywords set Price=@Price, MedicalStatus=@Status, Pause=@Pause, MatchType=@MatchType, PcQScore=@PcQScore, ExactPhrase=@ExactPhrase, MQScore=@MQScore where AccountId=@AccountId and ID=@ID",
                keywordInfos.Select(k => new
                {
                    AccountId = accountId, ID = k.Key, Price = k.Value[0], Status = (int)k.Value[1], Pause = (int)k.Value[2] == 1, MatchType = (int)ToMatchType((int)k.Value[3]),
                    PcQScore = (int)k.Value[4], ExactPhrase = (int)k.Value[5], MQScore = (int)k.Value[6]
                }));
            return true;
        }

        #endregion

        #region 同步

        public void DelPlan(long accountId, long planId)
        {
            SystemDataDal.Run(c => c.Execute("delete from Plans where AccountId=@accountId and ID=@planId; delete from Units where AccountId=@accountId and ParentID=@planId;" +
                " delete from Keywords where AccountId=@accountId and PlanID=@planId", new { accountId, planId }));
        }

        public void SavePlan(long accountId, List<PlanEntity> plans)
        {
            Save("Plans", plans.Select(p => new { AccountId = accountId, ID = p.PlanID, Name = p.PlanName, MedicalStatus = p.Stat, p.PauseStatus }));
        }

        public void SaveUnit(long accountId, long planId, List<UnitProperty> units)
        {
            Save("Units", units.Select(u => new { AccountId = accountId, ID = u.Id, ParentID = planId, u.Name, MedicalStatus = u.Status, PauseStatus = u.PauseStat, u.Bid }));
        }

        public void SaveKeywords(long accountId, List<KeywordProperty> keywords)
        {
            Save("Keywords", keywords.Select(k => new
            {
                AccountId = accountId, ID = k.WinfoId, k.WinfoId, PlanID = k.PlanId, ParentID = k.UnitId, Name = k.KeywordName,
                Price = float.Parse(string.IsNullOrEmpty(k.Bid) ? "0" : k.Bid, CultureInfo.InvariantCulture), Pause = k.PauseStatus == 1, MatchType = (int)ToMatchType(k.MatchType),
                MedicalStatus = k.Status, PcQScore = k.PcQualityScore ?? 0, MQScore = k.MobileQualityScore, k.ExactPhrase, Impressions = k.Show, Clicks = k.Click, TotalCost = k.Cost
            }));
        }

        public void DelMonitorFolder(long accountId)
        {
            SystemDataDal.Run(c => c.Execute("delete from MonitorFolders where AccountId=@accountId", new { accountId }));
        }

        public void SaveMonitorFolder(long accountId, List<MonitorFolderEntity> folders)
        {
            Save("MonitorFolders", folders.Select(f => new { AccountId = accountId, f.Id, f.Name, KeywordIds = JsonConvert.SerializeObject(f.KeywordIds) }));
        }

        public void SaveHospitalInfo(long accountId, HospitalInfoProperty hospitalInfo)
        {
            Save("Hospitals", new[] { new { AccountId = accountId, hospitalInfo.HospitalId, hospitalInfo.HospitalName, hospitalInfo.WebSite, hospitalInfo.Address } });
        }

        #endregion
    }
}
