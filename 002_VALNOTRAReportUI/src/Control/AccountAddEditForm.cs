using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.UI.Control
{
    /// <summary>
    /// 添加或编辑账户：选择搜索引擎，填写账户名、密码（百度还有 Token）。
    /// 按确定时把输入写入 Account（添加时新建账户对象，编辑时改原账户的密码和 Token），
    /// 验证和保存由账户管理窗口在本窗口关闭时完成。
    /// </summary>
    public class AccountAddEditForm : Form
    {
        #region field
        /// <summary>
        /// Readonly, but set in the edit constructor after this() has run.
        /// </summary>
        private readonly bool isEdit;
        #endregion

        #region ctor
        /// <summary>
        /// 添加账户
        /// </summary>
        public AccountAddEditForm()
        {
            InitializeComponent();
            // Item positions follow the dictionary's enumeration order. SelectedEngine maps an
            // index back through the same order, so the two must stay in step.
            foreach (var engine in CommonCenter.DicSearchEngineTypes)
            {
                comboBoxEngine.Items.Add(engine.Value);
            }
            // Needs at least one engine, or this throws. Setting it fires SelectedIndexChanged, so
            // the Token row starts shown or hidden to match.
            comboBoxEngine.SelectedIndex = 0;
        }

        /// <summary>
        /// 编辑账户：搜索引擎和账户名不能改
        /// </summary>
        public AccountAddEditForm(VALNOTRAAccountBase account)
            : this()
        {
            isEdit = true;
            Account = account;
            this.Text = "编辑账户";
            // account.SeachEngineType must be a key of DicSearchEngineTypes. This second selection
            // re-runs the Token visibility handler.
            comboBoxEngine.SelectedIndex = CommonCenter.DicSearchEngineTypes.Keys.ToList().IndexOf(account.SeachEngineType);
            comboBoxEngine.Enabled = false;
            textBoxName.Text = account.Name;
            textBoxName.ReadOnly = true;
            textBoxPassword.Text = account.Password;
            if (account is BaiduAccount)
            {
                textBoxToken.Text = (account as BaiduAccount).Token;
            }
        }
        #endregion

        #region public
        /// <summary>
        /// 账户：添加时按确定后才有值
        /// </summary>
        public VALNOTRAAccountBase Account { get; set; }

        /// <summary>
        /// 输入的 Token（百度）
        /// </summary>
        public string NewToken
        {
            get { return textBoxToken.Text.Trim(); }
        }
        #endregion

        #region private
        private SearchEngineType SelectedEngine
        {
            get { return CommonCenter.DicSearchEngineTypes.Keys.ElementAt(comboBoxEngine.SelectedIndex); }
        }

        private void comboBoxEngine_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Token 只有百度账户需要
            bool isBaidu = SelectedEngine == SearchEngineType.Baidu;
            labelToken.Visible = isBaidu;
            textBoxToken.Visible = isBaidu;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The name is trimmed, but the password is kept exactly as typed.
            string name = textBoxName.Text.Trim();
            string password = textBoxPassword.Text;
            if (!isEdit)
            {
                // Any engine other than Baidu and Qihu becomes a SogouAccount.
                if (SelectedEngine == SearchEngineType.Baidu)
                {
                    Account = new BaiduAccount { Name = name, Password = password, Token = NewToken };
                }
                else if (SelectedEngine == SearchEngineType.Qihu)
                {
                    Account = new QihuAccount { Name = name, Password = password };
                }
                else
                {
                    Account = new SogouAccount { Name = name, Password = password };
                }
            }
            else
            {
                // Editing changes the passed-in account object itself, so the caller sees the new
                // password and Token at once.
                Account.Password = password;
                if (Account is BaiduAccount)
                {
                    (Account as BaiduAccount).Token = NewToken;
                }
            }
            // Setting DialogResult closes the modal dialog; no field is checked here.
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelEngine = new System.Windows.Forms.Label();
            this.comboBoxEngine = new System.Windows.Forms.ComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelToken = new System.Windows.Forms.Label();
            this.textBoxToken = new System.Windows.Forms.TextBox();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // labelEngine
            // 
            this.labelEngine.Location = new System.Drawing.Point(20, 23);
            this.labelEngine.Name = "labelEngine";
            this.labelEngine.Size = new System.Drawing.Size(70, 20);
            this.labelEngine.Text = "搜索引擎：";
            // 
            // comboBoxEngine
            // 
            this.comboBoxEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEngine.Location = new System.Drawing.Point(95, 20);
            this.comboBoxEngine.Name = "comboBoxEngine";
            this.comboBoxEngine.Size = new System.Drawing.Size(220, 20);
            this.comboBoxEngine.TabIndex = 0;
            this.comboBoxEngine.SelectedIndexChanged += new System.EventHandler(this.comboBoxEngine_SelectedIndexChanged);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(20, 58);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(70, 20);
            this.labelName.Text = "账户名称：";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(95, 55);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(220, 21);
            this.textBoxName.TabIndex = 1;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(20, 93);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(70, 20);
            this.labelPassword.Text = "密码：";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(95, 90);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(220, 21);
            this.textBoxPassword.TabIndex = 2;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // labelToken
            // 
            this.labelToken.Location = new System.Drawing.Point(20, 128);
            this.labelToken.Name = "labelToken";
            this.labelToken.Size = new System.Drawing.Size(70, 20);
            this.labelToken.Text = "Token：";
            // 
            // textBoxToken
            // 
            this.textBoxToken.Location = new System.Drawing.Point(95, 125);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.Size = new System.Drawing.Size(220, 21);
            this.textBoxToken.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(159, 170);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 170);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            // 
            // AccountAddEditForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 210);
            this.Controls.Add(this.labelEngine);
            this.Controls.Add(this.comboBoxEngine);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelToken);
            this.Controls.Add(this.textBoxToken);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountAddEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加账户";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelEngine;
        private System.Windows.Forms.ComboBox comboBoxEngine;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelToken;
        private System.Windows.Forms.TextBox textBoxToken;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        #endregion
    }
}
