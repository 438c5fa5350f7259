/*
 * Handles the toolbar commands for an auto-bid task's keyword grid: bulk selection, export of the
 * visible columns to Excel, column visibility, fetching PC or mobile ranking, keyword sync and a
 * log panel for each task. Ranking requests go to GettingPositionManager. Per-chunk results are
 * saved through TaskBll, and the grid is refreshed only when a result belongs to CurrentTask. Logs
 * are kept in dicTaskLogs for each task under logLocker and capped at LogControlCapacity lines.
 * Only CurrentTask's list is shown in memoEditLog. Grid state lives in gridViewWords, and changed
 * keyword objects are redrawn with RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Baidu.Medical.UI.Properties;
using DevExpress.XtraGrid.Columns;
using VALNOTRA.Excel;
using System.IO;
using DevExpress.XtraBars;
using System.ServiceModel;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using DevExpress.XtraGrid;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Baidu.Medical.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Blending;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Base.Handler;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    public partial class AutoBidControl : XtraUserControl
    {
        #region 全选操作
        /// <summary>
        /// Shared ItemClick handler for every selection menu button; it compares e.Item against
        /// each known button in turn. The branches other than all, none and invert replace the
        /// current selection with the rows matching one predicate.
        /// </summary>
        private void SelectItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item == barButtonSelectAll)
            {
                gridViewWords.SelectAll();//全选
            }
            else if (e.Item == barButtonSelectCancel)
            {
                gridViewWords.ClearSelection();//全不选
            }
            else if (e.Item == barButtonSelectInvert)//反选
            {
                // Invert works by capturing the selected handles before SelectAll and then
                // unselecting them. For example, with rows 0 to 4 and rows 1 and 3 selected,
                // SelectAll followed by unselecting 1 and 3 leaves rows 0, 2 and 4 selected.
                int[] rowHandles = gridViewWords.GetSelectedRows();
                gridViewWords.SelectAll();
                foreach (int rowHandle in rowHandles)
                {
                    gridViewWords.UnselectRow(rowHandle);
                }
            }
            #region PC质量度分
            else if (e.Item == barButtonSelectPcQS1)
            {
                // Each PC quality-score button covers two adjacent scores: 1–2, 3–4, 5–6, 7–8 and
                // 9–10. A score outside 1–10, such as 0, matches none of these buttons.
                SelectRowByProperty(w => w.Keyword.PcQScore == 1 || w.Keyword.PcQScore == 2);
            }
            else if (e.Item == barButtonSelectPcQS2)
            {
                SelectRowByProperty(w => w.Keyword.PcQScore == 3 || w.Keyword.PcQScore == 4);
            }
            else if (e.Item == barButtonSelectPcQS3)
            {
                SelectRowByProperty(w => w.Keyword.PcQScore == 5 || w.Keyword.PcQScore == 6);
            }
            else if (e.Item == barButtonSelectPcQS4)
            {
                SelectRowByProperty(w => w.Keyword.PcQScore == 7 || w.Keyword.PcQScore == 8);
            }
            else if (e.Item == barButtonSelectPcQS5)
            {
                SelectRowByProperty(w => w.Keyword.PcQScore == 9 || w.Keyword.PcQScore == 10);
            }
            #endregion
            #region 移动质量度分
            else if (e.Item == barButtonSelectMQS1)
            {
                // Mobile quality score uses the same two-score bands as the PC buttons above, read
                // from MQScore instead of PcQScore.
                SelectRowByProperty(w => w.Keyword.MQScore == 1 || w.Keyword.MQScore == 2);
            }
            else if (e.Item == barButtonSelectMQS2)
            {
                SelectRowByProperty(w => w.Keyword.MQScore == 3 || w.Keyword.MQScore == 4);
            }
            else if (e.Item == barButtonSelectMQS3)
            {
                SelectRowByProperty(w => w.Keyword.MQScore == 5 || w.Keyword.MQScore == 6);
            }
            else if (e.Item == barButtonSelectMQS4)
            {
                SelectRowByProperty(w => w.Keyword.MQScore == 7 || w.Keyword.MQScore == 8);
            }
            else if (e.Item == barButtonSelectMQS5)
            {
                SelectRowByProperty(w => w.Keyword.MQScore == 9 || w.Keyword.MQScore == 10);
            }
            #endregion
            #region 匹配模式
            else if (e.Item == barButtonSelectExact)
            {
                // Match-type buttons select rows whose keyword has exactly one WordMatchType
                // value; one button exists for each of the five types handled here.
                SelectRowByProperty(w => w.Keyword.MatchType == WordMatchType.Exact);
            }
            else if (e.Item == barButtonSelectAbroad)
            {
                SelectRowByProperty(w => w.Keyword.MatchType == WordMatchType.Abroad);
            }
            else if (e.Item == barButtonSelectPhraseCore)
            {
                SelectRowByProperty(w => w.Keyword.MatchType == WordMatchType.PhraseCore);
            }
            else if (e.Item == barButtonSelectPhraseExact)
            {
                SelectRowByProperty(w => w.Keyword.MatchType == WordMatchType.PhraseExact);
            }
            else if (e.Item == barButtonSelectPhraseSynonyms)
            {
                SelectRowByProperty(w => w.Keyword.MatchType == WordMatchType.PhraseSynonyms);
            }
            #endregion
        }
        /// <summary>
        /// 根据指定条件选择行
        /// </summary>
        /// <param name="compareFunc"></param>
        private void SelectRowByProperty(Func<AutoBidKeyword, bool> compareFunc)
        {
            // Convenience overload that always selects matching rows.
            SelectRowByProperty(compareFunc, true);
        }

        /// <summary>
        /// 根据指定条件选择或取消选择行
        /// </summary>
        /// <param name="compareFunc"></param>
        private void SelectRowByProperty(Func<AutoBidKeyword, bool> compareFunc, bool isSelect)
        {
            // BeginUpdate and EndUpdate bracket the loop so the grid repaints once instead of once
            // for every row changed.
            gridViewWords.BeginUpdate();
            // The selection is cleared first, so the result replaces any earlier selection instead
            // of adding to it.
            gridViewWords.ClearSelection();
            int rowCount = gridViewWords.RowCount;
            for (int i = 0; i < rowCount; i++)
            {
                // The loop index is used directly as a row handle. A row whose object is not an
                // AutoBidKeyword gives null and is skipped, as does a row the predicate rejects.
                AutoBidKeyword word = gridViewWords.GetRow(i) as AutoBidKeyword;
                if (word != null && compareFunc(word))
                {
                    if (isSelect)
                    {
                        gridViewWords.SelectRow(i);
                    }
                    else
                    {
                        gridViewWords.UnselectRow(i);
                    }
                }
            }
            gridViewWords.EndUpdate();
        }
        #endregion

        #region 导出关键词
        /// <summary>
        /// Export All passes true so every grid row is exported. Export Selection uses the default
        /// false, which exports only the keywords returned by GetSelectedWords.
        /// </summary>
        private void ExportItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item == barButtonExportAll)
            {
                gridViewWords.OptionsPrint.PrintSelectedRowsOnly = false;
                ExportGridViewWords(true);
            }
            else if (e.Item == barButtonExportSelection)
            {
                gridViewWords.OptionsPrint.PrintSelectedRowsOnly = true;
                ExportGridViewWords();
            }
        }

        private void ExportGridViewWords(bool all = false)
        {
            string msg = null;
            try
            {
                // The DataTable's columns mirror the grid's visible columns by caption, in visible
                // order, so hiding a column in the grid also drops it from the export.
                List<string> columns = new List<string>();
                DataTable dt = new DataTable();
                GridColumnReadOnlyCollection gridColumn = gridViewWords.VisibleColumns;
                foreach (GridColumn column in gridColumn)
                {
                    string caption = column.Caption;
                    dt.Columns.Add(caption);
                    columns.Add(caption);
                }
                DataRow newRow;
                // When all is true, this selected set is replaced by the full list built below.
                IEnumerable<AutoBidKeyword> exportWords = GetSelectedWords();
                if (all)//导出全部
                {
                    // Walks row handles 0 to DataRowCount − 1 and collects each row's object, so
                    // the export follows the grid's current rows and order.
                    int num = gridViewWords.DataRowCount;
                    List<AutoBidKeyword> temp = new List<AutoBidKeyword>();
                    for (int i = 0; i < num; i++)//执行所有行
                    {
                        AutoBidKeyword add_Word = gridViewWords.GetRow(i) as AutoBidKeyword;
                        temp.Add(add_Word);
                    }

                    exportWords = temp;
                }
                foreach (AutoBidKeyword word in exportWords)
                {
                    //添加dt的row
                    newRow = dt.NewRow();
                    // Each cell is filled by matching the column caption against fixed display
                    // names. A visible column whose caption is not listed stays empty in the
                    // exported row.
                    foreach (string c in columns)
                    {
                        switch (c)
                        {
                            case "关键词名称":
                                newRow[c] = word.Name;
                                break;
                            case "调价状态":
                                newRow[c] = word.StatusText;
                                break;
                            case "PC原价":
                                // Zero prices are written as "-" instead of 0. For example, a
                                // PcOriginalPriceDisplay of 0f exports as "-", while 1.5f exports
                                // as "1.5". The mobile prices below follow the same rule.
                                newRow[c] = word.PcOriginalPriceDisplay == 0f ? "-" : word.PcOriginalPriceDisplay.ToString();
                                break;
                            case "PC原始排名":
                                newRow[c] = word.PcOriginalPositionText;
                                break;
                            case "PC现价":
                                newRow[c] = word.PcCurrentPriceDisplay == 0f ? "-" : word.PcCurrentPriceDisplay.ToString();
                                break;
                            case "PC当前排名":
                                newRow[c] = word.PcCurrentPositionText;
                                break;
                            case "PC质量分":
                                newRow[c] = word.PcQScoreText;
                                break;
                            case "移动质量分":
                                newRow[c] = word.MQScoreText;
                                break;
                            case "匹配模式":
                                newRow[c] = word.MatchTypeText;
                                break;
                            case "展示量":
                                newRow[c] = word.Impressions;
                                break;
                            case "点击量":
                                newRow[c] = word.Clicks;
                                break;
                            case "历史消费":
                                newRow[c] = word.TotalCost;
                                break;
                            case "平均点击价格":
                                newRow[c] = word.CPC;
                                break;
                            case "广告位分布":
                                newRow[c] = word.PCAdDistributionText;
                                break;
                            case "上一位":
                                newRow[c] = word.LastAd;
                                break;
                            case "下一位":
                                newRow[c] = word.NextAd;
                                break;
                            case "计划名称":
                                newRow[c] = word.PlanName;
                                break;
                            case "单元名称":
                                newRow[c] = word.UnitName;
                                break;
                            case "移动出价比例":
                                newRow[c] = word.MFactor;
                                break;
                            case "移动原价":
                                newRow[c] = word.MobileOriginalPriceDisplay == 0f ? "-" : word.MobileOriginalPriceDisplay.ToString();
                                break;
                            case "移动原排名":
                                newRow[c] = word.MobileOriginalPositionText;
                                break;
                            case "移动现价":
                                newRow[c] = word.MobileCurrentPriceDisplay == 0f ? "-" : word.MobileCurrentPriceDisplay.ToString();
                                break;
                            case "移动当前排名":
                                newRow[c] = word.MobileCurrentPositionText;
                                break;
                            case "是否禁止词":
                                newRow[c] = word.IsBanned;
                                break;
                        }
                    }
                    dt.Rows.Add(newRow);
                }
                // The file name is the task name plus today's date, for example
                // "MyTask_2020-01-31" for a task named MyTask. ExcelService.Export is given this
                // control as its owner.
                ExcelService.Export(this, string.Format("{0}_{1}", CurrentTask.Name, DateTime.Now.ToString("yyyy-MM-dd")), dt);
            }
            catch (PathTooLongException ptlex)
            {
                // PathTooLongException derives from IOException, so this handler must stay ahead
                // of the IOException one or the path-specific message would never be shown.
                LogHandlerService.DefaultLogger.WriteLog(ptlex);
                msg = ptlex.Message;
            }
            catch (IOException exIO)
            {
                LogHandlerService.DefaultLogger.WriteLog(exIO);
                msg = "导出失败，无法创建文件。";
            }
            catch (System.Runtime.InteropServices.COMException exCOM)
            {
                LogHandlerService.DefaultLogger.WriteLog(exCOM);
                // A COMException from the Excel interop is reported as a missing or too old Excel
                // installation.
                msg = "无法导出数据到Excel文件，你可能没有安装97或以上版本的Excel程序。";
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                msg = "导出失败" + Environment.NewLine + Environment.NewLine + ex.Message;
            }
            finally
            {
                // msg is set only by a catch block, so the error box appears only when the export
                // failed, and only after the failure has been logged.
                if (!string.IsNullOrEmpty(msg))
                {
                    MessageBox.Show(this, msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion

        #region 列设置

        /// <summary>
        /// Each column BarCheckItem carries its GridColumn in Tag. The column's visibility follows
        /// the item's checked state, which also changes what ExportGridViewWords writes.
        /// </summary>
        private void Column_ItemClick(object sender, ItemClickEventArgs e)
        {
            BarCheckItem barCheckItem = e.Item as BarCheckItem;
            GridColumn column = barCheckItem.Tag as GridColumn;

            column.Visible = barCheckItem.Checked;
        }

        /// <summary>
        /// Opens the column drop-down on a plain click of the button, not only from its arrow.
        /// </summary>
        private void dropDownButtonCollumns_Click(object sender, EventArgs e)
        {
            (sender as DropDownButton).ShowDropDown();
        }


        #endregion

        #region 获取排名
        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitializeGridMenuPosition()
        {
            // Builds the ranking drop-down with the PC and mobile items and wires their click
            // handlers. Each call subscribes the handlers again, so a second call would make one
            // click run GetPosition twice.
            PopupMenu m = new PopupMenu();
            m.Manager = barManager;
            m.AddItem(barButtonGetPcPosition);
            m.AddItem(barButtonGetMobilePosition);
            barButtonGetPcPosition.ItemClick += new ItemClickEventHandler(barButtonGetPcPosition_ItemClick);
            barButtonGetMobilePosition.ItemClick += new ItemClickEventHandler(barButtonGetMobilePosition_ItemClick);
            dropDownButtonGetPosition.DropDownControl = m;
        }

        private void barButtonGetMobilePosition_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetPosition(CurrentTask, wordSource, BidDevice.Mobile);
        }

        private void barButtonGetPcPosition_ItemClick(object sender, ItemClickEventArgs e)
        {
            GetPosition(CurrentTask, wordSource, BidDevice.PC);
        }

        /// <summary>
        /// Does nothing when words is null or empty. Otherwise it optionally verifies cookies,
        /// clears old ranking fields, logs the start and hands the words to GettingPositionManager.
        /// Results are then taken in by Instance_RefreshChunkCompleted and
        /// Instance_RefreshPositionCompleted.
        /// </summary>
        private void GetPosition(AutoBidTask task, IEnumerable<AutoBidKeyword> words, BidDevice device, bool isCheckCookie = true)
        {
            if (words != null && words.Any())
            {
                //发送请求
                VALNOTRAAccountData valnotra_account = CurrentAccount;
                if (isCheckCookie)
                {

                    bool isValid = false;

                    // The cookie check runs under the mask runner. It first accepts any valid
                    // cookie for the account; if there is none, it asks
                    // CookieManager.EnsureCookie, with this control as owner, to obtain one.
                    AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在检查网络...";
                    AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                    {
                        if (!VALNOTRA.Internal.Common.Cookie.CookieManager.CheckAnyCookieValid(valnotra_account.ID))
                        {
                            isValid = CookieManager.EnsureCookie(valnotra_account, this);
                        }
                        else
                        {
                            isValid = true;
                        }
                    });
                    // isValid is read after RunAction returns. If no valid cookie was obtained, no
                    // ranking request is sent and the grid is left untouched.
                    if (!isValid)
                    {
                        return;
                    }
                }
                // The fields are reset only on the cookie-checking path, so a call with
                // isCheckCookie false keeps the previous values until new results arrive.
                if (isCheckCookie)
                {
                    foreach (AutoBidKeyword AutoBidKeyword in words)
                    {
                        // Original price, competitor domains and ad distribution are cleared for
                        // every device. Current position fields are cleared only for the requested
                        // device, and BidDevice.All clears both sets.
                        AutoBidKeyword.PcOriginalPrice = 0;
                        AutoBidKeyword.PcCompetitorDomain = new string[0];
                        AutoBidKeyword.PcAdDistribution = new int[0];
                        //清空当前排名
                        if (device == BidDevice.PC || device == BidDevice.All)
                        {
                            AutoBidKeyword.PcCurrentPositionType = 0;
                            AutoBidKeyword.PcCurrentPosition = 0;
                        }
                        if (device == BidDevice.Mobile || device == BidDevice.All)
                        {
                            AutoBidKeyword.MoblieCurrentPositionType = 0;
                            AutoBidKeyword.MoblieCurrentPosition = 0;
                        }
                    }
                    // Redraws the grid so the cleared positions show before the new results come
                    // in.
                    gridViewWords.RefreshData();
                }
                AppendLog(task, string.Format("[{0}]开始获取排名...", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                // The request runs through the GettingPositionManager singleton with the account
                // captured above, the task, the words and the device.
                GettingPositionManager.Instance.RefreshPosiiton(valnotra_account, task, words, device);
            }
        }

        /// <summary>
        /// Logs completion for any task, but refreshes the grid only when that task is the one on
        /// screen.
        /// </summary>
        void Instance_RefreshPositionCompleted(AutoBidTask obj)
        {
            AppendLog(obj, string.Format("[{0}]获取排名结束。", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            if (obj.Id == CurrentTask.Id)
            {
                gridViewWords.RefreshData();                
            }
        }

        /// <summary>
        /// Saves one chunk of ranking results to storage, then refreshes the grid if the chunk
        /// belongs to CurrentTask. A chunk for BidDevice.All matches neither branch, so only the
        /// refresh runs.
        /// </summary>
        void Instance_RefreshChunkCompleted(AutoBidTask task, IEnumerable<AutoBidKeyword> obj, BidDevice device)
        {
            //存库
            if (device == BidDevice.PC)
            {
                // The list is presized to the chunk size, one CurrentPositionInfo for each
                // keyword.
                List<CurrentPositionInfo> data = new List<CurrentPositionInfo>(obj.Count());
                foreach (AutoBidKeyword word in obj)
                {
                    // The PC row takes its position type from PcCurrentPositionType.
                    data.Add(new CurrentPositionInfo()
                    {
                        AdDistribution=word.PcAdDistribution,
                        CompetitorDomain=word.PcCompetitorDomain,
                        CurrentPosition = word.PcCurrentPosition,
                        KeywordId = word.KeywordId,
                        PositionType = word.PcCurrentPositionType,
                        PcOriginalPrice = word.PcOriginalPrice,
                        Status = word.BidData.Status,                        
                        PcCompetitorDomain = word.PcCompetitorDomain,
                        PcAdDistribution = word.PcAdDistribution
                    });
                }
                // PC results are stored per account and task through TaskBll, with the device
                // passed along.
                TaskBll.Instance.UpdateKeywordPositionInfo(task.AccountId, task.Id, data, device);
            }
            else if (device == BidDevice.Mobile)
            {
                // The mobile row takes CurrentPosition and PositionType from the Moblie fields.
                // Every other field is filled the same way as in the PC branch.
                List<CurrentPositionInfo> data = new List<CurrentPositionInfo>(obj.Count());
                foreach (AutoBidKeyword word in obj)
                {
                    data.Add(new CurrentPositionInfo()
                    {
                        AdDistribution = word.PcAdDistribution,
                        CompetitorDomain = word.PcCompetitorDomain,
                        CurrentPosition = word.MoblieCurrentPosition,
                        KeywordId = word.KeywordId,
                        PositionType = word.MoblieCurrentPositionType,
                        PcOriginalPrice = word.PcOriginalPrice,
                        Status = word.BidData.Status,
                        PcCompetitorDomain = word.PcCompetitorDomain,
                        PcAdDistribution = word.PcAdDistribution
                    });
                }
                TaskBll.Instance.UpdateKeywordPositionInfo(task.AccountId, task.Id, data, device);
            }
            //更新界面
            if (task.Id == CurrentTask.Id)
            {
                // The grid refresh goes through CommonCenter.RunInvokeAction with this control,
                // the same helper used for the other UI updates in this file.
                CommonCenter.RunInvokeAction(() => gridViewWords.RefreshData(), this, false);
            }
        }

        #endregion

        #region 同步

        /// <summary>
        /// Syncs the current task's keywords from the account using the account cookie. Success and
        /// failure are both reported to the user, and the grid is refreshed either way.
        /// </summary>
        private void simpleButtonSync_Click(object sender, EventArgs e)
        {
            VALNOTRAAccountData valnotra_account = CurrentAccount;
            Exception exError = null;
            // Without a valid cookie the sync is not started, and the method returns before any
            // message or refresh.
            bool isValid = CookieManager.EnsureCookie(valnotra_account);
            if (isValid)
            {
                BaiduAccountCookie cookieObj = CookieManager.GetCookie(CurrentAccount.ID);

                // Errors inside the background action are stored in exError instead of being
                // thrown, so they can be logged and shown on this thread once AsyncRunner.Run
                // returns.
                AsyncRunner.Run(CommonCenter.AppMainForm, "sync words", "正在同步当前任务关键词...",
                    () =>
                    {
                        try
                        {
                            TaskBll.Instance.SyncAutoBidInfo(valnotra_account, this.CurrentTask, wordSource, cookieObj.Cookie, true, false);
                        }
                        catch (Exception ex)
                        {
                            exError = ex;
                        }
                    }, false);
            }
            if (!isValid)
            {
                return;
            }
            // exError stays null when the sync completed without throwing.
            if (exError == null)
            {
                XtraMessageBox.Show(this, "同步竞价关键词成功", "同步关键词", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                LogHandlerService.DefaultLogger.WriteLog(exError);
                XtraMessageBox.Show(this, exError.Message, "同步失败", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Runs after both outcomes so the grid shows whatever keyword data the sync left
            // behind.
            gridViewWords.RefreshData();
        }

        #endregion

        #region AutoBidLogControl
        /// <summary>
        /// Finds the TextBox inside memoEditLog and keeps it in logTextBox. RefreshLogEditor
        /// appends text through it, so this must run before logs are shown.
        /// </summary>
        void InitilazeLogControl()
        {
            foreach (Control c in memoEditLog.Controls)
            {
                if (c is TextBox)
                {
                    logTextBox = (TextBox)c;
                    break;
                }
            }
        }

        /// <summary>
        /// Wraps a single line so it goes through the same capacity rules as a batch.
        /// </summary>
        void AppendLog(AutoBidTask task, string log)
        {
            AppendLog(task, new string[] { log });
        }

        /// <summary>
        /// Adds lines to a task's log list, dropping the oldest so the list never exceeds
        /// LogControlCapacity. The editor is refreshed only when the task is the one shown.
        /// </summary>
        void AppendLog(AutoBidTask task, IEnumerable<string> logs)
        {
            if (logs == null || !logs.Any())
            {
                return;
            }
            // logLocker guards dicTaskLogs, because log batches and ranking callbacks may append
            // while the editor reads the lists.
            lock (logLocker)
            {
                if (!dicTaskLogs.ContainsKey(task.Id))
                {
                    // A task's list is created on its first log, presized to the capacity.
                    dicTaskLogs.Add(task.Id, new List<string>(VALNOTRA.Internal.Common.Common.CommonConfigManager.InternalConfig.LogControlCapacity));
                }
                int addCount = logs.Count();
                int originalCount = dicTaskLogs[task.Id].Count;
                // exceedCount is how many lines must go. With capacity 100, 98 stored lines and 5
                // new ones, exceedCount is 3: the 3 oldest lines are removed and all 5 are added,
                // leaving 100.
                int exceedCount = (originalCount + addCount) - VALNOTRA.Internal.Common.Common.CommonConfigManager.InternalConfig.LogControlCapacity;
                if (exceedCount > 0)//超出
                {
                    if (exceedCount <= originalCount)
                    {
                        dicTaskLogs[task.Id].RemoveRange(0, exceedCount);
                        dicTaskLogs[task.Id].AddRange(logs);
                    }
                    else
                    {
                        // Here the new batch alone is larger than the capacity. With capacity 100,
                        // 2 stored lines and 150 new ones, exceedCount is 52: the list is cleared
                        // and the first 50 new lines are skipped, keeping the last 100.
                        dicTaskLogs[task.Id].Clear();
                        dicTaskLogs[task.Id].AddRange(logs.Skip(exceedCount - originalCount));
                    }
                }
                else
                {
                    dicTaskLogs[task.Id].AddRange(logs);
                }
            }
            // The editor refresh happens outside the lock and only for the displayed task. Logs
            // for other tasks are still stored.
            if (CurrentTask.Id == task.Id)
            {
                RefreshLogEditor(task);
            }
        }

        /// <summary>
        /// Empties a task's stored log if one exists and blanks the editor when that task is shown.
        /// A null task is ignored.
        /// </summary>
        void ClearLog(AutoBidTask task)
        {
            if (task != null)
            {
                lock (logLocker)
                {
                    if (dicTaskLogs.ContainsKey(task.Id))
                    {
                        // Replaced with a fresh list, not removed, so later appends find the key
                        // already present.
                        dicTaskLogs[task.Id] = new List<string>();
                    }
                    if (task.Id == CurrentTask.Id)
                    {
                        CommonCenter.RunInvokeAction(() => memoEditLog.Text = string.Empty, this, false);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the editor from the task's stored lines. A null task, or a task with no log
        /// yet, resets the editor to empty.
        /// </summary>
        void RefreshLogEditor(AutoBidTask task)
        {
            lock (logLocker)
            {
                if (task != null && dicTaskLogs.ContainsKey(task.Id))
                {
                    CommonCenter.RunInvokeAction(() =>
                    {
                        // The editor is emptied and then the joined lines are appended through the
                        // inner TextBox, which places the caret at the end of the text.
                        memoEditLog.Text = string.Empty;
                        string logString = string.Join(Environment.NewLine, dicTaskLogs[task.Id].ToArray());
                        logTextBox.AppendText(logString);
                    }, this, true);
                }
                else
                {
                    CommonCenter.RunInvokeAction(() =>
                    {
                        memoEditLog.Reset();
                        memoEditLog.Text = string.Empty;
                    }, this, false);
                }
            }
        }

        void RefreshAutoBidLogControl(AutoBidTask currentTask)
        {
            // The log panel is disabled when no task is selected. The null task then reaches the
            // reset branch of RefreshLogEditor.
            splitContainerLog.Panel2.Enabled = currentTask != null;
            RefreshLogEditor(currentTask);
        }

        /// <summary>
        /// Forwards a popped batch of log lines to AppendLog, which applies the capacity rule and
        /// updates the editor.
        /// </summary>
        void Instance_LogStringPopRefresh(AutoBidTask arg1, IEnumerable<string> arg2)
        {
            AppendLog(arg1, arg2);
        }
        #endregion

        /// <summary>
        /// Shows the bid summary modally for CurrentTask. The form receives TaskProgressChanged
        /// events only while it is open.
        /// </summary>
        private void simpleButtonBidDetail_Click(object sender, EventArgs e)
        {
            using (AutoBidSummaryForm asf = new AutoBidSummaryForm(CurrentTask))
            {
                this.TaskProgressChanged += asf.autoBidControl1_TaskProgressChanged;
                asf.ShowDialog(this);
                // The handler is detached after ShowDialog returns and before using disposes the
                // form, so later progress events never reach a disposed form.
                this.TaskProgressChanged -= asf.autoBidControl1_TaskProgressChanged;
            }
        }

        /// <summary>
        /// Shows the bid history for CurrentTask modally; the form is disposed when the using block
        /// ends.
        /// </summary>
        private void simpleButtonHistory_Click(object sender, EventArgs e)
        {
            using (AutoBidHistoryForm ahf = new AutoBidHistoryForm(CurrentTask))
            {
                ahf.ShowDialog(this);
            }
        }
    }
}
