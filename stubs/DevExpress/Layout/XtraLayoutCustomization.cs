// Stand-in for the DevExpress library (DevExpress.XtraLayout customization): the customization form (hidden items
// and a tree of the layout), saving and restoring the items' bounds, visibility and captions as XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu, BaseLayoutItem hitItem) { Menu = menu; HitItem = hitItem; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; }
        public BaseLayoutItem HitItem { get; }
        public bool Allow { get; set; } = true;
    }

    public delegate void LayoutAllowEventHandler(object sender, LayoutAllowEventArgs e);
    public class LayoutAllowEventArgs : EventArgs { public bool Allow { get; set; } = true; public string PreviousVersion { get; set; } }

    public class HiddenItemsCollection : BaseItemCollection
    {
        readonly LayoutControl owner;
        internal HiddenItemsCollection(LayoutControl owner) { this.owner = owner; }
        public new void AddRange(BaseLayoutItem[] items) { foreach (var i in items) { i.Visibility = LayoutVisibility.Never; if (!Contains(i)) Add(i); } owner.Relayout(); }
    }

    partial class LayoutControl
    {
        Type customizationFormType = typeof(UserCustomizationForm);
        string defaultLayout;

        public Form CustomizationForm { get; private set; }
        public bool EnableCustomizationMode { get; set; } = true;
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public new AutoSizeMode AutoSizeMode { get; set; }
        public event EventHandler ShowCustomization;
        public event EventHandler HideCustomization;
        public event EventHandler ItemSelectionChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler LayoutUpdate;
        public event EventHandler DefaultLayoutLoaded;
        public event LayoutAllowEventHandler BeforeLoadLayout;
        public bool IsModified { get; private set; }
        public new bool DesignMode => base.DesignMode;
        /// <summary>Items kept out of the layout until the user shows them (Visibility Never).</summary>
        public HiddenItemsCollection HiddenItems { get; }

        public void RegisterUserCustomizationForm(Type formType) => customizationFormType = formType;

        public void ShowCustomizationForm()
        {
            if (CustomizationForm != null && !CustomizationForm.IsDisposed) { CustomizationForm.Activate(); return; }
            var form = (Form)Activator.CreateInstance(customizationFormType);
            if (form is UserCustomizationForm u) u.Attach(this);
            form.FormClosed += (s, e) => { CustomizationForm = null; HideCustomization?.Invoke(this, EventArgs.Empty); };
            CustomizationForm = form;
            ShowCustomization?.Invoke(this, EventArgs.Empty);
            // A host that embeds the form (TopLevel false in ShowCustomization) shows it in place.
            if (form.TopLevel) form.Show(FindForm()); else form.Show();
        }

        public void HideCustomizationForm() { CustomizationForm?.Close(); CustomizationForm = null; }

        internal void OnItemSelectionChanged() => ItemSelectionChanged?.Invoke(this, EventArgs.Empty);

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || !AllowCustomization || !EnableCustomizationMode) return;
            var menu = new DevExpress.Utils.Menu.DXPopupMenu();
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Customize Layout", (s, a) => ShowCustomizationForm()));
            var args = new PopupMenuShowingEventArgs(menu, Items.Cast<BaseLayoutItem>().LastOrDefault(i => i.Bounds.Contains(e.Location)));
            PopupMenuShowing?.Invoke(this, args);
            if (!args.Allow || menu.Items.Count == 0) return;
            var strip = new ContextMenuStrip();
            foreach (var item in menu.Items) strip.Items.Add(item.Caption, null, (s, a) => item.GenerateClickEvent());
            strip.Show(this, e.Location);
        }

        /// <summary>The items' names with bounds, visibility, caption and selected tab, as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var doc = new XElement("Layout", Items.Cast<BaseLayoutItem>().Where(i => !string.IsNullOrEmpty(i.Name)).Select(i =>
                new XElement("Item", new XAttribute("Name", i.Name), new XAttribute("X", i.Location.X), new XAttribute("Y", i.Location.Y),
                    new XAttribute("Width", i.Size.Width), new XAttribute("Height", i.Size.Height), new XAttribute("Visibility", i.Visibility),
                    new XAttribute("Text", i.Text), new XAttribute("TextVisible", i.TextVisible),
                    i is TabbedGroup t ? new XAttribute("SelectedTabPageIndex", t.SelectedTabPageIndex) : null)));
            var bytes = Encoding.UTF8.GetBytes(doc.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            var allow = new LayoutAllowEventArgs();
            BeforeLoadLayout?.Invoke(this, allow);
            if (!allow.Allow) return;
            var doc = XElement.Load(stream);
            var byName = Items.Cast<BaseLayoutItem>().Where(i => !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());
            BeginUpdate();
            try
            {
                foreach (var x in doc.Elements("Item"))
                {
                    if (!byName.TryGetValue((string)x.Attribute("Name"), out var i)) continue;
                    i.Location = new Point((int)x.Attribute("X"), (int)x.Attribute("Y"));
                    i.Size = new Size((int)x.Attribute("Width"), (int)x.Attribute("Height"));
                    i.Visibility = (LayoutVisibility)Enum.Parse(typeof(LayoutVisibility), (string)x.Attribute("Visibility"));
                    i.Text = (string)x.Attribute("Text");
                    i.TextVisible = (bool)x.Attribute("TextVisible");
                    if (i is TabbedGroup t && x.Attribute("SelectedTabPageIndex") != null) t.SelectedTabPageIndex = (int)x.Attribute("SelectedTabPageIndex");
                }
            }
            finally { EndUpdate(); }
            IsModified = true;
            LayoutUpdate?.Invoke(this, EventArgs.Empty);
        }

        public string SaveLayoutToString() { using (var ms = new MemoryStream()) { SaveLayoutToStream(ms); return Encoding.UTF8.GetString(ms.ToArray()); } }
        public void RestoreLayoutFromString(string layout) { using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(layout))) RestoreLayoutFromStream(ms); }
        public void SaveLayoutToXml(string path) { using (var f = File.Create(path)) SaveLayoutToStream(f); }
        public void RestoreLayoutFromXml(string path) { using (var f = File.OpenRead(path)) RestoreLayoutFromStream(f); }

        /// <summary>Remembers the current layout as the one RestoreDefaultLayout goes back to.</summary>
        public void SetDefaultLayout() => defaultLayout = SaveLayoutToString();
        public void RestoreDefaultLayout() { if (defaultLayout != null) { RestoreLayoutFromString(defaultLayout); IsModified = false; DefaultLayoutLoaded?.Invoke(this, EventArgs.Empty); } }
    }
}

