/*
 * Writes Qihu360 plans, units, keywords, creatives and keyword performance into a SQLite store,
 * and deletes that data again. Each method builds a batch of SQL statements, either plain strings
 * or SqlPara items carrying SQLiteParameter arrays. It hands the whole batch to
 * SqlLiteHelper.ExecuteSqlTran together with SearchEngineType.Qihu360 and the account id. The save
 * methods use "replace into", so a row whose key already exists is overwritten rather than
 * duplicated, while performance data replaces the whole tblPerformance table. Most methods log
 * failures through DbHelper.DbRecordLog before rethrowing, and most writes run inside one static
 * lock shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.DAL.Comm;
using VALNOTRA.Report.DAL.Interface;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.VALNOTRAQihuModel;

namespace VALNOTRA.Report.DAL.InterfaceImple
{
    internal class QihuSyncMaterialDal : QihuISyncMaterialDal
    {
        /// <summary>
        /// Static, so one lock object is shared by all instances of this class. DelPlan and every
        /// Save method wrap their ExecuteSqlTran call in it, which keeps those batches from running
        /// at the same time through this class. DelAllPlan and DelMonitorFolder call the helper
        /// without taking it.
        /// </summary>
        private static readonly object ObjectLocak = new object();

        /// <summary>
        /// Removes one plan together with its units and keywords as a single batch. Statements run
        /// in list order: keywords, then units, then the plan.
        /// </summary>
        public void DelPlan(long accountId, long plandId)
        {
            try
            {
                // The keyword subquery finds rows by joining keyword to unit to plan, so it must
                // run before either the units or the plan are deleted. Otherwise the join matches
                // nothing and the keywords stay behind. plandId is a long, so the formatted text
                // can only contain digits and a sign.
                string sqlKeyword = string.Format(
                    @"delete from tblValnotraTuiguangKeyword  where Id in 
                                          (select tblValnotraTuiguangKeyword.Id from tblValnotraTuiguangKeyword join tblValnotraTuiguangUnit on tblValnotraTuiguangUnit.Id=tblValnotraTuiguangKeyword.UnitId
                                          join tblValnotraTuiguangPlan on tblValnotraTuiguangPlan.Id=tblValnotraTuiguangUnit.PlanId
                                          where tblValnotraTuiguangPlan.Id={0} )", plandId);
                // The unit subquery joins tblValnotraTuiguangPlan, so it has to run while the plan row
                // still exists.
                string sqlUnit = string.Format(
                    @"delete from tblValnotraTuiguangUnit where Id in 
                                 (select tblValnotraTuiguangUnit .Id from  tblValnotraTuiguangUnit 
                                 join tblValnotraTuiguangPlan on tblValnotraTuiguangPlan.Id=tblValnotraTuiguangUnit.PlanId
                                 where tblValnotraTuiguangPlan.Id={0})", plandId);
                string sqlPlan = string.Format(@"delete from tblValnotraTuiguangPlan where Id={0}", plandId);
                // The ArrayList order is the execution order; adding sqlPlan before the two
                // join-based deletes would leave orphaned units and keywords.
                var alSql = new ArrayList();
                alSql.Add(sqlKeyword);
                alSql.Add(sqlUnit);
                alSql.Add(sqlPlan);

                lock (ObjectLocak)
                {
                    SqlLiteHelper.ExecuteSqlTran(alSql, SearchEngineType.Qihu360, accountId);
                }
            }
            catch (Exception ex)
            {
                // Unlike the other methods here, this catch rethrows without logging through
                // DbHelper.
                throw ex;
            }
        }

        /// <summary>
        /// Empties all three structure tables with no WHERE clause, so every plan, unit and keyword
        /// in the target store is removed. The account id is only passed on to the helper. Plain
        /// deletes need no joins, so the plan table can go first here.
        /// </summary>
        public void DelAllPlan(long accountId)
        {
            string sqlPlan = @"delete from tblValnotraTuiguangPlan";
            string sqlUnit = @"delete from tblValnotraTuiguangUnit";
            string sqlKeyword = @"delete from tblValnotraTuiguangKeyword";

            var alSql = new ArrayList();
            alSql.Add(sqlPlan);
            alSql.Add(sqlUnit);
            alSql.Add(sqlKeyword);
            try
            {
                SqlLiteHelper.ExecuteSqlTran(alSql, SearchEngineType.Qihu360, accountId);
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 由于文件夹机构发生变动，所以这里删除文件夹，然后由引擎重新同步
        /// </summary>
        /// <param name="accountId"></param>
        public void DelMonitorFolder(long accountId)
        {
            try
            {

                string sql = @"delete from tblMonitorFolder";
                // Uses the ExecuteSqlTran overload that takes a single SQL string rather than a
                // list.
                SqlLiteHelper.ExecuteSqlTran(sql, SearchEngineType.Qihu360, accountId);
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);
                throw ex;
            }
        }



        /// <summary>
        /// Upserts every plan in list as one batch of parameterized statements. localStatus is
        /// concatenated into the SQL text as its integer value rather than bound as a parameter,
        /// and it defaults to LocalStatus.Normal. LastUpdateTime is computed by SQLite itself:
        /// strftime('%s','now','localtime') gives the local clock time expressed as Unix seconds.
        /// </summary>
        public void SaveQihu360Plan(long accountId, IEnumerable<QihuPlan> list, LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                List<SqlPara> SqlParaList = new List<SqlPara>();
                foreach (var plan in list)
                {
                    SqlPara sp = new SqlPara();
                    sp.Sql =
                        @"replace into [tblValnotraTuiguangPlan](LocalStatus,Id,Name,Status,Pause,Budget,RegionTarget,LastUpdateTime,startDate,endDate,Schedule) values(" + (int)localStatus + @",@Id,@Name,@Status,@Pause,@Budget,@RegionTarget,strftime('%s','now','localtime'),@startDate ,@endDate,@Schedule);";
                    // Booleans and complex members are flattened before binding. Paused becomes 1
                    // or 0, RegionTarget goes through ObjectUtility.GetStringFrom, and Schedule is
                    // stored as XML from XmlSerializerHelper. StartDate and EndDate become
                    // timestamps through ConvertDateTimeToTimeStamp. A plan with a null EndDate is
                    // stored with endDate 0, so readers must treat 0 as "no end date".
                    SQLiteParameter[] parameters =
                    {
                        
                          new SQLiteParameter("@Id", DbType.Int64) {Value = plan.ID},
                         new SQLiteParameter("@Name", DbType.String) {Value = plan.Name},
                        new SQLiteParameter("@Status", DbType.Int32) {Value = (int) plan.Status},
                        new SQLiteParameter("@Budget", DbType.Decimal) {Value = plan.Budget},
                        new SQLiteParameter("@RegionTarget", DbType.String)
                           {Value = ObjectUtility.GetStringFrom(plan.RegionTarget)},
                         new SQLiteParameter("@Pause", DbType.Int32) {Value = plan.Paused ? 1 : 0},
                        new SQLiteParameter("@startDate", DbType.Int32)
                           {Value = plan.StartDate.ConvertDateTimeToTimeStamp()},
                        new SQLiteParameter("@endDate", DbType.Int32)
                           {Value = plan.EndDate == null ? 0 : plan.EndDate.Value.ConvertDateTimeToTimeStamp()},
                         new SQLiteParameter("@Schedule", DbType.String)
                           {Value = XmlSerializerHelper.Serialize(plan.Schedule)}
                    };
                    sp.Parameters = parameters;
                    SqlParaList.Add(sp);
                }
                // All plans go to the helper in one call. An empty list still makes the call, with
                // an empty batch.
                lock (ObjectLocak)
                {
                    SqlLiteHelper.ExecuteSqlTran(SqlParaList, SearchEngineType.Qihu360, accountId);
                }

            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);
                throw ex;
            }

        }

        /// <summary>
        /// Upserts units the same way as plans. The unit's ParentID is written as PlanId, which is
        /// the column DelPlan joins on to find a plan's units.
        /// </summary>
        public void SaveQihu360Unit(long accountId, IEnumerable<QihuUnit> list, LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                List<SqlPara> SqlParaList = new List<SqlPara>();
                foreach (var unit in list)
                {
                    SqlPara sp = new SqlPara();
                    sp.Sql =
                        @"replace into [tblValnotraTuiguangUnit](LocalStatus,Id,Name,Status,Pause,PlanId,UnitPrice,LastUpdateTime,NegativeWords,ExactNegativeWords) values(" + (int)localStatus + @",@Id,@Name,@Status,@Pause,@PlanId,@UnitPrice,strftime('%s','now','localtime'),@NegativeWords,@ExactNegativeWords);";
                    // NegativeWords and ExactNegativeWords are collections flattened to strings
                    // with ObjectUtility.GetStringFrom, the same conversion used for a plan's
                    // RegionTarget.
                    SQLiteParameter[] parameters =
                    {
                          new SQLiteParameter("@Id", DbType.Int64) {Value =unit.ID},
                          new SQLiteParameter("@Name", DbType.String) {Value = unit.Name},
                          new SQLiteParameter("@Status", DbType.Int32) {Value = (int) unit.Status},
                          new SQLiteParameter("@PlanId", DbType.Int64) {Value = unit.ParentID},
                          new SQLiteParameter("@UnitPrice", DbType.Decimal) {Value = unit.Price},
                           new SQLiteParameter("@Pause", DbType.Int32) {Value = unit.Paused ? 1 : 0},
                      new SQLiteParameter("@NegativeWords", DbType.String)
                           {Value = ObjectUtility.GetStringFrom(unit.NegativeWords)},
                         new SQLiteParameter("@ExactNegativeWords", DbType.String)
                           {Value = ObjectUtility.GetStringFrom(unit.ExactNegativeWords)}
                    };
                    sp.Parameters = parameters;
                    SqlParaList.Add(sp);
                }
                lock (ObjectLocak)
                {
                    SqlLiteHelper.ExecuteSqlTran(SqlParaList, SearchEngineType.Qihu360, accountId);
                }
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Upserts keywords. ParentID is stored as UnitId and PlanID as PlanId, and the plan and
        /// unit names are copied onto each row. This lets a keyword row be read without joining the
        /// parent tables.
        /// </summary>
        public void SaveQihu360Keywords(long accountId, IEnumerable<QihuKeyword> list, LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                List<SqlPara> SqlParaList = new List<SqlPara>();
                foreach (var keyword in list)
                {
                    SqlPara sp = new SqlPara();
                    sp.Sql = @"replace into [tblValnotraTuiguangKeyword](LocalStatus,Id,Keyword,Status,UnitId,PlanId,LastUpdateTime,LinkUrl,MobileLinkUrl,MatchType,Price,PcQScore,MQScore,PlanName,UnitName,Show, Click, Cost,Conversion, AvgPrice,Pause,IsPcTracked) 
                                                  values(" + (int)localStatus + @",@Id,@Keyword,@Status,@UnitId,@PlanId,strftime('%s','now','localtime'),@LinkUrl,@MobileLinkUrl,@MatchType,@Price,@PcQScore,@MQScore,@PlanName,@UnitName,@Show, @Click, @Cost,@Conversion, @AvgPrice,@Pause,@IsPcTracked );";
                    // MobileLinkUrl is bound as an empty string, and MQScore, Show, Click,
                    // Conversion, AvgPrice and Cost are bound as 0. Because replace rewrites the
                    // whole row, saving a keyword again resets these columns to those values.
                    SQLiteParameter[] parameters =
                    {
                          new SQLiteParameter("@Id", DbType.Int64) {Value = keyword.ID},
                          new SQLiteParameter("@Keyword", DbType.String) {Value = keyword.Name},
                          new SQLiteParameter("@Status", DbType.Int32) {Value = (int) keyword.Status},
                          new SQLiteParameter("@UnitId", DbType.Int64) {Value = keyword.ParentID},
                          new SQLiteParameter("@PlanId", DbType.Int64) {Value = keyword.PlanID},
                          new SQLiteParameter("@LinkUrl", DbType.String){Value = keyword.PcLinkUrl},
                          new SQLiteParameter("@MobileLinkUrl", DbType.String) {Value =string.Empty},
                           new SQLiteParameter("@MatchType", DbType.Int32) {Value = (int)keyword.MatchType},
                          new SQLiteParameter("@Price", DbType.Decimal) {Value = keyword.Price},
                          new SQLiteParameter("@PcQScore",  DbType.Int32) {Value = keyword.PcQScore},
                          new SQLiteParameter("@MQScore",  DbType.Int32) {Value = 0},
                          new SQLiteParameter("@PlanName",  DbType.String) {Value = keyword.PlanName},
                          new SQLiteParameter("@UnitName",  DbType.String) {Value = keyword.UnitName},
                          new SQLiteParameter("@Show",  DbType.Int32) {Value = 0},
                          new SQLiteParameter("@Click", DbType.Int32) {Value = 0},  
                          new SQLiteParameter("@Conversion", DbType.Decimal) {Value = 0},  
                          new SQLiteParameter("@AvgPrice", DbType.Decimal) {Value =0},  
                          new SQLiteParameter("@Cost", DbType.Decimal) {Value =0},
                          new SQLiteParameter("@Pause", DbType.Int32) {Value = keyword.Paused?1:0},
                          new SQLiteParameter("@IsPcTracked", DbType.Int32) {Value = keyword.IsPCTracked?1:0}
                    };
                    sp.Parameters = parameters;
                    SqlParaList.Add(sp);
                }

                lock (ObjectLocak)
                {
                    SqlLiteHelper.ExecuteSqlTran(SqlParaList, SearchEngineType.Qihu360, accountId);
                }
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Upserts creatives into tblCreative. The ad's Name is written as title, and ParentID as
        /// UnitId beside PlanId. AddTime and UpdateTime are converted to timestamps, while
        /// LastUpdateTime comes from SQLite's own clock.
        /// </summary>
        public void SaveQihu360Creative(long accountId, List<QihuAd> QihuCreative, LocalStatus localStatus = LocalStatus.Normal)
        {
            try
            {
                List<SqlPara> SqlParaList = new List<SqlPara>();
                foreach (var QihuAd in QihuCreative)
                {
                    SqlPara sp = new SqlPara();
                    sp.Sql =
                        @"replace into [tblCreative](LocalStatus,id ,PlanId ,UnitId ,title ,description1 ,description2 ,destinationUrl ,displayUrl ,status ,addTime ,updateTime,Pause,LastUpdateTime ) values(" + (int)localStatus + @",@id ,@PlanId ,@UnitId ,@title ,@description1 ,@description2 ,@destinationUrl ,@displayUrl ,@status ,@addTime ,@updateTime,@Pause ,strftime('%s','now','localtime'));";
                    SQLiteParameter[] parameters =
                    {
                          new SQLiteParameter("@id", DbType.Int64) {Value = QihuAd.ID},
                          new SQLiteParameter("@PlanId", DbType.Int64) {Value = QihuAd.PlanId},
                          new SQLiteParameter("@UnitId", DbType.Int64) {Value = QihuAd.ParentID},
                          new SQLiteParameter("@title", DbType.String) {Value = QihuAd.Name},
                          new SQLiteParameter("@description1", DbType.String) {Value = QihuAd.Description1},
                          new SQLiteParameter("@description2", DbType.String){Value = QihuAd.Description2},
                          new SQLiteParameter("@destinationUrl", DbType.String) {Value =QihuAd.DestinationUrl},
                           new SQLiteParameter("@displayUrl", DbType.String) {Value = QihuAd.DisplayUrl},
                          new SQLiteParameter("@status", DbType.Int32) {Value = (int)QihuAd.Status},
                          new SQLiteParameter("@addTime",  DbType.Int32) {Value = QihuAd.AddTime.ConvertDateTimeToTimeStamp()},
                          new SQLiteParameter("@updateTime",  DbType.Int32) {Value = QihuAd.UpdateTime.ConvertDateTimeToTimeStamp()},
                          new SQLiteParameter("@Pause", DbType.Int32) {Value = QihuAd.Paused?1:0}
                    };
                    sp.Parameters = parameters;
                    SqlParaList.Add(sp);
                }

                lock (ObjectLocak)
                {
                    SqlLiteHelper.ExecuteSqlTran(SqlParaList, SearchEngineType.Qihu360, accountId);
                }
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds tblPerformance from list. The first statement in the batch deletes every row of
        /// the table, then one replace per keyword follows, and all of them are passed to
        /// ExecuteSqlTran in a single call. An empty list still sends the delete, leaving the table
        /// empty.
        /// </summary>
        public void SvaeQihu360Perf(long accountId, IEnumerable<VALNOTRAWordPerformanceData> list)
        {
            try
            {
                List<SqlPara> SqlParaList = new List<SqlPara>();
                SqlPara spDelete = new SqlPara();
                spDelete.Sql = "delete from tblPerformance; ";
                // The delete takes no parameters, so Parameters is set to null for this entry.
                spDelete.Parameters = null;
                SqlParaList.Add(spDelete);
                // Collapses input rows sharing a KeywordId into one by summing Views, Clicks and
                // TotalCost. For example, two rows for keyword 5 with Views 10 and 4 and Clicks 1
                // and 2 become one row with Views 14 and Clicks 3. Only these four members are
                // carried over. The query is lazy and is evaluated by the foreach below.
                IEnumerable<VALNOTRAWordPerformanceData> Peflist = list.GroupBy(a => a.KeywordId).Select(g => new VALNOTRAWordPerformanceData
                {
                    KeywordId = g.Key,
                    Views = g.Sum(p => p.Views),
                    Clicks = g.Sum(p => p.Clicks),
                    TotalCost = g.Sum(p => p.TotalCost)
                });

                // After grouping, each KeywordId occurs at most once, so every replace writes a
                // distinct Id.
                foreach (var word in Peflist)
                {
                    SqlPara sp = new SqlPara();
                    // The method's accountId is written into every row's AccountId column,
                    // whatever account the input rows came from.
                    sp.Sql = "replace into [tblPerformance](AccountId,Id,Views, Clicks, TotalCost) \r\n                                                  values(@AccountId,@Id,@Views,@Clicks,@TotalCost );";
                    SQLiteParameter[] parameters =
                    {
                          new SQLiteParameter("@AccountId", DbType.Int64) {Value = accountId},
                          new SQLiteParameter("@Id", DbType.Int64) {Value = word.KeywordId},
                          new SQLiteParameter("@Views", DbType.Int32) {Value = word.Views},
                          new SQLiteParameter("@Clicks",DbType.Int32) {Value = word.Clicks},
                          new SQLiteParameter("@TotalCost", DbType.Decimal) {Value = word.TotalCost},
                };
                    sp.Parameters = parameters;
                    SqlParaList.Add(sp);
                }
                lock (ObjectLocak)
                {
                    SqlLiteHelper.ExecuteSqlTran(SqlParaList, SearchEngineType.Qihu360, accountId);
                }
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);
                throw ex;
            }
        }


    }


}
