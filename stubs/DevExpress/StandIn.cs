// DevExpress stand-in (assembly DevExpress.StandIn).
//
// A small working replacement of the commercial DevExpress WinForms suite that programs 001 and
// 002 are built on. It is NOT the real library and holds none of its code: it was written from
// the callers in 001_VALNOTRABaiduMedicalUI/src and 002_VALNOTRAReportUI/src alone, in the
// DevExpress namespaces they import, with only the types and members they call. Every control is
// built on plain System.Windows.Forms so that the screens open and work under Mono:
//   StandIn.cs  - Utils, LookAndFeel, skins, Data, localizer bases, namespaces named only in usings
//   Editors.cs  - XtraEditors: forms, buttons, panels, split container, text/button/combo/date/
//                 check/memo editors, list boxes, XtraMessageBox; Controls and Repository items
//   Grid.cs     - XtraGrid: GridControl (a DataGridView inside) and GridView, columns, hit info
//   TreeList.cs - XtraTreeList: TreeList (a TreeView inside) bound to a flat ID/ParentID list
//   Bars.cs     - XtraBars: items and links on ToolStrips, PopupMenu, BarManager, ribbon, alerts
//   Other.cs    - XtraTab, XtraNavBar, XtraCharts (bars drawn with GDI+)
// Skins and look-and-feel settings are stored and otherwise do nothing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near, Center, Far }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class SuperToolTip { }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Colours and font of one element; Color.Empty / null mean "the default".</summary>
    public class AppearanceObject
    {
        Color back = Color.Empty, fore = Color.Empty;
        Font font;
        public AppearanceObject() { Options = new AppearanceOptions(); TextOptions = new TextOptions(); }
        public Color BackColor { get { return back; } set { back = value; Options.UseBackColor = true; } }
        public Color ForeColor { get { return fore; } set { fore = value; Options.UseForeColor = true; } }
        public Font Font { get { return font; } set { font = value; Options.UseFont = value != null; } }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    /// <summary>The collections the designer code fills (AddRange); owners listen to Changed.</summary>
    public class DXCollection<T> : System.Collections.ObjectModel.Collection<T>
    {
        internal event Action Changed;
        public void AddRange(System.Collections.Generic.IEnumerable<T> items) { foreach (T item in items) Add(item); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
        void OnChanged() { if (Changed != null) Changed(); }
    }
}

namespace DevExpress.Utils.Menu { class NamespacePlaceholder { } }
namespace DevExpress.Utils.Serializing { class NamespacePlaceholder { } }
namespace DevExpress.Utils.Design { class NamespacePlaceholder { } }
namespace DevExpress.Data.Filtering { class NamespacePlaceholder { } }
namespace DevExpress.Data.Helpers { class NamespacePlaceholder { } }
namespace DevExpress.XtraSplashScreen { class NamespacePlaceholder { } }

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : EventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Keeps the chosen skin name; the stand-in draws plain WinForms whatever it is.</summary>
    public class UserLookAndFeel
    {
        public static readonly UserLookAndFeel Default = new UserLookAndFeel();
        public string SkinName { get; set; }
    }
}

namespace DevExpress.UserSkins
{
    public static class OfficeSkins { public static void Register() { } }
    public static class BonusSkins { public static void Register() { } }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Common base of the localizers: the active instance per kind, and the string lookup.</summary>
    public class XtraLocalizer<T> where T : struct
    {
        public virtual string GetLocalizedString(T id) { return id.ToString(); }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum StringId { None }
    public class Localizer : DevExpress.Utils.Localization.XtraLocalizer<StringId>
    {
        static Localizer active = new Localizer();
        public static Localizer Active { get { return active; } set { active = value ?? new Localizer(); } }
    }
}

namespace DevExpress.XtraBars.Localization
{
    public enum BarString { None }
    public class BarLocalizer : DevExpress.Utils.Localization.XtraLocalizer<BarString>
    {
        static BarLocalizer active = new BarLocalizer();
        public static BarLocalizer Active { get { return active; } set { active = value ?? new BarLocalizer(); } }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { None }
    public class GridLocalizer : DevExpress.Utils.Localization.XtraLocalizer<GridStringId>
    {
        static GridLocalizer active = new GridLocalizer();
        public static GridLocalizer Active { get { return active; } set { active = value ?? new GridLocalizer(); } }
    }
}

namespace DevExpress.XtraLayout.Localization
{
    public enum LayoutStringId { None }
    public class LayoutLocalizer : DevExpress.Utils.Localization.XtraLocalizer<LayoutStringId>
    {
        static LayoutLocalizer active = new LayoutLocalizer();
        public static LayoutLocalizer Active { get { return active; } set { active = value ?? new LayoutLocalizer(); } }
    }
}

namespace DevExpress.XtraTreeList.Localization
{
    public enum TreeListStringId { None }
    public class TreeListLocalizer : DevExpress.Utils.Localization.XtraLocalizer<TreeListStringId>
    {
        static TreeListLocalizer active = new TreeListLocalizer();
        public static TreeListLocalizer Active { get { return active; } set { active = value ?? new TreeListLocalizer(); } }
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarStringId { NavPaneMenuAddRemoveButtons, NavPaneMenuShowMoreButtons, NavPaneChevronHint, NavPaneMenuShowFewerButtons }
    public class NavBarLocalizer : DevExpress.Utils.Localization.XtraLocalizer<NavBarStringId>
    {
        static NavBarLocalizer active = new NavBarLocalizer();
        public static NavBarLocalizer Active { get { return active; } set { active = value ?? new NavBarLocalizer(); } }
    }
}
