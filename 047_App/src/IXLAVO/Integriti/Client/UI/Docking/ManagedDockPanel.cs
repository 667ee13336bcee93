/*
 * Wraps one dock panel, obtained from the client metadata holder, with shared behaviour for
 * derived panels. CreatePanel creates the panel, gives it a stable identifier and adds a
 * fill-docked host control that subclasses put their content into. It also wires the panel's
 * closing and closed events to overridable hooks. Panels whose type enables HasDefaultPanel get a
 * header button that marks one panel as the default. A deferred callback on the UI thread clears
 * that flag on the other panels it finds by type. Locked panels hide their close and auto-hide
 * buttons and cancel closing. The XmlIgnore attributes keep runtime UI objects out of XML
 * serialization, leaving the settable flags and PanelId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views;
using IXLAVO.Util;
using IXLAVO.Logging;
using System.Linq;
using IXLAVO.Integriti.Client;
using App.Schematics;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public abstract class ManagedDockPanel
    {
        private bool m_isDefaultPanel = false;

        public ManagedDockPanel()
        {
            // An empty identifier means none has been assigned, so CreatePanel generates one. A
            // value set before CreatePanel, for example by deserialization, is kept and reused as
            // the panel's ID.
            PanelId = Guid.Empty;
        }
        [XmlIgnore]
        public DockPanel Panel { get; private set; }
        [XmlIgnore]
        public BaseDocument Document { get; private set; }
        [XmlIgnore]
        public DeferredControlHost ParentControl { get; private set; }

        public event EventHandler Closed;

        [XmlIgnore]
        public virtual bool HasDefaultPanel => false;
        public bool IsDefaultPanel
        {
            get => m_isDefaultPanel;
            // Each assignment calls OnIsDefaultPanelChanged, even when the value does not change.
            // Before CreatePanel, Panel is null and that call does nothing.
            set
            {
                m_isDefaultPanel = value;
                OnIsDefaultPanelChanged();
            }
        }
        public bool IsLayoutPanel { get; set; } = false;
        public bool Locked { get; set; } = false;

        public virtual long AlertCount { get { return 0; } }
        protected void RaiseClosed() { Closed?.Invoke(this, new EventArgs()); }
        [XmlIgnore]
        public object Tag { get; set; }

        public virtual void CreatePanel()
        {
            // Every later member that touches Panel depends on this call, so the other methods
            // assume CreatePanel has run.
            Panel = ClientMetadataHolder.Instance.AddDockPanel();

            if (this.PanelId == Guid.Empty)
            {
                this.PanelId = Guid.NewGuid();
            }
            Panel.ID = this.PanelId;

            Panel.Options.ShowAutoHideButton = !Locked;
            Panel.Options.ShowCloseButton = !Locked;
            Panel.ClosingPanel += this.Panel_ClosingPanel;
            Panel.ClosedPanel += this.Panel_ClosedPanel;

            ParentControl = new DeferredControlHost();
            ParentControl.Dock = DockStyle.Fill;
            Panel.Controls.Add(ParentControl);
            // Tag points back to this wrapper, so code that only holds the DevExpress panel can
            // reach it.
            Panel.Tag = this;

            SetPanelImage();

            // Runs after the panel and PanelId exist, because the default-panel logic compares
            // PanelId and posts work to Panel.
            ConfigureDefaultPanel();
        }

        DevExpress.XtraBars.Docking.CustomHeaderButton m_btnMakeDefault = new CustomHeaderButton();
        private void ConfigureDefaultPanel()
        {
            if(!HasDefaultPanel) { return; }

            m_btnMakeDefault.Style = DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton;
            m_btnMakeDefault.UseCaption = false;

            m_btnMakeDefault.ImageOptions.SvgImageSize = new Size(16, 16);
            m_btnMakeDefault.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;

            Panel.CustomButtonClick += Panel_CustomButtonClick;
            Panel.CustomHeaderButtons.Add(m_btnMakeDefault);
            // Layout panels and panels already marked as default skip the search. Otherwise the
            // first panel of this type created when no other panel is default becomes the default.
            if(!IsLayoutPanel && !IsDefaultPanel)
            {
                if(!DockManagerExtensions.EnumeratePanels(ClientMetadataHolder.Instance.Manager, this.GetType(), dp => dp.IsDefaultPanel).Any())
                {
                    // if no default form is set, set the first one of this type as the default
                    IsDefaultPanel = true;
                }
            }
            // Called here because a flag set earlier, while Panel was still null, could not yet
            // update the button image and tooltip.
            OnIsDefaultPanelChanged();
        }

        private void Panel_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            if (e.Button != m_btnMakeDefault) { return; }

            // Toggles the field directly, then applies the same refresh the setter would run.
            m_isDefaultPanel = !m_isDefaultPanel;
            OnIsDefaultPanelChanged();
        }

        private void OnIsDefaultPanelChanged()
        {
            // Posted to the UI thread, so the button and the other panels update after the current
            // event finishes. Without a panel, nothing is queued.
            Panel?.BeginInvoke(new MethodInvoker(() =>
            {
                m_btnMakeDefault.ImageOptions.SvgImage = m_isDefaultPanel ? ImageResources.DBEdit_DefaultWindowEnabled : ImageResources.DBEdit_DefaultWindowDisabled;
                if (m_isDefaultPanel)
                {
                    m_btnMakeDefault.ToolTip = IXLAVO.Util.TS.Translate("Default Window: Newly opened windows of this type will open here\r\nClick to make this window a standard window.");
                }
                else
                {
                    m_btnMakeDefault.ToolTip = IXLAVO.Util.TS.Translate("Standard Window\r\nClick to make this window the default window: Newly opened windows of this type will open here.");
                }

                if (m_isDefaultPanel)
                {
                    // clear all other panels of the same base type, setting us as the new default
                    foreach (var otherDefault in DockManagerExtensions.EnumeratePanels(ClientMetadataHolder.Instance.Manager, this.GetType(), dp => dp.IsDefaultPanel && dp.PanelId != this.PanelId))
                    {
                        otherDefault.IsDefaultPanel = false;
                    }
                }
            }));
        }
        public virtual void ConfigureDocument()
        {
            // Only a floating panel has a matching document in the view port. For a docked panel,
            // Document keeps its earlier value.
            if (this.Panel.FloatForm != null &&
                ClientMetadataHolder.Instance.ViewPort.Documents.TryGetValue(this.Panel.FloatForm, out var doc))
            {
                Document = doc;
            }
            SetDocumentImage();
        }
        public Guid PanelId { get; set; }
        private void Panel_ClosingPanel(object sender, DockPanelCancelEventArgs e)
        {
            try
            {
                // Cancelling the event keeps a locked panel open, whether it is closed through the
                // UI or through Close.
                if (this.Locked)
                {
                    e.Cancel = true;
                    return;
                }

                OnPanelClosing();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Exception in OnPanelClosing");
            }
        }
        private void Panel_ClosedPanel(object sender, DockPanelEventArgs e)
        {
            try
            {
                OnPanelClosed();
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Exception in OnPanelClosed");
            }
        }
        public virtual void ShowPanel()
        {
            if (Panel == null) { return; }
            
            // A floating panel is brought forward by activating its document. The deferred step
            // then reactivates any topmost open form so that it stays in front.
            if (Panel.FloatForm != null)
            {
                ClientMetadataHolder.Instance.ViewPort.ActivateDocument(Panel.FloatForm);
                Panel.BeginInvoke(new MethodInvoker(() =>
                {
                    var topForm = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.TopMost);
                    topForm?.Activate();
                }));
                return;
            }
            // Auto-hidden panels keep their auto-hide state. Any other root panel is made fully
            // visible.
            if (Panel.RootPanel.Visibility != DockVisibility.AutoHide)
            {
                Panel.RootPanel.Visibility = DockVisibility.Visible;
            }
            if (Panel.DockManager != null)
            {
                Panel.DockManager.ActivePanel = Panel;
            }
            // Inside a tab container, the panel becomes the selected tab, but only when the
            // container already has an active child.
            if (Panel.ParentPanel != null && Panel.ParentPanel.ActiveChild != null)
            {
                Panel.ParentPanel.ActiveChild = Panel;
            }

        }
        protected void UpdatePanelTextAndHeader(string panelText, string headerText = null)
        {
            Panel.Text = panelText;
            // The tab falls back to the full text when no header is given. Example: text "Loading
            // Items" with header "Items" shows "Items" on the tab.
            Panel.TabText = !string.IsNullOrWhiteSpace(headerText) ? headerText : panelText;
            // The ribbon caption follows the tab text only while this panel is the active one.
            if (this.Panel.Equals(ClientMetadataHolder.Instance.Manager.ActivePanel))
            {
                ClientMetadataHolder.Instance.Ribbon.ApplicationDocumentCaption = Panel.TabText;
            }
        }
        /// <summary>
        /// May return an SvgImage or an Image. Any other type, or null, leaves the panel and
        /// document images unchanged.
        /// </summary>
        protected abstract object Icon { get; }
        protected void SetPanelImage()
        {
            if (Panel == null || Icon == null) { return; }
            Panel.ImageOptions.SvgImageSize = new Size(16, 16);
            Panel.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            if (Icon is SvgImage svg)
            {
                Panel.ImageOptions.SvgImage = svg;
            }
            else if (Icon is Image bmp)
            {
                Panel.ImageOptions.Image = bmp;
            }
        }
        protected void SetDocumentImage()
        {
            if (Document == null || Icon == null) { return; }
            Document.ImageOptions.SvgImageSize = new Size(16, 16);
            Document.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.Full;
            if (Icon is SvgImage svg)
            {
                Document.ImageOptions.SvgImage = svg;
            }
            else if (Icon is Image bmp)
            {
                Document.ImageOptions.Image = bmp;
            }
        }
        public virtual void RefreshVisibility() { }
        public virtual void UpdateVisibility(bool bIsVisible) { }
        public virtual void UpdateActiveDisplayTheme() { }

        public void Close()
        {
            Panel.Close();
        }
        protected virtual void OnPanelClosing()
        {
        }
        protected virtual void OnPanelClosed()
        {
        }
        protected void DisposePanel()
        {
            // Panel is nulled after disposal so that null checks, such as those in SetPanelImage
            // and ShowPanel, skip the disposed panel.
            Panel.Dispose();
            Panel = null;
        }
    }
}
