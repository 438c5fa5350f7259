/*
 * Writes search-engine account data and Baidu campaign material (plans, units, keywords,
 * creatives) into local SQLite tables with REPLACE INTO, so a row that collides with an existing
 * key replaces it instead of adding a duplicate. SaveAccount builds one statement from a typed
 * account object and runs it at once through SqlLiteHelper.ExecuteNonQuery. The four Save*Material
 * methods instead take a DataTable whose cells are read by position as text. They parse each row
 * into one SqlPara (SQL text plus parameters) and pass the whole list in a single
 * SqlLiteHelper.ExecuteSqlTran call together with the engine type and account id. Every statement
 * stamps LastUpdateTime with strftime('%s','now','localtime'), the current local time in whole
 * seconds, and records the caller's LocalStatus as an integer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using VALNOTRA.Common;
using VALNOTRA.Report.DAL.Comm;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.DAL.Interface;
using VALNOTRA.Report.Model.Trcking;

namespace VALNOTRA.Report.DAL.InterfaceImple
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments and the static helpers it uses.
    /// </summary>
    class SyncMaterialDal : ISyncMaterialDal
    {

        /// <summary>
        /// Picks the target table from account.SeachEngineType and expects the object to be the
        /// matching subclass: BaiduAccount for Baidu, QihuAccount for Quhu. The method has no path
        /// that returns false; failures reach the caller only as exceptions rethrown by the catch
        /// block.
        /// </summary>
        public bool SaveAccount(VALNOTRAAccountBase account)
        {
            try
            {
                switch (account.SeachEngineType)
                {
                    case SearchEngineType.Baidu:
                        var baiduAccount = account as BaiduAccount;
                        if (null != baiduAccount)
                        {
                            // LocalStatus is concatenated into the SQL text as its integer value
                            // while every other column comes from a parameter; SQLite itself fills
                            // LastUpdateTime.
                            string sql = "replace into [tblBaiduTuiguangAccount](LocalStatus ,LastUpdateTime,Id,UserName,Password,Token,Balance,Cost,Payment,BudgetType,Budget,RegionTarget,ExcludeIp,OpenDomains,RegDomain,BudgetOfflineTime,WeeklyBudget)" +
                                         "values(" + (int)(account.LocalStatus) + ",strftime('%s','now','localtime'),@Id,@UserName,@Password,@Token,@Balance,@Cost,@Payment,@BudgetType,@Budget,@RegionTarget,@ExcludeIp,@OpenDomains,@RegDomain,@BudgetOfflineTime,@WeeklyBudget);";
                            // List properties are flattened to comma-joined text, e.g.
                            // RegionTarget [1, 2] becomes "1,2". WeeklyBudget alone is checked for
                            // null and stored as an empty string in that case, so RegionTarget,
                            // ExcludeIp and OpenDomains must be non-null. BudgetOfflineTime is
                            // stored as XML from XmlSerializerHelper.Serialize, and the password
                            // passes through SecurityHelper.EncryptVALNOTRA before storage.
                            var sqlLiteParameters = new[]{
                                                      new SQLiteParameter("@Id", DbType.Int64){Value=baiduAccount.ID},
                                                      new SQLiteParameter("@WeeklyBudget", DbType.String){Value=baiduAccount.WeeklyBudget == null?string.Empty:string.Join(",",baiduAccount.WeeklyBudget.Select(p=>p.ToString()).ToArray())},
                                                      new SQLiteParameter("@UserName", DbType.String){Value=baiduAccount.Name},
                                                      new SQLiteParameter("@Password", DbType.String){Value=SecurityHelper.EncryptVALNOTRA(account.Password)},
                                                      new SQLiteParameter("@Token", DbType.String){Value=baiduAccount.Token},
                                                      new SQLiteParameter("@Balance", DbType.Decimal){Value=baiduAccount.Balance},
                                                      new SQLiteParameter("@Cost", DbType.Decimal){Value=baiduAccount.Cost},
                                                      new SQLiteParameter("@Payment", DbType.Decimal){Value=baiduAccount.Payment},
                                                      new SQLiteParameter("@BudgetType", DbType.Int32){Value=baiduAccount.BudgetType},
                                                      new SQLiteParameter("@Budget", DbType.Decimal){Value=baiduAccount.Budget},
                                                      new SQLiteParameter("@RegionTarget", DbType.String){Value=string.Join(",",baiduAccount.RegionTarget.Select(p=>p.ToString()).ToArray())},
                                                      new SQLiteParameter("@ExcludeIp", DbType.String){Value=string.Join(",",baiduAccount.ExcludeIp.Select(p=>p.ToString()).ToArray())},
                                                      new SQLiteParameter("@OpenDomains", DbType.String){Value=string.Join(",",baiduAccount.OpenDomains.Select(p=>p.ToString()).ToArray())},
                                                      new SQLiteParameter("@RegDomain", DbType.String){Value=baiduAccount.RegDomain},
                                                      new SQLiteParameter("@BudgetOfflineTime", DbType.String){Value=XmlSerializerHelper.Serialize(baiduAccount.BudgetOfflineTime)}
                                                  };
                            // Runs this single statement immediately, outside any batch, and
                            // returns true once it completes.
                            SqlLiteHelper.ExecuteNonQuery(sql, sqlLiteParameters);
                            return true;
                        }
                        break;
                    // The Quhu case uses the QihuAccount cast result directly, so the account
                    // object must be a QihuAccount here.
                    case SearchEngineType.Quhu:
                        var qihuAccount = account as QihuAccount;
                        // Unlike the Baidu statement, LocalStatus is bound as a parameter here;
                        // the column list also carries the parent id, the API credentials, and the
                        // access token with its fetch time.
                        const string sqlFormart = "replace into [tblQihu360TuiguangAccount](LocalStatus,Id,ParentId,UserName,Password,ApiKey,ApiSecret,AccessToken,AccessTokenGetTime,AccountType,AccountDomains,LastUpdateTime,TotalCost,Balance,Budget,ExcludeIp)" +
                                           "values(@LocalStatus,@Id,@ParentId,@UserName,@Password,@ApiKey,@ApiSecret,@AccessToken,@AccessTokenGetTime,@AccountType,@AccountDomains,strftime('%s','now','localtime'),@TotalCost,@Balance,@Budget,@ExcludeIp);";
                        // AccountType is fixed at 1 for every account saved here, and
                        // AccountDomains is comma-joined. The token fetch time is turned into an
                        // Int64 by DbHelper.ConvertDateTimeToTimeStamp, Balance and Budget are
                        // bound as DbType.Single, and the account's Cost goes into the TotalCost
                        // column.
                        var sqlLiteParameter = new[]
                            {
                                new SQLiteParameter("@Id", DbType.Int64){Value=qihuAccount.ID},
                                new SQLiteParameter("@ParentId", DbType.Int64){Value=qihuAccount.ParentID},
                                new SQLiteParameter("@UserName", DbType.String){Value=qihuAccount.Name},
                                new SQLiteParameter("@Password", DbType.String){Value=SecurityHelper.EncryptVALNOTRA(qihuAccount.Password)},
                                new SQLiteParameter("@ApiKey", DbType.String){Value=qihuAccount.APIKey},
                                new SQLiteParameter("@ApiSecret", DbType.String){Value=qihuAccount.APISecret},
                                new SQLiteParameter("@AccountType", DbType.Int32){Value=1},
                                new SQLiteParameter("@AccountDomains", DbType.String){Value=string.Join(",",qihuAccount.AccountDomains)},
                                new SQLiteParameter("@TotalCost", DbType.Decimal){Value=qihuAccount.Cost},
                                new SQLiteParameter("@AccessToken", DbType.String){Value=qihuAccount.AccsessToken},
                                new SQLiteParameter("@AccessTokenGetTime", DbType.Int64){Value=DbHelper.ConvertDateTimeToTimeStamp(qihuAccount.AccsessTokenGetTime)},
                                new SQLiteParameter("@Balance", DbType.Single){Value=qihuAccount.Balance},
                                new SQLiteParameter("@Budget", DbType.Single){Value=qihuAccount.Budget},
                                new SQLiteParameter("@LocalStatus", DbType.Int32){Value=(int)(account.LocalStatus)} ,
                                new SQLiteParameter("@ExcludeIp", DbType.String)   //排除IP
                                { Value = ObjectUtility.GetStringFrom( qihuAccount.ExcludeIp)} 
                            };
                        SqlLiteHelper.ExecuteNonQuery(sqlFormart, sqlLiteParameter);
                        return true;
                }
                // Reached for engine types that have no case above; no SQL runs on this path.
                return true;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Stores Baidu campaign plans: each DataTable row becomes one REPLACE statement, and all
        /// of them go to ExecuteSqlTran together. The table is always tblBaiduTuiguangPlan;
        /// searchEngineType and accountId are only passed on to ExecuteSqlTran. A malformed number
        /// or boolean cell throws from Parse while the list is still being built, so nothing is
        /// handed to ExecuteSqlTran.
        /// </summary>
        public bool SavePlanMaterial(SearchEngineType searchEngineType, long accountId, object data, LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                // data must be a DataTable; an empty table produces an empty list that is still
                // passed to ExecuteSqlTran.
                var dt = data as DataTable;
                var sqlParas = new List<SqlPara>();
                foreach (DataRow row in dt.Rows)
                {
                    var sqlPara = new SqlPara();
                    // The same SQL text is built for every row with localStatus baked in as an
                    // integer, so all rows in one call share that status.
                    sqlPara.Sql = "replace into [tblBaiduTuiguangPlan](LocalStatus,Id,Status,Pause,Name,Budget,RegionTarget,Schedule,ShowProb,DeviceType,PriceRatio,ExcludeIp,NegativeWords,ExactNegativeWords,BudgetOfflineTime,LastUpdateTime) " +
                    "values(" + (int)localStatus + ",@Id,@Status,@Pause,@Name,@Budget,@RegionTarget,@Schedule,@ShowProb,@DeviceType,@PriceRatio,@ExcludeIp,@NegativeWords,@ExactNegativeWords,@BudgetOfflineTime,strftime('%s','now','localtime'));";

                    var temp = new List<SQLiteParameter>();
                    // Column layout read here: 0 Id, 1 Name, 2 Budget, 3 RegionTarget, 4
                    // ExcludeIp, 5 NegativeWords, 6 ExactNegativeWords, 7 Schedule, 8
                    // BudgetOfflineTime, 9 ShowProb, 10 DeviceType, 11 PriceRatio, 12 Pause, 13
                    // Status.
                    temp.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = long.Parse(row[0].ToString()) });
                    temp.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = int.Parse(row[13].ToString()) });
                    temp.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = bool.Parse(row[12].ToString()) });
                    temp.Add(new SQLiteParameter("@Name", DbType.String) { Value = row[1].ToString() });
                    // A lone "-" means no budget and becomes 0; otherwise hyphens are trimmed from
                    // both ends before conversion, so "300" gives 300.
                    temp.Add(new SQLiteParameter("@Budget", DbType.Decimal) { Value = row[2].ToString().Equals("-") ? 0 : Convert.ToDecimal(row[2].ToString().Trim('-')) });
                    // List cells use "||" between items and "-" for an empty value. Trimming
                    // hyphens and swapping "||" for commas turns "1||2||3" into "1,2,3" and "-"
                    // into an empty string. The same rule applies to the other list columns below.
                    temp.Add(new SQLiteParameter("@RegionTarget", DbType.String) { Value = row[3].ToString().Trim('-').Replace("||", ",") });
                    // The schedule text is normalized the same way, converted by
                    // ObjectUtility.ConvertSchedule and stored as XML; BudgetOfflineTime further
                    // down follows the same path through ConvertBudgetOfflineTime.
                    temp.Add(new SQLiteParameter("@Schedule", DbType.String) { Value = XmlSerializerHelper.Serialize(ObjectUtility.ConvertSchedule(row[7].ToString().Trim('-').Replace("||", ","))) });
                    temp.Add(new SQLiteParameter("@ShowProb", DbType.Int32) { Value = int.Parse(row[9].ToString()) });
                    temp.Add(new SQLiteParameter("@DeviceType", DbType.Int32) { Value = int.Parse(row[10].ToString()) });
                    temp.Add(new SQLiteParameter("@PriceRatio", DbType.Decimal) { Value = float.Parse(row[11].ToString()) });
                    temp.Add(new SQLiteParameter("@ExcludeIp", DbType.String) { Value = row[4].ToString().Trim('-').Replace("||", ",") });
                    temp.Add(new SQLiteParameter("@NegativeWords", DbType.String) { Value = row[5].ToString().Trim('-').Replace("||", ",") });
                    temp.Add(new SQLiteParameter("@ExactNegativeWords", DbType.String) { Value = row[6].ToString().Trim('-').Replace("||", ",") });
                    temp.Add(new SQLiteParameter("@BudgetOfflineTime", DbType.String) { Value = XmlSerializerHelper.Serialize(ObjectUtility.ConvertBudgetOfflineTime(row[8].ToString().Trim('-').Replace("||", ","))) });
                    sqlPara.Parameters = temp.ToArray();
                    sqlParas.Add(sqlPara);
                }
                // The batch runs only after every row has parsed, and it carries the engine type
                // and account id.
                SqlLiteHelper.ExecuteSqlTran(sqlParas, searchEngineType, accountId);
                return true;
                
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stores Baidu ad units with the same batch pattern as plans, always into
        /// tblBaiduTuiguangUnit, with a smaller column set.
        /// </summary>
        public bool SaveUnitMaterial(SearchEngineType searchEngineType, long accountId, object data, LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                var dt = data as DataTable;
                var sqlParas = new List<SqlPara>();
                foreach (DataRow row in dt.Rows)
                {
                    var sqlPara = new SqlPara();
                    sqlPara.Sql =
                        "replace into [tblBaiduTuiguangUnit](LocalStatus,Id,PlanId,Status,Pause,Name,UnitPrice,NegativeWords,ExactNegativeWords,LastUpdateTime) "
                        +
                        "values(" + (int)localStatus + ",@Id,@PlanId,@Status,@Pause,@Name,@UnitPrice,@NegativeWords,@ExactNegativeWords,strftime('%s','now','localtime'));";

                    var temp = new List<SQLiteParameter>();

                    // Column layout read here: 0 PlanId, 1 Id, 2 Name, 3 UnitPrice, 4
                    // NegativeWords, 5 ExactNegativeWords, 6 Pause, 7 Status.
                    temp.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = long.Parse(row[1].ToString()) });
                    temp.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = long.Parse(row[0].ToString()) });
                    temp.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = int.Parse(row[7].ToString()) });
                    temp.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = bool.Parse(row[6].ToString()) });
                    temp.Add(new SQLiteParameter("@Name", DbType.String) { Value = row[2].ToString() });
                    // UnitPrice must be numeric text; there is no "-" placeholder handling for
                    // this column, so "-" throws FormatException.
                    temp.Add(new SQLiteParameter("@UnitPrice", DbType.Decimal) { Value = float.Parse(row[3].ToString()) });
                    // Negative-word lists use the same "||"-to-comma and hyphen-trimming
                    // normalization as plans.
                    temp.Add(new SQLiteParameter("@NegativeWords", DbType.String)
                    {
                        Value = row[4].ToString().Trim('-').Replace("||", ",")
                    });
                    temp.Add(new SQLiteParameter("@ExactNegativeWords", DbType.String)
                    {
                        Value = row[5].ToString().Trim('-').Replace("||", ",")
                    });
                    sqlPara.Parameters = temp.ToArray();
                    sqlParas.Add(sqlPara);
                }
                // The unit statements are all built before this single ExecuteSqlTran call.
                SqlLiteHelper.ExecuteSqlTran(sqlParas, searchEngineType, accountId);
                  return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Folds Baidu's two keyword match fields into one BaiduWordMatchType. matchType 1 gives
        /// Exact and 3 gives PhraseWord whatever phraseType is. matchType 2 needs phraseType 1, 2
        /// or 3 to pick PhrasePhrase1, 2 or 3; for example (2, 2) gives PhrasePhrase2.
        /// </summary>
        private BaiduWordMatchType ConvertToBaiduMatchType(int matchType, int phraseType)
        {
            if (matchType == 1)
                return BaiduWordMatchType.Exact;

            if (matchType == 3)
                return BaiduWordMatchType.PhraseWord;

            if (matchType == 2 && phraseType == 1)
                return BaiduWordMatchType.PhrasePhrase1;

            if (matchType == 2 && phraseType == 2)
                return BaiduWordMatchType.PhrasePhrase2;

            if (matchType == 2 && phraseType == 3)
                return BaiduWordMatchType.PhrasePhrase3;

            // Any other pair, such as (2, 0) or (4, 1), throws with both values in the message;
            // inside SaveKeywordMaterial that stops the row loop, so the batch is never executed.
            throw new NotSupportedException("matchType:" + matchType + ";phraseType:" + phraseType);
        }
        /// <summary>
        /// Stores Baidu keywords, one REPLACE per row, all sent to ExecuteSqlTran together. Each
        /// row's match fields are merged through ConvertToBaiduMatchType. Its two destination URLs
        /// go through TrackingHelper.IsTracked, which supplies both the stored URL and the tracked
        /// flag.
        /// </summary>
        public bool SaveKeywordMaterial(SearchEngineType searchEngineType, long accountId, object data, LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                var dt = data as DataTable;
                var sqlParas = new List<SqlPara>();
                foreach (DataRow row in dt.Rows)
                {
                    var sqlPara = new SqlPara();
                    sqlPara.Sql = "replace into [tblBaiduTuiguangKeyword](LocalStatus,Id,UnitId,PlanId,Status,Pause,Keyword,MatchType,PhraseType,Price,PcDestinationUrl,MobileDestinationUrl,Quality,Mobilequality,Reliable,Reason,Mobilereliable,Mobilereason,IsPcTracked,IsMobileTracked,LastUpdateTime) " +
                   "values (" + (int)localStatus + ",@Id,@UnitId,@PlanId,@Status,@Pause,@Keyword,@MatchType,@PhraseType,@Price,@PcDestinationUrl,@MobileDestinationUrl,@Quality,@Mobilequality,@Reliable,@Reason,@Mobilereliable,@Mobilereason,@IsPcTracked,@IsMobileTracked,strftime('%s','now','localtime'));";
                    var temp = new List<SQLiteParameter>();
                    // Column layout read here: 0 PlanId, 1 UnitId, 2 Id, 3 Keyword, 4 Price, 5 PC
                    // URL, 6 mobile URL, 7 match type, 8 Pause, 9 Status, 10 Quality, 12
                    // Mobilequality, 13 phrase type, 14 Reliable, 15 Reason, 16 Mobilereliable, 17
                    // Mobilereason. Column 11 is not read.
                    temp.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = long.Parse(row[2].ToString()) });
                    temp.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = long.Parse(row[0].ToString()) });
                    temp.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = long.Parse(row[1].ToString()) });
                    temp.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = int.Parse(row[9].ToString()) });
                    temp.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = bool.Parse(row[8].ToString()) });
                    temp.Add(new SQLiteParameter("@Keyword", DbType.String) { Value = row[3].ToString() });

                    var from = int.Parse(row[7].ToString());
                    // An empty or "-" phrase-type cell trims to empty and becomes 0, which
                    // ConvertToBaiduMatchType accepts only when the match type is 1 or 3.
                    var phraseType = int.Parse(!string.IsNullOrEmpty(row[13].ToString().Trim('-')) ? row[13].ToString() : "0");
                    var baiduMatchType = ConvertToBaiduMatchType(from, phraseType);

                    temp.Add(new SQLiteParameter("@MatchType", DbType.Int32) { Value = (int) baiduMatchType });
                    // PhraseType is stored as 0 for every row because the phrase information is
                    // already folded into MatchType above.
                    temp.Add(new SQLiteParameter("@PhraseType", DbType.Int32) { Value = 0 });
                    // A "-" price is stored as 0; any other text must parse as a float.
                    temp.Add(new SQLiteParameter("@Price", DbType.Decimal) { Value = float.Parse(row[4].ToString().Equals("-") ? "0" : row[4].ToString()) });
                    var pcTrackingUrl = string.Empty;
                    // A "-" URL cell trims to an empty string before the tracking check.
                    var pcUrlPara=row[5].ToString().Trim('-');

                    var mbTrackingUrl =  string.Empty;
                    var mbUrlPara=row[6].ToString().Trim('-');

                    // The URLs stored are the out values IsTracked produces, not the trimmed cell
                    // text, and the two boolean results fill IsPcTracked and IsMobileTracked.
                    var isPcTracked = TrackingHelper.IsTracked(pcUrlPara, out pcTrackingUrl);
                    var isMbTracked = TrackingHelper.IsTracked(mbUrlPara, out mbTrackingUrl);

                    temp.Add(new SQLiteParameter("@PcDestinationUrl", DbType.String) { Value = pcTrackingUrl });
                    temp.Add(new SQLiteParameter("@MobileDestinationUrl", DbType.String) { Value = mbTrackingUrl });
                    temp.Add(new SQLiteParameter("@Quality", DbType.Int32) { Value = int.Parse(row[10].ToString()) });
                    temp.Add(new SQLiteParameter("@Mobilequality", DbType.Int32) { Value = int.Parse(row[12].ToString()) });
                    temp.Add(new SQLiteParameter("@Reliable", DbType.Int32) { Value = int.Parse(row[14].ToString()) });
                    temp.Add(new SQLiteParameter("@Reason", DbType.Int32) { Value = int.Parse(row[15].ToString()) });
                    temp.Add(new SQLiteParameter("@Mobilereliable", DbType.Int32) { Value = int.Parse(row[16].ToString()) });
                    temp.Add(new SQLiteParameter("@Mobilereason", DbType.Int32) { Value = int.Parse(row[17].ToString()) });
                    temp.Add(new SQLiteParameter("@IsPcTracked", DbType.Boolean) { Value = isPcTracked });
                    temp.Add(new SQLiteParameter("@IsMobileTracked", DbType.Boolean) { Value = isMbTracked });
                    sqlPara.Parameters = temp.ToArray();
                    sqlParas.Add(sqlPara);
                }
                // This call is reached only after every row has converted, so an exception on any
                // row means ExecuteSqlTran is never called.
                SqlLiteHelper.ExecuteSqlTran(sqlParas, searchEngineType, accountId);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Stores Baidu creatives with the same batch pattern, always into
        /// tblBaiduTuiguangCreative. Apart from the "-" handling on the two display URLs, cells are
        /// copied as text or parsed directly.
        /// </summary>
        public bool SaveCreativeMaterial(SearchEngineType searchEngineType, long accountId, object data,
            LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                var dt = data as DataTable;
                var sqlParas = new List<SqlPara>();
               
                foreach (DataRow row in dt.Rows)
                {
                    var sqlPara = new SqlPara();
                    sqlPara.Sql = "replace into [tblBaiduTuiguangCreative](LocalStatus,Id,UnitId,PlanId,Status,Pause,Title,Description1,Description2,PcDestinationUrl,PcDisplayUrl,MobileDestinationUrl,MobileDisplayUrl,LastUpdateTime)" +
                    " values("+(int)localStatus + ",@Id,@UnitId,@PlanId,@Status,@Pause,@Title,@Description1,@Description2,@PcDestinationUrl,@PcDisplayUrl,@MobileDestinationUrl,@MobileDisplayUrl,strftime('%s','now','localtime'));";
                    var temp = new List<SQLiteParameter>();
                    //row[0] 计划Id
                    //row[1] 单元Id
                    //row[2] 创意Id
                    //row[3] 标题
                    //row[4] 描述1
                    //row[5] 描述2
                    //row[6] 典型访问URL
                    //row[7] 显示URL
                    //row[8] M端典型访问URL
                    //row[9] M端显示URL
                    //row[10] 暂停推广
                    //row[11] 计划初始生效状态

                    temp.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = long.Parse(row[2].ToString()) });
                    temp.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = long.Parse(row[0].ToString()) });
                    temp.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = long.Parse(row[1].ToString()) });
                    // Status and Pause come from columns 11 and 10, which must hold parseable int
                    // and bool text.
                    temp.Add(new SQLiteParameter("@Status", DbType.Int32) { Value = int.Parse(row[11].ToString()) });
                    temp.Add(new SQLiteParameter("@Pause", DbType.Boolean) { Value = bool.Parse(row[10].ToString()) });
                    temp.Add(new SQLiteParameter("@Title", DbType.String) { Value = row[3].ToString() });
                    temp.Add(new SQLiteParameter("@Description1", DbType.String) { Value = row[4].ToString() });
                    temp.Add(new SQLiteParameter("@Description2", DbType.String) { Value = row[5].ToString() });
                    temp.Add(new SQLiteParameter("@PcDestinationUrl", DbType.String) { Value = row[6].ToString() });
                    // A lone "-" display URL becomes an empty string, while the destination URLs
                    // in columns 6 and 8 are stored exactly as given, "-" included.
                    temp.Add(new SQLiteParameter("@PcDisplayUrl", DbType.String) { Value = row[7].ToString().Equals("-") ? string.Empty : row[7].ToString() });
                    temp.Add(new SQLiteParameter("@MobileDestinationUrl", DbType.String) { Value = row[8].ToString() });
                    temp.Add(new SQLiteParameter("@MobileDisplayUrl", DbType.String) { Value = row[9].ToString().Equals("-") ? string.Empty : row[9].ToString() });
                    sqlPara.Parameters = temp.ToArray();
                    sqlParas.Add(sqlPara);
                }
                // As with the other material methods, true is returned once ExecuteSqlTran
                // returns, and any failure reaches the caller as an exception.
                SqlLiteHelper.ExecuteSqlTran(sqlParas, searchEngineType, accountId);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
