/*
 * Buffers the log lines of one bid task and sets the folder and file where they are written.
 * AddLog queues lines, PopLog returns everything queued since the last pop and copies it into a
 * second buffer, and PopLogToSave drains that buffer. One static lock guards both buffers across
 * all instances. LogFolderPath and LogFilePath stay null until one of the refresh methods runs.
 */
using System;
using System.Collections.Generic;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Internal.Common;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    public sealed class LogInfo
    {
        static readonly object logLocker = new object();

        public LogInfo(AutoBidTask task)
        {
            this.Task = task;
        }

        public AutoBidTask Task
        {
            get;
            private set;
        }


        #region 日志
        List<string> _logs = new List<string>();
        List<string> _saveLogs = new List<string>();

        public string LogFilePath
        {
            get;
            private set;
        }

        public string LogFolderPath { get; private set; }

        /// <summary>
        /// Creates each level of &lt;base directory&gt;/backup/bidlog/&lt;AccountId&gt;/&lt;task
        /// Id&gt; in turn, so every account and task gets its own folder; Task must not be null.
        /// </summary>
        public void RefreshLogFolderPath()
        {
            string logFolderPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "backup/bidlog");
            CommonCenter.EnsureDirectory(logFolderPath);
            logFolderPath = System.IO.Path.Combine(logFolderPath, this.Task.AccountId.ToString());
            CommonCenter.EnsureDirectory(logFolderPath);
            logFolderPath = System.IO.Path.Combine(logFolderPath, this.Task.Id.ToString());
            CommonCenter.EnsureDirectory(logFolderPath);
            this.LogFolderPath = logFolderPath;
        }


        public void RefreshLogFilePath()
        {
            this.RefreshLogFolderPath();
            // Each call starts a new file named from the current time to the second, so two calls
            // within the same second yield the same path.
            this.LogFilePath = System.IO.Path.Combine(this.LogFolderPath, string.Format("竞价日志_{0}.log", DateTime.Now.ToString("yyyyMMdd_HHmmss")));
            CommonCenter.EnsureFile(this.LogFilePath);
        }

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="text">要添加的日志</param>
        public void AddLog(string text)
        {
            lock (logLocker)
            {
                _logs.Add(text);
            }
        }

        /// <summary>
        /// 弹出日志，并将日志取出后清空
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> PopLog()
        {
            lock (logLocker)
            {
                lock (logLocker)
                {
                    _saveLogs.AddRange(_logs);
                    // The filled list itself is handed out and replaced rather than copied and
                    // cleared, so the caller owns it and later AddLog calls cannot change it.
                    var result = _logs;
                    _logs = new List<string>();
                    return result;
                }
            }
        }

        /// <summary>
        /// 弹出未保存的日志
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> PopLogToSave()
        {
            lock (logLocker)
            {
                var result = _saveLogs;
                _saveLogs = new List<string>();
                return result;
            }
        }
        #endregion
    }
}
