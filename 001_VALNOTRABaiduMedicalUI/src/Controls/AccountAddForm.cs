using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    /// <summary>
    /// 添加账户：填写账户名、密码和 Token。验证、登录和保存由首页（HomeControl）在本窗口关闭时完成，
    /// 失败时窗口不关闭。
    /// </summary>
    public class AccountAddForm : XtraForm
    {
        public AccountAddForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Trimmed, so a name typed as only spaces comes back empty.
        /// </summary>
        public string AccountName { get { return textBoxName.Text.Trim(); } }

        /// <summary>
        /// Deliberately not trimmed, unlike AccountName and Token: leading or trailing spaces count
        /// as part of the password.
        /// </summary>
        public string Password { get { return textBoxPassword.Text; } }

        public string Token { get { return textBoxToken.Text.Trim(); } }

        #region designer
        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.labelPassword = new Label();
            this.textBoxPassword = new TextBox();
            this.labelToken = new Label();
            this.textBoxToken = new TextBox();
            this.buttonOK = new SimpleButton();
            this.buttonCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(20, 23);
            this.labelName.Size = new System.Drawing.Size(70, 20);
            this.labelName.Text = "账户名称：";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(95, 20);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(220, 21);
            this.textBoxName.TabIndex = 0;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(20, 58);
            this.labelPassword.Size = new System.Drawing.Size(70, 20);
            this.labelPassword.Text = "密码：";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(95, 55);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(220, 21);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // labelToken
            // 
            this.labelToken.Location = new System.Drawing.Point(20, 93);
            this.labelToken.Size = new System.Drawing.Size(70, 20);
            this.labelToken.Text = "Token：";
            // 
            // textBoxToken
            // 
            this.textBoxToken.Location = new System.Drawing.Point(95, 90);
            this.textBoxToken.Name = "textBoxToken";
            this.textBoxToken.Size = new System.Drawing.Size(220, 21);
            this.textBoxToken.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(159, 135);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "确定";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 135);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "取消";
            // 
            // AccountAddForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(340, 175);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelToken);
            this.Controls.Add(this.textBoxToken);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountAddForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "添加账户";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label labelName;
        private TextBox textBoxName;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Label labelToken;
        private TextBox textBoxToken;
        private SimpleButton buttonOK;
        private SimpleButton buttonCancel;
        #endregion
    }
}