namespace DevExpress.XtraLayout.Helpers
{
    public class FlatItemsList
    {
        public List<BaseLayoutItem> GetItemsList(BaseLayoutItem item)
        {
            var list = new List<BaseLayoutItem> { item };
            if (item is LayoutGroup g) list.AddRange(g.FlatItems);
            else if (item is TabbedGroup t) foreach (LayoutGroup p in t.TabPages) list.AddRange(GetItemsList(p));
            return list;
        }
    }
}

namespace DevExpress.XtraLayout.Customization
{
    /// <summary>The form that lists the hidden items of a layout control and lets the user show them again.</summary>
    public class UserCustomizationForm : Form
    {
        public UserCustomizationForm() { FormBorderStyle = FormBorderStyle.SizableToolWindow; Text = "Customization"; StartPosition = FormStartPosition.CenterParent; }
        public LayoutControl OwnerControl { get; private set; }
        public ILayoutControl ILayoutControl => OwnerControl;

        internal void Attach(LayoutControl owner)
        {
            OwnerControl = owner;
            if (Controls.Count == 0) Controls.Add(new Controls.HiddenItemsList { Dock = DockStyle.Fill });
            foreach (var c in AllControls(this).OfType<Controls.ICustomizationChild>()) c.Attach(owner);
        }

        static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
    }
}

