/*
 * Buffers log lines per task, keyed by task Id, in LogInfo objects. A background thread then hands
 * them to subscribers on a short cycle and appends them to the task's log file on a longer one.
 * PushLog adds lines. RunLogRefresh registers the task, refreshes its file path and makes sure the
 * loop is running. StopTask flushes what is left and writes an end marker. dicLocker guards the
 * dictionary and fileLocker serializes file writes. The manager is used through its single static
 * Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    /// <summary>
    /// 日志管理类。
    /// </summary>
    /// <remarks>
    /// 接受日志消息后，定时抛出事件通知订阅者，并定时存入任务日志文件中。
    /// </remarks>
    public sealed class LoggingManager
    {
        #region Event
        /// <summary>
        /// Raised on the background refresh thread, or on the thread that calls StopTask, so
        /// handlers that touch UI controls must marshal to the UI thread themselves.
        /// </summary>
        public event Action<AutoBidTask, IEnumerable<string>> LogStringPopRefresh;
        #endregion

        #region Thread
        Common.CustomThread refreshLogThread;

        public void RunLogRefresh(AutoBidTask task)
        {
            lock (dicLocker)
            {
                if (!dicLogInfo.ContainsKey(task.Id))
                {
                    dicLogInfo.Add(
                        task.Id,
                        new LogInfo(task)
                    );
                }
                dicLogInfo[task.Id].RefreshLogFilePath();
            }

            RunRefreshThread();
        }

        void RunRefreshThread()
        {
            // A new loop starts only when none exists or the current one is no longer Processing,
            // so repeated calls share a single running thread.
            if (refreshLogThread == null || refreshLogThread.Status != global::VALNOTRA.Common.CustomThreadStatus.Processing)
                refreshLogThread = Common.CustomThread.Start(
                     "refresh log",
                     () =>
                     {
                         var saveTime = 0;

                         // The loop has no exit condition. It sleeps RefreshLogIntervalTime
                         // seconds per cycle and adds that amount to saveTime. For example, with
                         // refresh 5 and save 30, file writes happen on every sixth cycle. With
                         // refresh 5 and save 12, they happen at 15 seconds, because the counter
                         // resets to zero rather than carrying the extra 3 seconds over.
                         while (true)
                         {
                             System.Threading.Thread.Sleep((Internal.Common.Common.CommonConfigManager.InternalConfig.RefreshLogIntervalTime) * 1000);
                             saveTime += Internal.Common.Common.CommonConfigManager.InternalConfig.RefreshLogIntervalTime;

                             ForeachLogAction(info =>
                                              {
                                                  // PopLog is called only while the event has a
                                                  // subscriber.
                                                  if (LogStringPopRefresh != null)
                                                  {
                                                      var temp = info.PopLog();
                                                      if (temp != null && temp.Any())
                                                          LogStringPopRefresh.Invoke(info.Task, temp);
                                                  }
                                              });

                             if (saveTime >= Internal.Common.Common.CommonConfigManager.InternalConfig.SaveLogIntervalTime)
                             {
                                 saveTime = 0;

                                 ForeachLogAction(info =>
                                                  {
                                                      var temp = info.PopLogToSave();
                                                      if (temp != null && temp.Any())
                                                          AppendLogToFile(info, temp);
                                                  });
                             }
                         }
                     },
                     r => { });
        }

        /// <summary>
        /// Takes the count under the lock, then fetches each entry under its own short lock, so the
        /// action runs without holding dicLocker. Entries added during the pass are picked up next
        /// cycle. Indexes stay valid because the code here never removes an entry.
        /// </summary>
        void ForeachLogAction(Action<LogInfo> action)
        {
            var taskCount = 0;
            lock (dicLocker)
                taskCount = dicLogInfo.Count;

            if (taskCount > 0)
            {
                for (int index = 0; index < taskCount; index++)
                {
                    LogInfo info = null;

                    lock (dicLocker)
                        info = dicLogInfo.Values.ElementAt(index);

                    action(info);
                }
            }
        }
        #endregion

        #region 开放的public方法
        public void PushLog(AutoBidTask task, string log)
        {
            lock (dicLocker)
            {
                // The first log line from an unseen task creates its buffer.
                if (!dicLogInfo.ContainsKey(task.Id))
                {
                    dicLogInfo.Add(
                        task.Id,
                        new LogInfo(task)
                    );
                }
                dicLogInfo[task.Id].AddLog(log);
            }
        }

        /// <summary>
        /// Failures are written to the default logger and not rethrown, so a bad path does not stop
        /// the refresh loop. FileMode.Append creates the file if it does not exist.
        /// </summary>
        void AppendLogToFile(LogInfo info, IEnumerable<string> logs)
        {
            try
            {
                lock (fileLocker)
                {
                    using (var fs = new FileStream(info.LogFilePath, FileMode.Append))
                    using (var sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                    {
                        // The trailing newline makes the next append start on a fresh line. For
                        // example, ["a","b"] is written as "a", newline, "b", newline.
                        var content = string.Join(Environment.NewLine, logs.ToArray()) + Environment.NewLine;
                        sw.Write(content);
                    }
                }
            }
            catch (Exception ee)
            {
                Common.LogHandlerService.DefaultLogger.WriteLog(ee);
            }
        }

        /// <summary>
        /// 关闭竞价任务 1.推送剩余日志，2.把日志队列写入文件中并记录结束。
        /// </summary>
        /// <param name="task"></param>
        public void StopTask(AutoBidTask task)
        {
            LogInfo info = null;
            lock (dicLocker)
            {
                if (dicLogInfo.ContainsKey(task.Id))
                {
                    info = dicLogInfo[task.Id];
                }
            }

            // A task with no entry is ignored. The entry stays in the dictionary after stopping.
            if (info != null)
            {
                //清空剩余日志并归档
                var remainingLog = info.PopLog();
                if (remainingLog != null && remainingLog.Any() && LogStringPopRefresh != null)
                    LogStringPopRefresh.Invoke(task, remainingLog);

                remainingLog = info.PopLogToSave();
                if (remainingLog != null && remainingLog.Any())
                    AppendLogToFile(info, remainingLog);

                // Each element is joined with a newline, so the NewLine elements produce blank
                // lines around the end message.
                AppendLogToFile(info, new string[]{
                    Environment.NewLine,
                    string.Format("[{0}]竞价任务 {1} 结束。", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), task.Name),
                    Environment.NewLine, 
                    Environment.NewLine
                });
            }
        }

        public string GetTaskAutoBidLogFolder(AutoBidTask task)
        {
            string path;

            lock (dicLocker)
            {
                if (!dicLogInfo.ContainsKey(task.Id))
                {
                    dicLogInfo.Add(
                        task.Id,
                        new LogInfo(task)
                    );
                }

                var info = dicLogInfo[task.Id];
                // Refreshes the folder path under the same lock, so a caller can get the folder
                // before any log has been pushed.
                info.RefreshLogFolderPath();
                path = info.LogFolderPath;
            }

            return path;
        }
        #endregion

        readonly object dicLocker = new object();
        Dictionary<int, LogInfo> dicLogInfo = new Dictionary<int, LogInfo>();
        static readonly LoggingManager _instance = new LoggingManager();
        public static LoggingManager Instance
        {
            get
            {
                lock (typeof(LoggingManager))
                {
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Serializes appends coming from the refresh thread and from StopTask callers.
        /// </summary>
        object fileLocker = new object();
    }
}
