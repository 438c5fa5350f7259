/*
 * Starts, validates, cancels and finishes automatic bidding runs for a task, and keeps the word
 * grid, task tree and progress listeners in step with them. RunAutoBid marks the task in the
 * shared AutoBidPool.DicTaskStatus map, sorts its keywords into banned, biddable and still-ranking
 * groups, validates the settings, makes sure a login cookie exists, resets keyword statuses and
 * hands the biddable words to AutoBidPool.Start. A run ends through CancelAutoBid (manual stop) or
 * AutoBidPool_PlanCompleted (normal end). Both end the task and save keywords, per-word logs and
 * the summary through TaskBll before refreshing the screen. The AutoBidPool_* handlers push
 * grid-row and progress updates onto the UI thread through CommonCenter.RunInvokeAction, and only
 * when the affected task is CurrentTask. The rest drives the word grid's context menu,
 * double-click and browser-locate actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using VALNOTRA.AutoBid.Engine;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI.Forms;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.Common;
using VALNOTRA.Excel;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    public partial class AutoBidControl : XtraUserControl
    {
        /// <summary>
        /// 调度任务以及人工启动任务运行状态改变时触发
        /// </summary>
        public event Action<AutoBidTask> AutoBidTaskStatusChanged;

        /// <summary>
        /// 任务进度变化时触发
        /// </summary>
        public event Action<AutoBidTask, int, int> TaskProgressChanged;

        /// <summary>
        /// 根据调度任务启动竞价时使用
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public bool RunAutoBidBySchedule(VALNOTRAAccountData account, AutoBidTask task)
        {
            var words =
                AutoBidWordCacheManager.GetTaskWords(task.Id); //不使用界面上的缓存，因为此方法已经在子线程上运行
            // Passing isBySchedule as true means check failures are only logged, not shown in
            // message boxes, and the cookie check runs directly on the calling thread.
            return RunAutoBid(account, task, words, true);
        }

        public bool RunAutoBid()
        {
            // A manual start uses the control's current account, current task and the grid's
            // wordSource list; isBySchedule stays false, so check failures also pop up message
            // boxes.
            return RunAutoBid(CurrentAccount, CurrentTask, wordSource);
        }

        /// <summary>
        /// 启动竞价
        /// </summary>
        /// <returns>启动竞价任务的结果</returns>
        public bool RunAutoBid(VALNOTRAAccountData account, AutoBidTask task, List<AutoBidKeyword> words, bool isBySchedule = false)
        {
            //检查任务状态
            bool isRunning;
            // The task id is flagged true in the shared status map under its lock before any
            // validation, whether or not the id was already present.
            lock (AutoBidPool.DicTaskStatus)
            {
                isRunning = false;
                if (!AutoBidPool.DicTaskStatus.TryGetValue(task.Id, out isRunning))
                {
                    AutoBidPool.DicTaskStatus.Add(task.Id, true);
                }
                else
                {
                    AutoBidPool.DicTaskStatus[task.Id] = true;
                }
            }

            // A null or empty word list ends the start with false, without writing a log line or
            // showing a message.
            if ((words == null) || (!words.Any()))
            {
                return false;
            }

            var bannedWords = new List<AutoBidKeyword>(); // 计算后的禁止词

            var unbannedWords = new List<AutoBidKeyword>(); // 可参与竞价的关键词

            var rankingWords = new List<AutoBidKeyword>(); // 正在获取排名的关键词

            // A word whose status is 流量来源获取中 goes to rankingWords whatever its IsBanned flag;
            // every other word goes to bannedWords or unbannedWords by IsBanned. For example, one
            // ranking word, one banned word and one ordinary word put one word into each list.
            words.ForEach(
                w =>
                {
                    if (w.BidData.Status != AutoBidKeywordStatus.流量来源获取中)
                    {
                        if (w.IsBanned)
                        {
                            bannedWords.Add(w);
                        }
                        else
                        {
                            unbannedWords.Add(w);
                        }
                    }
                    else
                    {
                        rankingWords.Add(w);
                    }
                });

            // The task log is cleared before the checks, so a failed check leaves its message as
            // the only entry.
            ClearLog(task);
            string msg;
            // Only unbannedWords is checked as the bidding set; the banned and ranking lists are
            // passed so the error text can explain why no words were left.
            if (!CheckTaskBeforeRunning(account, task, unbannedWords, bannedWords, rankingWords,
                    !isBySchedule, out msg))
            {
                AppendLog(task, new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "任务竞价检查失败：" + msg });
                return false;
            }

            // b is assigned inside the lambda on the manual path and read after RunAction returns;
            // a false result stops the start with a log entry.
            var b = false;
            if (isBySchedule)
            {
                b = CookieManager.EnsureCookie(account, this);
            }
            else
            {
                AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "同步关键词数据...";
                AsyncMaskRunner.TaskRunnerInstance.RunAction(() => { b = CookieManager.EnsureCookie(account, this); }); //查看是否已登录
            }
            if (!b)
            {
                AppendLog(task, new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 没有有效账户登录，竞价结束。" });
                return false;
            }

            // Banned words get a position lookup only when there are any and both the
            // forbidden-word filter and its rank display are enabled on the task.
            if ((bannedWords.Any()) && task.IsForbidKeywordFilterEnabled && task.IsShowForbidKeywordRank)
            {
                GetPosition(task, bannedWords, task.BidDevice, false);
            }
            // ****在这以前不要改变关键词的状态，在这以后设置关键词的状态****


            unbannedWords.ForEach(w => w.BidData.Status = AutoBidKeywordStatus.初始状态); //无关键词状态时
            // The cached list is reset too, except words still fetching traffic sources, so the
            // cache and unbannedWords both show the initial state when the run begins; on a
            // scheduled run the words already came from this cache.
            var samEntity = AutoBidWordCacheManager.GetTaskWords(task.Id);
            samEntity.ForEach(w =>
            {
                if (w.BidData.Status != AutoBidKeywordStatus.流量来源获取中)
                {
                    w.BidData.Status = AutoBidKeywordStatus.初始状态; //无关键词状态时
                }
            });
            // The task is put into its running state with the biddable words before the pool
            // starts, and the start is logged.
            task.StartAutoBid(unbannedWords);
            AppendLog(task, new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 开始竞价..." });

            // The callback given to the pool syncs the biddable keywords to the server with the
            // account's cookie, then sets Summary.StartTime.
            AutoBidPool.Start(task, unbannedWords, account,
                () =>
                {
                    var cookie = CookieManager.GetCookie(account.ID);
                    AppendLog(task, new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 正在更新关键词数据..." });
                    TaskBll.Instance.SyncAutoBidInfo(account, task, unbannedWords,
                        cookie.Cookie); //竞价开始要更新一下关键词到服务器，竞价任务状态改变了
                    task.Summary.StartTime = DateTime.Now; //开始时间使用竞价开始的时间
                });
            LoggingManager.Instance.RunLogRefresh(task);

            // The grid and status views are refreshed on the UI thread, and only when the started
            // task is the one on screen.
            CommonCenter.RunInvokeAction(() =>
            {
                if (task.Id == CurrentTask.Id)
                {
                    gridViewWords.RefreshData();
                    OnTaskStatusChanged(task);
                }
            }, this);
            return true;
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure sets errorMsg, optionally shows
        /// it, and returns false. Accounts with IsSpecifiedDomains need a non-empty
        /// UserSettingDomain; other accounts need a non-empty Hospital.
        /// </summary>
        private bool CheckTaskBeforeRunning(VALNOTRAAccountData account, AutoBidTask task,
            List<AutoBidKeyword> words,
            List<AutoBidKeyword> banedWords, List<AutoBidKeyword> rankingWords, bool isShowMessage, out string errorMsg)
        {
            errorMsg = string.Empty;
            if ((!account.IsSpecifiedDomains &&
                 (account.Hospital == null || account.Hospital.Length == 0)) ||
                (account.IsSpecifiedDomains &&
                 (account.UserSettingDomain == null || account.UserSettingDomain.Length == 0)))
            {
                errorMsg = "账户主域名缺失无法竞价，重新添加账户或手动设置主域名。";
                if (isShowMessage)
                {
                    ShowRunTaskErrorMessage(errorMsg);
                }
                return false;
            }

            // The target-position and bid-limit checks apply only to PC tasks; other devices skip
            // straight to the word check.
            if (task.BidDevice == BidDevice.电脑)
            {
                if (task.LeftDesiredPosition <= 0)
                {
                    errorMsg = "请设置PC竞价目标排名。";
                    if (isShowMessage)
                    {
                        ShowRunTaskErrorMessage(errorMsg);
                    }
                    return false;
                }
                // Both bounds are inclusive: a LeftMaxBid equal to DefaultMinBidLimit or
                // DefaultMaxBidLimit passes, while one just outside either limit fails.
                if ((task.LeftDesiredPosition > 0 &&
                     task.LeftMaxBid < CommonConfigManager.InternalConfig.DefaultMinBidLimit) ||
                    (task.LeftDesiredPosition > 0 &&
                     task.LeftMaxBid > CommonConfigManager.InternalConfig.DefaultMaxBidLimit))
                {
                    errorMsg = string.Format("目标排名的最高限价超出限制范围。({0:F1}~{1:F1})",
                        CommonConfigManager.InternalConfig.DefaultMinBidLimit,
                        CommonConfigManager.InternalConfig.DefaultMaxBidLimit);
                    if (isShowMessage)
                    {
                        ShowRunTaskErrorMessage(errorMsg);
                    }
                    return false;
                }
                // For example, with the minimum price enabled at 2.0 and LeftMaxBid 1.5, the start
                // fails here, because the ceiling would sit below the floor.
                if (task.IsMinPriceEnable && task.LeftDesiredPosition > 0 &&
                    task.LeftMaxBid < task.MinPrice)
                {
                    errorMsg =
                        string.Format("该任务启用了最低限价{0:F1}，目标排名的最高限价不能低于此价格。（请修改最高限价或在常用设置中修改最低限价）",
                            task.MinPrice);
                    if (isShowMessage)
                    {
                        ShowRunTaskErrorMessage(errorMsg);
                    }
                    return false;
                }
            }
            // The error text grows with each reason that applies; with both banned and ranking
            // words present, both suffixes are appended.
            if ((words == null) || (!words.Any()))
            {
                errorMsg = "没有有效竞价词，无法竞价，请添加竞价词。";
                if (banedWords.Any())
                {
                    errorMsg += "禁止词不参与竞价。";
                }
                if (rankingWords.Any())
                {
                    errorMsg += "正在获取排名的关键词不能参与竞价。";
                }
                if (isShowMessage)
                {
                    ShowRunTaskErrorMessage(errorMsg);
                }
                return false;
            }
            // A task already in 运行中 cannot be started again, even though its status-map flag was
            // already set to true.
            if (task.TaskStatus == TaskStatus.运行中)
            {
                errorMsg = "该任务正在运行。";
                if (isShowMessage)
                {
                    ShowRunTaskErrorMessage(errorMsg);
                }
                return false;
            }
            //检查任务运行数量
            var tasks = GetTasksFromTaskTree();
            // The limit counts running tasks in the task tree, this one excluded, and rejects at
            // equality: with MaxRunningTaskCount 3 and three tasks running, a fourth start fails.
            int alreadyRunningCount = tasks.Where(t => t.TaskStatus == TaskStatus.运行中).Count();
            if (alreadyRunningCount >= CommonConfigManager.InternalConfig.MaxRunningTaskCount)
            {
                errorMsg = string.Format("为保证您的竞价质量，最多同时运行{0}个任务，您已经达到运行上限。",
                    CommonConfigManager.InternalConfig.MaxRunningTaskCount);
                if (isShowMessage)
                {
                    ShowRunTaskErrorMessage(errorMsg);
                }
                return false;
            }

            return true;
        }

        private void ShowRunTaskErrorMessage(string text)
        {
            // Shows a modal error box owned by the main form, so scheduled starts call it only
            // through the isShowMessage guard.
            XtraMessageBox.Show(CommonCenter.AppMainForm, text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        /// <summary>
        /// 关闭竞价
        /// </summary>
        /// <returns></returns>
        public bool CancelAutoBid(AutoBidTask task)
        {
            // Wraps one task in an array so a single cancel follows the same path as a batch
            // cancel.
            return CancelAutoBid(new[] { task });
        }

        /// <summary>
        /// 任务数据接口,取消竞价
        /// </summary>
        /// <param name="tasks">提交关闭的任务</param>
        /// <returns>返回关闭竞价任务是否成功</returns>
        public bool CancelAutoBid(IEnumerable<AutoBidTask> tasks)
        {
            // The tasks are processed one after another inside AsyncRunner's progress display. For
            // each one, the status flag is cleared, the pool run is quit and the task ended before
            // its keywords, logs and summary are saved.
            AsyncRunner.Run(CommonCenter.AppMainForm, "cancel task", "正在取消竞价任务...",
                () =>
                {
                    foreach (var task in tasks)
                    {
                        var isRunning = false;
                        if (!AutoBidPool.DicTaskStatus.TryGetValue(task.Id, out isRunning))
                        {
                            AutoBidPool.DicTaskStatus.Add(task.Id, false);
                        }
                        else
                        {
                            AutoBidPool.DicTaskStatus[task.Id] = false;
                        }
                        AutoBidPool.QuitBid(task);
                        task.EndAutoBid();
                        // Keywords are read from the cache by task id rather than from the grid,
                        // so tasks not on screen are saved with their current bid data.
                        var words = AutoBidWordCacheManager.GetTaskWords(task.Id);
                        TaskBll.Instance.UpdateKeywords(task.AccountId, task.Id, words);
                        //向服务器保存竞价词日志.lastLogs/.logs
                        var itemDetailLogs = new List<AutoBidLog>();
                        // For each word, lastLogs is added before logs, and a null list is
                        // skipped, so a word without logs adds nothing.
                        foreach (var word in words)
                        {
                            if (word.BidData.lastLogs != null)
                            {
                                itemDetailLogs.AddRange(word.BidData.lastLogs);
                            }

                            if (word.BidData.logs != null)
                            {
                                itemDetailLogs.AddRange(word.BidData.logs);
                            }
                        }
                        TaskBll.Instance.SaveAutoBidLog(task.AccountId, task.Id, itemDetailLogs);
                        LoggingManager.Instance.StopTask(task);
                        TaskBll.Instance.SaveAutoBidSummary(task.AccountId, task.Id,
                            new[] { task.Summary }); //保存统计信息到服务器
                        AppendLog(task, new[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 竞价任务被手动停止" });
                    }
                }, false);
            //重新刷新界面
            var currentTask = CurrentTask;
            // The on-screen task is refreshed only when it is among the cancelled tasks, matched
            // by both AccountId and Id; the method returns true in every case.
            if (tasks.Any(t => t.AccountId == currentTask.AccountId && t.Id == currentTask.Id))
            {
                OnTaskStatusChanged(currentTask);
            }

            return true;
        }


        #region AutoBidTaskStatusChanged

        /// <summary>
        /// External subscribers are notified first, then the task tree, adding tree, word view and
        /// progress display are refreshed for the same task.
        /// </summary>
        private void OnTaskStatusChanged(AutoBidTask currentTask)
        {
            if (AutoBidTaskStatusChanged != null)
            {
                AutoBidTaskStatusChanged(currentTask);
            }
            RefreshTaskTreeControl(currentTask);
            RefreshAddingTreeControl(currentTask);
            RefreshAutoBidWordControl(currentTask);
            RefreshTaskProgressControl(currentTask);
        }

        #endregion

        #region //AutoBidPool
        /// <summary>
        /// Same persistence sequence as a manual cancel, minus the status map and QuitBid. If the finished task is not on screen, only the task tree is
        /// refreshed.
        /// </summary>
        private void AutoBidPool_PlanCompleted(AutoBidTask plan)
        {
            // The task is ended first, then its cached keywords, collected word logs and summary
            // are saved in turn.
            plan.EndAutoBid();
            var samEntity = AutoBidWordCacheManager.GetTaskWords(plan.Id);
            TaskBll.Instance.UpdateKeywords(plan.AccountId, plan.Id, samEntity);
            //向服务器保存竞价词日志.lastLogs/.logs
            var itemDetailLogs = new List<AutoBidLog>();
            foreach (var word in samEntity)
            {
                if (word.BidData.lastLogs != null)
                {
                    itemDetailLogs.AddRange(word.BidData.lastLogs);
                }

                if (word.BidData.logs != null)
                {
                    itemDetailLogs.AddRange(word.BidData.logs);
                }
            }
            TaskBll.Instance.SaveAutoBidLog(plan.AccountId, plan.Id, itemDetailLogs);
            LoggingManager.Instance.StopTask(plan);
            TaskBll.Instance.SaveAutoBidSummary(plan.AccountId, plan.Id, new[] { plan.Summary }); //保存统计信息到服务器
            // When the finished task is on screen, the grid data and every status view are
            // refreshed; otherwise only the task tree is refreshed.
            CommonCenter.RunInvokeAction(() =>
            {
                if (plan.Id == CurrentTask.Id)
                {
                    gridViewWords.RefreshData();
                    OnTaskStatusChanged(plan);
                }
                else
                {
                    RefreshTaskTree();
                }
            }, this);
            // A tray-style notice with the time and task name is shown whether or not the task is
            // on screen.
            Notifier.Show(CommonCenter.AppMainForm, "系统提示",
                string.Format("[{0}] 任务【{1}】竞价结束。{2}", DateTime.Now.ToString("HH:mm:ss"), plan.Name,
                    Environment.NewLine), Properties.Resources.Info_16);
        }

        private void AutoBidPool_PlanCaneled(AutoBidTask plan)
        {
            // Only CancelAutoBid quits a run, and it has saved the keywords, logs and summary.
        }

        private void AutoBidPool_PlanLog(AutoBidTask plan, string logMsg)
        {
            // Pool log messages are forwarded to the logging manager for this task and are not
            // written to the grid.
            LoggingManager.Instance.PushLog(plan, logMsg);
        }

        private void AutoBidPool_WordChange(AutoBidTask plan, AutoBidKeyword word)
        {
            // Per-change row refreshes are skipped entirely when IsShowPriceChangeOnGrid is off;
            // completion events still refresh rows.
            if (!CommonConfigManager.InternalConfig.IsShowPriceChangeOnGrid)
            {
                return;
            }
            if (plan.Id == CurrentTask.Id)
            {
                CommonCenter.RunInvokeAction(() =>
                {
                    // The grid row is found through the word's index in wordSource, and the
                    // rowHandle >= 0 check skips words the grid cannot map to a row.
                    var rowHandle = gridViewWords.GetRowHandle(wordSource.IndexOf(word));
                    if (rowHandle >= 0)
                    {
                        gridViewWords.RefreshRow(rowHandle);
                    }
                }, this);
            }
        }

        /// <summary>
        /// Unlike a price change, a finished word always refreshes its row and also the progress
        /// display, when its task is on screen.
        /// </summary>
        private void AutoBidPool_WordCompleted(AutoBidTask plan, AutoBidKeyword word)
        {
            if (plan.Id == CurrentTask.Id)
            {
                CommonCenter.RunInvokeAction(() =>
                {
                    var rowHandle = gridViewWords.GetRowHandle(wordSource.IndexOf(word));
                    if (rowHandle >= 0)
                    {
                        gridViewWords.RefreshRow(rowHandle);
                    }
                    RefreshTaskProgressControl(plan);
                }, this);
            }
        }

        #endregion

        #region TaskProgressChanged

        /// <summary>
        /// Nothing is computed unless there are subscribers. The summary is refreshed before its
        /// totals are read, and a null task or summary reports 0 of 0.
        /// </summary>
        private void RefreshTaskProgressControl(AutoBidTask currentTask)
        {
            if (TaskProgressChanged != null)
            {
                if (currentTask != null && currentTask.Summary != null)
                {
                    currentTask.Summary.RefreshSummaryBase(true);
                    TaskProgressChanged(currentTask, currentTask.Summary.WordTotalCount,
                        currentTask.Summary.WordCompletedCount);
                }
                else
                {
                    TaskProgressChanged(currentTask, 0, 0);
                }
            }
        }

        #endregion
        
        /// <summary>
        /// 在浏览器中定位关键词
        /// </summary>
        private void barButtonGridLocateWeb_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The lookup needs a current word and a valid login; with either missing, the click
            // does nothing.
            var word = CurrentWord;
            if (word != null)
            {
               bool isOk= CookieManager.EnsureCookie(CurrentAccount);
               if (isOk)
               {
                   var cookie = CookieManager.GetCookie(CurrentAccount.ID);
                   // The dialog receives the keyword text and the account's cookie string and is
                   // disposed when it closes.
                   using (var dlg = new LocateWordForm(word.Keyword, cookie.Cookie))
                   {
                       dlg.ShowDialog();
                   }
               }
            }
        }
        
        private void barButtonGridLivePosition_ItemClick(object sender, ItemClickEventArgs e)
        {
           var word= CurrentWord;
           OpenLivePosition(word);
        }

        private void gridViewWords_DoubleClick(object sender, EventArgs e)
        {
            // The mouse position is converted to grid coordinates so the hit test can tell whether
            // a row was double-clicked.
            var view = (GridView)sender;
            var point = view.GridControl.PointToClient(Control.MousePosition);
            var info = view.CalcHitInfo(point);
            if (info == null)
            {
                return;
            }
            if (info.InRow || info.InRowCell)
            {
                // A double-click on a row opens the live position dialog for its word; clicks on
                // headers or empty space are ignored.
                var word = gridViewWords.GetRow(info.RowHandle) as AutoBidKeyword;
                if (word != null)
                {
                    OpenLivePosition(word);
                }
            }
        }


        private void OpenLivePosition(AutoBidKeyword word)
        {
            using (var dlg = new LivePositionForm(CurrentAccount, CurrentTask, word))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Menu item states are recomputed before the popup opens, so they match the current
        /// selection.
        /// </summary>
        private void OpenGridContexMenu()
        {
            RefreshGridContextMenuStatus();
            popupMenuGrid.ShowPopup(Control.MousePosition);
        }

        private void RefreshGridContextMenuStatus()
        {
            var selectedRows = GetSelectedWords();
            var selectedCount = selectedRows == null ? 0 : selectedRows.Count();
            bool isTaskReady = CurrentTask.TaskStatus == TaskStatus.就绪;
            // isAllStatus0 is true when nothing is selected or when any selected word has a
            // 流量来源获取成功 or 流量来源获取失败 status. For example, two selected words with one 获取成功 make it
            // true, which disables position, price, match-type, pause and replace-word actions
            // while copy and export stay enabled.
            var isAllStatus0 =
                (selectedCount == 0) ||
                selectedRows.Any(w => w.BidData.Status == AutoBidKeywordStatus.流量来源获取成功 || w.BidData.Status == AutoBidKeywordStatus.流量来源获取失败);

            // Removing words, bidding a selection and editing factors also need the task to be in
            // 就绪 state.
            barButtonGridRemoveSelection.Enabled = (selectedCount > 0) && isTaskReady;
            barButtonGridCopySelection.Enabled = selectedCount > 0;
            barButtonGridExportSelection.Enabled = selectedCount > 0;
            barButtonGridAutoBidSelection.Enabled = (selectedCount > 0) && isTaskReady;
            barButtonGridGetPosition.Enabled = selectedCount > 0 && !isAllStatus0;
            // Live position, browser locate, factor edit and replace word each need exactly one
            // selected row.
            barButtonGridLivePosition.Enabled = selectedCount == 1;
            barButtonGridLocateWeb.Enabled = selectedCount == 1;
            // Restoring the old price also needs at least one selected word with a PcOriginalPrice
            // above zero.
            barButtonGridSetOldPrice.Enabled = selectedCount > 0 && selectedRows.Any(w => w.PcOriginalPrice > 0) && !isAllStatus0;
            barButtonGridEditPrice.Enabled = selectedCount > 0 && !isAllStatus0;
            barButtonGridEditFactor.Enabled = selectedCount == 1 && isTaskReady;
            barSubGridEditMatchType.Enabled = selectedCount > 0 && !isAllStatus0;
            barSubGridEditPause.Enabled = selectedCount > 0 && !isAllStatus0;
            barButtonGridSetReplaceWord.Enabled = selectedCount == 1 && !isAllStatus0;
        }
    }
}
