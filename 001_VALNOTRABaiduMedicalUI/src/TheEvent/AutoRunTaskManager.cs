/*
 * Polls the cached auto-bid tasks on one background thread and raises RunTaskBySchedule for
 * stopped tasks whose schedule is enabled and due. Period tasks fire inside their start/end window
 * once the last run's end time plus the interval has passed. Circle tasks fire up to CycleTimes
 * times, counted per task id in a dictionary guarded by dicLocker. Reset clears that count so the
 * cycles can start over. Handlers run synchronously on the polling thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
    public static class AutoRunTaskManager
    {
        /// <summary>
        /// Raised once per due task per pass; with no subscriber, Period tasks are skipped but
        /// Circle counts still advance.
        /// </summary>
        public static event Action<AutoBidTask> RunTaskBySchedule;

        private static CustomThread autoRunThread;

        public static void RunAutoTask()
        {
            // A call while the thread is Started returns without starting a second loop; otherwise
            // a new thread replaces the field.
            if (!(autoRunThread == null) && autoRunThread.Status == CustomThreadStatus.Started)
            {
                return;
            }
            autoRunThread = CustomThread.Start("auto run task", delegate ()
            {
                for (; ; )
                {
                    // Sleeps before each pass, so the first check comes one minute after start and
                    // a task fires at most once per pass.
                    Thread.Sleep(60000);
                    var list = GetCurrentTasks();
                    foreach (AutoBidTask autoBidTask in list)
                    {
                        if (autoBidTask.TaskStatus == TaskStatus.Stop && autoBidTask.IsAutoBidScheduleEnabled)
                        {
                            if (autoBidTask.TaskScheduleType == TaskScheduleType.Period)
                            {
                                // Comparisons are strict: with Summary.EndTime 10:00 and
                                // IntervalMinuteTime 30, the task fires only on a pass after
                                // 10:30. A null Summary means no previous run, so only the window
                                // applies.
                                if (DateTime.Now > autoBidTask.ScheduleStartTime && DateTime.Now < autoBidTask.ScheduleEndTime && (autoBidTask.Summary == null || DateTime.Now > autoBidTask.Summary.EndTime.AddMinutes((double)autoBidTask.IntervalMinuteTime)) && RunTaskBySchedule != null)
                                {
                                    RunTaskBySchedule(autoBidTask);
                                }
                            }
                            else if (autoBidTask.TaskScheduleType == TaskScheduleType.Circle)
                            {
                                lock (dicLocker)
                                {
                                    if (dicRunCounter.ContainsKey(autoBidTask.Id))
                                    {
                                        // A negative count, or one that has reached CycleTimes,
                                        // stops further runs until Reset removes the entry.
                                        if (dicRunCounter[autoBidTask.Id] < 0 || dicRunCounter[autoBidTask.Id] >= autoBidTask.CycleTimes)
                                        {
                                            continue;
                                        }
                                        if (autoBidTask.Summary != null && DateTime.Now <= autoBidTask.Summary.EndTime.AddMinutes((double)autoBidTask.IntervalMinuteTime))
                                        {
                                            continue;
                                        }
                                        if (RunTaskBySchedule != null)
                                        {
                                            RunTaskBySchedule(autoBidTask);
                                        }
                                        Dictionary<int, int> dictionary = dicRunCounter;
                                        int id = autoBidTask.Id;
                                        dictionary[id]++;
                                    }
                                    else if (autoBidTask.CycleTimes > 0)
                                    {
                                        // The first sighting fires at once without checking the
                                        // interval and leaves the count at 1. With CycleTimes 3,
                                        // later passes fire at counts 1 and 2 and skip at 3.
                                        dicRunCounter.Add(autoBidTask.Id, 0);
                                        if (RunTaskBySchedule != null)
                                        {
                                            RunTaskBySchedule(autoBidTask);
                                        }
                                        dicRunCounter[autoBidTask.Id] = 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }, delegate (CustomThreadResult arg)
            {
            });
        }

        private static List<AutoBidTask> GetCurrentTasks()
        {
            return AutoBidTaskCacheManager.GetTask();
        }

        public static void Reset(int taskId)
        {
            // Removing the entry makes the next pass treat the task as new, so it fires at once if
            // CycleTimes is above zero.
            lock (dicLocker)
            {
                if (dicRunCounter.ContainsKey(taskId))
                {
                    dicRunCounter.Remove(taskId);
                }
            }
        }

        private static readonly object dicLocker = new object();

        private static Dictionary<int, int> dicRunCounter = new Dictionary<int, int>();
    }
}
