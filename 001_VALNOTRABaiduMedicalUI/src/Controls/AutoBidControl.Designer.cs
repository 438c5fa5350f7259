using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Internal.Common.KeywordModel;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    /// <summary>
    /// Control for auto-bid
    /// </summary>
    public partial class AutoBidControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Logic

        /// <summary>
        /// Initialize grid's context menu for remove items
        /// </summary>
        private void InitializeGridMenuRemove()
        {
            //Remove menu
            var remove = new DevExpress.XtraBars.PopupMenu();
            remove.Manager = this.barManager;

            remove.AddItem(this.barButtonRemoveSelection);
            remove.AddItem(this.barButtonRemoveOthers);
            remove.AddItem(this.barButtonRemoveAll);

            this.barSubRemovePcQS.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePcQS1),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePcQS2),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePcQS3),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePcQS4),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePcQS5)});
            remove.AddItem(this.barSubRemovePcQS);

            this.barSubRemoveMQS.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveMQS1),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveMQS2),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveMQS3),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveMQS4),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveMQS5)});
            remove.AddItem(this.barSubRemoveMQS);

            this.barSubRemoveMatchType.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveExact),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveAbroad),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePhraseCore),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePhraseSynonyms),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemovePhraseExact)});
            remove.AddItem(this.barSubRemoveMatchType);

            this.barSubRemoveDuplicate.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveDuplicatePCQS),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveDuplicateMQS),
                new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRemoveDuplicateClicks)});
            remove.AddItem(this.barSubRemoveDuplicate);

            this.barButtonRemoveSelection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveOthers.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePcQS1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePcQS2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePcQS3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePcQS4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePcQS5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveMQS1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveMQS2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveMQS3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveMQS4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveMQS5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveExact.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveAbroad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePhraseCore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePhraseSynonyms.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemovePhraseExact.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveDuplicatePCQS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveDuplicateMQS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);
            this.barButtonRemoveDuplicateClicks.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveItem_ItemClick);

            this.dropDownButtonRemove.DropDownControl = remove;
        }

        /// <summary>
        /// Initialize grid's context menu for export items
        /// </summary>
        private void InitializeGridMenuExport()
        {
            //Export menu
            var export = new DevExpress.XtraBars.PopupMenu();
            export.Manager = this.barManager;

            export.AddItem(this.barButtonExportSelection);
            export.AddItem(this.barButtonExportAll);

            this.barButtonExportSelection.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExportItem_ItemClick);
            this.barButtonExportAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ExportItem_ItemClick);

            this.dropDownButtonExport.DropDownControl = export;
        }

        /// <summary>
        /// Initialize grid's context menu for column's items setting
        /// </summary>
        private void InitializeGridMenuColumn()
        {
            //Setting menu
            var setting = new DevExpress.XtraBars.PopupMenu();
            setting.Manager = this.barManager;

            foreach (DevExpress.XtraGrid.Columns.GridColumn column in this.gridViewWords.Columns)
            {
                if (!column.FieldName.Equals(this.gridColumnWordName.FieldName) && !column.FieldName.Equals(this.gridColumnIsBanned.FieldName))
                {
                    var menuColumn = new DevExpress.XtraBars.BarCheckItem(this.barManager, column.Visible);
                    menuColumn.Caption = column.Caption;
                    menuColumn.CloseSubMenuOnClick = false;
                    menuColumn.Tag = column;
                    setting.AddItem(menuColumn);
                    menuColumn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Column_ItemClick);
                }
            }

            this.dropDownButtonColumn.DropDownControl = setting;
        }

        /// <summary>
        /// Event handler for remove on 'removeXXX' item clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void RemoveItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (e.Item == this.barButtonRemoveAll)
            {
                this.RemoveWordsFromTask(this.wordSource.Select(w => w.KeywordId), false);
            }
            else if (e.Item == this.barButtonRemoveSelection)
            {
                var itemSelection = GetSelectedWords();
                this.RemoveWordsFromTask(itemSelection.Select(w => w.KeywordId), false);
            }
            else if (e.Item == this.barButtonRemoveOthers)
            {
                var itemOthers = GetWordsBySelectedState(false);
                this.RemoveWordsFromTask(itemOthers.Select(w => w.KeywordId), false);
            }
            else if (e.Item == this.barButtonRemovePcQS1)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.PcQScore == 1 || w.Keyword.PcQScore == 2), false);
            }
            else if (e.Item == this.barButtonRemovePcQS2)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.PcQScore == 3 || w.Keyword.PcQScore == 4), false);
            }
            else if (e.Item == this.barButtonRemovePcQS3)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.PcQScore == 5 || w.Keyword.PcQScore == 6), false);
            }
            else if (e.Item == this.barButtonRemovePcQS4)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.PcQScore == 7 || w.Keyword.PcQScore == 8), false);
            }
            else if (e.Item == this.barButtonRemovePcQS5)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.PcQScore == 9 || w.Keyword.PcQScore == 10), false);
            }
            else if (e.Item == this.barButtonRemoveMQS1)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MQScore == 1 || w.Keyword.MQScore == 2), false);
            }
            else if (e.Item == this.barButtonRemoveMQS2)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MQScore == 3 || w.Keyword.MQScore == 4), false);
            }
            else if (e.Item == this.barButtonRemoveMQS3)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MQScore == 5 || w.Keyword.MQScore == 6), false);
            }
            else if (e.Item == this.barButtonRemoveMQS4)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MQScore == 7 || w.Keyword.MQScore == 8), false);
            }
            else if (e.Item == this.barButtonRemoveMQS5)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MQScore == 9 || w.Keyword.MQScore == 10), false);
            }
            else if (e.Item == this.barButtonRemoveExact)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MatchType == VALNOTRA.Common.WordMatchType.精确), false);
            }
            else if (e.Item == this.barButtonRemoveAbroad)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MatchType == VALNOTRA.Common.WordMatchType.广泛), false);
            }
            else if (e.Item == this.barButtonRemovePhraseCore)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MatchType == VALNOTRA.Common.WordMatchType.短语), false);
            }
            else if (e.Item == this.barButtonRemovePhraseExact)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MatchType == VALNOTRA.Common.WordMatchType.短语精确), false);
            }
            else if (e.Item == this.barButtonRemovePhraseSynonyms)
            {
                this.RemoveWordsFromTask(this.wordSource.Where(w => w.Keyword.MatchType == VALNOTRA.Common.WordMatchType.短语同义词), false);
            }
            else if (e.Item == this.barButtonRemoveDuplicateClicks)
            {
                this.RemoveDuplicatedWordsByProperty(w => w.Clicks);
            }
            else if (e.Item == this.barButtonRemoveDuplicateMQS)
            {
                this.RemoveDuplicatedWordsByProperty(w => w.Keyword.MQScore);
            }
            else if (e.Item == this.barButtonRemoveDuplicatePCQS)
            {
                this.RemoveDuplicatedWordsByProperty(w => w.Keyword.PcQScore);
            }
        }

        /// <summary>
        /// Remove words which are duplicated, except 1. Remove duplicate words by given propertis.
        /// </summary>
        /// <typeparam name="TProp">Type of property</typeparam>
        /// <param name="orderFunc">Function to get the property</param>
        private void RemoveDuplicatedWordsByProperty<TProp>(Func<AutoBidKeyword, TProp> orderFunc)
        {
            if (this.wordSource != null && this.wordSource.Any())
            {
                var duplicatesList = new List<AutoBidKeyword>();
                var wordsGrouped = this.wordSource.GroupBy(w => w.Keyword.WordName, AutoBidKeywordNameComparer.Default);
                foreach (var group in wordsGrouped)
                {
                    var count = group.Count();
                    if (count > 1)
                    {
                        var dupes = group.OrderBy(orderFunc).Take(count - 1).ToArray();
                        duplicatesList.AddRange(dupes);
                    }
                }

                if (duplicatesList.Any())
                {
                    this.RemoveWordsFromTask(duplicatesList, false);
                }
            }
        }

        #endregion
    }
}
