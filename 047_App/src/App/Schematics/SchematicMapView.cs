using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using IXLAVO.Integriti.Design.Utilities;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Util;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.StateManagement;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.VectorGraphics;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// Doc view provider for opening schematics maps.  Handles state updates and mapping between vector graphs
    /// and integriti.
    /// </summary>
    public class SchematicMapView : SchematicMapDocument
    {
        /// <summary>
        /// Query object for receiving state updates for this map
        /// </summary>
        private ISchematicMapStateQuery mapStateQuery;

        /// <summary>
        /// Main thread - handles updates
        /// </summary>
        private Thread updateThread;

        /// <summary>
        /// Watchdog thread - monitors UI activity
        /// </summary>
        private Thread updateWatchdog;

        /// <summary>
        /// Signals that a state change is available
        /// </summary>
        private readonly AutoResetEvent stateChangeEvent = new AutoResetEvent(false);

        /// <summary>
        /// Signals some state change from an external source, extends life expectancy of the UI
        /// </summary>
        private readonly ManualResetEvent inactivityCancelation = new ManualResetEvent(false);

        /// <summary>
        /// Tracks the last time an external event came in to extend life expectancy of the UI,
        /// this thread is terminated if no interactions during the user configured timeframe
        /// </summary>
        private DateTime lastActivityTime = DateTime.UtcNow;

        /// <summary>
        /// Optional event that will be fired if there's no activity within the user set 'Activity Timeout'.
        /// This event will be handled by the hosting window and will close the UI (ie sign out)
        /// </summary>
        public event EventHandler<EventArgs<TypedIdentifier>> MapInactive;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="provider"></param>
        public SchematicMapView(BrowserHostedControl provider)
            : base(provider)
        {
        }

        /// <summary>
        /// Initialize our state
        /// </summary>
        /// <param name="schematicMap"></param>
        public override void AssignMap(IXLAVO.Integriti.DbObjects.SchematicMap schematicMap)
        {
            // Create our map state query
            mapStateQuery = ClientContext.ClientSession.Services.SchematicServices.CreateMapQuery();
            
            // Initialize
            base.AssignMap(schematicMap);

            // Hook up our state query
            mapStateQuery.InitializeMap(((IXLAVO.Integriti.DbObjects.Schematics.Schematic)schematicMap).ID);

            // Hook up our selection service to dynamic elements
            Selection.SelectionChanged += SelectionChanged;

            // Start our update thread
            updateThread = new Thread(UpdateWorker) { IsBackground = true, Name = "MapUpdateThread" };
            // The update thread starts before StateChanged is hooked, and the event is auto-reset,
            // so a signal raised before the worker first waits is kept and seen once.
            updateThread.Start();

            // Hook up our state query event
            mapStateQuery.StateChanged += MapStateQueryChanged;

            // Start our watchdog/ monitoring UI usage
            updateWatchdog = new Thread(MapUpdateWatchDogWorker) { IsBackground = true, Name = "MapUpdateWatchdog" };
            // The watchdog starts last, after mapStateQuery is assigned; its loop runs only while
            // that field is non-null and the view is not disposed.
            updateWatchdog.Start();
        }

        /// <summary>
        /// Reset dynamic element state information
        /// </summary>
        protected override void InitializeMapState()
        {
            base.InitializeMapState();

            // With no map file nothing is registered and the update worker is not woken.
            if (MapFile == null)
                return;

            // Request an update on all elements            
            foreach (Element element in DataModel)
            {
                // Elements whose details are not SchematicElementDetails carry no live state and
                // are skipped.
                SchematicElementDetails ed = element.ElementDetails as SchematicElementDetails;
                if (ed != null)
                {
                    RegisterObjectInfos(ed);
                }
            }

            // Re-initialize all the element info
            foreach (KeyValuePair<object, List<SchematicElementDetails>> objectInfo in ElementDetailsByObjectId)
            {                
                foreach (SchematicElementDetails sed in objectInfo.Value)
                {
                    // Re-check state next time we update
                    sed.RequestUpdate();
                }
            }

            // Set so our update worker does its thing
            this.stateChangeEvent.Set();
        }

        /// <summary>
        /// Cleanup old layer data
        /// </summary>
        protected override void CleanStoredGuids()
        {
            // Get currently active Elements
            List<Element> currentElements = GetAllItems(true);
            
            // Go through
            foreach (LayerInfo layer in Layers)
            {
                // Remove any missing
                layer.CleanStoredElementGuids(currentElements);
            }
        }

        /// <summary>
        /// Override so that we can clean up state cache information associated with deleted elements
        /// </summary>
        public override void RefreshLayers()
        {
            // Elements are collected first and removed only after the enumeration of Elements has
            // finished.
            List<Element> elementsToRemove = new List<Element>();
            List<Element> groupsToRemove = new List<Element>();
            foreach (GroupElement group in this.Elements.Values.OfType<GroupElement>())
            {
                List<Element> descendantElements = group.GetFlattenedElements(false);
                groupsToRemove.Add(group);
                foreach (Element element in descendantElements)
                {
                    elementsToRemove.Add(element);
                }
            }

            // Descendant elements are released before the groups that contain them.
            foreach (Element element in elementsToRemove)
            {
                HandleRemovedElement(element);
            }

            foreach (Element element in groupsToRemove)
            {
                HandleRemovedGroup(element);
            }
            // The base rebuild runs only after the cached state for the old groups and their
            // contents has been released.
            base.RefreshLayers();

        }

        protected override bool CanSelectElement(Element anElement)
        {
            if (base.CanSelectElement(anElement))
            {
                SchematicElementDetails sed = anElement.ElementDetails as SchematicElementDetails;
                if (sed != null)
                {
                    // An element bound to one or more objects is selectable only when every
                    // associated object has loaded; an element bound to nothing is selectable
                    // whenever the base allows it.
                    if (sed.IsMultiItem || sed.AssociatedObjectTypedId != null)
                    {
                        return !sed.ObjectInfos.Any(x => x.AssociatedObject == null);
                    }
                    return true;
                }
            }
            // Elements without SchematicElementDetails, or ones the base rejects, are never
            // selectable.
            return false;
        }

        /// <summary>
        /// When something changes re-evaluate status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MapStateQueryChanged(object sender, EventArgs e)
        {
            // The event is auto-reset, so many notifications arriving before the worker wakes
            // collapse into a single update pass.
            this.stateChangeEvent.Set();
        }

        /// <summary>
        /// Threaded worker that retrieves the latest state from the SC server, 
        /// and passes it to JS for updates
        /// </summary>
        void UpdateWorker()
        {
            // The loop ends when the view is disposed or when the query has been released.
            while (!this.Disposed)
            {
                try
                {
                    try
                    {
                        // Wait for next notification
                        this.stateChangeEvent.WaitOne();
                    }
                    catch (Exception)
                    {
                        /* On some platforms this can throw an exception but it seems like it's okay to ignore it */
                    }

                    // ReleaseResources sets Disposed before signalling the event, so a wake-up
                    // caused by shutdown exits here without querying.
                    if (mapStateQuery == null || this.Disposed)
                        break;

                    // Get the latest status, and update the UI
                    UpdateMapState();

                    // Wait a little bit before processing another update
                    Thread.Sleep(100);
                }
                catch (Exception error)
                {
                    // The exception is logged, and after a 500 ms back-off the loop keeps running,
                    // so one failed pass does not stop later updates.
                    Log.WriteException(LogLevel.Error, error, "Error occurred refreshing status for map items");

                    // Wait for a bit if an error occurred
                    Thread.Sleep(500);
                }
            }
        }


        /// <summary>
        /// Retrieves the latest status, and updates the UI
        /// </summary>
        void UpdateMapState()
        {
            try
            {
                // Cache query locally
                ISchematicMapStateQuery query = mapStateQuery;

                // Cancelled?
                if (IsLoadPending || query == null || this.Disposed)
                    return;

                // Get the changes
                MapStateChanges stateChangesObject = query.GetStateChanges();
                List<SchematicsEntityStateChange> changes = stateChangesObject.StateChanges;
                List<GeoLocationSummary> locations = stateChangesObject.LocationStateChanges;

                // MapFile is read here, so a map closed mid-pass ends up in the catch blocks below
                // rather than crashing the thread.
                string ctx = string.Format("Getting state changes for {0}", MapFile.Name);

                // include test for null (witnessed in test environments)
                if (changes == null)
                {
                    Log.Write(LogLevel.Packets, "SchematicsMapUpdate {0} - null changes", ctx);
                    return;
                }
                
                Log.Write(LogLevel.Packets, "{0} - {1} changes", ctx, changes.Count);

                // nothing to update?
                if (changes.Count == 0 && locations.Count == 0)
                    return;

                // Location changes are applied first, then appended after the entity changes.
                // Together they form the set of changed ids checked against the selection.
                List<object> stateChanges = ApplyGeoLocationSummaries(locations);

                List<object> entityChanges = ApplyEntityStateChanges(changes);

                entityChanges.AddRange(stateChanges);

                // The alarm flag is recomputed only after both kinds of change have been applied
                // to the state cache.
                SetHasAlarm();


                // Update the map UI
                UpdateMapState(entityChanges);
            }
            catch (System.ObjectDisposedException error)
            {
                Log.WriteException(LogLevel.Warning, error, "Prevented a 'crash on exit' due to updating schematics map");
            }
            catch (Exception error)
            {
                Log.WriteException(LogLevel.Warning, error, "Prevented a crash while updating schematics map, init={0}", IsLoadPending);
            }
        }

        bool m_hasAlarm;
        private void SetHasAlarm()
        {
            bool newHasAlarm = false;


            // Go through and update new
            foreach (SchematicStateModel model in StateCache.Values)
            {

                // Any single cached model with an outstanding alarm is enough, so the scan stops
                // at the first match.
                if (model.Alarm != null && model.Alarm.AlarmCount > 0)
                {
                    newHasAlarm = true;
                    break;
                }
                else if (model.Object != null && model.Object.GetType() == typeof(Alert))
                {
                    newHasAlarm = true;
                    break;
                }
            }

            // Map properties are sent to JS only when the flag flips, not on every update pass.
            if (newHasAlarm != m_hasAlarm)
            {
                m_hasAlarm = newHasAlarm;
                VGView.SendMapPropertiesToJS(MapFile.ID, new MapFormat()         
                {HasAlerts = m_hasAlarm });             
            }
        }

        /// <summary>
        /// Pass state updates to JS
        /// </summary>
        /// <param name="stateChanges"></param>
        void UpdateMapState(IEnumerable<object> stateChanges)
        {
            if (!Selection.IsEnabled)
                return; // selection is paused

            // The status text and table are refreshed only when a changed id belongs to an object
            // behind a currently selected element. Contains compares the raw object ids.
            if (Selection.SelectedElements.Where(x => x.ElementDetails is SchematicElementDetails && ((SchematicElementDetails)x.ElementDetails).ObjectInfos.Any())
                .SelectMany(x => ((SchematicElementDetails)x.ElementDetails).ObjectInfos)
                .Any(x => x.AssociatedObjectTypedId != null && stateChanges.Contains(x.AssociatedObjectTypedId.ID)))
            {
                UpdateStatusText();
                VGDocumentView.RefreshTable();
            }
        }

        /// <summary>
        /// A watch dog monitor process - raises the inactivity event if the map is left open past the inactivity timer
        /// </summary>
        void MapUpdateWatchDogWorker()
        {
            // This is a safe guard against non-closed maps - as it when left open will process a lot of data
            // its better to close it if no one is interacting with the UI
            try
            {
                // A missing value is created with the default 0, which leaves the watchdog
                // disabled.
                int? timeout = IXLAVO.Util.RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.LocalMachine,
                    RegistryKeys.SoftwareKey, "MapUpdateTimeoutSeconds", 0) as int?;

                // Zero, a negative value or a non-integer registry value disables the watchdog for
                // this view.
                if (!timeout.HasValue || timeout <= 0)
                    return; // watch dog is disabled or registry value not set

                // Allow at least 10s Watch dog timeouts
                var timeoutPeriod = TimeSpan.FromSeconds(Math.Max(10, timeout.Value));

                lastActivityTime = DateTime.UtcNow; // reset last activity time

                // This returns the map named "Activity Timeout", or null if none exists or the
                // lookup fails.
                TypedIdentifier lastActivityUi = GetCurrentActivityMapIdentifier();

                while (mapStateQuery != null && !this.Disposed)
                {                   
                    // Wait 5s
                    if (inactivityCancelation.WaitOne(5000))
                        return; // received signal we are disposing - return

                    bool idChanged = !Equals(new TypedIdentifier(MapFile), lastActivityUi);

                    // The map is treated as inactive only when the timeout has fully elapsed since
                    // the last recorded activity.
                    if (!idChanged || lastActivityTime + timeoutPeriod > DateTime.UtcNow)
                        continue;  // still active

                    Log.Write(LogLevel.Error,
                        "map update watchdog: Map {0} ({1}) - Inactivity detected!  Map will be closed", MapFile.ID,
                        MapFile.Name);

                    // The loop keeps running after this, so the event can be raised again every 5
                    // s until the host disposes the view.
                    RaiseInactivityTimeoutEvent(lastActivityUi);                                                                               
                }   
            }
            catch (Exception error)
            {
                // Any failure ends the watchdog for this view; the map then stays open with no
                // timeout.
                Log.WriteException(LogLevel.Warning, error, "map update watchdog: exception");               
            }
        }

        private TypedIdentifier GetCurrentActivityMapIdentifier()
        {
            try
            {
                SchematicMap lastActivityUi = ClientContext.ClientSession.DataServices
                                        .CreateQuery<SchematicMap>()
                                        .Where(Filter.Equal("Name", "Activity Timeout"))
                                        .FirstResult();

                if (lastActivityUi != null)
                    return new TypedIdentifier(lastActivityUi);

            }
            catch (Exception)
            {
            }
            return null;

        }

        private void RaiseInactivityTimeoutEvent(TypedIdentifier lastActivityUi)
        {
            // This event is used by the host window to sign out of the Map UI and configure it as being inactive
            MapInactive?.Invoke(this, new EventArgs<TypedIdentifier>(lastActivityUi));
        }

        /// <summary>
        /// Called when the selected elements change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SelectionChanged(object sender, EventArgs e)
        {
            this.UpdateStatusText();
        }

        /// <summary>
        /// Provides a status bar format string for the selected dynamic items
        /// </summary>
        void UpdateStatusText()
        {
            List<string> statusTexts = new List<string>();
            foreach (SchematicSelection.SelectedElement element in Selection.SelectedEntries)
            {
                // Entries whose parent is also selected are skipped, so each group contributes one
                // status block instead of repeating its children.
                if (element.Parent == null || !element.Parent.IsSelected)
                {
                    SchematicElementDetails ed = element.Element.ElementDetails as SchematicElementDetails;
                    if (ed != null && ed.ObjectInfos.Any())
                        statusTexts.Add(ed.StatusText);
                }
            }
            // Entries are joined with "<br>" because the status text is rendered as HTML.
            StatusText = string.Join("<br>", statusTexts);
        }

        public string BuildStatusSummary(SchematicElementDetails ed, bool verbose)
        {
            StringBuilder statusText = new StringBuilder();
            foreach (SchematicObjectInfo objectInfo in ed.ObjectInfos)
            {
                if (objectInfo.AssociatedObjectTypedId != null)
                {
                    // The type line is added only when the type is known to the entity lookup.
                    EntityInfo typeDescr = EntityInfo.Registry.GetTypeInfo(objectInfo.AssociatedObjectTypedId.Type);
                    if (typeDescr != null)
                    {
                        statusText.AppendLine(string.Format(TS.Translate("Type: {0}"), typeDescr.DisplayName));
                    }

                    if (objectInfo.AssociatedObject != null)
                    {
                        // The name is read by reflection, so objects without a Name property
                        // simply produce no name line.
                        var nameProperty = objectInfo.AssociatedObject.GetType().GetProperty("Name");
                        if (nameProperty != null)
                            statusText.AppendLine(string.Format(TS.Translate("Name: {0}"), nameProperty.GetValue(objectInfo.AssociatedObject, null)));
                    }
                    else
                        Log.Write(LogLevel.Error, TS.TranslateFS("Associated object with id {0} not found.", objectInfo.AssociatedObjectTypedId.ID));


                    SchematicStateModel value;
                    // State lines need a cached model for the object id; without one, only the
                    // type and name are shown.
                    if (StateCache.TryGetValue(objectInfo.AssociatedObjectTypedId.ID, out value))
                    {
                        // The branches are tested in order and the first matching type wins, so an
                        // object fitting several type checks gets only one kind of state line.
                        if (typeof(Entity).IsAssignableFrom(objectInfo.AssociatedObjectTypedId.Type))
                        {
                            if (value.State != null)
                            {
                                statusText.AppendLine(string.Format(TS.Translate("Summary: {0}"), value.State.Summary));
                                if (verbose && !string.IsNullOrEmpty(value.State.ExtendedStatus))
                                    statusText.AppendLine(string.Format(TS.Translate("Extended: {0}"), value.State.ExtendedStatus));
                            }
                            if (value.Alarm != null && value.Alarm.HasAlarms)
                                statusText.AppendLine(string.Format(TS.Translate("Outstanding Alerts: {0}"), value.Alarm.AlarmCount));
                        }
                        else if (typeof(IntegratedDevice).IsAssignableFrom(objectInfo.AssociatedObjectTypedId.Type))
                        {
                            if (value.IntegratedStatus != null)
                            {
                                statusText.AppendLine(TS.TranslateFS("State: {0}", value.IntegratedStatus.State));
                                if (verbose)
                                    statusText.AppendLine(TS.TranslateFS("Summary: {0}", value.IntegratedStatus.Status));
                            }
                        }
                        else if (typeof(CustomItemInstance).IsAssignableFrom(objectInfo.AssociatedObjectTypedId.Type) && value.CustomItem != null)
                        {
                            statusText.AppendLine(TS.TranslateFS("State: {0}", value.CustomItem.StateSummary));
                            if (verbose)
                                statusText.AppendLine(TS.TranslateFS("Summary: {0}", value.CustomItem.Description));
                        }
                        else if (typeof(SchematicMap).IsAssignableFrom(objectInfo.AssociatedObjectTypedId.Type))
                        {
                            if (value.Alarm != null && value.Alarm.HasAlarms)
                                statusText.AppendLine(string.Format(TS.Translate("Outstanding Alerts: {0}"), value.Alarm.AlarmCount));
                        }
                        else if (typeof(Alert).IsAssignableFrom(objectInfo.AssociatedObjectTypedId.Type))
                        {
                            if (value.GeoLocationSummary != null && !string.IsNullOrEmpty(value.GeoLocationSummary.Summary))
                                statusText.AppendLine(string.Format(TS.Translate("Summary: {0}"), value.GeoLocationSummary.Summary));
                        }
                    }
                }
            }
            return statusText.ToString();
        }

        public override void HandleDragFromJs(OnDoDragFromJsEventArgs e)
        {
            // An empty parent id means the drag did not start on a map element, so there is
            // nothing to drag.
            if (e.ParentElementId == Guid.Empty)
                return;

            // This yields null when the element is not found or has no details; objects that
            // failed to load appear as null entries in the list.
            IEnumerable<DBObject> items = ((SchematicElementDetails)GetElementById(e.ParentElementId)?.ElementDetails)
                ?.ObjectInfos.Select(x => x.AssociatedObject);

            // guard against empty collection
            if (items == null || !items.Any())
                return;

            var view = (Control)VGDocumentView;
            // The view takes focus before the drag so the drag-drop loop starts from the active
            // control.
            view.Focus();
            var dragData = new DBObjectCollectionDragObject(items.ToList());
            view.DoDragDrop(dragData, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
        }

        /// <summary>
        /// Shutdown our background threads
        /// </summary>
        /// <param name="disposing"></param>
        protected override void ReleaseResources(bool disposing)
        {
            // This handler is unhooked on every call, even a repeated one.
            Selection.SelectionChanged -= this.SelectionChanged;

            // The guard makes a second call skip disposing the wait handles again.
            if (!this.Disposed)
            {
                this.Disposed = true;

                // Shutdown our threads
                inactivityCancelation.Set();
                inactivityCancelation.Dispose();
                stateChangeEvent.Set();
                stateChangeEvent.Dispose();
                // Each join waits at most 1 s; both threads are background threads, so one that is
                // still running does not keep the process alive.
                updateThread.Join(1000);
                updateWatchdog.Join(1000);
            }

            if (mapStateQuery != null)
            {
                // The handler is detached before the remote object is released, so no further
                // notifications reach this view.
                mapStateQuery.StateChanged -= MapStateQueryChanged;
                IXLAVO.RPC.Util.ReleaseRemoteObject(mapStateQuery);
                mapStateQuery = null;
            }

            // Call the base
            base.ReleaseResources(disposing);
        }
    }
}
