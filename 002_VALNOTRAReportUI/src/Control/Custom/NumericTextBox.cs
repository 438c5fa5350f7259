/*
 * A WinForms text box that filters typed characters so that only digits, backspace and, in decimal
 * mode, a single dot get through, and that blocks the Ctrl+V shortcut. Filtering happens in
 * KeyPress and reads IsIntegerInput on every key, so the mode can be switched at any time.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace VALNOTRA.Report.UI.Control.Custom
{
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            IsIntegerInput = false;
            MaxValue = 0;
            KeyDown += NumericTextBox_KeyDown;
            KeyPress += NumericTextBox_KeyPress;
            TextChanged += NumericTextBox_TextChanged;
        }

        void NumericTextBox_TextChanged(object sender, EventArgs e)
        {
        }

        void NumericTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                e.Handled = true;//禁用Ctrl+V文本框快捷键。
            }
        }

        void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (IsIntegerInput)
            {
                // Character code 8 is backspace; it is let through so the user can still delete in
                // integer mode.
                if (!(Char.IsNumber(e.KeyChar) || e.KeyChar == 8))
                {
                    e.Handled = true;
                    return;
                }

            }
            else
            {
                // The dot test looks at the whole current text, not at the caret, so once "1.5" is
                // entered any further dot is refused.
                if (e.KeyChar == '.' && ((TextBox)sender).Text.Contains('.'))
                {
                    e.Handled = true;
                    return;
                }

                // Anything that is not backspace, a digit or a dot is dropped, so a minus sign or
                // a letter never reaches the text.
                if (e.KeyChar != 8 && !Char.IsNumber(e.KeyChar) && e.KeyChar != '.')
                {
                    e.Handled = true;
                }
            }

        }

        /// <summary>
        /// 是否整数文本框
        /// </summary>
        public bool IsIntegerInput { get; set; }

        /// <summary>
        /// 设置最大值
        /// </summary>
        public double? MaxValue { get; set; }
    }
}