namespace DevExpress.XtraLayout.Customization.Controls
{
    public enum TreeViewRoles { Editing, AllControls, Customization }

    internal interface ICustomizationChild { void Attach(LayoutControl owner); }

    /// <summary>Lists the hidden items; a double-click shows the item again.</summary>
    public class HiddenItemsList : ListBox, ISupportInitialize, ICustomizationChild
    {
        LayoutControl owner;
        public void BeginInit() { }
        public void EndInit() { }
        void ICustomizationChild.Attach(LayoutControl owner) { this.owner = owner; Fill(); }
        void Fill()
        {
            Items.Clear();
            if (owner == null) return;
            foreach (var i in owner.Items.Cast<BaseLayoutItem>().Where(i => i.Visibility == LayoutVisibility.Never || i.Visibility == LayoutVisibility.OnlyInCustomization)) Items.Add(new Entry(i));
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (SelectedItem is Entry en) { en.Item.Visibility = LayoutVisibility.Always; Fill(); }
        }
        class Entry { public Entry(BaseLayoutItem i) { Item = i; } public BaseLayoutItem Item; public override string ToString() => string.IsNullOrEmpty(Item.Text) ? Item.Name : Item.Text; }
    }

    /// <summary>The groups and items of the layout as a tree; ticking an item shows or hides it.</summary>
    public class LayoutTreeView : TreeView, ICustomizationChild
    {
        LayoutControl owner;
        public LayoutTreeView() { CheckBoxes = true; }
        public TreeViewRoles Role { get; set; }
        public bool ShowHiddenItemsInTreeView { get; set; }
        void ICustomizationChild.Attach(LayoutControl owner) { this.owner = owner; Fill(); }
        void Fill()
        {
            Nodes.Clear();
            if (owner?.Root != null) Nodes.Add(NodeOf(owner.Root));
            ExpandAll();
        }
        TreeNode NodeOf(BaseLayoutItem i)
        {
            var n = new TreeNode(string.IsNullOrEmpty(i.Text) ? i.Name : i.Text) { Tag = i, Checked = i.Visibility != LayoutVisibility.Never };
            IEnumerable children = i is LayoutGroup g ? g.Items : i is TabbedGroup t ? (IEnumerable)t.TabPages : new BaseLayoutItem[0];
            foreach (BaseLayoutItem c in children)
                if (ShowHiddenItemsInTreeView || c.Visibility != LayoutVisibility.Never) n.Nodes.Add(NodeOf(c));
            return n;
        }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (e.Action != TreeViewAction.Unknown && e.Node.Tag is BaseLayoutItem i) i.Visibility = e.Node.Checked ? LayoutVisibility.Always : LayoutVisibility.Never;
        }
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (owner == null || !(e.Node.Tag is BaseLayoutItem sel)) return;
            foreach (BaseLayoutItem i in owner.Items) i.Selected = i == sel;
            owner.OnItemSelectionChanged();
        }
    }

    /// <summary>Buttons of the customization form: a command bar (a layout of its own) with load and save buttons.</summary>
    public class ButtonsPanel : Panel, ICustomizationChild
    {
        protected LayoutControl OwnerControl { get; private set; }
        public ButtonsPanel() { Height = 38; }
        /// <summary>Builds the command bar once the owner is known.</summary>
        protected virtual void Init()
        {
            var bar = new LayoutControl { Dock = DockStyle.Fill, AllowCustomization = false };
            bar.BeginUpdate();
            try { CreateCommandBar(bar.Root); } finally { bar.EndUpdate(); }
            Controls.Add(bar);
        }
        void ICustomizationChild.Attach(LayoutControl owner) { OwnerControl = owner; Init(); OnAttached(); }
        protected virtual void OnAttached() { }

        protected virtual void CreateCommandBar(LayoutControlGroup group)
        {
            group.DefaultLayoutType = LayoutType.Horizontal;
            var load = CreateSimpleButton(new Size(22, 22));
            load.Text = "Load";
            load.Click += OnLoadLayoutButtonClick;
            AddItemSetDefaults(new Size(25, 25), group).Control = load;
            var save = CreateSimpleButton(new Size(22, 22));
            save.Text = "Save";
            save.Click += OnSaveLayoutButtonClick;
            AddItemSetDefaults(new Size(25, 25), group).Control = save;
        }

        protected SimpleButton CreateSimpleButton(Size size) => new SimpleButton { Size = size };

        protected LayoutControlGroup CreateCommandBarGroup(LayoutControlGroup group)
        {
            var g = new LayoutControlGroup { TextVisible = false };
            group.AddItem(g);
            Flow(group);
            return g;
        }

        /// <summary>A caption-less item of the given minimum size, placed after the group's items in its layout direction.</summary>
        protected LayoutControlItem AddItemSetDefaults(Size defaultMinSize, LayoutControlGroup group)
        {
            var item = new LayoutControlItem { TextVisible = false, MinSize = defaultMinSize, Size = defaultMinSize };
            group.AddItem(item);
            Flow(group);
            return item;
        }

        static void Flow(LayoutGroup group)
        {
            bool h = group.DefaultLayoutType == LayoutType.Horizontal;
            int pos = 0, cross = 0;
            foreach (BaseLayoutItem i in group.Items)
            {
                i.Location = h ? new Point(pos, 0) : new Point(0, pos);
                pos += h ? i.Size.Width : i.Size.Height;
                cross = Math.Max(cross, h ? i.Size.Height : i.Size.Width);
            }
            group.Size = h ? new Size(pos, cross) : new Size(cross, pos);
            if (group.Parent is LayoutGroup p) Flow(p);
        }

        protected void OnLoadLayoutButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*" })
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK) OwnerControl.RestoreLayoutFromXml(dialog.FileName);
        }

        protected void OnSaveLayoutButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*", DefaultExt = "xml" })
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK) OwnerControl.SaveLayoutToXml(dialog.FileName);
        }
    }
}

