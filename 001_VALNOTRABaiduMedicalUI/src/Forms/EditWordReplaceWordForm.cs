using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 替换关键词：获取排名和实况时用替换词代替关键词搜索；清空即不再替换
    /// </summary>
    public class EditWordReplaceWordForm : XtraForm
    {
        public EditWordReplaceWordForm(string name, string replace)
        {
            InitializeComponent();
            labelWord.Text = string.Format("关键词：{0}", name);
            // A null replace word shows as an empty box.
            textBoxReplace.Text = replace ?? string.Empty;
            // Starts as the passed value, possibly null, so after Cancel ReplaceWord is the
            // original, unchanged.
            ReplaceWord = replace;
        }

        /// <summary>
        /// 点“确定”时输入的替换词（去掉首尾空白，可为空）
        /// </summary>
        public string ReplaceWord { get; private set; }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            // After 确定 this is never null. Whitespace-only input becomes an empty string, meaning
            // no replacement.
            ReplaceWord = textBoxReplace.Text.Trim();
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
        private Label labelWord;
        private Label labelReplace;
        private TextBox textBoxReplace;
        private SimpleButton simpleButtonOk;
        private SimpleButton simpleButtonCancel;

        private void InitializeComponent()
        {
            this.labelWord = new Label { Name = "labelWord", AutoSize = true, Location = new Point(16, 16) };
            this.labelReplace = new Label { Name = "labelReplace", AutoSize = true, Location = new Point(16, 50), Text = "替换为：" };
            this.textBoxReplace = new TextBox { Name = "textBoxReplace", Location = new Point(80, 46), Size = new Size(220, 22), TabIndex = 0 };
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
            // EditWordReplaceWordForm
            // 
            this.AcceptButton = this.simpleButtonOk;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new Size(312, 124);
            this.Controls.AddRange(new Control[] { this.labelWord, this.labelReplace, this.textBoxReplace, this.simpleButtonOk, this.simpleButtonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditWordReplaceWordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "替换关键词";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
