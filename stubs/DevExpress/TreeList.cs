// DevExpress stand-in: XtraTreeList (see StandIn.cs). A TreeList hosts a TreeView and builds its
// nodes from a flat list: KeyFieldName "ID", ParentFieldName "ParentID", RootValue 0, and
// ImageIndexFieldName "ImageIndex", the DevExpress defaults the callers rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public TreeListColumn() { VisibleIndex = -1; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int MinWidth { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
    }

    public class TreeListColumnCollection : DXCollection<TreeListColumn> { }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal readonly TreeList Owner;
        internal readonly object Record;
        internal readonly TreeNode View;
        CheckState state;
        internal TreeListNode(TreeList owner, object record)
        {
            Owner = owner; Record = record; Nodes = new TreeListNodes();
            View = new TreeNode { Tag = this };
        }
        public TreeList TreeList { get { return Owner; } }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNode ParentNode { get; internal set; }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        public bool HasChildren { get { return Nodes.Count > 0; } }
        /// <summary>Set from code: no check events are raised.</summary>
        public CheckState CheckState { get { return state; } set { state = value; Owner.ShowCheck(this); } }
        public bool Checked { get { return state == CheckState.Checked; } set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; } }
        public bool Expanded { get { return View.IsExpanded; } set { if (value) View.Expand(); else View.Collapse(); } }
        public void ExpandAll() { View.ExpandAll(); }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();
        internal void Add(TreeListNode node) { list.Add(node); }
        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.Count > 0 ? list[0] : null; } }
        public TreeListNode LastNode { get { return list.Count > 0 ? list[list.Count - 1] : null; } }
        public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList
{
    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node) { PrevState = prevState; State = state; CanCheck = true; }
        public CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; }
    }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeFocusNodeEventArgs : EventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; CanFocus = true; }
        public TreeListNode OldNode { get; private set; }
        public TreeListNode Node { get; private set; }
        public bool CanFocus { get; set; }
    }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node)
        { Column = column; CellValue = value; CellText = value == null ? string.Empty : value.ToString(); Appearance = new AppearanceObject(); }
        public TreeListColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string CellText { get; set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeCheckBoxEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(TreeListNode node) : base(node) { }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
    }

    /// <summary>
    /// AllowIndeterminateCheckState is stored but never read, so a click only toggles between
    /// Checked and Unchecked. DevExpress also lets a click reach Indeterminate when the option is
    /// on.
    /// </summary>
    public class TreeListOptionsBehavior { public bool AllowIndeterminateCheckState { get; set; } public bool Editable { get; set; } public bool ExpandNodeOnDrag { get; set; } }
    public class TreeListOptionsLayout { public bool AddNewColumns { get; set; } }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } public bool EnableFooterMenu { get; set; } }
    public class TreeListOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } }
    /// <summary>
    /// The print, menu, layout and selection options are never read here. DevExpress applies them
    /// to printing, to its column and footer menus, to layout restore and to painting the focused
    /// cell.
    /// </summary>
    public class TreeListOptionsPrint
    {
        public bool AutoWidth { get; set; }
        public bool PrintHorzLines { get; set; }
        public bool PrintImages { get; set; }
        public bool PrintPageHeader { get; set; }
        public bool PrintReportFooter { get; set; }
        public bool PrintTree { get; set; }
        public bool PrintVertLines { get; set; }
    }
    public class TreeListOptionsView
    {
        internal Action Changed;
        bool checkBoxes;
        public bool ShowCheckBoxes { get { return checkBoxes; } set { checkBoxes = value; if (Changed != null) Changed(); } }
        /// <summary>
        /// Only ShowCheckBoxes takes effect. This view never draws column headers, grid lines, an
        /// indicator or a focus frame, which DevExpress switches with these flags.
        /// </summary>
        public bool ShowColumns { get; set; }
        public bool ShowFocusedFrame { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowVertLines { get; set; }
    }
    /// <summary>
    /// These appearances are never read here. DevExpress paints focused and selected rows with
    /// them.
    /// </summary>
    public class TreeListAppearanceCollection
    {
        public TreeListAppearanceCollection()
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
    /// A tree over a flat list. RefreshDataSource rebuilds the nodes and keeps the focused, expanded
    /// and checked records; focus changes from code (FocusedNode, SetFocusedNode, a rebuild that moves
    /// focus to another record) raise FocusedNodeChanged. A click on a check box raises BeforeCheckNode
    /// and AfterCheckNode; CheckState set from code raises nothing.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        readonly TreeView tree;
        static ImageList checkImages;
        static readonly ToolTip tips = new ToolTip();
        object dataSource;
        TreeListNode focused;
        int quiet;

        public TreeList()
        {
            Nodes = new TreeListNodes();
            Columns = new TreeListColumnCollection();
            KeyFieldName = "ID"; ParentFieldName = "ParentID"; RootValue = 0; ImageIndexFieldName = "ImageIndex";
            // Editable is never read. Editing starts only through ShowEditor, whereas DevExpress
            // also opens the editor when the user clicks a focused cell.
            OptionsBehavior = new TreeListOptionsBehavior { Editable = true };
            OptionsLayout = new TreeListOptionsLayout();
            OptionsMenu = new TreeListOptionsMenu();
            OptionsPrint = new TreeListOptionsPrint();
            OptionsSelection = new TreeListOptionsSelection();
            OptionsView = new TreeListOptionsView { Changed = ShowAllChecks, ShowColumns = true };
            Appearance = new TreeListAppearanceCollection();
            tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            Controls.Add(tree);
            Size = new Size(200, 200);
            tree.BeforeSelect += (s, e) =>
            {
                if (quiet > 0) return;
                var a = new BeforeFocusNodeEventArgs(focused, Wrap(e.Node));
                if (BeforeFocusNode != null) BeforeFocusNode(this, a);
                e.Cancel = !a.CanFocus;
            };
            tree.AfterSelect += (s, e) => { if (quiet == 0) ChangeFocus(Wrap(e.Node)); };
            tree.NodeMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && OptionsView.ShowCheckBoxes && OnCheckBox(e.Node, e.X)) UserCheck(Wrap(e.Node));
            };
            tree.KeyDown += (s, e) =>
            {
                OnKeyDown(e);
                if (!e.Handled && e.KeyCode == Keys.Space && OptionsView.ShowCheckBoxes && focused != null) { UserCheck(focused); e.Handled = true; }
            };
            tree.KeyPress += (s, e) => OnKeyPress(e);
            tree.KeyUp += (s, e) => OnKeyUp(e);
            tree.MouseDown += (s, e) => OnMouseDown(e);
            tree.MouseUp += (s, e) => OnMouseUp(e);
            tree.MouseDoubleClick += (s, e) => OnDoubleClick(e);
            tree.AfterLabelEdit += OnAfterLabelEdit;
        }

        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        public object RootValue { get; set; }
        public string ImageIndexFieldName { get; set; }
        public TreeListColumnCollection Columns { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsLayout OptionsLayout { get; private set; }
        public TreeListOptionsMenu OptionsMenu { get; private set; }
        public TreeListOptionsPrint OptionsPrint { get; private set; }
        public TreeListOptionsSelection OptionsSelection { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public TreeListAppearanceCollection Appearance { get; private set; }
        public ImageList SelectImageList { get { return tree.ImageList; } set { tree.ImageList = value; } }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event NodeEventHandler AfterCheckNode;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event CancelEventHandler ShowingEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        /// <summary>
        /// CustomDrawNodeCheckBox is never raised here. DevExpress raises it each time it draws a
        /// node's check box.
        /// </summary>
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;

        public object DataSource
        {
            get { return dataSource; }
            set { if (ReferenceEquals(value, dataSource)) return; dataSource = value; RefreshDataSource(); }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing here. DevExpress holds back layout between the two
        /// calls.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { tree.BeginUpdate(); }
        public void EndUpdate() { tree.EndUpdate(); }
        public void ExpandAll() { tree.ExpandAll(); }

        static TreeListNode Wrap(TreeNode node) { return node == null ? null : node.Tag as TreeListNode; }

        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : node.Record; }

        #region values
        static object Value(object record, string field)
        {
            if (record == null || string.IsNullOrEmpty(field)) return null;
            PropertyDescriptor p = TypeDescriptor.GetProperties(record).Find(field, false);
            try { return p == null ? null : p.GetValue(record); }
            catch (Exception) { return null; }
        }

        /// <summary>Integral keys compare by value whatever their type (long IDs against the int RootValue).</summary>
        static object Key(object v)
        {
            if (v is int || v is long || v is short || v is byte || v is uint || v is ushort || v is sbyte) return Convert.ToInt64(v);
            return v;
        }

        TreeListColumn TextColumn
        {
            // Only one column shows: the first visible one, or else the first of all, supplies the
            // node text. DevExpress shows a cell for every visible column.
            get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).FirstOrDefault() ?? Columns.FirstOrDefault(); }
        }

        object TextValue(object record)
        {
            var c = TextColumn;
            if (c != null) return Value(record, c.FieldName);
            return TypeDescriptor.GetProperties(record).Find("Name", false) != null ? Value(record, "Name") : record;
        }
        #endregion

        #region building
        /// <summary>Rebuilds every node from DataSource, in list order under each parent.</summary>
        public void RefreshDataSource()
        {
            var old = new Dictionary<object, TreeListNode>(new RefComparer());
            var oldByKey = new Dictionary<object, TreeListNode>();
            foreach (TreeListNode n in All(Nodes))
            {
                if (!old.ContainsKey(n.Record)) old[n.Record] = n;
                object k = Key(Value(n.Record, KeyFieldName));
                if (k != null && !oldByKey.ContainsKey(k)) oldByKey[k] = n;
            }
            TreeListNode oldFocus = focused;

            var records = dataSource as IEnumerable;
            var created = new List<TreeListNode>();
            var byKey = new Dictionary<object, TreeListNode>();
            if (records != null)
                foreach (object r in records.Cast<object>().ToList())
                {
                    if (r == null) continue;
                    var node = new TreeListNode(this, r);
                    created.Add(node);
                    object k = Key(Value(r, KeyFieldName));
                    if (k != null && !byKey.ContainsKey(k)) byKey[k] = node;
                }
            var roots = new TreeListNodes();
            object root = Key(RootValue);
            foreach (TreeListNode node in created)
            {
                object pk = Key(Value(node.Record, ParentFieldName));
                TreeListNode parent;
                if (pk != null && !Equals(pk, root) && byKey.TryGetValue(pk, out parent) && parent != node && !IsBelow(parent, node))
                {
                    node.ParentNode = parent;
                    parent.Nodes.Add(node);
                }
                else roots.Add(node);
            }

            quiet++;
            tree.BeginUpdate();
            try
            {
                tree.Nodes.Clear();
                Nodes = roots;
                foreach (TreeListNode n in roots) Fill(tree.Nodes, n);
                var expand = new List<TreeListNode>();
                foreach (TreeListNode n in All(roots))
                {
                    TreeListNode was = Previous(n, old, oldByKey);
                    if (was == null) continue;
                    n.CheckState = was.CheckState;
                    if (was.View.IsExpanded) expand.Add(n);
                }
                foreach (TreeListNode n in expand) n.View.Expand();
                TreeListNode focus = null;
                if (oldFocus != null)
                {
                    var renewed = new Dictionary<object, TreeListNode>(new RefComparer());
                    foreach (TreeListNode n in created) if (!renewed.ContainsKey(n.Record)) renewed[n.Record] = n;
                    object k = Key(Value(oldFocus.Record, KeyFieldName));
                    if (!renewed.TryGetValue(oldFocus.Record, out focus) && k != null) byKey.TryGetValue(k, out focus);
                }
                focused = focus ?? roots.FirstNode;
                tree.SelectedNode = focused == null ? null : focused.View;
            }
            finally { tree.EndUpdate(); quiet--; }
            if ((oldFocus == null ? null : oldFocus.Record) != (focused == null ? null : focused.Record) && FocusedNodeChanged != null)
                FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(oldFocus, focused));
        }

        class RefComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        static bool IsBelow(TreeListNode node, TreeListNode ancestor)
        {
            for (TreeListNode p = node.ParentNode; p != null; p = p.ParentNode) if (p == ancestor) return true;
            return false;
        }

        TreeListNode Previous(TreeListNode n, Dictionary<object, TreeListNode> byRecord, Dictionary<object, TreeListNode> byKey)
        {
            TreeListNode was;
            if (byRecord.TryGetValue(n.Record, out was)) return was;
            object k = Key(Value(n.Record, KeyFieldName));
            return k != null && byKey.TryGetValue(k, out was) ? was : null;
        }

        static IEnumerable<TreeListNode> All(TreeListNodes nodes)
        {
            foreach (TreeListNode n in nodes)
            {
                yield return n;
                foreach (TreeListNode c in All(n.Nodes)) yield return c;
            }
        }

        void Fill(TreeNodeCollection into, TreeListNode node)
        {
            ShowNode(node);
            into.Add(node.View);
            foreach (TreeListNode child in node.Nodes) Fill(node.View.Nodes, child);
        }

        void ShowNode(TreeListNode node)
        {
            object text = TextValue(node.Record);
            node.View.Text = text == null ? string.Empty : text.ToString();
            object image = Value(node.Record, ImageIndexFieldName);
            if (image is int) node.View.ImageIndex = node.View.SelectedImageIndex = (int)image;
            // Raised once per node when it is built or on Refresh, and only ForeColor and
            // BackColor are used. DevExpress raises it for each cell on every paint and draws the
            // CellText a handler sets.
            if (CustomDrawNodeCell != null)
            {
                var a = new CustomDrawNodeCellEventArgs(node, TextColumn, text);
                CustomDrawNodeCell(this, a);
                node.View.ForeColor = a.Appearance.ForeColor;
                node.View.BackColor = a.Appearance.BackColor;
            }
            ShowCheck(node);
        }

        /// <summary>Repaints, reading each node's text, image and colours from its record again.</summary>
        public override void Refresh()
        {
            foreach (TreeListNode n in All(Nodes)) ShowNode(n);
            base.Refresh();
        }
        #endregion

        #region check boxes
        internal void ShowCheck(TreeListNode node)
        {
            if (!OptionsView.ShowCheckBoxes) { node.View.StateImageIndex = -1; return; }
            node.View.StateImageIndex = node.CheckState == CheckState.Checked ? 1 : node.CheckState == CheckState.Indeterminate ? 2 : 0;
        }

        void ShowAllChecks()
        {
            tree.StateImageList = OptionsView.ShowCheckBoxes ? CheckImages : null;
            foreach (TreeListNode n in All(Nodes)) ShowCheck(n);
        }

        static ImageList CheckImages
        {
            get
            {
                if (checkImages != null) return checkImages;
                checkImages = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
                for (int state = 0; state < 3; state++)
                {
                    var b = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(b))
                    {
                        var box = new Rectangle(2, 2, 12, 12);
                        g.FillRectangle(Brushes.White, box);
                        g.DrawRectangle(Pens.DimGray, box);
                        if (state == 1)
                            using (var pen = new Pen(Color.Black, 2))
                                g.DrawLines(pen, new[] { new Point(4, 8), new Point(7, 11), new Point(12, 4) });
                        if (state == 2) g.FillRectangle(Brushes.DimGray, 5, 5, 7, 7);
                    }
                    checkImages.Images.Add(b);
                }
                return checkImages;
            }
        }

        bool OnCheckBox(TreeNode node, int x)
        {
            if (tree.HitTest(x, node.Bounds.Top + 1).Location == TreeViewHitTestLocations.StateImage) return true;
            int right = node.Bounds.Left - (tree.ImageList != null ? tree.ImageList.ImageSize.Width + 2 : 0);
            return x >= right - 18 && x < right;
        }

        void UserCheck(TreeListNode node)
        {
            if (node == null) return;
            CheckState prev = node.CheckState;
            var a = new CheckNodeEventArgs(node, prev, prev == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            if (BeforeCheckNode != null) BeforeCheckNode(this, a);
            if (!a.CanCheck) return;
            node.CheckState = a.State;
            if (AfterCheckNode != null) AfterCheckNode(this, new NodeEventArgs(node));
        }
        #endregion

        #region focus and editing
        public TreeListNode FocusedNode { get { return focused; } set { SetFocusedNode(value); } }

        public void SetFocusedNode(TreeListNode node)
        {
            if (node == focused) return;
            var a = new BeforeFocusNodeEventArgs(focused, node);
            if (BeforeFocusNode != null) BeforeFocusNode(this, a);
            if (!a.CanFocus) return;
            quiet++;
            try { tree.SelectedNode = node == null ? null : node.View; }
            finally { quiet--; }
            ChangeFocus(node);
        }

        void ChangeFocus(TreeListNode node)
        {
            if (node == focused) return;
            TreeListNode old = focused;
            focused = node;
            if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            return new TreeListHitInfo { Node = Wrap(tree.GetNodeAt(point)) };
        }

        /// <summary>Opens the in-place editor on the focused node's text (unless ShowingEditor cancels).</summary>
        public void ShowEditor()
        {
            if (focused == null) return;
            var a = new CancelEventArgs();
            if (ShowingEditor != null) ShowingEditor(this, a);
            if (a.Cancel) return;
            tree.LabelEdit = true;
            focused.View.BeginEdit();
        }

        void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeListNode node = Wrap(e.Node);
            if (e.Label == null || node == null) { tree.LabelEdit = false; return; }
            var a = new BaseContainerValidateEditorEventArgs(e.Label);
            if (ValidatingEditor != null) ValidatingEditor(this, a);
            if (!a.Valid)
            {
                e.CancelEdit = true;
                if (!string.IsNullOrEmpty(a.ErrorText)) tips.Show(a.ErrorText, tree, e.Node.Bounds.Left, e.Node.Bounds.Bottom, 3000);
                BeginInvoke(new Action(() => { if (e.Node.TreeView != null) e.Node.BeginEdit(); }));
                return;
            }
            tree.LabelEdit = false;
            var c = TextColumn;
            PropertyDescriptor p = TypeDescriptor.GetProperties(node.Record).Find(c == null ? "Name" : c.FieldName, false);
            if (p != null && !p.IsReadOnly)
                try { p.SetValue(node.Record, a.Value is string && p.PropertyType != typeof(string) ? Convert.ChangeType(a.Value, p.PropertyType) : a.Value); }
                catch (Exception) { }
            e.CancelEdit = true;
            if (node.View.TreeView != null) ShowNode(node);
        }
        #endregion
    }
}
