/*
 * Extends a DevExpress ButtonEdit into a search box whose first button switches between a search
 * action and a clear action, with the current mode tracked in isQueryIconShown. A button click or
 * the Enter key routes into buttonEdit_ButtonClick. That handler either raises SearchButtonClicked
 * with a normalised term, or raises ClearButtonClicked and empties the text. Any edit of the value
 * puts the button back into search mode.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System.Drawing;
using VALNOTRA.Report.UI.Properties;

namespace VALNOTRA.Report.UI.Control.Custom
{
    /// <summary>
    /// 带有搜索图标的文本框
    /// </summary>
    public class SearchButtonEdit : ButtonEdit
    {
        /// <summary>
        /// 点击搜索按钮事件，将搜索框的值传出
        /// </summary>
        public event Action<string> SearchButtonClicked;

        /// <summary>
        /// 清空事件
        /// </summary>
        public event Action ClearButtonClicked;

        /// <summary>
        /// 搜索框中显示的搜索图片
        /// </summary>
        private Image SearchIamge16
        {
            get
            {
                return Resources.Search_16;
            }
        }

        /// <summary>
        /// 搜索框中显示的清空图片
        /// </summary>
        private Image ClearImage16
        {
            get
            {
                return Resources.Clear_16;
            }
        }

        /// <summary>
        /// 是否支持空格搜索
        /// </summary>
        public bool IsAlowSearchSpace { get; set; }

        public SearchButtonEdit()
        {
            InitControls();
            IsAlowSearchSpace = false;
        }

        public string NullValuePrompt
        {
            set
            {
                this.Properties.NullValuePrompt = value;
            }
        }

        /// <summary>
        /// Enter is turned into a click on the first button, and returning true stops the base
        /// class from processing the key further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Return))
            {
                this.PerformClick(this.Properties.Buttons[0]);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        #region 初始化
        private void InitControls()
        {
            //设置按钮查询图标
            this.Properties.Buttons[0].Image = SearchIamge16;
            //添加第二个按钮
            this.Properties.Buttons.AddRange(new EditorButton[]{
                new EditorButton(ButtonPredefines.None)
            });
            this.Properties.NullValuePrompt = "请输入搜索词";
            this.Properties.NullValuePromptShowForEmptyValue = true;

            //设置按钮点击触发事件
            this.ButtonClick += new ButtonPressedEventHandler(buttonEdit_ButtonClick);
            this.EditValueChanged += new EventHandler(buttonEdit_EditValueChanged);
            this.KeyDown += new KeyEventHandler(SearchTextBox_KeyDown);
        }

        #region 事件处理
        /// <summary>
        /// 按钮图片切换事件
        /// </summary>
        void buttonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The handler does not read e.Button, so both buttons follow the same logic; which
            // branch runs depends only on isQueryIconShown and the current text.
            if (isQueryIconShown)
            {
                //点击搜索按钮
                if (this.EditValue != null
                    && !string.IsNullOrEmpty(this.EditValue.ToString()))
                {
                    // Searching, and the icon switch, happen only when SearchButtonClicked has a
                    // subscriber; without one, a click on non-empty text in search mode does
                    // nothing.
                    if (SearchButtonClicked != null)
                    {
                        // 去空格
                        var searchWord = this.EditValue.ToString();
                        // Text made only of spaces is sent as a single space; anything else is
                        // trimmed and lower-cased, so "  Foo Bar " becomes "foo bar".
                        if (string.IsNullOrEmpty(searchWord.Trim()))
                        {
                            //全空格
                            SearchButtonClicked.Invoke(" ");
                        }
                        else
                        {
                            SearchButtonClicked.Invoke(searchWord.Trim().ToLower());
                        }

                        // With UseClearButton set, a search flips the button to clear mode so the
                        // next click clears.
                        if (UseClearButton)
                        {
                            SetButtonIcon(false);
                        }
                    }
                }
                else
                {
                    // Empty text in search mode is treated as a clear: listeners are told first,
                    // then the icon is reset and the value emptied.
                    if (ClearButtonClicked != null)
                    {
                        ClearButtonClicked.Invoke();
                    }
                    SetButtonIcon(true);
                    this.EditValue = string.Empty;
                }
            }
            else
            {
                // In clear mode the click notifies ClearButtonClicked, returns to search mode and
                // empties the text; the resulting EditValueChanged finds search mode already set.
                if (ClearButtonClicked != null)
                {
                    ClearButtonClicked.Invoke();
                }
                SetButtonIcon(true);
                this.EditValue = string.Empty;
            }
        }

        /// <summary>
        /// 设置按钮为搜索或者清空图标
        /// </summary>
        /// <param name="isQueryIcon"></param>
        private void SetButtonIcon(bool isQueryIcon)
        {
            isQueryIconShown = isQueryIcon;
            this.Properties.Buttons[0].Image = isQueryIcon ? SearchIamge16 : ClearImage16;
        }

        /// <summary>
        /// Typing after a search turns the clear button back into a search button, so the new text
        /// can be submitted.
        /// </summary>
        void buttonEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!isQueryIconShown)
            {
                SetButtonIcon(true);
            }
        }

        /// <summary>
        /// 键盘操作事件
        /// </summary>
        void SearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            //按下了回车键，且显示的是搜索按钮
            if (e.KeyData == Keys.Return
                && isQueryIconShown)
            {
                // Calls the click handler directly, and only in search mode, so Enter pressed in
                // clear mode does not clear the text here.
                this.buttonEdit_ButtonClick(this,
                    new ButtonPressedEventArgs(this.Properties.Buttons[0]));
            }
            //取消换行
            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// When false, a search leaves the button in search mode instead of switching it to clear
        /// mode.
        /// </summary>
        public bool UseClearButton { get; set; }

        /// <summary>
        /// 是否显示搜索图标
        /// </summary>
        private bool isQueryIconShown = false;

        /// <summary>
        /// 设置搜索提醒文本
        /// </summary>
        /// <param name="text"></param>
        public void SetDefaultText(string text)
        {
            this.Properties.NullValuePrompt = text;
        }

        /// <summary>
        /// 清空输入
        /// </summary>
        public void ClearText()
        {
            // If the value actually changes, EditValueChanged fires and returns the button to
            // search mode.
            this.EditValue = string.Empty;
        }
        #endregion 初始化

    }
}
