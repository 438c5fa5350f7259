using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 搜索添加关键词：在账户的本地物料中按计划和关键词搜索，选中的关键词由调用方加入任务（WordsToAdd）
    /// </summary>
    public class AddingWordsForm : XtraForm
    {
        #region Field

        VALNOTRAAccountData _account;
        List<VALNOTRAPlanData> _plans;
        List<VALNOTRAWordData> _words = new List<VALNOTRAWordData>();

        #endregion

        public AddingWordsForm(VALNOTRAAccountData account)
        {
            InitializeComponent();
            _account = account;
            // WordsToAdd is never null. It stays empty unless "添加" succeeds with a selection.
            WordsToAdd = new VALNOTRAWordData[0];
            // With no account, or no plans from the store, the list is empty and only "全部计划" is
            // offered.
            _plans = account == null ? new List<VALNOTRAPlanData>() : (LocalDataBLL.Default.GetAllPlan(account.ID) ?? new List<VALNOTRAPlanData>());
            // Index 0 is "全部计划", so plan i sits at combo index i + 1.
            comboBoxPlan.Items.Add("全部计划");
            comboBoxPlan.Items.AddRange(_plans.Select(p => (object)p.Name).ToArray());
            comboBoxPlan.SelectedIndex = 0;
        }

        /// <summary>
        /// 点“添加”时选中的关键词
        /// </summary>
        public IEnumerable<VALNOTRAWordData> WordsToAdd { get; private set; }

        private void simpleButtonSearch_Click(object sender, EventArgs e)
        {
            if (_account == null)
                return;
            // 多个搜索词用空格、逗号或分号分开；计划为“全部计划”时在所有计划中搜索
            var searchKeywords = textBoxSearch.Text.Split(new[] { ' ', '　', ',', '，', ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
            // A null planIds searches all plans.
            var planIds = comboBoxPlan.SelectedIndex > 0 ? new[] { _plans[comboBoxPlan.SelectedIndex - 1].ID } : null;
            try
            {
                // A null result becomes an empty list, so the count label shows 0.
                _words = LocalDataBLL.Default.GetKeywordsForSearch(_account.ID, planIds, searchKeywords) ?? new List<VALNOTRAWordData>();
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(this, "搜索关键词失败：" + ex.Message, "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the previous results and count stay on screen.
                return;
            }
            gridControlWords.DataSource = _words;
            labelCount.Text = string.Format("共找到 {0} 个关键词", _words.Count);
        }

        private void simpleButtonAdd_Click(object sender, EventArgs e)
        {
            // Row handles are mapped to word objects. OfType drops anything that is not a word
            // row.
            var selected = gridViewWords.GetSelectedRows().Select(h => gridViewWords.GetRow(h)).OfType<VALNOTRAWordData>().ToList();
            if (!selected.Any())
            {
                XtraMessageBox.Show(this, "请选择要添加的关键词。", "消息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            WordsToAdd = selected;
            // Setting DialogResult closes the modal form. The caller reads WordsToAdd afterwards.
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
        private ComboBox comboBoxPlan;
        private TextBox textBoxSearch;
        private SimpleButton simpleButtonSearch;
        private GridControl gridControlWords;
        private GridView gridViewWords;
        private Label labelCount;
        private SimpleButton simpleButtonAdd;
        private SimpleButton simpleButtonCancel;

        private void InitializeComponent()
        {
            this.labelPlan = new Label();
            this.comboBoxPlan = new ComboBox();
            this.textBoxSearch = new TextBox();
            this.simpleButtonSearch = new SimpleButton();
            this.gridControlWords = new GridControl();
            this.gridViewWords = new GridView();
            this.labelCount = new Label();
            this.simpleButtonAdd = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // labelPlan
            // 
            this.labelPlan.AutoSize = true;
            this.labelPlan.Location = new Point(12, 16);
            this.labelPlan.Name = "labelPlan";
            this.labelPlan.Text = "推广计划：";
            // 
            // comboBoxPlan
            // 
            this.comboBoxPlan.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPlan.Location = new Point(84, 12);
            this.comboBoxPlan.Name = "comboBoxPlan";
            this.comboBoxPlan.Size = new Size(150, 22);
            this.comboBoxPlan.TabIndex = 0;
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new Point(244, 12);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new Size(250, 22);
            this.textBoxSearch.TabIndex = 1;
            // 
            // simpleButtonSearch
            // 
            this.simpleButtonSearch.Location = new Point(504, 10);
            this.simpleButtonSearch.Name = "simpleButtonSearch";
            this.simpleButtonSearch.Size = new Size(80, 26);
            this.simpleButtonSearch.TabIndex = 2;
            this.simpleButtonSearch.Text = "搜索";
            this.simpleButtonSearch.Click += new EventHandler(this.simpleButtonSearch_Click);
            // 
            // gridControlWords
            // 
            this.gridControlWords.Location = new Point(12, 44);
            this.gridControlWords.MainView = this.gridViewWords;
            this.gridControlWords.Name = "gridControlWords";
            this.gridControlWords.Size = new Size(572, 340);
            this.gridControlWords.TabIndex = 3;
            this.gridControlWords.ViewCollection.AddRange(new BaseView[] { this.gridViewWords });
            // 
            // gridViewWords
            // 
            this.gridViewWords.Columns.AddRange(new GridColumn[] {
                new GridColumn { Caption = "关键词", FieldName = "Name", VisibleIndex = 0, Width = 200 },
                new GridColumn { Caption = "推广计划", FieldName = "PlanName", VisibleIndex = 1, Width = 130 },
                new GridColumn { Caption = "推广单元", FieldName = "UnitName", VisibleIndex = 2, Width = 130 },
                new GridColumn { Caption = "出价", FieldName = "Price", VisibleIndex = 3, Width = 70 } });
            this.gridViewWords.GridControl = this.gridControlWords;
            this.gridViewWords.Name = "gridViewWords";
            this.gridViewWords.OptionsBehavior.Editable = false;
            this.gridViewWords.OptionsSelection.MultiSelect = true;
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.Location = new Point(12, 398);
            this.labelCount.Name = "labelCount";
            this.labelCount.Text = "输入关键词（多个用空格分开）后搜索，选中要添加的关键词。";
            // 
            // simpleButtonAdd
            // 
            this.simpleButtonAdd.Location = new Point(412, 392);
            this.simpleButtonAdd.Name = "simpleButtonAdd";
            this.simpleButtonAdd.Size = new Size(80, 26);
            this.simpleButtonAdd.TabIndex = 4;
            this.simpleButtonAdd.Text = "添加";
            this.simpleButtonAdd.Click += new EventHandler(this.simpleButtonAdd_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Location = new Point(504, 392);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new Size(80, 26);
            this.simpleButtonCancel.TabIndex = 5;
            this.simpleButtonCancel.Text = "取消";
            // 
            // AddingWordsForm
            // 
            this.AcceptButton = this.simpleButtonSearch;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new Size(596, 430);
            this.Controls.Add(this.labelPlan);
            this.Controls.Add(this.comboBoxPlan);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.simpleButtonSearch);
            this.Controls.Add(this.gridControlWords);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.simpleButtonAdd);
            this.Controls.Add(this.simpleButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddingWordsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "搜索添加关键词";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
