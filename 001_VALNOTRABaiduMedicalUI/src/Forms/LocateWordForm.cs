using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 定位关键词：显示关键词在账户中的位置（账户、推广计划、推广单元、关键词），取自本地物料
    /// </summary>
    public class LocateWordForm : XtraForm
    {
        #region Field

        VALNOTRAWordData _word;

        #endregion

        /// <summary>
        /// cookie 为账户已登录的 Cookie（调用方确保有效后传入），用来找到关键词所属的账户
        /// </summary>
        public LocateWordForm(VALNOTRAWordData word, string cookie)
        {
            InitializeComponent();
            _word = word;
            string planName = word.PlanName;
            string unitName = word.UnitName;
            // If no logged-in cookie matches, the account box stays empty and the plan and unit
            // names fall back to the ones stored on the word.
            BaiduAccountCookie accountCookie = CookieManager.FindCookie(cookie);
            VALNOTRAAccountData account = accountCookie == null ? null : accountCookie.Account;
            if (account != null)
            {
                textBoxAccount.Text = account.Name;
                var plan = LocalDataBLL.Default.GetAllPlan(account.ID).FirstOrDefault(p => p.ID == word.PlanID);
                // A keyword's ParentID is its unit's ID. Names from local material take
                // precedence, and a plan or unit not found locally keeps the word's own name.
                var unit = LocalDataBLL.Default.GetAllUnit(account.ID).FirstOrDefault(u => u.ID == word.ParentID);
                planName = plan == null ? planName : plan.Name;
                unitName = unit == null ? unitName : unit.Name;
            }
            // Shown as e.g. "Brand（ID：123）".
            textBoxPlan.Text = string.Format("{0}（ID：{1}）", planName, word.PlanID);
            textBoxUnit.Text = string.Format("{0}（ID：{1}）", unitName, word.ParentID);
            textBoxWord.Text = string.Format("{0}（ID：{1}）", word.Name, word.ID);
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
        private TextBox textBoxAccount;
        private TextBox textBoxPlan;
        private TextBox textBoxUnit;
        private TextBox textBoxWord;
        private SimpleButton simpleButtonClose;

        private void InitializeComponent()
        {
            this.textBoxAccount = new TextBox();
            this.textBoxPlan = new TextBox();
            this.textBoxUnit = new TextBox();
            this.textBoxWord = new TextBox();
            this.simpleButtonClose = new SimpleButton();
            this.SuspendLayout();
            int y = 14;
            foreach (var item in new[] { Tuple.Create("账户：", this.textBoxAccount), Tuple.Create("推广计划：", this.textBoxPlan), Tuple.Create("推广单元：", this.textBoxUnit), Tuple.Create("关键词：", this.textBoxWord) })
            {
                this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, y + 3), Text = item.Item1 });
                item.Item2.Location = new Point(84, y);
                item.Item2.ReadOnly = true;
                item.Item2.Size = new Size(300, 22);
                this.Controls.Add(item.Item2);
                y += 32;
            }
            // 
            // simpleButtonClose
            // 
            this.simpleButtonClose.DialogResult = DialogResult.Cancel;
            this.simpleButtonClose.Location = new Point(304, y);
            this.simpleButtonClose.Name = "simpleButtonClose";
            this.simpleButtonClose.Size = new Size(80, 26);
            this.simpleButtonClose.Text = "关闭";
            // 
            // LocateWordForm
            // 
            this.CancelButton = this.simpleButtonClose;
            this.ClientSize = new Size(396, y + 38);
            this.Controls.Add(this.simpleButtonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocateWordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "定位关键词";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
