namespace IXLAVO.Integriti.DbObjects.Messages
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.ORM;

    /// <summary>
    /// Tells the permission cache of the server instance that sent it to refresh the summaries of
    /// the given entities.
    /// </summary>
    [Serializable]
    public class PermissionCachesInvalidatedMessage : Message
    {
        public Guid OriginatingServerInstance { get; set; }

        public List<long> AffectedEntities { get; set; }
    }
}
