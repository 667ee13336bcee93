// Stand-in for the DevExpress library (DevExpress.XtraTab, XtraWizard, XtraNavBar, XtraTabbedMdi):
// tab controls, a page-by-page wizard and a navigation bar of link groups.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage Page { get; }
        public XtraTabPage PrevPage { get; }
    }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }
        public bool Cancel { get; set; }
    }

    /// <summary>A page; PageVisible=false takes its tab out of the control and true puts it back in place.</summary>
    public class XtraTabPage : TabPage
    {
        bool pageVisible = true;
        internal XtraTabControl owner;
        public XtraTabPage() { UseVisualStyleBackColor = true; }
        public XtraTabPage(string text) : this() { Text = text; }
        public bool PageVisible { get => pageVisible; set { if (pageVisible == value) return; pageVisible = value; owner?.UpdatePageVisibility(this); } }
        public bool PageEnabled { get => Enabled; set => Enabled = value; }
        public bool ShowCloseButton { get; set; }
        public string Tooltip { get => ToolTipText; set => ToolTipText = value; }
        public BarImageOptions ImageOptions { get; } = new BarImageOptions();
        public AppearanceObject Appearance => Header;
        public AppearanceObject Header { get; } = new AppearanceObject();
        public XtraTabControl TabControl => owner;
    }

    public class BarImageOptions { public Image Image { get; set; } public int ImageIndex { get; set; } = -1; public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; } public Size SvgImageSize { get; set; } }

    public class XtraTabPageCollection : TabControl.TabPageCollection
    {
        public XtraTabPageCollection(XtraTabControl owner) : base(owner) { }
        public new XtraTabPage Add(string text) { var page = new XtraTabPage(text); Add(page); return page; }
        /// <summary>Puts the page at the given position among the shown pages.</summary>
        public void Move(int newIndex, XtraTabPage page) { Remove(page); Insert(newIndex, page); }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        readonly List<XtraTabPage> all = new List<XtraTabPage>();
        XtraTabPage last;
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
        /// <summary>The shown pages; Add(text) makes the page and returns it.</summary>
        public new XtraTabPageCollection TabPages { get; }
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set { if (value != null && TabPages.Contains(value)) SelectedTab = value; } }
        public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public DefaultBoolean ShowTabHeader { get; set; }
        public DefaultBoolean ShowHeaderFocus { get; set; }
        public bool ClosePageButtonShowMode { get; set; }
        public object Images { get; set; }
        public AppearanceObject AppearancePage => Header;
        public AppearanceObject Header { get; } = new AppearanceObject();
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event EventHandler CloseButtonClick;
        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is XtraTabPage p) { p.owner = this; if (!all.Contains(p)) all.Add(p); }
        }

        internal void UpdatePageVisibility(XtraTabPage page)
        {
            if (page.PageVisible && !TabPages.Contains(page))
            {
                int pos = all.Where(p => p != page && TabPages.Contains(p)).Count(p => all.IndexOf(p) < all.IndexOf(page));
                TabPages.Insert(pos, page);
            }
            else if (!page.PageVisible && TabPages.Contains(page)) TabPages.Remove(page);
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            var args = new TabPageChangingEventArgs(last, e.TabPage as XtraTabPage);
            SelectedPageChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var prev = last; last = SelectedTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, last));
        }
    }
}

namespace DevExpress.XtraTabbedMdi
{
    /// <summary>Shows the MDI children of its form as tabs.</summary>
    public class XtraTabbedMdiManager : Component
    {
        public XtraTabbedMdiManager() { }
        public XtraTabbedMdiManager(IContainer container) { container?.Add(this); }
        public Form MdiParent { get; set; }
    }
}

