/*
 * Raises EnterCompleted with the edit value when the user presses Enter or leaves the editor, but
 * only if the value changed since the last raise or SetValue call. The IsChanged flag links the
 * three handlers: it is set by EditValueChanged and cleared after each raise.
 */
namespace VALNOTRA.Report.UI.Control.Custom {
    using System;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.Utils.Design;
    using DevExpress.XtraEditors;

    public class EnterTextEdit : TextEdit
    {
        /// <summary>
        /// True once the value changes; cleared after EnterCompleted fires or SetValue runs.
        /// </summary>
        private bool IsChanged;
        public event Action<object> EnterCompleted;
        public EnterTextEdit()
        {
            KeyPress += new System.Windows.Forms.KeyPressEventHandler(EnterTextEdit_KeyPress);
            EditValueChanged += EnterTextEdit_EditValueChanged;
            this.Leave += EnterTextEdit_Leave;
        }
        void EnterTextEdit_Leave(object sender, EventArgs e)
        {
            if (EnterCompleted != null && IsChanged)
            {
                EnterCompleted(this.EditValue);
                this.IsChanged = false;
            }
        }
        void EnterTextEdit_EditValueChanged(object sender, EventArgs e)
        {
            IsChanged = true;
        }
        void EnterTextEdit_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && IsChanged && EnterCompleted != null)
            {
                EnterCompleted(this.EditValue);
                this.IsChanged = false;
            }
        }

        public void SetValue(string value)
        {
            base.Text = value;

            // Cleared after the assignment so a value set in code does not fire EnterCompleted on
            // the next Enter or leave.
            this.IsChanged = false;
        }
    }
}
