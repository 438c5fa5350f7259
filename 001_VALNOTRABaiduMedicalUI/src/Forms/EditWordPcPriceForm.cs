using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.Internal.Common.Common;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 修改出价：统一出价，或在每个词原价的基础上按金额、按比例增减。
    /// 输入在“确定”时检查；每个词的新价由 GetNewPrice 从它的当前价算出，限制在出价范围内。
    /// </summary>
    public class EditWordPcPriceForm : XtraForm
    {
        #region Field

        float _value;

        #endregion

        public EditWordPcPriceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read from config on every access, so the limits follow config changes.
        /// </summary>
        static float MinPrice
        {
            get { return CommonConfigManager.InternalConfig.DefaultMinBidLimit; }
        }

        static float MaxPrice
        {
            get { return CommonConfigManager.InternalConfig.DefaultMaxBidLimit; }
        }

        /// <summary>
        /// 按所选方式从当前出价算出新出价（保留两位小数，限制在出价范围内）
        /// </summary>
        public float GetNewPrice(float currentPrice)
        {
            // For 统一出价, _value is the price itself and currentPrice is ignored.
            double price = _value;
            if (radioAmount.Checked)
            {
                price = currentPrice + _value;
            }
            else if (radioPercent.Checked)
            {
                // Example: current 2.00 with -15 gives 2.00 × 0.85 = 1.70.
                price = currentPrice * (1 + _value / 100.0);
            }
            price = Math.Round(price, 2, MidpointRounding.AwayFromZero);
            // Amount and percent results outside the bid limits are capped here silently, not
            // rejected. For example, 1.00 plus -5 becomes MinPrice.
            return (float)Math.Min(MaxPrice, Math.Max(MinPrice, price));
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            string message = null;
            float value;
            if (string.IsNullOrWhiteSpace(textBoxValue.Text))
            {
                message = "请输入出价。";
            }
            else if (!float.TryParse(textBoxValue.Text.Trim(), out value))
            {
                message = "请输入正确的数字。";
            }
            else if (radioPrice.Checked && (value < MinPrice || value > MaxPrice))
            {
                message = string.Format("出价超出限制范围。({0:F2}~{1:F2})", MinPrice, MaxPrice);
            }
            else if (radioPercent.Checked && value <= -100)
            {
                message = "降价比例必须小于100%。";
            }
            else
            {
                // _value changes only when every check passes, so a rejected input keeps the
                // previous value.
                _value = value;
            }
            if (message != null)
            {
                XtraMessageBox.Show(this, message, "消息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            // This fires for both the unchecked and the checked button, but the result depends
            // only on radioPercent.
            labelUnit.Text = radioPercent.Checked ? "%" : "元";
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
        private RadioButton radioPrice;
        private RadioButton radioAmount;
        private RadioButton radioPercent;
        private TextBox textBoxValue;
        private Label labelUnit;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;

        private void InitializeComponent()
        {
            this.radioPrice = new RadioButton { Name = "radioPrice", Checked = true, Location = new Point(16, 12), Width = 300, Text = "统一出价为" };
            this.radioAmount = new RadioButton { Name = "radioAmount", Location = new Point(16, 38), Width = 300, Text = "在原出价上增减（元，降价填负数）" };
            this.radioPercent = new RadioButton { Name = "radioPercent", Location = new Point(16, 64), Width = 300, Text = "在原出价上按比例增减（%，降价填负数）" };
            this.textBoxValue = new TextBox { Name = "textBoxValue", Location = new Point(34, 96), Size = new Size(120, 22), TabIndex = 3 };
            this.labelUnit = new Label { Name = "labelUnit", AutoSize = true, Location = new Point(160, 99), Text = "元" };
            this.simpleButtonOk = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            this.SuspendLayout();
            this.radioPrice.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.radioAmount.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.radioPercent.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Location = new Point(150, 134);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new Size(80, 26);
            this.simpleButtonOk.TabIndex = 4;
            this.simpleButtonOk.Text = "确定";
            this.simpleButtonOk.Click += new EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Location = new Point(240, 134);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new Size(80, 26);
            this.simpleButtonCancel.TabIndex = 5;
            this.simpleButtonCancel.Text = "取消";
            // 
            // EditWordPcPriceForm
            // 
            this.AcceptButton = this.simpleButtonOk;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new Size(332, 172);
            this.Controls.AddRange(new Control[] { this.radioPrice, this.radioAmount, this.radioPercent, this.textBoxValue, this.labelUnit, this.simpleButtonOk, this.simpleButtonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditWordPcPriceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改出价";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
