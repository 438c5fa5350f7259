// DevExpress stand-in: XtraGrid (see StandIn.cs). A GridControl hosts a DataGridView in virtual
// mode; its GridView keeps the list of row handles (filtered, sorted) over the DataSource.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Blending { class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Filter { class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Views.Base.Handler { class NamespacePlaceholder { } }
namespace DevExpress.XtraGrid.Views.Grid.Handler { class NamespacePlaceholder { } }

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal readonly DataGridView Grid;
        DataGridView detailGrid;
        GridView detailView;
        object dataSource;
        BaseView mainView, focusedView;
        public GridControl()
        {
            Grid = new GridSurface { Dock = DockStyle.Fill };
            Controls.Add(Grid);
            Grid.Enter += (s, e) => focusedView = mainView;
            Grid.MouseDown += (s, e) => focusedView = mainView;
            Grid.CurrentCellChanged += (s, e) => RefreshDetail();
            ViewCollection = new DXCollection<BaseView>();
            RepositoryItems = new RepositoryItemCollection();
            LevelTree = new GridLevelTree();
            LevelTree.Nodes.Changed += ShowDetail;
        }
        public DXCollection<BaseView> ViewCollection { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        /// <summary>Master-detail: the first node's LevelTemplate shows the focused master row's RelationName list below the main view.</summary>
        public GridLevelTree LevelTree { get; private set; }
        public BaseView MainView
        {
            get { return mainView; }
            set { mainView = value; if (value != null) value.Attach(this); }
        }
        /// <summary>The view the user last worked in: the main view, or the detail view once its rows were clicked or focused.</summary>
        public BaseView FocusedView { get { return focusedView ?? mainView; } }
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; RefreshDataSource(); }
        }
        public void RefreshDataSource() { if (mainView != null) mainView.OnDataSourceChanged(); RefreshDetail(); }
        public void BeginInit() { }
        public void EndInit() { RefreshDataSource(); }

        void ShowDetail()
        {
            GridLevelNode node = LevelTree.Nodes.FirstOrDefault(n => n.LevelTemplate is GridView);
            if (node == null || detailGrid != null) return;
            detailGrid = new GridSurface { Dock = DockStyle.Fill };
            detailGrid.Enter += (s, e) => focusedView = detailView;
            detailGrid.MouseDown += (s, e) => focusedView = detailView;
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            Controls.Remove(Grid);
            split.Panel1.Controls.Add(Grid);
            split.Panel2.Controls.Add(detailGrid);
            Controls.Add(split);
            detailView = (GridView)node.LevelTemplate;
            string relation = node.RelationName;
            detailView.DetailSource = () =>
            {
                var master = mainView as GridView;
                object row = master == null ? null : master.GetFocusedRow();
                PropertyDescriptor p = row == null ? null : TypeDescriptor.GetProperties(row).Find(relation, false);
                return p == null ? null : p.GetValue(row);
            };
            detailView.AttachTo(this, detailGrid);
        }

        void RefreshDetail() { if (detailView != null) detailView.OnDataSourceChanged(); }

        class GridSurface : DataGridView
        {
            public GridSurface() { DoubleBuffered = true; }

            /// <summary>A right-click on a selected row keeps the selection (Mono's DataGridView resets it to that row).</summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                int row = HitTest(e.X, e.Y).RowIndex;
                var keep = e.Button == MouseButtons.Right && row >= 0 && Rows[row].Selected ? SelectedRows.Cast<DataGridViewRow>().ToList() : new List<DataGridViewRow>();
                base.OnMouseDown(e);
                foreach (DataGridViewRow r in keep) r.Selected = true;
            }
        }
    }

    public class GridLevelNode
    {
        public DevExpress.XtraGrid.Views.Base.BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
    }

    public class GridLevelTree
    {
        public GridLevelTree() { Nodes = new DXCollection<GridLevelNode>(); }
        public DXCollection<GridLevelNode> Nodes { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        internal abstract void Attach(GridControl control);
        internal abstract void OnDataSourceChanged();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        internal CustomColumnDisplayTextEventArgs(GridColumn column, object value, string text) { Column = column; Value = value; DisplayText = text; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        internal RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, object value, string text, AppearanceObject appearance)
        { RowHandle = rowHandle; Column = column; CellValue = value; DisplayText = text; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo { }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
    }

    public class GridViewRects
    {
        public Rectangle Rows { get; internal set; }
    }

    public class GridViewInfo : BaseViewInfo
    {
        internal GridViewInfo(Rectangle rows) { ViewRects = new GridViewRects { Rows = rows }; }
        public GridViewRects ViewRects { get; private set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; }
    }

    /// <summary>An equality filter on one column: rows whose value equals Value stay.</summary>
    public class ColumnFilterInfo
    {
        public ColumnFilterInfo(GridColumn column, object value) { Column = column; Value = value; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public class GridColumn : Component
    {
        string caption, fieldName;
        int visibleIndex = -1, width = 75;
        ColumnFilterInfo filter;
        internal GridView View;
        public GridColumn() { OptionsColumn = new OptionsColumn { AllowSize = true }; OptionsFilter = new OptionsColumnFilter(); }
        public string Caption { get { return caption ?? fieldName; } set { caption = value; Changed(); } }
        public string FieldName { get { return fieldName ?? string.Empty; } set { fieldName = value; Changed(); } }
        public string Name { get; set; }
        public int MinWidth { get; set; }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }
        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                visibleIndex = !value ? -1 : (View == null ? 0 : View.Columns.Max(c => c.visibleIndex) + 1);
                Changed();
            }
        }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(); } }
        public ColumnFilterInfo FilterInfo { get { return filter; } set { filter = value; if (View != null) View.RefreshData(); } }
        public void ClearFilter() { FilterInfo = null; }
        internal void SetWidth(int value) { width = value; }
        void Changed() { if (View != null) View.OnColumnsChanged(); }
    }

    public class GridColumnCollection : DXCollection<GridColumn>
    {
        public GridColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }
    }

    public class GridColumnReadOnlyCollection : System.Collections.ObjectModel.ReadOnlyCollection<GridColumn>
    {
        internal GridColumnReadOnlyCollection(IList<GridColumn> list) : base(list) { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }
    public enum RowVisibleState { Hidden, Visible, Partially }

    public class GridOptionsBehavior { public DefaultBoolean AllowAddRows { get; set; } public bool Editable { get; set; } }
    public class GridOptionsCustomization { public bool AllowColumnMoving { get; set; } }
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool EnableGroupPanelMenu { get; set; }
        public DefaultBoolean ShowAddNewSummaryItem { get; set; }
        public bool ShowDateTimeGroupIntervalItems { get; set; }
        public bool ShowGroupSortSummaryItems { get; set; }
    }
    public class GridOptionsSelection
    {
        internal Action Changed;
        bool multi;
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool MultiSelect { get { return multi; } set { multi = value; if (Changed != null) Changed(); } }
    }
    public class GridOptionsView
    {
        internal Action Changed;
        bool even, autoWidth = true;
        public bool EnableAppearanceEvenRow { get { return even; } set { even = value; if (Changed != null) Changed(); } }
        public bool ColumnAutoWidth { get { return autoWidth; } set { autoWidth = value; if (Changed != null) Changed(); } }
        public bool ShowDetailButtons { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; }
        /// <summary>
        /// ShowGroupPanel is only stored and never read, and this stub has no grouping at all. In
        /// DevExpress, the group panel is shown by default and lets the user group rows by dragging
        /// column headers there.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
    }
    public class GridOptionsPrint { public bool PrintSelectedRowsOnly { get; set; } }

    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            FocusedCell = new AppearanceObject(); FocusedRow = new AppearanceObject();
            HideSelectionRow = new AppearanceObject(); SelectedRow = new AppearanceObject();
        }
        public AppearanceObject FocusedCell { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
    }

    /// <summary>
    /// Shows the GridControl's DataSource (a list) in its DataGridView. Row handles are positions in the
    /// view's own row list (after the column filters, the find filter and the sort); handles are never
    /// negative for data rows, and GridControl.InvalidRowHandle means "no row".
    /// </summary>
    public class GridView : BaseView
    {
        GridControl control;
        DataGridView grid;
        IList source = new object[0];
        List<int> rows = new List<int>();
        readonly Dictionary<Type, PropertyDescriptorCollection> props = new Dictionary<Type, PropertyDescriptorCollection>();
        string findText = string.Empty;
        GridColumn sortColumn;
        bool sortDescending, selectionChanged;
        int selectionLock, quiet;
        int rowHeight = -1;

        public GridView()
        {
            Columns = new GridColumnCollection();
            Columns.Changed += () => { foreach (GridColumn c in Columns) c.View = this; OnColumnsChanged(); };
            Appearance = new GridViewAppearances();
            OptionsBehavior = new GridOptionsBehavior();
            OptionsCustomization = new GridOptionsCustomization();
            OptionsMenu = new GridOptionsMenu();
            OptionsSelection = new GridOptionsSelection { Changed = ApplyOptions };
            OptionsView = new GridOptionsView { Changed = ApplyOptions };
            OptionsPrint = new GridOptionsPrint();
        }

        public GridColumnCollection Columns { get; private set; }
        public GridViewAppearances Appearance { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsMenu OptionsMenu { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsPrint OptionsPrint { get; private set; }
        /// <summary>
        /// ActiveFilterEnabled is only stored and never read here: Passes always applies every
        /// column's FilterInfo. In DevExpress, setting it to false turns the view's filter off
        /// without clearing it.
        /// </summary>
        public bool ActiveFilterEnabled { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; ApplyOptions(); } }

        public GridControl GridControl
        {
            get { return control; }
            set { control = value; if (value != null && value.MainView == this) Attach(value); }
        }

        /// <summary>Set on a detail view: its rows are this list instead of the GridControl's DataSource.</summary>
        internal Func<object> DetailSource { get; set; }

        internal override void Attach(GridControl value)
        {
            AttachTo(value, value.Grid);
        }

        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove;
        public event EventHandler DoubleClick, Click;
        public event KeyEventHandler KeyDown;

        internal void AttachTo(GridControl value, DataGridView surface)
        {
            if (grid == surface) return;
            control = value;
            grid = surface;
            grid.VirtualMode = true;
            // OptionsBehavior.Editable is only stored and never read here, so cells can never be
            // edited in this stub. In DevExpress, an editable view lets the user edit cells in
            // place.
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.BackgroundColor = SystemColors.Window;
            grid.BorderStyle = BorderStyle.None;
            grid.StandardTab = true;
            grid.CellValueNeeded += (s, e) => e.Value = CellValue(e.RowIndex, ColumnOf(e.ColumnIndex));
            grid.CellFormatting += OnCellFormatting;
            grid.CellContentClick += OnCellContentClick;
            grid.ColumnHeaderMouseClick += OnHeaderClick;
            grid.ColumnWidthChanged += (s, e) => { var c = e.Column.Tag as GridColumn; if (c != null && quiet == 0) c.SetWidth(e.Column.Width); };
            grid.SelectionChanged += (s, e) => { if (quiet == 0) RaiseSelectionChanged(); };
            grid.MouseDown += (s, e) => { if (MouseDown != null) MouseDown(this, e); };
            grid.MouseUp += (s, e) => { if (MouseUp != null) MouseUp(this, e); };
            grid.MouseMove += (s, e) => { if (MouseMove != null) MouseMove(this, e); };
            grid.DoubleClick += (s, e) => { if (DoubleClick != null) DoubleClick(this, e); };
            grid.Click += (s, e) => { if (Click != null) Click(this, e); };
            grid.KeyDown += (s, e) => { if (KeyDown != null) KeyDown(this, e); };
            grid.DataError += (s, e) => e.ThrowException = false;
            ApplyOptions();
            OnDataSourceChanged();
        }

        void ApplyOptions()
        {
            if (grid == null) return;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            if (rowHeight > 0) grid.RowTemplate.Height = rowHeight;
            grid.AlternatingRowsDefaultCellStyle.BackColor = OptionsView.EnableAppearanceEvenRow ? Color.FromArgb(245, 245, 250) : Color.Empty;
            var selected = Appearance.SelectedRow.Options.UseBackColor ? Appearance.SelectedRow : Appearance.FocusedRow;
            if (selected.Options.UseBackColor) grid.DefaultCellStyle.SelectionBackColor = selected.BackColor;
            if (selected.Options.UseForeColor) grid.DefaultCellStyle.SelectionForeColor = selected.ForeColor;
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }

        #region data and rows
        internal override void OnDataSourceChanged()
        {
            object ds = DetailSource != null ? DetailSource() : control == null ? null : control.DataSource;
            source = ds as IList ?? (ds is IEnumerable ? ((IEnumerable)ds).Cast<object>().ToList() : (IList)new object[0]);
            if (Columns.Count == 0) PopulateColumns();
            else OnColumnsChanged();
        }

        void PopulateColumns()
        {
            Type type = ItemType();
            if (type == null) { RefreshData(); return; }
            int i = 0;
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(type))
                if (p.IsBrowsable && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)
                    || p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(decimal) || Nullable.GetUnderlyingType(p.PropertyType) != null))
                    Columns.Add(new GridColumn { FieldName = p.Name, Caption = p.Name, VisibleIndex = i++ });
        }

        Type ItemType()
        {
            foreach (Type t in source.GetType().GetInterfaces())
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>)) return t.GetGenericArguments()[0];
            return source.Count > 0 && source[0] != null ? source[0].GetType() : null;
        }

        object Record(int dataIndex) { return dataIndex >= 0 && dataIndex < source.Count ? source[dataIndex] : null; }

        internal object GetValue(object record, GridColumn column)
        {
            if (record == null || column == null) return null;
            PropertyDescriptorCollection pc;
            Type t = record.GetType();
            if (!props.TryGetValue(t, out pc)) props[t] = pc = TypeDescriptor.GetProperties(t);
            PropertyDescriptor p = pc.Find(column.FieldName, false);
            try { return p == null ? null : p.GetValue(record); }
            catch (Exception) { return null; }
        }

        object CellValue(int rowHandle, GridColumn column) { return GetValue(GetRow(rowHandle), column); }

        string DisplayText(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss").Replace(" 00:00:00", string.Empty);
            return value == null ? string.Empty : value.ToString();
        }

        bool Passes(object record)
        {
            foreach (GridColumn c in Columns)
                if (c.FilterInfo != null && !SameValue(GetValue(record, c), c.FilterInfo.Value)) return false;
            if (findText.Length == 0) return true;
            foreach (GridColumn c in VisibleColumns)
                if (DisplayText(GetValue(record, c)).IndexOf(findText, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;
            return false;
        }

        static bool SameValue(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            try { return Equals(Convert.ChangeType(b, a.GetType()), a); }
            catch (Exception) { return false; }
        }

        /// <summary>Re-reads the data source: filters and sort are applied again; focus stays on its record.</summary>
        public void RefreshData()
        {
            if (grid != null) Rebuild(GetFocusedRow(), SelectedRecords());
        }

        HashSet<object> SelectedRecords() { return new HashSet<object>(GetSelectedRows().Select(GetRow).Where(r => r != null)); }

        void Rebuild(object focused, HashSet<object> selected)
        {
            rows = Enumerable.Range(0, source.Count).Where(i => Passes(source[i])).ToList();
            if (sortColumn != null)
            {
                var keys = rows.ToDictionary(i => i, i => GetValue(source[i], sortColumn));
                rows.Sort((a, b) =>
                {
                    int r = Compare(keys[a], keys[b]);
                    return (sortDescending ? -r : r) != 0 ? (sortDescending ? -r : r) : a.CompareTo(b);
                });
            }
            quiet++;
            try
            {
                grid.RowCount = 0;
                if (grid.ColumnCount > 0) grid.RowCount = rows.Count;
                int focus = focused == null ? -1 : IndexOfRecord(focused);
                SetCurrent(focus >= 0 ? focus : 0);
                if (OptionsSelection.MultiSelect)
                {
                    grid.ClearSelection();
                    for (int h = 0; h < rows.Count; h++) if (selected.Contains(source[rows[h]])) grid.Rows[h].Selected = true;
                }
            }
            finally { quiet--; }
            RaiseSelectionChanged();
            grid.Invalidate();
        }

        static int Compare(object a, object b)
        {
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            var ca = a as IComparable;
            return ca != null && a.GetType() == b.GetType() ? ca.CompareTo(b) : string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        int IndexOfRecord(object record)
        {
            for (int h = 0; h < rows.Count; h++) if (ReferenceEquals(source[rows[h]], record)) return h;
            return -1;
        }

        void SetCurrent(int handle)
        {
            if (handle < 0 || handle >= grid.RowCount || grid.ColumnCount == 0) return;
            var col = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
            if (col != null) grid.CurrentCell = grid.Rows[handle].Cells[col.Index];
        }

        public int RowCount { get { return rows.Count; } }
        public int DataRowCount { get { return rows.Count; } }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < rows.Count ? Record(rows[rowHandle]) : null;
        }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public int GetRowHandle(int dataSourceIndex)
        {
            int h = rows.IndexOf(dataSourceIndex);
            return h >= 0 ? h : GridControl.InvalidRowHandle;
        }
        public int GetVisibleRowHandle(int rowVisibleIndex)
        {
            return rowVisibleIndex >= 0 && rowVisibleIndex < rows.Count ? rowVisibleIndex : GridControl.InvalidRowHandle;
        }
        public RowVisibleState IsRowVisible(int rowHandle)
        {
            if (grid == null || rowHandle < 0 || rowHandle >= grid.RowCount) return RowVisibleState.Hidden;
            int first = grid.FirstDisplayedScrollingRowIndex;
            if (first < 0 || rowHandle < first) return RowVisibleState.Hidden;
            int full = grid.DisplayedRowCount(false), part = grid.DisplayedRowCount(true);
            if (rowHandle < first + full) return RowVisibleState.Visible;
            return rowHandle < first + part ? RowVisibleState.Partially : RowVisibleState.Hidden;
        }

        public int FocusedRowHandle
        {
            get { return grid != null && grid.CurrentCell != null && grid.CurrentCell.RowIndex < rows.Count ? grid.CurrentCell.RowIndex : GridControl.InvalidRowHandle; }
            set { if (grid != null) SetCurrent(value); }
        }

        public int TopRowIndex
        {
            get { return grid == null ? 0 : Math.Max(0, grid.FirstDisplayedScrollingRowIndex); }
            set
            {
                if (grid == null || grid.RowCount == 0) return;
                try { grid.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(value, grid.RowCount - 1)); }
                catch (InvalidOperationException) { }
            }
        }
        #endregion

        #region selection
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public int[] GetSelectedRows()
        {
            if (grid == null) return new int[0];
            var list = new List<int>();
            for (int h = 0; h < grid.RowCount; h++) if (IsRowSelected(h)) list.Add(h);
            if (list.Count == 0 && !OptionsSelection.MultiSelect && FocusedRowHandle >= 0) list.Add(FocusedRowHandle);
            return list.ToArray();
        }
        public bool IsRowSelected(int rowHandle)
        {
            return grid != null && rowHandle >= 0 && rowHandle < grid.RowCount
                && (grid.Rows.GetRowState(rowHandle) & DataGridViewElementStates.Selected) != 0;
        }
        public void SelectRow(int rowHandle) { if (grid != null && rowHandle >= 0 && rowHandle < grid.RowCount) grid.Rows[rowHandle].Selected = true; }
        public void UnselectRow(int rowHandle) { if (grid != null && rowHandle >= 0 && rowHandle < grid.RowCount) grid.Rows[rowHandle].Selected = false; }
        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            BeginSelection();
            for (int h = Math.Min(startRowHandle, endRowHandle); h <= Math.Max(startRowHandle, endRowHandle); h++) SelectRow(h);
            EndSelection();
        }
        public void SelectAll() { if (grid != null) grid.SelectAll(); }
        public void ClearSelection() { if (grid != null) grid.ClearSelection(); }
        public void BeginSelection() { selectionLock++; }
        public void EndSelection()
        {
            if (--selectionLock > 0 || !selectionChanged) return;
            RaiseSelectionChanged();
        }
        void RaiseSelectionChanged()
        {
            if (selectionLock > 0) { selectionChanged = true; return; }
            selectionChanged = false;
            if (SelectionChanged != null) SelectionChanged(this, new DevExpress.Data.SelectionChangedEventArgs());
        }
        #endregion

        #region columns and drawing
        public GridColumnReadOnlyCollection VisibleColumns
        {
            get { return new GridColumnReadOnlyCollection(Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList()); }
        }

        GridColumn ColumnOf(int index) { return index >= 0 && grid != null && index < grid.ColumnCount ? grid.Columns[index].Tag as GridColumn : null; }

        internal void OnColumnsChanged()
        {
            if (grid == null) return;
            object focused = GetFocusedRow();
            HashSet<object> selected = SelectedRecords();
            ApplyOptions();
            quiet++;
            try
            {
                grid.RowCount = 0;
                grid.Columns.Clear();
                Type type = ItemType();
                foreach (GridColumn c in VisibleColumns)
                {
                    PropertyDescriptor p = type == null ? null : TypeDescriptor.GetProperties(type).Find(c.FieldName, false);
                    DataGridViewColumn dc = c.ColumnEdit is RepositoryItemHyperLinkEdit ? new DataGridViewLinkColumn()
                        : p != null && (p.PropertyType == typeof(bool) || p.PropertyType == typeof(bool?)) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                        : new DataGridViewTextBoxColumn();
                    dc.Tag = c;
                    dc.HeaderText = c.Caption;
                    dc.SortMode = DataGridViewColumnSortMode.Programmatic;
                    dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    dc.Width = Math.Max(dc.MinimumWidth, c.Width);
                    dc.FillWeight = Math.Max(1, c.Width);
                    bool fixedWidth = c.OptionsColumn.FixedWidth || !c.OptionsColumn.AllowSize;
                    if (fixedWidth) dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    dc.Resizable = fixedWidth ? DataGridViewTriState.False : DataGridViewTriState.True;
                    grid.Columns.Add(dc);
                }
            }
            finally { quiet--; }
            Rebuild(focused, selected);
        }

        void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var c = ColumnOf(e.ColumnIndex);
            if (c == null || e.Button != MouseButtons.Left) return;
            sortDescending = c == sortColumn && !sortDescending;
            sortColumn = c;
            RefreshData();
            foreach (DataGridViewColumn dc in grid.Columns)
                dc.HeaderCell.SortGlyphDirection = dc.Tag == c ? (sortDescending ? SortOrder.Descending : SortOrder.Ascending) : SortOrder.None;
        }

        void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var column = ColumnOf(e.ColumnIndex);
            if (column == null || e.RowIndex < 0) return;
            if (grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) return;
            object value = CellValue(e.RowIndex, column);
            string text = DisplayText(value);
            if (CustomColumnDisplayText != null)
            {
                var a = new CustomColumnDisplayTextEventArgs(column, value, text);
                CustomColumnDisplayText(this, a);
                text = a.DisplayText;
            }
            // CustomDrawCell is raised from CellFormatting, with no Graphics, bounds or Handled
            // flag, so a handler can only change the text, colors and font. In DevExpress, the
            // handler can paint the cell itself and set Handled to skip the default drawing.
            if (CustomDrawCell != null)
            {
                var look = new AppearanceObject { Font = e.CellStyle.Font ?? grid.Font };
                look.Options.UseFont = false;
                var a = new RowCellCustomDrawEventArgs(e.RowIndex, column, value, text, look);
                CustomDrawCell(this, a);
                text = a.DisplayText;
                if (look.BackColor != Color.Empty) e.CellStyle.BackColor = look.BackColor;
                if (look.ForeColor != Color.Empty) e.CellStyle.ForeColor = look.ForeColor;
                if (look.Font != null) e.CellStyle.Font = look.Font;
            }
            e.Value = text;
            e.FormattingApplied = true;
        }

        void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var column = ColumnOf(e.ColumnIndex);
            if (column == null || e.RowIndex < 0 || !(column.ColumnEdit is RepositoryItemHyperLinkEdit)) return;
            FocusedRowHandle = e.RowIndex;
            column.ColumnEdit.RaiseClick(this);
        }
        #endregion

        #region hit tests, refresh, layout
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { RowHandle = GridControl.InvalidRowHandle };
            if (grid == null) return info;
            var hit = grid.HitTest(point.X, point.Y);
            if (hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader))
            {
                info.InRow = true;
                info.InRowCell = hit.Type == DataGridViewHitTestType.Cell;
                info.RowHandle = hit.RowIndex;
                info.Column = ColumnOf(hit.ColumnIndex);
            }
            return info;
        }

        public BaseViewInfo GetViewInfo()
        {
            if (grid == null) return new GridViewInfo(Rectangle.Empty);
            int top = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0;
            return new GridViewInfo(new Rectangle(0, top, grid.ClientSize.Width, Math.Max(0, grid.ClientSize.Height - top)));
        }

        public void Focus() { if (grid != null) grid.Focus(); }
        public void BeginUpdate() { if (grid != null) grid.SuspendLayout(); }
        public void EndUpdate() { if (grid != null) { grid.ResumeLayout(); grid.Invalidate(); } }
        public void RefreshRow(int rowHandle) { if (grid != null && rowHandle >= 0 && rowHandle < grid.RowCount) grid.InvalidateRow(rowHandle); }

        /// <summary>Keeps rows whose visible columns' text contains the text (any case); "" shows all.</summary>
        public void ApplyFindFilter(string text) { findText = text ?? string.Empty; RefreshData(); }

        /// <summary>The stand-in's own layout format: one line per column, "FieldName TAB VisibleIndex TAB Width".</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var sb = new StringBuilder();
            foreach (GridColumn c in Columns) sb.Append(c.FieldName).Append('\t').Append(c.VisibleIndex).Append('\t').Append(c.Width).Append('\n');
            byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Reads SaveLayoutToStream's format; anything else throws before a column is changed.</summary>
        public void RestoreLayoutFromStream(Stream stream)
        {
            string text = new StreamReader(stream, Encoding.UTF8).ReadToEnd().Trim('\0', ' ', '\r', '\n');
            var items = new List<Tuple<string, int, int>>();
            foreach (string line in text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.TrimEnd('\r').Split('\t');
                int index, width;
                if (parts.Length != 3 || !int.TryParse(parts[1], out index) || !int.TryParse(parts[2], out width))
                    throw new FormatException("Not a grid layout.");
                items.Add(Tuple.Create(parts[0], index, width));
            }
            foreach (var item in items)
            {
                GridColumn c = Columns[item.Item1];
                if (c == null) continue;
                c.SetWidth(item.Item3);
                c.VisibleIndex = item.Item2;
            }
        }
        #endregion
    }
}
