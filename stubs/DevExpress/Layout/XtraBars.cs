// Stand-in for the DevExpress library (DevExpress.XtraBars): bars, menus and their items, shown as WinForms tool
// strips, menu strips and context menus whose items raise ItemClick on a click.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16, AllowIncreaseInRibbon = 32 }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public class BarShortcut
    {
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Keys key1, Keys key2) { Key = key1; }
        public Keys Key { get; }
        public bool IsExist => Key != Keys.None;
        public override string ToString() => Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key);
    }

    public class BarManagerCategory
    {
        public BarManagerCategory() { }
        public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; }
        public string Name { get; set; }
        public Guid Guid { get; set; }
    }

    public delegate void ShortcutItemClickEventHandler(object sender, ShortcutItemClickEventArgs e);
    public class ShortcutItemClickEventArgs : CancelEventArgs
    {
        public ShortcutItemClickEventArgs(BarItem item, BarShortcut shortcut) { Item = item; Shortcut = shortcut; }
        public BarItem Item { get; }
        public BarShortcut Shortcut { get; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public bool AllowGlyphSkinning { get; set; }
        public SvgImageColorizationMode SvgImageColorizationMode { get; set; }
        public DevExpress.XtraEditors.ImageAlignToText ImageToTextAlignment { get; set; }
        public int ImageToTextIndent { get; set; }
        public int ImageToGlyphDistance { get; set; }
        public System.Windows.Forms.Padding ImagePadding { get; set; }
    }

    /// <summary>One place where an item is shown (a bar, a menu, a ribbon group).</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
        public int Width { get; set; }
        public string Caption { get => Item.Caption; set => Item.Caption = value; }
        public object Data { get; set; }
        public BarItemLinkCollection Links { get; internal set; }
        public BarItem OwnerItem { get; internal set; }
        public int ClickCount { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public Font Font => Item.ItemAppearance.Normal.Font;
        /// <summary>Screen bounds of the first tool strip item showing this link.</summary>
        public Rectangle ScreenBounds { get { var v = Item.views.FirstOrDefault(x => x.Tag == this && x.Owner != null); return v == null ? Rectangle.Empty : v.Owner.RectangleToScreen(v.Bounds); } }
        public void PostEditor() { }
        public void Focus() { }
    }

    /// <summary>The links of a bar, menu or sub-item; a change rebuilds what shows them.</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();
        internal event EventHandler Changed;
        public int Count => links.Count;
        public BarItemLink this[int index] => links[index];
        public BarItemLink Add(BarItem item) => Add(item, false);
        internal BarItem owner;
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = new BarItemLink(item) { BeginGroup = beginGroup, Links = this, OwnerItem = owner }; links.Add(l); item.links.Add(l); OnChanged(); return l; }
        public BarItemLink Insert(BarItemLink before, BarItem item) => Insert(Math.Max(0, links.IndexOf(before)), item);
        public BarItemLink Insert(int index, BarItem item) { var l = new BarItemLink(item) { Links = this }; links.Insert(index, l); item.links.Add(l); OnChanged(); return l; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BarItemLink link) { links.Remove(link); link.Item.links.Remove(link); OnChanged(); }
        public void Remove(BarItem item) { foreach (var l in links.Where(l => l.Item == item).ToList()) Remove(l); }
        public void RemoveAt(int index) => Remove(links[index]);
        public void Clear() { foreach (var l in links) l.Item.links.Remove(l); links.Clear(); OnChanged(); }
        public bool Contains(BarItem item) => links.Any(l => l.Item == item);
        public int IndexOf(BarItemLink link) => links.IndexOf(link);
        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public IEnumerator<BarItemLink> GetEnumerator() => links.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => links.GetEnumerator();
    }

    /// <summary>The links that show one item; CollectionChanged reports each link added or removed.</summary>
    public class BarItemLinks : System.Collections.ObjectModel.Collection<BarItemLink>
    {
        public event CollectionChangeEventHandler CollectionChanged;
        protected override void InsertItem(int index, BarItemLink item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, item)); }
        protected override void RemoveItem(int index) { var item = this[index]; base.RemoveItem(index); CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, item)); }
    }

    /// <summary>A designer's description of one link.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup) : this(item, beginGroup) { UserDefine = userDefine; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item, false) { UserDefine = userDefine; PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, bool b, BarItem item, bool beginGroup) : this(item, beginGroup) { UserDefine = userDefine; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup) : this(item, beginGroup) { UserDefine = userDefine; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup, BarItemPaintStyle paintStyle) : this(item, beginGroup) { UserDefine = userDefine; PaintStyle = paintStyle; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool b, bool visible, int width, Image glyph, BarItemPaintStyle paintStyle) : this(item, beginGroup) { UserDefine = userDefine; PaintStyle = paintStyle; Width = width; Visible = visible; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool b, bool visible, int width) : this(item, beginGroup) { UserDefine = userDefine; Width = width; Visible = visible; }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
    }

    /// <summary>Designer link list: filling it adds the links to the owner's ItemLinks.</summary>
    public class LinksInfo : List<LinkPersistInfo>
    {
        readonly BarItemLinkCollection target;
        internal LinksInfo(BarItemLinkCollection target) { this.target = target; }
        public void AddRange(LinkPersistInfo[] infos)
        {
            base.AddRange(infos);
            foreach (var i in infos)
            {
                if (i.Item == null) continue;
                var l = target.Add(i.Item, i.BeginGroup);
                l.Visible = i.Visible; l.PaintStyle = i.PaintStyle; l.UserDefine = i.UserDefine; l.Width = i.Width;
            }
        }
        public new void Add(LinkPersistInfo info) => AddRange(new[] { info });
    }

    /// <summary>A command shown on bars and menus; a click raises ItemClick (and the manager's ItemClick).</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BarItem : Component
    {
        internal readonly BarItemLinks links = new BarItemLinks();
        internal readonly List<ToolStripItem> views = new List<ToolStripItem>();
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;
        BarManager manager;

        public BarItem() { }
        public string Name { get; set; }
        public int Id { get; set; }
        public string Caption { get => caption; set { caption = value ?? ""; UpdateViews(); } }
        public string Hint { get; set; }
        public string Description { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; UpdateViews(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; UpdateViews(); } }
        public object Tag { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public Image Glyph { get => ImageOptions.Image; set { ImageOptions.Image = value; UpdateViews(); } }
        public Image LargeGlyph { get => ImageOptions.LargeImage; set => ImageOptions.LargeImage = value; }
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public int LargeImageIndex { get => ImageOptions.LargeImageIndex; set => ImageOptions.LargeImageIndex = value; }
        public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;
        public BarItemLinkAlignment Alignment { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public Guid CategoryGuid { get; set; }
        public BarManagerCategory Category { get; set; }
        public int Width { get; set; }
        public int SmallWithTextWidth { get; set; }
        public int SmallWithoutTextWidth { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public bool AllowRightClickInMenu { get; set; } = true;
        public bool CausesValidation { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        public bool VisibleInSearchMenu { get; set; } = true;
        public Image GlyphDisabled { get; set; }
        public string AccessibleName { get; set; }
        public AppearanceObject Appearance => ItemAppearance.Normal;
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public BarItemAppearances ItemInMenuAppearance { get; } = new BarItemAppearances();
        public BarItemLinkCollection LinksCollection => null;
        public BarItemLinks Links => links;
        public BarItemLink Link => links.FirstOrDefault();
        public bool IsLinkInMenu => false;
        public BarManager Manager { get => manager; set { if (manager == value) return; manager?.Items.Remove(this); manager = value; if (value != null && !value.Items.Contains(this)) value.Items.Add(this); } }
        internal void SetManager(BarManager m) => manager = m;
        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        public event ItemClickEventHandler ItemDoubleClick;

        public void PerformClick() => OnClick(Link);
        public void PerformClick(BarItemLink link) => OnClick(link);
        public void Refresh() => UpdateViews();
        public void ResetSuperTip() => SuperTip = null;
        public void BeginUpdate() { }
        public void EndUpdate() => UpdateViews();

        internal virtual void OnClick(BarItemLink link)
        {
            if (!enabled) return;
            var e = new ItemClickEventArgs(this, link);
            ItemPress?.Invoke(this, e);
            ItemClick?.Invoke(this, e);
            manager?.RaiseItemClick(e);
        }

        internal bool ShownAtRuntime => visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;

        /// <summary>Makes the WinForms item that shows this item on a tool strip or in a menu.</summary>
        internal virtual ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var v = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            v.Click += (s, e) => OnClick(link);
            return Register(v, link);
        }

        internal ToolStripItem Register(ToolStripItem v, BarItemLink link)
        {
            v.Tag = link;
            views.Add(v);
            v.Disposed += (s, e) => views.Remove(v);
            Apply(v);
            return v;
        }

        internal virtual void Apply(ToolStripItem v)
        {
            var link = v.Tag as BarItemLink;
            var style = link != null && link.UserDefine.HasFlag(BarLinkUserDefines.PaintStyle) ? link.PaintStyle : PaintStyle;
            v.Text = caption;
            v.Image = Glyph;
            v.DisplayStyle = v.Owner is ToolStripDropDownMenu || v is ToolStripMenuItem ? ToolStripItemDisplayStyle.ImageAndText
                : style == BarItemPaintStyle.Caption || style == BarItemPaintStyle.CaptionGlyph || Glyph == null ? (Glyph == null || style == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText) : ToolStripItemDisplayStyle.Image;
            v.ToolTipText = SuperTip?.ToString() ?? Hint ?? caption;
            v.Enabled = enabled;
            v.Visible = ShownAtRuntime && (link == null || link.Visible);
            v.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (v is ToolStripMenuItem mi && ItemShortcut.IsExist) mi.ShortcutKeys = ItemShortcut.Key;
        }

        internal void UpdateViews() { foreach (var v in views.ToList()) Apply(v); }
        protected override void Dispose(bool disposing) { if (disposing) { foreach (var l in links.ToList()) l.Links?.Remove(l); manager?.Items.Remove(this); } base.Dispose(disposing); }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; Manager = manager; }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
    }

    /// <summary>A button; as a check button (ButtonStyle Check) a click toggles Down.</summary>
    public class BarBaseButtonItem : BarItem
    {
        bool down;
        public BarButtonStyle ButtonStyle { get; set; }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool RememberLastCommand { get; set; }
        public PopupControl DropDownControl { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        public bool Down
        {
            get => down;
            set
            {
                if (down == value) return;
                down = value;
                if (value && GroupIndex != 0 && Manager != null)
                    foreach (var other in Manager.Items.OfType<BarBaseButtonItem>().Where(b => b != this && b.GroupIndex == GroupIndex)) other.Down = false;
                UpdateViews();
                DownChanged?.Invoke(this, new ItemClickEventArgs(this, Link));
            }
        }
        public event ItemClickEventHandler DownChanged;

        internal override void OnClick(BarItemLink link)
        {
            if (!Enabled) return;
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown) Down = GroupIndex != 0 && !AllowAllUp ? true : !Down;
            base.OnClick(link);
        }

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            if (DropDownControl is PopupMenu pm && (ButtonStyle == BarButtonStyle.DropDown || ActAsDropDown))
            {
                ToolStripDropDownItem d = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : ActAsDropDown ? new ToolStripDropDownButton() : (ToolStripDropDownItem)new ToolStripSplitButton();
                if (d is ToolStripSplitButton sb) sb.ButtonClick += (s, e) => OnClick(link);
                else if (!ActAsDropDown) d.Click += (s, e) => OnClick(link);
                d.DropDownOpening += (s, e) => { d.DropDownItems.Clear(); pm.OnBeforePopup(); BarManager.FillItems(d.DropDownItems, pm.ItemLinks, true); };
                d.DropDownItems.Add(new ToolStripMenuItem());
                return Register(d, link);
            }
            return base.CreateView(link, inMenu);
        }

        internal override void Apply(ToolStripItem v)
        {
            base.Apply(v);
            if (v is ToolStripButton b) b.Checked = down;
            else if (v is ToolStripMenuItem m) m.Checked = down;
        }
    }

    public class BarLargeButtonItem : BarButtonItem
    {
        public BarLargeButtonItem() { }
        public BarLargeButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public int MinSize { get; set; }
        public bool CaptionAlignment { get; set; }
    }

    /// <summary>An item with a check mark; a click toggles Checked and raises CheckedChanged.</summary>
    public class BarCheckItem : BarItem
    {
        bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; isChecked = check; }
        public BarCheckItem(BarManager manager) { Manager = manager; }
        public int GroupIndex { get; set; }
        public bool AllowAllUp { get; set; }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                if (value && GroupIndex != 0 && Manager != null)
                    foreach (var other in Manager.Items.OfType<BarCheckItem>().Where(b => b != this && b.GroupIndex == GroupIndex)) other.Checked = false;
                UpdateViews();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, Link));
            }
        }
        public bool BindableChecked { get => Checked; set => Checked = value; }
        public event ItemClickEventHandler DownChanged { add => CheckedChanged += value; remove => CheckedChanged -= value; }
        public event ItemClickEventHandler CheckedChanged;
        internal override void OnClick(BarItemLink link)
        {
            if (!Enabled) return;
            Checked = GroupIndex != 0 && !AllowAllUp ? true : !Checked;
            base.OnClick(link);
        }
        internal override void Apply(ToolStripItem v)
        {
            base.Apply(v);
            if (v is ToolStripButton b) b.Checked = isChecked;
            else if (v is ToolStripMenuItem m) m.Checked = isChecked;
        }
    }

    public enum CheckBoxVisibility { None, BeforeText, AfterText }
    public enum CheckStyles { Standard, Radio }

    public class BarToggleSwitchItem : BarCheckItem { }

    /// <summary>Text shown on a bar (a status line, say).</summary>
    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        public BarStaticItemSize AutoSize { get; set; }
        public bool ShowImageInToolbar { get; set; } = true;
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var v = inMenu ? (ToolStripItem)new ToolStripMenuItem { Enabled = false } : new ToolStripLabel();
            v.Click += (s, e) => OnClick(link);
            return Register(v, link);
        }
        internal override void Apply(ToolStripItem v)
        {
            base.Apply(v);
            if (v is ToolStripLabel l && AutoSize == BarStaticItemSize.Spring) { l.AutoSize = true; }
        }
    }

    public enum BarStaticItemSize { None, Content, Spring }

    public class BarHeaderItem : BarStaticItem { }

    /// <summary>A drop-down of the available skins (this stand-in draws with one look only).</summary>
    public class SkinDropDownButtonItem : BarButtonItem { public SkinDropDownButtonItem() { } public SkinDropDownButtonItem(IContainer container) { } }
    public class SkinPaletteDropDownButtonItem : BarButtonItem { public SkinPaletteDropDownButtonItem() { } public SkinPaletteDropDownButtonItem(IContainer container) { } }

    /// <summary>A sub-menu: its links are shown in a drop-down.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new LinksInfo(ItemLinks); ItemLinks.owner = this; }
        public BarSubItem(BarManager manager, string caption) : this() { Caption = caption; Manager = manager; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
        public bool AllowDrawArrow { get; set; } = true;
        public MenuDrawMode MenuDrawMode { get; set; }
        public bool ShowNavigationHeader { get; set; }
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public BarItemLink InsertItem(BarItemLink before, BarItem item) => ItemLinks.Insert(before == null ? ItemLinks.Count : Math.Max(0, ItemLinks.IndexOf(before)), item);
        public void ClearLinks() => ItemLinks.Clear();

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            var d = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            d.DropDownOpening += (s, e) =>
            {
                Popup?.Invoke(this, EventArgs.Empty);
                d.DropDownItems.Clear();
                BarManager.FillItems(d.DropDownItems, ItemLinks, true);
                if (d.DropDownItems.Count == 0) d.DropDownItems.Add(new ToolStripMenuItem { Enabled = false });
            };
            d.DropDownClosed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            d.DropDownItems.Add(new ToolStripMenuItem { Enabled = false });
            d.Click += (s, e) => OnClick(link);
            return Register(d, link);
        }
    }

    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription }

    public class BarLinkContainerItem : BarSubItem { }
    public class BarListItem : BarSubItem
    {
        public List<string> Strings { get; } = new List<string>();
        public int ItemIndex { get; set; } = -1;
        public event ItemClickEventHandler ListItemClick;
    }

    /// <summary>An editor on a bar (made from its repository item).</summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        public BarEditItem() { }
        public BarEditItem(BarManager manager, RepositoryItem edit) { Manager = manager; Edit = edit; }
        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; }
        public bool AutoFillWidth { get; set; }
        public DefaultBoolean AutoFillWidthInMenu { get; set; }
        public int CaptionToEditorIndent { get; set; }
        public Size Size { get; set; }
        public bool CanOpenEdit { get; set; } = true;
        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                foreach (var v in views.OfType<ToolStripControlHost>()) if (v.Control is DevExpress.XtraEditors.BaseEdit be && !Equals(be.EditValue, value)) be.EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler EditValueChanged;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;

        internal override ToolStripItem CreateView(BarItemLink link, bool inMenu)
        {
            Control editor = Edit?.CreateEditor();
            if (editor == null) return base.CreateView(link, inMenu);
            editor.Width = EditWidth;
            if (editor is DevExpress.XtraEditors.BaseEdit be)
            {
                be.EditValue = editValue;
                be.EditValueChanged += (s, e) => EditValue = be.EditValue;
            }
            editor.Click += (s, e) => OnClick(link);
            return Register(new ToolStripControlHost(editor), link);
        }
        internal override void Apply(ToolStripItem v)
        {
            bool visible = ShownAtRuntime;
            v.Enabled = Enabled;
            v.Visible = visible && (!(v.Tag is BarItemLink l) || l.Visible);
            v.ToolTipText = Hint ?? Caption;
        }
    }

    /// <summary>Base of the components that pop up under a bar item.</summary>
    public class PopupControl : Component
    {
        public BarManager Manager { get; set; }
    }

    /// <summary>A panel of controls that pops up under a bar item.</summary>
    public class PopupControlContainer : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        ToolStripDropDown drop;
        public PopupControlContainer() { Visible = false; }
        public PopupControlContainer(IContainer container) : this() { container?.Add(this); }
        public BarManager Manager { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager; ShowPopup(screenPoint); }
        public void ShowPopup(Point screenPoint)
        {
            HidePopup();
            var size = AutoSize ? GetPreferredSize(Size.Empty) : Size;
            Parent?.Controls.Remove(this);
            Visible = true;
            drop = new ToolStripDropDown { AutoSize = false, Size = size, Padding = System.Windows.Forms.Padding.Empty };
            drop.Items.Add(new ToolStripControlHost(this) { AutoSize = false, Size = size, Margin = System.Windows.Forms.Padding.Empty });
            drop.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            Popup?.Invoke(this, EventArgs.Empty);
            drop.Show(screenPoint);
        }
        public void HidePopup() { drop?.Close(); drop = null; }
    }

    /// <summary>A context menu of bar items.</summary>
    public class PopupMenu : PopupControl, ISupportInitialize
    {
        ContextMenuStrip strip;
        public PopupMenu() { LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public string MenuCaption { get; set; }
        public bool ShowCaption { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public bool Opened => strip != null && strip.Visible;
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public void ClearLinks() => ItemLinks.Clear();
        public bool AutoFillEditorWidth { get; set; }
        public BarItemLink InsertItem(BarItemLink before, BarItem item) => ItemLinks.Insert(before, item);
        /// <summary>The control the menu was last shown for.</summary>
        public object Activator { get; internal set; }
        public void BeginInit() { }
        public void EndInit() { }
        public PopupMenu GetPopup() => this;
        public bool IsPopupOpened => Opened;
        internal bool OnBeforePopup() { var e = new CancelEventArgs(); BeforePopup?.Invoke(this, e); return !e.Cancel; }

        /// <summary>Shows the menu at a point on the screen.</summary>
        public void ShowPopup(Point screenPoint)
        {
            if (!OnBeforePopup()) return;
            HidePopup();
            strip = new ContextMenuStrip();
            BarManager.FillItems(strip.Items, ItemLinks, true);
            strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            Popup?.Invoke(this, EventArgs.Empty);
            strip.Show(screenPoint);
        }
        public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager; ShowPopup(screenPoint); }
        public void HidePopup() { if (strip != null) { strip.Close(); strip.Dispose(); strip = null; } }
        protected override void Dispose(bool disposing) { if (disposing) HidePopup(); base.Dispose(disposing); }
    }

    public class BarOptions
    {
        public bool UseWholeRow { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool DisableCustomization { get; set; }
        public bool MultiLine { get; set; }
        public bool DisableClose { get; set; }
        public bool AllowRename { get; set; }
        public bool DrawBorder { get; set; } = true;
        public bool DrawSizeGrip { get; set; }
        public bool Hidden { get; set; }
        public bool AllowCollapse { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public int MinHeight { get; set; }
        public bool AllowDelete { get; set; }
    }

    /// <summary>A tool bar (or the main menu / status bar) of a bar manager.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class Bar : Component
    {
        bool visible = true;
        internal ToolStrip strip;
        public Bar() { LinksPersistInfo = new LinksInfo(ItemLinks); ItemLinks.Changed += (s, e) => Manager?.Rebuild(); }
        public Bar(BarManager manager, string name) : this() { BarName = name; Text = name; manager?.Bars.Add(this); }
        public Bar(BarManager manager) : this(manager, "") { }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public int Offset { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
        public List<BarItemLink> VisibleLinks => ItemLinks.Where(l => l.Visible && l.Item.ShownAtRuntime).ToList();
        public BarManager Manager { get; internal set; }
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Visible { get => visible; set { visible = value; if (strip != null) strip.Visible = value; } }
        public bool IsMainMenu => Manager?.MainMenu == this;
        public bool IsStatusBar => Manager?.StatusBar == this;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public BarItemLink InsertItem(BarItemLink before, BarItem item) => ItemLinks.Insert(before == null ? ItemLinks.Count : Math.Max(0, ItemLinks.IndexOf(before)), item);
        public void ClearLinks() => ItemLinks.Clear();
        public void ApplyDockRowCol() => Manager?.Rebuild();
    }

    public class Bars : List<Bar>
    {
        readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public new void Add(Bar bar) { base.Add(bar); bar.Manager = manager; manager.Rebuild(); }
        public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
        public new void Remove(Bar bar) { base.Remove(bar); bar.strip?.Dispose(); bar.strip = null; manager.Rebuild(); }
        public Bar this[string name] => this.FirstOrDefault(b => b.BarName == name);
    }

    public class BarManagerItems : List<BarItem>
    {
        readonly BarManager manager;
        internal BarManagerItems(BarManager manager) { this.manager = manager; }
        public new void Add(BarItem item) { if (Contains(item)) return; base.Add(item); item.SetManager(manager); }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public new void Remove(BarItem item) { if (base.Remove(item) && item.Manager == manager) item.SetManager(null); }
        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public BarItem FindById(int id) => this.FirstOrDefault(i => i.Id == id);
    }

    public class BarDockControls : List<BarDockControl>
    {
        readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        public new void Add(BarDockControl c) { base.Add(c); c.Manager = manager; }
        public void AddRange(BarDockControl[] items) { foreach (var i in items) Add(i); }
    }

    public class BarManagerCategoryCollection : List<BarManagerCategory>
    {
        public void AddRange(BarManagerCategory[] items) => base.AddRange(items);
        public BarManagerCategory this[string name] => this.FirstOrDefault(c => c.Name == name);
    }

    public class BarManagerOptionsLayout { public bool AllowAddNewItems { get; set; } = true; }
    public class BarManagerOptionsBar { public bool AllowQuickCustomization { get; set; } }

    /// <summary>Puts its bars on the form as tool strips (the main menu as a menu strip, the status bar as a status strip).</summary>
    public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        int updates;
        Control form;
        Bar mainMenu, statusBar;

        public BarManager() { Bars = new Bars(this); Items = new BarManagerItems(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public Bars Bars { get; }
        public BarManagerItems Items { get; }
        public BarDockControls DockControls { get; }
        public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public Control Form { get => form; set { form = value; Rebuild(); } }
        public Bar MainMenu { get => mainMenu; set { mainMenu = value; Rebuild(); } }
        public Bar StatusBar { get => statusBar; set { statusBar = value; Rebuild(); } }
        public int MaxItemId { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public bool ShowScreenTipsInMenus { get; set; }
        public bool ShowFullMenus { get; set; }
        public bool ShowFullMenusAfterDelay { get; set; }
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool TransparentEditors { get; set; }
        public bool CloseButtonAffectAllTabs { get; set; }
        public BarManagerOptionsLayout OptionsLayout { get; } = new BarManagerOptionsLayout();
        public BarManagerOptionsBar OptionsBar { get; } = new BarManagerOptionsBar();
        public bool IsLoading => updates > 0;
        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        public event ShortcutItemClickEventHandler ShortcutItemClick;
        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }
        public BarItemLink ActiveEditItemLink => null;

        internal void RaiseItemClick(ItemClickEventArgs e) { ItemPress?.Invoke(this, e); ItemClick?.Invoke(this, e); }

        public void BeginInit() => updates++;
        public void EndInit() { if (updates > 0) updates--; Rebuild(); }
        public void BeginUpdate() => updates++;
        public void EndUpdate() { if (updates > 0) updates--; Rebuild(); }
        public void ForceInitialize() => Rebuild();
        public void ForceLinkCreate() => Rebuild();
        public int GetNewItemId() => MaxItemId++;
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control == null) return;
            control.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && menu != null) { menu.Activator = control; menu.ShowPopup(control.PointToScreen(e.Location)); } };
        }

        void DevExpress.Utils.Menu.IDXMenuManager.ShowPopupMenu(DevExpress.Utils.Menu.DXPopupMenu menu, Control control, Point pos)
        {
            var strip = new ContextMenuStrip();
            foreach (var i in menu.Items) strip.Items.Add(new ToolStripMenuItem(i.Caption, null, (s, e) => i.GenerateClickEvent()));
            strip.Show(control, pos);
        }

        /// <summary>Recreates the tool strips of all bars in their dock controls (or on the form).</summary>
        internal void Rebuild()
        {
            if (updates > 0 || form == null) return;
            foreach (var bar in Bars.OrderBy(b => b.DockRow).ThenBy(b => b.DockCol))
            {
                bar.strip?.Dispose();
                bar.strip = bar.IsMainMenu ? new MenuStrip() : bar.IsStatusBar ? new StatusStrip() : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                bar.strip.Name = bar.BarName;
                bar.strip.Text = bar.Text;
                bar.strip.Visible = bar.Visible;
                bar.strip.Stretch = true;
                FillItems(bar.strip.Items, bar.ItemLinks, bar.IsMainMenu);
                Control host = bar.DockStyle == BarDockStyle.Standalone ? (Control)bar.StandaloneBarDockControl
                    : DockControls.FirstOrDefault(d => d.Dock == ToDock(bar.DockStyle));
                var dock = ToDock(bar.DockStyle);
                if (dock == DockStyle.Left || dock == DockStyle.Right) { bar.strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow; bar.strip.Dock = dock; }
                else bar.strip.Dock = dock == DockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;
                if (host == null) { host = form; }
                host.Controls.Add(bar.strip);
                if (host is BarDockControl dc) dc.Fit();
            }
        }

        static DockStyle ToDock(BarDockStyle s) => s == BarDockStyle.Left ? DockStyle.Left : s == BarDockStyle.Right ? DockStyle.Right : s == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;

        internal static void FillItems(ToolStripItemCollection target, IEnumerable<BarItemLink> links, bool inMenu)
        {
            foreach (var link in links)
            {
                if (link.BeginGroup && target.Count > 0) target.Add(inMenu ? (ToolStripItem)new ToolStripSeparator() : new ToolStripSeparator());
                target.Add(link.Item.CreateView(link, inMenu));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var b in Bars) { b.strip?.Dispose(); b.strip = null; }
            base.Dispose(disposing);
        }
    }

    /// <summary>The strip of the form's edge that holds the bars docked there.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl() { Size = Size.Empty; }
        public BarManager Manager { get; set; }
        public bool IsVertical => Dock == DockStyle.Left || Dock == DockStyle.Right;
        internal void Fit()
        {
            var strips = Controls.OfType<ToolStrip>().Where(s => s.Visible).ToList();
            if (IsVertical) Width = strips.Sum(s => s.PreferredSize.Width);
            else Height = strips.Sum(s => s.PreferredSize.Height);
        }
    }

    /// <summary>A bar dock control placed anywhere on the form.</summary>
    public class StandaloneBarDockControl : BarDockControl
    {
        public bool AutoSize { get; set; }
        public bool IsVertical { get; set; }
    }
}

namespace DevExpress.XtraBars.Helpers
{
    /// <summary>Fills a gallery with the available skins: this stand-in has one look, so the gallery stays empty.</summary>
    public static class SkinHelper
    {
        public static void InitSkinGallery(object gallery, bool useDefaultCustomization, bool allowSkinPopup, bool showSkinTitles) { }
        public static void InitSkinPopupMenu(object menu) { }
    }
}

namespace DevExpress.XtraBars.Forms
{
    /// <summary>The form a floating bar is shown in.</summary>
    public class FloatingBarControlForm : Form { }
}
