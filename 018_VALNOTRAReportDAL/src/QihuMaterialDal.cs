/*
 * Reads one account's stored material for SearchEngineType.Sanliu and maps the rows onto Qihu
 * model objects: plans, units, keywords, monitor folders and per-unit keyword counts. Every query
 * goes through SqlLiteHelper.ExecuteReader, which receives the SQL text together with the engine
 * type and the account id. The keyword queries build their filters by joining ids or escaped
 * keywords into the SQL text. They share GetKeywordFromReader, which maps the rows and closes the
 * reader.
 */
using VALNOTRA.Report.DAL.Interface;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.VALNOTRAQihuModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;


namespace VALNOTRA.Report.DAL
{
    internal class QihuMaterialDal : QihuIMaterialDal
    {
        public List<QihuPlan> GetAllPlan(long accountId)
        {
            // Plans come back sorted by name. Each plan's ParentID is set to the account id passed
            // in.
            string sql = @"select * from tblValnotraTuiguangPlan order by Name";

            var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId);
            var planList = new List<QihuPlan>();
            while (reader.Read())
            {
                QihuPlan pinfo = new QihuPlan();
                pinfo.ID = long.Parse(reader["Id"].ToString());
                pinfo.Name = reader["Name"].ToString();
                // The stored integer is cast directly to the enum. The Pause column is true only
                // when its text is "1", so null or any other value gives false.
                pinfo.Status = (QihuPlanStatus)int.Parse(reader["Status"].ToString());
                pinfo.Paused = reader["Pause"].ToString() == "1";
                pinfo.ParentID = accountId;
                planList.Add(pinfo);
            }
            reader.Close();
            return planList;
        }

