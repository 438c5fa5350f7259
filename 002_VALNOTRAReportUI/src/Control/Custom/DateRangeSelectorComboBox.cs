/*
 * Offers a fixed list of relative date ranges in a DevExpress combo box and reports the chosen
 * range to subscribers of DateRangeChanged. Once the control has loaded, the list is filled and
 * its second entry is applied. After that, picking a preset goes through SelectedIndexChanged into
 * OnSelectIndexChanged, which computes a DateRange from the current clock, shows it as text and
 * raises the event. Picking the custom entry is caught earlier, in EditValueChanging, which opens
 * a dialog and either takes its range or cancels the change. Every write of Text made by the
 * control itself is wrapped in the IsSetingText flag, so those writes do not re-enter the
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.Common.UIModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.UI.Control.Custom
{
    public class DateRangeSelectorComboBox : ComboBoxEdit
    {
        /// <summary>
        /// Backing delegate for DateRangeChanged; the explicit add/remove accessors route
        /// subscriptions here so the control can invoke it directly after a null check.
        /// </summary>
        private Action<DateRange> _DateRangeChanged;

        /// <summary>
        /// 日期范围发生变化时触发
        /// </summary>
        public event Action<DateRange> DateRangeChanged
        {
            add { _DateRangeChanged += value; }
            remove { _DateRangeChanged -= value; }
        }

        private Dictionary<int, object> DicIndex = new Dictionary<int, object>();

        /// <summary>
        /// Item order here defines the combo items, so a SelectedIndex maps back to a type by
        /// position: index 1 is Recent3Days. Every entry must be handled by the three switch
        /// methods below, which otherwise throw NotSupportedException.
        /// </summary>
        private List<DateRangeType> defaultDateRangeType = new List<DateRangeType>() 
        {
           DateRangeType.Yesteday,
           DateRangeType.Recent3Days,
           DateRangeType.Recent7Days,
           DateRangeType.Recent30Days,
           DateRangeType.CustomPeroid
        };

        /// <summary>
        /// 当前选择的时间范围类型
        /// </summary>
        public DateRange CurrentDateRange
        {
            get
            {
                return _SelectedDateRange;
            }
        }

        /// <summary>
        /// Holds the last range reported to subscribers; it stays null until the initial preset is
        /// applied after loading.
        /// </summary>
        private DateRange _SelectedDateRange;

        /// <summary>
        /// Handlers are attached only after InitializeControl, so the initial SelectedIndex set
        /// there does not reach them; the initial range is applied by an explicit call instead.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            InitializeControl();
            this.SelectedIndexChanged += new EventHandler(DateRangeSelectorComboBox_SelectedIndexChanged);
            this.CustomDisplayText += new CustomDisplayTextEventHandler(DateRangeSelectorComboBox_CustomDisplayText);
            this.EditValueChanging += new ChangingEventHandler(DateRangeSelectorComboBox_EditValueChanging);
        }
        /// <summary>
        /// Set while the control writes Text itself. The custom display text begins with the custom
        /// item text, so without this guard such a write would match the Contains test below and
        /// open the dialog again.
        /// </summary>
        private bool IsSetingText = false;
        void DateRangeSelectorComboBox_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (IsSetingText)
            {
                return;
            }
            var newValue = e.NewValue.ToString();
            // Matching is by containment, so both the plain custom item and a custom display text
            // with dates trigger the dialog.
            if (newValue.Contains(GetDateRangeTypeItemText(DateRangeType.CustomPeroid)))
            {//选择了自定义时间选项
                using (DateRangeSelectorForm frm = new DateRangeSelectorForm(SearchEngineType.百度))
                {
                    var result = frm.ShowDialog(this);
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // On OK the dialog's range replaces the stored one, and DateRangeChanged
                        // is raised only after the guard has been cleared.
                        _SelectedDateRange = frm.SelectedDateRange;
                        IsSetingText = true;
                        this.Text = GetDateRangeTypeDisplayText(DateRangeType.CustomPeroid);
                        this.ToolTip = this.Text;

                        IsSetingText = false;

                        if (_DateRangeChanged != null)
                        {
                            _DateRangeChanged(_SelectedDateRange);
                        }
                        return;
                    }
                    else
                    {
                        // Any other dialog result cancels the change, keeping the previously
                        // selected item and range.
                        e.Cancel = true;
                    }
                }
            }
            return;
        }

        void DateRangeSelectorComboBox_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
        }

        void DateRangeSelectorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsSetingText)
            {
                return;
            }
            OnSelectIndexChanged(this.SelectedIndex);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeControl()
        {
            this.Properties.AllowFocused = false;
            this.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.Properties.Items.Clear();
            foreach (var item in defaultDateRangeType)
            {
                this.Properties.Items.Add(GetDateRangeTypeItemText(item));
            }
            // Index 1 selects Recent3Days as the starting range; the explicit call is needed
            // because the change handlers are not yet attached when this runs.
            this.SelectedIndex = 1;
            this.OnSelectIndexChanged(this.SelectedIndex);
        }

        private void OnSelectIndexChanged(int index)
        {
            // The index must be a valid position in defaultDateRangeType; -1 or any value past the
            // end throws ArgumentOutOfRangeException.
            DateRangeType type = defaultDateRangeType[index];
            DateRange range = null;
            if (type != DateRangeType.CustomPeroid)
            {
                range = GetDateRangeByType(type);
                this._SelectedDateRange = range;
                IsSetingText = true;
                this.Text = GetDateRangeTypeDisplayText(type);
                this.ToolTip = this.Text;
                IsSetingText = false;
                if (_DateRangeChanged != null)
                {
                    _DateRangeChanged(range);
                }

            }
            else
            {
                // For the custom entry only the label is refreshed from the stored range; no range
                // is computed and no event is raised, because EditValueChanging handles the
                // dialog.
                IsSetingText = true;
                this.Text = GetDateRangeTypeDisplayText(DateRangeType.CustomPeroid);
                this.ToolTip = this.Text;
                IsSetingText = false;
            }
        }

        private string GetDateRangeTypeItemText(DateRangeType type)
        {
            switch (type)
            {
                case DateRangeType.CustomPeroid:
                    return "自定义时间";
                case DateRangeType.Yesteday:
                    return "昨天";
                case DateRangeType.Recent7Days:
                    return "最近7天";
                case DateRangeType.Recent30Days:
                    return "最近30天";
                case DateRangeType.Recent3Days:
                    return "最近3天";
            }
            throw new NotSupportedException(type.ToString());
        }

        private string GetDateRangeTypeDisplayText(DateRangeType type)
        {
            switch (type)
            {
                case DateRangeType.CustomPeroid:
                    // Dates are compared without their time of day, so a custom range that starts
                    // and ends on the same calendar day shows one date instead of two.
                    if (this._SelectedDateRange.StartDate.Date == this._SelectedDateRange.EndDate.Date)
                    {
                        return string.Format("自定义时间({0:yyyy-MM-dd})", _SelectedDateRange.StartDate);
                    }
                    return string.Format("自定义时间({0:yyyy-MM-dd}至{1:yyyy-MM-dd})",
                        _SelectedDateRange.StartDate,
                        _SelectedDateRange.EndDate);
                case DateRangeType.Yesteday:
                    return string.Format("昨天({0:yyyy-MM-dd})",
                        DateTime.Now.Date.AddDays(-1));
                case DateRangeType.Recent7Days:
                    return string.Format("最近7天({0:yyyy-MM-dd}至{1:yyyy-MM-dd})",
                        DateTime.Now.AddDays(-7), DateTime.Now.AddDays(-1));
                case DateRangeType.Recent30Days:
                    return string.Format("最近30天({0:yyyy-MM-dd}至{1:yyyy-MM-dd})",
                       DateTime.Now.AddDays(-30), DateTime.Now.AddDays(-1));
                case DateRangeType.Recent3Days:
                    return string.Format("最近3天({0:yyyy-MM-dd}至{1:yyyy-MM-dd})",
                        DateTime.Now.AddDays(-3), DateTime.Now.AddDays(-1));
            }
            throw new NotSupportedException(type.ToString());
        }

        /// <summary>
        /// Preset ranges end at midnight of yesterday, but the 3, 7 and 30 day starts subtract days
        /// from the current time and keep its time of day. For example, Recent7Days at 15:00 on day
        /// D gives a start of D-7 15:00 and an end of D-1 00:00; Yesteday uses midnight for both
        /// ends.
        /// </summary>
        private DateRange GetDateRangeByType(DateRangeType type)
        {
            switch (type)
            {
                case DateRangeType.CustomPeroid:
                    return new DateRange()
                    {
                        StartDate = DateTime.Now.Date,
                        EndDate = DateTime.Now.Date
                    };
                case DateRangeType.Yesteday:
                    return new DateRange()
                    {
                        StartDate = DateTime.Now.Date.AddDays(-1),
                        EndDate = DateTime.Now.Date.AddDays(-1)
                    };
                case DateRangeType.Recent7Days:
                    return new DateRange()
                    {
                        StartDate = DateTime.Now.AddDays(-7),
                        EndDate = DateTime.Now.Date.AddDays(-1),
                    };
                case DateRangeType.Recent30Days:
                    return new DateRange()
                    {
                        StartDate = DateTime.Now.AddDays(-30),
                        EndDate = DateTime.Now.Date.AddDays(-1)
                    };
                case DateRangeType.Recent3Days:
                    return new DateRange()
                    {
                        StartDate = DateTime.Now.AddDays(-3),
                        EndDate = DateTime.Now.Date.AddDays(-1),
                    };
            }
            throw new NotSupportedException(type.ToString());
        }
    }
}
