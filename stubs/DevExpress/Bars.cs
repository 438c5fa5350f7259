// DevExpress stand-in: XtraBars, Ribbon and Alerter (see StandIn.cs). A BarItem is shown through
// links; each link shown in a ribbon group, a menu or the status bar gets its own ToolStripItem,
// and the item pushes Caption/Enabled/Glyph/Checked/EditValue changes to all of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemLinkAlignment { Default, Left, Right }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    internal enum LinkPlace { Ribbon, Menu, Status }

    /// <summary>Marks a ToolStripItem with the link it shows and where.</summary>
    internal class LinkView
    {
        public BarItemLink Link;
        public LinkPlace Place;
    }

    public class BarItemLink
    {
        bool beginGroup;
        readonly BarItemLinkCollection owner;
        internal BarItemLink(BarItem item, BarItemLinkCollection owner) { Item = item; this.owner = owner; }
        public BarItem Item { get; private set; }
        public string Caption { get { return Item.Caption; } }
        public bool BeginGroup { get { return beginGroup; } set { beginGroup = value; owner.OnChanged(); } }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();
        internal event Action Changed;
        public BarItemLink Add(BarItem item) { var link = new BarItemLink(item, this); links.Add(link); OnChanged(); return link; }
        public void Clear() { links.Clear(); OnChanged(); }
        public int Count { get { return links.Count; } }
        public BarItemLink this[int index] { get { return links[index]; } }
        public IEnumerator<BarItemLink> GetEnumerator() { return links.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return links.GetEnumerator(); }
        internal void OnChanged() { if (Changed != null) Changed(); }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    /// <summary>LinksPersistInfo: adding entries creates the links at once.</summary>
    public class LinksInfo
    {
        readonly BarItemLinkCollection links;
        internal LinksInfo(BarItemLinkCollection links) { this.links = links; }
        public void AddRange(LinkPersistInfo[] infos) { foreach (LinkPersistInfo i in infos) links.Add(i.Item).BeginGroup = i.BeginGroup; }
    }

    public abstract class BarItem : Component
    {
        string caption; bool enabled = true; Image glyph, largeGlyph; BarItemVisibility visibility;
        readonly List<ToolStripItem> views = new List<ToolStripItem>();
        protected BarItem() { }
        public string Caption { get { return caption; } set { caption = value; Update(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Update(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; Update(); } }
        public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; Update(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Update(); } }
        public RibbonItemStyles RibbonStyle { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public BarManager Manager { get; set; }
        public event ItemClickEventHandler ItemClick;

        internal virtual void OnItemClick(BarItemLink link) { if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this, link)); }
        internal IEnumerable<ToolStripItem> Views { get { return views.ToArray(); } }

        internal ToolStripItem CreateView(BarItemLink link, LinkPlace place)
        {
            ToolStripItem v = CreateToolStripItem(place);
            v.Tag = new LinkView { Link = link, Place = place };
            views.Add(v);
            v.Disposed += (s, e) => views.Remove(v);
            if (!(v is ToolStripControlHost)) v.Click += (s, e) => { if (BarEditItem.editing != null) BarEditItem.editing(v, e); OnItemClick(link); ReopenIfKept(v); };
            Apply(v);
            return v;
        }
        internal abstract ToolStripItem CreateToolStripItem(LinkPlace place);

        internal virtual void Apply(ToolStripItem v)
        {
            var place = ((LinkView)v.Tag).Place;
            bool large = place == LinkPlace.Ribbon && (RibbonStyle & RibbonItemStyles.Large) != 0;
            v.Text = caption;
            v.Enabled = enabled;
            // OnlyInCustomizing and OnlyInRuntime both show the item in this stub. DevExpress
            // hides an OnlyInCustomizing item at runtime.
            v.Available = visibility != BarItemVisibility.Never;
            v.Image = large ? largeGlyph ?? glyph : glyph ?? largeGlyph;
            v.ImageScaling = place == LinkPlace.Menu ? ToolStripItemImageScaling.SizeToFit : ToolStripItemImageScaling.None;
            v.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            v.DisplayStyle = v.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
        }
        protected void Update() { foreach (ToolStripItem v in views.ToArray()) Apply(v); }

        /// <summary>Replaces the items of a strip or menu with views of the links.</summary>
        internal static void Fill(ToolStripItemCollection into, BarItemLinkCollection links, LinkPlace place)
        {
            Clear(into);
            foreach (BarItemLink link in links)
            {
                if (link.BeginGroup && into.Count > 0) into.Add(new ToolStripSeparator());
                into.Add(link.Item.CreateView(link, place));
            }
        }

        internal static void Clear(ToolStripItemCollection items)
        {
            foreach (ToolStripItem old in items.Cast<ToolStripItem>().ToList()) old.Dispose();
            items.Clear();
        }

        /// <summary>
        /// Keeps a menu open when the clicked item is a BarCheckItem with CloseSubMenuOnClick false
        /// (where the toolkit hides it anyway, a top-level menu is shown again in place).
        /// </summary>
        internal static void KeepOpenForChecks(ToolStripDropDown menu)
        {
            menu.Opened += (s, e) => menu.Tag = menu.Bounds.Location;
            menu.Closing += (s, e) =>
            {
                ToolStripItem clicked = menu.Items.Cast<ToolStripItem>().FirstOrDefault(i => i.Selected);
                if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && clicked != null && KeepsOpen(clicked)) e.Cancel = true;
            };
        }

        static bool KeepsOpen(ToolStripItem v)
        {
            var view = v.Tag as LinkView;
            var check = view == null ? null : view.Link.Item as BarCheckItem;
            return check != null && !check.CloseSubMenuOnClick;
        }

        static void ReopenIfKept(ToolStripItem v)
        {
            var menu = v.Owner as ToolStripDropDown;
            if (menu == null || menu.OwnerItem != null || !(menu.Tag is Point) || !KeepsOpen(v)) return;
            menu.BeginInvoke(new Action(() => { if (!menu.Visible) menu.Show((Point)menu.Tag); }));
        }
    }

    public class BarButtonItem : BarItem
    {
        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            return place == LinkPlace.Menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
        }
    }

    /// <summary>A check item: a click toggles Checked first, then raises ItemClick; Checked set from code raises nothing.</summary>
    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public BarCheckItem() { CloseSubMenuOnClick = true; }
        public BarCheckItem(BarManager manager, bool isChecked) : this() { Manager = manager; this.isChecked = isChecked; }
        public bool Checked { get { return isChecked; } set { isChecked = value; Update(); } }
        public bool CloseSubMenuOnClick { get; set; }
        internal override void OnItemClick(BarItemLink link) { Checked = !Checked; base.OnItemClick(link); }
        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            return place == LinkPlace.Menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
        }
        internal override void Apply(ToolStripItem v)
        {
            base.Apply(v);
            if (v is ToolStripMenuItem) ((ToolStripMenuItem)v).Checked = isChecked;
            if (v is ToolStripButton) ((ToolStripButton)v).Checked = isChecked;
        }
    }

    /// <summary>A sub-menu: its links open below it.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.Changed += () => { foreach (ToolStripItem v in Views) FillDropDown((ToolStripDropDownItem)v); };
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }
        public BarSubItem(BarManager manager, string caption) : this() { Manager = manager; Caption = caption; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public int SmallWithTextWidth { get; set; }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            ToolStripDropDownItem v = place == LinkPlace.Menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            KeepOpenForChecks(v.DropDown);
            FillDropDown(v);
            return v;
        }
        void FillDropDown(ToolStripDropDownItem v) { Fill(v.DropDownItems, ItemLinks, LinkPlace.Menu); }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            return place == LinkPlace.Status ? (ToolStripItem)new ToolStripStatusLabel() : new ToolStripLabel();
        }
    }

    /// <summary>An editor on a bar: its Edit decides the control (combo box, check box, progress bar or text box).</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        bool syncing;
        /// <summary>Posts the text box with a typed value not yet posted; a click on a bar item runs it before the item's ItemClick.</summary>
        internal static EventHandler editing;
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public event EventHandler EditValueChanged;
        /// <summary>Set from code or by the user (a text box's when it is left by Enter, Tab or a click elsewhere); both raise EditValueChanged.</summary>
        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(value, editValue)) return;
                editValue = value;
                Update();
                if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateToolStripItem(LinkPlace place)
        {
            var panel = new Panel();
            var label = new Label { AutoSize = true };
            panel.Controls.Add(label);
            Control editor;
            var combo = Edit as RepositoryItemComboBox;
            if (combo != null)
            {
                var cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = Width > 0 ? Width : 100 };
                cb.DropDown += (s, e) => SyncItems(cb, combo);
                cb.SelectedIndexChanged += (s, e) => { if (!syncing) EditValue = cb.SelectedItem; };
                editor = cb;
            }
            else if (Edit is RepositoryItemCheckEdit)
            {
                var check = new CheckBox { AutoSize = true };
                check.CheckedChanged += (s, e) => { if (!syncing) EditValue = check.Checked; };
                editor = check;
            }
            else if (Edit is RepositoryItemProgressBar)
                editor = new ProgressBar { Width = Width > 0 ? Width : 150, Height = 16 };
            else
            {
                var text = new TextEdit { Width = Width > 0 ? Width : 80, Height = 21 };
                if (Edit is RepositoryItemTextEdit) text.UseProperties(Edit);
                // as DevExpress posts an in-place editor's value: when the box is left (Enter, Tab, a click elsewhere or on another bar item), not at each keystroke
                EventHandler post = (s, e) => { editing = null; if (!syncing) EditValue = text.EditValue; };
                text.EditValueChanged += (s, e) => { if (!syncing) editing = post; };
                text.Leave += post;
                text.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) post(s, e); };
                text.Box.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Tab) post(s, e); };
                editor = text;
            }
            panel.Controls.Add(editor);
            var host = new ToolStripControlHost(panel) { AutoSize = false, Margin = new Padding(1, 2, 1, 2) };
            if (Alignment == BarItemLinkAlignment.Right) host.Alignment = ToolStripItemAlignment.Right;
            return host;
        }

        static void SyncItems(ComboBox cb, RepositoryItemComboBox items)
        {
            object selected = cb.SelectedItem;
            cb.BeginUpdate();
            cb.Items.Clear();
            foreach (object o in items.Items) cb.Items.Add(o);
            cb.SelectedIndex = selected == null ? -1 : cb.Items.IndexOf(selected);
            cb.EndUpdate();
        }

        internal override void Apply(ToolStripItem v)
        {
            var host = v as ToolStripControlHost;
            if (host == null) { base.Apply(v); return; }
            host.Enabled = Enabled;
            host.Available = Visibility != BarItemVisibility.Never;
            var label = (Label)host.Control.Controls[0];
            Control editor = host.Control.Controls[1];
            label.Text = Caption;
            int h = Math.Max(label.PreferredHeight, editor.Height);
            label.Location = new Point(0, (h - label.PreferredHeight) / 2);
            editor.Location = new Point(string.IsNullOrEmpty(Caption) ? 0 : label.PreferredWidth + 2, (h - editor.Height) / 2);
            host.Size = new Size(editor.Right + 2, h);
            syncing = true;
            try
            {
                if (editor is ComboBox)
                {
                    var cb = (ComboBox)editor;
                    if (editValue != null && cb.Items.IndexOf(editValue) < 0) SyncItems(cb, (RepositoryItemComboBox)Edit);
                    cb.SelectedIndex = editValue == null ? -1 : cb.Items.IndexOf(editValue);
                }
                else if (editor is CheckBox) ((CheckBox)editor).Checked = editValue is bool && (bool)editValue;
                else if (editor is ProgressBar)
                {
                    int value = 0;
                    try { value = Convert.ToInt32(editValue ?? 0); } catch (Exception) { }
                    ((ProgressBar)editor).Value = Math.Max(0, Math.Min(100, value));
                }
                else if (editor is TextEdit) ((TextEdit)editor).EditValue = editValue;
            }
            finally { syncing = false; }
        }
    }

    public class BarDockControl : Control
    {
        public BarDockControl() { Size = Size.Empty; TabStop = false; }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { DockControls = new DXCollection<BarDockControl>(); }
        public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }
        public DXCollection<BarDockControl> DockControls { get; private set; }
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowQuickCustomization { get; set; }
        /// <summary>
        /// In this stub BeginInit and EndInit do nothing, and Form, DockControls and
        /// AllowCustomization are only stored. DevExpress's BarManager builds and docks its bars on
        /// the Form and lets the user customize them when allowed.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A context menu built from its links each time it is shown.</summary>
    public class PopupMenu : Component
    {
        ContextMenuStrip menu;
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenu(IContainer container) : this() { if (container != null) container.Add(this); }
        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLink AddItem(BarItem item) { return ItemLinks.Add(item); }
        public void ShowPopup(Point screenPoint)
        {
            if (menu == null) { menu = new ContextMenuStrip(); BarItem.KeepOpenForChecks(menu); }
            BarItem.Fill(menu.Items, ItemLinks, LinkPlace.Menu);
            menu.Show(screenPoint);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && menu != null) menu.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public class AlertInfo
    {
        public AlertInfo(string caption, string text, Image image) { Caption = caption; Text = text; Image = image; }
        public string Caption { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>Shows each alert as a small window at the bottom right of the owner's screen.</summary>
    public class AlertControl : Component
    {
        readonly List<Form> open = new List<Form>();
        public AlertControl() { AutoFormDelay = 7000; }
        public bool ShowPinButton { get; set; }
        public int AutoFormDelay { get; set; }
        public int FormMaxCount { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool AutoHeight { get; set; }

        public void Show(Form owner, AlertInfo info)
        {
            while (FormMaxCount > 0 && open.Count >= FormMaxCount) { Form oldest = open[0]; open.RemoveAt(0); oldest.Close(); }
            var form = new AlertForm(info);
            Rectangle area = owner != null ? Screen.FromControl(owner).WorkingArea : Screen.PrimaryScreen.WorkingArea;
            int stacked = open.Sum(f => f.Height + 4);
            form.Location = new Point(area.Right - form.Width - 4, area.Bottom - form.Height - 4 - stacked);
            open.Add(form);
            var timer = new Timer { Interval = Math.Max(1, AutoFormDelay) };
            timer.Tick += (s, e) => form.Close();
            form.FormClosed += (s, e) => { timer.Dispose(); open.Remove(form); form.Dispose(); };
            form.Show();
            timer.Start();
        }

        class AlertForm : Form
        {
            public AlertForm(AlertInfo info)
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                Text = info.Caption;
                ClientSize = new Size(280, 80);
                var text = new Label { Text = info.Text, Dock = DockStyle.Fill, Padding = new Padding(6), TextAlign = ContentAlignment.MiddleLeft };
                Controls.Add(text);
                if (info.Image != null) Controls.Add(new PictureBox { Image = info.Image, Dock = DockStyle.Left, Width = info.Image.Width + 12, SizeMode = PictureBoxSizeMode.CenterImage });
                text.Click += (s, e) => Close();
            }
            protected override bool ShowWithoutActivation { get { return true; } }
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonMdiMergeStyle { Default, Never, OnlyWhenMaximized, Always }

    public class RibbonForm : Form
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
    }

    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public bool ShowCustomizationMenu { get; set; }
    }
    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    public class RibbonPageChangingEventArgs : CancelEventArgs
    {
        public RibbonPageChangingEventArgs(RibbonPage page) { Page = page; }
        public RibbonPage Page { get; private set; }
    }
    public delegate void RibbonPageChangingEventHandler(object sender, RibbonPageChangingEventArgs e);

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }

    public class RibbonPageGroup
    {
        bool visible = true;
        internal RibbonPage Page;
        public RibbonPageGroup() { ItemLinks = new BarItemLinkCollection(); ItemLinks.Changed += Changed; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public bool ShowCaptionButton { get; set; }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        void Changed() { if (Page != null) Page.Changed(); }
    }

    public class RibbonPage
    {
        string text;
        internal RibbonControl Ribbon;
        public RibbonPage()
        {
            Groups = new DXCollection<RibbonPageGroup>();
            Groups.Changed += () => { foreach (RibbonPageGroup g in Groups) g.Page = this; Changed(); };
        }
        public DXCollection<RibbonPageGroup> Groups { get; private set; }
        public string Name { get; set; }
        public string Text { get { return text; } set { text = value; if (Ribbon != null) Ribbon.BuildHeader(); } }
        internal void Changed() { if (Ribbon != null && Ribbon.SelectedPage == this) Ribbon.BuildGroups(); }
    }

    /// <summary>
    /// Docks at the top of the form: a strip of page headers, then the selected page's groups side by
    /// side, each a ToolStrip of its item links over the group's caption.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        readonly ToolStrip header;
        readonly Panel groups;
        RibbonPage selected;
        bool initializing;
        RibbonStatusBar statusBar;

        public RibbonControl()
        {
            Items = new DXCollection<BarItem>();
            Pages = new DXCollection<RibbonPage>();
            Pages.Changed += () => { foreach (RibbonPage p in Pages) p.Ribbon = this; if (selected == null && Pages.Count > 0) selected = Pages[0]; BuildHeader(); BuildGroups(); };
            RepositoryItems = new RepositoryItemCollection();
            // In this stub this item is never shown and ShowExpandCollapseButton is ignored.
            // DevExpress shows a button that minimizes the ribbon.
            ExpandCollapseItem = new BarButtonItem();
            Toolbar = new RibbonQuickAccessToolbar();
            groups = new Panel { Dock = DockStyle.Fill };
            groups.Paint += (s, e) =>
            {
                e.Graphics.TranslateTransform(-groups.Left, -groups.Top);
                OnPaint(new PaintEventArgs(e.Graphics, new Rectangle(groups.Location, groups.Size)));
            };
            groups.Layout += (s, e) => LayoutGroups();
            header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false };
            Controls.Add(groups);
            Controls.Add(header);
            Dock = DockStyle.Top;
            Height = 140;
        }

        public DXCollection<BarItem> Items { get; private set; }
        public DXCollection<RibbonPage> Pages { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public BarButtonItem ExpandCollapseItem { get; private set; }
        public RibbonQuickAccessToolbar Toolbar { get; private set; }
        public string ApplicationButtonText { get; set; }
        public Image ApplicationIcon { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// In this stub this is only stored and no child ribbons are merged. DevExpress uses it to
        /// merge an MDI child's ribbon into the parent's.
        /// </summary>
        public RibbonMdiMergeStyle MdiMergeStyle { get; set; }
        public RibbonStatusBar StatusBar { get { return statusBar; } set { statusBar = value; if (value != null) value.Ribbon = this; } }

        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        public event RibbonPageChangingEventHandler SelectedPageChanging;
        public event EventHandler SelectedPageChanged;

        /// <summary>Changing it raises SelectedPageChanging (which can cancel), then SelectedPageChanged.</summary>
        public RibbonPage SelectedPage
        {
            get { return selected; }
            set
            {
                if (value == selected) return;
                var a = new RibbonPageChangingEventArgs(value);
                if (SelectedPageChanging != null) SelectedPageChanging(this, a);
                if (a.Cancel) { BuildHeader(); return; }
                selected = value;
                BuildHeader();
                BuildGroups();
                if (SelectedPageChanged != null) SelectedPageChanged(this, EventArgs.Empty);
            }
        }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; BuildHeader(); BuildGroups(); }

        internal void BuildHeader()
        {
            if (initializing) return;
            BarItem.Clear(header.Items);
            if (ApplicationIcon != null && ShowApplicationButton != DefaultBoolean.False)
                header.Items.Add(new ToolStripLabel(ApplicationButtonText, ApplicationIcon) { ImageScaling = ToolStripItemImageScaling.SizeToFit });
            foreach (RibbonPage page in Pages)
            {
                RibbonPage p = page;
                var b = new ToolStripButton(page.Text) { Checked = page == selected, Font = new Font(header.Font, page == selected ? FontStyle.Bold : FontStyle.Regular) };
                b.Click += (s, e) => SelectedPage = p;
                header.Items.Add(b);
            }
        }

        internal void BuildGroups()
        {
            if (initializing) return;
            foreach (Control old in groups.Controls.Cast<Control>().ToList()) old.Dispose();
            groups.Controls.Clear();
            if (selected == null) return;
            foreach (RibbonPageGroup g in selected.Groups)
            {
                if (!g.Visible) continue;
                var panel = new Panel();
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false, AutoSize = false, BackColor = groups.BackColor };
                strip.Renderer = new ToolStripProfessionalRenderer { RoundedEdges = false };
                BarItem.Fill(strip.Items, g.ItemLinks, LinkPlace.Ribbon);
                var caption = new Label { Text = g.Text, Dock = DockStyle.Bottom, Height = 18, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
                panel.Controls.Add(strip);
                panel.Controls.Add(caption);
                panel.Paint += (s, e) => e.Graphics.DrawLine(SystemPens.ControlDark, panel.Width - 1, 4, panel.Width - 1, panel.Height - 4);
                panel.Width = Math.Max(strip.GetPreferredSize(Size.Empty).Width, TextRenderer.MeasureText(g.Text ?? string.Empty, caption.Font).Width) + 8;
                // an item's caption or editor set later (a task's region, …) widens the group
                strip.Layout += (s, e) => { int w = Math.Max(panel.Width, strip.GetPreferredSize(Size.Empty).Width + 8); if (w != panel.Width) { panel.Width = w; LayoutGroups(); } };
                groups.Controls.Add(panel);
            }
            LayoutGroups();
            groups.Invalidate();
        }

        void LayoutGroups()
        {
            int x = 2;
            foreach (Control panel in groups.Controls)
            {
                panel.Bounds = new Rectangle(x, 2, panel.Width, Math.Max(0, groups.ClientSize.Height - 4));
                x += panel.Width + 2;
            }
        }

        /// <summary>Where the selected page's groups are drawn (ribbon coordinates); null before the ribbon is built.</summary>
        public RibbonViewInfo ViewInfo
        {
            get
            {
                if (selected == null || initializing) return null;
                var list = groups.Controls.Cast<Control>().Select(c => new RibbonPageGroupViewInfo(new Rectangle(c.Left + groups.Left, c.Top + groups.Top, c.Width, c.Height))).ToList();
                return new RibbonViewInfo(new RibbonPanelViewInfo(groups.Bounds, new RibbonPageGroupViewInfoCollection(list)));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The stub raises this event but shows no menu, whatever the handler sets
            // ShowCustomizationMenu to. DevExpress shows its customization menu unless the handler
            // turns it off.
            if (e.Button == MouseButtons.Right && ShowCustomizationMenu != null) ShowCustomizationMenu(this, new RibbonCustomizationMenuEventArgs());
        }
    }

    /// <summary>Docks at the bottom of the form; links aligned Right go to its right end.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.Changed += Build;
        }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public RibbonControl Ribbon { get; set; }
        void Build()
        {
            BarItem.Clear(Items);
            bool spring = false;
            foreach (BarItemLink link in ItemLinks)
            {
                var edit = link.Item as BarEditItem;
                if (!spring && edit != null && edit.Alignment == BarItemLinkAlignment.Right)
                {
                    Items.Add(new ToolStripStatusLabel { Spring = true });
                    spring = true;
                }
                Items.Add(link.Item.CreateView(link, LinkPlace.Status));
            }
        }
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public class RibbonViewInfo
    {
        internal RibbonViewInfo(RibbonPanelViewInfo panel) { Panel = panel; }
        public RibbonPanelViewInfo Panel { get; private set; }
    }

    public class RibbonPanelViewInfo
    {
        internal RibbonPanelViewInfo(Rectangle bounds, RibbonPageGroupViewInfoCollection groups) { Bounds = bounds; Groups = groups; }
        public Rectangle Bounds { get; private set; }
        public RibbonPageGroupViewInfoCollection Groups { get; private set; }
    }

    public class RibbonPageGroupViewInfo
    {
        internal RibbonPageGroupViewInfo(Rectangle bounds) { Bounds = bounds; }
        public Rectangle Bounds { get; private set; }
    }

    public class RibbonPageGroupViewInfoCollection : System.Collections.ObjectModel.ReadOnlyCollection<RibbonPageGroupViewInfo>
    {
        internal RibbonPageGroupViewInfoCollection(IList<RibbonPageGroupViewInfo> list) : base(list) { }
    }
}
