/*
 * Two numeric input editors. NumericTextBox filters each typed key: in integer mode it accepts
 * only digits and backspace, and otherwise digits, backspace and one decimal point; Ctrl+V is
 * swallowed. NumericTextEdit instead checks the whole proposed value and rejects non-empty text
 * that does not parse as a double.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            IsIntegerInput = false;
            this.MaxValue = 0;
            this.KeyDown += NumericTextBox_KeyDown;
            this.KeyPress += NumericTextBox_KeyPress;
            this.TextChanged += NumericTextBox_TextChanged;
        }


        void NumericTextBox_TextChanged(object sender, EventArgs e)
        {
        }

        void NumericTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The paste shortcut is blocked because pasted text would not pass through the
            // per-character KeyPress filter.
            if (e.Control && e.KeyCode == Keys.V) e.Handled = true;
        }

        void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this.IsIntegerInput)
            {
                // Char 8 is backspace; char.IsNumber also accepts non-ASCII Unicode digits, not
                // only 0 to 9.
                if (!char.IsNumber(e.KeyChar) && e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
            else
            {
                // A second decimal point is refused whenever the text already holds one, e.g. '.'
                // is blocked in "3.1" but accepted in "31".
                if (e.KeyChar == '.' && ((TextBox)sender).Text.Contains('.'))
                {
                    e.Handled = true;
                    return;
                }

                if (e.KeyChar != 8 && !char.IsNumber(e.KeyChar) && e.KeyChar != '.')
                {
                    e.Handled = true;
                }
            }
        }


        /// <summary>
        /// 是否只能输入整数
        /// </summary>
        public bool IsIntegerInput { get; set; }


        public double? MaxValue { get; set; }
    }
    public class NumericTextEdit : TextEdit
    {
        public NumericTextEdit()
        {
            this.EditValueChanging += NumericTextEdit_EditValueChanging;
        }
        void NumericTextEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            string value = (e.NewValue ?? string.Empty).ToString();

            // Clearing the editor is always allowed; for other text, "12.5" passes while "12a"
            // cancels the change.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            double result;

            if (!double.TryParse(value, out result))
            {
                e.Cancel = true;
            }
        }

        public int MaxLength
        {
            set
            {
                this.Properties.MaxLength = value;
            }
        }
    }
}
