/*
 * Manages the keyword list of an auto-bid task: the in-memory wordSource list bound to
 * gridViewWords, plus the grid behaviour around it. Adding and removing follow the same path. Each
 * keeps only the words that matter against wordSource, persists the change through TaskBll,
 * mirrors it in AutoBidWordCacheManager and wordSource, refreshes the grid once, logs the count
 * for lastTask and ends with RefreshAfterWordChanged. The remaining methods handle right-click
 * selection and search selection, and keep the selection counter, banned and duplicated flags and
 * toolbar buttons in step with wordSource and the current task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using VALNOTRA.Baidu.Medical.UI.TheEvent;
using System.Threading.Tasks;
using VALNOTRA.Excel;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    public partial class AutoBidControl : XtraUserControl
    {
        #region operation

        /// <summary>
        /// Returns false only when the word limit blocks the add or the user declines the partial
        /// add; an empty, null or all-duplicate input is logged as zero added and still returns
        /// true.
        /// </summary>
        private bool AddWordsToTask(IEnumerable<VALNOTRAWordData> words, bool isFromTree = false)
        {
            if (words != null && words.Any())
            {
                //过滤掉已经存在的词
                List<VALNOTRAWordData> _wordList = words.Where(w => !this.wordSource.Any(ws => ws.KeywordId == w.ID)).ToList();
                if (_wordList.Any())
                {
                    // This projection is lazy: Count() enumerates it once and AddRange/Take
                    // enumerate it again, so the AutoBidKeyword objects stored in _addList come
                    // from that later pass.
                    IEnumerable<AutoBidKeyword> _dataSource = _wordList.Select(w => AutoBidKeyword.ConvertFromWord(this.CurrentAccount, this.CurrentTask, w));
                    List<AutoBidKeyword> _addList = new List<AutoBidKeyword>();
                    int _curWordCount = this.wordSource.Count;
                    int _addWordCount = _dataSource.Count();
                    // Example with a limit of 500: 480 existing plus 30 new gives 510, so the user
                    // is offered the remaining 20; with 500 existing, _left is 0 and the add is
                    // refused outright.
                    if (_curWordCount + _addWordCount > CommonConfigManager.InternalConfig.MaxTaskWordsCount)
                    {
                        int _left = CommonConfigManager.InternalConfig.MaxTaskWordsCount - _curWordCount;

                        // If wordSource already exceeds the limit, _left is negative and the code
                        // falls to the prompt; Take with a negative count yields nothing, so
                        // confirming adds zero words.
                        if (_left == 0)
                        {
                            XtraMessageBox.Show(this, string.Format("每个任务最多添加{0}个词，该任务已经达到数量上限，无法继续添加。",
                                CommonConfigManager.InternalConfig.MaxTaskWordsCount), "提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            return false;
                        }
                        else
                        {
                            DialogResult _dlgPromptWordCountOver = XtraMessageBox.Show(this, string.Format("每个任务最多添加{0}个词，该任务还可以添加{1}个词，超过你选择的词数。{2}是否继续添加到上限?",
                                CommonConfigManager.InternalConfig.MaxTaskWordsCount, _left, Environment.NewLine + Environment.NewLine), "提示",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                            if (_dlgPromptWordCountOver == System.Windows.Forms.DialogResult.No)
                            {
                                this.AppendLog(lastTask, "超过词数限制，取消添加。");
                                return false;
                            }
                            else
                            {
                                // Keeps the first _left converted words in input order; the rest
                                // are dropped.
                                _addList.AddRange(_dataSource.Take(_left));
                            }
                        }
                    }
                    else
                    {
                        _addList.AddRange(_dataSource);
                    }

                    // The backend call comes before the cache and list updates, so if it throws,
                    // the cache, wordSource and grid are left untouched.
                    TaskBll.Instance.TaskAddKeyword(this.lastTask.Id, this.lastTreeAccountId,
                        _addList);

                    AutoBidWordCacheManager.AddWords(this.lastTask.Id, _addList);
                    this.wordSource.AddRange(_addList);
                    // Wrapping RefreshData in BeginUpdate/EndUpdate makes the grid redraw once
                    // after the bulk change.
                    this.gridViewWords.BeginUpdate();
                    this.gridViewWords.RefreshData();
                    this.gridViewWords.EndUpdate();
                    this.AppendLog(lastTask, string.Format("添加{0}个词。", _addList.Count));

                    RefreshAfterWordChanged(lastTask, true);
                }
                else
                {
                    this.AppendLog(lastTask, string.Format("添加{0}个词。", 0));
                }
            }
            else
            {
                this.AppendLog(lastTask, string.Format("添加{0}个词。", 0));
            }

            return true;
        }

        /// <summary>
        /// Both object overloads reduce their input to keyword ids; null becomes an empty array,
        /// which ends in the zero-removed log entry.
        /// </summary>
        private bool RemoveWordsFromTask(IEnumerable<AutoBidKeyword> words, bool isFromTree = false)
        {
            if (words == null)
            {
                return this.RemoveWordsFromTask(new long[] { }, isFromTree);
            }

            return this.RemoveWordsFromTask(words.Select(w => w.KeywordId), isFromTree);
        }

        private bool RemoveWordsFromTask(IEnumerable<VALNOTRAWordData> words, bool isFromTree = false)
        {
            if (words == null)
            {
                return this.RemoveWordsFromTask(new long[] { }, isFromTree);
            }

            return this.RemoveWordsFromTask(words.Select(w => w.ID), isFromTree);
        }

        /// <summary>
        /// Ids not present in wordSource are ignored, so the backend only receives ids the grid
        /// actually shows; the method always returns true.
        /// </summary>
        private bool RemoveWordsFromTask(IEnumerable<long> ids, bool isFromTree = false)
        {
            if (ids != null && ids.Any())
            {
                List<long> _ids = ids.Where(id => this.wordSource.Any(ws => ws.KeywordId == id)).ToList();
                if (_ids.Any())
                {
                    TaskBll.Instance.DeleteKeywords(this.CurrentAccount.ID, this.CurrentTask.Id, _ids);

                    List<AutoBidKeyword> _list = new List<AutoBidKeyword>();

                    // Matches are collected first and removed afterwards, because removing from
                    // wordSource inside this foreach would make the enumerator throw; every entry
                    // with a matching KeywordId is removed, including repeats.
                    foreach (var word in this.wordSource)
                    {
                        if (_ids.Contains(word.KeywordId))
                        {
                            _list.Add(word);
                        }
                    }

                    _list.ForEach(d => this.wordSource.Remove(d));
                    AutoBidWordCacheManager.RemoveWords(this.lastTask.Id, _list);

                    this.gridViewWords.BeginUpdate();
                    this.gridViewWords.RefreshData();
                    this.gridViewWords.EndUpdate();
                    this.AppendLog(lastTask, string.Format("移除{0}个词。", _list.Count));

                    // The second argument is false when the removal came from the tree, unlike the
                    // add path, which always passes true.
                    RefreshAfterWordChanged(lastTask, !isFromTree);
                }
                else
                {
                    this.AppendLog(lastTask, string.Format("移除{0}个词。", 0));
                }
            }
            else
            {
                this.AppendLog(lastTask, string.Format("移除{0}个词。", 0));
            }

            return true;
        }

        #endregion

        #region grid event

        /// <summary>
        /// Maps each ParentID to the number of words under it; for example, three words with
        /// ParentID 7 and one with ParentID 9 give {7: 3, 9: 1}.
        /// </summary>
        private IDictionary<long, int> GetWordCountGroups()
        {
            return this.wordSource.GroupBy(word => word.Keyword.ParentID).Select(g => g).ToDictionary(item => item.Key, item => item.Count());
        }

        /// <summary>
        /// On a right-click over a row, the clicked row becomes the selection only when nothing is
        /// selected yet; an existing selection is kept so the context menu acts on it.
        /// </summary>
        private void gridViewWords_MouseUp(object sender, MouseEventArgs e)
        {
            GridHitInfo _hitInfo = this.gridViewWords.CalcHitInfo(e.Location);

            if (e.Button == MouseButtons.Right)
            {
                if (_hitInfo.InRow && e.Button == MouseButtons.Right)
                {
                    if (this.gridViewWords.SelectedRowsCount <= 0)
                    {
                        this.gridViewWords.FocusedRowHandle = _hitInfo.RowHandle;
                        if (!this.gridViewWords.IsRowSelected(_hitInfo.RowHandle))
                        {
                            this.gridViewWords.ClearSelection();
                            this.gridViewWords.SelectRow(_hitInfo.RowHandle);
                        }
                    }

                    this.OpenGridContexMenu();
                }
            }

            // For every mouse button, timer1 is stopped and both row-handle markers are reset to
            // -1.
            this.timer1.Stop();
            this.StartRowHandle = -1;
            this.CurrentRowHandle = -1;
        }

        #endregion

        #region menu

        /// <summary>
        /// Replaces the grid selection with the rows whose keyword name matches, checking only the
        /// rows the view currently exposes. Exact mode compares whole names ignoring case;
        /// otherwise a lower-cased substring test is used, so "abc" matches "xABCy". An empty query
        /// changes nothing.
        /// </summary>
        private void searchTextBoxWordsData_SearchButtonClicked(string obj)
        {
            if (!string.IsNullOrEmpty(obj))
            {
                int _count = this.gridViewWords.RowCount;
                bool _isMatchExact = this.checkBoxExactSearch.Checked;
                List<int> _matchs = new List<int>(_count);

                for (int i = 0; i < _count; i++)
                {
                    AutoBidKeyword _word = this.gridViewWords.GetRow(i) as AutoBidKeyword;
                    bool _isMatch = _isMatchExact ? string.Compare(_word.Keyword.Name, obj, StringComparison.OrdinalIgnoreCase) == 0 :
                        _word.Keyword.Name.ToLower().Contains(obj.ToLower());
                    if (_isMatch)
                    {
                        _matchs.Add(i);
                    }
                }

                this.gridViewWords.BeginUpdate();

                // 清空选择
                this.gridViewWords.ClearSelection();
                // BeginSelection/EndSelection batch the individual SelectRow calls into one
                // selection change.
                this.gridViewWords.BeginSelection();

                // 依次选择符合条件的词
                foreach (int item in _matchs)
                {
                    this.gridViewWords.SelectRow(item);
                }

                this.gridViewWords.EndSelection();

                // 将第一行滚动至可视范围内
                if (_matchs.Count > 0)
                {
                    // Scrolls so that the first match is the top visible row.
                    this.gridViewWords.TopRowIndex = _matchs[0];
                }

                this.gridViewWords.EndUpdate();
                // 获得焦点
                this.gridViewWords.Focus();
            }
        }

        #endregion

        #region update

        private void gridViewWords_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            this.RefreshSelectionCount();
        }

        /// <summary>
        /// Shows selected over total, such as "3/120"; the total is all of wordSource, not just the
        /// rows the current filter leaves visible.
        /// </summary>
        private void RefreshSelectionCount()
        {
            int _all = this.wordSource.Count;
            int _selected = this.gridViewWords.SelectedRowsCount;

            this.labelSelectedCount.Text = string.Format("{0}/{1}", _selected, _all);
        }

        #endregion

        #region helper

        /// <summary>
        /// Returns the rows in the order GetSelectedRows reports them, cast to AutoBidKeyword.
        /// </summary>
        private IEnumerable<AutoBidKeyword> GetSelectedWords()
        {
            int[] rows = this.gridViewWords.GetSelectedRows();
            List<AutoBidKeyword> _list = new List<AutoBidKeyword>(this.gridViewWords.SelectedRowsCount);
            foreach (int i in rows)
            {
                _list.Add(this.gridViewWords.GetRow(i) as AutoBidKeyword);
            }
            return _list;
        }

        /// <summary>
        /// Walks the visible rows only; passing false returns the visible rows that are not
        /// selected.
        /// </summary>
        private IEnumerable<AutoBidKeyword> GetWordsBySelectedState(bool isSelected)
        {
            List<AutoBidKeyword> ret = new List<AutoBidKeyword>();
            for (int i = 0; i < this.gridViewWords.RowCount; i++)
            {
                if (this.gridViewWords.IsRowSelected(i) == isSelected)
                {
                    ret.Add(this.gridViewWords.GetRow(i) as AutoBidKeyword);
                }
            }
            return ret;
        }

        private void RefreshAutoBidWordControl(AutoBidTask currentTask)
        {
            this.RefreshOperationButton(currentTask);
            this.splitContainerLog.Panel1.Enabled = currentTask != null;
        }

        /// <summary>
        /// The buttons are enabled only when a task exists, its status is Uninitialized and
        /// wordSource has at least one word.
        /// </summary>
        private void RefreshOperationButton(AutoBidTask currentTask)
        {
            bool _enabled = (currentTask != null
                && currentTask.TaskStatus == VALNOTRA.Internal.Common.TaskModel.TaskStatus.Uninitialized
                && this.wordSource.Any());

            this.dropDownButtonSelect.Enabled = _enabled;
            this.dropDownButtonRemove.Enabled = _enabled;
            this.dropDownButtonExport.Enabled = _enabled;
            this.dropDownButtonGetPosition.Enabled = _enabled;
            this.simpleButtonSyncWords.Enabled = _enabled;
        }

        /// <summary>
        /// currentTask must be non-null, since it is dereferenced whether or not isReset is set.
        /// When isReset is true, each word's IsBanned flag is recomputed from the task before the
        /// filter is rebuilt.
        /// </summary>
        public void RefreshBannedWords(AutoBidTask currentTask, bool isReset)
        {
            if (isReset)
            {
                foreach (AutoBidKeyword item in this.wordSource)
                {
                    item.IsBanned = currentTask.CheckIsBannedWord(item.Name);
                }
            }

            this.gridColumnIsBanned.ClearFilter();
            if (currentTask.IsForbidKeywordFilterEnabled && !currentTask.IsShowForbidKeyword)
            {
                // A filter value of false on the IsBanned column leaves only non-banned words
                // visible; otherwise the cleared filter shows every word.
                this.gridColumnIsBanned.FilterInfo = new ColumnFilterInfo(this.gridColumnIsBanned, false);
            }

            this.gridViewWords.RefreshData();
        }

        /// <summary>
        /// Groups words by Name using AutoBidKeywordNameComparer.Default and marks every member of
        /// a group of two or more as duplicated, clearing the flag on single words. For example,
        /// names "x", "x", "y" mark both "x" rows true and "y" false.
        /// </summary>
        private void RefreshDuplicatedWords(AutoBidTask currentTask)
        {
            var _words = this.wordSource;
            if (_words != null && _words.Any())
            {
                var _group = _words.GroupBy(w => w.Name, AutoBidKeywordNameComparer.Default);

                foreach (var g in _group)
                {
                    bool _flag = g.Count() > 1;
                    foreach (var item in g.ToList())
                    {
                        item.IsDuplicated = _flag;
                    }
                }
            }

            this.gridViewWords.RefreshData();
        }
        #endregion
    }
}
