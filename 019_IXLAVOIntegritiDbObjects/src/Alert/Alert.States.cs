namespace IXLAVO.Integriti.DbObjects.Alert
{
    using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
    using IXLAVO.ORM;

    public partial class Alert : DBObject, ICustomFieldProvidor, ILocationProvider
    {
        /// <summary>
        /// Stored as a byte; Unclaimed is zero, so a default value reads as Unclaimed.
        /// </summary>
        public enum AlertStates : byte
        {
            Claimed = 1,
            Finalized = 2,
            Unclaimed = 0,

            // Other names the client uses: a new (started, pending) alert is unclaimed; a closed,
            // resolved or processed one is finalized.
            Started = Unclaimed,
            Pending = Unclaimed,
            Closed = Finalized,
            Resolved = Finalized,
            Processed = Finalized,
            Finalised = Finalized,

            // Names the server's alert summary and map monitor use.
            WaitingForAck = Unclaimed,
            UnacknowledgedAlertExists = Claimed,
            Cleared = Finalized
        }
    }
}
