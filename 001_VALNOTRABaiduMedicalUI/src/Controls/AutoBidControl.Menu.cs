/*
 * Provides the right-click menu on the auto-bid keyword grid and its handlers, plus a button that
 * opens the task's auto-bid log folder. Each edit handler takes the selected rows (or the focused
 * CurrentWord) and shows an edit form where there is one. It then pushes the change to the remote
 * account inside AsyncMaskRunner.RunAction after CookieManager.EnsureCookie has a cookie ready.
 * Only after that does it write the local store through LocalDataBLL, patch the in-memory
 * AutoBidKeyword objects and refresh gridViewWords. The flags set inside each lambda are read
 * right after RunAction returns, so the code relies on the action having finished by then.
 */
#region 

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Filter;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Baidu.Medical.UI.Forms;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;


#endregion

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    partial class AutoBidControl
    {
        #region 页面相关属性
        private void simpleButtonLogFolder_Click(object sender, EventArgs e)
        {
            // The folder is computed per task from CurrentTask; if it does not exist yet, the
            // click does nothing and shows no message.
            var folder = LoggingManager.Instance.GetTaskAutoBidLogFolder(CurrentTask);
            if (Directory.Exists(folder))
            {
                // Starting a directory path hands it to the Windows shell, which opens it in
                // Explorer.
                System.Diagnostics.Process.Start(folder);
            }
        }
        #endregion

        #region 右键菜单
        /// <summary>
        /// Builds the grid's popup menu in code: it attaches it to barManager, fills two submenus,
        /// orders the top-level links, sets icons and wires click handlers. Each call adds the
        /// links again and subscribes every handler again, so calling it twice would make every
        /// menu action run twice.
        /// </summary>
        void InitializeGridMenuContext()
        {
            //贴近初始化方式
            popupMenuGrid.Manager = barManager;
            // The match-type submenu lists the five items whose clicks all go to
            // barButtonGridEditMatchType_ItemClick, which tells them apart by e.Item.
            barSubGridEditMatchType.LinksPersistInfo.AddRange(new[]
                                                                  {
                                                                      new LinkPersistInfo(barButtonGridSetExact),
                                                                      new LinkPersistInfo(barButtonGridSetAboard),
                                                                      new LinkPersistInfo(
                                                                          barButtonGridSetPhraseCore),
                                                                      new LinkPersistInfo(
                                                                          barButtonGridSetPhraseExact),
                                                                      new LinkPersistInfo(
                                                                          barButtonGridSetPhraseSynonyms)
                                                                  });
            // The pause submenu holds the two items routed to barButtonGridEditPause_ItemClick.
            barSubGridEditPause.LinksPersistInfo.AddRange(new[]
                                                              {
                                                                  new LinkPersistInfo(barButtonGridPaused),
                                                                  new LinkPersistInfo(barButtonGridNotPaused),
                                                              });
            // The true argument on the auto-bid and set-old-price links begins a new group,
            // drawing a separator above that item.
            popupMenuGrid.LinksPersistInfo.AddRange(new[]
                                                        {
                                                            new LinkPersistInfo(barButtonGridRemoveSelection),
                                                            new LinkPersistInfo(barButtonGridCopySelection),
                                                            new LinkPersistInfo(barButtonGridExportSelection),
                                                            new LinkPersistInfo(
                                                                barButtonGridAutoBidSelection, true),
                                                            new LinkPersistInfo(barButtonGridGetPosition),
                                                            new LinkPersistInfo(barButtonGridLivePosition),
                                                            new LinkPersistInfo(barButtonGridLocateWeb),
                                                            new LinkPersistInfo(barButtonGridSetOldPrice, true),
                                                            new LinkPersistInfo(barButtonGridEditPrice),
                                                            new LinkPersistInfo(barButtonGridEditFactor),
                                                            new LinkPersistInfo(barSubGridEditMatchType),
                                                            new LinkPersistInfo(barSubGridEditPause),
                                                            new LinkPersistInfo(barButtonGridSetReplaceWord),
                                                        });

            //图标设置
            barButtonGridRemoveSelection.Glyph = Properties.Resources.Delete_16;
            barButtonGridCopySelection.Glyph = Properties.Resources.Copy_16;
            barButtonGridExportSelection.Glyph = Properties.Resources.Export_16;
            barButtonGridAutoBidSelection.Glyph = Properties.Resources.Run_16;
            barButtonGridGetPosition.Glyph = Properties.Resources.GetPoaition_16;
            barButtonGridLivePosition.Glyph = Properties.Resources.LivePosition_16;
            barButtonGridLocateWeb.Glyph = Properties.Resources.Locate_Word_16;
            barButtonGridSetOldPrice.Glyph = Properties.Resources.Undo_16;
            barButtonGridEditPrice.Glyph = Properties.Resources.Edit_16;
            barButtonGridEditFactor.Glyph = Properties.Resources.Edit_16;
            barSubGridEditMatchType.Glyph = Properties.Resources.Edit_16;
            barSubGridEditPause.Glyph = Properties.Resources.Edit_16;
            barButtonGridSetReplaceWord.Glyph = Properties.Resources.Edit_16;

            //事件处理
            barButtonGridRemoveSelection.ItemClick += new ItemClickEventHandler(barButtonGridRemoveSelection_ItemClick);
            barButtonGridCopySelection.ItemClick += new ItemClickEventHandler(barButtonGridCopySelection_ItemClick);
            barButtonGridExportSelection.ItemClick += new ItemClickEventHandler(barButtonGridExportSelection_ItemClick);
            barButtonGridAutoBidSelection.ItemClick += new ItemClickEventHandler(barButtonGridAutoBidSelection_ItemClick);
            barButtonGridGetPosition.ItemClick += new ItemClickEventHandler(barButtonGridGetPosition_ItemClick);
            barButtonGridLivePosition.ItemClick += new ItemClickEventHandler(barButtonGridLivePosition_ItemClick);
            barButtonGridLocateWeb.ItemClick += new ItemClickEventHandler(barButtonGridLocateWeb_ItemClick);
            barButtonGridSetOldPrice.ItemClick += new ItemClickEventHandler(barButtonGridSetOldPrice_ItemClick);
            barButtonGridEditPrice.ItemClick += new ItemClickEventHandler(barButtonGridEditPrice_ItemClick);
            barButtonGridEditFactor.ItemClick += new ItemClickEventHandler(barButtonGridEditFactor_ItemClick);
            barButtonGridSetExact.ItemClick += new ItemClickEventHandler(barButtonGridEditMatchType_ItemClick);
            barButtonGridSetAboard.ItemClick += new ItemClickEventHandler(barButtonGridEditMatchType_ItemClick);
            barButtonGridSetPhraseCore.ItemClick += new ItemClickEventHandler(barButtonGridEditMatchType_ItemClick);
            barButtonGridSetPhraseExact.ItemClick += new ItemClickEventHandler(barButtonGridEditMatchType_ItemClick);
            barButtonGridSetPhraseSynonyms.ItemClick += new ItemClickEventHandler(barButtonGridEditMatchType_ItemClick);
            barButtonGridPaused.ItemClick += new ItemClickEventHandler(barButtonGridEditPause_ItemClick);
            barButtonGridNotPaused.ItemClick += new ItemClickEventHandler(barButtonGridEditPause_ItemClick);
            barButtonGridSetReplaceWord.ItemClick += new ItemClickEventHandler(barButtonGridSetReplaceWord_ItemClick);
        }

        /// <summary>
        /// Passing false as the second argument is the only difference from other calls to
        /// RemoveWordsFromTask; the removal itself works on keyword ids, not on rows.
        /// </summary>
        void barButtonGridRemoveSelection_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var words = GetSelectedWords();
            RemoveWordsFromTask(words.Select(w => w.KeywordId), false);
        }

        void barButtonGridCopySelection_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var words = GetSelectedWords();
            CopyWords(words);
        }

        /// <summary>
        /// Joins the names with a newline after each one, so the clipboard text ends with a line
        /// break. For words "a" and "b" the text is "a\r\nb\r\n" on Windows.
        /// </summary>
        void CopyWords(IEnumerable<AutoBidKeyword> words)
        {
            // Null or empty input returns before the clipboard is touched, so an empty selection
            // leaves the clipboard unchanged.
            if (words == null || words.Count() <= 0) return;
            try
            {
                var sbWords = new StringBuilder();
                foreach (var w in words)
                {
                    sbWords.AppendFormat("{0}{1}", w.Name, Environment.NewLine);
                }
                // The WinForms overload used here keeps the data after the application exits (copy
                // = true) and retries once after 100 ms if the clipboard is locked by another
                // process.
                Clipboard.SetDataObject(sbWords.ToString(), true, 1, 100);
            }
            catch (Exception ex)
            {
                // Clipboard failures are logged and reported to the user rather than propagated.
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(this, "复制关键词操作失败，请重试!", "复制失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        void barButtonGridExportSelection_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // This limits the export to the selected rows; the flag is set on the view and left
            // that way after the export.
            this.gridViewWords.OptionsPrint.PrintSelectedRowsOnly = true;
            this.ExportGridViewWords(false);
        }

        void barButtonGridAutoBidSelection_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // An empty or null selection starts nothing; ToList passes a fixed snapshot of the
            // selection to RunAutoBid.
            var words = GetSelectedWords();
            if (words != null && words.Any())
            {
                RunAutoBid(CurrentAccount, CurrentTask, words.ToList(), false);
            }
        }

        void barButtonGridGetPosition_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var words = GetSelectedWords();
            // Position lookup uses the device the current task bids for.
            GetPosition(CurrentTask, words, CurrentTask.BidDevice, true);
        }

        /// <summary>
        /// Sets or clears the pause flag on all selected keywords at once. The local copy changes
        /// only when both the remote upload and the local database write report success. A remote
        /// failure shows a warning and leaves local data unchanged.
        /// </summary>
        void barButtonGridEditPause_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var words = GetSelectedWords();
            if (words != null && words.Any())
            {
                // Only the two pause-submenu items reach this handler; any other item would fall
                // through with isPause left false.
                bool isPause = false;
                if (e.Item == barButtonGridPaused)
                {
                    isPause = true;
                }
                else if (e.Item == barButtonGridNotPaused)
                {
                    isPause = false;
                }
                var account = CurrentAccount;
                bool cookieReady = false;
                bool successed = false;
                AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在更新所选词的暂停启用状态...";
                AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                {
                    // If the cookie cannot be made ready, the lambda stops early, and the check
                    // after RunAction then leaves the handler without a message.
                    cookieReady = CookieManager.EnsureCookie(account, this);
                    if (!cookieReady) return;
                    BaiduAccountCookie cookie = CookieManager.GetCookie(CurrentAccount.ID);
                    successed = TaskBll.Instance.UploadKeywordPauseStatus(account, words.Select(w => w.KeywordId), isPause);
                });
                if (!cookieReady) return;
                if (successed)
                {
                    // The property is addressed by the enum's name string, and the same keyword
                    // ids that were uploaded are written locally.
                    var dbSuccessed = LocalDataBLL.Default.UpdateKeywordBaseProperty(account.ID,
                                                                     WordProperty.Pause.ToString(),
                                                                     words.Select(w => w.KeywordId), isPause);
                    if (dbSuccessed)
                    {
                        // The grid rows wrap Keyword objects, so changing them and calling
                        // RefreshData updates the display without reloading.
                        words.ToList().ForEach(w => { w.Keyword.Pause = isPause; });
                        gridViewWords.RefreshData();
                    }
                }
                else
                {
                    XtraMessageBox.Show(this, "存在更新失败的关键词", "消息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Maps the clicked submenu item to a WordMatchType, uploads it for all selected keyword
        /// ids, then mirrors it locally. The upload's return value is not examined here; the local
        /// write and grid update run whenever the cookie was ready.
        /// </summary>
        void barButtonGridEditMatchType_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var words = GetSelectedWords();
            if (words != null && words.Any())
            {
                // Exact is the starting value, so an unmatched item would set Exact.
                WordMatchType editMatchType = WordMatchType.Exact;
                if (e.Item == barButtonGridSetExact)
                {
                    editMatchType = WordMatchType.Exact;
                }
                else if (e.Item == barButtonGridSetAboard)
                {
                    // The item named SetAboard maps to Broad matching.
                    editMatchType = WordMatchType.Broad;
                }
                else if (e.Item == barButtonGridSetPhraseCore)
                {
                    editMatchType = WordMatchType.PhraseCore;
                }
                else if (e.Item == barButtonGridSetPhraseExact)
                {
                    editMatchType = WordMatchType.PhraseExact;
                }
                else if (e.Item == barButtonGridSetPhraseSynonyms)
                {
                    editMatchType = WordMatchType.PhraseSynonyms;
                }
                var account = CurrentAccount;
                bool cookieReady = false;
                AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在更新所选词的匹配类型...";
                AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                {
                    cookieReady = CookieManager.EnsureCookie(account, this);
                    if (!cookieReady) return;
                    BaiduAccountCookie cookie = CookieManager.GetCookie(CurrentAccount.ID);
                    TaskBll.Instance.UploadMatchType(account, cookie.Cookie, words.Select(w => w.KeywordId), editMatchType);
                });
                if (!cookieReady) return;
                // In-memory rows change only if this database write reports success; otherwise the
                // grid keeps showing the old match type.
                var dbSuccessed = LocalDataBLL.Default.UpdateKeywordBaseProperty(account.ID,
                                                                 WordProperty.MatchType.ToString(),
                                                                 words.Select(w => w.KeywordId), editMatchType);
                if (dbSuccessed)
                {
                    words.ToList().ForEach(w => { w.Keyword.MatchType = editMatchType; });
                    gridViewWords.RefreshData();
                }
            }
        }

        /// <summary>
        /// Edits a plan-level factor rather than a keyword value: the focused word's PlanID decides
        /// which plan changes, so every keyword in that plan is affected. The dialog is created
        /// with the plan name and returns the factor as a float.
        /// </summary>
        void barButtonGridEditFactor_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var word = CurrentWord;
            if (word != null)
            {
                using (EditWordMFactorForm frmEdit = new EditWordMFactorForm(word.PlanName))
                {
                    frmEdit.ShowDialog(this);
                    if (frmEdit.DialogResult == DialogResult.OK)
                    {
                        float newFactor = frmEdit.GetNewMFactor();
                        var account = CurrentAccount;
                        bool cookieReady = false;
                        AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在更新所选词移动初级比例...";
                        AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                        {
                            cookieReady = CookieManager.EnsureCookie(account, this);
                            if (!cookieReady) return;
                            BaiduAccountCookie cookie = CookieManager.GetCookie(CurrentAccount.ID);
                            TaskBll.Instance.UploadMPriceFactor(account, cookie.Cookie, word.Keyword.PlanID, newFactor);
                        });
                        if (!cookieReady) return;
                        // The factor is stored on the plan record in the local database, keyed by
                        // the single plan id.
                        LocalDataBLL.Default.UpdatePlanBaseProperty(account.ID, PlanProperty.MPriceFactor.ToString(),
                                                                    new long[] { word.Keyword.PlanID }, newFactor);
                        // Every task of the account is collected because words from the same plan
                        // can sit in several tasks' caches. The factor is pushed into each one so
                        // no cached task keeps the old value.
                        var allTasks = GetTasksFromTaskTree(account.ID);
                        AutoBidWordCacheManager.UpdatePlanFactor(allTasks.Select(t => t.Id), word.Keyword.PlanID, newFactor);
                        gridViewWords.RefreshData();
                    }
                }
            }
        }

        /// <summary>
        /// Restores each selected word's PC price to its recorded original. Words whose
        /// PcOriginalPrice is zero or less are skipped without notice. Example: ids 11, 12 and 13
        /// with originals 1.5, 0 and 2.0 give {11: 1.5, 13: 2.0}. If the upload returns [13] as
        /// failed, only word 11 is set to 1.5 locally, and a warning is shown.
        /// </summary>
        void barButtonGridSetOldPrice_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var words = GetSelectedWords();
            if (words != null && words.Any())
            {
                bool cookieReady = false;
                var account = CurrentAccount;
                // Keys are WinfoId values; Dictionary.Add throws on a repeated key, so the
                // selection is expected to hold each WinfoId once.
                Dictionary<long, float> dicNewPrice = new Dictionary<long, float>(words.Count());
                List<long> failedIds = new List<long>();
                foreach (var w in words)
                {
                    if (w.PcOriginalPrice > 0)
                    {
                        dicNewPrice.Add(w.WinfoId, w.PcOriginalPrice);
                    }
                }
                AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在更新所选词出价...";
                AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                {
                    cookieReady = CookieManager.EnsureCookie(account, this);
                    if (!cookieReady) return;
                    BaiduAccountCookie cookie = CookieManager.GetCookie(CurrentAccount.ID);
                    // UploadKeywordPrice returns the ids that failed, not those that succeeded,
                    // and the result is collected into failedIds for use after RunAction.
                    var results = TaskBll.Instance.UploadKeywordPrice(account, cookie.Cookie, dicNewPrice, null);
                    if (results.Any())
                    {
                        failedIds.AddRange(results);
                    }
                });
                if (!cookieReady) return;
                // The successful set is the requested prices minus the failed ids, so a partial
                // failure still saves and displays the prices that went through.
                var successedDic = new Dictionary<long, float>();
                foreach (var d in dicNewPrice)
                {
                    if (!failedIds.Contains(d.Key))
                    {
                        successedDic.Add(d.Key, d.Value);
                    }
                }
                if (successedDic.Any())
                {
                    LocalDataBLL.Default.UpdateKeywordPrice(account.ID, successedDic);
                    foreach (var w in words)
                    {
                        if (successedDic.ContainsKey(w.WinfoId))
                        {
                            // The price comes from dicNewPrice, the same value that was uploaded
                            // for this WinfoId.
                            w.Keyword.Price = dicNewPrice[w.WinfoId];
                        }
                    }
                    gridViewWords.RefreshData();
                }
                // The warning is independent of the save above; a mix of successes and failures
                // both saves the successful ones and warns.
                if (failedIds.Any())
                {
                    XtraMessageBox.Show(this, "存在更新失败的关键词", "消息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Works like the restore-original handler, but every selected word gets a price. The form
        /// computes each new price from that word's current PC price through GetNewPrice, so one
        /// dialog entry can give each word a different result.
        /// </summary>
        void barButtonGridEditPrice_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var words = GetSelectedWords();
            if (words != null && words.Any())
            {
                using (EditWordPcPriceForm frmEidt = new EditWordPcPriceForm())
                {
                    frmEidt.ShowDialog(this);
                    if (frmEidt.DialogResult == DialogResult.OK)
                    {
                        bool cookieReady = false;
                        var account = CurrentAccount;
                        Dictionary<long, float> dicNewPrice = new Dictionary<long, float>(words.Count());
                        List<long> failedIds = new List<long>();
                        foreach (var w in words)
                        {
                            // Unlike the restore handler, no word is filtered out here, so
                            // whatever GetNewPrice returns is uploaded for every selected word.
                            dicNewPrice.Add(w.WinfoId, frmEidt.GetNewPrice(w.PcCurrentPrice));
                        }
                        AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在更新所选词出价...";
                        AsyncMaskRunner.TaskRunnerInstance.RunAction(() =>
                        {
                            cookieReady = CookieManager.EnsureCookie(account, this);
                            if (!cookieReady) return;
                            BaiduAccountCookie cookie = CookieManager.GetCookie(CurrentAccount.ID);
                            var results = TaskBll.Instance.UploadKeywordPrice(account, cookie.Cookie, dicNewPrice, null);
                            if (results.Any())
                            {
                                failedIds.AddRange(results);
                            }
                        });
                        if (!cookieReady) return;
                        // Splitting into succeeded and failed ids lets a partial upload still
                        // update the rows that went through.
                        var successedDic = new Dictionary<long, float>();
                        foreach (var d in dicNewPrice)
                        {
                            if (!failedIds.Contains(d.Key))
                            {
                                successedDic.Add(d.Key, d.Value);
                            }
                        }
                        if (successedDic.Any())
                        {
                            LocalDataBLL.Default.UpdateKeywordPrice(account.ID, successedDic);
                            foreach (var w in words)
                            {
                                if (successedDic.ContainsKey(w.WinfoId))
                                {
                                    w.Keyword.Price = dicNewPrice[w.WinfoId];
                                }
                            }
                            gridViewWords.RefreshData();
                        }
                        if (failedIds.Any())
                        {
                            XtraMessageBox.Show(this, "存在更新失败的关键词", "消息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Edits the replacement word of the focused word only, seeded in the dialog with its name
        /// and current replacement.
        /// </summary>
        void barButtonGridSetReplaceWord_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var word = CurrentWord;
            if (word != null)
            {
                using (EditWordReplaceWordForm frmEdit = new EditWordReplaceWordForm(word.Name, word.ReplaceKeyword))
                {
                    frmEdit.ShowDialog(this);
                    if (frmEdit.DialogResult == DialogResult.OK)
                    {
                        var replaceWord = frmEdit.ReplaceWord;
                        var account = CurrentAccount;
                        AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = "正在更新所选词替换词...";
                        // This update is keyed by account, current task and keyword id and runs
                        // without the cookie step that the other handlers use.
                        AsyncMaskRunner.TaskRunnerInstance.RunAction(() => TaskBll.Instance.UpdateReplaceKeyword(account.ID, CurrentTask.Id, word.KeywordId, replaceWord));
                        // The in-memory value is assigned after RunAction without checking any
                        // result, so the grid shows the new replacement word regardless of the
                        // update's outcome.
                        word.ReplaceKeyword = replaceWord;
                        gridViewWords.RefreshData();
                    }
                }
            }
        }
        #endregion
    }
}
