// Stand-in for the DevExpress library (DevExpress.XtraBars.Ribbon): a ribbon shown as a tab control, one tab per page,
// each group a captioned tool strip whose buttons raise the items' ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, Office2019, OfficeUniversal, TabletOffice }
    public enum GallerySizeMode { None, Vertical, Both }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }

    public class RibbonPageGroup : Component
    {
        string text = "";
        bool visible = true;
        public RibbonPageGroup() { ItemLinks.Changed += (s, e) => Page?.Ribbon?.Changed(); }
        public RibbonPageGroup(string text) : this() { this.text = text ?? ""; }
        public string Text { get => text; set { text = value ?? ""; Page?.Ribbon?.Changed(); } }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => visible; set { visible = value; Page?.Ribbon?.Changed(); } }
        public bool AllowTextClipping { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonPage Page { get; internal set; }
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
    }

    public class RibbonPageGroupCollection : List<RibbonPageGroup>
    {
        readonly RibbonPage page;
        internal RibbonPageGroupCollection(RibbonPage page) { this.page = page; }
        public new void Add(RibbonPageGroup g) { base.Add(g); g.Page = page; page.Ribbon?.Changed(); }
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }
        public new void Remove(RibbonPageGroup g) { base.Remove(g); g.Page = null; page.Ribbon?.Changed(); }
        public RibbonPageGroup GetGroupByName(string name) => this.FirstOrDefault(g => g.Name == name);
        public RibbonPageGroup GetGroupByText(string text) => this.FirstOrDefault(g => g.Text == text);
    }

    public class RibbonPage : Component
    {
        string text = "";
        bool visible = true;
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { this.text = text ?? ""; }
        public string Text { get => text; set { text = value ?? ""; Ribbon?.Changed(); } }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => visible; set { visible = value; Ribbon?.Changed(); } }
        public RibbonPageGroupCollection Groups { get; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public RibbonControl Ribbon { get; internal set; }
        internal TabPage tab;
    }

    public class RibbonPageCollection : List<RibbonPage>
    {
        readonly RibbonControl ribbon;
        internal RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }
        public new void Add(RibbonPage p) { base.Add(p); p.Ribbon = ribbon; ribbon.Changed(); }
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }
        public new void Insert(int index, RibbonPage p) { base.Insert(index, p); p.Ribbon = ribbon; ribbon.Changed(); }
        public new void Remove(RibbonPage p) { base.Remove(p); p.Ribbon = null; ribbon.Changed(); }
        public RibbonPage this[string text] => this.FirstOrDefault(p => p.Text == text);
        public RibbonPage GetPageByName(string name) => this.FirstOrDefault(p => p.Name == name);
    }

    public class RibbonPageCategory : Component
    {
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public RibbonPageCollection Pages { get; }
        public RibbonPageCategory() { Pages = new RibbonPageCollection(null); }
    }

    /// <summary>The small tool bar of the ribbon; its layout is the list of the names of its items.</summary>
    public class RibbonQuickAccessToolbar
    {
        readonly RibbonControl ribbon;
        internal RibbonQuickAccessToolbar(RibbonControl ribbon) { this.ribbon = ribbon; }
        public BarItemLinkCollection ItemLinks => ribbon.QuickToolbarItemLinks;
        public bool ShowCustomizeItem { get; set; } = true;
        public void SaveLayoutToStream(Stream stream)
        {
            var w = new StreamWriter(stream);
            foreach (var l in ItemLinks) w.WriteLine(l.Item.Name);
            w.Flush();
        }
        public void RestoreLayoutFromStream(Stream stream)
        {
            var names = new StreamReader(stream).ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var items = names.Select(n => ribbon.Items.FirstOrDefault(i => i.Name == n)).Where(i => i != null).ToList();
            ItemLinks.Clear();
            foreach (var i in items) ItemLinks.Add(i);
        }
    }

    /// <summary>The ribbon: a tab per visible page; each group of a page is a tool strip with its caption below.</summary>
    public class RibbonQuickToolbarItemLinkCollection : BarItemLinkCollection { }

    public class RibbonControl : TabControl, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        int updates;
        bool dirty, pending, minimized;
        internal readonly BarManager manager = new BarManager();

        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Toolbar = new RibbonQuickAccessToolbar(this);
            Dock = DockStyle.Top;
            Height = 130;
            manager.ItemClick += (s, e) => ItemClick?.Invoke(this, e);
            QuickToolbarItemLinks.Changed += (s, e) => Changed();
            PageHeaderItemLinks.Changed += (s, e) => Changed();
        }

        public RibbonPageCollection Pages { get; }
        public BarManagerItems Items => manager.Items;
        public BarManager Manager => manager;
        public RibbonQuickAccessToolbar Toolbar { get; }
        public RibbonQuickToolbarItemLinkCollection QuickToolbarItemLinks { get; } = new RibbonQuickToolbarItemLinkCollection();
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new BarItemLinkCollection();
        public List<RibbonPageCategory> PageCategories { get; } = new List<RibbonPageCategory>();
        public BarManagerCategoryCollection Categories => manager.Categories;
        public RepositoryItemCollection RepositoryItems => manager.RepositoryItems;
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public int MaxItemId { get => manager.MaxItemId; set => manager.MaxItemId = value; }
        public string ApplicationButtonText { get; set; }
        public string ApplicationDocumentCaption { get; set; }
        public string ApplicationCaption { get; set; }
        public PopupControl ApplicationButtonDropDownControl { get; set; }
        public DefaultBoolean ShowPageHeadersInFormCaption { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public bool ShowSearchItem { get; set; }
        public bool ShowQatLocationSelector { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public bool ShowExpandCollapseButton { get; set; } = true;
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool TransparentEditors { get; set; }
        public bool AutoSizeItems { get; set; }
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        void DevExpress.Utils.Menu.IDXMenuManager.ShowPopupMenu(DevExpress.Utils.Menu.DXPopupMenu menu, Control control, Point pos) => ((DevExpress.Utils.Menu.IDXMenuManager)manager).ShowPopupMenu(menu, control, pos);
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public BarShortcut SearchItemShortcut { get; set; }
        public BarEditItem SearchEditItem { get; } = new BarEditItem();
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public int OptionsMenuMinWidth { get; set; }
        public object Images { get => manager.Images; set => manager.Images = value; }
        public object LargeImages { get => manager.LargeImages; set => manager.LargeImages = value; }
        public BarItemImageOptions EmptyAreaImageOptions { get; } = new BarItemImageOptions();
        public RibbonPage SelectedPage
        {
            get => Pages.FirstOrDefault(p => p.tab != null && p.tab == SelectedTab);
            set { if (value?.tab != null) SelectedTab = value.tab; }
        }
        /// <summary>A minimized ribbon shows only its page headers.</summary>
        public bool Minimized { get => minimized; set { minimized = value; Height = value ? ItemSize.Height + 6 : 130; } }
        public event ItemClickEventHandler ItemClick;
        public event EventHandler SelectedPageChanged;

        public void BeginInit() => updates++;
        public void EndInit() { if (updates > 0) updates--; Changed(); }
        public void ForceInitialize() => Rebuild();
        public RibbonPage GetPageByText(string text) => Pages[text];

        protected override void OnSelectedIndexChanged(EventArgs e) { base.OnSelectedIndexChanged(e); SelectedPageChanged?.Invoke(this, e); }

        internal void Changed()
        {
            dirty = true;
            if (updates > 0 || pending) return;
            if (IsHandleCreated) { pending = true; BeginInvoke((Action)Rebuild); }
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }

        /// <summary>Recreates the tab pages and group strips from the pages, groups and links.</summary>
        internal void Rebuild()
        {
            pending = false;
            if (!dirty && TabPages.Count > 0) return;
            dirty = false;
            var selected = SelectedPage;
            SuspendLayout();
            foreach (var p in Pages) p.tab = null;
            // Items put on the ribbon report their clicks through its ItemClick.
            foreach (var l in Pages.SelectMany(p => p.Groups).SelectMany(g => g.ItemLinks).Concat(QuickToolbarItemLinks)) if (l.Item.Manager == null) manager.Items.Add(l.Item);
            foreach (TabPage t in TabPages.Cast<TabPage>().ToList()) { TabPages.Remove(t); t.Dispose(); }
            foreach (var page in Pages.Where(p => p.Visible))
            {
                var tab = new TabPage(page.Text) { Tag = page };
                var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
                if (page == Pages.FirstOrDefault(p => p.Visible) && QuickToolbarItemLinks.Count > 0) flow.Controls.Add(GroupPanel(null, QuickToolbarItemLinks));
                foreach (var g in page.Groups.Where(g => g.Visible && g.ItemLinks.Count > 0)) flow.Controls.Add(GroupPanel(g.Text, g.ItemLinks));
                tab.Controls.Add(flow);
                page.tab = tab;
                TabPages.Add(tab);
            }
            if (selected?.tab != null) SelectedTab = selected.tab;
            ResumeLayout();
        }

        static Control GroupPanel(string caption, BarItemLinkCollection links)
        {
            var panel = new Panel { Height = 92, Margin = new Padding(2) };
            var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, AutoSize = false, LayoutStyle = ToolStripLayoutStyle.Flow };
            BarManager.FillItems(strip.Items, links.Where(l => l.Item.ShownAtRuntime), false);
            foreach (ToolStripItem i in strip.Items)
                if (i.Tag is BarItemLink l && l.Item.RibbonStyle != RibbonItemStyles.SmallWithText && l.Item.RibbonStyle != RibbonItemStyles.SmallWithoutText) i.TextImageRelation = TextImageRelation.ImageAboveText;
            var label = new Label { Text = caption ?? "", Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter, ForeColor = SystemColors.GrayText };
            panel.Controls.Add(strip);
            panel.Controls.Add(label);
            panel.Width = Math.Max(60, Math.Max(strip.PreferredSize.Width + 8, TextRenderer.MeasureText(label.Text, label.Font).Width + 8));
            return panel;
        }

        protected override void Dispose(bool disposing) { if (disposing) manager.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>The menu of the ribbon's application button.</summary>
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu() { }
        public ApplicationMenu(IContainer container) : base(container) { }
        public bool ShowRightPane { get; set; }
        public int RightPaneWidth { get; set; }
        public Control RightPaneControlContainer { get; set; }
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);
    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(Gallery.GalleryItem item, object gallery) { Item = item; Gallery = gallery; }
        public Gallery.GalleryItem Item { get; }
        public object Gallery { get; }
    }

    /// <summary>The status bar under a ribbon form.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar() { Dock = DockStyle.Bottom; ItemLinks.Changed += (s, e) => Fill(); }
        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        void Fill() { Items.Clear(); BarManager.FillItems(Items, ItemLinks, false); }
    }

    /// <summary>A form that shows a ribbon at its top.</summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public bool AllowFormGlass { get; set; }
    }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);
    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public RibbonCustomizationMenuEventArgs(PopupMenu menu, BarItemLink link) { CustomizationMenu = menu; Link = link; }
        public PopupMenu CustomizationMenu { get; }
        public BarItemLink Link { get; }
        public bool ShowCustomizationMenu { get; set; } = true;
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ItemCheckMode { None, SingleCheck, SingleRadio, Multiple, SingleRadioInGroup, SingleCheckInGroup }

    public class GalleryItem
    {
        public GalleryItem() { }
        public GalleryItem(Image image, string caption, string description) { Image = image; Caption = caption; Description = description; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string Hint { get; set; }
        public Image Image { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public bool Checked { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class GalleryItemGroup
    {
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public List<GalleryItem> Items { get; } = new List<GalleryItem>();
    }
}
