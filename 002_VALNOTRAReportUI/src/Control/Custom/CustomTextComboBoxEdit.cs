/*
 * Wraps a DevExpress combo box so callers can fill it from a list of strings and then select or
 * read items by their text. DicIndex maps each item's list index to its string. InitilizeItems
 * must run first, because SetSelectedItem and GetSelectText look only in that map.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;

namespace VALNOTRA.Report.UI.Control.Custom
{
    public class CustomTextComboBoxEdit : ComboBoxEdit
    {
        Dictionary<int, object> DicIndex = new Dictionary<int, object>();

        /// <summary>
        /// 用文本集合初始化comboboxEdit
        /// </summary>
        public void InitilizeItems(List<string> texts)
        {
            Properties.Items.Clear();
            // Both lists are cleared together so the indexes from Items.Add restart at zero and
            // match the map keys.
            this.DicIndex.Clear();
            foreach (var KeyValuePair in texts)
            {
                int index = Properties.Items.Add(KeyValuePair);
                DicIndex.Add(index, KeyValuePair);
            }
        }

        /// <summary>
        /// 设置文本
        /// </summary>
        public void SetSelectedItem(string text)
        {
            if (text == null)
            {
                this.SelectedIndex = -1;
                return;
            }
            // Stops at the first match found, and a text not in the list leaves the current
            // selection unchanged.
            foreach (var kv in this.DicIndex)
            {
                if (kv.Value.Equals(text))
                {
                    this.SelectedIndex = kv.Key;
                    break;
                }
            }
        }

        public object GetSelectText()
        {
            // Returns null when nothing is selected (index -1); otherwise it returns the stored
            // string, not the editor's displayed text.
            if (this.SelectedIndex < 0)
            {
                return null;
            }
            else
            {
                return this.DicIndex[this.SelectedIndex];
            }
        }
    }
}