namespace DevExpress.XtraWizard
{
    public enum Direction { Forward, Backward }
    public enum WizardStyle { Wizard97, WizardAero }
    public enum NavigationMode { Sequential, Stacked }

    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
    public class WizardPageChangingEventArgs : EventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage Page { get; set; }
        public BaseWizardPage PrevPage { get; }
        public Direction Direction { get; }
        public bool Cancel { get; set; }
    }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction) { PrevPage = prevPage; Page = page; Direction = direction; }
        public BaseWizardPage Page { get; }
        public BaseWizardPage PrevPage { get; }
        public Direction Direction { get; }
    }
    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);
    public class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction) { Direction = direction; }
        public Direction Direction { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);
    public class WizardCommandButtonClickEventArgs : CancelEventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; }
        public BaseWizardPage Page { get; }
        public bool Handled { get => Cancel; set => Cancel = value; }
    }

    public delegate void WizardCustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);
    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        public CustomizeCommandButtonsEventArgs(BaseWizardPage page, WizardButton back, WizardButton next, WizardButton cancel)
        { Page = page; PrevButton = back; NextButton = next; FinishButton = next; CancelButton = cancel; }
        public BaseWizardPage Page { get; }
        public WizardButton PrevButton { get; }
        public WizardButton NextButton { get; }
        public WizardButton FinishButton { get; }
        public WizardButton CancelButton { get; }
    }

    /// <summary>A command button on the wizard's button bar (made for a wizard, it joins that bar).</summary>
    public class WizardButton : Button
    {
        public WizardButton(WizardControl owner) { AutoSize = true; owner?.AddCommandButton(this); }
    }

    /// <summary>One page of a wizard.</summary>
    public class BaseWizardPage : Panel
    {
        public BaseWizardPage() { Dock = DockStyle.Fill; }
        public override string Text { get; set; }
        public bool AllowNext { get; set; } = true;
        public bool AllowBack { get; set; } = true;
        public bool AllowCancel { get; set; } = true;
        public bool AllowFinish { get; set; } = true;
        public bool Visible2 { get; set; } = true;
        public WizardControl Owner => Parent?.Parent as WizardControl;
        public new event WizardPageValidatingEventHandler Validating;
        public event EventHandler PageInit;
        public event EventHandler PageCommit;
        public event EventHandler PageRollback;
        internal bool Validate(Direction d) { var e = new WizardPageValidatingEventArgs(d); Validating?.Invoke(this, e); if (!e.Valid && !string.IsNullOrEmpty(e.ErrorText)) MessageBox.Show(e.ErrorText); return e.Valid; }
        internal void Init() => PageInit?.Invoke(this, EventArgs.Empty);
        internal void Commit() => PageCommit?.Invoke(this, EventArgs.Empty);
        internal void Rollback() => PageRollback?.Invoke(this, EventArgs.Empty);
    }
    public class WizardPage : BaseWizardPage { public string DescriptionText { get; set; } }
    public class WelcomeWizardPage : BaseWizardPage { public string IntroductionText { get; set; } public string ProceedText { get; set; } }
    public class CompletionWizardPage : BaseWizardPage { public string FinishText { get; set; } public string ProceedText { get; set; } }

    public class WizardPageCollection : List<BaseWizardPage>
    {
        readonly WizardControl owner;
        internal WizardPageCollection(WizardControl owner) { this.owner = owner; }
        public new void Add(BaseWizardPage p) { base.Add(p); owner.Attach(p); }
        public void AddRange(BaseWizardPage[] pages) { foreach (var p in pages) Add(p); }
    }

    /// <summary>Shows one page at a time with Back / Next / Finish / Cancel buttons.</summary>
    public class WizardControl : Control, ISupportInitialize
    {
        readonly Panel host = new Panel { Dock = DockStyle.Fill };
        readonly FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        readonly WizardButton back, next, cancel;
        BaseWizardPage selected;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            Controls.Add(host);
            Controls.Add(bar);
            cancel = new WizardButton(this); next = new WizardButton(this); back = new WizardButton(this);
            back.Click += (s, e) => Go(Direction.Backward);
            next.Click += (s, e) => { if (selected != null && IsLast(selected)) Finish(); else Go(Direction.Forward); };
            cancel.Click += (s, e) => { var a = new CancelEventArgs(); CancelClick?.Invoke(this, a); if (!a.Cancel) FindForm()?.Close(); };
            UpdateButtons();
        }

        public WizardPageCollection Pages { get; }
        public string NextText { get; set; } = "&Next >";
        public string PreviousText { get; set; } = "< &Back";
        public string FinishText { get; set; } = "&Finish";
        public string CancelText { get; set; } = "Cancel";
        public string HelpText { get; set; } = "&Help";
        public WizardStyle WizardStyle { get; set; }
        public NavigationMode NavigationMode { get; set; }
        public bool AllowPagePadding { get; set; }
        public Image Image { get; set; }
        public global::DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new global::DevExpress.LookAndFeel.UserLookAndFeel();
        public int SelectedPageIndex { get => selected == null ? -1 : Pages.IndexOf(selected); set => SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null; }
        public BaseWizardPage SelectedPage
        {
            get => selected;
            set
            {
                if (selected == value) return;
                var prev = selected;
                int d = prev == null || value == null ? 1 : Pages.IndexOf(value) - Pages.IndexOf(prev);
                var dir = d >= 0 ? Direction.Forward : Direction.Backward;
                var ch = new WizardPageChangingEventArgs(prev, value, dir);
                SelectedPageChanging?.Invoke(this, ch);
                if (ch.Cancel) return;
                value = ch.Page;
                foreach (var p in Pages) p.Visible = p == value;
                selected = value;
                value?.Init();
                UpdateButtons();
                if (value != null) CustomizeCommandButtons?.Invoke(this, new CustomizeCommandButtonsEventArgs(value, back, next, cancel));
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, value, dir));
            }
        }
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;
        public event WizardCustomizeCommandButtonsEventHandler CustomizeCommandButtons;
        public event EventHandler HelpClick;

        public void BeginInit() { }
        public void EndInit() { if (selected == null && Pages.Count > 0) SelectedPage = Pages[0]; }
        public void SetNextPage() => Go(Direction.Forward);
        public void SetPreviousPage() => Go(Direction.Backward);

        internal void AddCommandButton(WizardButton b) => bar.Controls.Add(b);

        internal void Attach(BaseWizardPage p)
        {
            host.Controls.Add(p);
            p.Visible = p == selected;
            if (selected == null) SelectedPage = p;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage p && !Pages.Contains(p)) { Controls.Remove(p); Pages.Add(p); }
        }

        bool IsLast(BaseWizardPage p) => p is CompletionWizardPage || Pages.IndexOf(p) == Pages.Count - 1;

        void Go(Direction d)
        {
            if (selected == null) return;
            var a = new WizardCommandButtonClickEventArgs(selected);
            (d == Direction.Forward ? NextClick : PrevClick)?.Invoke(this, a);
            if (a.Handled || !selected.Validate(d)) return;
            int i = Pages.IndexOf(selected) + (d == Direction.Forward ? 1 : -1);
            if (i < 0 || i >= Pages.Count) return;
            if (d == Direction.Forward) selected.Commit(); else selected.Rollback();
            SelectedPage = Pages[i];
        }

        void Finish()
        {
            if (!selected.Validate(Direction.Forward)) return;
            var a = new CancelEventArgs();
            FinishClick?.Invoke(this, a);
            if (!a.Cancel) { var f = FindForm(); if (f != null) { if (f.Modal) f.DialogResult = DialogResult.OK; else f.Close(); } }
        }

        void UpdateButtons()
        {
            back.Text = PreviousText; cancel.Text = CancelText;
            next.Text = selected != null && IsLast(selected) ? FinishText : NextText;
            back.Enabled = selected != null && Pages.IndexOf(selected) > 0 && selected.AllowBack;
            next.Enabled = selected != null && (IsLast(selected) ? selected.AllowFinish : selected.AllowNext);
            cancel.Enabled = selected == null || selected.AllowCancel;
        }
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarViewKind { Default, ExplorerBar, NavigationPane, SideBar }
    public enum NavBarDragDrop { Default, None, AllowDrag, AllowDrop }
    public enum NavBarGroupStyle { Default, SmallIconsText, LargeIconsText, SmallIconsList, LargeIconsList, ControlContainer }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }

    /// <summary>Base of nav bar groups and items: caption, image and tag.</summary>
    public class NavElement : Component
    {
        public object Tag { get; set; }
    }

    public class NavBarItem : NavElement
    {
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public string Hint { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public BarImageOptions ImageOptions { get; } = new BarImageOptions();
        public event NavBarLinkEventHandler LinkClicked;
        internal void RaiseClicked(NavBarItemLink l) => LinkClicked?.Invoke(this, new NavBarLinkEventArgs(l));
    }
    public class BarImageOptions
    {
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public Image Image { get => SmallImage; set => SmallImage = value; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SmallImageSize { get; set; }
        public Size LargeImageSize { get; set; }
    }

    public class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item, NavBarGroup group) { Item = item; Group = group; }
        public NavBarItem Item { get; }
        public NavBarGroup Group { get; }
        public string Caption => Item.Caption;
    }

    public class NavLinkCollection : List<NavBarItemLink>
    {
        readonly NavBarGroup group;
        internal NavLinkCollection(NavBarGroup group) { this.group = group; }
        public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item, group); base.Add(l); group.NavBar?.Changed(); return l; }
        public new void Clear() { base.Clear(); group.NavBar?.Changed(); }
    }

    public class NavBarGroup : Component
    {
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Expanded { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool NavigationPaneVisible { get; set; } = true;
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavLinkCollection ItemLinks { get; }
        public NavBarControl NavBar { get; internal set; }
        public BarImageOptions ImageOptions { get; } = new BarImageOptions();
    }

    public class NavGroupCollection : List<NavBarGroup>
    {
        readonly NavBarControl bar;
        internal NavGroupCollection(NavBarControl bar) { this.bar = bar; }
        public new NavBarGroup Add(NavBarGroup g) { base.Add(g); g.NavBar = bar; bar.Changed(); return g; }
        public NavBarGroup Add() => Add(new NavBarGroup());
        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }
        public new void Clear() { base.Clear(); bar.Changed(); }
    }

    public class NavItemCollection : List<NavBarItem>
    {
        public void AddRange(NavBarItem[] items) => base.AddRange(items);
        public NavBarItem Add() { var i = new NavBarItem(); base.Add(i); return i; }
    }

    public class NavPaneOptions
    {
        public int ExpandedWidth { get; set; }
        public bool ShowExpandButton { get; set; } = true;
        public bool ShowOverflowPanel { get; set; } = true;
        public bool ShowSplitter { get; set; } = true;
    }

    /// <summary>Groups of links shown as a tree: groups are top nodes, a click on a link raises LinkClicked.</summary>
    public class NavBarControl : TreeView, ISupportInitialize
    {
        public NavBarControl() { Groups = new NavGroupCollection(this); ShowLines = false; FullRowSelect = true; }
        public NavGroupCollection Groups { get; }
        public NavItemCollection Items { get; } = new NavItemCollection();
        public bool HideGroupCaptions { get; set; }
        public bool ExplorerBarShowGroupButtons { get; set; } = true;
        public NavBarViewKind PaintStyleKind { get; set; }
        public NavBarDragDrop DragDropFlags { get; set; }
        public object View { get; set; }
        public NavBarGroup ActiveGroup { get; set; }
        public NavPaneOptions OptionsNavPane { get; } = new NavPaneOptions();
        public event NavBarLinkEventHandler LinkClicked;
        public void BeginInit() { }
        public void EndInit() => Changed();
        public new void BeginUpdate() => base.BeginUpdate();
        public new void EndUpdate() { base.EndUpdate(); Changed(); }

        internal void Changed()
        {
            Nodes.Clear();
            foreach (var g in Groups.Where(g => g.Visible))
            {
                var parent = HideGroupCaptions ? Nodes : Nodes.Add(g.Caption ?? "").Nodes;
                foreach (var l in g.ItemLinks.Where(l => l.Item.Visible)) parent.Add(new TreeNode(l.Caption ?? "") { Tag = l });
            }
            ExpandAll();
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (e.Node.Tag is NavBarItemLink l && l.Item.Enabled) { l.Item.RaiseClicked(l); LinkClicked?.Invoke(this, new NavBarLinkEventArgs(l)); }
        }
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseViewInfoRegistrator { }
    public class ExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
}
