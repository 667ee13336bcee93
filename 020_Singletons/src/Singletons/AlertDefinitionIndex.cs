/*
 * Keeps an in-memory two-way index between alerts and the entities they affect, so that
 * identifiers passed to BindIdentifiers can be turned into the alerts to notify. The constructor
 * fills the index from active alerts whose definition has RefreshAlertsOnLocationChange set.
 * Message events then keep it current: alert updates remap or drop an alert, and alert definition
 * changes edit the list of flagged definition IDs. BindIdentifiers reads the reverse map,
 * refilters against that list in a fresh session, and passes the result to NotifyAlerts.
 */
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public class AlertDefinitionIndex : AlertHandlerBase, IIdentifierBinder, IDisposable
    {
        /// <summary>
        /// IDs of definitions with RefreshAlertsOnLocationChange set. BindIdentifiers checks this
        /// list again at query time, so a flag change takes effect without remapping any alerts.
        /// </summary>
        private List<Guid> HandleLocationChangeOnlyDefinition = new List<Guid>();
        /// <summary>
        /// Alert ID to the identifiers last mapped for it, kept so that a later update can tell
        /// which reverse entries to drop.
        /// </summary>
        private Dictionary<Guid, List<TypedIdentifier>> alertToDefinitionMap = new Dictionary<Guid, List<TypedIdentifier>>();
        /// <summary>
        /// Reverse of the map above, keyed by each identifier's ID and holding the alert IDs that
        /// reference it.
        /// </summary>
        private Dictionary<object, List<Guid>> definitionToAlertMap = new Dictionary<object, List<Guid>>();

        public AlertDefinitionIndex(DatabaseManager context) : base(context)
        {
            LoadRefreshDefinitions();
            // Subscribing only after the load means update messages never modify the maps while
            // they are being filled.
            this.Source.MessagingServices.MessageReceived += MessageReceived;
        }

        private void LoadRefreshDefinitions()
        {
            using (var session = Source.GetSession())
            {
                HandleLocationChangeOnlyDefinition = session.CreateLinqQuery<AlertDefinition>().Where(o => o.RefreshAlertsOnLocationChange == true).Select(o => o.ID).ToList();

                // Also need a map of which alerts are applicable to which refresh alert defs
                var existingAlerts = session.CreateLinqQuery<Alert>().Where(o => Alert.ActiveAlertStates.Contains(o.State) && 
                    this.HandleLocationChangeOnlyDefinition.Contains(o.AlertDefinition.ID)).ToList();


                foreach (var alert in existingAlerts)
                {
                    // Entities that are null are skipped. The device, custom item and RTLS asset
                    // are appended so that the alert can be found through any one of them.
                    var values = alert.AffectedEntities.Where(o => o.Entity != null).Select(o => new TypedIdentifier(o.Entity)).ToList();

                    if (alert.IntegratedDevice != null)
                        values.Add(new TypedIdentifier(alert.IntegratedDevice));

                    if (alert.CustomItem != null)
                        values.Add(new TypedIdentifier(alert.CustomItem));

                    if (alert.RTLSAsset != null)
                        values.Add(new TypedIdentifier(alert.RTLSAsset));

                    MapNewAlert(alert.ID, values);
                }
            }
        }
        private void MessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            if (e.Message is AlertUpdatedMessage message)
            {
                AlertUpdated(message);
            }
            else if (e.Message is DataChangedMessage dataChangedMessage)
            {
                if (dataChangedMessage.EntityType == typeof(AlertDefinition))
                {
                    AlertDefinitionChanged(dataChangedMessage.Identities);
                }
            }
        }

        private void AlertDefinitionChanged(List<object> newIDs)
        {
            using (var session = Source.GetSession())
            {
                var defs = session.CreateLinqQuery<AlertDefinition>().Where(o => newIDs.Contains(o.ID));

                foreach (var def in defs)
                {
                    // Only the flagged list changes here; the maps are left untouched. Alerts of a
                    // newly flagged definition join the maps only when an update message for them
                    // arrives.
                    if (def.RefreshAlertsOnLocationChange == false)
                    {
                        if (HandleLocationChangeOnlyDefinition.Contains(def.ID))
                            HandleLocationChangeOnlyDefinition.Remove(def.ID);
                    }
                    else
                    {
                        if (!HandleLocationChangeOnlyDefinition.Contains(def.ID))
                            HandleLocationChangeOnlyDefinition.Add(def.ID);
                    }
                }
            }
        }

        private void AlertUpdated(AlertUpdatedMessage updatedMessage)
        {
            // Suppose an alert was mapped to E1 and E2 and the update lists E2 and E3. It is
            // removed from E1's list and kept on E2, and MapNewAlert below adds it to E3.
            if (alertToDefinitionMap.TryGetValue(updatedMessage.AlertID, out var prev))
            {
                foreach (var item in prev)
                {
                    if (definitionToAlertMap.TryGetValue(item.ID, out var existingAlerts))
                    {
                        if (updatedMessage.AlertState == Alert.AlertStates.Cleared || !updatedMessage.AffectedEntityIDs.Contains(item))
                            existingAlerts.Remove(updatedMessage.AlertID);
                    }
                }
            }

            // A cleared alert loses every reverse entry in the loop above, so dropping its forward
            // entry removes it entirely.
            if (updatedMessage.AlertState == Alert.AlertStates.Cleared) // no further processing required
            {
                alertToDefinitionMap.Remove(updatedMessage.AlertID);
                return;
            }

            MapNewAlert(updatedMessage.AlertID, updatedMessage.AffectedEntityIDs);
        }

        private void MapNewAlert(Guid foundID, List<TypedIdentifier> toProcess)
        {
            alertToDefinitionMap.SetSingle(foundID, toProcess);

            foreach (var item in toProcess)
            {
                // Creates an empty list first, so the indexer on the next line always finds the
                // key.
                if(!definitionToAlertMap.TryGetValue(item.ID, out var existingAlerts))
                    definitionToAlertMap.SetSingle(item.ID, new List<Guid>());

                // The check keeps each alert ID at most once per identifier when the same alert is
                // mapped again.
                if (!definitionToAlertMap[item.ID].Contains(foundID)) 
                    definitionToAlertMap[item.ID].Add(foundID);
            }
        }

        /// <summary>
        /// True once at least one alert is mapped, whether from the initial load or from an update.
        /// </summary>
        public bool IsBound => this.alertToDefinitionMap.Any();

        public void BindIdentifiers(IEnumerable<TypedIdentifier> ido)
        {
            List<Guid> alertIds = new List<Guid>();

            foreach (var id in ido)
            {
                if (definitionToAlertMap.TryGetValue(id.ID, out var existingAlerts))
                {
                    alertIds.AddRange(existingAlerts);
                }
            }

            // Returning here skips opening a session when no given identifier has any mapped
            // alerts.
            if (!alertIds.Any())
                return;

            // Several identifiers can point to the same alert, for example both its asset and an
            // affected entity. Deduplicating keeps the query list short.
            alertIds = alertIds.Distinct().ToList();

            using (var session = Source.GetSession())
            {
                // Refiltering by the flagged list drops alerts whose definition has been unflagged
                // since mapping. It also drops alerts added by updates for definitions that were
                // never flagged.
                var alertsToProcess = session.CreateLinqQuery<Alert>().Where(o => 
                    alertIds.Contains(o.ID) && HandleLocationChangeOnlyDefinition.Contains(o.AlertDefinition.ID)).ToList();

                NotifyAlerts(alertsToProcess, session);
            }
        }

        protected override void DisposeManaged()
        {
            // Detaches the handler so that messages no longer reach this index after disposal.
            this.Source.MessagingServices.MessageReceived -= MessageReceived;
            base.DisposeManaged();
        }
    }
}
