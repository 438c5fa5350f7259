using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 任务表在 SystemData.db（Id自增，全局唯一）；每个任务的关键词和竞价统计在 Task_{Id}，竞价日志在 Log_{Id}。
    /// 任务关键词整条（含 Keyword、BidData、排名）以JSON保存在 Data 列。
    /// </summary>
    class TaskDal : ITaskDal, ITaskLogDal
    {
        /// <summary>
        /// 任务表的列 → AutoBidTask 的属性。列名即 TaskProperty 的名称（界面按名称更新单项设置）
        /// </summary>
        private static readonly Dictionary<string, string> Columns = new[]
        {
            "AccountId", "Name", "CreateTime", "TaskStatus", "TaskSpeed:BidSpeed", "TaskDevice:BidDevice", "TaskRegionParentId:RegionParentApiId", "TaskRegionChildId:RegionChildAjaxId",
            "TaskLeftRank:LeftDesiredPosition", "TaskLeftMaxBidOrAddition:LeftMaxBid", "IsMinPriceEnable", "MinPrice", "IsAssignPrecisionEnable", "AssignedPrecision",
            "TaskStrategyOverlimitedPrice:StrategyOverlimitedPrice", "TaskStrategyOPtimizedPrice:StrategyReachedPosition", "TaskIsReview:IsReview", "IsStopAccountException",
            "IsForbidKeywordFilterEnabled", "IsShowForbidKeyword", "IsShowForbidKeywordRank", "ForbidKeywords", "IsAutoBidScheduleEnabled", "TaskScheduleType",
            "ScheduleStartTime", "ScheduleEndTime", "IntervalTime:IntervalMinuteTime", "CycleTimes", "IsGroupAutoBidEnabled", "GroupBidType", "GroupDomain"
        }.ToDictionary(c => c.Split(':')[0], c => c.Split(':').Last());

        /// <summary>
        /// With autoincrement, a new task never gets the Id of a deleted one, so it never opens an
        /// old Task_ or Log_ file. The columns carry no types.
        /// </summary>
        internal static readonly string TaskSchema = "create table Tasks(Id integer primary key autoincrement, " + string.Join(", ", Columns.Keys) + ");";

        /// <summary>
        /// These member lists fix the table columns when a task file is created. Files created
        /// earlier keep their old columns.
        /// </summary>
        private static readonly string[] SummaryColumns = SqliteDb.Members(typeof(AutoBidSummary));
        private static readonly string[] LogColumns = SqliteDb.Members(typeof(AutoBidLog));

        /// <summary>
        /// KeywordId is the integer primary key and therefore the rowid.
        /// </summary>
        private static readonly string KeywordSchema = "create table TaskKeywords(KeywordId integer primary key, WinfoId integer, Data text);" +
            "create table AutoBidSummaries(" + string.Join(", ", SummaryColumns) + ");";

        private static readonly string LogSchema = "create table AutoBidLogs(" + string.Join(", ", LogColumns) + ");";

        /// <summary>
        /// 只保存可写的成员（不含 StatusText 等显示用的只读属性）
        /// </summary>
        private static readonly JsonSerializerSettings KeywordJson = new JsonSerializerSettings { ContractResolver = new WritableContractResolver() };

        private class WritableContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                // Read-only properties are left out of the JSON, so they take their defaults when
                // read back.
                property.ShouldSerialize = o => property.Writable;
                return property;
            }
        }

        private static T RunTask<T>(int taskId, Func<SQLiteConnection, T> work)
        {
            // Each task has its own file, but all files share the one lock in SqliteDb.
            return SqliteDb.Run("Task_" + taskId, KeywordSchema, work);
        }

        #region 任务

        private static void UpdateTask(int taskId, object source, params string[] columns)
        {
            DynamicParameters parameters = new DynamicParameters();
            foreach (string column in columns)
            {
                // Columns map column to property as "Column:Property", so TaskSpeed reads
                // BidSpeed; a name without a colon is both. Any other source is used as the value
                // of every listed column, so such callers pass a single column.
                parameters.Add(column, SqliteDb.ToDb(source is AutoBidTask ? typeof(AutoBidTask).GetProperty(Columns[column]).GetValue(source, null) : source));
            }
            parameters.Add("TaskId", taskId);
            SystemDataDal.Run(c => c.Execute("update Tasks set " + string.Join(",", columns.Select(n => n + "=@" + n)) + " where Id=@TaskId", parameters));
        }

        public AutoBidTask SaveTask(AutoBidTask task)
        {
            DynamicParameters parameters = new DynamicParameters();
            foreach (KeyValuePair<string, string> column in Columns)
            {
                parameters.Add(column.Key, SqliteDb.ToDb(typeof(AutoBidTask).GetProperty(column.Value).GetValue(task, null)));
            }
            // Id is left out so SQLite assigns it. last_insert_rowid runs on the same connection
            // under the lock, and the new Id is set on the object passed in.
            task.Id = SystemDataDal.Run(c => c.ExecuteScalar<int>(SqliteDb.InsertSql("Tasks", Columns.Keys) + "; select last_insert_rowid()", parameters));
            return task;
        }

        public IEnumerable<AutoBidTask> GetAllTasks(long accountId)
        {
            // The column-to-property map applies here. Id is not in it, so the Id column fills the
            // Id property directly.
            return SystemDataDal.Run(c => SqliteDb.Query<AutoBidTask>(c, "select * from Tasks where AccountId=@accountId order by Id", new { accountId }, Columns));
        }

        public void DelTask(int taskId, long accountId)
        {
            // The row is deleted first, then the task's files.
            SystemDataDal.Run(c => c.Execute("delete from Tasks where Id=@taskId", new { taskId }));
            SqliteDb.DeleteTaskFiles(taskId);
        }

        public void UpdateTaskBaseProperty(int taskId, string propertyName, object value)
        {
            // Only names from Columns are accepted, because the name goes into the SQL text.
            if (!Columns.ContainsKey(propertyName))
            {
                throw new ArgumentException("未知的任务属性：" + propertyName);
            }
            UpdateTask(taskId, value, propertyName);
        }

        public void UpdateTaskForbidKeywords(int taskId, string[] negativeKeywords, bool isForbidKeywordFilterEnabled, bool isShowForbidKeyword, bool isShowForbidKeywordRank)
        {
            UpdateTask(taskId, new AutoBidTask { ForbidKeywords = negativeKeywords, IsForbidKeywordFilterEnabled = isForbidKeywordFilterEnabled, IsShowForbidKeyword = isShowForbidKeyword, IsShowForbidKeywordRank = isShowForbidKeywordRank },
                "ForbidKeywords", "IsForbidKeywordFilterEnabled", "IsShowForbidKeyword", "IsShowForbidKeywordRank");
        }

        public void UpdateTaskAutoBidSchedule(AutoBidTask task)
        {
            UpdateTask(task.Id, task, "IsAutoBidScheduleEnabled", "TaskScheduleType", "ScheduleStartTime", "ScheduleEndTime", "IntervalTime", "CycleTimes");
        }

        public void UpdateTaskAutoBigGroup(AutoBidTask task)
        {
            UpdateTask(task.Id, task, "IsGroupAutoBidEnabled", "GroupBidType", "GroupDomain");
        }

        #endregion

        #region 任务关键词

        private static void SaveKeywords(int taskId, string sql, IEnumerable<AutoBidKeyword> keywords)
        {
            // KeywordId and WinfoId are copied out as columns for lookups; the whole keyword is in
            // Data.
            RunTask(taskId, c => SqliteDb.ExecuteAll(c, sql, keywords.Select(k => new { k.KeywordId, k.WinfoId, Data = JsonConvert.SerializeObject(k, KeywordJson) })));
        }

        public void TaskAddKeyword(int taskId, long accountId, IEnumerable<AutoBidKeyword> keywords)
        {
            // Insert or replace: adding a KeywordId again overwrites its data.
            SaveKeywords(taskId, SqliteDb.InsertSql("TaskKeywords", new[] { "KeywordId", "WinfoId", "Data" }), keywords);
        }

        public void UpdateKeywords(long accountId, int taskId, IEnumerable<AutoBidKeyword> keywords)
        {
            // Keywords with no row are not added.
            SaveKeywords(taskId, "update TaskKeywords set WinfoId=@WinfoId, Data=@Data where KeywordId=@KeywordId", keywords);
        }

        public void DeleteKeywords(long accountId, int taskId, IEnumerable<long> keywordIds)
        {
            RunTask(taskId, c => c.Execute("delete from TaskKeywords where KeywordId in @keywordIds", new { keywordIds }));
        }

        private static List<AutoBidKeyword> GetKeywords(int taskId, string condition = "", object param = null)
        {
            // rowid is KeywordId, so results are ordered by KeywordId. The condition must start
            // with " where".
            return RunTask(taskId, c => c.Query<string>("select Data from TaskKeywords" + condition + " order by rowid", param)
                .Select(d => JsonConvert.DeserializeObject<AutoBidKeyword>(d, KeywordJson)).ToList());
        }

        public IEnumerable<AutoBidKeyword> GetTaskKeyword(int taskId, long accountId)
        {
            return GetKeywords(taskId);
        }

        public void UpdateReplaceKeyword(long accountId, int taskId, long keywordId, string replaceKeyword)
        {
            // Reads, changes and writes back the keyword. An unknown id changes nothing.
            List<AutoBidKeyword> keywords = GetKeywords(taskId, " where KeywordId=@keywordId", new { keywordId });
            keywords.ForEach(k => k.ReplaceKeyword = replaceKeyword);
            UpdateKeywords(accountId, taskId, keywords);
        }

        /// <summary>
        /// 按设备写入当前排名、排名类型、广告分布和竞争对手；两端都写入状态和PC原始出价
        /// </summary>
        public void UpdateKeywordPositionInfo(long accountId, int taskId, IEnumerable<CurrentPositionInfo> positions, BidDevice deviceType)
        {
            // Duplicate KeywordIds throw here, before anything is written.
            Dictionary<long, CurrentPositionInfo> positionMap = positions.ToDictionary(p => p.KeywordId);
            // Ids that are not in the task are skipped.
            List<AutoBidKeyword> keywords = GetKeywords(taskId, " where KeywordId in @Ids", new { Ids = positionMap.Keys.ToList() });
            foreach (AutoBidKeyword keyword in keywords)
            {
                CurrentPositionInfo position = positionMap[keyword.KeywordId];
                // Any device other than Mobile updates the PC fields.
                if (deviceType == BidDevice.Mobile)
                {
                    keyword.MoblieCurrentPosition = position.CurrentPosition;
                    keyword.MoblieCurrentPositionType = position.PositionType;
                    keyword.MobiAdDistribution = position.AdDistribution;
                    keyword.MobileCompetitorDomain = position.CompetitorDomain;
                }
                else
                {
                    keyword.PcCurrentPosition = position.CurrentPosition;
                    keyword.PcCurrentPositionType = position.PositionType;
                    keyword.PcAdDistribution = position.PcAdDistribution;
                    keyword.PcCompetitorDomain = position.PcCompetitorDomain;
                }
                keyword.BidData.Status = position.Status;
                keyword.PcOriginalPrice = position.PcOriginalPrice;
            }
            UpdateKeywords(accountId, taskId, keywords);
        }

        #endregion

        #region 统计与日志

        public void SaveAutoBidSummary(long accountId, int taskId, IEnumerable<AutoBidSummary> summaries)
        {
            // The table has no key, so every call appends.
            RunTask(taskId, c => SqliteDb.ExecuteAll(c, SqliteDb.InsertSql("AutoBidSummaries", SummaryColumns), summaries.Select(s => SqliteDb.Params(s, SummaryColumns))));
        }

        public IEnumerable<AutoBidSummary> GetTaskAutoBidSummary(long accountId, int taskId)
        {
            return RunTask(taskId, c => SqliteDb.Query<AutoBidSummary>(c, "select * from AutoBidSummaries order by rowid"));
        }

        public void SaveAutoBidLog(long accountId, int taskId, IEnumerable<AutoBidLog> autoBidLogs)
        {
            // Logs go to Log_{Id}, separate from Task_{Id}; the file is created with its schema
            // when missing.
            SqliteDb.Run("Log_" + taskId, LogSchema, c => SqliteDb.ExecuteAll(c, SqliteDb.InsertSql("AutoBidLogs", LogColumns), autoBidLogs.Select(l => SqliteDb.Params(l, LogColumns))));
        }

        #endregion
    }
}
