/*
 * Opens, reuses and closes dock panels in a DevExpress dock manager, using the client session's
 * permissions and licence to decide which panels may appear. Each Open method fills a small
 * context object with the request. It then passes DockManagerExtensions.GetOrCreatePanel a
 * predicate for matching an existing panel, a callback that builds a new one, and a final callback
 * that is null except for the browser panel. HideUnpermittedPanels first collects every panel the
 * session may not see and closes them afterwards. EditEntityItem builds on OpenEntityListPanel,
 * and OpenFilterById hands a fetched filter to CreateFilteredPanel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class DockPanelFactory : ClientControlHandlerBase
    {
        /// <summary>
        /// Panels are recognised by the view object stored in their Tag, or, for the property area,
        /// by their Name. Matches are gathered into a list during the checks and closed only at the
        /// end, so Manager.Panels is not changed while it is being enumerated.
        /// </summary>
        protected virtual void HideUnpermittedPanels()
        {
            List<DockPanel> dockPanelsToRemove = new List<DockPanel>();

            // The performance monitoring history panel stays only when SystemStatusAndDiagnostics
            // is ViewOnly or FullAccess; any other option removes it.
            if ( !ClientContext.ClientSession.Permissions.IsFeaturePermitted( p =>
                    p.SystemStatusAndDiagnostics == FeaturePermissions.FPermissionOption.ViewOnly ||
                    p.SystemStatusAndDiagnostics ==
                    FeaturePermissions.FPermissionOption.FullAccess ) )
            {
                //If we don't have access to view panel then remove from display
                dockPanelsToRemove.AddRange( Manager.Panels.OfType<DockPanel>(  )
                    .Where( p => p.Tag is PerformanceMonitoringHistoryDockPanel ) ) ;
            }
            else if ( !ClientContext.ClientSession.Permissions.IsFeaturePermitted( p =>
                 p.SystemStatusAndDiagnostics == FeaturePermissions.FPermissionOption.ViewOnly ||
                 p.SystemStatusAndDiagnostics ==
                 FeaturePermissions.FPermissionOption.FullAccess )
             )
            {
                dockPanelsToRemove.AddRange( Manager.Panels.OfType<DockPanel>(  )
                    .Where( p => p.Tag is SystemChangesDockPanel ) );
            }

            // The property area panel needs FullAccess on SystemConfiguration, so a ViewOnly
            // permission still removes it.
            if ( !ClientContext.ClientSession.Permissions.IsFeaturePermitted( p =>
                p.SystemConfiguration ==
                FeaturePermissions.FPermissionOption.FullAccess ) )
            {
                dockPanelsToRemove.AddRange( Manager.Panels.OfType<DockPanel>(  )
                    .Where( p => p.Name == ViewPropertyAreaDockPanel.DefaultName ) );
            }

            // The system warning panel is removed unless ViewSystemWarnings is true.
            if ( !ClientContext.ClientSession.Permissions.IsFeaturePermitted( p =>
                     p.ViewSystemWarnings == true ) )
            {
                dockPanelsToRemove.AddRange( Manager.Panels.OfType<DockPanel>(  )
                    .Where( p => p.Tag is SystemWarningDockPanel ) );
            }

            // Only entity list and filtered entity list panels are checked per entity type here.
            // Each reports its entity type through a different property, and panels with any other
            // Tag are skipped by the continue.
            foreach ( var item in Manager.Panels.OfType<DockPanel>(  ) )
            {
                Type panelType = null ;
                if ( item.Tag is EntityListDockPanel )
                {
                    panelType = ((EntityListDockPanel)item.Tag).Type;
                }
                else if ( item.Tag is FilteredEntityListDockPanel )
                {
                    panelType = ((FilteredEntityListDockPanel)item.Tag).EntityType;
                }
                else
                {
                    continue ;
                }

                // The registry may have no info for the type. The ?. below then skips the custom
                // check, leaving only the type-permission test.
                var info = EntityInfo.Registry.GetTypeInfo( panelType ) ;

                // A panel is removed if either test fails. Example: a type with no
                // CustomPermissionCheck that implements IPermissionableObject and whose permission
                // summary has View false is removed. A type that is not permissionable and has no
                // custom check is always kept.
                if ( (info?.CustomPermissionCheck != null && !ClientContext.ClientSession.Permissions.IsFeaturePermitted(info.CustomPermissionCheck))
                    || ( typeof( IPermissionableObject ).IsAssignableFrom( panelType ) 
                         && !ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( panelType ).View ))
                {
                    dockPanelsToRemove.Add( item ) ;
                }
            }

            // Each collected panel is closed through ClosePanelRecursive while a copied array of
            // the list is iterated.
            foreach ( var item in dockPanelsToRemove.ToArray(  ) )
            {
                ClosePanelRecursive( item ) ;
            }
        }



        /// <summary>
        /// Empty hook that does nothing in this class; being virtual, a derived class can supply
        /// its own body.
        /// </summary>
        protected virtual void OnLayoutRestored()
        {
            
        }

        /// <summary>
        /// Returns false for every type in this class.
        /// </summary>
        protected virtual bool IsPanelTypeAllowed( Type t )
        {
            return false ;
        }

        /// <summary>
        ///     Add (or Get) an Edit Entity Panel
        /// </summary>
        /// <param name="t"></param>
        /// <param name="pinDock"></param>
        /// <param name="addOnly"></param>
        /// <returns></returns>
        public virtual ManagedDockPanel OpenEntityListPanel( Type t, bool pinDock, bool addOnly = false )
        {
            // Initialized carries pinDock into the context that builds the panel.
            var context = new EntityListPanelContext { EntityType = t, Initialized = pinDock, Factory = this } ;
            // The predicate matches an existing panel on its entity type, so each type gets one
            // entity list panel.
            return DockManagerExtensions.GetOrCreatePanel<EntityListDockPanel>( Manager,
                c => c.Type == t,
                () =>
                {
                    // These checks run inside the creation callback and are bypassed when addOnly
                    // is true, as EditEntityItem passes.
                    if ( !addOnly )
                    {
                        // Unibus module types and UnibusNode yield no panel when the session
                        // reports Unibus as disabled.
                        if ( typeof( UnibusModule ).IsAssignableFrom( t ) ||
                            t == typeof( UnibusNode ) )
                        {
                            if ( ClientContext.ClientSession.Permissions.UnibusEnabled == false )
                            {
                                return null ;
                            }
                        }

                        // Rule types also need View permission on the type before a panel is
                        // built.
                        if ( typeof( Rule ).IsAssignableFrom( t ) &&
                             ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType( t ).View == false )
                        {
                            return null ;
                        }
                    }

                    return context.CreateEntityListPanel(  ) ;
                }, null ) ;
        }

        /// <summary>
        ///     Add (or Get) an Action panel
        /// </summary>
        /// <param name="pinDock"></param>
        /// <returns></returns>
        public virtual ManagedDockPanel OpenActionPanel( bool pinDock )
        {
            var context = new ActionPanelContext { Initialized = pinDock, Factory = this } ;
            // No match predicate is passed here, unlike the entity list, alert and challenge
            // panels.
            return DockManagerExtensions.GetOrCreatePanel<ActionDockPanel>( Manager, null, context.CreateActionPanel, null ) ;
        }

        /// <summary>
        ///     Add (or Get) an Audit Investigation panel
        /// </summary>
        /// <param name="pinDock"></param>
        /// <returns></returns>
        public ManagedDockPanel OpenAuditInvestigationPanel( bool pinDock )
        {
            var context = new AuditInvestigationPanelContext { Initialized = pinDock, Factory = this } ;
            return DockManagerExtensions.GetOrCreatePanel<AuditInvestigationDockPanel>( Manager, null, context.CreateAuditInvestigationPanel, null ) ;
        }

        /// <summary>
        ///     Add (or Get) an Performance Monitoring panel
        /// </summary>
        /// <param name="pinDock"></param>
        /// <returns></returns>
        public ManagedDockPanel OpenPerformanceHistoryPanel( bool pinDock )
        {
            var context = new PerformanceHistoryPanelContext { Initialized = pinDock, Factory = this } ;
            return DockManagerExtensions.GetOrCreatePanel<PerformanceMonitoringHistoryDockPanel>( Manager, null, context.CreatePerformanceHistoryPanel, null ) ;
        }

        /// <summary>
        ///     Add (or Get) a SystemChanges panel
        /// </summary>
        /// <param name="pinDock"></param>
        /// <returns></returns>
        public ManagedDockPanel OpenSystemChangesPanel( bool pinDock )
        {
            var context = new SystemChangesPanelContext { Initialized = pinDock, Factory = this } ;
            return DockManagerExtensions.GetOrCreatePanel<SystemChangesDockPanel>( Manager, null, context.CreateSystemChangesPanel, null ) ;
        }

        /// <summary>
        ///     Add (or Get) the System Warning panel
        /// </summary>
        /// <param name="pinDock"></param>
        /// <returns></returns>
        public ManagedDockPanel OpenSystemWarningPanel( bool pinDock )
        {
            // Control.ModifierKeys reads the keyboard state at the moment of the call. Holding
            // Shift opens the generic entity list for SystemWarning instead of the dedicated
            // warning panel, with the Unibus and Rule checks still active.
            if ( Control.ModifierKeys.HasFlag( Keys.Shift ) )
            {
                return OpenEntityListPanel( typeof( SystemWarning ), pinDock, false ) ;
            }
            else
            {
                var context = new SystemWarningPanelContext { Initialized = pinDock, Factory = this } ;
                return DockManagerExtensions.GetOrCreatePanel<SystemWarningDockPanel>( Manager, null,
                                     context.CreateSystemWarningPanel, null ) ;
            }
        }

        /// <summary>
        ///     Add (or Get) an Alert Panel
        /// </summary>
        /// <param name="newAlert"></param>
        /// <param name="createIfEmpty"></param>
        /// <param name="pinDock"></param>
        /// <returns></returns>
        public virtual ManagedDockPanel OpenAlertViewPanel( AlertView newAlert,
                                                            bool createIfEmpty = false, bool pinDock = false )
        {
            // A null alert is allowed only when the caller asks for an empty panel; otherwise
            // nothing is opened. An existing panel is matched on the alert view's ID (or, for no
            // view, a new view) and the claimed-only flag.
            if ( newAlert == null && !createIfEmpty ) return null ;

            // UseNullView marks the empty-panel case so the context can tell it apart from a real
            // alert view, and pinDock is carried as ClaimedOnly.
            var context = new AlertViewPanelContext { AlertViewFilter = newAlert, UseNullView = newAlert == null, ClaimedOnly = pinDock } ;
            return DockManagerExtensions.GetOrCreatePanel<AlertViewDockPanel>( Manager, context.MatchesAlertView,
                                                     context.CreateAlertViewPanel, null ) ;
        }

        /// <summary>
        ///     Add (or Get) the finalized alerts panel
        /// </summary>
        /// <returns></returns>
        public ManagedDockPanel OpenFinalizedAlertsPanel(  )
        {
            // Any finalized alerts panel that already has its view control counts as the existing
            // one. A new one is constructed with no context.
            return DockManagerExtensions.GetOrCreatePanel<FinalizedAlertsDockPanel>( Manager,
                                                           c => c.FinalizedAlertViewControl != null, // GetExisting
                                                           () => new FinalizedAlertsDockPanel(  ), // NewCreation
                                                           null
                                                           ) ;
        }

        /// <summary>
        ///     Add (or Get) the wiki panel
        /// </summary>
        /// <param name="pageToGo"></param>
        /// <param name="pinDock"></param>
        /// <returns></returns>
        public virtual ManagedDockPanel OpenWebBrowserPanel( bool pinDock, string pageToGo )
        {
            // An open browser panel is reused unless the URL is locked; the last callback sets the
            // requested page on it.
            var context = new WebBrowserPanelContext { UrlLocked = pinDock, BrowserUrl = pageToGo } ;
            return DockManagerExtensions.GetOrCreatePanel<WebBrowserDockPanel>( Manager, context.IsBrowserUrlUnlocked,
                () => new WebBrowserDockPanel(  ), context.SetBrowserUrl ) ;
        }

        /// <summary>
        ///     Add (or Get) a challenge response panel for a challenge definition
        /// </summary>
        /// <param name="systemObject"></param>
        /// <returns></returns>
        public virtual ManagedDockPanel OpenChallengeResponsePanel( ChallengeDefinition systemObject )
        {
            // A null definition returns null before any licence message is shown.
            if ( systemObject == null ) return null ;

            // Without the AdvancedAlertFeatures licence the user is only warned; the method still
            // goes on to open the panel.
            if ( !global::App.Mqtt.LicenseExtensions.HasFeature( ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.AdvancedAlertFeatures ) )
            {
                MessageBox.Show(
                                @"Operator Challenge feature requires the Advanced Alert License. Challenge Definitions can be saved and viewed, but they won't be processed in the server.",
                                TS.Translate( @"Unlicensed Feature" ), MessageBoxButtons.OK,
                                MessageBoxIcon.Warning ) ;
            }

            // One panel is kept for each challenge definition, matched by ID.
            var context = new ChallengeResponsePanelContext { ChallengeDefinitionFilter = systemObject } ;
            return DockManagerExtensions.GetOrCreatePanel<ChallengeRepsonseDockPanel>( Manager, context.MatchesChallengeDefinition,
                                 context.CreateChallengeResponsePanel, null ) ;
        }

        /// <summary>
        /// Add a form for editing an object
        /// </summary>
        /// <param name="t"></param>
        /// <param name="item"></param>
        /// <param name="pin"></param>
        public virtual Form EditEntityItem( Type t, object item, bool pin = true )
        {
            // The existing list panel for the type is looked up before opening one, so the method
            // can tell whether it was already shown.
            DockPanel existingEntityDock = DockManagerExtensions.FindPanel<EntityListDockPanel>( Manager,
                ( listDockPanel ) => listDockPanel.Type == t )?.Panel ;

            // Treated as hidden when no such panel exists or its visibility is Hidden.
            bool existingEntityDockHidden = existingEntityDock == null ||
                                            existingEntityDock.Visibility == DockVisibility.Hidden ;

            // Passing !pin as pinDock and addOnly true means the Unibus and Rule permission checks
            // do not block editing. With the default pin of true, pinDock is false.
            EntityListDockPanel entityDockPanel = OpenEntityListPanel( t, !pin, true ) as EntityListDockPanel ;
            // The as cast gives null when no panel came back or it is not an EntityListDockPanel,
            // and then no form is returned.
            if ( entityDockPanel == null ) return null ;

            // && binds tighter than ||, so the panel is hidden for any UnibusModule type, or when
            // pin is false and the list panel was absent or hidden before. Example: pin false and
            // no earlier panel means the new list stays hidden and only the edit form is shown.
            // With pin true and a non-Unibus type, the list keeps whatever visibility it has.
            if ( typeof( UnibusModule ).IsAssignableFrom( t ) || !pin && existingEntityDockHidden )
            {
                entityDockPanel.Panel.Visibility = DockVisibility.Hidden ;
            }

            // The returned form comes from the list panel's EditItemById for the given item.
            return entityDockPanel.EditItemById( t, item ) ;
        }

        public virtual ManagedDockPanel OpenFilteredEntityListPanel( string filterName, bool pinDock)
        {
            // Only names registered in MapFilteredEntityLists can open a panel; an unknown name
            // returns null.
            if ( MapFilteredEntityLists.TryGetValue( filterName, out FilteredEntityList helper ) == false )
            {
                return null ;
            }

            // The registered helper is passed as ViewModeSource, and pinDock becomes Initialized
            // as in the other contexts.
            var context = new FilteredEntityListContext { FilteredListName = filterName, Initialized = pinDock, Factory = this, ViewModeSource = helper } ;
            // Existing filtered panels are matched by list name, giving one panel per name.
            return DockManagerExtensions.GetOrCreatePanel<FilteredEntityListDockPanel>( Manager, context.MatchesFilteredListName,
                                                              context.CreateFilteredEntityListPanel, null ) ;

        }

        public virtual ManagedDockPanel OpenFilterById( long groupFilterParentId )
        {
            // The filter is fetched by ID through the session's data services before being handed
            // on, whatever that lookup returns.
            var filter = ClientContext.ClientSession.DataServices.GetObjectById<DBObjectFilter>( groupFilterParentId ) ;
            return CreateFilteredPanel( filter ) ;
        }
    }
}
