// Stand-in for the DevExpress library (DevExpress.XtraLayout): a layout control that places the controls of its
// items (caption and control) in groups, tabbed groups, splitters and empty space, after the designer's bounds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get => Left; set => Left = Right = Top = Bottom = value; }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
        public static readonly Padding Empty = new Padding(0);
    }

    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum LayoutMode { Regular, Table, Flow }
    /// <summary>The direction in which a group places the items added to it in code.</summary>
    public enum LayoutType { Vertical, Horizontal }

    /// <summary>The items of one group; adding sets each item's parent.</summary>
    public class BaseItemCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {
        internal LayoutGroup Owner;
        public BaseItemCollection() { }
        internal BaseItemCollection(LayoutGroup owner) { Owner = owner; }
        public BaseLayoutItem this[int index] => (BaseLayoutItem)List[index];
        public int Add(BaseLayoutItem item) => List.Add(item);
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BaseLayoutItem item) { if (List.Contains(item)) List.Remove(item); }
        public bool Contains(BaseLayoutItem item) => List.Contains(item);
        public int IndexOf(BaseLayoutItem item) => List.IndexOf(item);
        public int ItemCount => Count;
        public event CollectionChangeEventHandler Changed;
        protected void RaiseChanged(CollectionChangeAction action, object item) => Changed?.Invoke(this, new CollectionChangeEventArgs(action, item));
        protected override void OnInsertComplete(int index, object value)
        {
            var item = (BaseLayoutItem)value;
            RaiseChanged(CollectionChangeAction.Add, item);
            if (Owner != null) { item.Parent?.Items.Remove(item); item.parent = Owner; Owner.Changed(); Owner.Owner?.RaiseItemAdded(item); }
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var item = (BaseLayoutItem)value;
            RaiseChanged(CollectionChangeAction.Remove, item);
            if (Owner != null && item.parent == Owner) { item.parent = null; item.HideControls(); Owner.Changed(); }
        }
        protected override void OnClearComplete() { RaiseChanged(CollectionChangeAction.Refresh, null); Owner?.Changed(); }
        IEnumerator<BaseLayoutItem> IEnumerable<BaseLayoutItem>.GetEnumerator() => InnerList.Cast<BaseLayoutItem>().GetEnumerator();
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, AutoSizeInLayoutControl, AlignLocal }
    public enum TextAlignMode { AlignInLayoutControl, AlignInGroups, AlignInGroupsRecursive, CustomSize, AutoSize }
    public enum SimpleLabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum SplitterItemResizeMode { Default, OnlyAdjacentControls, AllSiblings }

    public interface ILayoutControl
    {
        LayoutControlGroup Root { get; set; }
        bool EnableCustomizationMode { get; set; }
        void Refresh();
    }

    /// <summary>An item's place in a table-mode group.</summary>
    public class OptionsTableLayoutItem
    {
        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
        public void Reset() { ColumnIndex = RowIndex = 0; ColumnSpan = RowSpan = 1; }
    }

    public class ColumnDefinition
    {
        public ColumnDefinition() { }
        public ColumnDefinition(double width, SizeType sizeType) { Width = width; SizeType = sizeType; }
        public ColumnDefinition(LayoutGroup group, double width, SizeType sizeType) : this(width, sizeType) { }
        public double Width { get; set; }
        public SizeType SizeType { get; set; }
    }

    public class RowDefinition
    {
        public RowDefinition() { }
        public RowDefinition(double height, SizeType sizeType) { Height = height; SizeType = sizeType; }
        public RowDefinition(LayoutGroup group, double height, SizeType sizeType) : this(height, sizeType) { }
        public double Height { get; set; }
        public SizeType SizeType { get; set; }
    }

    public class ColumnDefinitions : List<ColumnDefinition> { public void AddRange(ColumnDefinition[] items) => base.AddRange(items); }
    public class RowDefinitions : List<RowDefinition> { public void AddRange(RowDefinition[] items) => base.AddRange(items); }

    public class OptionsTableLayoutGroup
    {
        public ColumnDefinitions ColumnDefinitions { get; } = new ColumnDefinitions();
        public RowDefinitions RowDefinitions { get; } = new RowDefinitions();
        public int ColumnCount => ColumnDefinitions.Count;
        public int RowCount => RowDefinitions.Count;
        public RowDefinition AddRow() { var r = new RowDefinition(); RowDefinitions.Add(r); return r; }
        public ColumnDefinition AddColumn() { var c = new ColumnDefinition(); ColumnDefinitions.Add(c); return c; }
        public void RemoveRowAt(int index, bool removeItems = false) => RowDefinitions.RemoveAt(index);
        public void RemoveColumnAt(int index, bool removeItems = false) => ColumnDefinitions.RemoveAt(index);
    }

    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; } = 5;
        public TextAlignModeGroup TextAlignModeGroup { get; set; }
        public TextAlignMode TextAlignMode { get; set; }
    }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }

    /// <summary>Base of every layout element: designer bounds, caption, visibility, parent group.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        internal LayoutGroup parent;
        string text = "";
        LayoutVisibility visibility;
        bool textVisible = true;
        internal Rectangle bounds, textBounds;   // placed bounds inside the layout control
        Size size;

        public string Name { get; set; }
        public virtual string Text { get => text; set { if (text == (value ?? "")) return; text = value ?? ""; Changed(); TextChanged?.Invoke(this, EventArgs.Empty); } }
        public string CustomizationFormText { get; set; }
        public object Tag { get; set; }
        public Point Location { get; set; }
        public Size Size { get => size; set { size = value; Changed(); } }
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public int X => Location.X;
        public int Y => Location.Y;
        public Rectangle Bounds => bounds;
        public Size TextSize { get; set; }
        public bool TextVisible { get => textVisible; set { textVisible = value; Changed(); } }
        public Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Changed(); } }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool AllowHide { get; set; } = true;
        public int BestFitWeight { get; set; } = 100;
        public bool ShowInCustomizationForm { get; set; } = true;
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
        public BaseLayoutItemImageOptions ImageOptions { get; } = new BaseLayoutItemImageOptions();
        public LayoutGroup Parent { get => parent; set { if (value == null) parent?.Items.Remove(this); else value.Items.Add(this); } }
        internal virtual BaseLayoutItem Container => parent;
        public virtual LayoutControl Owner => Container?.Owner;
        /// <summary>True when the item is shown at run time (its own and every parent's Visibility).</summary>
        public bool Visible => (Visibility == LayoutVisibility.Always || Visibility == LayoutVisibility.OnlyInRuntime) && (Container == null || Container.Visible);
        public bool IsHidden => !Visible;
        public bool IsGroup => this is LayoutGroup;
        public bool Selected { get; set; }
        public bool StartNewLine { get; set; }
        public OptionsPrint OptionsPrint { get; } = new OptionsPrint();
        public OptionsToolTip OptionsToolTip { get; } = new OptionsToolTip();
        public event EventHandler TextChanged;
        public event EventHandler Shown;
        public event EventHandler Hidden;
        internal void RaiseShown(bool shown) => (shown ? Shown : Hidden)?.Invoke(this, EventArgs.Empty);

        public void BeginInit() { }
        public void EndInit() { }
        public virtual void BeginUpdate() => Owner?.BeginUpdate();
        public virtual void EndUpdate() => Owner?.EndUpdate();
        public void HideToCustomization() => Visibility = LayoutVisibility.Never;
        public void RestoreFromCustomization() => Visibility = LayoutVisibility.Always;

        internal void Changed() => Owner?.Relayout();
        internal virtual void HideControls() { }
        internal virtual void Paint(Graphics g, Font font) { }
        protected override void Dispose(bool disposing) { if (disposing) parent?.Items.Remove(this); base.Dispose(disposing); }
    }

    public class OptionsPrint { public AppearanceObject AppearanceItem { get; } = new AppearanceObject(); public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject(); }
    public class OptionsToolTip { public string ToolTip { get; set; } public string ToolTipTitle { get; set; } public DefaultBoolean AllowHtmlString { get; set; } }

    public class BaseLayoutItemImageOptions
    {
        public Image Image { get; set; }
        public ContentAlignment Alignment { get; set; }
    }

    /// <summary>An item that shows a caption next to (or above) one control.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;
        public LayoutControlItem() { }
        public LayoutControlItem(LayoutControl layoutControl, Control control)
        {
            Control = control;
            layoutControl?.Root.Items.Add(this);
        }
        public Control Control
        {
            get => control;
            set { control = value; if (value != null && Owner != null && value.Parent != Owner) Owner.Controls.Add(value); Changed(); }
        }
        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.TopLeft;
        public VertAlignment ContentVertAlignment { get; set; }
        public HorzAlignment ContentHorzAlignment { get; set; }
        public bool FillControlToClientArea { get; set; } = true;
        public Size ControlMaxSize { get; set; }
        public Size ControlMinSize { get; set; }
        public bool TrimClientAreaToControl { get; set; } = true;
        bool enabled = true, contentVisible = true;
        public bool Enabled { get => enabled; set { enabled = value; if (control != null) control.Enabled = value; } }
        /// <summary>Hides the control but keeps the item's place.</summary>
        public bool ContentVisible { get => contentVisible; set { contentVisible = value; Changed(); } }
        public SimpleLabelAutoSizeMode AutoSizeMode { get; set; }

        internal override void HideControls() { if (control != null) control.Visible = false; }

        /// <summary>Splits the placed bounds into caption and control area.</summary>
        internal void Place(Rectangle r, double scaleY, Graphics g, Font font)
        {
            var inner = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, Math.Max(0, r.Width - Padding.Width), Math.Max(0, r.Height - Padding.Height));
            textBounds = Rectangle.Empty;
            if (TextVisible && Text.Length > 0)
            {
                var f = AppearanceItemCaption.Options.UseFont ? AppearanceItemCaption.Font : font;
                var measured = TextRenderer.MeasureText(g, Text, f);
                var ts = TextSize.Width > 0 ? new Size(TextSize.Width, Math.Max(TextSize.Height, measured.Height)) : measured;
                int gap = TextToControlDistance;
                switch (TextLocation)
                {
                    case Locations.Top:
                        textBounds = new Rectangle(inner.X, inner.Y, inner.Width, ts.Height);
                        inner = new Rectangle(inner.X, inner.Y + ts.Height + 2, inner.Width, Math.Max(0, inner.Height - ts.Height - 2)); break;
                    case Locations.Bottom:
                        textBounds = new Rectangle(inner.X, inner.Bottom - ts.Height, inner.Width, ts.Height);
                        inner = new Rectangle(inner.X, inner.Y, inner.Width, Math.Max(0, inner.Height - ts.Height - 2)); break;
                    case Locations.Right:
                        textBounds = new Rectangle(inner.Right - ts.Width, inner.Y, ts.Width, Math.Min(inner.Height, ts.Height + 4));
                        inner = new Rectangle(inner.X, inner.Y, Math.Max(0, inner.Width - ts.Width - gap), inner.Height); break;
                    default:
                        textBounds = new Rectangle(inner.X, inner.Y, ts.Width, Math.Min(inner.Height, ts.Height + 4));
                        inner = new Rectangle(inner.X + ts.Width + gap, inner.Y, Math.Max(0, inner.Width - ts.Width - gap), inner.Height); break;
                }
            }
            if (control == null) return;
            // A single-line control keeps its designed height; larger ones grow with the layout.
            int designH = Size.Height - Padding.Height - (textBounds.IsEmpty || TextLocation == Locations.Left || TextLocation == Locations.Right || TextLocation == Locations.Default ? 0 : textBounds.Height + 2);
            var c = inner;
            if (designH > 0 && designH <= 40 && c.Height > designH) c.Height = designH;
            if (!FillControlToClientArea || SizeConstraintsType == SizeConstraintsType.SupportHorzAlignment)
            {
                var pref = control.Size;
                if (pref.Width < c.Width) { int dx = c.Width - pref.Width; c.Width = pref.Width; if (ContentHorzAlignment == HorzAlignment.Center) c.X += dx / 2; else if (ContentHorzAlignment == HorzAlignment.Far) c.X += dx; }
            }
            if (ContentVertAlignment == VertAlignment.Center && inner.Height > c.Height) c.Y += (inner.Height - c.Height) / 2;
            else if (ContentVertAlignment == VertAlignment.Bottom && inner.Height > c.Height) c.Y = inner.Bottom - c.Height;
            if (Owner != null && control.Parent != Owner) Owner.Controls.Add(control);
            control.Bounds = c;
            control.Visible = contentVisible;
        }

        internal override void Paint(Graphics g, Font font)
        {
            if (textBounds.IsEmpty) return;
            var f = AppearanceItemCaption.Options.UseFont ? AppearanceItemCaption.Font : font;
            var color = AppearanceItemCaption.Options.UseForeColor ? AppearanceItemCaption.ForeColor : SystemColors.ControlText;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | (TextLocation == Locations.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(g, Text, f, textBounds, color, flags);
        }
    }

    public class EmptySpaceItem : LayoutControlItem
    {
        public EmptySpaceItem() { TextVisible = false; }
        public EmptySpaceItem(LayoutControlGroup parent) : this() { parent?.Items.Add(this); }
    }

    /// <summary>A caption on its own.</summary>
    public class SimpleLabelItem : BaseLayoutItem
    {
        public SimpleLabelItem() { }
        public SimpleLabelAutoSizeMode AutoSizeMode { get; set; }
        public SimpleLabelAutoSizeMode TextAlignModeAutoSize { get; set; }
        internal override void Paint(Graphics g, Font font)
        {
            if (!TextVisible) return;
            var f = AppearanceItemCaption.Options.UseFont ? AppearanceItemCaption.Font : font;
            var color = AppearanceItemCaption.Options.UseForeColor ? AppearanceItemCaption.ForeColor : SystemColors.ControlText;
            var r = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, bounds.Width - Padding.Width, bounds.Height - Padding.Height);
            TextRenderer.DrawText(g, Text, f, r, color, TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.Left);
        }
    }

    /// <summary>A thin line between items.</summary>
    public class SimpleSeparator : BaseLayoutItem
    {
        public SimpleSeparator() { TextVisible = false; }
        internal override void Paint(Graphics g, Font font)
        {
            int y = bounds.Y + bounds.Height / 2, x = bounds.X + bounds.Width / 2;
            if (bounds.Width >= bounds.Height) g.DrawLine(SystemPens.ControlDark, bounds.Left, y, bounds.Right, y);
            else g.DrawLine(SystemPens.ControlDark, x, bounds.Top, x, bounds.Bottom);
        }
    }

    /// <summary>A bar between items; dragging it moves the border between the items on either side.</summary>
    public class SplitterItem : EmptySpaceItem
    {
        public DefaultBoolean IsCollapsible { get; set; }
        public bool IsCollapsed { get; set; }
        public DefaultBoolean ShowSplitGlyph { get; set; }
        public bool Inverted { get; set; }
        public SplitterItemResizeMode ResizeMode { get; set; }
        public bool IsVertical => Size.Width > Size.Height;
        internal override void Paint(Graphics g, Font font) => ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Etched);
    }

    /// <summary>A group of items, drawn with a caption and border unless told otherwise.</summary>
    public class LayoutGroup : BaseLayoutItem
    {
        internal LayoutControl owner;
        internal TabbedGroup tabOwner;
        internal override BaseLayoutItem Container => (BaseLayoutItem)parent ?? tabOwner;
        public LayoutGroup() { Items = new BaseItemCollection(this); }
        public BaseItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public AppearanceTabPage AppearanceTabPage { get; } = new AppearanceTabPage();
        public GroupCaptionImageOptions CaptionImageOptions { get; } = new GroupCaptionImageOptions();
        public GroupStyle GroupStyle { get; set; }
        public FlowDirection FlowDirection { get; set; }
        public bool AllowDrawBackground { get; set; } = true;
        public bool Expanded { get; set; } = true;
        public bool ExpandButtonVisible { get; set; }
        public bool Enabled { get; set; } = true;
        public LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public LayoutType DefaultLayoutType { get; set; }
        public override LayoutControl Owner => owner ?? base.Owner;
        public int Count => Items.Count;
        public IEnumerable<BaseLayoutItem> FlatItems => Items.Cast<BaseLayoutItem>().SelectMany(i => i is LayoutGroup g ? new[] { i }.Concat(g.FlatItems) : i is TabbedGroup t ? new[] { i }.Concat(t.TabPages.Cast<LayoutGroup>().SelectMany(p => new BaseLayoutItem[] { p }.Concat(p.FlatItems))) : new[] { i });

        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = new LayoutControlItem { Text = text ?? "", TextVisible = !string.IsNullOrEmpty(text) };
            Items.Add(item);
            item.Control = control;
            return item;
        }
        public LayoutControlItem AddItem() => AddItem(null, null);
        public BaseLayoutItem AddItem(BaseLayoutItem item) { Items.Add(item); return item; }
        public LayoutControlItem AddItem(LayoutControlItem item) { Items.Add(item); return item; }
        public LayoutControlItem AddItem(string text) => AddItem(text, null);
        public LayoutControlGroup AddGroup(string text = null) { var g = new LayoutControlGroup { Text = text ?? "" }; Items.Add(g); return g; }
        public TabbedControlGroup AddTabbedGroup() { var t = new TabbedControlGroup(); Items.Add(t); return t; }
        public void Remove(BaseLayoutItem item) => Items.Remove(item);
        public void Clear() { foreach (var i in Items.Cast<BaseLayoutItem>().ToList()) i.HideControls(); Items.Clear(); }

        internal override void HideControls() { foreach (BaseLayoutItem i in Items) i.HideControls(); }
        internal bool ShowsCaption => GroupBordersVisible && TextVisible && owner == null;

        internal override void Paint(Graphics g, Font font)
        {
            if (!GroupBordersVisible || owner != null || parent is TabbedGroup) return;
            var r = bounds; r.Width--; r.Height--;
            g.DrawRectangle(SystemPens.ControlDark, r);
            if (ShowsCaption)
            {
                var cap = new Rectangle(bounds.X + 1, bounds.Y + 1, bounds.Width - 2, LayoutControl.CaptionHeight - 1);
                g.FillRectangle(SystemBrushes.ControlLight, cap);
                TextRenderer.DrawText(g, Text, new Font(font, FontStyle.Bold), new Rectangle(cap.X + 4, cap.Y, cap.Width - 4, cap.Height), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }
    }

    public class AppearanceTabPage { public AppearanceObject Header { get; } = new AppearanceObject(); public AppearanceObject HeaderActive { get; } = new AppearanceObject(); public AppearanceObject PageClient { get; } = new AppearanceObject(); }
    public class GroupCaptionImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public bool Visible { get; set; } = true;
        public SvgImageColorizationMode SvgImageColorizationMode { get; set; }
    }

    public class BaseLayoutHitInfo
    {
        public BaseLayoutHitInfo(BaseLayoutItem item, Point hitPoint) { Item = item; HitPoint = hitPoint; }
        public BaseLayoutItem Item { get; }
        public Point HitPoint { get; }
        public bool IsGroup => Item is LayoutGroup;
    }

    public class LayoutControlGroup : LayoutGroup
    {
        public LayoutControlGroup() { }
        public LayoutControlGroup(LayoutControl owner) { this.owner = owner; }
    }

    /// <summary>Groups shown as tab pages; only the selected page is laid out.</summary>
    public class TabbedGroup : BaseLayoutItem
    {
        LayoutGroup selected;
        public TabbedGroup() { TabPages = new TabPageCollection(this); }
        public TabPageCollection TabPages { get; }
        public DefaultBoolean ShowTabHeader { get; set; }
        public bool AllowCustomizeChildren { get; set; } = true;
        public string SelectedTabPageName => SelectedTabPage?.Name;
        public void RemoveTabPage(LayoutGroup page) => TabPages.Remove(page);
        public LayoutGroup SelectedTabPage
        {
            get => selected ?? (TabPages.Count > 0 ? TabPages[0] : null);
            set
            {
                if (selected == value) return;
                var prev = selected; selected = value;
                Changed();
                SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(value, prev));
            }
        }
        public int SelectedTabPageIndex { get => SelectedTabPage == null ? -1 : TabPages.IndexOf(SelectedTabPage); set => SelectedTabPage = value >= 0 && value < TabPages.Count ? TabPages[value] : null; }
        public event LayoutTabPageChangedEventHandler SelectedPageChanged;
        public LayoutControlGroup AddTabPage(string text = null) { var g = new LayoutControlGroup { Text = text ?? "" }; TabPages.Add(g); return g; }
        public LayoutGroup AddTabPage(LayoutGroup page) { TabPages.Add(page); return page; }
        internal override void HideControls() { foreach (LayoutGroup p in TabPages) p.HideControls(); }
        internal readonly List<KeyValuePair<Rectangle, LayoutGroup>> headers = new List<KeyValuePair<Rectangle, LayoutGroup>>();

        internal override void Paint(Graphics g, Font font)
        {
            foreach (var h in headers)
            {
                bool sel = h.Value == SelectedTabPage;
                g.FillRectangle(sel ? SystemBrushes.Window : SystemBrushes.ControlLight, h.Key);
                g.DrawRectangle(SystemPens.ControlDark, h.Key.X, h.Key.Y, h.Key.Width - 1, h.Key.Height - (sel ? 0 : 1));
                TextRenderer.DrawText(g, h.Value.Text, font, h.Key, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            var r = bounds; r.Y += LayoutControl.CaptionHeight; r.Height -= LayoutControl.CaptionHeight + 1; r.Width--;
            g.DrawRectangle(SystemPens.ControlDark, r);
        }

        public class TabPageCollection : BaseItemCollection
        {
            readonly TabbedGroup tabs;
            internal TabPageCollection(TabbedGroup tabs) { this.tabs = tabs; }
            public new LayoutGroup this[int index] => (LayoutGroup)List[index];
            public int Add(LayoutGroup page) => base.Add(page);
            public LayoutGroup FindByName(string name) { foreach (LayoutGroup g in List) if (g.Name == name) return g; return null; }
            protected override void OnInsertComplete(int index, object value) { ((BaseLayoutItem)value).parent = null; ((LayoutGroup)value).tabOwner = tabs; tabs.Changed(); RaiseChanged(CollectionChangeAction.Add, value); }
            protected override void OnRemoveComplete(int index, object value) { var p = (LayoutGroup)value; p.tabOwner = null; p.HideControls(); tabs.Changed(); RaiseChanged(CollectionChangeAction.Remove, value); }
        }
    }

    public class TabbedControlGroup : TabbedGroup
    {
        public TabbedControlGroup() { }
        public TabbedControlGroup(LayoutControlGroup parent) { parent?.Items.Add(this); }
    }

    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);
    public class LayoutTabPageChangedEventArgs : EventArgs
    {
        public LayoutTabPageChangedEventArgs(LayoutGroup page, LayoutGroup prevPage) { Page = page; PrevPage = prevPage; }
        public LayoutGroup Page { get; }
        public LayoutGroup PrevPage { get; }
    }

    public class OptionsView
    {
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
        public bool RightToLeftMirroringApplied { get; set; }
        public bool UseParentAutoScaleFactor { get; set; }
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
        public bool DrawItemBorders { get; set; }
        public bool AllowItemSkinning { get; set; } = true;
        public bool EnableIndentsInGroupsWithoutBorders { get; set; }
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
    }

    public class OptionsCustomizationForm
    {
        public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; }
        public bool ShowLoadButton { get; set; } = true;
        public bool ShowSaveButton { get; set; } = true;
    }

    /// <summary>
    /// Hosts the controls of its items. The designer's bounds of each group's items are scaled to the group's
    /// current size; single-line controls keep their height; hidden items hide their control.
    /// </summary>
    [ToolboxItem(true)]
    public partial class LayoutControl : ScrollableControl, ISupportInitialize, ILayoutControl, XtraEditors.IStyleController
    {
        internal const int CaptionHeight = 22;
        LayoutControlGroup root;
        int updates;
        Size designSize;

        public LayoutControl()
        {
            HiddenItems = new HiddenItemsCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Root = new LayoutControlGroup { Name = "Root", TextVisible = false, GroupBordersVisible = false };
        }

        public LayoutControlGroup Root
        {
            get => root;
            set
            {
                if (root != null && root != value) { root.owner = null; root.HideControls(); }
                root = value;
                if (root != null) root.owner = this;
                Relayout();
            }
        }
        public bool AllowCustomization { get; set; } = true;
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public string LayoutVersion { get; set; }
        public event EventHandler ItemAdded;
        public event EventHandler ItemRemoved;
        internal void RaiseItemAdded(BaseLayoutItem item) => ItemAdded?.Invoke(item, EventArgs.Empty);
        /// <summary>The innermost visible item under a point of the control.</summary>
        public BaseLayoutHitInfo CalcHitInfo(Point pt) => new BaseLayoutHitInfo(Items.Cast<BaseLayoutItem>().Where(i => i.Visible && i.Bounds.Contains(pt)).OrderBy(i => i.Bounds.Width * i.Bounds.Height).FirstOrDefault(), pt);
        public bool IsUpdateLocked => updates > 0;
        /// <summary>Every item of the layout, groups included (a snapshot).</summary>
        public BaseItemCollection Items { get { var c = new BaseItemCollection(); if (root != null) { c.Add(root); foreach (var i in root.FlatItems) c.Add(i); } return c; } }

        public void BeginInit() => updates++;
        public void EndInit() { if (updates > 0) updates--; Relayout(); }
        public void BeginUpdate() => updates++;
        public void EndUpdate() { if (updates > 0) updates--; Relayout(); }
        public void BestFit() => Relayout();
        public LayoutControlItem AddItem(string text, Control control) => Root.AddItem(text, control);
        public LayoutControlItem GetItemByControl(Control control) => Items.Cast<BaseLayoutItem>().OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
        public override void Refresh() { Relayout(); base.Refresh(); }

        internal void Relayout()
        {
            if (updates > 0 || IsDisposed) return;
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (updates > 0 || root == null) return;
            var client = DisplayRectangle;
            if (designSize.IsEmpty) designSize = root.Size.IsEmpty ? client.Size : root.Size;
            // Scroll rather than squeeze when AutoScroll is on and the client is smaller than designed.
            var area = new Rectangle(client.Location, AutoScroll ? new Size(Math.Max(client.Width, AutoScrollMinSize.Width), Math.Max(client.Height, AutoScrollMinSize.Height)) : client.Size);
            using (var g = CreateGraphics())
            {
                if (!root.Visible) { root.HideControls(); return; }
                Arrange(root, area, g);
            }
            Invalidate();
        }

        void Arrange(BaseLayoutItem item, Rectangle r, Graphics g)
        {
            item.bounds = r;
            switch (item)
            {
                case LayoutControlItem ci: ci.Place(r, 1, g, Font); break;
                case LayoutGroup grp: ArrangeChildren(grp, grp.Items.Cast<BaseLayoutItem>(), ContentOf(grp, r), g); break;
                case TabbedGroup tabs:
                    tabs.headers.Clear();
                    var sel = tabs.SelectedTabPage;
                    int x = r.X;
                    foreach (LayoutGroup p in tabs.TabPages)
                    {
                        if (!p.Visible) { p.HideControls(); continue; }
                        int w = TextRenderer.MeasureText(g, p.Text, Font).Width + 16;
                        if (tabs.ShowTabHeader != DefaultBoolean.False) tabs.headers.Add(new KeyValuePair<Rectangle, LayoutGroup>(new Rectangle(x, r.Y, w, CaptionHeight), p));
                        x += w;
                        if (p != sel) p.HideControls();
                    }
                    if (sel != null && sel.Visible)
                    {
                        int top = tabs.ShowTabHeader != DefaultBoolean.False ? CaptionHeight : 0;
                        var content = new Rectangle(r.X + 2, r.Y + top + 2, Math.Max(0, r.Width - 4), Math.Max(0, r.Height - top - 4));
                        sel.bounds = content;
                        ArrangeChildren(sel, sel.Items.Cast<BaseLayoutItem>(), ContentOf(sel, content), g);
                    }
                    break;
            }
        }

        Rectangle ContentOf(LayoutGroup grp, Rectangle r)
        {
            var p = grp.Padding;
            int top = grp.ShowsCaption ? CaptionHeight : 0;
            int border = grp.GroupBordersVisible && grp.owner == null && grp.tabOwner == null ? 2 : 0;
            return new Rectangle(r.X + p.Left + border, r.Y + p.Top + top + border, Math.Max(0, r.Width - p.Width - 2 * border), Math.Max(0, r.Height - p.Height - top - 2 * border));
        }

        /// <summary>Scales the designer bounds of the visible children to the content rectangle.</summary>
        void ArrangeChildren(LayoutGroup grp, IEnumerable<BaseLayoutItem> children, Rectangle content, Graphics g)
        {
            var list = children.ToList();
            foreach (var c in list.Where(c => !c.Visible)) c.HideControls();
            var shown = list.Where(c => c.Visible).ToList();
            // Items added in code without designer bounds are stacked below the others.
            int w = Math.Max(1, shown.Where(c => !c.Size.IsEmpty).Select(c => c.Location.X + c.Size.Width).DefaultIfEmpty(content.Width).Max());
            int h = shown.Where(c => !c.Size.IsEmpty).Select(c => c.Location.Y + c.Size.Height).DefaultIfEmpty(0).Max();
            foreach (var c in shown.Where(c => c.Size.IsEmpty))
            {
                int ch = c is LayoutControlItem ci && ci.Control != null ? Math.Max(24, ci.Control.Height + 4) : c is LayoutGroup ? 120 : 24;
                if (c is LayoutControlItem li && li.TextVisible && li.TextLocation == Locations.Top) ch += 18;
                c.Location = new Point(0, h);
                c.Size = new Size(w, ch);
                h += ch;
            }
            h = Math.Max(1, h);
            // Keep the designed height where the content is taller than the items need: scale only to fill.
            double sx = content.Width / (double)w, sy = content.Height / (double)h;
            if (grp.owner == null && sy > 1 && !shown.Any(c => c is LayoutGroup || c is TabbedGroup || c is EmptySpaceItem && !(c is SplitterItem) || c is LayoutControlItem li2 && li2.Control != null && li2.Size.Height > 40)) sy = 1;
            foreach (var c in shown)
            {
                int x0 = content.X + (int)Math.Round(c.Location.X * sx), y0 = content.Y + (int)Math.Round(c.Location.Y * sy);
                int x1 = content.X + (int)Math.Round((c.Location.X + c.Size.Width) * sx), y1 = content.Y + (int)Math.Round((c.Location.Y + c.Size.Height) * sy);
                Arrange(c, new Rectangle(x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0)), g);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (root == null || !root.Visible) return;
            PaintItem(root, e.Graphics);
        }

        void PaintItem(BaseLayoutItem item, Graphics g)
        {
            if (!item.Visible) return;
            item.Paint(g, Font);
            if (item is LayoutGroup grp) foreach (BaseLayoutItem c in grp.Items) PaintItem(c, g);
            else if (item is TabbedGroup t && t.SelectedTabPage != null) { t.SelectedTabPage.Paint(g, Font); foreach (BaseLayoutItem c in t.SelectedTabPage.Items) PaintItem(c, g); }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (var t in Items.Cast<BaseLayoutItem>().OfType<TabbedGroup>())
                foreach (var h in t.headers)
                    if (h.Key.Contains(e.Location)) { t.SelectedTabPage = h.Value; return; }
        }

        void ILayoutControl.Refresh() => Relayout();
    }
}