namespace DevExpress.XtraLayout.Customization
{
    /// <summary>Moves a layout item (or a new one) to a point in a group.</summary>
    public class LayoutItemDragController
    {
        readonly BaseLayoutItem item;
        readonly LayoutGroup target;
        readonly Point point;
        public LayoutItemDragController(BaseLayoutItem dragItem, LayoutGroup target, Point pt) { item = dragItem; this.target = target; point = pt; }
        public BaseLayoutItem DragItem => item;
        public LayoutGroup Target => target;

        /// <summary>Puts the dragged item into the target group at the point (in the group's design coordinates).</summary>
        public void Drag()
        {
            if (item == null || target == null) return;
            var origin = target.Bounds.Location;
            target.Owner?.BeginUpdate();
            try
            {
                item.Parent?.Items.Remove(item);
                item.Location = new Point(Math.Max(0, point.X - origin.X), Math.Max(0, point.Y - origin.Y));
                if (item.Visibility == LayoutVisibility.Never) item.Visibility = LayoutVisibility.Always;
                target.Items.Add(item);
            }
            finally { target.Owner?.EndUpdate(); }
        }
        /// <summary>Drags an item that is not yet in the layout (a hidden one).</summary>
        public void DragWildItem() => Drag();
    }
}

namespace DevExpress.XtraLayout.Resizing
{
    /// <summary>Size constraints of an item in its group (used by the resizer).</summary>
    public enum ResizeDirection { Horizontal, Vertical }
}

namespace DevExpress.XtraLayout.Dragging
{
    /// <summary>The frame shown while an item is dragged.</summary>
    public class DragFrameWindow : Form
    {
        public DragFrameWindow(ILayoutControl owner) { FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; Opacity = 0.5; BackColor = SystemColors.Highlight; }
        public object DragController { get; set; }
        public void Reset() { Bounds = Rectangle.Empty; }
    }
}

namespace DevExpress.XtraLayout.Converter
{
    public class LayoutConverter : Component
    {
        public LayoutConverter() { }
        public LayoutConverter(IContainer container) { container?.Add(this); }
    }
}
