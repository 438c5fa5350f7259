using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.ConfigModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Medical.Material;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    /// <summary>
    /// 竞价页的设置窗口：禁止关键词、定时设置、集团竞价（保存到任务），医院名设置（保存到账户），
    /// 常用设置（定时关机等，保存到系统配置）。保存成功后触发 SettingSaved 并关闭。
    /// </summary>
    public class SettingForm : XtraForm
    {
        #region Field

        SettingType _type;
        VALNOTRAAccountData _account;
        AutoBidTask _task;

        /// <summary>
        /// 统计时间范围的选项（同步数据时使用）
        /// </summary>
        static readonly PerformanceTimeRange[] TimeRanges = { PerformanceTimeRange.PreDay, PerformanceTimeRange.OneWeek, PerformanceTimeRange.OneMonth, PerformanceTimeRange.ThreeMonth };
        /// <summary>
        /// Index-aligned with TimeRanges. The combo box shows these texts and SaveSetting maps its
        /// SelectedIndex back into TimeRanges, so both arrays must keep the same length and order.
        /// </summary>
        static readonly string[] TimeRangeTexts = { "昨天", "最近一周", "最近一个月", "最近三个月" };

        #endregion

        public event Action<AutoBidTask, SettingType> SettingSaved;

        public SettingForm(SettingType type, VALNOTRAAccountData account, AutoBidTask task)
        {
            _type = type;
            _account = account;
            _task = task;
            // Must run before the Initialize* methods, which add their controls to panelSetting.
            InitializeComponent();
            // No setting controls are built here. OnLoad then shows a message and closes the form.
            if (IsMissingData)
            {
                return;
            }
            switch (type)
            {
                case SettingType.ForbidWord:
                    InitializeForbidWord();
                    break;
                case SettingType.Timer:
                    InitializeTimer();
                    break;
                case SettingType.Website:
                    InitializeWebsite();
                    break;
                case SettingType.AccountGroup:
                    InitializeAccountGroup();
                    break;
                default:
                    InitializeCommon();
                    break;
            }
        }

        /// <summary>
        /// 任务设置需要当前任务，医院名设置需要当前账户
        /// </summary>
        bool IsMissingData
        {
            get
            {
                // Website needs only the account, Common needs neither, and every other type needs
                // the task.
                if (_type == SettingType.Website)
                    return _account == null;
                return _type != SettingType.Common && _task == null;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (IsMissingData)
            {
                XtraMessageBox.Show(this, _type == SettingType.Website ? "请先选择账户。" : "请先选择竞价任务。", "消息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
        }

        #region 各类设置

        CheckBox checkEnabled;
        CheckBox checkOption1;
        CheckBox checkOption2;
        RadioButton radio1;
        RadioButton radio2;
        TextBox memoWords;
        DateTimePicker dateStart;
        DateTimePicker dateEnd;
        NumericUpDown numeric1;
        NumericUpDown numeric2;
        NumericUpDown numeric3;
        ComboBox comboTimeRange;

        private void InitializeForbidWord()
        {
            this.Text = "禁止关键词设置";
            checkEnabled = AddCheck("启用禁止关键词（含有以下任一词的关键词不参与竞价）", 12, _task.IsForbidKeywordFilterEnabled);
            checkOption1 = AddCheck("在关键词列表中显示禁止关键词", 38, _task.IsShowForbidKeyword);
            checkOption2 = AddCheck("获取禁止关键词的排名", 64, _task.IsShowForbidKeywordRank);
            AddLabel("禁止词（每行一个）：", 12, 94);
            memoWords = AddMemo(116, _task.ForbidKeywords);
        }

        private void InitializeTimer()
        {
            this.Text = "定时设置";
            checkEnabled = AddCheck("启用定时竞价", 12, _task.IsAutoBidScheduleEnabled);
            // Any schedule type other than Circle selects this option, and saving it writes
            // Period.
            radio1 = AddRadio("固定时段出价：在开始和结束时间之间，每次竞价结束后间隔指定分钟再竞价", 40, _task.TaskScheduleType != TaskScheduleType.Circle);
            radio2 = AddRadio("指定次数出价：共竞价指定次数，每次竞价结束后间隔指定分钟再竞价", 66, _task.TaskScheduleType == TaskScheduleType.Circle);
            AddLabel("开始时间：", 12, 102);
            dateStart = AddDate(100, 98, _task.ScheduleStartTime);
            AddLabel("结束时间：", 12, 132);
            dateEnd = AddDate(100, 128, _task.ScheduleEndTime);
            AddLabel("间隔（分钟）：", 12, 162);
            // A stored 0 is shown as 1, the lowest allowed.
            numeric1 = AddNumeric(100, 158, 1, 1440, 0, Math.Max(1, _task.IntervalMinuteTime));
            AddLabel("竞价次数：", 12, 192);
            numeric2 = AddNumeric(100, 188, 1, 1000, 0, Math.Max(1, _task.CycleTimes));
        }

        private void InitializeWebsite()
        {
            this.Text = "医院名设置";
            AddLabel("账户医院名：" + (_account.Hospital != null && _account.Hospital.Any() ? string.Join("，", _account.Hospital) : "（未同步）"), 12, 14);
            checkEnabled = AddCheck("只用以下医院名/域名匹配排名（不勾选时同时匹配账户医院名）", 38, _account.IsSpecifiedDomains);
            AddLabel("医院名/域名（每行一个）：", 12, 68);
            memoWords = AddMemo(90, _account.UserSettingDomain);
        }

        private void InitializeAccountGroup()
        {
            this.Text = "集团竞价设置";
            checkEnabled = AddCheck("启用集团竞价", 12, _task.IsGroupAutoBidEnabled);
            // Any group bid type other than Follow selects this option, and saving it writes
            // Unite.
            radio1 = AddRadio("避免竞争：集团内的网站之间不互相抬价", 40, _task.GroupBidType != GroupBidType.Follow);
            radio2 = AddRadio("跟随竞争：排名跟随集团内的网站", 66, _task.GroupBidType == GroupBidType.Follow);
            AddLabel("集团网站域名（每行一个）：", 12, 96);
            memoWords = AddMemo(118, _task.GroupDomain);
        }

        private void InitializeCommon()
        {
            this.Text = "常用设置";
            PowerOffConfig powerOff = CommonConfigManager.PowerOffConfig;
            CommonConfig common = CommonConfigManager.CommonConfig;
            checkEnabled = AddCheck("启用定时关机", 12, powerOff.IsTimerPowerOffEnabled);
            checkOption1 = AddCheck("指定关机时间：", 38, powerOff.IsSpecifiedPowerOffTime);
            // Narrowed to end at x=122 so the check box does not cover the date picker at x=130.
            checkOption1.Width = 110;
            dateStart = AddDate(130, 36, powerOff.SpecifiedPowerOffTime);
            AddLabel("同步数据的统计时间：", 12, 76);
            comboTimeRange = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(160, 72), Width = 140 };
            comboTimeRange.Items.AddRange(TimeRangeTexts);
            // A stored range not in TimeRanges makes IndexOf return -1, so the first option is
            // selected.
            comboTimeRange.SelectedIndex = Math.Max(0, Array.IndexOf(TimeRanges, common.PerformanceTimeRange));
            panelSetting.Controls.Add(comboTimeRange);
            AddLabel("价格生效时长（秒）：", 12, 108);
            numeric1 = AddNumeric(160, 104, 0, 3600, 0, common.PriceEffectTime);
            AddLabel("降价幅度（%）：", 12, 140);
            numeric2 = AddNumeric(160, 136, 0, 100, 1, (decimal)common.PriceFallPercentage);
            checkOption2 = AddCheck("跳过执价异常数据", 172, common.IsSkipAutoBidException);
        }

        /// <summary>
        /// 保存到读取它们的地方：任务设置经 TaskBll 存入任务，医院名经 LocalDataBLL 存入账户，常用设置存为系统配置
        /// </summary>
        private void SaveSetting()
        {
            switch (_type)
            {
                case SettingType.ForbidWord:
                    string[] forbidWords = ToLines(memoWords.Text);
                    // Stored first and copied onto _task only afterwards, so if storing throws the
                    // in-memory task keeps its old values.
                    TaskBll.Instance.UpdateTaskForbidKeywords(_task.Id, forbidWords, checkEnabled.Checked, checkOption1.Checked, checkOption2.Checked);
                    _task.ForbidKeywords = forbidWords;
                    _task.IsForbidKeywordFilterEnabled = checkEnabled.Checked;
                    _task.IsShowForbidKeyword = checkOption1.Checked;
                    _task.IsShowForbidKeywordRank = checkOption2.Checked;
                    break;
                case SettingType.Timer:
                    // Here the task is changed before it is stored. If storing throws, _task
                    // already holds the new values while the form stays open.
                    _task.IsAutoBidScheduleEnabled = checkEnabled.Checked;
                    _task.TaskScheduleType = radio2.Checked ? TaskScheduleType.Circle : TaskScheduleType.Period;
                    _task.ScheduleStartTime = dateStart.Value;
                    _task.ScheduleEndTime = dateEnd.Value;
                    _task.IntervalMinuteTime = (int)numeric1.Value;
                    _task.CycleTimes = (int)numeric2.Value;
                    TaskBll.Instance.UpdateTaskAutoBidSchedule(_task);
                    break;
                case SettingType.Website:
                    _account.IsSpecifiedDomains = checkEnabled.Checked;
                    _account.UserSettingDomain = ToLines(memoWords.Text);
                    LocalDataBLL.Default.UpdateAccountDomain(_account);
                    break;
                case SettingType.AccountGroup:
                    _task.IsGroupAutoBidEnabled = checkEnabled.Checked;
                    _task.GroupBidType = radio2.Checked ? GroupBidType.Follow : GroupBidType.Unite;
                    _task.GroupDomain = ToLines(memoWords.Text);
                    TaskBll.Instance.UpdateTaskAutoBigGroup(_task);
                    break;
                default:
                    PowerOffConfig powerOff = CommonConfigManager.PowerOffConfig;
                    powerOff.IsTimerPowerOffEnabled = checkEnabled.Checked;
                    powerOff.IsSpecifiedPowerOffTime = checkOption1.Checked;
                    powerOff.SpecifiedPowerOffTime = dateStart.Value;
                    CommonConfig common = CommonConfigManager.CommonConfig;
                    // SelectedIndex is never -1 here: the list is DropDownList and
                    // InitializeCommon always selects an item.
                    common.PerformanceTimeRange = TimeRanges[comboTimeRange.SelectedIndex];
                    common.PriceEffectTime = (int)numeric1.Value;
                    common.PriceFallPercentage = (float)numeric2.Value;
                    common.IsSkipAutoBidException = checkOption2.Checked;
                    // Saved one after the other. If the second save throws, the power-off settings
                    // are already stored.
                    LocalDataBLL.Default.SaveSystemConfig<PowerOffConfig>(ConfigType.PowerOff, powerOff);
                    LocalDataBLL.Default.SaveSystemConfig<CommonConfig>(ConfigType.Common, common);
                    break;
            }
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveSetting();
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(this, "保存设置失败：" + ex.Message, "消息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Raised only after SaveSetting succeeded. The task argument may be null for Website
            // and Common.
            if (SettingSaved != null)
            {
                SettingSaved(_task, _type);
            }
            // On a modal dialog this closes the form. A failed save returns above and leaves the
            // form open.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 每行一项，去掉空行和（不区分大小写的）重复项
        /// </summary>
        static string[] ToLines(string text)
        {
            // Example: "a\r\n\r\n  A \r\nb" gives ["a", "b"]. The first spelling of a duplicate is
            // kept and line order is preserved.
            return text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                       .Select(l => l.Trim()).Where(l => l.Length > 0)
                       .Distinct(StringComparer.InvariantCultureIgnoreCase).ToArray();
        }

        #endregion

        #region Layout helpers

        Label AddLabel(string text, int x, int y)
        {
            var label = new Label { Text = text, Location = new Point(x, y), AutoSize = true };
            panelSetting.Controls.Add(label);
            return label;
        }

        CheckBox AddCheck(string text, int y, bool value)
        {
            var check = new CheckBox { Text = text, Location = new Point(12, y), Width = 440, Checked = value };
            panelSetting.Controls.Add(check);
            return check;
        }

        RadioButton AddRadio(string text, int y, bool value)
        {
            var radio = new RadioButton { Text = text, Location = new Point(30, y), Width = 430, Checked = value };
            panelSetting.Controls.Add(radio);
            return radio;
        }

        TextBox AddMemo(int y, string[] lines)
        {
            // The height runs down to y=290, inside the 300-high panel; e.g. y=116 gives a
            // 174-high box.
            var memo = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Location = new Point(12, y), Size = new Size(444, 290 - y) };
            // A null list shows an empty box.
            memo.Text = lines == null ? string.Empty : string.Join(Environment.NewLine, lines);
            panelSetting.Controls.Add(memo);
            return memo;
        }

        DateTimePicker AddDate(int x, int y, DateTime value)
        {
            var date = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm", Location = new Point(x, y), Width = 160 };
            // Setting Value outside MinDate..MaxDate throws. Such values, e.g. an unset
            // DateTime.MinValue, leave the picker at its default, the current time.
            if (value > date.MinDate && value < date.MaxDate)
            {
                date.Value = value;
            }
            panelSetting.Controls.Add(date);
            return date;
        }

        NumericUpDown AddNumeric(int x, int y, decimal min, decimal max, int decimals, decimal value)
        {
            var numeric = new NumericUpDown { Minimum = min, Maximum = max, Location = new Point(x, y), Width = 100 };
            // Mono's NumericUpDown takes the next change of its text after a DecimalPlaces that leaves the text as it was
            // (0, the default) for its own, not typed, so a typed value would be lost; it is set only where it changes the text
            if (decimals > 0)
            {
                numeric.DecimalPlaces = decimals;
            }
            // Clamped because a Value outside Minimum..Maximum throws; e.g. a stored
            // PriceEffectTime of 5000 shows as 3600 and is saved as 3600.
            numeric.Value = Math.Min(max, Math.Max(min, value));
            panelSetting.Controls.Add(numeric);
            return numeric;
        }

        #endregion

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
        private Panel panelSetting;
        private SimpleButton simpleButtonSave;
        private SimpleButton simpleButtonCancel;

        private void InitializeComponent()
        {
            this.panelSetting = new Panel();
            this.simpleButtonSave = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            this.SuspendLayout();
            // 
            // panelSetting
            // 
            this.panelSetting.Location = new Point(0, 0);
            this.panelSetting.Name = "panelSetting";
            this.panelSetting.Size = new Size(470, 300);
            this.panelSetting.TabIndex = 0;
            // 
            // simpleButtonSave
            // 
            this.simpleButtonSave.Location = new Point(284, 308);
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Size = new Size(80, 26);
            this.simpleButtonSave.TabIndex = 1;
            this.simpleButtonSave.Text = "保存";
            this.simpleButtonSave.Click += new EventHandler(this.simpleButtonSave_Click);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Location = new Point(376, 308);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new Size(80, 26);
            this.simpleButtonCancel.TabIndex = 2;
            this.simpleButtonCancel.Text = "取消";
            // 
            // SettingForm
            // 
            this.AcceptButton = this.simpleButtonSave;
            this.CancelButton = this.simpleButtonCancel;
            this.ClientSize = new Size(470, 344);
            this.Controls.Add(this.panelSetting);
            this.Controls.Add(this.simpleButtonSave);
            this.Controls.Add(this.simpleButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
