// DevExpress stand-in: XtraEditors (see StandIn.cs). Written from the callers; plain WinForms inside.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Combo, Glyph, None }
    public enum BorderStyles { Default, NoBorder, Simple, Style3D }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckStyles { Standard, Radio }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    /// <summary>Raised by CheckedListBoxControl after an item's state has changed.</summary>
    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; private set; }
        public CheckState State { get; private set; }
    }
    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        public BaseContainerValidateEditorEventArgs(object value) { Value = value; Valid = true; }
        public object Value { get; set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    /// <summary>One button of a ButtonEdit; property changes redraw the editors that show it.</summary>
    public class EditorButton
    {
        ButtonPredefines kind; string caption; Image image; bool enabled = true, visible = true;
        internal EditorButtonCollection Owner;
        internal bool IsDefault;
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { this.kind = kind; Width = -1; }
        /// <summary>
        /// The isLeft, imageLocation, shortcut, appearance, superTip and enableImageTransparency
        /// arguments are dropped, so every button sits at the right. In DevExpress, isLeft puts the
        /// button at the editor's left.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind)
        {
            this.caption = caption; Width = width; this.enabled = enabled; this.visible = visible; this.image = image;
            ToolTip = toolTip; Tag = tag;
        }
        public ButtonPredefines Kind { get { return kind; } set { kind = value; Changed(); } }
        public string Caption { get { return caption; } set { caption = value; Changed(); } }
        public Image Image { get { return image; } set { image = value; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public int Width { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        void Changed() { IsDefault = false; if (Owner != null) Owner.OnChanged(); }
    }

    public class EditorButtonCollection : DXCollection<EditorButton>
    {
        readonly RepositoryItem owner;
        internal EditorButtonCollection(RepositoryItem owner) { this.owner = owner; Changed += OnChanged; }
        internal void OnChanged() { owner.RaiseChanged(); }
        protected override void InsertItem(int index, EditorButton item)
        {
            // Designer code lists every button while the item initializes: it replaces the default one.
            if (owner.IsLoading && Count == 1 && this[0].IsDefault) { this[0].Owner = null; Items.RemoveAt(0); index = 0; }
            item.Owner = this;
            base.InsertItem(index, item);
        }
    }

    /// <summary>An entry of a CheckedListBoxControl: the value shown and its check state.</summary>
    public class CheckedListBoxItem
    {
        CheckState state;
        internal CheckedListBoxControl Owner;
        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState
        {
            get { return state; }
            set { state = value; if (Owner != null) Owner.SetState(this, value); }
        }
        internal void Store(CheckState value) { state = value; }
        public override string ToString() { return Description ?? (Value == null ? string.Empty : Value.ToString()); }
    }

    public class ComboBoxItemCollection : IEnumerable
    {
        readonly List<object> items = new List<object>();
        readonly RepositoryItem owner;
        internal ComboBoxItemCollection(RepositoryItem owner) { this.owner = owner; }
        public int Add(object item) { items.Add(item); owner.RaiseChanged(); return items.Count - 1; }
        public void AddRange(object[] values) { items.AddRange(values); owner.RaiseChanged(); }
        public void Clear() { items.Clear(); owner.RaiseChanged(); }
        public int Count { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } }
        public int IndexOf(object item) { return item == null ? -1 : items.FindIndex(i => Equals(i, item)); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an editor; shared by the in-place editors built from it.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        internal bool IsLoading;
        internal event EventHandler Changed;
        public string Name { get; set; }
        /// <summary>
        /// Stored but never read, so editors keep the height they are given. In DevExpress,
        /// AutoHeight fits the editor's height to its font.
        /// </summary>
        public bool AutoHeight { get; set; }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; RaiseChanged(); } }
        /// <summary>Raised with the editor as sender when an editor built from this item is clicked.</summary>
        public event EventHandler Click;
        internal void RaiseClick(object editor) { if (Click != null) Click(editor, EventArgs.Empty); }
        internal void RaiseChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
        public void BeginInit() { IsLoading = true; }
        public void EndInit() { IsLoading = false; RaiseChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        int maxLength; string prompt; bool promptForEmpty;
        public int MaxLength { get { return maxLength; } set { maxLength = value; RaiseChanged(); } }
        public string NullValuePrompt { get { return prompt; } set { prompt = value; RaiseChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get { return promptForEmpty; } set { promptForEmpty = value; RaiseChanged(); } }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles style;
        public RepositoryItemButtonEdit() : this(ButtonPredefines.Ellipsis) { }
        internal RepositoryItemButtonEdit(ButtonPredefines defaultKind)
        {
            Buttons = new EditorButtonCollection(this);
            Buttons.Add(new EditorButton(defaultKind));
            Buttons[0].IsDefault = true;
        }
        public EditorButtonCollection Buttons { get; private set; }
        /// <summary>
        /// Stored but never read, so buttons are drawn the same whatever it holds. In DevExpress,
        /// it sets the border style of the buttons.
        /// </summary>
        public BorderStyles ButtonsStyle { get; set; }
        public TextEditStyles TextEditStyle { get { return style; } set { style = value; RaiseChanged(); } }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() : base(ButtonPredefines.Combo) { Items = new ComboBoxItemCollection(this); AllowFocused = true; }
        public ComboBoxItemCollection Items { get; private set; }
        public bool AllowFocused { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemDateEdit() : base(ButtonPredefines.Combo) { VistaTimeProperties = new RepositoryItemButtonEdit(); }
        public RepositoryItemButtonEdit VistaTimeProperties { get; private set; }
    }

    public class RepositoryItemColorEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemColorEdit() : base(ButtonPredefines.Combo) { }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit { }

    public class RepositoryItemProgressBar : RepositoryItem { }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption; CheckStyles style;
        public RepositoryItemCheckEdit() { RadioGroupIndex = -1; }
        public string Caption { get { return caption; } set { caption = value; RaiseChanged(); } }
        public CheckStyles CheckStyle { get { return style; } set { style = value; RaiseChanged(); } }
        public int RadioGroupIndex { get; set; }
        public object DisplayValueChecked { get; set; }
        public object DisplayValueUnchecked { get; set; }
    }

    public class RepositoryItemCollection : DXCollection<RepositoryItem> { }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public class XtraForm : Form { }

    public class XtraUserControl : UserControl { }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Shows a plain WinForms message box, unlike DevExpress, which shows its own skinned box.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }

    public class SimpleButton : Button { }

    public class LabelControl : Label { }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles border = BorderStyles.Default;
        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
        public new BorderStyles BorderStyle
        {
            get { return border; }
            set { border = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A button with a drop-down arrow at its right: the arrow opens DropDownControl, the rest raises Click.</summary>
    public class DropDownButton : Button
    {
        const int ArrowWidth = 16;
        public DevExpress.XtraBars.PopupMenu DropDownControl { get; set; }
        public void ShowDropDown()
        {
            if (DropDownControl != null) DropDownControl.ShowPopup(PointToScreen(new Point(0, Height)));
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = Width - ArrowWidth, y = Height / 2 - 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, x, 4, x, Height - 5);
            using (var b = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                e.Graphics.FillPolygon(b, new[] { new Point(x + 4, y), new Point(x + 12, y), new Point(x + 8, y + 4) });
        }
        protected override void OnClick(EventArgs e)
        {
            if (DropDownControl != null && PointToClient(MousePosition).X >= Width - ArrowWidth) ShowDropDown();
            else base.OnClick(e);
        }
    }

    public class SplitGroupPanel : Panel
    {
        public int MinSize { get; set; }
    }

    public enum SplitFixedPanel { None, Panel1, Panel2 }

    /// <summary>Two panels with a draggable bar between them; Horizontal means side by side.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        const int Bar = 5;
        int position = 100, dragOffset = -1;
        bool horizontal = true, collapsed;
        public SplitContainerControl()
        {
            Size = new Size(400, 200);
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel();
            Controls.Add(Panel1);
            Controls.Add(Panel2);
            CollapsePanel = SplitFixedPanel.Panel1;
            FixedPanel = SplitFixedPanel.Panel1;
        }
        public SplitGroupPanel Panel1 { get; private set; }
        public SplitGroupPanel Panel2 { get; private set; }
        public int SplitterPosition { get { return position; } set { position = value; PerformLayout(); } }
        public bool Horizontal { get { return horizontal; } set { horizontal = value; PerformLayout(); } }
        public bool Collapsed { get { return collapsed; } set { collapsed = value; PerformLayout(); } }
        public SplitFixedPanel CollapsePanel { get; set; }
        public SplitFixedPanel FixedPanel { get; set; }
        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }

        int Total { get { return horizontal ? ClientSize.Width : ClientSize.Height; } }
        int FirstSize
        {
            get
            {
                int p1 = FixedPanel == SplitFixedPanel.Panel2 ? Total - Bar - position : position;
                p1 = Math.Min(p1, Total - Bar - Panel2.MinSize);
                return Math.Max(0, Math.Max(p1, Panel1.MinSize));
            }
        }
        Rectangle Box(int start, int size)
        {
            return horizontal ? new Rectangle(start, 0, size, ClientSize.Height) : new Rectangle(0, start, ClientSize.Width, size);
        }
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (Panel1 == null) return;
            bool hide1 = collapsed && CollapsePanel == SplitFixedPanel.Panel1, hide2 = collapsed && CollapsePanel == SplitFixedPanel.Panel2;
            Panel1.Visible = !hide1;
            Panel2.Visible = !hide2;
            if (hide1) Panel2.Bounds = ClientRectangle;
            else if (hide2) Panel1.Bounds = ClientRectangle;
            else
            {
                int first = FirstSize;
                Panel1.Bounds = Box(0, first);
                Panel2.Bounds = Box(first + Bar, Math.Max(0, Total - first - Bar));
            }
        }
        bool OnBar(Point p)
        {
            if (collapsed) return false;
            int v = horizontal ? p.X : p.Y;
            return v >= FirstSize && v < FirstSize + Bar;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && OnBar(e.Location)) dragOffset = (horizontal ? e.X : e.Y) - FirstSize;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Cursor = OnBar(e.Location) || dragOffset >= 0 ? (horizontal ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
            if (dragOffset < 0) return;
            int first = (horizontal ? e.X : e.Y) - dragOffset;
            SplitterPosition = FixedPanel == SplitFixedPanel.Panel2 ? Total - Bar - first : first;
        }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); dragOffset = -1; }
    }

    /// <summary>Base of the editors: the edit value, its changing/changed events, and the one-time OnLoaded.</summary>
    public class BaseEdit : Control
    {
        object editValue;
        bool loaded;
        internal RepositoryItem props;
        public BaseEdit() { UseProperties(CreateProperties()); }
        protected virtual RepositoryItem CreateProperties() { return new RepositoryItem(); }
        internal void UseProperties(RepositoryItem item)
        {
            if (props != null) props.Changed -= PropertiesChanged;
            props = item;
            props.Changed += PropertiesChanged;
            PropertiesChanged(null, EventArgs.Empty);
        }
        void PropertiesChanged(object sender, EventArgs e) { if (!props.IsLoading) OnPropertiesChanged(); }
        protected virtual void OnPropertiesChanged() { }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event CustomDisplayTextEventHandler CustomDisplayText;

        public virtual object EditValue { get { return editValue; } set { SetEditValue(value); } }
        internal bool SetEditValue(object value)
        {
            if (Equals(value, editValue)) return true;
            var e = new ChangingEventArgs(editValue, value);
            if (EditValueChanging != null) EditValueChanging(this, e);
            if (e.Cancel) { OnEditValueRejected(); return false; }
            editValue = e.NewValue;
            OnEditValueChanged();
            return true;
        }
        protected virtual void OnEditValueRejected() { }
        protected virtual void OnEditValueChanged() { if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); }
        internal string GetDisplayText(object value)
        {
            var e = new CustomDisplayTextEventArgs(value, FormatValue(value));
            if (CustomDisplayText != null) CustomDisplayText(this, e);
            return e.DisplayText ?? string.Empty;
        }
        protected virtual string FormatValue(object value) { return value == null ? string.Empty : value.ToString(); }

        /// <summary>Called once, when the editor's window is first created.</summary>
        protected virtual void OnLoaded() { }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!loaded) { loaded = true; OnLoaded(); }
        }
        public virtual void Reset() { EditValue = null; }
    }

    /// <summary>A text editor: a real TextBox inside, whose text is the edit value.</summary>
    public class TextEdit : BaseEdit
    {
        internal readonly TextBox Box;
        Label prompt;
        bool fromBox, updating;
        public TextEdit()
        {
            Box = new TextBox { Dock = DockStyle.Fill };
            Controls.Add(Box);
            Size = new Size(100, 20);
            Box.TextChanged += (s, e) => BoxChanged();
            Box.KeyDown += (s, e) => OnKeyDown(e);
            Box.KeyPress += (s, e) => OnKeyPress(e);
            Box.KeyUp += (s, e) => OnKeyUp(e);
            Box.Click += (s, e) => { OnClick(e); props.RaiseClick(this); };
            Box.DoubleClick += (s, e) => OnDoubleClick(e);
            Box.MouseDown += (s, e) => OnMouseDown(e);
            Box.MouseUp += (s, e) => OnMouseUp(e);
            Box.GotFocus += (s, e) => UpdatePrompt();
            Box.LostFocus += (s, e) => UpdatePrompt();
            OnPropertiesChanged();
        }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }
        public RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)props; } }

        public override string Text { get { return Box == null ? base.Text : Box.Text; } set { if (Box == null) base.Text = value; else EditValue = ParseText(value); } }
        public new ImeMode ImeMode { get { return Box.ImeMode; } set { Box.ImeMode = value; } }
        public void SelectAll() { Box.SelectAll(); }
        protected virtual object ParseText(string text) { return text; }

        void BoxChanged()
        {
            if (updating) return;
            fromBox = true;
            try { SetEditValue(ParseText(Box.Text)); }
            finally { fromBox = false; }
            UpdatePrompt();
        }
        protected override void OnEditValueRejected() { ShowValue(); Box.SelectionStart = Box.TextLength; }
        protected override void OnEditValueChanged()
        {
            if (!fromBox) ShowValue();
            base.OnEditValueChanged();
        }
        internal void ShowValue()
        {
            if (Box == null) return;
            string text = GetDisplayText(EditValue);
            if (Box.Text != text) { updating = true; Box.Text = text; updating = false; }
            UpdatePrompt();
        }
        protected override void OnPropertiesChanged()
        {
            if (Box == null) return;
            var p = props as RepositoryItemTextEdit;
            // A MaxLength of 0 caps the text at 32767 characters in this stub. In DevExpress, 0
            // means no limit.
            if (p != null) Box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            Box.ReadOnly = props.ReadOnly;
            UpdatePrompt();
        }
        void UpdatePrompt()
        {
            var p = props as RepositoryItemTextEdit;
            bool show = p != null && !string.IsNullOrEmpty(p.NullValuePrompt) && Box.TextLength == 0 && !Box.Focused
                && (EditValue == null || p.NullValuePromptShowForEmptyValue);
            if (show && prompt == null)
            {
                prompt = new Label { ForeColor = SystemColors.GrayText, BackColor = SystemColors.Window, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                prompt.Click += (s, e) => Box.Focus();
                Controls.Add(prompt);
            }
            if (prompt == null) return;
            prompt.Text = p.NullValuePrompt;
            prompt.Bounds = new Rectangle(Box.Left + 3, Box.Top + 3, Math.Max(0, Box.Width - 6), Math.Max(0, Box.Height - 6));
            prompt.Visible = show;
            if (show) prompt.BringToFront();
        }
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); if (prompt != null) UpdatePrompt(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Box.Focus(); }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { Box.Multiline = true; Box.ScrollBars = ScrollBars.Vertical; Box.AcceptsReturn = true; }
    }

    /// <summary>A text editor with a row of buttons at its right (Properties.Buttons).</summary>
    public class ButtonEdit : TextEdit
    {
        FlowLayoutPanel strip;
        public event ButtonPressedEventHandler ButtonClick;
        protected override RepositoryItem CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)props; } }
        public void PerformClick(EditorButton button) { OnButtonClick(button); }
        protected virtual void OnButtonClick(EditorButton button)
        {
            if (ButtonClick != null) ButtonClick(this, new ButtonPressedEventArgs(button));
        }
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            var p = props as RepositoryItemButtonEdit;
            if (p == null || Box == null) return;
            Box.ReadOnly = props.ReadOnly || p.TextEditStyle != TextEditStyles.Standard;
            if (Box.ReadOnly) Box.BackColor = SystemColors.Window;
            if (strip == null)
            {
                strip = new FlowLayoutPanel { Dock = DockStyle.Right, WrapContents = false, Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = true };
                Controls.Add(strip);
                strip.BringToFront();
                Box.BringToFront();
            }
            foreach (Control c in strip.Controls) c.Dispose();
            strip.Controls.Clear();
            foreach (EditorButton b in p.Buttons)
            {
                if (!b.Visible) continue;
                EditorButton button = b;
                var c = new EditButtonControl(button) { Margin = Padding.Empty, Width = b.Width > 0 ? b.Width : 18, Height = Math.Max(Height, 18) };
                c.Click += (s, e) => { if (button.Enabled) OnButtonClick(button); };
                strip.Controls.Add(c);
            }
        }

        class EditButtonControl : Control
        {
            readonly EditorButton button;
            public EditButtonControl(EditorButton button) { this.button = button; SetStyle(ControlStyles.Selectable, false); }
            protected override void OnPaint(PaintEventArgs e)
            {
                var r = ClientRectangle;
                if (button.Kind == ButtonPredefines.Combo && button.Image == null) { ControlPaint.DrawComboButton(e.Graphics, r, ButtonState.Normal); return; }
                ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
                if (button.Image != null)
                    e.Graphics.DrawImage(button.Image, (Width - button.Image.Width) / 2, (Height - button.Image.Height) / 2, button.Image.Width, button.Image.Height);
                else
                    TextRenderer.DrawText(e.Graphics, button.Kind == ButtonPredefines.Ellipsis ? "..." : button.Caption, Font, r, ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }

    /// <summary>A ButtonEdit whose combo button (or, with the text editor disabled, a click) lists Properties.Items.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        int lastIndex = -1;
        string toolTip;
        static readonly ToolTip tips = new ToolTip();
        public event EventHandler SelectedIndexChanged;
        public ComboBoxEdit() { Box.Click += (s, e) => { if (Box.ReadOnly) ShowPopup(); }; }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)props; } }
        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }
        public object SelectedItem { get { return SelectedIndex < 0 ? null : EditValue; } set { EditValue = value; } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; tips.SetToolTip(Box, value); } }
        protected override void OnButtonClick(EditorButton button)
        {
            base.OnButtonClick(button);
            if (button.Kind == ButtonPredefines.Combo) ShowPopup();
        }
        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            var p = props as RepositoryItemComboBox;
            if (p != null && Box != null) Box.TabStop = p.AllowFocused;
        }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index != lastIndex)
            {
                lastIndex = index;
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
        void ShowPopup()
        {
            var menu = new ContextMenuStrip();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                object item = Properties.Items[i];
                var mi = new ToolStripMenuItem(GetDisplayText(item)) { Checked = i == SelectedIndex };
                mi.Click += (s, e) => EditValue = item;
                menu.Items.Add(mi);
            }
            menu.MinimumSize = new Size(Width, 0);
            menu.Closed += (s, e) => BeginInvoke(new Action(menu.Dispose));
            menu.Show(this, new Point(0, Height));
        }
    }

    /// <summary>A date editor: the edit value is a DateTime, picked from a calendar under the combo button.</summary>
    public class DateEdit : ButtonEdit
    {
        protected override RepositoryItem CreateProperties() { return new RepositoryItemDateEdit(); }
        /// <summary>
        /// Always yyyy-MM-dd whatever the culture, unlike DevExpress, whose DateEdit shows the
        /// culture's short date pattern by default.
        /// </summary>
        protected override string FormatValue(object value) { return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : base.FormatValue(value); }
        protected override object ParseText(string text)
        {
            DateTime d;
            return DateTime.TryParse(text, out d) ? (object)d : (string.IsNullOrEmpty(text) ? null : text);
        }
        protected override void OnButtonClick(EditorButton button)
        {
            base.OnButtonClick(button);
            var calendar = new MonthCalendar { MaxSelectionCount = 1 };
            if (EditValue is DateTime) calendar.SetDate((DateTime)EditValue);
            var drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(new ToolStripControlHost(calendar) { Padding = Padding.Empty });
            calendar.DateSelected += (s, e) => { EditValue = e.Start.Date; drop.Close(); };
            drop.Closed += (s, e) => BeginInvoke(new Action(drop.Dispose));
            drop.Show(this, new Point(0, Height));
        }
    }

    /// <summary>A check box, or a radio button (CheckStyles.Radio) exclusive within its RadioGroupIndex.</summary>
    public class CheckEdit : BaseEdit
    {
        ButtonBase box;
        bool lastChecked;
        public event EventHandler CheckedChanged;
        public CheckEdit() { Size = new Size(75, 19); EditValue = false; OnPropertiesChanged(); }
        protected override RepositoryItem CreateProperties() { return new RepositoryItemCheckEdit(); }
        public RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)props; } }
        public bool Checked { get { return EditValue is bool && (bool)EditValue; } set { EditValue = value; } }
        public override string Text { get { return props == null ? base.Text : Properties.Caption; } set { if (props == null) base.Text = value; else Properties.Caption = value; } }
        protected override void OnPropertiesChanged()
        {
            var p = props as RepositoryItemCheckEdit;
            if (p == null) return;
            bool radio = p.CheckStyle == CheckStyles.Radio;
            if (box == null || (box is RadioButton) != radio)
            {
                if (box != null) box.Dispose();
                box = radio ? (ButtonBase)new RadioButton { AutoCheck = false } : new CheckBox { AutoCheck = false };
                box.Dock = DockStyle.Fill;
                box.Click += (s, e) => { if (Properties.ReadOnly) return; if (Properties.CheckStyle == CheckStyles.Radio) Checked = true; else Checked = !Checked; OnClick(e); };
                Controls.Add(box);
            }
            box.Text = p.Caption;
            ShowState();
        }
        void ShowState()
        {
            if (box is RadioButton) ((RadioButton)box).Checked = Checked;
            else if (box is CheckBox) ((CheckBox)box).Checked = Checked;
        }
        protected override void OnEditValueChanged()
        {
            ShowState();
            if (Checked && Properties.CheckStyle == CheckStyles.Radio && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                {
                    var other = c as CheckEdit;
                    if (other != null && other != this && other.Properties.CheckStyle == CheckStyles.Radio
                        && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex && other.Checked)
                        other.Checked = false;
                }
            base.OnEditValueChanged();
            if (Checked != lastChecked)
            {
                lastChecked = Checked;
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A CheckedListBox whose Items wrap each value in a CheckedListBoxItem; ItemCheck comes after the change.</summary>
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public CheckedListBoxControl() { CheckOnClick = true; Items = new CheckedListBoxItemCollection(this); }
        public new CheckedListBoxItemCollection Items { get; private set; }
        internal ObjectCollection BaseItems { get { return base.Items; } }
        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
        internal void SetState(CheckedListBoxItem item, CheckState state)
        {
            int index = base.Items.IndexOf(item);
            if (index >= 0 && GetItemCheckState(index) != state) SetItemCheckState(index, state);
        }
        /// <summary>
        /// WinForms raises OnItemCheck before the list box commits the new state. A handler
        /// therefore sees the new state in e.State and in the item's CheckState, but
        /// GetItemCheckState and CheckedItems still give the old one. DevExpress raises ItemCheck
        /// after the change.
        /// </summary>
        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            var item = base.Items[ice.Index] as CheckedListBoxItem;
            if (item != null) item.Store(ice.NewValue);
            if (ItemCheck != null) ItemCheck(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(ice.Index, ice.NewValue));
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CheckedListBoxItemCollection : IEnumerable
    {
        readonly CheckedListBoxControl owner;
        internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }
        public int Add(object value)
        {
            var item = value as CheckedListBoxItem ?? new CheckedListBoxItem(value);
            item.Owner = owner;
            int index = owner.BaseItems.Add(item);
            if (item.CheckState != CheckState.Unchecked) owner.SetItemCheckState(index, item.CheckState);
            return index;
        }
        public void Clear() { owner.BaseItems.Clear(); }
        public int Count { get { return owner.BaseItems.Count; } }
        public CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)owner.BaseItems[index]; } }
        public IEnumerator GetEnumerator() { return owner.BaseItems.GetEnumerator(); }
    }
}
