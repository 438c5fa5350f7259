// DevExpress stand-in: XtraTab, XtraNavBar and XtraCharts (see StandIn.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class PageAppearance
    {
        public PageAppearance() { Header = new AppearanceObject(); }
        public AppearanceObject Header { get; private set; }
    }

    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { Appearance = new PageAppearance(); }
        public PageAppearance Appearance { get; private set; }
    }

    /// <summary>A TabControl of XtraTabPages raising SelectedPageChanging (cancellable) and SelectedPageChanged.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage shown;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event TabPageChangedEventHandler SelectedPageChanged;
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (e.Action != TabControlAction.Selecting || SelectedPageChanging == null) return;
            var a = new TabPageChangingEventArgs(shown, e.TabPage as XtraTabPage);
            SelectedPageChanging(this, a);
            e.Cancel = a.Cancel;
        }
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            XtraTabPage prev = shown;
            shown = SelectedTab as XtraTabPage;
            if (SelectedPageChanged != null && prev != shown) SelectedPageChanged(this, new TabPageChangedEventArgs(prev, shown));
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane }
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum SkinExplorerBarViewScrollStyle { Default, ScrollBar, Buttons }

    public class NavPaneOptions
    {
        public int AnimationFramesCount { get; set; }
        public int ExpandedWidth { get; set; }
        public bool ShowOverflowButton { get; set; }
        public bool ShowOverflowPanel { get; set; }
    }

    public class NavBarGroupControlContainer : Panel { }

    public class NavBarGroup
    {
        string caption;
        internal NavBarControl Owner;
        public string Caption { get { return caption; } set { caption = value; if (Owner != null) Owner.Arrange(); } }
        public NavBarGroupControlContainer ControlContainer { get; set; }
        public bool Expanded { get; set; }
        public int GroupClientHeight { get; set; }
        public NavBarGroupStyle GroupStyle { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Shows the active group: its caption on top and its control container filling the rest.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        readonly Label caption;
        NavBarGroup active;
        public NavBarControl()
        {
            Groups = new DXCollection<NavBarGroup>();
            Groups.Changed += () => { foreach (NavBarGroup g in Groups) g.Owner = this; Arrange(); };
            OptionsNavPane = new NavPaneOptions();
            caption = new Label { Dock = DockStyle.Top, Height = 26, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font, FontStyle.Bold), BackColor = SystemColors.ControlLight };
            Controls.Add(caption);
        }
        public DXCollection<NavBarGroup> Groups { get; private set; }
        public NavBarGroup ActiveGroup { get { return active ?? Groups.FirstOrDefault(); } set { active = value; Arrange(); } }
        public NavPaneOptions OptionsNavPane { get; private set; }
        /// <summary>
        /// Stored only. This stub always shows just the active group, whatever the view kind, while
        /// the DevExpress control lays its groups out according to the view chosen here.
        /// </summary>
        public NavBarViewKind PaintStyleKind { get; set; }
        public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { Arrange(); }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (caption != null) Arrange(); }

        internal void Arrange()
        {
            NavBarGroup group = ActiveGroup;
            caption.Text = group == null ? string.Empty : group.Caption;
            foreach (NavBarGroup g in Groups)
            {
                if (g.ControlContainer == null) continue;
                g.ControlContainer.Dock = DockStyle.Fill;
                g.ControlContainer.Visible = g == group;
                if (g == group && g.ControlContainer.Parent == this) g.ControlContainer.BringToFront();
            }
            caption.SendToBack();
        }
    }
}

namespace DevExpress.XtraCharts
{
    public class BorderOptions { public BorderOptions() { Visible = true; } public bool Visible { get; set; } }
    public class Legend { public Legend() { Visible = true; } public bool Visible { get; set; } }

    public class AxisRange
    {
        internal object MinValue, MaxValue;
        public AxisRange() { Auto = true; }
        public bool Auto { get; set; }
        /// <summary>Shows the arguments from min to max (inclusive) when Auto is false.</summary>
        public void SetMinMaxValues(object minValue, object maxValue) { MinValue = minValue; MaxValue = maxValue; }
    }

