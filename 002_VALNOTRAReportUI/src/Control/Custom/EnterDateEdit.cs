/*
 * Wraps a DevExpress date editor so that a user's edit is reported through EnterCompleted once,
 * when Enter is pressed or focus leaves. EditValueChanged marks the value as changed, and the
 * Enter and Leave handlers raise the event with EditValue and clear that mark. SetValue also
 * clears it, so values set in code are not reported.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VALNOTRA.Report.UI.Control.Custom
{
    public class EnterDateEdit : DateEdit
    {
        private Action<object> enterCompleted;

        public EnterDateEdit()
        {
            this.KeyPress += new KeyPressEventHandler(EnterTextEdit_KeyPress);
            EditValueChanged += new EventHandler(EnterTextEdit_EditValueChanged);
            Leave += new EventHandler(EnterTextEdit_Leave);
        }

        void EnterTextEdit_Leave(object sender, EventArgs e)
        {
            if (enterCompleted != null && IsChanged)
            {
                enterCompleted(EditValue);
                IsChanged = false;
            }
        }

        /// <summary>
        /// Changed flag shared by the Enter and Leave handlers; clearing it on report keeps Enter
        /// followed by Leave from reporting the same value twice.
        /// </summary>
        private bool IsChanged;
        void EnterTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        void EnterTextEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                if (IsChanged)
                    if (enterCompleted != null)
                    {
                        enterCompleted(EditValue);
                        IsChanged = false;
                    }
        }

        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(string value)
        {
            this.Text = value;
            // Cleared after assigning Text, so even if the assignment raised EditValueChanged the
            // next Enter or Leave stays silent.
            IsChanged = false;
        }

        /// <summary>
        /// 选择Enter时的事件
        /// </summary>
        public event Action<object> EnterCompleted
        {
            add
            {
                enterCompleted += value;
            }
            remove
            {
                enterCompleted -= value;
            }
        }
    }
}
