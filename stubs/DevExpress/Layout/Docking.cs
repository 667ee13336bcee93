// Stand-in for the DevExpress library (DevExpress.XtraBars.Docking, .Docking2010): dock panels as captioned panels docked
// to the form's edges that show their controls, and a tabbed document view as a tab control.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking.Helpers;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
    public class DockPanelCancelEventArgs : DockPanelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) : base(panel) { }
        public bool Cancel { get; set; }
    }
    public delegate void EndDockingEventHandler(object sender, EndDockingEventArgs e);
    public class EndDockingEventArgs : DockPanelEventArgs
    {
        public EndDockingEventArgs(DockPanel panel, bool canceled) : base(panel) { Canceled = canceled; }
        public bool Canceled { get; }
    }
    public delegate void ActivePanelChangedEventHandler(object sender, ActivePanelChangedEventArgs e);
    public class ActivePanelChangedEventArgs : DockPanelEventArgs
    {
        public ActivePanelChangedEventArgs(DockPanel panel, DockPanel oldPanel) : base(panel) { OldPanel = oldPanel; }
        public DockPanel OldPanel { get; }
    }

    /// <summary>The client area of a dock panel, where its controls go.</summary>
    public class ControlContainer : Panel { public ControlContainer() { Dock = DockStyle.Fill; } }
    public class AutoHideContainer : Panel { }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; }
        public bool FloatOnDblClick { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowDockAsTabbedDocument { get; set; } = true;
        public bool ResizeDirection { get; set; }
    }

    public class CustomHeaderButton
    {
        public CustomHeaderButton() { }
        public CustomHeaderButton(string caption) { Caption = caption; }
        public string Caption { get; set; }
        public string ToolTip { get; set; }
        public bool UseCaption { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool Checked { get; set; }
        public object Tag { get; set; }
        public DevExpress.XtraBars.Docking2010.ButtonStyle Style { get; set; }
        public DevExpress.XtraBars.Docking2010.ButtonImageOptions ImageOptions { get; } = new DevExpress.XtraBars.Docking2010.ButtonImageOptions();
    }

    public class CustomHeaderButtonCollection : List<CustomHeaderButton> { public void AddRange(CustomHeaderButton[] items) => base.AddRange(items); }

    /// <summary>A panel docked to one edge of the form, with a caption bar (close button and custom buttons) above its controls.</summary>
    [ToolboxItem(false)]
    public class DockPanel : Panel
    {
        readonly Panel caption = new Panel { Dock = DockStyle.Top, Height = 22, BackColor = SystemColors.ActiveCaption };
        readonly Label captionText = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SystemColors.ActiveCaptionText };
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, WrapContents = false };
        DockingStyle dock = DockingStyle.Left;
        DockVisibility visibility;
        string tabText;

        public DockPanel()
        {
            ControlContainer = new ControlContainer();
            base.Controls.Add(ControlContainer);
            caption.Controls.Add(captionText);
            caption.Controls.Add(buttons);
            base.Controls.Add(caption);
            var close = new Button { Text = "×", Width = 22, Height = 20, FlatStyle = FlatStyle.Flat };
            close.Click += (s, e) => Close();
            buttons.Controls.Add(close);
            Size = new Size(200, 200);
            Enter += (s, e) => { if (Manager != null) Manager.ActivePanel = this; };
        }
        public DockPanel(DockManager manager) : this() { Manager = manager; }

        public ControlContainer ControlContainer { get; }
        public DockManager Manager { get; set; }
        public Guid ID { get; set; } = Guid.NewGuid();
        public override string Text { get => base.Text; set { base.Text = value; captionText.Text = value; } }
        public string TabText { get => tabText ?? Text; set => tabText = value; }
        public string Hint { get; set; }
        public bool TabsScroll { get; set; }
        public bool Tabbed { get; set; }
        public bool Locked { get; set; }
        public bool DockedAsTabbedDocument { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int Index { get; set; }
        public double SavedSizeFactor { get; set; }
        public bool FloatVertical { get; set; }
        public Form FloatForm => Parent as Form;
        public DockManager DockManager => Manager;
        public int SavedIndex { get; set; }
        public DockPanel SavedParent { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public CustomHeaderButtonCollection CustomHeaderButtons { get; } = new CustomHeaderButtonCollection();
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DockPanel ParentPanel => Parent?.Parent as DockPanel;
        public DockPanel RootPanel => ParentPanel?.RootPanel ?? this;
        public List<DockPanel> ChildPanels => ControlContainer.Controls.OfType<DockPanel>().ToList();
        public int Count => ChildPanels.Count;
        public DockPanel this[int index] => ChildPanels[index];
        public DockPanel ActiveChild { get; set; }
        public int ActiveChildIndex { get => ActiveChild == null ? -1 : ChildPanels.IndexOf(ActiveChild); set => ActiveChild = value >= 0 && value < Count ? this[value] : null; }
        public bool IsTab => ParentPanel != null && ParentPanel.Tabbed;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event DockPanelEventHandler ClosedPanel;
        public event DevExpress.XtraBars.Docking2010.ButtonEventHandler CustomButtonClick;
        public event DevExpress.XtraBars.Docking2010.ButtonEventHandler CustomButtonChecked;
        public event DevExpress.XtraBars.Docking2010.ButtonEventHandler CustomButtonUnchecked;

        public new DockingStyle Dock
        {
            get => dock;
            set
            {
                dock = value;
                base.Dock = value == DockingStyle.Left ? DockStyle.Left : value == DockingStyle.Right ? DockStyle.Right : value == DockingStyle.Top ? DockStyle.Top
                    : value == DockingStyle.Bottom ? DockStyle.Bottom : value == DockingStyle.Fill ? DockStyle.Fill : DockStyle.None;
            }
        }

        public DockVisibility Visibility
        {
            get => visibility;
            set { visibility = value; Visible = value != DockVisibility.Hidden; Manager?.OnVisibilityChanged(this); }
        }

        public void UpdateVisibility() { }
        public new void Show() { Visibility = DockVisibility.Visible; BringToFront(); }
        public new void Hide() => Visibility = DockVisibility.Hidden;
        public void HideImmediately() => Hide();
        public void ShowSliding() => Show();

        /// <summary>Closes the panel unless a ClosingPanel handler cancels.</summary>
        public void Close()
        {
            var e = new DockPanelCancelEventArgs(this);
            ClosingPanel?.Invoke(this, e);
            Manager?.RaiseClosing(e);
            if (e.Cancel) return;
            Visibility = DockVisibility.Hidden;
            ClosedPanel?.Invoke(this, e);
            Manager?.RaiseClosed(e);
        }

        /// <summary>Adds a child panel inside this one.</summary>
        public DockPanel AddPanel()
        {
            var p = new DockPanel(Manager) { Dock = DockingStyle.Fill };
            ControlContainer.Controls.Add(p);
            Manager?.Panels.Add(p);
            return p;
        }

        public void DockTo(DockingStyle style) { Dock = style; if (Manager?.Form != null && Parent != Manager.Form) Manager.Form.Controls.Add(this); }
        public void DockTo(DockPanel panel) { Dock = DockingStyle.Fill; panel.ControlContainer.Controls.Add(this); }
        public void DockTo(DockPanel panel, int index) => DockTo(panel);
        /// <summary>Docks this panel as a tab of the given panel at the given tab position; the stand-in puts it into that panel.</summary>
        public void DockAsTab(DockPanel panel, int index) => DockTo(panel, index);
        public void DockTo(DockingStyle style, int index) => DockTo(style);
        public void DockAsTabbedDocument() => DockTo(DockingStyle.Fill);
        public void MakeFloat() => MakeFloat(FloatLocation);
        public void MakeFloat(Point location)
        {
            var f = new Form { Text = Text, StartPosition = FormStartPosition.Manual, Location = location, Size = FloatSize.IsEmpty ? Size : FloatSize, FormBorderStyle = FormBorderStyle.SizableToolWindow, Owner = Manager?.Form?.FindForm() };
            Dock = DockingStyle.Fill;
            f.Controls.Add(this);
            f.Show();
        }
        public void Restore() => DockTo(SavedDock == DockingStyle.Float ? DockingStyle.Left : SavedDock);

        internal void RaiseCustomButtonClick(CustomHeaderButton b) => CustomButtonClick?.Invoke(this, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(b));

        internal void RefreshButtons()
        {
            foreach (var b in buttons.Controls.OfType<Button>().Where(b => b.Tag is CustomHeaderButton).ToList()) { buttons.Controls.Remove(b); b.Dispose(); }
            foreach (var h in CustomHeaderButtons.Where(h => h.Visible))
            {
                var btn = new Button { Text = h.UseCaption ? h.Caption : "•", Tag = h, AutoSize = true, Height = 20, FlatStyle = FlatStyle.Flat };
                btn.Click += (s, e) => RaiseCustomButtonClick(h);
                buttons.Controls.Add(btn);
            }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); RefreshButtons(); }
    }

    /// <summary>The panels with no parent; AddRange (designer) registers panels not yet known.</summary>
    public class RootPanelCollection : IEnumerable<DockPanel>
    {
        readonly DockManager manager;
        internal RootPanelCollection(DockManager manager) { this.manager = manager; }
        public void AddRange(DockPanel[] panels) { foreach (var p in panels) if (!manager.Panels.Contains(p)) manager.Panels.Add(p); }
        public IEnumerator<DockPanel> GetEnumerator() => manager.Panels.Where(p => p.ParentPanel == null).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DockPanelCollection : List<DockPanel>
    {
        public DockPanel this[string name] => this.FirstOrDefault(p => p.Name == name);
        public DockPanel this[Guid id] => this.FirstOrDefault(p => p.ID == id);
    }

    public class DockingOptions
    {
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; }
        public bool HideImmediatelyOnAutoHide { get; set; }
        public bool FloatOnDblClick { get; set; } = true;
        public bool AllowDockToCenter { get; set; }
        public bool CloseActiveTabOnly { get; set; }
        public bool ShowCaptionImage { get; set; }
        public bool CursorFloatCanceled { get; set; }
        public bool ShowCaptionOnMouseHover { get; set; }
        public Helpers.HidePanelsImmediatelyMode HidePanelsImmediately { get; set; }
    }

    /// <summary>Creates dock panels on its form and raises their events.</summary>
    /// <summary>The manager's hidden panels; panels added here are hidden.</summary>
    public class HiddenPanelCollection : IEnumerable<DockPanel>
    {
        readonly DockManager manager;
        public HiddenPanelCollection(DockManager manager) { this.manager = manager; }
        public void AddRange(DockPanel[] panels) { foreach (var p in panels) p.Visibility = DockVisibility.Hidden; }
        public IEnumerator<DockPanel> GetEnumerator() => manager.Panels.Where(p => p.Visibility == DockVisibility.Hidden).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DockManager : Component, ISupportInitialize
    {
        ContainerControl form;
        DockPanel active;
        int updates;

        public DockManager() { LayoutManager = CreateLayoutManager(); }
        public DockManager(ContainerControl form) : this() { Form = form; }
        public DockManager(IContainer container) : this() { container?.Add(this); }

        public ContainerControl Form { get => form; set => form = value; }
        public DockPanelCollection Panels { get; } = new DockPanelCollection();
        public RootPanelCollection RootPanels => new RootPanelCollection(this);
        public HiddenPanelCollection HiddenPanels => new HiddenPanelCollection(this);
        public StringCollectionEx TopZIndexControls { get; } = new StringCollectionEx();
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        public object Images { get; set; }
        public DockLayoutManager LayoutManager { get; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public bool IsInitializing => updates > 0;
        public bool IsInitialized => updates == 0;
        public bool ValidateFloatFormChildrenOnDeactivate { get; set; }
        public int AutoHideSpeed { get; set; } = 1;
        public DockManagerSerializationOptions SerializationOptions { get; } = new DockManagerSerializationOptions();
        public List<AutoHideContainer> AutoHideContainers { get; } = new List<AutoHideContainer>();
        public DockPanel ActivePanel
        {
            get => active;
            set
            {
                if (active == value) return;
                var old = active; active = value;
                ActivePanelChanged?.Invoke(this, new ActivePanelChangedEventArgs(value, old));
            }
        }
        public event ActivePanelChangedEventHandler ActivePanelChanged;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event DockPanelEventHandler ClosedPanel;
        public event DockPanelEventHandler Expanded;
        public event DockPanelEventHandler Collapsed;
        public event DockPanelEventHandler VisibilityChanged;
        public event DockPanelEventHandler RegisterDockPanel;
        public event DockPanelCancelEventHandler StartDocking;
        public event EndDockingEventHandler EndDocking;
        public event EventHandler Load;

        protected virtual DockLayoutManager CreateLayoutManager() => new DockLayoutManager(this);

        public void BeginInit() => updates++;
        public void EndInit() { if (updates > 0) updates--; if (updates == 0) Load?.Invoke(this, EventArgs.Empty); }
        public void BeginUpdate() => updates++;
        public void EndUpdate() { if (updates > 0) updates--; }
        public void ForceInitialize() { }

        /// <summary>Makes a panel docked on the given side of the form.</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var p = new DockPanel(this);
            AddPanel(p, dock);
            return p;
        }
        public DockPanel AddPanel(DockingStyle dock, Point floatLocation) { var p = AddPanel(dock); p.FloatLocation = floatLocation; return p; }
        public DockPanel AddPanel(Point floatLocation) => AddPanel(DockingStyle.Float, floatLocation);
        internal void AddPanel(DockPanel p, DockingStyle dock)
        {
            p.Manager = this;
            if (!Panels.Contains(p)) Panels.Add(p);
            if (dock == DockingStyle.Float) p.MakeFloat(p.FloatLocation);
            else
            {
                p.Dock = dock;
                form?.Controls.Add(p);
                p.BringToFront();
            }
            RegisterDockPanel?.Invoke(this, new DockPanelEventArgs(p));
        }
        public void RemovePanel(DockPanel panel)
        {
            Panels.Remove(panel);
            if (ActivePanel == panel) ActivePanel = null;
            panel.Parent?.Controls.Remove(panel);
            panel.Dispose();
        }
        public void Clear() { foreach (var p in Panels.ToList()) RemovePanel(p); }

        internal void RaiseClosing(DockPanelCancelEventArgs e) => ClosingPanel?.Invoke(this, e);
        internal void RaiseClosed(DockPanelEventArgs e) => ClosedPanel?.Invoke(this, e);
        internal void OnVisibilityChanged(DockPanel p) => VisibilityChanged?.Invoke(this, new DockPanelEventArgs(p));

        /// <summary>Saves each named panel's dock side, size, visibility and caption as XML.</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var doc = new XElement("DockLayout", Panels.Select(p => new XElement("Panel", new XAttribute("ID", p.ID), new XAttribute("Name", p.Name ?? ""),
                new XAttribute("Dock", p.Dock), new XAttribute("Width", p.Width), new XAttribute("Height", p.Height), new XAttribute("Visibility", p.Visibility), new XAttribute("Text", p.Text ?? ""))));
            doc.Save(stream);
        }
        public void RestoreLayoutFromStream(Stream stream)
        {
            StartDocking?.Invoke(this, new DockPanelCancelEventArgs(null));
            foreach (var x in XElement.Load(stream).Elements("Panel"))
            {
                var p = Panels[Guid.Parse((string)x.Attribute("ID"))] ?? Panels[(string)x.Attribute("Name")];
                if (p == null) continue;
                p.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), (string)x.Attribute("Dock"));
                p.Size = new Size((int)x.Attribute("Width"), (int)x.Attribute("Height"));
                p.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), (string)x.Attribute("Visibility"));
            }
            EndDocking?.Invoke(this, new EndDockingEventArgs(null, false));
        }
        public void SaveLayoutToXml(string path) { using (var f = File.Create(path)) SaveLayoutToStream(f); }
        public void RestoreLayoutFromXml(string path) { using (var f = File.OpenRead(path)) RestoreLayoutFromStream(f); }
    }

    public class DockManagerSerializationOptions { public bool RestoreDockPanelsText { get; set; } = true; }

    public class StringCollectionEx : StringCollection { }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    public enum HidePanelsImmediatelyMode { Default, Always, Never }

    public class DockLayoutManager
    {
        public DockLayoutManager(DockManager dockManager) { DockManager = dockManager; }
        public DockManager DockManager { get; }
        protected virtual CaptionMouseHoverHelper CreateCaptionMouseHoverHelper() => new CaptionMouseHoverHelper(this);
    }

    public class CaptionMouseHoverHelper
    {
        public CaptionMouseHoverHelper(DockLayoutManager layoutManager) { LayoutManager = layoutManager; }
        public DockLayoutManager LayoutManager { get; }
        public virtual bool CanShowCaption(DockPanel panel) => true;
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { Default, PushButton, CheckButton, Separator }

    public class ButtonImageOptions : DevExpress.XtraBars.BarItemImageOptions
    {
        public SvgImageColorizationMode SvgImageColorizationMode { get; set; }
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);
    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(object button) { Button = button; }
        public object Button { get; }
    }

    /// <summary>Shows its view's documents in the MDI parent (or container).</summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        Views.BaseView view;
        public DocumentManager() { }
        public DocumentManager(IContainer container) : this() { container?.Add(this); }
        public Form MdiParent { get; set; }
        public ContainerControl ContainerControl { get; set; }
        public Control ClientControl { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public object Images { get; set; }
        public List<Views.BaseView> ViewCollection { get; } = new List<Views.BaseView>();
        public Views.BaseView View { get => view; set { view = value; if (value != null) { value.Manager = this; if (!ViewCollection.Contains(value)) ViewCollection.Add(value); } } }
        public void BeginInit() { }
        public void EndInit() { foreach (var v in ViewCollection) v.Manager = this; }
        internal Control Host => (Control)ContainerControl ?? ClientControl ?? MdiParent;
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseDocument : Component
    {
        public string Caption { get; set; }
        public Control Control { get; internal set; }
        public Form Form => Control as Form;
        public object Tag { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        internal TabPage tab;
    }

    public class DocumentCollection : List<BaseDocument>
    {
        public bool TryGetValue(Control control, out BaseDocument document) { document = this.FirstOrDefault(d => d.Control == control); return document != null; }
    }

    /// <summary>Shows documents as pages of a tab control placed in the manager's host.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        TabControl tabs;
        public BaseView() { }
        public BaseView(IContainer container) : this() { container?.Add(this); }
        public DocumentManager Manager { get; internal set; }
        public DocumentCollection Documents { get; } = new DocumentCollection();
        public BaseDocument ActiveDocument => Documents.FirstOrDefault(d => d.tab != null && d.tab == tabs?.SelectedTab);
        public event DocumentEventHandler DocumentActivated;
        public event DocumentEventHandler DocumentClosed;
        public event DocumentCancelEventHandler DocumentClosing;
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        public BaseDocument AddDocument(Control control) => AddDocument(control, control.Text);
        public BaseDocument AddDocument(Control control, string caption)
        {
            var host = Manager?.Host;
            if (tabs == null && host != null)
            {
                tabs = new TabControl { Dock = DockStyle.Fill };
                tabs.SelectedIndexChanged += (s, e) => { var d = ActiveDocument; if (d != null) DocumentActivated?.Invoke(this, new DocumentEventArgs(d)); };
                host.Controls.Add(tabs);
                tabs.BringToFront();
            }
            var doc = CreateDocument();
            doc.Control = control; doc.Caption = caption;
            if (control is Form f) { f.TopLevel = false; f.FormBorderStyle = FormBorderStyle.None; f.Visible = true; }
            control.Dock = DockStyle.Fill;
            if (tabs != null)
            {
                doc.tab = new TabPage(caption ?? "");
                doc.tab.Controls.Add(control);
                tabs.TabPages.Add(doc.tab);
                tabs.SelectedTab = doc.tab;
            }
            Documents.Add(doc);
            return doc;
        }
        public void Controller_Close(BaseDocument doc) => Close(doc);
        public void Close(BaseDocument doc)
        {
            var e = new DocumentCancelEventArgs(doc);
            DocumentClosing?.Invoke(this, e);
            if (e.Cancel) return;
            Documents.Remove(doc);
            if (doc.tab != null) { tabs.TabPages.Remove(doc.tab); doc.tab.Dispose(); }
            DocumentClosed?.Invoke(this, new DocumentEventArgs(doc));
        }
        public BaseViewController Controller => controller ?? (controller = new BaseViewController(this));
        protected virtual BaseDocument CreateDocument() => new BaseDocument();
        BaseViewController controller;
        /// <summary>Saves the open documents' captions in their order.</summary>
        public void SaveLayoutToStream(Stream stream) => new XElement("Documents", Documents.Select(d => new XElement("Document", d.Caption ?? ""))).Save(stream);
        public void RestoreLayoutFromStream(Stream stream) { XElement.Load(stream); }
        public void ActivateDocument(Control control) { var d = Documents.FirstOrDefault(x => x.Control == control); if (d?.tab != null) tabs.SelectedTab = d.tab; }
    }

    /// <summary>Docks panels into the view as documents and closes documents.</summary>
    public class BaseViewController
    {
        readonly BaseView view;
        internal BaseViewController(BaseView view) { this.view = view; }
        public BaseView View => view;
        public bool Dock(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            // As a document the panel lives in a borderless form (its FloatForm), shown as a tab page.
            panel.DockedAsTabbedDocument = true;
            panel.Parent?.Controls.Remove(panel);
            var host = new Form { Text = panel.TabText, FormBorderStyle = FormBorderStyle.None };
            panel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            host.Controls.Add(panel);
            view.AddDocument(host, panel.TabText);
            return true;
        }
        public bool Close(BaseDocument document) { view.Close(document); return !view.Documents.Contains(document); }
        public void Activate(BaseDocument document) { if (document?.Control != null) view.ActivateDocument(document.Control); }
    }

    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
    public class DocumentEventArgs : EventArgs { public DocumentEventArgs(BaseDocument d) { Document = d; } public BaseDocument Document { get; } }
    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);
    public class DocumentCancelEventArgs : DocumentEventArgs { public DocumentCancelEventArgs(BaseDocument d) : base(d) { } public bool Cancel { get; set; } }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class DocumentProperties
    {
        public bool AllowClose { get; set; } = true;
        public bool AllowFloat { get; set; } = true;
        public bool AllowPin { get; set; }
        public bool ShowPinButton { get; set; }
        public bool AllowTabReordering { get; set; } = true;
        public int MaxTabWidth { get; set; }
    }

    public class TabbedView : BaseView
    {
        public TabbedView() { }
        public TabbedView(IContainer container) : base(container) { }
        public DefaultBoolean EnableFreeLayoutMode { get; set; }
        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();
        protected override BaseDocument CreateDocument() => new Document();
    }

    /// <summary>A document of the tabbed view; a pinned one stays open when others are closed.</summary>
    public class Document : BaseDocument
    {
        public bool Pinned { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.WindowsUI
{
    /// <summary>The touch-style view (its document flyouts are not reproduced: documents show as in the tabbed view).</summary>
    public class WindowsUIView : BaseView
    {
        public WindowsUIView() { }
        public WindowsUIView(IContainer container) : base(container) { }
    }
}