    public class Axis { public Axis() { Range = new AxisRange(); } public AxisRange Range { get; private set; } }
    public class AxisX : Axis { }
    public class AxisY : Axis { }

    public class Diagram { }
    public class XYDiagram : Diagram
    {
        public XYDiagram() { AxisX = new AxisX(); AxisY = new AxisY(); }
        public AxisX AxisX { get; private set; }
        public AxisY AxisY { get; private set; }
    }

    /// <summary>Draws its DataSource (a list of Key/Value pairs) as labelled bars.</summary>
    public class ChartControl : Control, ISupportInitialize
    {
        object dataSource;
        List<KeyValuePair<string, double>> points = new List<KeyValuePair<string, double>>();
        public ChartControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Size = new Size(300, 200);
            BorderOptions = new BorderOptions();
            Legend = new Legend();
            Diagram = new XYDiagram();
        }
        public BorderOptions BorderOptions { get; private set; }
        public Legend Legend { get; private set; }
        public Diagram Diagram { get; private set; }
        public object DataSource { get { return dataSource; } set { dataSource = value; RefreshData(); } }
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Reads DataSource again and redraws.</summary>
        public void RefreshData()
        {
            points = new List<KeyValuePair<string, double>>();
            // The stub reads the Key and Value properties of each item directly. The DevExpress
            // chart draws nothing from DataSource alone; it binds through its series and their
            // argument and value data members.
            var items = dataSource as IEnumerable;
            if (items != null)
                foreach (object item in items)
                {
                    if (item == null) continue;
                    PropertyDescriptorCollection pc = TypeDescriptor.GetProperties(item);
                    PropertyDescriptor key = pc.Find("Key", false), value = pc.Find("Value", false);
                    if (key == null || value == null) continue;
                    object k = key.GetValue(item), v = value.GetValue(item);
                    double d;
                    try { d = Convert.ToDouble(v); } catch (Exception) { d = 0; }
                    points.Add(new KeyValuePair<string, double>(k == null ? string.Empty : k.ToString(), d));
                }
            Invalidate();
        }

        IList<KeyValuePair<string, double>> Shown()
        {
            var xy = Diagram as XYDiagram;
            if (xy == null || xy.AxisX.Range.Auto || xy.AxisX.Range.MinValue == null) return points;
            int from = points.FindIndex(p => p.Key == Convert.ToString(xy.AxisX.Range.MinValue));
            int to = points.FindIndex(p => p.Key == Convert.ToString(xy.AxisX.Range.MaxValue));
            if (from < 0 || to < from) return points;
            return points.GetRange(from, to - from + 1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (BorderOptions.Visible) g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            var shown = Shown();
            if (shown.Count == 0) return;
            var plot = new Rectangle(10, 18, Width - 20, Height - 40);
            if (plot.Width <= 0 || plot.Height <= 0) return;
            double max = Math.Max(shown.Max(p => p.Value), 0);
            if (max <= 0) max = 1;
            float slot = plot.Width / (float)shown.Count;
            var centre = new StringFormat { Alignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            using (var bar = new SolidBrush(Color.FromArgb(79, 129, 189)))
                for (int i = 0; i < shown.Count; i++)
                {
                    float h = (float)(Math.Max(0, shown[i].Value) / max * plot.Height);
                    float x = plot.Left + i * slot;
                    g.FillRectangle(bar, x + slot * 0.2f, plot.Bottom - h, slot * 0.6f, h);
                    g.DrawString(shown[i].Value.ToString("0.##"), Font, Brushes.Black, new RectangleF(x, plot.Bottom - h - 16, slot, 16), centre);
                    g.DrawString(shown[i].Key, Font, Brushes.DimGray, new RectangleF(x, plot.Bottom + 3, slot, 18), centre);
                }
            g.DrawLine(Pens.Gray, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
        }
    }
}
