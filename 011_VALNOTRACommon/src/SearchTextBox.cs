/*
 * Search box built from a single-button DevExpress ButtonEdit whose button toggles between a
 * search icon and a clear icon. In search state, a click or Enter passes the trimmed, lower-cased
 * text to SearchButtonClicked and, with UseClearButton set, flips to clear state. A click in clear
 * state, or with empty text, raises ClearButtonClicked, restores the search icon and empties the
 * box. isQueryIconShown holds the current state, and SetButtonIcon is the one place that changes
 * it together with the image; editing the text always returns the box to search state.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using VALNOTRA.Common.Properties;
using System.Drawing;

namespace VALNOTRA.Common
{
    public class SearchTextBox : System.Windows.Forms.UserControl
    {
        private DevExpress.XtraEditors.ButtonEdit buttonEdit;


        private Image SearchIamge16
        {
            get { return Resources.Search_16; }
        }

        private Image ClearImage16
        {
            get { return Resources.Clear_16; }
        }

        private Action<string> searchButtonClicked;
        private Action clearButtonClicked;
        /// <summary>
        /// Starts false although InitControls shows the search icon, so until the text is first
        /// edited a click takes the clear branch.
        /// </summary>
        private bool isQueryIconShown;

        public bool IsAlowSearchSpace { get; set; }

        public SearchTextBox()
        {
            InitializeComponent();

            InitControls();

            IsAlowSearchSpace = false;
        }

        public string NullValuePrompt
        {
            set { this.buttonEdit.Properties.NullValuePrompt = value; }
        }

        private void InitializeComponent()
        {
            this.buttonEdit = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonEdit
            // 
            this.buttonEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonEdit.Location = new System.Drawing.Point(0, 0);
            this.buttonEdit.Margin = new System.Windows.Forms.Padding(0);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
            this.buttonEdit.Properties.NullValuePrompt = "请输入搜索词";
            this.buttonEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.buttonEdit.Size = new System.Drawing.Size(105, 21);
            this.buttonEdit.TabIndex = 0;
            this.buttonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit_ButtonClick);
            this.buttonEdit.EditValueChanged += new System.EventHandler(this.buttonEdit_EditValueChanged);
            // 
            // SearchTextBox
            // 
            this.Controls.Add(this.buttonEdit);
            this.Name = "SearchTextBox";
            this.Size = new System.Drawing.Size(105, 22);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchTextBox_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 用于捕捉【按Enter】时的事件
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Enter)
            {
                // Enter is caught here before the inner editor handles it and is turned into a
                // click on the only button, so it follows the same search-or-clear logic;
                // returning true stops further processing.
                this.buttonEdit.PerformClick(buttonEdit.Properties.Buttons[0]);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            this.buttonEdit.Properties.Buttons[0].Image = SearchIamge16;
        }

        /// <summary>
        /// 当按钮点击时，触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (isQueryIconShown)
            {
                // Empty or null text in search state falls through to the clear branch below, so a
                // click on an empty box raises ClearButtonClicked rather than a search.
                if (this.buttonEdit.EditValue != null && !string.IsNullOrEmpty(this.buttonEdit.EditValue.ToString()))
                {
                    if (searchButtonClicked != null)
                    {
                        var temp = this.buttonEdit.EditValue.ToString();
                        // Whitespace-only text is sent as a single space, while other text is
                        // trimmed and lower-cased, e.g. "  Abc " is sent as "abc".
                        if (string.IsNullOrEmpty(temp.Trim()))
                        {
                            searchButtonClicked(" ");
                        }
                        else
                        {
                            searchButtonClicked(temp.Trim().ToLower());
                        }

                        // Without UseClearButton the icon stays on search, so each click searches
                        // again.
                        if (this.UseClearButton)
                            SetButtonIcon(false);
                    }

                }
                else
                {
                    if (clearButtonClicked != null)
                        clearButtonClicked();

                    SetButtonIcon(true);

                    this.buttonEdit.EditValue = string.Empty;
                }
            }
            else
            {
                if (clearButtonClicked != null)
                    clearButtonClicked();

                SetButtonIcon(true);

                this.buttonEdit.EditValue = string.Empty;
            }
        }

        /// <summary>
        /// 设置按钮的图标
        /// </summary>
        /// <param name="isQueryIcon">是否是查询图标</param>
        private void SetButtonIcon(bool isQueryIcon)
        {
            isQueryIconShown = isQueryIcon;
            buttonEdit.Properties.Buttons[0].Image = isQueryIcon ? SearchIamge16 : ClearImage16;
        }

        /// <summary>
        /// 当文本发生改变时，改变按钮的图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Any edit while the clear icon shows switches back to search, so the next click
            // searches the new text instead of clearing.
            if (!isQueryIconShown)
            {
                SetButtonIcon(true);
            }
        }


        /// <summary>
        /// 搜索框按Enter时，触发搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Enter && isQueryIconShown)
            {
                buttonEdit_ButtonClick(buttonEdit, new ButtonPressedEventArgs(buttonEdit.Properties.Buttons[0]));
            }
            // Marks every key on the UserControl itself as handled, not only Enter.
            e.Handled = true;
        }


        public bool UseClearButton { get; set; }

        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="text">默认显示名称</param>
        public void SetDefaultText(string text)
        {
            buttonEdit.Properties.NullValuePrompt = text;
        }

        /// <summary>
        /// 清空文本框值
        /// </summary>
        public void ClearText()
        {
            buttonEdit.EditValue = string.Empty;
        }

        public event Action<string> SearchButtonClicked
        {
            add { searchButtonClicked += value; }
            remove { searchButtonClicked -= value; }
        }

        public event Action ClearButtonClicked
        {
            add { clearButtonClicked += value; }
            remove { clearButtonClicked -= value; }
        }
    }
}
