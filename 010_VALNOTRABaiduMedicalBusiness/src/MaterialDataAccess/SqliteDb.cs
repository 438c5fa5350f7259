using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Dapper;
using Newtonsoft.Json;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 本地SQLite数据库。文件都在 %LOCALAPPDATA% + appSetting BaiduTuiguangTaskDB 目录下（001 MainForm.CleanRedundancyData 清理的目录）：
    /// SystemData.db 存账户、系统配置、任务和物料；Task_{任务Id} 存任务的关键词和竞价统计；Log_{任务Id} 存竞价日志。
    /// 文件不存在时新建并建表。下载物料时多个线程同时写库，所以每次打开、读写都在同一把锁内。
    /// </summary>
    internal static class SqliteDb
    {
        /// <summary>
        /// One lock covers every database file, so opening, creating the schema and the work run
        /// one at a time.
        /// </summary>
        private static readonly object Locker = new object();

        public static string Folder
        {
            // The setting is appended as is, so it must start with a path separator.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["BaiduTuiguangTaskDB"]; }
        }

        public static T Run<T>(string fileName, string schema, Func<SQLiteConnection, T> work)
        {
            lock (Locker)
            {
                Directory.CreateDirectory(Folder);
                string path = Path.Combine(Folder, fileName);
                // Checked before Open, because Open creates an empty file when none exists.
                bool isNew = !File.Exists(path);
                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
                {
                    connection.Open();
                    if (isNew)
                    {
                        // The schema runs only for a new file. An existing file keeps its tables
                        // even if the schema text changes later.
                        connection.Execute(schema);
                    }
                    return work(connection);
                }
            }
        }

        /// <summary>
        /// 在一个事务中对每一行执行同一语句
        /// </summary>
        public static int ExecuteAll(SQLiteConnection connection, string sql, IEnumerable<object> rows)
        {
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            {
                // Dapper runs the statement once per row, and the count is the total of affected
                // rows. If any row fails, the transaction is disposed uncommitted and no row is
                // kept.
                int count = connection.Execute(sql, rows, transaction);
                transaction.Commit();
                return count;
            }
        }

        /// <summary>
        /// 删除任务的关键词库和日志库文件
        /// </summary>
        public static void DeleteTaskFiles(int taskId)
        {
            lock (Locker)
            {
                // Done under the lock so that no Run has the file open. File.Delete ignores a file
                // that does not exist.
                File.Delete(Path.Combine(Folder, "Task_" + taskId));
                File.Delete(Path.Combine(Folder, "Log_" + taskId));
            }
        }

        #region 对象与行

        /// <summary>
        /// 类型中可写的公共属性和公共字段的名称（即表的列名）
        /// </summary>
        public static string[] Members(Type type)
        {
            // Indexers and read-only properties are left out. The order comes from reflection.
            return type.GetProperties().Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0).Select(p => p.Name)
                .Concat(type.GetFields().Select(f => f.Name)).ToArray();
        }

        public static string InsertSql(string table, IEnumerable<string> columns)
        {
            // For example, table T with columns A and B gives "insert or replace into T(A,B)
            // values(@A,@B)".
            return string.Format("insert or replace into {0}({1}) values(@{2})", table, string.Join(",", columns), string.Join(",@", columns));
        }

        /// <summary>
        /// 按名称取对象的值作为参数：枚举存整数，数组和列表存JSON
        /// </summary>
        public static DynamicParameters Params(object item, IEnumerable<string> names)
        {
            DynamicParameters parameters = new DynamicParameters();
            foreach (string name in names)
            {
                PropertyInfo property = item.GetType().GetProperty(name);
                // A property wins over a field with the same name.
                parameters.Add(name, ToDb(property != null ? property.GetValue(item, null) : item.GetType().GetField(name).GetValue(item)));
            }
            return parameters;
        }

        public static object ToDb(object value)
        {
            if (value is Enum)
            {
                return Convert.ToInt32(value);
            }
            // Strings are IEnumerable too, so they are excluded here and stored as text.
            if (value is IEnumerable && !(value is string))
            {
                return JsonConvert.SerializeObject(value);
            }
            return value;
        }

        public static object FromDb(object value, Type type)
        {
            if (value == null || value is DBNull)
            {
                // A null column gives the type's default, such as 0 or false.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsEnum)
            {
                // Converts through Int64 because SQLite returns integers as long.
                return Enum.ToObject(type, Convert.ToInt64(value));
            }
            if (type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type))
            {
                return JsonConvert.DeserializeObject((string)value, type);
            }
            // Converts SQLite's long and double to the member type; for example, 1 becomes true
            // for a bool.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 查询，每行按列名填入新对象的同名属性或字段（columnToMember 可把列名换成成员名）
        /// </summary>
        public static List<T> Query<T>(SQLiteConnection connection, string sql, object param = null, IDictionary<string, string> columnToMember = null) where T : new()
        {
            List<T> list = new List<T>();
            foreach (IDictionary<string, object> row in connection.Query(sql, param))
            {
                T item = new T();
                foreach (KeyValuePair<string, object> column in row)
                {
                    string name;
                    // Columns with no matching member are skipped.
                    if (columnToMember == null || !columnToMember.TryGetValue(column.Key, out name))
                    {
                        name = column.Key;
                    }
                    PropertyInfo property = typeof(T).GetProperty(name);
                    FieldInfo field = typeof(T).GetField(name);
                    // A property without a setter falls through to a field with the same name, if
                    // there is one.
                    if (property != null && property.GetSetMethod() != null)
                    {
                        property.SetValue(item, FromDb(column.Value, property.PropertyType), null);
                    }
                    else if (field != null)
                    {
                        field.SetValue(item, FromDb(column.Value, field.FieldType));
                    }
                }
                list.Add(item);
            }
            return list;
        }

        #endregion
    }
}
