/*
 * A DevExpress text editor that accepts only numeric text and reports a finished edit through
 * EnterCompleted. EditValueChanging checks each candidate text and cancels it when it does not
 * parse as an int or a double, depending on IsIntegerInput, or when it breaks the optional bounds.
 * Accepted changes set the changed flag, which Enter or Leave turn into a single EnterCompleted
 * call with EditValue. SetValue assigns text and clears the flag so values set in code are not
 * reported.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace VALNOTRA.Report.UI.Control.Custom
{
    public class EnterNumericTextEdit : TextEdit
    {
        private Action<object> enterCompleted;

        public EnterNumericTextEdit()
        {
            this.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(NumericTextEdit_EditValueChanging);
            EditValueChanged += new EventHandler(NumericTextEdit_EditValueChanged);
            Leave += new EventHandler(NumericTextEdit_Leave);
            KeyPress += new KeyPressEventHandler(NumericTextEdit_KeyPress);
        }

        void NumericTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        void NumericTextEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter only reports when something changed since the last report, so pressing Enter
            // repeatedly raises EnterCompleted once.
            if (e.KeyChar == '\r')
                if (IsChanged)
                    if (enterCompleted != null)
                    {
                        enterCompleted(EditValue);
                        IsChanged = false;
                    }
        }

        void NumericTextEdit_Leave(object sender, EventArgs e)
        {
            if (enterCompleted != null && IsChanged)
            {
                enterCompleted(EditValue);
                IsChanged = false;
            }
        }

        /// <summary>
        /// 是否允许输入整数。
        /// </summary>
        public bool IsIntegerInput { get; set; }

        /// <summary>
        /// 是否允许空值输入。
        /// </summary>
        public bool IsAlowNullInput { get; set; }

        /// <summary>
        /// 允许输入的最大数。
        /// </summary>
        public double? MaxValue { get; set; }

        /// <summary>
        /// 允许输入的最小数。
        /// </summary>
        public double? MinValue { get; set; }

        /// <summary>
        /// 当值发生改变时、判断是否允许值改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NumericTextEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // A null new value becomes empty text, and empty text is always accepted, so the field
            // can be cleared whatever the bounds.
            var value = (e.NewValue ?? string.Empty).ToString();
            if (string.IsNullOrEmpty(value))
                return;

            if (IsIntegerInput)
            {
                int intValue = 0;
                // Any text int.TryParse rejects is cancelled, so in integer mode "1.5" or "12a"
                // never reach the editor.
                if (int.TryParse(value, out intValue))
                {
                    // A null bound is not checked, so either limit can be left open. For example,
                    // with MinValue 0 and MaxValue 100, both "101" and "-1" are cancelled.
                    // A non-negative value below the minimum is kept while typing, since further
                    // digits can still bring it into range.
                    if ((MinValue is double && intValue < MinValue && intValue < 0)
                        || (MaxValue is double && intValue > MaxValue))
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                double doubleValue = 0;
                // double.TryParse uses the current culture, so the accepted decimal separator
                // follows the machine settings; for example, with MaxValue 10, "10.5" parses and
                // is then cancelled by the bound check below.
                if (double.TryParse(value, out doubleValue))
                {
                    if ((MinValue is double && doubleValue < MinValue && doubleValue < 0)
                        || (MaxValue is double && doubleValue > MaxValue))
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 输入长度
        /// </summary>
        public int MaxLength
        {
            // Write-only; forwards the character limit straight to the editor's
            // Properties.MaxLength.
            set { this.Properties.MaxLength = value; }
        }

        /// <summary>
        /// Changed flag set by EditValueChanged and cleared whenever EnterCompleted fires or
        /// SetValue runs, so one edit is reported at most once.
        /// </summary>
        private bool IsChanged;

        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(string value)
        {
            this.Text = value;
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
