/*
 * Opens docking panels for filters, intercoms, lift, muster and visitor views, dashboards,
 * navigation, reviews, schematic maps and integrated devices, reusing an existing panel where one
 * matches. Most methods hand `Manager.GetOrCreatePanel` a match predicate, a creator and an
 * optional apply step; a small closure object carries the lookup value and supplies those
 * delegates. Muster and schematic panels first search for a panel according to
 * `FindOptions.FindMode`, then pass the result through the closure so that exact panel is matched.
 * A null argument returns null. Some views show a message box and return null instead of opening.
 */
using WindowOpenTarget = App.Schematics.ActionType2;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.DbObjects;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.ORM;
using IXLAVO.Util;
using ClientControlSchematicMapZoomMode = IXLAVO.Integriti.DbObjects.Messages.ClientControlSchematicMapZoomMode;

namespace App.Schematics
{
    public partial class DockPanelFactory : ClientControlHandlerBase
    {
        public virtual ManagedDockPanel CreateFilteredPanel(DBObjectFilter filter)
        {
            if (filter == null)
                return null;

            // The filter's target type picks the panel class. Every branch matches on an equal
            // `Filter`, so a panel already showing this filter is looked up, and the last delegate
            // assigns the filter to the panel.
            if (filter.TargetType == typeof (Review))
                return Manager.GetOrCreatePanel(
                    c => c.Filter != null && c.Filter.Equals(filter),
                    () => new FilteredReviewDockPanel(),
                    c => c.Filter = filter);
            if (filter.TargetType == typeof (Alert))
            {
                // Alert filters restricted to finalized alerts get their own panel class; all
                // other alert filters use the alert view panel.
                if (filter.FinalizedAlertsOnly)
                    return Manager.GetOrCreatePanel(
                        c => c.Filter != null && c.Filter.Equals(filter),
                        () => new FilteredFinalizedAlertsDockPanel(),
                        c => c.Filter = filter);
                return Manager.GetOrCreatePanel(
                    c => c.Filter != null && c.Filter.Equals(filter),
                    () => new FilteredAlertViewDockPanel(),
                    c => c.Filter = filter);
            }
            if (filter.TargetType == typeof (GuardTourInstance))
                return Manager.GetOrCreatePanel(
                    c => c.Filter != null && c.Filter.Equals(filter),
                    () => new FilteredGuardTourDockPanel(),
                    c => c.Filter = filter);
            // Any target type not handled above falls back to the generic filter stack panel.
            return Manager.GetOrCreatePanel(
                c => c.Filter != null && c.Filter.Equals(filter),
                () => new FilterStackDockPanel(),
                c => c.Filter = filter);
        }