        public List<QihuUnit> GetAllUnit(long accountId)
        {
            string sql = @"select * from tblValnotraTuiguangUnit order by Name";

            var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId);
            var unitList = new List<QihuUnit>();
            while (reader.Read())
            {
                QihuUnit unit = new QihuUnit();
                unit.ID = long.Parse(reader["Id"].ToString());
                unit.Name = reader["Name"].ToString();
                // A unit's parent is its plan, taken from the PlanId column.
                unit.ParentID = long.Parse(reader["PlanId"].ToString());
                unit.Status = (QihuUnitStatus)int.Parse(reader["Status"].ToString());
                unit.Paused = reader["Pause"].ToString() == "1";
                unitList.Add(unit);
            }
            reader.Close();
            return unitList;
        }

        public List<QihuKeyword> GetAllKeyword(long accountId)
        {
            string sql = @"select * from tblValnotraTuiguangKeyword";
            var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId);
            return GetKeywordFromReader(reader, false);
        }

        public List<QihuKeyword> GetKeywordByCondition(long accountId, List<long> keywordIds)
        {
            string sql = string.Empty;

            string keywordIdCondition = string.Empty;
            // Ids are joined with commas. For example, [5,8] gives "5,8" and then "where kw.Id in
            // (5,8)". A null or empty list leaves the condition empty and returns every keyword.
            if ((keywordIds != null) && keywordIds.Any())
            {
                var keywordsArray = keywordIds.Select(p => p.ToString()).ToArray();
                keywordIdCondition = string.Join(",", keywordsArray);
            }
            if (string.IsNullOrEmpty(keywordIdCondition))
            {
                // The left join adds the plan's MPriceFactor column. Keywords without a matching
                // plan are still returned, with a null factor.
                sql = @"select kw.*,plan.MPriceFactor from tblValnotraTuiguangKeyword kw left join tblValnotraTuiguangPlan plan on kw.PlanId=plan.Id";
            }
            else
            {
                sql = @"select kw.*,plan.MPriceFactor from tblValnotraTuiguangKeyword kw left join tblValnotraTuiguangPlan plan on kw.PlanId=plan.Id where kw.Id in (" + keywordIdCondition + ");";
            }
            var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId);
            return GetKeywordFromReader(reader, true);
        }

        public List<QihuKeyword> GetKeywordByCondition(long accountId, List<long> planIds, List<long> unitIds)
        {
            string sql = string.Empty;
            string planIdCondition = string.Empty;
            string unitIdCondition = string.Empty;
            if ((planIds != null) && planIds.Any())
            {
                var planIdsArray = planIds.Select(p => p.ToString()).ToArray();
                planIdCondition = string.Join(",", planIdsArray);
            }
            if ((unitIds != null) && unitIds.Any())
            {
                var unitIdArray = unitIds.Select(p => p.ToString()).ToArray();
                unitIdCondition = string.Join(",", unitIdArray);
            }
            // The branch depends on which lists are non-empty. For example, planIds [1] with null
            // unitIds gives "PlanId in (1)". When both lists are given, both constraints apply
            // with AND.
            if (string.IsNullOrEmpty(planIdCondition) && string.IsNullOrEmpty(unitIdCondition))
            {
                sql = @"select * from tblValnotraTuiguangKeyword";
            }
            else if (!string.IsNullOrEmpty(planIdCondition) && string.IsNullOrEmpty(unitIdCondition))
            {
                sql = @"select * from tblValnotraTuiguangKeyword where " + " PlanId in (" + planIdCondition + "); ";
            }
            else if (string.IsNullOrEmpty(planIdCondition) && !string.IsNullOrEmpty(unitIdCondition))
            {
                sql = @"select * from tblValnotraTuiguangKeyword where" + " UnitId in (" + unitIdCondition + ");";
            }
            else
            {
                sql = @"select * from tblValnotraTuiguangKeyword where" + " UnitId in (" + unitIdCondition + ") and PlanId in (" + planIdCondition + ") ";
            }

            var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId);
            Dictionary<long, float> planMPriceFactor = GetPlanMPriceFactor(accountId);
            var kwdataList = GetKeywordFromReader(reader, false);
            return kwdataList;
        }

        /// <summary>
        /// 触发相关
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="planIds"></param>
        /// <param name="searchKeywords"></param>
        /// <returns></returns>
        public List<QihuKeyword> GetKeywordsForSearch(long accountId, IEnumerable<long> planIds, IEnumerable<string> searchKeywords)
        {
            try
            {
                // A null or empty keyword list returns null rather than an empty list, before any
                // query runs.
                if ((searchKeywords == null) || !searchKeywords.Any())
                {
                    return null;
                }
                var sbSql = new StringBuilder();
                // "1=1" lets every later filter be appended with a leading "and".
                sbSql.Append("select * from tblValnotraTuiguangKeyword  where 1=1 ");
                if (planIds.Any())
                {
                    sbSql.Append(string.Format(" and PlanId in ({0})", DbHelper.Concat(planIds)));
                }
                if (searchKeywords.Any())
                {
                    var exactlyKeywords = new List<string>();
                    const string likeSqlFormat = @" Keyword  collate nocase like '%{0}%' ";
                    string osSql = string.Empty;
                    string exactlySql = string.Empty;
                    foreach (var keyword in searchKeywords)
                    {
                        // Keywords wrapped in ASCII or full-width brackets become case-insensitive
                        // substring matches, and all others become exact matches. For example,
                        // "[shoe]" adds " OR Keyword collate nocase like '%shoe%' ". Each bracket
                        // type is trimmed on its own, so a mixed pair such as "[shoe】" is also
                        // handled. A keyword that is empty after trimming is skipped.
                        if ((keyword.StartsWith("[") || keyword.StartsWith("【")) && (keyword.EndsWith("]") || keyword.EndsWith("】")))
                        {
                            var likeKeyword = keyword.TrimStart('[').TrimEnd(']').TrimStart('【').TrimEnd('】');
                            if (string.IsNullOrEmpty(likeKeyword))
                            {
                                continue;
                            }
                            // Doubling the quotes keeps the pattern inside one literal. A % or _
                            // in the keyword is passed through and acts as a LIKE wildcard.
                            osSql += " OR " + string.Format(likeSqlFormat, likeKeyword.Replace("'", "''"));
                            continue;
                        }
                        exactlyKeywords.Add(keyword);
                    }
                    if (exactlyKeywords.Any())
                    {
                        // Exact keywords are compared case-insensitively through collate nocase
                        // against the list built by DbHelper.ConcatString.
                        exactlySql = string.Format(" keyword collate nocase in ({0}) ", DbHelper.ConcatString(exactlyKeywords));
                    }
                    if (!string.IsNullOrEmpty(exactlySql))
                    {
                        // This produces "and ( keyword collate nocase in (...)   OR Keyword ...
                        // like '%x%' ... )", so a row matches any exact or bracketed keyword.
                        sbSql.Append(string.Format("and ({0}  {1})", exactlySql, osSql));
                    }
                    else
                    {
                        // With no exact keywords, "1=2" gives the leading " OR " of osSql a false
                        // left operand. If osSql is also empty, for example when the only input is
                        // "[]", the filter matches no rows.
                        sbSql.Append(string.Format("and (1=2  {0})", osSql));
                    }
                    sbSql.Append(";");
                }
                var sqlCmd = sbSql.ToString();
                using (var reader = SqlLiteHelper.ExecuteReader(sqlCmd, SearchEngineType.Sanliu, accountId))
                {
                    var kwdataList = GetKeywordFromReader(reader, false);
                    return kwdataList;
                }
            }
            catch (Exception exc)
            {
                // The exception is logged, then rethrown with its original stack.
                DbHelper.DbRecordLog(exc);
                throw;
            }
        }

        public List<VALNOTRAMonitorFolder> GetMonitorFolders(long accountId)
        {
            string sql = "select * from tblMonitorFolder order by Name";
            var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId); var folderList = new List<VALNOTRAMonitorFolder>();
            while (reader.Read())
            {
                VALNOTRAMonitorFolder folder = new VALNOTRAMonitorFolder();
                folder.Id = long.Parse(reader["Id"].ToString());
                folder.Name = reader["Name"].ToString();
                // KeywordIds are stored as comma-separated text, and empty pieces are dropped. For
                // example, "3,,7," gives [3,7], and an empty column gives an empty array.
                var kwIds = reader["KeywordIds"].ToString().Split(',');
                folder.KeywordIds = kwIds.Where(p => !string.IsNullOrEmpty(p)).Select(p => long.Parse(p)).ToArray();
                folderList.Add(folder);
            }
            reader.Close();
            return folderList;
        }

        public Dictionary<long, int> GetUnitKeywordCount(long accountId)
        {
            // The capacity of 5000 only presizes the dictionary. Keys are unit ids and values are
            // their keyword counts. Grouping by UnitId gives one row per key, so Add meets no
            // duplicate.
            var unitWordCountDic = new Dictionary<long, int>(5000);
            try
            {
                string sql = "select UnitId,Count(*) from tblValnotraTuiguangKeyword group by UnitId";
                var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId);
                while (reader.Read())
                {
                    unitWordCountDic.Add(reader.GetInt64(0), reader.GetInt32(1));
                }
                reader.Close();
            }
            catch (Exception exc)
            {
                DbHelper.DbRecordLog(exc);
                throw;
            }
            return unitWordCountDic;
        }

        private Dictionary<long, float> GetPlanMPriceFactor(long accountId)
        {
            string sql = @"select * from tblValnotraTuiguangPlan";
            var reader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Sanliu, accountId); var dataDic = new Dictionary<long, float>();
            while (reader.Read())
            {
            }
            reader.Close();
            return dataDic;
        }

        /// <summary>
        /// Every query passed in must supply the Keyword, UnitId, PlanId, MatchType, LinkUrl,
        /// PlanName, UnitName, PcQScore, MQScore, Price and Paused columns. A missing name makes
        /// the reader's indexer throw.
        /// </summary>
        private List<QihuKeyword> GetKeywordFromReader(SQLiteDataReader reader, bool isForTask)
        {
            var wordDataList = new List<QihuKeyword>();
            while (reader.Read())
            {
                QihuKeyword kwData = new QihuKeyword();
                kwData.ID = long.Parse(reader["Id"].ToString());
                kwData.Name = reader["Keyword"].ToString();
                kwData.ParentID = long.Parse(reader["UnitId"].ToString());
                kwData.PlanID = long.Parse(reader["PlanId"].ToString());
                kwData.MatchType = GetWordMatchType(int.Parse(reader["MatchType"].ToString()));

                kwData.PcLinkUrl = reader["LinkUrl"].ToString();
                kwData.PlanName = reader["PlanName"].ToString();
                kwData.UnitName = reader["UnitName"].ToString();
                // An empty PcQScore becomes 0. MQScore and Price have no such guard, so an empty
                // value in either makes the parse throw.
                kwData.PcQScore = !string.IsNullOrEmpty(reader["PcQScore"].ToString()) ? int.Parse(reader["PcQScore"].ToString()) : 0;
                kwData.MQScore = int.Parse(reader["MQScore"].ToString());
                kwData.Price = float.Parse(reader["Price"].ToString());
                // Keywords use the column name Paused, while the plan and unit tables use Pause.
                // The flag is true only for "1".
                kwData.Paused = (reader["Paused"].ToString() == "1");
                wordDataList.Add(kwData);
            }
            reader.Close();
            return wordDataList;
        }

        private QihuWordMatchType GetWordMatchType(int matchType)
        {
            // A plain cast with no range check, so an unknown stored value still becomes a
            // QihuWordMatchType.
            return (QihuWordMatchType)matchType;
        }

    }
}
