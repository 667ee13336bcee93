/*
 * Ties a DevExpress DockManager, tabbed view, main form and ribbon together so that docking,
 * activation, collapse/expand and window-state changes keep panel visibility and the ribbon
 * caption in step. Attach must run first: it stores the four objects, subscribes the handlers,
 * shares one 16x16 image list, fills the panel type array and builds the named filtered entity
 * lists. A docked panel's Tag may hold a ManagedDockPanel, and handlers look it up there to honour
 * its Locked flag and to forward visibility changes. Closing walks panels depth-first, closing
 * children before their parent, and ResetLayout closes everything before restoring layout and
 * hiding panels inside one batched update.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class DockPanelFactory : ClientControlHandlerBase
    {
        private DockManager dockManager;
        private TabbedView tabbedView;
        private Form mainForm;
        private RibbonControl ribbon;
        private Dictionary<string, FilteredEntityList> filteredEntityLists;
        private Type[] knownTypes;
        private bool isBusy;

        public DockManager Manager { get { return dockManager; } private set { dockManager = value; } }
        public TabbedView ViewPort { get { return tabbedView; } private set { tabbedView = value; } }
        public Form MainForm { get { return mainForm; } private set { mainForm = value; } }
        public RibbonControl Ribbon { get { return ribbon; } private set { ribbon = value; } }

        public Dictionary<string, FilteredEntityList> MapFilteredEntityLists { get { return filteredEntityLists; } private set { filteredEntityLists = value; } }

        /// <summary>
        /// MainForm and Ribbon are stored before any handler is subscribed because the handlers
        /// read them. Calling Attach a second time subscribes every handler again, so each event
        /// would then run its handler twice.
        /// </summary>
        protected void Attach(DockManager dockManagerArg, TabbedView tabbedViewArg, Form mainFormArg, RibbonControl ribbonArg)
        {
            MainForm = mainFormArg;
            Ribbon = ribbonArg;

            Manager = dockManagerArg;
            Manager.RegisterDockPanel += OnRegisterDockPanel;
            Manager.ActivePanelChanged += OnActivePanelChanged;
            Manager.StartDocking += OnStartDocking;
            Manager.EndDocking += OnEndDocking;
            Manager.Collapsed += OnPanelCollapsed;
            Manager.Expanded += OnPanelExpanded;
            Manager.Load += OnManagerLoad;

            MainForm.Resize += OnMainFormResize;

            ViewPort = tabbedViewArg;

            Manager.Images = EntityInfo.Registry.Images16x16;
            ViewPort.Manager.Images = EntityInfo.Registry.Images16x16;

            // The array is rebuilt on each Attach and lists the dock panel classes by type.
            knownTypes = new[]
            {
                typeof(ActionDockPanel),
                typeof(AlertViewDockPanel),
                typeof(AuditInvestigationDockPanel),
                typeof(CCTVDockPanel),
                typeof(ChallengeRepsonseDockPanel),
                typeof(EntityListDockPanel),
                typeof(FilteredAlertViewDockPanel),
                typeof(FilteredEntityListDockPanel),
                typeof(FilteredFinalizedAlertsDockPanel),
                typeof(FilteredGuardTourDockPanel),
                typeof(FilteredReviewDockPanel),
                typeof(FilterStackDockPanel),
                typeof(FinalizedAlertsDockPanel),
                typeof(GuardTourDockPanel),
                typeof(IntercomDockPanel),
                typeof(LiftViewDockPanel),
                typeof(ListDockPanel),
                typeof(ManagedDockPanel),
                typeof(ModuleDashboardDockPanel),
                typeof(MusterViewDockPanel),
                typeof(NavigationDockPanel),
                typeof(PerformanceMonitoringHistoryDockPanel),
                typeof(ReviewDockPanel),
                typeof(SchematicsMapDockPanel),
                typeof(SurroundingCamerasDockPanel),
                typeof(SystemChangesDockPanel),
                typeof(SystemWarningDockPanel),
                typeof(TaskProgressDockPanel),
                typeof(VisitorManagementDockPanel),
                typeof(WebBrowserDockPanel)
            };

            // Runs last and always creates a new dictionary, so any map from an earlier Attach is
            // replaced rather than added to.
            InitializeFilteredLists();
        }

        private void InitializeFilteredLists()
        {
            // Dictionary.Add throws on a duplicate key; the four keys below are distinct, and the
            // map is new on every call, so repeated calls do not collide.
            MapFilteredEntityLists = new Dictionary<string, FilteredEntityList>();

            // Each entry pairs an entity type with an ORM filter, a translated caption, an icon
            // and a boolean flag, keyed by a fixed string.
            MapFilteredEntityLists.Add("ConnectedCameras", new FilteredEntityList(typeof(IXLAVO.Integriti.DbObjects.CCTVCamera), IXLAVO.ORM.Filter.Equal("Disabled", false), TS.Translate("CCTV Cameras"), ImageResources.DBEdit_IntegratedDevice_CCTVCamera, true));
            MapFilteredEntityLists.Add("ConnectedIntercomPoints", new FilteredEntityList(typeof(IXLAVO.Integriti.DbObjects.IntercomPointDevice), IXLAVO.ORM.Filter.Equal("Disabled", false), TS.Translate("Intercom Points"), ImageResources.DBEdit_IntegratedDevice_IntercomPoint, true));
            // Unlike the single-field filters, this one uses a raw SQL subquery and keeps only
            // inputs whose ID appears in RefInputArea.
            MapFilteredEntityLists.Add("ProgrammedInputs", new FilteredEntityList(typeof(IXLAVO.Integriti.DbObjects.Input), IXLAVO.ORM.Filter.RawSQL("(Entity.ID in (Select Input_ID FROM RefInputArea))"), TS.Translate("Programmed Inputs"), ImageResources.DBEdit_Input, true));
            MapFilteredEntityLists.Add("Ghosts", new FilteredEntityList(typeof(IXLAVO.Integriti.DbObjects.Entity), IXLAVO.ORM.Filter.Equal("IsPremonition", true), TS.Translate("Blank Entities"), ImageResources.DBEdit_BlankEntity, false));
        }

        /// <summary>
        /// A panel that registers with child panels, such as a tab container, has its text cleared.
        /// Every registered panel gets OnPanelClosed, so closing a container also closes what it
        /// holds.
        /// </summary>
        private void OnRegisterDockPanel(object sender, DockPanelEventArgs e)
        {
            if (e.Panel.Count > 0)
            {
                e.Panel.Text = "";
            }

            e.Panel.ClosedPanel += OnPanelClosed;
        }

        /// <summary>
        /// The caption is updated first, then every managed panel refreshes, and the newly active
        /// panel's explicit visible state is applied last.
        /// </summary>
        private void OnActivePanelChanged(object sender, ActivePanelChangedEventArgs e)
        {
            UpdateRibbonCaption();
            RefreshPanelVisibility();
            UpdatePanelVisibility(e.Panel, true);
        }

        /// <summary>
        /// The caption comes from the active panel's own tab text. If that is empty, as with a
        /// container cleared at registration, it falls back to the active child. For example, an
        /// empty container whose active child is titled "Alarms" gives the caption "Alarms" and
        /// page headers True.
        /// </summary>
        private void UpdateRibbonCaption()
        {

            // The finally block also runs on the early return, so with no active panel the header
            // flag is recomputed from whatever caption is already set.
            try
            {
                if (Manager.ActivePanel == null)
                {
                    return;
                }

                Ribbon.ApplicationDocumentCaption = Manager.ActivePanel?.TabText;

                if (string.IsNullOrEmpty(this.Ribbon.ApplicationDocumentCaption))
                {
                    Ribbon.ApplicationDocumentCaption = Manager.ActivePanel?.ActiveChild?.TabText;
                }

            }
            finally
            {
                this.Ribbon.ShowPageHeadersInFormCaption = string.IsNullOrEmpty(this.Ribbon.ApplicationDocumentCaption) ? DefaultBoolean.False : DefaultBoolean.True;
            }
        }

        /// <summary>
        /// Cancel is set to the Locked value either way, so a locked managed panel cannot be
        /// dragged. Panels whose Tag is not a ManagedDockPanel are left alone.
        /// </summary>
        private void OnStartDocking(object sender, DockPanelCancelEventArgs e)
        {
            ManagedDockPanel dockPanel = e.Panel.Tag as ManagedDockPanel;
            if (dockPanel != null)
            {
                e.Cancel = dockPanel.Locked;
            }
        }

        private void OnEndDocking(object sender, EndDockingEventArgs e)
        {
            // ensure tab visible state good
            RefreshPanelVisibility();
        }

        /// <summary>
        /// Expanding an auto-hidden panel marks it visible, and collapsing it marks it hidden.
        /// </summary>
        private void OnPanelExpanded(object sender, DockPanelEventArgs e)
        {
            UpdatePanelVisibility(e.Panel, true);
        }

        private void OnPanelCollapsed(object sender, DockPanelEventArgs e)
        {
            UpdatePanelVisibility(e.Panel, false);
        }

        private void OnManagerLoad(object sender, EventArgs e)
        {
            RefreshPanelVisibility();
        }

        /// <summary>
        /// Acts only when the window state changes, not on every resize step. Because
        /// lastWindowState starts as Minimized, the first resize of a normal or maximized window
        /// always triggers a refresh.
        /// </summary>
        private void OnMainFormResize(object sender, EventArgs e)
        {
            if (lastWindowState == MainForm.WindowState)
            {
                return;
            }

            RefreshPanelVisibility();

            lastWindowState = MainForm.WindowState;
        }

        // window state
        FormWindowState lastWindowState = FormWindowState.Minimized;
        Guid layoutId = Guid.Empty;
        FormWindowState defaultWindowState = FormWindowState.Maximized;

        /// <summary>
        /// Exceptions are logged, not passed back to the event source. An exception from one panel
        /// ends the loop, so later panels are not refreshed in that pass.
        /// </summary>
        private void RefreshPanelVisibility()
        {
            try
            {
                // refresh visibility stuff
                foreach (var managedDockpanel in Manager.Panels.Select(panel => (object)panel.Tag).OfType<ManagedDockPanel>())
                {
                    managedDockpanel.RefreshVisibility();
                }
            }
            catch (Exception exc)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, exc, "UI Exception in DockpanelRefreshVisibilityState");
            }
        }

        private void UpdatePanelVisibility(DockPanel panel, bool newState)
        {
            try
            {
                // A null panel, or one without a ManagedDockPanel tag, ends the method without any
                // change.
                ManagedDockPanel dockPanel = (panel as Control)?.Tag as ManagedDockPanel;

                if (dockPanel == null)
                {
                    return;
                }

                dockPanel.UpdateVisibility(newState);
            }
            catch (Exception exc)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, exc, "UI Exception in DockPanelUpdateVisibilityState");
            }
        }

        /// <summary>
        /// The panel is created floating and then docked into the tabbed view as a document, and
        /// the panel itself is returned to the caller.
        /// </summary>
        public DockPanel AddDockPanel()
        {
            DockPanel panel = Manager.AddPanel(DockingStyle.Float);
            ViewPort.Controller.Dock(panel);
            return panel;
        }

        /// <summary>
        /// Only containers need extra work; a leaf panel closes by itself.
        /// </summary>
        private void OnPanelClosed(object sender, DockPanelEventArgs e)
        {
            if (e.Panel.Count > 0)
            {
                ClosePanelRecursive(e.Panel);
            }
        }

        /// <summary>
        /// Children are copied to a list first because closing a child changes Count and the
        /// indexes. Any children still attached after the recursion are disposed from the last
        /// index down so that earlier indexes stay valid. For example, a container holding A and B
        /// closes A and B first and then the container.
        /// </summary>
        private void ClosePanelRecursive(DockPanel panel)
        {
            if (panel.Count > 0)
            {
                List<DockPanel> list = new List<DockPanel>();
                for (int i = 0; i < panel.Count; i++)
                {
                    list.Add(panel[i]);
                }

                foreach (DockPanel dockPanel in list.ToArray())
                {
                    ClosePanelRecursive(dockPanel);
                }
            }

            if (panel.Count > 0)
            {
                for (int i = panel.Count - 1; i >= 0; i--)
                {
                    panel[i].Dispose();
                }
            }

            // Locked is cleared before Close, so the panel is no longer marked locked once closed.
            var mp = panel.Tag as ManagedDockPanel;
            if (mp != null)
            {
                mp.Locked = false;
            }
            panel.Close();
        }

        /// <summary>
        /// Closes all top-level docking windows and their children
        /// </summary>
        public void CloseAllPanels()
        {
            // Top-level panels (those with no ParentPanel) are gathered before any are closed,
            // because closing changes Manager.Panels during enumeration. EndUpdate runs in
            // finally, even when a close throws.
            Manager.BeginUpdate();
            ViewPort.BeginUpdate();

            try
            {
                var panelArray = new List<DockPanel>();
                foreach (DockPanel panel in Manager.Panels)
                {
                    if (panel.ParentPanel == null)
                    {
                        panelArray.Add(panel);
                    }
                }

                foreach (DockPanel dp in panelArray.ToArray())
                {
                    ClosePanelRecursive(dp);
                }
            }
            finally
            {
                Manager.EndUpdate();
                ViewPort.EndUpdate();
            }
        }

        private void CloseActiveDocument()
        {
            // Uses the view on ClientMetadataHolder.Instance rather than this object's ViewPort.
            // Active items that are not a Document, and pinned documents, are left open.
            var doc = ClientMetadataHolder.Instance.ViewPort.ActiveDocument as Document;
            if (doc != null && doc.Pinned == false)
            {
                ClientMetadataHolder.Instance.ViewPort.Controller.Close(doc);
            }
        }
        #region window management stuff

        /// <summary>
        /// Only the top-left float location is tested, so a panel can still hang partly off-screen.
        /// For example, a location of (3000, 200) with a single 1920-pixel-wide screen is moved to
        /// the primary screen's origin.
        /// </summary>
        public void EnsurePanelOnScreen(DockPanel panel)
        {
            if (!IsPointOnScreen(panel.FloatLocation))
            {
                panel.FloatLocation = Screen.PrimaryScreen.Bounds.Location;
            }
        }

        private bool IsPointOnScreen(Point point)
        {
            return Screen.AllScreens.Any(screen => screen.Bounds.Contains(point));
        }

        /// <summary>
        /// Requires the whole rectangle to lie within one screen, so a rectangle spanning two
        /// monitors returns false.
        /// </summary>
        private bool IsRectangleOnScreen(Rectangle rect)
        {
            return Screen.AllScreens.Any(screen => screen.Bounds.Contains(rect));
        }

        #endregion

        /// <summary>
        /// CloseAllPanels opens its own update pair inside this one. Layout is restored only after
        /// everything is closed, and hiding runs last so that it applies to the restored panels.
        /// </summary>
        public void ResetLayout()
        {
            Manager.BeginUpdate();
            ViewPort.BeginUpdate();
            try
            {
                CloseAllPanels();
                OnLayoutRestored();
                HideUnpermittedPanels();
            }
            finally
            {
                Manager.EndUpdate();
                ViewPort.EndUpdate();
            }
        }
    }
}
