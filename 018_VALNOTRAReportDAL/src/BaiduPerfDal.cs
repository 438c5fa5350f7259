/*
 * Converts Baidu promotion report tables into rows of a per-account SQLite database and reads
 * those rows back as performance objects. Each Save method walks a DataTable row by row, parses
 * fixed column positions into named SQLiteParameters, pairs them with a "replace into" statement,
 * and passes the whole list in one call to SqlLiteHelper.ExecuteSqlTran, keyed by
 * SearchEngineType.Baidu and the account id. Dates are stored as Unix epoch seconds through
 * strftime('%s', ...) and turned back into text through datetime(..., 'unixepoch'). The Get
 * methods build their WHERE condition with one of the two GetDateFilterText overloads, read
 * through SqlLiteHelper.ExecuteReader, and map each row to a VALNOTRAPerformanceObject.
 * GetDowloadRecord returns the days that SaveDownloadRecord has written.
 */
using VALNOTRA.Report.Common;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Data;

namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// 百度推广的效果数据
    /// </summary>
    public class BaiduPerfDal : IBaiduPerfDal
    {
        /// <summary>
        /// 保存报表数据到本地，返回报表是否成功保存。报表包含的是当前账户的信息汇总
        /// </summary>
        /// <param name="accountId">账户Id</param>
        /// <param name="data">报表数据</param>
        /// <returns>返回是否成功保存</returns>
        public bool SaveAccountPerf(long accountId, object data)
        {
            // The method never returns false. It either returns true after the batch has been
            // handed to the helper, or the catch rethrows the exception. Callers must therefore
            // treat an exception as the only failure signal.
            try
            {
                // The as-cast yields null when data is not a DataTable. The foreach then throws
                // NullReferenceException, and the catch rethrows it. A table with no rows produces
                // an empty batch, which is still passed to the helper.
                DataTable dt = data as DataTable;
                // All statements are collected first and sent in a single helper call after the
                // loop. A parse error in any row therefore throws before anything for this table
                // reaches the database.
                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    // With replace into, SQLite deletes any existing row that collides with a
                    // unique or primary key on the table and then inserts this one. Saving the
                    // same day again therefore overwrites the earlier figures instead of failing.
                    // strftime('%s', @Date) stores the date as Unix epoch seconds, the same form
                    // GetDateFilterText compares against.
                    para.Sql = "replace into [tblPerfAccount](Date,Id,Cost,Cpc,Click,Impression,Ctr,Cpm,Conversion) values(strftime('%s',@Date),@Id,@Cost,@Cpc,@Click,@Impression,@Ctr,@Cpm,@Conversion);";

                    var parameters = new List<SQLiteParameter>();

                    // Column 0 is passed as text and converted by SQLite. strftime returns NULL
                    // for text it cannot read as a date.
                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    //因为汇总是一个总的，ID是账户Id
                    parameters.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = Int64.Parse(dr[1].ToString()) });
                    // The account report layout is: 0 date, 1 account id, 2 impressions, 3 clicks,
                    // 4 cost, 5 CTR, 6 CPC, 7 CPM, 8 conversions. Parameters are bound by name, so
                    // the order of the Add calls does not have to match the column list in the
                    // statement.
                    parameters.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(dr[4].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cpc", DbType.Decimal) { Value = decimal.Parse(dr[6].ToString()) });
                    // Int32.Parse throws FormatException on empty or non-numeric text. It throws
                    // OverflowException for counts beyond the Int32 range. Either exception aborts
                    // the whole batch.
                    parameters.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = Int32.Parse(dr[3].ToString()) });
                    parameters.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = Int32.Parse(dr[2].ToString()) });

                    // CTR arrives with a trailing percent sign, which is trimmed before parsing.
                    // For example, "3.25%" becomes 3.25m, so the stored value is the percentage
                    // figure, not the fraction 0.0325. decimal.Parse uses the current culture's
                    // number format.
                    parameters.Add(new SQLiteParameter("@Ctr", DbType.Decimal) { Value = decimal.Parse(dr[5].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Cpm", DbType.Decimal) { Value = decimal.Parse(dr[7].ToString()) });
                    parameters.Add(new SQLiteParameter("@Conversion", DbType.Int32) { Value = Int32.Parse(dr[8].ToString()) });

                    // Each row gets its own SqlPara with its own parameter array, so no parameter
                    // object is shared between statements in the batch.
                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                // This line is reached only when every row parsed and the helper call returned
                // without throwing.
                return true;
            }
            catch (Exception ex)
            {
                // Parse errors and helper failures reach the caller through this rethrow.
                throw ex;
            }
        }

        /// <summary>
        /// 保存计划数据到本地，返回计划数据是否成功保存。
        /// </summary>
        /// <param name="accountId">账户Id</param>
        /// <param name="data">计划数据</param>
        /// <returns>返回是否成功保存</returns>
        public bool SavePlanPerf(long accountId, object data)
        {
            // Follows the same flow as SaveAccountPerf, but for plan-level rows written to
            // tblPerfPlan. The id stored is the plan id, not the account id.
            try
            {
                DataTable dt = data as DataTable;
                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    para.Sql = "replace into [tblPerfPlan](Date,Id,Cost,Cpc,Click,Impression,Ctr,Cpm,Conversion) values(strftime('%s',@Date),@Id,@Cost,@Cpc,@Click,@Impression,@Ctr,@Cpm,@Conversion);";

                    var parameters = new List<SQLiteParameter>();

                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    // The plan report layout is: 0 date, 2 plan id, 3 impressions, 4 clicks, 5
                    // cost, 6 CTR, 7 CPC, 8 CPM, 9 conversions. Column 1 is not read. Every index
                    // sits one position later than in the account report.
                    parameters.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = Int64.Parse(dr[2].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(dr[5].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cpc", DbType.Decimal) { Value = decimal.Parse(dr[7].ToString()) });
                    parameters.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = Int32.Parse(dr[4].ToString()) });
                    parameters.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = Int32.Parse(dr[3].ToString()) });

                    // The percent sign is stripped here too: "12%" is stored as 12.
                    parameters.Add(new SQLiteParameter("@Ctr", DbType.Decimal) { Value = decimal.Parse(dr[6].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Cpm", DbType.Decimal) { Value = decimal.Parse(dr[8].ToString()) });
                    parameters.Add(new SQLiteParameter("@Conversion", DbType.Int32) { Value = Int32.Parse(dr[9].ToString()) });

                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                // This line is reached only when all plan rows parsed; any failure leaves through
                // the catch below.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存单元数据到本地，返回单元数据是否成功保存。
        /// </summary>
        /// <param name="accountId">账户Id</param>
        /// <param name="data">单元数据</param>
        /// <returns>返回是否成功保存</returns>
        public bool SaveUnitPerf(long accountId, object data)
        {
            try
            {
                DataTable dt = data as DataTable;

                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    // tblPerfUnit adds a PlanId column, so each unit row also records the plan it
                    // belongs to.
                    para.Sql = "replace into [tblPerfUnit](Date,Id,PlanId ,Cost,Cpc,Click,Impression,Ctr,Cpm,Conversion) values(strftime('%s',@Date),@Id,@PlanId,@Cost,@Cpc,@Click,@Impression,@Ctr,@Cpm,@Conversion);";

                    var parameters = new List<SQLiteParameter>();

                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    // The unit report layout is: 0 date, 2 plan id, 3 unit id, 4 impressions, 5
                    // clicks, 6 cost, 7 CTR, 8 CPC, 9 CPM, 10 conversions. Column 1 is not read.
                    parameters.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = Int64.Parse(dr[3].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(dr[6].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cpc", DbType.Decimal) { Value = decimal.Parse(dr[8].ToString()) });
                    parameters.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = Int32.Parse(dr[5].ToString()) });
                    parameters.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = Int32.Parse(dr[4].ToString()) });

                    // The percent sign is trimmed before parsing, as in the other Save methods.
                    parameters.Add(new SQLiteParameter("@Ctr", DbType.Decimal) { Value = decimal.Parse(dr[7].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Cpm", DbType.Decimal) { Value = decimal.Parse(dr[9].ToString()) });
                    parameters.Add(new SQLiteParameter("@Conversion", DbType.Int32) { Value = Int32.Parse(dr[10].ToString()) });
                    // PlanId is added last, although it is third in the statement. This works
                    // because binding is by name.
                    parameters.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = Int64.Parse(dr[2].ToString()) });

                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存关键词数据到本地，返回关键词数据是否成功保存。
        /// </summary>
        /// <param name="accountId">账户Id</param>
        /// <param name="data">关键词数据</param>
        /// <returns>返回是否成功保存</returns>
        public bool SaveKeywordPerf(long accountId, object data)
        {
            try
            {
                DataTable dt = data as DataTable;

                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    // tblPerfKeyword carries both UnitId and PlanId, plus a Position column that
                    // the plan and unit tables lack.
                    para.Sql = "replace into [tblPerfKeyword](Date ,Id ,UnitId ,PlanId ,Impression  ,Click  ,Cost,Cpc ,Position ,Ctr,Cpm,Conversion) values(strftime('%s',@Date),@Id ,@UnitId ,@PlanId ,@Impression  ,@Click  ,@Cost,@Cpc ,@Position ,@Ctr,@Cpm,@Conversion);";


                    var parameters = new List<SQLiteParameter>();

                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    // The keyword report layout is: 0 date, 2 plan id, 3 unit id, 4 keyword id, 6
                    // impressions, 7 clicks, 8 cost, 9 CTR, 10 CPC, 11 CPM, 12 conversions, 13
                    // position. Columns 1 and 5 are not read. Any change to the report's column
                    // order must be mirrored in these indexes.
                    parameters.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = Int64.Parse(dr[4].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(dr[8].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cpc", DbType.Decimal) { Value = decimal.Parse(dr[10].ToString()) });
                    parameters.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = Int32.Parse(dr[7].ToString()) });
                    parameters.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = Int32.Parse(dr[6].ToString()) });

                    parameters.Add(new SQLiteParameter("@Ctr", DbType.Decimal) { Value = decimal.Parse(dr[9].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Cpm", DbType.Decimal) { Value = decimal.Parse(dr[11].ToString()) });
                    parameters.Add(new SQLiteParameter("@Conversion", DbType.Int32) { Value = Int32.Parse(dr[12].ToString()) });
                    parameters.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = Int64.Parse(dr[2].ToString()) });
                    parameters.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = Int64.Parse(dr[3].ToString()) });
                    // Position is parsed as decimal, so a fractional average such as 1.5 is kept
                    // rather than truncated.
                    parameters.Add(new SQLiteParameter("@Position", DbType.Decimal) { Value = decimal.Parse(dr[13].ToString()) });

                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 保存创意数据到本地，返回创意数据是否成功保存。
        /// </summary>
        /// <param name="accountId">账户Id</param>
        /// <param name="data">创意数据</param>
        /// <returns>返回是否成功保存</returns>
        public bool SaveCreativePerf(long accountId, object data)
        {
            try
            {
                DataTable dt = data as DataTable;

                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    // The creative table has the same column list as the keyword table. Here Id
                    // holds the creative id.
                    para.Sql = "replace into [tblPerfCreative](Date ,Id ,UnitId ,PlanId ,Impression  ,Click  ,Cost,Cpc ,Position ,Ctr,Cpm,Conversion) values(strftime('%s',@Date),@Id ,@UnitId ,@PlanId ,@Impression  ,@Click  ,@Cost,@Cpc ,@Position ,@Ctr,@Cpm,@Conversion);";

                    var parameters = new List<SQLiteParameter>();

                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    // The creative report layout is: 0 date, 2 plan id, 3 unit id, 4 creative id,
                    // 5 impressions, 6 clicks, 7 cost, 8 CTR, 9 CPC, 10 CPM, 11 conversions, 12
                    // position. Column 1 is not read. From impressions onward, every index is one
                    // lower than in the keyword layout.
                    parameters.Add(new SQLiteParameter("@Id", DbType.Int64) { Value = Int64.Parse(dr[4].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(dr[7].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cpc", DbType.Decimal) { Value = decimal.Parse(dr[9].ToString()) });
                    parameters.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = Int32.Parse(dr[6].ToString()) });
                    parameters.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = Int32.Parse(dr[5].ToString()) });

                    parameters.Add(new SQLiteParameter("@Ctr", DbType.Decimal) { Value = decimal.Parse(dr[8].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Cpm", DbType.Decimal) { Value = decimal.Parse(dr[10].ToString()) });
                    parameters.Add(new SQLiteParameter("@Conversion", DbType.Int32) { Value = Int32.Parse(dr[11].ToString()) });
                    parameters.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = Int64.Parse(dr[2].ToString()) });
                    parameters.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = Int64.Parse(dr[3].ToString()) });
                    // Position comes from column 12 here, against column 13 in the keyword report.
                    parameters.Add(new SQLiteParameter("@Position", DbType.Decimal) { Value = decimal.Parse(dr[12].ToString()) });

                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 保存地域数据到本地，返回地域数据是否成功保存。
        /// </summary>
        /// <param name="accountId">账户Id</param>
        /// <param name="data">地域数据</param>
        /// <returns>返回是否成功保存</returns>
        public bool SaveAreaPerf(long accountId, object data)
        {
            try
            {
                DataTable dt = data as DataTable;

                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    // tblPerfArea has no Id column. Each row names a plan and a region through
                    // AreaId and the region's name text.
                    para.Sql = "replace into [tblPerfArea](Date,PlanId,AreaId,Area,Cost,Cpc,Click,Impression,Ctr,Cpm,Position,Conversion) values(strftime('%s',@Date),@PlanId,@AreaId,@Area,@Cost,@Cpc,@Click,@Impression,@Ctr,@Cpm,@Position,@Conversion);";

                    var parameters = new List<SQLiteParameter>();

                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    // The area report layout is: 0 date, 2 plan id, 3 area id, 4 area name, 5
                    // impressions, 6 clicks, 7 cost, 8 CTR, 9 CPC, 10 CPM, 11 conversions, 12
                    // position. Column 1 is not read.
                    parameters.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(dr[7].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cpc", DbType.Decimal) { Value = decimal.Parse(dr[9].ToString()) });
                    parameters.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = Int32.Parse(dr[6].ToString()) });
                    parameters.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = Int32.Parse(dr[5].ToString()) });

                    parameters.Add(new SQLiteParameter("@Ctr", DbType.Decimal) { Value = decimal.Parse(dr[8].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Cpm", DbType.Decimal) { Value = decimal.Parse(dr[10].ToString()) });
                    parameters.Add(new SQLiteParameter("@Conversion", DbType.Int32) { Value = Int32.Parse(dr[11].ToString()) });
                    parameters.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = Int64.Parse(dr[2].ToString()) });
                    parameters.Add(new SQLiteParameter("@Position", DbType.Decimal) { Value = decimal.Parse(dr[12].ToString()) });
                    parameters.Add(new SQLiteParameter("@AreaId", DbType.Int64) { Value = Int64.Parse(dr[3].ToString()) });
                    // The area name is stored as plain text without parsing. A DBNull cell becomes
                    // an empty string through ToString.
                    parameters.Add(new SQLiteParameter("@Area", DbType.String) { Value = dr[4].ToString() });
                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Saves rows that tie a keyword and a creative together under one plan and unit. It
        /// follows the same collect-then-execute flow as the other Save methods. This table stores
        /// no conversions and no position.
        /// </summary>
        public bool SavePairPerf(long accountId, object data)
        {
            try
            {
                DataTable dt = data as DataTable;

                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    // The statement has four id columns (keyword, plan, unit, creative) alongside
                    // the cost and traffic figures.
                    para.Sql = "replace into [tblPerfPairData] (Date,KeywordId,PlanId,UnitId,CreativeId,Cost,Cpc,Click,Impression,Ctr,Cpm) values(strftime('%s',@Date),@KeywordId,@PlanId,@UnitId,@CreativeId,@Cost,@Cpc,@Click,@Impression,@Ctr,@Cpm);";

                    var parameters = new List<SQLiteParameter>();

                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    // The pair report layout is: 0 date, 2 plan id, 3 unit id, 4 creative id, 5
                    // keyword id, 7 impressions, 8 clicks, 9 cost, 10 CTR, 11 CPC, 12 CPM. Columns
                    // 1 and 6 are not read.
                    parameters.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = decimal.Parse(dr[9].ToString()) });
                    parameters.Add(new SQLiteParameter("@Cpc", DbType.Decimal) { Value = decimal.Parse(dr[11].ToString()) });
                    parameters.Add(new SQLiteParameter("@Click", DbType.Int32) { Value = Int32.Parse(dr[8].ToString()) });
                    parameters.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = Int32.Parse(dr[7].ToString()) });

                    // CTR drops its trailing percent sign before parsing, so "0.8%" is stored as
                    // 0.8.
                    parameters.Add(new SQLiteParameter("@Ctr", DbType.Decimal) { Value = decimal.Parse(dr[10].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Cpm", DbType.Decimal) { Value = decimal.Parse(dr[12].ToString()) });
                    parameters.Add(new SQLiteParameter("@KeywordId", DbType.Int64) { Value = Int64.Parse(dr[5].ToString()) });
                    parameters.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = Int64.Parse(dr[2].ToString()) });
                    parameters.Add(new SQLiteParameter("@UnitId", DbType.Int64) { Value = Int64.Parse(dr[3].ToString()) });
                    parameters.Add(new SQLiteParameter("@CreativeId", DbType.Int64) { Value = Int64.Parse(dr[4].ToString()) });

                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves per-keyword impression counts split by ranking band, one statement per report row.
        /// It follows the same batch flow as the other Save methods.
        /// </summary>
        public bool SaveRankHistoryPerf(long accountId, object data)
        {
            try
            {
                DataTable dt = data as DataTable;

                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DataRow dr in dt.Rows)
                {
                    SqlPara para = new SqlPara();

                    // The band columns hold counts for positions 1, 2 and 3, for 1 to 3, 4 to 8
                    // and 1 to 8, two ratio columns, and the total Shows.
                    para.Sql = "replace into [tblPerfKeywordRankHistory](Date,KeywordId,Rank1shows, Rank2shows, Rank3shows, Rank1to3shows, Rank1to3ratio, Rank4to8shows, Rank1to8shows, Rank1to8ratio,Shows) values(strftime('%s',@Date),@KeywordId,@Rank1shows, @Rank2shows, @Rank3shows, @Rank1to3shows, @Rank1to3ratio, @Rank4to8shows, @Rank1to8shows, @Rank1to8ratio,@Shows);";

                    var parameters = new List<SQLiteParameter>();

                    parameters.Add(new SQLiteParameter("@Date", DbType.String) { Value = dr[0].ToString() });
                    // The rank report layout is: 0 date, 2 keyword id, 3 rank 1, 4 rank 2, 5 rank
                    // 3, 6 ranks 1-3, 7 ratio 1-3, 8 ranks 4-8, 9 ranks 1-8, 10 total shows, 11
                    // ratio 1-8. Column 1 is not read.
                    parameters.Add(new SQLiteParameter("@Rank1shows", DbType.Int32) { Value = Int32.Parse(dr[3].ToString()) });
                    parameters.Add(new SQLiteParameter("@Rank2shows", DbType.Int32) { Value = Int32.Parse(dr[4].ToString()) });
                    parameters.Add(new SQLiteParameter("@Rank3shows", DbType.Int32) { Value = Int32.Parse(dr[5].ToString()) });
                    parameters.Add(new SQLiteParameter("@Rank1to3shows", DbType.Int32) { Value = Int32.Parse(dr[6].ToString()) });

                    // The ratio has its percent sign trimmed, so "45%" is stored as 45.
                    parameters.Add(new SQLiteParameter("@Rank1to3ratio", DbType.Decimal) { Value = decimal.Parse(dr[7].ToString().TrimEnd('%')) });
                    parameters.Add(new SQLiteParameter("@Rank4to8shows", DbType.Int32) { Value = Int32.Parse(dr[8].ToString()) });
                    parameters.Add(new SQLiteParameter("@Rank1to8shows", DbType.Int32) { Value = Int32.Parse(dr[9].ToString()) });
                    parameters.Add(new SQLiteParameter("@Rank1to8ratio", DbType.Decimal) { Value = decimal.Parse(dr[11].ToString().TrimEnd('%')) });
                    // Total shows come from column 10, which sits before the 1-8 ratio in column
                    // 11, not after it.
                    parameters.Add(new SQLiteParameter("@Shows", DbType.Int32) { Value = Int32.Parse(dr[10].ToString()) });
                    parameters.Add(new SQLiteParameter("@KeywordId", DbType.Int64) { Value = Int64.Parse(dr[2].ToString()) });

                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存报表下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public bool SaveDownloadRecord(long accountId, DateTime startDate, DateTime endDate)
        {
            // Expands the start-to-end span into a list of days and writes one download record per
            // day in a single batch.
            try
            {
                List<DateTime> dtList = new List<DateTime>();
                // When both values fall on the same calendar day, exactly one entry is written,
                // whatever the two times of day are.
                if (startDate.Date == endDate.Date)
                {
                    dtList.Add(startDate);
                }
                else
                {
                    // TimeSpan.Days counts whole days only, so the times of day change the result.
                    // Start at 10:00 on day 1 and end at 09:00 on day 3 gives a span of 1 day 23
                    // hours, so Days is 1 and only days 1 and 2 are written. With both at
                    // midnight, Days is 2 and days 1 to 3 are written. An end on an earlier day
                    // gives a negative count, no loop passes and an empty batch.
                    int days = (endDate - startDate).Days;
                    // The <= makes the range inclusive: a Days value of n yields n + 1 entries.
                    for (int i = 0; i <= days; i++)
                    {
                        dtList.Add(startDate.AddDays(i));
                    }
                }

                List<SqlPara> paraList = new List<SqlPara>();
                foreach (DateTime dt in dtList)
                {
                    SqlPara para = new SqlPara();

                    // Only the date part, formatted as yyyy-MM-dd, is placed in the statement
                    // text. Each record is stored as that day's midnight in epoch seconds, the
                    // same value the date filters build.
                    para.Sql = "replace into [tblPerfDownloadRecord](Date,PerfType) values(strftime('%s','" + dt.Date.ToString("yyyy-MM-dd") + "'),@PerfType);";

                    var parameters = new List<SQLiteParameter>();

                    // PerfType is 1 for every record this method writes.
                    parameters.Add(new SQLiteParameter("@PerfType", DbType.Int32) { Value = 1 });

                    para.Parameters = parameters.ToArray();
                    paraList.Add(para);
                }

                //执行插入
                SqlLiteHelper.ExecuteSqlTran(paraList, SearchEngineType.Baidu, accountId);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取报告下载记录
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public List<DateTime> GetDowloadRecord(long accountId)
        {
            // Returns every day held in tblPerfDownloadRecord for the account's database. It
            // applies no date or PerfType filter.
            try
            {
                List<DateTime> dtList = new List<DateTime>();

                // datetime(Date,'unixepoch') turns the stored seconds back into text of the form
                // YYYY-MM-DD HH:MM:SS.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal, * from tblPerfDownloadRecord";

                // The using statement without braces covers the while loop. The reader is disposed
                // after the last row, or when an exception leaves the loop.
                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, accountId, null))
                while (data.Read())
                {
                    // Convert.ToDateTime parses the text with the current culture. A NULL Date
                    // gives empty text, which makes it throw FormatException. The query has no
                    // ORDER BY, so the list follows the reader's row order.
                    dtList.Add(Convert.ToDateTime(data["DateNormal"].ToString()));
                }

                // The list is empty when the table holds no rows.
                return dtList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取账户表现数据
        /// </summary>
        /// <param name="account">SEM账户</param>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>账户表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            // Reads the account summary rows whose stored epoch date lies within the day range.
            try
            {

                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // GetDateFilterText throws ApplicationException before any query runs when the
                // start day is after the end day.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfAccount where " + this.GetDateFilterText(startDate, endDate);
                // account.AccountId picks the database through the helper, the same key the Save
                // methods write with. A null account throws NullReferenceException here.
                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    // Only date, id, impressions, clicks, cost and conversions are read back. CTR,
                    // CPC and CPM stay in the table. Cost is parsed as float, so it carries float
                    // precision rather than the stored decimal.
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString())
                    };

                    perfList.Add(obj);
                }

                // Rows come back in reader order, because the query has no ORDER BY.
                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取账户表现数据
        /// </summary>
        /// <param name="account">SEM账户</param>
        /// <param name="dates">日期序列</param>
        /// <returns>账户表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {

            // Does the same as the range overload, but matches only the exact days listed.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // GetDateFilterText(dates) throws ArgumentException when the list is null or
                // empty, so no query runs.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfAccount where " + GetDateFilterText(dates);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    // The mapping is identical to the range overload, so both return the same
                    // shape of objects.
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取计划表现数据
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>计划表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            // Plan rows are read the same way as account rows. Here Id holds the plan id.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // An inverted range throws before the reader is opened.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfPlan where " + this.GetDateFilterText(startDate, endDate);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    // The PlanId relationship is not stored in tblPerfPlan, so each object carries
                    // only its own id.
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取计划表现数据
        /// </summary>
        /// <param name="dates">日期序列</param>
        /// <returns>计划表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {

            // This is the day-list variant of GetPlanPerf.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // The day clauses are joined with OR, so a plan row matches if its date equals any
                // listed day.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfPlan where " + GetDateFilterText(dates);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取单元表现数据
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>单元表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            // Reads unit rows for the day range. The unit's PlanId column is in the table but is
            // not read back into the object.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // The same filter text is used as for the other levels, so all levels agree on
                // which days a range covers.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfUnit where " + this.GetDateFilterText(startDate, endDate);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 获取单元表现数据
        /// </summary>
        /// <param name="dates">日期序列</param>
        /// <returns>单元表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            // This is the day-list variant of GetUnitPerf.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // A null or empty day list throws ArgumentException.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfUnit where " + GetDateFilterText(dates);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取关键词表现数据
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>关键词表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            // Reads keyword rows for the day range. Unlike account, plan and unit rows, it also
            // maps the Position column.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfKeyword where " + this.GetDateFilterText(startDate, endDate);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    // AveragePosition is parsed from the stored Position as float. A NULL Position
                    // gives empty text, which makes float.Parse throw FormatException.
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString()),
                        AveragePosition = float.Parse(data["Position"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 获取关键词表现数据
        /// </summary>
        /// <param name="dates">日期序列</param>
        /// <returns>关键词表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            // This is the day-list variant of GetKeywordPerf, with the same mapping including
            // AveragePosition.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // The filter text is one equality clause per listed day, joined with OR.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfKeyword where " + GetDateFilterText(dates);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString()),
                        AveragePosition = float.Parse(data["Position"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// 获取创意表现数据
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>创意表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            // Reads creative rows for the day range, including AveragePosition. PlanId and UnitId
            // are in the table but are not read back.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // The range is inclusive on both ends, so a single-day range matches only that
                // day's stored midnight value.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfCreative where " + this.GetDateFilterText(startDate, endDate);

                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString()),
                        AveragePosition = float.Parse(data["Position"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// 获取创意表现数据
        /// </summary>
        /// <param name="dates">日期序列</param>
        /// <returns>创意表现数据</returns>
        public List<VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, List<DateTime> dates)
        {
            // This is the day-list variant of GetCreativePerf.
            try
            {
                List<VALNOTRAPerformanceObject> perfList = new List<VALNOTRAPerformanceObject>();

                // The returned fragment is appended directly after "where", with nothing else in
                // the condition.
                string sql = "select datetime(Date,'unixepoch') AS DateNormal,*  from tblPerfCreative where " + GetDateFilterText(dates);
                using (var data = SqlLiteHelper.ExecuteReader(sql, SearchEngineType.Baidu, account.AccountId, null))
                while (data.Read())
                {
                    VALNOTRAPerformanceObject obj = new VALNOTRAPerformanceObject()
                    {
                        Date = Convert.ToDateTime(data["DateNormal"].ToString()),
                        Id = long.Parse(data["Id"].ToString()),
                        Impressions = int.Parse(data["Impression"].ToString()),
                        Clicks = int.Parse(data["Click"].ToString()),
                        Cost = float.Parse(data["Cost"].ToString()),
                        Conversions = int.Parse(data["Conversion"].ToString()),
                        AveragePosition = float.Parse(data["Position"].ToString())
                    };

                    perfList.Add(obj);
                }

                return perfList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        /// <summary>
        /// Builds a WHERE fragment that compares the stored epoch seconds against day values
        /// computed by SQLite. Only the date parts of start and end matter, because both the guard
        /// and the yyyy-MM-dd format drop the time of day. The column is written in lower case,
        /// which matches Date because SQLite identifiers are case-insensitive.
        /// </summary>
        public string GetDateFilterText(DateTime start, DateTime end)
        {
            // The guard compares dates only. A start later in the day than an end on the same day
            // still passes.
            if (start.Date > end.Date)
            {
                throw new ApplicationException("Start date must be equal to or less than end date.");
            }
            // For a single day the result is one equality. For example, a start and end on the
            // same day both give " date=strftime('%s','yyyy-MM-dd') " with that day filled in.
            if (start.Date == end.Date)
            {
                return string.Format(" date=strftime('%s','{0}') ", start.ToString("yyyy-MM-dd"));
            }
            // Both bounds are inclusive midnight values. A row stored as midnight of the end day
            // matches, but a stored value later on the end day would fall outside. The leading and
            // trailing spaces let the text be concatenated straight after "where".
            return string.Format(" date>=strftime('%s','{0}') and date<=strftime('%s','{1}') ", start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// 将日期序列生成日期过滤条件
        /// </summary>
        /// <param name="dates">日期序列</param>
        /// <returns></returns>
        public string GetDateFilterText(List<DateTime> dates)
        {

            // Rejects both null and an empty list, so an empty OR chain is never produced.
            if (dates == null || !dates.Any())
            {
                throw new ArgumentException("dates is null");
            }

            // Each date becomes its own equality clause, using the date part only.
            string[] dateConditions = dates.Select(d => string.Format(" date=strftime('%s','{0}') ", d.ToString("yyyy-MM-dd"))).ToArray();

            // Three dates give "clause1 or clause2 or clause3". A repeated date repeats its
            // clause, but a matching row is still returned once. There are no parentheses, which
            // holds only while this fragment is the whole WHERE condition.
            return string.Join(" or ", dateConditions);
        }
    }
}
