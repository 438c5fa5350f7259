using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 修改推广计划的移动出价比例（移动出价 = PC出价 × 比例），输入在“确定”时检查
    /// </summary>
    public class EditWordMFactorForm : XtraForm
    {
        #region Field

        /// <summary>
        /// 移动出价比例的范围
        /// </summary>
        const float MinFactor = 0.1f;
        /// <summary>
        /// Both bounds are inclusive: 0.1 and 10 are accepted, and 0.09 is rejected.
        /// </summary>
        const float MaxFactor = 10f;
        float _factor;

        #endregion

        public EditWordMFactorForm(string planName)
        {
            InitializeComponent();
            labelPlan.Text = string.Format("推广计划：{0}", planName);
        }

        /// <summary>
        /// Returns 0 until 确定 succeeds, so read it only when DialogResult is OK.
        /// </summary>
        public float GetNewMFactor()
        {
            return _factor;
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            float factor;
            if (string.IsNullOrWhiteSpace(textBoxFactor.Text))
            {
                XtraMessageBox.Show(this, "请输入移动出价比例。", "消息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // TryParse uses the current culture, so the decimal separator follows system settings.
            if (!float.TryParse(textBoxFactor.Text.Trim(), out factor) || factor < MinFactor || factor > MaxFactor)
            {
                XtraMessageBox.Show(this, string.Format("移动出价比例须在 {0:F1}~{1:F1} 之间。", MinFactor, MaxFactor), "消息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The range is checked before rounding to two places, half away from zero. For
            // example, 0.125 becomes 0.13.
            _factor = (float)Math.Round(factor, 2, MidpointRounding.AwayFromZero);
            // Setting DialogResult closes the dialog, and the early returns above keep it open on
            // bad input.
            this.DialogResult = DialogResult.OK;
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private IContainer components;
        private Label labelPlan;
        private Label labelFactor;
        private TextBox textBoxFactor;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;

        private void InitializeComponent()
        {
            this.labelPlan = new Label { Name = "labelPlan", AutoSize = true, Location = new Point(16, 16) };
            this.labelFactor = new Label { Name = "labelFactor", AutoSize = true, Location = new Point(16, 50), Text = "移动出价比例：" };
            this.textBoxFactor = new TextBox { Name = "textBoxFactor", Location = new Point(110, 46), Size = new Size(100, 22), TabIndex = 0 };
            this.simpleButtonOk = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Location = new Point(130, 86);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new Size(80, 26);
            this.simpleButtonOk.TabIndex = 1;
            this.simpleButtonOk.Text = "确定";
            this.simpleButtonOk.Click += new EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Location = new Point(220, 86);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new Size(80, 26);
            this.simpleButtonCancel.TabIndex = 2;
            this.simpleButtonCancel.Text = "取消";
            // 
            // EditWordMFactorForm
            // 
            this.AcceptButton = this.simpleButtonOk;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new Size(312, 124);
            this.Controls.AddRange(new Control[] { this.labelPlan, this.labelFactor, this.textBoxFactor, this.simpleButtonOk, this.simpleButtonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditWordMFactorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改移动出价比例";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
