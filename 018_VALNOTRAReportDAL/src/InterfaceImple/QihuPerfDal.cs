/*
 * Keeps daily Qihu performance figures for keywords, creatives, units, plans and the account in a
 * SQLite database that SqlLiteHelper opens per account from SearchEngineType.Qihu and the account
 * id. Each save method turns every input record into a SqlPara, a "replace into" statement with
 * named SQLite parameters, and hands the whole list to ExecuteSqlTran in one call. Each read
 * method appends a date clause from one of the GetDateFilterText overloads to a select and maps
 * every row to a VALNOTRAPerformanceObject. Days are stored as Unix seconds from strftime('%s',
 * 'yyyy-MM-dd') and read back as text through datetime(Date,'unixepoch'), so writes and filters
 * must format the day the same way. A download record table notes which days have been saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;
using System.Data.SQLite;
using System.Data;
using VALNOTRA.Report.API.Qihu.QihuAPIModel;
using System.Data.Common;

using Dapper;

namespace VALNOTRA.Report.DAL.InterfaceImple
{
    public class QihuPerfDal : IQihuPerfDal
    {
        /// <summary>
        /// The untyped payload is cast with "as" to List&lt;QihuKeywodPerf&gt;. Any other type
        /// leaves perfargs null, so the foreach throws and the exception reaches the caller. The
        /// method returns true once ExecuteSqlTran completes and otherwise throws, never returning
        /// false.
        /// </summary>
        public bool SaveKeywordPerf(long accountId, object data)
        { 
            try
            {
                var perfargs = data as List<QihuKeywodPerf>;
                List<SqlPara> sql_list = new List<SqlPara>();
                foreach (var perf in perfargs)
                {   
                    SqlPara p = new SqlPara();
                    // The day is written into the SQL text as a yyyy-MM-dd literal for strftime,
                    // while every other value travels as a parameter. When the table defines a
                    // unique key, "replace into" makes a re-saved row with the same key overwrite
                    // the old one instead of failing.
                    p.Sql =     " replace into [tblPerfKeyword](Date ," +
                                                                    "Id ," +
                                                                    "UnitId ," +
                                                                    "PlanId ," +
                                                                    "Impression," +
                                                                    "Click,Cost,Position" +
                                                                    ") " +
                                " values(strftime('%s','" + perf.date.ToString("yyyy-MM-dd") + "'),@Id ,@UnitId ,@PlanId ,@Impression,@Click,@Cost,@Position );";
                    // Parameters are matched by name, so the order they are added in need not
                    // follow the column list.
                    List<SQLiteParameter> inserts = new List<SQLiteParameter>();            
                    inserts.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = perf.keywordId });                            
                    inserts.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = perf.totalCost });
                    inserts.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = perf.clicks });
                    inserts.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = perf.views });
                    inserts.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = perf.campaignId});
                    inserts.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = perf.groupId });
                    inserts.Add(new SQLiteParameter("@Position", DbType.Decimal) { Value = perf.avgPosition});
                    p.Parameters = inserts.ToArray();
                    sql_list.Add(p);
                }
                // All statements from this call run together through ExecuteSqlTran against this
                // account's database. An empty input list still reaches it, with no statements.
                SqlLiteHelper.ExecuteSqlTran(sql_list, SearchEngineType.Qihu, accountId);
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        public bool SaveCreativePerf(long accountId, object data)
        {
            try
            {
                // Uses the same cast as SaveKeywordPerf. Creative rows carry no Position, so that
                // column is left out of both the column list and the parameters.
                var perfargs = data as List<QihuCreativePerf>;
                List<SqlPara> sql_list = new List<SqlPara>();
                foreach (var perf in perfargs)
                {
                    SqlPara p = new SqlPara();
                    p.Sql = " replace into [tblPerfCreative](Date ," +
                                                                    "Id ," +
                                                                    "UnitId ," +
                                                                    "PlanId ," +
                                                                    "Impression " + 
                                                                    "," +
                                                                    "Click " + 
                                                                " ,Cost " +
                                                                    ") " +
                                " values(strftime('%s','" + perf.date.ToString("yyyy-MM-dd") + "')," +
                                "@Id ," +
                                "@UnitId ,@PlanId ,@Impression " + 
                                "  ,@Click " + 
                                "  ,@Cost " +
                                " );";

                    List<SQLiteParameter> inserts = new List<SQLiteParameter>();
                    inserts.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = perf.creativeId });
                    inserts.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = perf.totalCost });
                    inserts.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = perf.clicks });
                    inserts.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = perf.views });
                    inserts.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = perf.campaignId });
                    inserts.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = perf.groupId });

                    p.Parameters = inserts.ToArray();
                    sql_list.Add(p);
                }
                SqlLiteHelper.ExecuteSqlTran(sql_list, SearchEngineType.Qihu, accountId );
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Takes a typed list, so no cast is needed, though a null list throws at the foreach. Each
        /// row holds the unit's own id plus the plan it belongs to.
        /// </summary>
        public bool SaveGroupPerf(long accountId, List<QihuUnitPerf> data)
        {
            try
            {
                var perfargs = data;
                List<SqlPara> sql_list = new List<SqlPara>();
                foreach (var perf in perfargs)
                {
                    SqlPara p = new SqlPara();
                    p.Sql ="replace into [tblPerfUnit](Date,Id,PlanId ,Cost,Click,Impression) values" +
                                                           "(strftime('%s','" + perf.date.ToString("yyyy-MM-dd") + "')," +
                                                           "@Id," +
                                                           "@PlanId," +
                                                           "@Cost,@Click,@Impression);";

                    List<SQLiteParameter> inserts = new List<SQLiteParameter>();
                    inserts.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = perf.groupId });
                    // totalCost is converted through its string form, so whatever numeric type it
                    // has becomes a decimal. Text that is not a decimal in the current culture
                    // makes decimal.Parse throw.
                    inserts.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(perf.totalCost.ToString()) });
                    inserts.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = perf.clicks });
                    inserts.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = perf.views });
                    inserts.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = perf.campaignId});

                    p.Parameters = inserts.ToArray();
                    sql_list.Add(p);
                }
                SqlLiteHelper.ExecuteSqlTran(sql_list, SearchEngineType.Qihu, accountId );
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Plan rows have no parent id column; the plan's campaignId becomes the row Id.
        /// </summary>
        public bool SavePlanPerf(long accountId, List<QihuPlanPerf> data)
        {
            try
            {
                var perfargs = data;
                List<SqlPara> sql_list = new List<SqlPara>();
                foreach (var perf in perfargs)
                {
                    SqlPara p = new SqlPara();
                    p.Sql = "replace into [tblPerfPlan](Date,Id,Cost,Click,Impression) values" +
                                                           "(strftime('%s','" + perf.date.ToString("yyyy-MM-dd") + "')," +
                                                           "@Id," +
                                                           "@Cost,@Click,@Impression);";
                    List<SQLiteParameter> inserts = new List<SQLiteParameter>();
                    // Each field goes through ToString and Parse, which accepts any source type
                    // whose text is a plain number. Otherwise it throws FormatException or
                    // OverflowException, for example for a click count above int.MaxValue.
                    inserts.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = long.Parse(perf.campaignId.ToString())});
                    inserts.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(perf.totalCost.ToString()) });
                    inserts.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = int.Parse(perf.clicks.ToString()) });
                    inserts.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = int.Parse(perf.views.ToString()) });

                    p.Parameters = inserts.ToArray();
                    sql_list.Add(p);
                }
                SqlLiteHelper.ExecuteSqlTran(sql_list, SearchEngineType.Qihu, accountId);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The row Id comes from perf.Id, while the accountId argument only picks the database that
        /// ExecuteSqlTran opens.
        /// </summary>
        public bool SaveAccountPerf(long accountId, List<QihuAccountPerf> data)
        {
            try
            {
                var perfargs = data;
                List<SqlPara> sql_list = new List<SqlPara>();
                foreach (var perf in perfargs)
                {
                    SqlPara p = new SqlPara();
                    p.Sql = "replace into [tblPerfAccount](Date,Id,Cost,Click,Impression) values" +
                                                           "(strftime('%s','" + perf.date.ToString("yyyy-MM-dd") + "')," +
                                                           "@Id," +
                                                           "@Cost,@Click,@Impression);";

                    List<SQLiteParameter> inserts = new List<SQLiteParameter>();
                    inserts.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = long.Parse(perf.Id.ToString()) });
                    inserts.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(perf.totalCost.ToString()) });
                    inserts.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = int.Parse(perf.clicks.ToString()) });
                    inserts.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = int.Parse(perf.views.ToString()) });

                    p.Parameters = inserts.ToArray();
                    sql_list.Add(p);
                }
                SqlLiteHelper.ExecuteSqlTran(sql_list, SearchEngineType.Qihu, accountId);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads keyword rows whose stored day falls in the inclusive start–end range. Unlike the
        /// date-list overload, it also maps Conversions and AveragePosition, so every selected row
        /// must hold numeric text in Conversion and Position or the parse throws.
        /// </summary>
        public List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            try
            {
                List<VALNOTRAPerformanceObject> perfs = new List<VALNOTRAPerformanceObject>();
                // datetime(Date,'unixepoch') turns the stored seconds into 'yyyy-MM-dd HH:mm:ss'
                // text under the alias DateNormal. The * still returns the raw columns read below.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfKeyword where " + GetDateFilterText(startDate, endDate);
                // The using statement wraps the brace-less while loop, so the reader is disposed
                // when the loop ends or when a row fails to parse.
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.AccountId))
                while (sqlDataReader.Read())
                {
                    // Every column goes through ToString and Parse, so a NULL value becomes empty
                    // text and makes the parse throw. Date comes from the DateNormal alias rather
                    // than the raw seconds.
                    VALNOTRAPerformanceObject perf = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(sqlDataReader["DateNormal"].ToString()),
                        Id = long.Parse(sqlDataReader["Id"].ToString()),
                        Impressions = int.Parse(sqlDataReader["Impression"].ToString()),
                        Clicks =    int.Parse(sqlDataReader["Click"].ToString()),
                        Cost =  float.Parse(sqlDataReader["Cost"].ToString()),
                        Conversions = int.Parse(sqlDataReader["Conversion"].ToString()),
                        AveragePosition = float.Parse(sqlDataReader["Position"].ToString())
                    };
                    perfs.Add(perf);

                }
                return perfs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 

        /// <summary>
        /// Uses the same query shape as the range overload, but the where clause has one equality
        /// test per listed day. Only date, id, impressions, clicks and cost are mapped, so
        /// Conversions and AveragePosition are not set here.
        /// </summary>
        public List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            try
            {
                List<VALNOTRAPerformanceObject> perfs = new List<VALNOTRAPerformanceObject>();
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfKeyword where " + GetDateFilterText(dates);
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.AccountId))
                while (sqlDataReader.Read())
                {
                    VALNOTRAPerformanceObject perf = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(sqlDataReader["DateNormal"].ToString()),
                        Id = long.Parse(sqlDataReader["Id"].ToString()),
                        Impressions = int.Parse(sqlDataReader["Impression"].ToString()),
                        Clicks = int.Parse(sqlDataReader["Click"].ToString()),
                        Cost = float.Parse(sqlDataReader["Cost"].ToString())
                    };
                    perfs.Add(perf);

                }
                return perfs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 

        /// <summary>
        /// Creative counterpart of the keyword range read. It also parses Conversion and Position,
        /// so each selected row must hold numbers in both.
        /// </summary>
        public List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            try
            {
                List<VALNOTRAPerformanceObject> perfs = new List<VALNOTRAPerformanceObject>();
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfCreative where " + GetDateFilterText(startDate, endDate);
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.AccountId))
                while (sqlDataReader.Read())
                {
                    VALNOTRAPerformanceObject perf = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(sqlDataReader["DateNormal"].ToString()),
                        Id = long.Parse(sqlDataReader["Id"].ToString()),
                        Impressions = int.Parse(sqlDataReader["Impression"].ToString()),
                        Clicks = int.Parse(sqlDataReader["Click"].ToString()),
                        Cost = float.Parse(sqlDataReader["Cost"].ToString()),
                        Conversions = int.Parse(sqlDataReader["Conversion"].ToString()),
                        AveragePosition = float.Parse(sqlDataReader["Position"].ToString())
                    };
                    perfs.Add(perf);

                }
                return perfs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creative read for the listed days, mapping only date, id, impressions, clicks and cost.
        /// </summary>
        public List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            try
            {
                List<VALNOTRAPerformanceObject> perfs = new List<VALNOTRAPerformanceObject>();
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfCreative where " + GetDateFilterText(dates);
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.AccountId))
                while (sqlDataReader.Read())
                {
                    VALNOTRAPerformanceObject perf = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(sqlDataReader["DateNormal"].ToString()),
                        Id = long.Parse(sqlDataReader["Id"].ToString()),
                        Impressions = int.Parse(sqlDataReader["Impression"].ToString()),
                        Clicks = int.Parse(sqlDataReader["Click"].ToString()),
                        Cost = float.Parse(sqlDataReader["Cost"].ToString())
                    };
                    perfs.Add(perf);

                }
                return perfs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 


        /// <summary>
        /// Account rows for the listed days; Id is the value SaveAccountPerf took from perf.Id.
        /// </summary>
        public List<VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            try
            {
                List<VALNOTRAPerformanceObject> perfs = new List<VALNOTRAPerformanceObject>();
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfAccount where " + GetDateFilterText(dates);
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.AccountId))
                while (sqlDataReader.Read())
                {
                    VALNOTRAPerformanceObject perf = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(sqlDataReader["DateNormal"].ToString()),
                        Id = long.Parse(sqlDataReader["Id"].ToString()),
                        Impressions = int.Parse(sqlDataReader["Impression"].ToString()),
                        Clicks = int.Parse(sqlDataReader["Click"].ToString()),
                        Cost = float.Parse(sqlDataReader["Cost"].ToString())
                    };
                    perfs.Add(perf);
                }
                return perfs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Plan rows for the listed days; Id is the campaign id that SavePlanPerf stored.
        /// </summary>
        public List<VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            try
            { 
                List<VALNOTRAPerformanceObject> perfs = new List<VALNOTRAPerformanceObject>();
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfPlan where " + GetDateFilterText(dates);
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.AccountId))
                while (sqlDataReader.Read())
                {
                    VALNOTRAPerformanceObject perf = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(sqlDataReader["DateNormal"].ToString()),
                        Id = long.Parse(sqlDataReader["Id"].ToString()),
                        Impressions = int.Parse(sqlDataReader["Impression"].ToString()),
                        Clicks = int.Parse(sqlDataReader["Click"].ToString()),
                        Cost = float.Parse(sqlDataReader["Cost"].ToString())
                    };
                    perfs.Add(perf);
                }
                return perfs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unit rows for the listed days; the stored PlanId column is not mapped.
        /// </summary>
        public List<VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            try
            {
                List<VALNOTRAPerformanceObject> perfs = new List<VALNOTRAPerformanceObject>();
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfUnit where " + GetDateFilterText(dates);
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Qihu, account.AccountId))
                while (sqlDataReader.Read())
                {
                    VALNOTRAPerformanceObject perf = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(sqlDataReader["DateNormal"].ToString()),
                        Id = long.Parse(sqlDataReader["Id"].ToString()),
                        Impressions = int.Parse(sqlDataReader["Impression"].ToString()),
                        Clicks = int.Parse(sqlDataReader["Click"].ToString()),
                        Cost = float.Parse(sqlDataReader["Cost"].ToString())
                    };
                    perfs.Add(perf);

                }
                return perfs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Builds the where clause for an inclusive day range. A start later than end throws, equal
        /// values give one equality test, and otherwise both bounds are compared. Only the
        /// yyyy-MM-dd part reaches SQL, yet the check below compares full DateTime values,
        /// including time of day.
        /// </summary>
        public string GetDateFilterText(DateTime start, DateTime end)
        {
            if (start > end)
            {
                throw (new ApplicationException("Start date must be equal to or less than end date."));
            }

            // For example, start and end both at midnight of day D give " date=strftime('%s','D')
            // ". Start D and end D+2 give " date>=strftime('%s','D') and
            // date<=strftime('%s','D+2') ", which matches the stored days D, D+1 and D+2.
            if (start == end)
            {
                return string.Format(" date=strftime('%s','{0}') ", start.ToString("yyyy-MM-dd"));
            }
            else
            {
                return string.Format(" date>=strftime('%s','{0}') and date<=strftime('%s','{1}') ",
                                    start.ToString("yyyy-MM-dd"),
                                    end.ToString("yyyy-MM-dd"));
            }
        }

        /// <summary>
        /// Returns the stored day of every row in tblPerfDownloadRecord, whatever its PerfType, as
        /// DateTime values at midnight.
        /// </summary>
        public List<DateTime> GetDowloadRecord(long accountId)
        {
            try
            {
                 
                List<DateTime> hasDownloadDtas = new List<DateTime>(); 
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,* from tblPerfDownloadRecord"; 
                using (SQLiteDataReader sqlDataReader = SqlLiteHelper.ExecuteReader( sql, SearchEngineType.Qihu, accountId))
                while (sqlDataReader.Read())
                { 
                    hasDownloadDtas.Add(Convert.ToDateTime(sqlDataReader["DateNormal"].ToString())); 
                }
                return hasDownloadDtas;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } 


        /// <summary>
        /// 保存已经下载过的报告
        /// </summary>
        public bool SaveDownloadRecord(long accountId, DateTime startDate, DateTime endDate )
        {
            try
            { 
                // Expands the range into one entry per calendar day. Equal dates give one entry;
                // otherwise the whole-day difference drives an inclusive loop. For example, start
                // D and end D+2 at the same time of day give a difference of 2 and entries D, D+1
                // and D+2. An end before start gives a negative difference and no entries.
                List<DateTime> days = new List<DateTime>();
                if (startDate.Date == endDate.Date)
                {
                    days.Add(startDate); 
                }
                else
                {
                    int datediff = (endDate - startDate).Days;
                    for (int i = 0; i <= datediff; i++)
                    {
                        days.Add(startDate.AddDays(i));
                    }
                }
                List<SqlPara> sql_list = new List<SqlPara>();
                foreach (var day in days)
                {
                    SqlPara p = new SqlPara();
                    // day.Date drops the time of day, so the key matches the midnight value the
                    // perf tables use for the same day. PerfType is always written as 1.
                    p.Sql = "replace into [tblPerfDownloadRecord](Date,PerfType) " +
                            "values(strftime('%s','" +day.Date.ToString("yyyy-MM-dd") + "')," +
                            "@PerfType);";
                    List<SQLiteParameter> inserts = new List<SQLiteParameter>(); 
                    inserts.Add(new SQLiteParameter("@PerfType", DbType.Int32) { Value = 1 }); 
                    p.Parameters = inserts.ToArray();
                    sql_list.Add(p);
                }
                // All days are written in one ExecuteSqlTran call, and "replace into" lets a day
                // that is already recorded be written again.
                SqlLiteHelper.ExecuteSqlTran(sql_list, SearchEngineType.Qihu, accountId );
                return true;
    
        }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns each listed day into its own equality test and joins them with " or ". Two days D
        /// and E give " date=strftime('%s','D')  or  date=strftime('%s','E') ", and a duplicate day
        /// just repeats a test. A null or empty list throws ArgumentException instead of producing
        /// an empty where clause.
        /// </summary>
        public string GetDateFilterText(List<DateTime> dates)
        {
            if (dates == null || !dates.Any())
            {
                throw new ArgumentException("dates is null");
            }
            var where = dates.Select(d => string.Format(" date=strftime('%s','{0}') ", d.ToString("yyyy-MM-dd"))).ToArray();
            return string.Join(" or ", where);

        }
         
    }
}