        public virtual ManagedDockPanel CreateIntercomPanel(IntegratedDevice intercom)
        {
            if (intercom == null)
                return null;

            // An intercom system that cannot show a call queue gets a warning and no panel, so
            // callers must handle a null result.
            if (!IXLAVO.Integriti.Integration.Client.Util.CanShowIntercomCallQueue(intercom))
            {
                MessageBox.Show("Intercom Call Queue not supported by the selected Intercom System", "Cannot Show Call Queue", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }

            // The closure holds the intercom: `MatchesIntegratedDevice` looks for a panel for the
            // same device and `CreateIntercomPanel` builds one. No apply step is given.
            var closure = new IntegratedDeviceClosure { IntegratedDeviceFilter = intercom };
            var panel = Manager.GetOrCreatePanel<IntercomDockPanel>(closure.MatchesIntegratedDevice, closure.CreateIntercomPanel, null);
            return panel;
        }

        public virtual ManagedDockPanel CreateLiftViewPanel(LiftView liftView)
        {
            if (liftView == null)
                return null;

            var closure = new LiftViewClosure { LiftViewFilter = liftView };
            var panel = Manager.GetOrCreatePanel<LiftViewDockPanel>(closure.MatchesLiftView, closure.CreateLiftViewPanel, null);
            return panel;
        }

        public virtual ManagedDockPanel CreateMusterViewPanel(MusterView musterView, FindOptions findOptions)
        {
            if (musterView == null)
                return null;

            // A muster view without a location list is refused with an error dialog rather than
            // opening an empty panel.
            if (musterView.Locations == null)
            {
                MessageBox.Show("The selected Muster View contains no Location List. To access the View, it must have a Location List assigned to it.".TranslateFS(), "Muster View Contains No Location List".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // The closure carries both the view and the find options to the match, create and
            // apply delegates used below.
            var closure = new MusterViewClosure { MusterViewFilter = musterView, FindCriteria = findOptions };
            MusterViewDockPanel primary = null;
            // With Disabled no existing panel is searched for, so primary stays null. Other modes
            // first take the default muster panel from the shared manager
            // (skipped for AllDocks), then fall back to one in this manager showing the same view
            // (skipped for CurrentDockOnly).
            if (findOptions.FindMode != WindowOpenTarget.Disabled)
            {
                if (findOptions.FindMode != WindowOpenTarget.AllDocks)
                    primary =
                        ClientMetadataHolder.Instance.Manager.FindPanel<MusterViewDockPanel>(DelegateCache.Instance.IsDefaultMusterPanel);
                if (primary == null && findOptions.FindMode != WindowOpenTarget.CurrentDockOnly)
                    primary =
                        Manager.FindPanel<MusterViewDockPanel>(closure.MatchesMusterView);
            }

            // The panel found above (the default panel, or one showing this view) is reused; with
            // none, any muster panel is reused only in Any mode, otherwise a new one opens.
            closure.PanelFilter = primary;
            return Manager.GetOrCreatePanel<MusterViewDockPanel>(closure.MatchesPanelId, DelegateCache.Instance.CreateMusterViewPanel, closure.ApplyMusterView);
        }

        public virtual ManagedDockPanel CreateVisitorManagementPanel(VisitorManagementConfiguration visitorConfig)
        {
            if (visitorConfig == null)
                return null;

            var closure = new VisitorManagementClosure { VisitorConfigurationFilter = visitorConfig };
            return Manager.GetOrCreatePanel<VisitorManagementDockPanel>(closure.MatchesVisitorConfiguration, closure.CreateVisitorManagementPanel, null);
        }

        /// <summary>
        /// Opens the standard entity editor for the visit and changes it only when the result is an
        /// `ItemEditorForm` hosting a `VisitorVisitEditor`. Otherwise it returns without changes.
        /// </summary>
        public void UpdateVisitorPanel(VisitorManagerVisit visit)
        {
            var dock = ClientMetadataHolder.Instance.EditEntityItem(typeof(VisitorManagerVisit), visit, false) as ItemEditorForm;
            if (dock == null)
                return;

            var editor = dock.EditControl as VisitorVisitEditor;
            if (editor == null) return;

            // Navigation items are always hidden. A visit with a check-out time is also made
            // read-only with its edit items hidden, so a completed visit cannot be edited here.
            dock.HideNavigationItems();
            if (visit.CheckOutTime.HasValue)
            {
                editor.SetReadOnlyState();
                dock.HideEditItems();
            }
        }

        public virtual ManagedDockPanel CreateModuleDashboardPanel()
        {
            // No match predicate and no apply step are passed. Only the creator delegate is
            // supplied.
            return Manager.GetOrCreatePanel<ModuleDashboardDockPanel>(null, DelegateCache.Instance.CreateModuleDashboardPanel, null);
        }

        public virtual ManagedDockPanel CreateNavigationPanel(bool showMapsTab)
        {
            // The closure stores `showMapsTab` in its `Initialized` field and keeps a reference to
            // this factory for use when the navigation panel is created.
            var closure = new NavigationClosure { Initialized = showMapsTab, Factory = this };
            return Manager.GetOrCreatePanel<NavigationDockPanel>(null, closure.CreateNavigationPanel, null);
        }

        public virtual ManagedDockPanel CreateReviewPanel(bool isAlarm, ReviewBase.Categories? category, ReviewTimeFilter timeFilter = null)
        {
            // `isAlarm` switches the category filter on in the closure, and `MatchesCategory` uses
            // it with `category` to find an existing review panel.
            var closure = new ReviewClosure { CategoryFilterEnabled = isAlarm, Category = category };
            var review = Manager.GetOrCreatePanel<ReviewDockPanel>(closure.MatchesCategory, closure.CreatePanel, null);
            // The time filter is applied to whichever panel came back, new or reused. Without one,
            // the panel keeps its current time filter.
            if (timeFilter != null)
                review.UpdateFilter(timeFilter, null, null);

            return review;
        }

        /// <summary>
        /// Opens a map panel for each schematic in `objs` and changes `findOptions.FindMode`
        /// between iterations. With `FindAllSearchMaps`, only the first successful open searches;
        /// the mode then becomes `DoNotSearchForMaps`. With `CurrentDockOnly`, the loop stops after
        /// the first successful open. Other modes attempt every schematic.
        /// </summary>
        public virtual void UpdateSchematicFindMode(IEnumerable<DBObject> objs, FindOptions findOptions)
        {
            var schem = objs.OfType<Schematic>();
            // Non-schematic objects are ignored. A list with no schematics opens nothing.
            if (!schem.Any()) return; //must contain at least 1 schematic

            foreach (var s in schem)
            {
                // A null result, such as for a null schematic, neither changes the mode nor ends
                // the loop, so the next schematic is tried under the same mode.
                if (CreateSchematicsMapPanel(s, findOptions) != null)
                    if (findOptions.FindMode == WindowOpenTarget.FindAllSearchMaps)
                        findOptions.FindMode = WindowOpenTarget.DoNotSearchForMaps;
                    else if (findOptions.FindMode == WindowOpenTarget.CurrentDockOnly)
                        break;
            }
        }

        public virtual ManagedDockPanel CreateSchematicsMapPanel(
            Schematic schematic, FindOptions findOptions)
        {
            if (schematic == null)
                return null;

            // The closure gives `MatchesSchematic` the target schematic and keeps the find options
            // for the later apply step.
            var closure = new SchematicClosure { TargetSchematic = schematic, Context = findOptions };
            SchematicsMapDockPanel primary = null;
            if (findOptions.FindMode != WindowOpenTarget.Disabled)
            {
                if (findOptions.FindMode != WindowOpenTarget.AllDocks)
                    primary = ClientMetadataHolder.Instance.Manager.FindPanel<SchematicsMapDockPanel>(DelegateCache.Instance.IsDefaultSchematicsPanel);//get the first docked map
                if (primary == null && findOptions.FindMode != WindowOpenTarget.CurrentDockOnly)
                    primary =
                        Manager.FindPanel<SchematicsMapDockPanel>(closure.MatchesSchematic);
            }

            // The same search rules as the muster view apply: the default map panel, or this
            // manager's panel showing the same schematic, is reused.
            closure.MapPanel = primary;
            // `MatchesPanelId` matches the panel stored in `MapPanel`, and `ApplySchematic` puts
            // the schematic on the returned panel.
            return Manager.GetOrCreatePanel<SchematicsMapDockPanel>(closure.MatchesPanelId, DelegateCache.Instance.CreateSchematicsMapPanel, closure.ApplySchematic);
        }

        public void ResetSchematicMapZoom(ClientControlSchematicMapZoomMode zoomMode)
        {
            switch (zoomMode)
            {
                case ClientControlSchematicMapZoomMode.AllMaps:
                    // Iterates the shared client manager rather than this factory's `Manager`,
                    // with a null filter, so each map panel enumerated there is reset.
                    foreach (var map in ClientMetadataHolder.Instance.Manager.EnumeratePanels<SchematicsMapDockPanel>(null))
                        map.ResetZoom(true);
                    break;
                case ClientControlSchematicMapZoomMode.DefaultMaps:
                    // Only the default map panel is reset; if there is none, nothing happens. Zoom
                    // modes other than these two are ignored.
                    var panel = ClientMetadataHolder.Instance.Manager.FindPanel<SchematicsMapDockPanel>(DelegateCache.Instance.IsDefaultSchematicsMapPanel);
                    if (panel == null)
                        return;
                    panel.ResetZoom(true);
                    break;
            }
        }

        public virtual ManagedDockPanel CreateIntegratedDevicePanel(
            IntegratedDeviceWithAssociation device, FindOptions findOptions)
        {
            // Wraps the single device in a one-item list and delegates to `ShowCctvViewers` with a
            // null third argument. `device` itself is not null-checked here.
            return ShowCctvViewers(new List<IntegratedDeviceWithAssociation>() { device }, findOptions, null);
        }
    }
}
