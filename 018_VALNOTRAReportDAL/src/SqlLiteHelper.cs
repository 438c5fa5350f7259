/*
 * Opens connections to local SQLite files and runs SQL on them. One file holds shared system data,
 * and one file per search engine and account holds that account's data; both live under the local
 * application-data folder plus a directory taken from app settings. Every connection request first
 * makes sure the file exists with its schema and version, or runs the upgrader on it, and then
 * hands back a new closed connection. The Execute methods open that connection, run a query,
 * reader or transaction, and close it. The reader methods are the exception: they leave the
 * connection to the returned reader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Configuration;
using Dapper;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Model;


namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// SQLite数据库访问帮助类
    /// </summary>
    internal class SqlLiteHelper
    {
        #region Connection
        /// <summary>
        /// 获取一个本地数据库连接
        /// </summary>
        /// <returns></returns>
        public static SQLiteConnection GetSqLiteConnection()
        {
            //建立一个专用的系统数据库文件
            string databaseFileName = "SystemData.db";

            //SQLite数据库文件所在的目录
            string dbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["EditorSystemDataDB"];

            //全名
            string fullDBFilePath = System.IO.Path.Combine(dbPath, databaseFileName);

            // The setting is appended to the folder path by plain concatenation, not Path.Combine,
            // so it must begin with a directory separator to form a subfolder. A missing setting
            // adds nothing, and the file then sits directly in the application-data folder.
            DirectoryInfo info = new DirectoryInfo(dbPath);

            //如果目录不存在，那么则创建
            if (!info.Exists)
            {
                Directory.CreateDirectory(dbPath);
            }

            //如果文件不存在则创建
            if (!File.Exists(fullDBFilePath))
            {
                // For a new file, the system-data schema script runs on it and the current version
                // is written with the same command, so later calls see an existing file and take
                // the upgrade branch. PrepareCommand opens the temporary connection, and the using
                // closes it.
                using (SQLiteConnection tempConn = new SQLiteConnection("Data Source=" + fullDBFilePath))
                {
                    //创建数据文件
                    SQLiteConnection.CreateFile(fullDBFilePath);

                    //打开临时文件
                    SQLiteCommand tempCommand = new SQLiteCommand();
                    PrepareCommand(tempCommand, tempConn, DBUpgradeHelper.GetSqlForSystemData(), null);
                    tempCommand.ExecuteNonQuery();
                    DBUpgradeHelper.SetVersion(tempCommand, DBUpgradeHelper.SystemDataDbCurrentionVersion);
                    tempCommand.Dispose();
                }
            }
            else
            {
                // For an existing file, the command carries no SQL and only gives the upgrader an
                // open connection to this file. This check and upgrade run on every call, before
                // the returned connection is ever opened.
                using (SQLiteConnection tempConn = new SQLiteConnection("Data Source=" + fullDBFilePath))
                {
                    //打开临时文件
                    SQLiteCommand tempCommand = new SQLiteCommand();
                    PrepareCommand(tempCommand, tempConn, "", null);
                    DBUpgrader.SystemDataDbUpdUpgrade(tempCommand);
                    tempCommand.Dispose();
                }
            }
            // The returned connection is not open; callers open it and must dispose it.
            return new SQLiteConnection("Data Source=" + fullDBFilePath);
        }

        /// <summary>
        /// 获取SQLite连接
        /// </summary>
        /// <param name="searchEngineType"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static SQLiteConnection GetSqLiteConnection(SearchEngineType searchEngineType, long userId)
        {
            //SQLite数据库文件所在的目录
            string dbPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + ConfigurationManager.AppSettings["EditorMaterialDB"];

            //建立一个专用的账户私有数据文件
            string databaseFileName = "";

            //搜索引擎类型  1:百度 2：360搜索 3:搜狗
            if (searchEngineType == SearchEngineType.Baidu)
            {
                // The file name has no extension and includes the engine, so Baidu with account
                // 12345 gives BaiduAccount_12345, and each account of each engine has its own
                // file.
                databaseFileName = "BaiduAccount_" + userId;
            }
            else if (searchEngineType == SearchEngineType.Qihu)
            {
                databaseFileName = "QihuAccount_" + userId;
            }
            else if (searchEngineType == SearchEngineType.Sogou)
            {
                databaseFileName = "SogouAccount_" + userId;
            }

            //全名
            string fullDBFilePath = System.IO.Path.Combine(dbPath, databaseFileName);

            DirectoryInfo info = new DirectoryInfo(dbPath);

            //如果目录不存在，那么则创建
            if (!info.Exists)
            {
                Directory.CreateDirectory(dbPath);
            }

            //如果文件不存在则创建
            if (!File.Exists(fullDBFilePath))
            {
                using (SQLiteConnection tempConn = new SQLiteConnection("Data Source=" + fullDBFilePath))
                {
                    //创建数据文件
                    SQLiteConnection.CreateFile(fullDBFilePath);

                    //打开临时文件
                    SQLiteCommand tempCommand = new SQLiteCommand();
                    // The schema script depends on the engine type, and the version written is the
                    // material-database version, not the system-data one.
                    PrepareCommand(tempCommand, tempConn, DBUpgradeHelper.GetSqlForAccountData(searchEngineType), null);
                    tempCommand.ExecuteNonQuery();
                    DBUpgradeHelper.SetVersion(tempCommand, DBUpgradeHelper.MaterialDbCurrentVersion);
                    tempCommand.Dispose();
                }
            }
            else
            {
                using (SQLiteConnection tempConn = new SQLiteConnection("Data Source=" + fullDBFilePath))
                {
                    //打开临时文件
                    SQLiteCommand tempCommand = new SQLiteCommand();
                    PrepareCommand(tempCommand, tempConn, "", null);
                    // Existing account files go through the material-database upgrader, not the
                    // system-data one.
                    DBUpgrader.MaterialDbUpdUpgrade(tempCommand);
                    tempCommand.Dispose();
                }
            }
            return new SQLiteConnection("Data Source=" + fullDBFilePath);
        }

        #endregion

        /// <summary>
        /// 执行SQL语句，返回DataSet
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="searchEngineType"></param>
        /// <param name="accountId"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(string cmdText, SearchEngineType searchEngineType, long accountId, params SQLiteParameter[] p)
        {
            // The adapter fills the DataSet while the connection is open. The using then closes
            // the connection, and the filled DataSet stays usable without it.
            DataSet ds = new DataSet();
            SQLiteCommand cmd = new SQLiteCommand();
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection(searchEngineType, accountId))
            {
                SqlLiteHelper.PrepareCommand(cmd, conn, cmdText, p);

                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                da.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// 执行sql语句  返回list 可以是本身的结构类型 也可以是dynamic
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cmdText"></param>
        /// <param name="searchEngineType"></param>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static IEnumerable<T> ExecuteList<T>(string cmdText, SearchEngineType searchEngineType, long accountId)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection(searchEngineType, accountId))
            {
                // Dapper's Query buffers its rows by default, so the result is complete before the
                // using disposes the connection. No parameters are passed, so any values must
                // already be in cmdText.
                return conn.Query<T>(cmdText, null);
            }
        }



        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="cmdText"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string cmdText, params SQLiteParameter[] p)
        {
            // This and the other overloads without an engine type work on the system-data file.
            SQLiteCommand cmd = new SQLiteCommand();
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection())
            {
                SqlLiteHelper.PrepareCommand(cmd, conn, cmdText, p);
                int val = cmd.ExecuteNonQuery();
                return val;
            }
        }
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteNonQuery(string cmdText, SearchEngineType searchEngineType, long accountId, params SQLiteParameter[] p)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection(searchEngineType, accountId))
            {
                SqlLiteHelper.PrepareCommand(cmd, conn, cmdText, p);
                int val = cmd.ExecuteNonQuery();
                return val;
            }
        }

        /// <summary>
        /// 执行SQL语句，返回SQLiteDataReader
        /// </summary>
        /// <param name="cmdText">带参数的SQL语句</param>
        /// <param name="p">参数</param>
        /// <returns></returns>
        public static SQLiteDataReader ExecuteReader(string cmdText, params SQLiteParameter[] p)
        {
            // The connection must outlive this call, so it is not in a using.
            // CommandBehavior.CloseConnection ties it to the reader, and the caller must dispose
            // the reader to close it.
            SQLiteCommand cmd = new SQLiteCommand();
            SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection();
            try
            {
                SqlLiteHelper.PrepareCommand(cmd, conn, cmdText, p);
                SQLiteDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return myReader;
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);

                // A failed prepare or execute leaves no reader to close the connection, so it is
                // closed here before rethrowing.
                conn.Close();
                throw;
            }
        }
        /// <summary>
        /// 执行SQL语句，返回SQLiteDataReader
        /// </summary>
        /// <param name="cmdText">带参数SQL语句</param>
        /// <param name="p">参数</param>
        /// <returns></returns>
        public static SQLiteDataReader ExecuteReader(string cmdText, long accountId, params SQLiteParameter[] p)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection();
            try
            {
                SqlLiteHelper.PrepareCommand(cmd, conn, cmdText, p);
                SQLiteDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return myReader;
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);

                conn.Close();
                throw;
            }
        }
        /// <summary>
        /// 执行SQL语句，返回SQLiteDataReader
        /// </summary>
        /// <param name="cmdText">带参数SQL语句</param>
        /// <param name="p">参数</param>
        /// <returns></returns>
        public static SQLiteDataReader ExecuteReader(string cmdText, SearchEngineType searchEngineType, long accountId, params SQLiteParameter[] p)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            // SearchKeywordDal uses this overload; it opens the account file for the given engine
            // and account.
            SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection(searchEngineType, accountId);
            try
            {
                SqlLiteHelper.PrepareCommand(cmd, conn, cmdText, p);
                SQLiteDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return myReader;
            }
            catch (Exception ex)
            {
                DbHelper.DbRecordLog(ex);

                conn.Close();
                throw;
            }
        }

        #region 事物执行

        /// <summary>
        /// 执行SQL语句，事务提交
        /// </summary>
        /// <param name="sqlString">SQL语句</param>
        /// <returns></returns>
        public static void ExecuteSqlTran(string sqlString, SearchEngineType searchEngineType, long userId, params SQLiteParameter[] p)
        {
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection(searchEngineType, userId))
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = conn;
                if (p != null)
                {
                    // Parameters are attached once, before the transaction starts, and apply to
                    // the single statement in sqlString.
                    cmd.Parameters.AddRange(p);
                }

                SQLiteTransaction tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                try
                {
                    cmd.CommandText = sqlString;
                    cmd.ExecuteNonQuery();
                    // Commit runs only after the statement has succeeded.
                    tx.Commit();
                }
                catch (SQLiteException ex)
                {
                    // Only SQLiteException is caught. It is logged, rolled back and then
                    // rethrown, so callers can tell that nothing was stored. Other exceptions
                    // propagate out of the using block.
                    DbHelper.DbRecordLog(ex);

                    tx.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，多条SQL语句事务提交
        /// </summary>
        /// <param name="sqlStringList">SQL语句的列表</param>
        /// <returns></returns>
        public static void ExecuteSqlTran(ArrayList sqlStringList, SearchEngineType searchEngineType, long accountId)
        {
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection(searchEngineType, accountId))
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = conn;
                SQLiteTransaction tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                try
                {
                    // Each entry is turned into text with ToString. Entries whose trimmed length
                    // is 0 or 1, such as "" or ";", are skipped. A SQLiteException on any
                    // statement rolls back all earlier ones in the list.
                    for (int i = 0; i < sqlStringList.Count; i++)
                    {
                        string strsql = sqlStringList[i].ToString();
                        if (strsql.Trim().Length > 1)
                        {
                            cmd.CommandText = strsql;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                }
                catch (SQLiteException ex)
                {
                    DbHelper.DbRecordLog(ex);

                    tx.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，实现数据库事务
        /// </summary>
        /// <param name="listSql">每次处理的sql量</param>
        public static void ExecuteSqlTran(List<SqlPara> listSql, SearchEngineType searchEngineType, long userId)
        {
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection(searchEngineType, userId))
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = conn;
                SQLiteTransaction tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                try
                {
                    foreach (SqlPara sPara in listSql)
                    {
                        // Parameters are cleared before each statement so that one SqlPara's
                        // values never carry into the next, even when names repeat. Sql text whose
                        // trimmed length is 1 or less is skipped, and its parameters are not
                        // added.
                        cmd.Parameters.Clear();
                        string strsql = sPara.Sql;
                        if (strsql.Trim().Length > 1)
                        {
                            cmd.CommandText = strsql;
                            if (sPara.Parameters != null)
                            {
                                cmd.Parameters.AddRange(sPara.Parameters);
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Commit happens only after every statement has run. For SaveSearyKeyword,
                    // this means the day's delete and its inserts are stored together or not at
                    // all.
                    tx.Commit();
                }
                catch (SQLiteException ex)
                {
                    DbHelper.DbRecordLog(ex);

                    tx.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// 执行SQL语句，实现数据库事务
        /// </summary>
        /// <param name="listSql">每次处理的sql量</param>
        public static void ExecuteSqlTran(List<SqlPara> listSql)
        {
            // Same as the account overload above, but on the system-data file.
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection())
            {
                conn.Open();
                SQLiteCommand cmd = new SQLiteCommand();
                cmd.Connection = conn;
                SQLiteTransaction tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                try
                {
                    foreach (SqlPara sPara in listSql)
                    {
                        cmd.Parameters.Clear();
                        string strsql = sPara.Sql;
                        if (strsql.Trim().Length > 1)
                        {
                            cmd.CommandText = strsql;
                            if (sPara.Parameters != null)
                            {
                                cmd.Parameters.AddRange(sPara.Parameters);
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                }
                catch (SQLiteException ex)
                {
                    DbHelper.DbRecordLog(ex);

                    tx.Rollback();
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// 执行SQL语句，返回记录集第一行第一列值
        /// </summary>
        /// <param name="cmdText"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string cmdText, params SQLiteParameter[] p)
        {
            SQLiteCommand cmd = new SQLiteCommand();
            using (SQLiteConnection conn = SqlLiteHelper.GetSqLiteConnection())
            {
                SqlLiteHelper.PrepareCommand(cmd, conn, cmdText, p);
                // Gives the first column of the first row, or null when the query returns no rows.
                object val = cmd.ExecuteScalar();
                return val;
            }
        }


        #region 辅助方法

        /// <summary>
        /// 准备 SQLite 命令
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="conn"></param>
        /// <param name="cmdText"></param>
        /// <param name="p"></param>
        private static void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, string cmdText, params SQLiteParameter[] p)
        {
            // An already open connection is left as it is, so callers that opened their own
            // connection can still use this. The method never closes anything, and clearing the
            // parameters lets one command be reused for a new statement.
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }

            //清除该command的参数集
            cmd.Parameters.Clear();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = CommandType.Text;
            //设置命令执行超时时间
            cmd.CommandTimeout = 30;

            //参数赋值
            if (p != null)
            {
                // p is null when a caller passes null explicitly, as the connection helpers do; an
                // empty params array adds nothing.
                cmd.Parameters.AddRange(p);
            }
        }
        #endregion
    }
}
