namespace IXLAVO.Integriti.DbObjects.Messages
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.DbObjects.Alert;
    using IXLAVO.ORM;

    /// <summary>
    /// Broadcast by the alert service when an alert is claimed, unclaimed or finalized: the alert,
    /// the entities it affects, its new state and the kind of change.
    /// </summary>
    [Serializable]
    public class AlertUpdatedMessage : Message
    {
        public AlertUpdatedMessage(Guid alertID, List<TypedIdentifier> affectedEntityIDs, Alert.AlertStates alertState, AlertUpdateChangeType changeType)
        {
            AlertID = alertID;
            AffectedEntityIDs = affectedEntityIDs;
            AlertState = alertState;
            ChangeType = changeType;
        }

        public Guid AlertID { get; set; }

        public List<TypedIdentifier> AffectedEntityIDs { get; set; }

        public Alert.AlertStates AlertState { get; set; }

        public AlertUpdateChangeType ChangeType { get; set; }
    }
}
