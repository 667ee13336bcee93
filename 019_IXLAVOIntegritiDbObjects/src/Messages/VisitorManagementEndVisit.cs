namespace IXLAVO.Integriti.DbObjects.Messages
{
    using System;

    /// <summary>
    /// A request to end visits at a door: the visitor configuration, the door and the direction
    /// through it, under the caller's unique id (the id that later closes it). Built by the
    /// application server's visitor proxy (037 VisitorManagementProxy.EndVisit).
    /// </summary>
    [Serializable]
    public class VisitorManagementEndVisit
    {
        public Guid ConfigurationId { get; set; }

        public long DoorId { get; set; }

        public VisitorManagementConfiguration.DoorDirection Direction { get; set; }

        public string UniqueId { get; set; }
    }
}
