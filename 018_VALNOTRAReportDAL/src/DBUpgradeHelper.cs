using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Data.SQLite;
using System.Data.Common;
using Dapper;
using VALNOTRA.Common;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// 数据库升级
    /// </summary>
    class DBUpgradeHelper
    {
        /// <summary>
        /// Shared by GetVersion and SetVersion so that, within this process, a read and a write of
        /// user_version through this class never interleave; AddColumn does not take this lock.
        /// </summary>
        static readonly object ObjectLocak = new object();
        //配置数据库sqlite
        internal static int GetVersion(SQLiteCommand command)
        {
            lock (ObjectLocak)
            {
                // user_version is an integer kept in the SQLite file header; a database that has
                // never had it set reports 0.
                command.CommandText = "pragma user_version";
                var v = command.ExecuteScalar();
                // ExecuteScalar returns a boxed integer from SQLite; Convert.ToInt32 narrows it to
                // the int the callers compare against.
                return Convert.ToInt32(v);
            }

        }

        internal static void SetVersion(SQLiteCommand command, int newVersion)
        {
            lock (ObjectLocak)
            {
                command.CommandText = string.Format("pragma user_version={0}", newVersion);
                command.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// 任务监控删除数据库文件
        /// </summary>
        /// <param name="taskId"></param>
        internal static void DelTaskDbFile(int taskId)
        {
            // The setting is appended with plain string concatenation, not Path.Combine, so it
            // must begin with a directory separator or it gets glued onto the last folder name; a
            // missing setting yields null and the folder becomes the LocalApplicationData path
            // itself.
            var dbFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                           ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"];
            // Names carry no extension: task 5 maps to "Task_5" and "Log_5" in the same folder.
            var taskFileName = "Task_" + taskId;
            var logFileName = "Log_" + taskId;
            var taskPath = Path.Combine(dbFolder, taskFileName);
            var logPath = Path.Combine(dbFolder, logFileName);
            // Only the task file's existence is checked; when it is absent the log file is left in
            // place, and when it exists the log is deleted too, which File.Delete tolerates if the
            // log is already gone.
            if (File.Exists(taskPath))
            {
                // Any delete failure reaches the caller; if the task file cannot be deleted, the
                // log file is not attempted.
                try
                {
                    File.Delete(taskPath);
                    File.Delete(logPath);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Idempotent column add: running it twice with the same ColumnInfo issues at most one
        /// ALTER. A null column does nothing. Names are formatted straight into the SQL, so they
        /// must be valid identifiers.
        /// </summary>
        public static void AddColumn(SQLiteCommand command, ColumnInfo column)
        {
            if (column != null)
            {
                bool hasColumn = false;
                // table_info yields one row per existing column, with the column's name in the
                // "name" field.
                command.CommandText = string.Format("pragma table_info({0})", column.TableName);
                // The using block closes the reader before the same command is given the ALTER
                // text below; SQLite will not run a second statement on the command while this
                // reader is open.
                using (var sr = command.ExecuteReader())
                {
                    int index = sr.GetOrdinal("name");
                    while (sr.Read())
                    {
                        if (!sr.IsDBNull(index))
                        {
                            string val = sr.GetString(index);
                            // SQLite identifiers are case-insensitive, so the comparison ignores
                            // case; "ispctracked" counts as present when the table has
                            // "IsPcTracked", and no duplicate-column ALTER is attempted.
                            if (string.Compare(val, column.ColumnName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                hasColumn = true;
                                break;
                            }
                        }
                    }
                }

                if (!hasColumn)
                {
                    // ColumnType is appended raw and may carry constraints, e.g. ColumnType "int
                    // DEFAULT (0)" yields "alter table T add column C int DEFAULT (0);". SQLite
                    // rejects adding a NOT NULL column unless a non-null default is also given.
                    command.CommandText =
                        string.Format(
                            "alter table {0} add column {1} {2};",
                            column.TableName,
                            column.ColumnName,
                            column.ColumnType);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Public, writable statics initialised to 1 (current) and 0 (old); none of the methods in
        /// this class read or change them.
        /// </summary>
        public static int SystemDataDbCurrentionVersion = 1;
        public static int MaterialDbCurrentVersion = 1;
        public static int SystemDbOldVersion = 0;
        public static int MaterialDbOldVersion = 0;

        #region 建表语句
        /// <summary>
        /// Returns the system-database script: the account tables for both engines, the config
        /// table, the project tables and a trigger. Everything is joined into one batch whose
        /// statements end in semicolons, so the whole string must be executed as multi-statement
        /// SQL.
        /// </summary>
        public static string GetSqlForSystemData()
        {
            var builder = new StringBuilder();
            builder.Append("CREATE TABLE IF NOT EXISTS tblBaiduTuiguangAccount(LocalStatus tinyint not null,LastUpdateTime integer not null,"
                           + "Id bigint primary key not null,UserName text not null,Password text not null,Token text not null,"
                           + "Balance  float NOT NULL DEFAULT (0),"
                           + "Cost  float NOT NULL DEFAULT (0),"
                           + "Payment  float NOT NULL DEFAULT (0),"
                           + "BudgetType  int NOT NULL DEFAULT (0) ,"
                           + "Budget  float NOT NULL DEFAULT (0),"
                           + "RegionTarget text,"
                           + "ExcludeIp text,"
                           + "OpenDomains text,"//用于做owned_site 判断，此前未做保存
                           + "RegDomain text,"
                           + "BudgetOfflineTime text,"
                           + "WeeklyBudget text);");//保存格式{星期 1:预算 1, 星期 2: 预算 2，星期 3: 预算 3, 星期 4:预算 4, 星期 5: 预算 5 , 星期 6: 预算 6, 星期 7: 预算 7 }
            builder.Append("CREATE TABLE IF NOT EXISTS tblQihu360TuiguangAccount(LocalStatus tinyint not null,LastUpdateTime integer not null,"
                           + "Id bigint primary key not null,ParentId bigint not null,UserName text not null,Password text not null,ApiKey text not null,"
                           + "ApiSecret text not null,AccessToken text not null,AccessTokenGetTime integer not null  ,"
                           + "AccountType int not null,AccountDomains text NOT NULL DEFAULT ('')," // 账户域名
                           + "RegionTarget text,"
                           + "TotalCost float NOT NULL DEFAULT (0) ,"    //总花费
                           + "UserSettingDomain text NOT NULL DEFAULT ('')," //KeywordToolApi中取得的user_domain
                           + "IsSpecifiedDomains bit not null default (0),"//KeywordToolApi中取得的isSpecifiedDomain
                           + "Balance float NOT NULL DEFAULT (0)," //余额
                           + "Budget float NOT NULL DEFAULT (0)," // 总预算
                           + "ExcludeIp text);");
            // ConfigType is the primary key, so each config type holds exactly one value and a
            // second insert for it conflicts.
            builder.Append("CREATE TABLE if NOT EXISTS tblSystemConfig(ConfigType int NOT NULL PRIMARY KEY,ConfigValue Text NOT NULL);");  //账户备份（筛选）配置和创意筛选配置（带验证） 存本地
            builder.Append("CREATE TABLE if NOT EXISTS tblProjects (Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,Name TEXT NOT NULL);"); // 工单系统
            // Links a project to an account and plan, with AutoIncrement ids; no uniqueness is
            // declared, so the same account and plan can be mapped to one project more than once.
            builder.Append("CREATE TABLE if NOT EXISTS tblProjectMapping (Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,ProjectId integer NOT NULL,AccountId bigint NOT NULL,PlanId bigint NOT NULL,SearchEngineType int NOT NULL default(1));"); // 工单系统
            // Deleting a project also removes its mappings without relying on foreign keys, e.g.
            // deleting project Id 3 drops every row with ProjectId 3. Because of IF NOT EXISTS,
            // changing the trigger body needs a DROP TRIGGER first.
            builder.Append("CREATE TRIGGER if NOT EXISTS ProjectDeleted AFTER DELETE ON tblProjects BEGIN delete from tblProjectMapping where ProjectId=old.Id;END;"); // 工单系统
            return builder.ToString();
        }

        /// <summary>
        /// Builds the per-account script for the given engine: Baidu and Qihu each get their own
        /// table set, and any other engine value returns an empty string.
        /// </summary>
        public static string GetSqlForAccountData(SearchEngineType searchEngineType)
        {
            var builder = new StringBuilder();
            if (searchEngineType == SearchEngineType.Baidu)
            {
                // Material tables carry LocalStatus and LastUpdateTime next to the entity's own
                // columns; Id is the primary key, so each object id appears once.
                builder.Append("CREATE TABLE IF NOT EXISTS tblBaiduTuiguangPlan(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,Status int not null,Pause int not null,Name text,Budget float,RegionTarget text,Schedule text,ShowProb int,DeviceType int,PriceRatio float,ExcludeIp text,NegativeWords text,ExactNegativeWords text,BudgetOfflineTime text);");
                builder.Append("CREATE TABLE IF NOT EXISTS tblBaiduTuiguangUnit(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,PlanId bigint not null,Status int not null,Pause int not null,Name text,UnitPrice float,NegativeWords text,ExactNegativeWords text);");
                builder.Append("CREATE TABLE IF NOT EXISTS tblBaiduTuiguangKeyword(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,UnitId bigint not null,PlanId bigint not null,Status int not null,Pause int not null,Keyword text,MatchType int,PhraseType int,Price float,PcDestinationUrl text,MobileDestinationUrl text,Quality int,Mobilequality int,Reliable int,Reason int,Mobilereliable int,Mobilereason int,IsPcTracked int DEFAULT (0),IsMobileTracked int DEFAULT (0));");
                builder.Append("CREATE TABLE IF NOT EXISTS tblBaiduTuiguangCreative(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,UnitId bigint not null,PlanId bigint not null,Status int not null,Pause int not null,Title text,Description1 text,Description2 text,PcDestinationUrl text,PcDisplayUrl text,MobileDestinationUrl text,MobileDisplayUrl text);");
                // No primary key here, so the table itself does not stop duplicate folder rows.
                builder.Append("CREATE TABLE if NOT EXISTS tblMonitorFolder (LocalStatus tinyint not null,AccountId bigint,Id bigint,Name text,KeywordIds text);");
                // Perf tables are keyed by (Date, Id), giving one row per object per day;
                // Conversion is declared without a type, which SQLite accepts.
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfKeyword(Date integer not null,Id bigint not null,UnitId bigint not null,PlanId bigint not null,Impression int ,Click int ,Cost float,Cpc float ,Position float,Ctr float,Cpm float,Conversion, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfCreative(Date integer not null,Id bigint not null,UnitId bigint not null,PlanId bigint not null,Impression int ,Click int ,Cost float,Cpc float ,Position float,Ctr float,Cpm float,Conversion, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfAccount(Date integer not null,Id bigint not null,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float,Conversion int, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfPlan(Date integer not null,Id bigint not null,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float,Conversion int, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfUnit(Date integer not null,Id bigint not null,PlanId bigint not null,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float,Conversion int, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfKeywordRankHistory(Date integer not null,KeywordId bigint not null,Rank1shows int, Rank2shows int, Rank3shows int, Rank1to3shows int, Rank1to3ratio float, Rank4to8shows int, Rank1to8shows int, Rank1to8ratio float,Shows int, PRIMARY KEY(Date,KeywordId));");
                // Keyword–creative pairs are keyed by (Date, KeywordId, CreativeId), so one
                // keyword can have a row for each creative on a day.
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfPairData(Date integer not null,KeywordId bigint not null,PlanId bigint not null,UnitId bigint not null,CreativeId bigint not null,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float, PRIMARY KEY(Date,KeywordId,CreativeId));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfArea(Date integer  not null,PlanId bigint not null,AreaId int,Area text,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float,Position float,Conversion int, PRIMARY KEY(Date,PlanId,AreaId));");
                // Keyed by Date alone, so each date records a single PerfType value.
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfDownloadRecord ( Date integer primary key not null , PerfType INTEGER NOT NULL );");
                // The surrogate AutoIncrement Id is the only key, so nothing in the table prevents
                // the same day's search terms from being stored twice.
                builder.Append("CREATE TABLE if NOT EXISTS tblBaiduSearchKeyword(Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,Date integer not null,AccountId integer not null,AccountName text,PlanName text,PlanId bigint,UnitName text,UnitId bigint,KeywordName text,KeywordId bigint,SearchKeyword text,Price float,MatchType int,Impression int,Clicks int,Cost float,CPC float,ClickTime integer,RefUrl text,RedirectUrl text,ClientIp text, Province text,City text,BrowserType text );");
                builder.Append("CREATE TABLE if NOT EXISTS tblBaiduSKDownloadRecord ( Date integer primary key not null , PerfType INTEGER NOT NULL );");

            }
            else if (searchEngineType == SearchEngineType.Qihu)
            {
                // The tables for Qihu use their own names, while the Perf tables share names
                // with the Baidu branch and differ in columns; the two sets only work apart
                // because each account has its own database.
                builder.Append("CREATE TABLE IF NOT EXISTS tblValnotraTuiguangPlan(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,Status int not null,Pause int not null,Name text,Budget float,RegionTarget text,Schedule text,ShowProb int,DeviceType int,MPriceFactor float,startDate integer,endDate integer,extendAdType text);");
                // The Qihu unit table has the same columns as the Baidu unit table.
                builder.Append("CREATE TABLE IF NOT EXISTS tblValnotraTuiguangUnit(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,PlanId bigint not null,Status int not null,Pause int not null,Name text,UnitPrice float,NegativeWords text,ExactNegativeWords text);");
                // Besides material fields, each Qihu keyword row stores its plan and unit names
                // and Show/Click/Cost/Conversion/AvgPrice figures; IsPcTracked is NOT NULL with
                // default 0.
                builder.Append("CREATE TABLE IF NOT EXISTS tblValnotraTuiguangKeyword(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,UnitId bigint not null,PlanId bigint not null,Status int not null,Pause int not null,Keyword text,MatchType int,Price float,LinkUrl text,MobileLinkUrl text,PcQScore int,MQScore int,PlanName text,UnitName text, Show int, Click int, Cost double,Conversion int, AvgPrice double,IsPcTracked  int not null DEFAULT (0));");
                // Unlike the other material tables, PlanId and UnitId may be null here; Pause
                // stays NOT NULL.
                builder.Append("CREATE TABLE IF NOT EXISTS tblCreative(LocalStatus tinyint not null,LastUpdateTime integer not null,Id bigint primary key not null,PlanId bigint ,UnitId bigint,Title text,description1 text,description2 text,DestinationUrl text,DisplayUrl text,Status int,AddTime integer,UpdateTime integer,Pause int not null);");
                // The Qihu keyword and creative perf tables lack the Cpc, Ctr, Cpm and Conversion
                // columns that their Baidu counterparts have.
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfKeyword(Date integer not null,Id bigint not null,UnitId bigint not null,PlanId bigint not null,Impression int ,Click int ,Cost float,Position float, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfCreative(Date integer not null,Id bigint not null,UnitId bigint not null,PlanId bigint not null,Impression int ,Click int ,Cost float,Position float, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfAccount(Date integer not null,Id bigint not null,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float,Conversion int, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfPlan(Date integer not null,Id bigint not null,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float,Conversion int, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfUnit(Date integer not null,Id bigint not null,PlanId bigint not null,Cost float,Cpc float,Click int,Impression int,Ctr float,Cpm float,Conversion int, PRIMARY KEY(Date,Id));");
                builder.Append(" CREATE TABLE if NOT EXISTS tblPerfDownloadRecord ( Date integer primary key not null, PerfType INTEGER NOT NULL );");
                // MatchType is text here, whereas the Baidu search keyword table stores it as int.
                builder.Append("CREATE TABLE if NOT EXISTS tblQihuSearchKeyword(Id INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,Date integer not null,AccountId integer not null,AccountName text,PlanName text,PlanId bigint,UnitName text,UnitId bigint,KeywordName text,KeywordId bigint,SearchKeyword text,Price float,MatchType text,Impression int,Clicks int,Cost float,CPC float,ClickTime integer,RefUrl text,RedirectUrl text,ClientIp text, Province text,City text,BrowserType text );");
                builder.Append("CREATE TABLE if NOT EXISTS tblQihuSKDownloadRecord ( Date integer primary key not null , PerfType INTEGER NOT NULL );");
                // 关键词汇总效果（QihuSyncMaterialDal.SvaeQihu360Perf 写入），Id 为关键词ID
                builder.Append("CREATE TABLE if NOT EXISTS tblPerformance(AccountId bigint not null,Id bigint primary key not null,Views int,Clicks int,TotalCost float);");
                return builder.ToString();
            }
            // Reached only for engine types other than Baidu and Qihu, where nothing was appended,
            // so the result is an empty string.
            return builder.ToString();

        }
        #endregion
    }
}
