/*
 * Saves and reads search-term click rows and download-record dates in the per-engine, per-account
 * SQLite file that SqlLiteHelper opens. Qihu uses the tblQihu tables, and every other engine type
 * uses the tblBaidu tables. Writes build a list of SqlPara statements that
 * SqlLiteHelper.ExecuteSqlTran runs in one transaction. Reads build a SELECT, stream it through
 * SqlLiteHelper.ExecuteReader and map each row. Dates are stored as Unix seconds via
 * strftime('%s', ...) and come back as text via datetime(..., 'unixepoch'); both treat the value
 * as UTC, so a stored day or click time reads back with the same clock value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using VALNOTRA.Report.DAL.Interface;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.SearchKeyword;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.DAL.InterfaceImple
{
    /// <summary>
    /// Holds no state; each call opens its own connection through SqlLiteHelper.
    /// </summary>
    public class SearchKeywordDal : ISearchKeywordDal
    {
        #region ISearchKeywordDal 成员

        /// <param name="searchEngineType">搜索引擎类型 1:百度 2:360搜索 3:搜狗</param>
        /// <param name="accountId">账户ID</param>
        /// <param name="date">搜索词的日期</param>
        /// <param name="data">搜素词数据</param>
        /// <returns></returns>
        public bool SaveSearyKeyword(SearchEngineType searchEngineType, long accountId, DateTime date, object data)
        {
            // Null data returns false without opening the file. Otherwise true is returned once
            // ExecuteSqlTran has committed the batch; on a SQLiteException it logs, rolls back
            // and rethrows.
            if (data == null)
            {
                return false;
            }

            try
            {
                string TableName = "tblBaiduSearchKeyword";
                if (searchEngineType == SearchEngineType.Qihu)
                {
                    TableName = "tblQihuSearchKeyword";
                }

                // data is expected to be a List<SearckKeyword>, because the as-cast gives null for
                // any other type. An empty list only clears that day.
                List<SearckKeyword> listData = data as List<SearckKeyword>;
                List<SqlPara> listSql = new List<SqlPara>();
                // 同一天重新下载时，先删除该天已保存的搜索词（Id 自增，replace into 不会覆盖旧行）
                listSql.Add(new SqlPara { Sql = "delete from [" + TableName + "] where Date=strftime('%s',@Date);", Parameters = new[] { new SQLiteParameter("@Date", DbType.String) { Value = date.ToString("yyyy-MM-dd") } } });
                foreach (SearckKeyword searckKeyword in listData)
                {
                    //每一条搜索词 插入SQL
                    SqlPara para = new SqlPara();
                    // Date and ClickTime are stored as Unix seconds, and strftime('%s', ...) reads
                    // the text as UTC. Date is therefore always a multiple of 86400. The day's earlier
                    // rows are deleted first (above), so a second download of a day replaces them.
                    para.Sql = "replace into [" + TableName + "](Date,AccountId,AccountName,PlanName,PlanId,UnitName,UnitId,KeywordName,KeywordId,SearchKeyword,Price,MatchType,Impression,Clicks,Cost,CPC,ClickTime,RefUrl,RedirectUrl,ClientIp, Province,City,BrowserType) values(strftime('%s','" + date.ToString("yyyy-MM-dd") + "'),@AccountId,@AccountName,@PlanName,@PlanId,@UnitName,@UnitId,@KeywordName,@KeywordId,@SearchKeyword,@Price,@MatchType,@Impression,@Clicks,@Cost,@CPC,strftime('%s','" + searckKeyword.ClickTime.ToString("yyyy-MM-dd HH:mm:ss") + "'),@RefUrl,@RedirectUrl,@ClientIp, @Province,@City,@BrowserType);";
                    // Each row needs its own parameter list, because ExecuteSqlTran clears the
                    // command's parameters before each statement and adds only that SqlPara's own
                    // array. ClickTime is written into the SQL text to whole seconds, so fractions
                    // of a second are dropped.
                    List<SQLiteParameter> listParas = new List<SQLiteParameter>();
                    listParas.Add(new SQLiteParameter("@AccountId", DbType.Int64) { Value = accountId });
                    listParas.Add(new SQLiteParameter("@AccountName", DbType.String) { Value = searckKeyword.UserName });
                    listParas.Add(new SQLiteParameter("@PlanName", DbType.String) { Value = searckKeyword.CampaignName });
                    listParas.Add(new SQLiteParameter("@PlanId", DbType.Int64) { Value = searckKeyword.CampaignId });
                    listParas.Add(new SQLiteParameter("@UnitName", DbType.String) { Value = searckKeyword.AdgroupName });
                    listParas.Add(new SQLiteParameter("@UnitId", DbType.UInt64) { Value = searckKeyword.AdgroupId });
                    listParas.Add(new SQLiteParameter("@KeywordName", DbType.String) { Value = searckKeyword.KeywordName });
                    listParas.Add(new SQLiteParameter("@KeywordId", DbType.UInt64) { Value = searckKeyword.KeywordId });
                    listParas.Add(new SQLiteParameter("@SearchKeyword", DbType.String) { Value = searckKeyword.SearchWord });
                    listParas.Add(new SQLiteParameter("@Price", DbType.Decimal) { Value = searckKeyword.Price });

                    // The match type is bound as text for Qihu and as an int for every other
                    // engine, which uses the Baidu tables.
                    if (searchEngineType != SearchEngineType.Qihu)
                    {
                        listParas.Add(new SQLiteParameter("@MatchType", DbType.Int32) { Value = searckKeyword.Matchtype });
                    }
                    else
                    {
                        listParas.Add(new SQLiteParameter("@MatchType", DbType.String) { Value = searckKeyword.QihuMatchType });
                    }

                    listParas.Add(new SQLiteParameter("@Impression", DbType.Int32) { Value = searckKeyword.Impressions });
                    listParas.Add(new SQLiteParameter("@Clicks", DbType.Int32) { Value = searckKeyword.Clicks });
                    listParas.Add(new SQLiteParameter("@Cost", DbType.Decimal) { Value = searckKeyword.Cost });
                    listParas.Add(new SQLiteParameter("@CPC", DbType.Decimal) { Value = searckKeyword.cpc });
                    listParas.Add(new SQLiteParameter("@RefUrl", DbType.String) { Value = searckKeyword.ReferUrl });
                    listParas.Add(new SQLiteParameter("@RedirectUrl", DbType.String) { Value = searckKeyword.RedirectUrl });
                    listParas.Add(new SQLiteParameter("@ClientIp", DbType.String) { Value = searckKeyword.ClientIP });
                    listParas.Add(new SQLiteParameter("@Province", DbType.String) { Value = searckKeyword.Province });
                    listParas.Add(new SQLiteParameter("@City", DbType.String) { Value = searckKeyword.City });
                    listParas.Add(new SQLiteParameter("@BrowserType", DbType.String) { Value = searckKeyword.BrowserType });

                    para.Parameters = listParas.ToArray();
                    listSql.Add(para);
                }

                // Getting the connection here also creates or upgrades the account file's schema
                // before the batch runs.
                SqlLiteHelper.ExecuteSqlTran(listSql, searchEngineType, accountId);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取搜索词
        /// </summary>
        /// <param name="searchEngineType">搜索引擎类型 1:百度 2：360搜索</param>
        /// <param name="accountId">账户ID</param>
        /// <param name="planIds">计划ID 数组</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        public List<ACTrackData> GetSearchKeyword(SearchEngineType searchEngineType, long accountId, long[] planIds, DateTime startDate, DateTime endDate)
        {
            try
            {
                string TableName = "tblBaiduSearchKeyword";
                if (searchEngineType == SearchEngineType.Qihu)
                {
                    TableName = "tblQihuSearchKeyword";
                }

                List<ACTrackData> listData = new List<ACTrackData>();
                // GetDateFilterText throws ApplicationException when startDate's day is after
                // endDate's, before any file is opened. DateNormal and ClickTimeNormal hold the
                // stored seconds as text, and the * columns follow them.
                string cmd = "select datetime(Date,'unixepoch') AS DateNormal,datetime(ClickTime,'unixepoch') AS ClickTimeNormal,*  from " + TableName + " where " + GetDateFilterText(startDate, endDate);
                // Null or empty planIds leaves the plan filter off, so every plan in the date
                // range is returned. For [11, 12], the text " and PlanId in (11,12)" is appended.
                if (planIds != null && planIds.Any())
                {
                    string[] planArray = planIds.Select(p => p.ToString()).ToArray();
                    cmd += " and  PlanId  in (" + (string.Join(",", planArray)) + ")";
                }
                // The reader was opened with CommandBehavior.CloseConnection, so disposing it at
                // the end of the using also closes the account file's connection.
                using (SQLiteDataReader dr = SqlLiteHelper.ExecuteReader(cmd, searchEngineType, accountId))
                while (dr.Read())
                {
                    // Numeric columns are read through ToString and then parsed. A NULL value
                    // becomes an empty string, Parse throws FormatException, and the catch below
                    // rethrows it. ClickTime is parsed from the ClickTimeNormal text, not from the
                    // raw seconds.
                    ACTrackData para = new ACTrackData
                    {
                        AdGroupName = dr["UnitName"].ToString(),
                        BrowserType = dr["BrowserType"].ToString(),
                        CampaignName = dr["PlanName"].ToString(),
                        City = dr["City"].ToString(),
                        Clicks = int.Parse(dr["Clicks"].ToString()),
                        ClickTime = Convert.ToDateTime(dr["ClickTimeNormal"]),
                        ClientIp = dr["ClientIp"].ToString(),
                        Cost = double.Parse(dr["Cost"].ToString()),
                        CPC = float.Parse(dr["CPC"].ToString()),
                        Impression = int.Parse(dr["Impression"].ToString()),
                        KeywordName = dr["KeywordName"].ToString(),
                        Price = float.Parse(dr["Price"].ToString()),
                        Province = dr["Province"].ToString(),
                        RedirectUrl = dr["RedirectUrl"].ToString(),
                        RefUrl = dr["RefUrl"].ToString(),
                        SearchKeyword = dr["SearchKeyword"].ToString(),
                        UserName = dr["AccountName"].ToString(),
                        KeywordId = long.Parse(dr["KeywordId"].ToString()),
                        UserId = long.Parse(dr["AccountId"].ToString()),
                        CampaignId = long.Parse(dr["PlanId"].ToString()),
                        AdGroupId = long.Parse(dr["UnitId"].ToString()),
                    };
                    // Only Baidu fills MatchType and only Qihu fills MatchTypeText, matching the
                    // int and text forms in which SaveSearyKeyword binds the column. For any other
                    // engine type, neither is set.
                    if (searchEngineType == SearchEngineType.Baidu)
                    {
                        para.MatchType = int.Parse(dr["Matchtype"].ToString());
                    }
                    else if (searchEngineType == SearchEngineType.Qihu)
                    {
                        para.MatchTypeText = dr["Matchtype"].ToString();
                    }
                    listData.Add(para);
                }
                return listData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 记录下载记录
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public bool SaveDownloadRecord(SearchEngineType searchEngineType, long accountId, DateTime startDate, DateTime endDate)
        {
            try
            {
                string TableName = "tblBaiduSKDownloadRecord";
                if (searchEngineType == SearchEngineType.Qihu)
                {
                    TableName = "tblQihuSKDownloadRecord";
                }

                // Builds one entry per calendar day from start to end. Equal days give one entry.
                // With both at midnight and end two days after start, Days is 2 and the loop adds
                // three dates. If end falls on an earlier day, Days is negative, nothing is added,
                // an empty transaction is committed and true is still returned.
                List<DateTime> listDate = new List<DateTime>();
                if (startDate.Date == endDate.Date)
                {
                    listDate.Add(startDate);
                }
                else
                {
                    int diffdays = (endDate - startDate).Days;
                    for (int i = 0; i <= diffdays; i++)
                    {
                        listDate.Add(startDate.AddDays(i));
                    }
                }
                List<SqlPara> listSql = new List<SqlPara>();
                foreach (DateTime date in listDate)
                {
                    //每一条添加记录 插入SQL
                    SqlPara para = new SqlPara();
                    // Only date.Date is written, so the time of day is dropped and the stored
                    // value is that day's midnight in Unix seconds. PerfType is always 1 here.
                    para.Sql = "replace into [" + TableName + "](Date,PerfType) values(strftime('%s','" + date.Date.ToString("yyyy-MM-dd") + "'),@PerfType);";
                    List<SQLiteParameter> listParas = new List<SQLiteParameter>();
                    listParas.Add(new SQLiteParameter("@PerfType", DbType.Int32) { Value = 1 });
                    para.Parameters = listParas.ToArray();
                    listSql.Add(para);
                }
                SqlLiteHelper.ExecuteSqlTran(listSql, searchEngineType, accountId);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取下载记录
        /// </summary>
        /// <returns></returns>
        public List<DateTime> GetDowloadRecord(SearchEngineType searchEngineType, long accountId)
        {
            try
            {
                string TableName = "tblBaiduSKDownloadRecord";
                if (searchEngineType == SearchEngineType.Qihu)
                {
                    TableName = "tblQihuSKDownloadRecord";
                }

                List<DateTime> listDate = new List<DateTime>();
                // Returns every recorded date in the table with no filter and no ORDER BY. An
                // empty table gives an empty list.
                string cmd = "select datetime(Date,'unixepoch') AS DateNormal, * from " + TableName;
                using (SQLiteDataReader dr = SqlLiteHelper.ExecuteReader(cmd, searchEngineType, accountId))
                while (dr.Read())
                {
                    // For rows written by SaveDownloadRecord, DateNormal is "yyyy-MM-dd 00:00:00"
                    // text, so each DateTime comes back at midnight.
                    listDate.Add(Convert.ToDateTime(dr["DateNormal"].ToString()));
                }
                return listDate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region Private Method
        /// <summary>
        /// 获取时间范围过滤器文本
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public string GetDateFilterText(DateTime start, DateTime end)
        {
            // Only the days are compared, so a start on the same day as the end but at a later
            // time is accepted.
            if (start.Date > end.Date)
            {
                throw new System.ApplicationException("Start date must be equal to or less than end date.");
            }
            if (start.Date == end.Date)
            {
                return string.Format(" date=strftime('%s','{0}') ", start.ToString("yyyy-MM-dd"));
            }

            return string.Format(" date>=strftime('%s','{0}') and date<=strftime('%s','{1}') ", start.ToString("yyyy-MM-dd"), end.ToString("yyyy-MM-dd"));
        }
        #endregion
    }
}
