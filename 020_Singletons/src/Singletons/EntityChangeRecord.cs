/*
 * Holds one changed database object together with its identity and the row versions read when the
 * record is built. Flags say whether the entity, its state, or both changed, alongside the change
 * type and who made it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Singletons
{
    public class EntityChangeRecord
    {
        long entityId;
        IXLAVO.ORM.DBObject entity;
        long rowVersion;
        long stateRowVersion;
        bool isStateChange;
        /// <summary>
        /// Starts true, so a new record counts as an entity change until a caller clears it;
        /// isStateChange starts false.
        /// </summary>
        bool isEntityChange = true;

        public EntityChangeRecord(IXLAVO.ORM.DBObject dbObject)
        { 
            Entity = dbObject; 
            // The ID is 0 when dbObject is null or GetIdentity does not return a boxed long; for
            // example, a boxed int 5 gives 0 because as long? fails on it.
            EntityID = (dbObject?.GetIdentity() as long?).GetValueOrDefault(); 
            if (dbObject is IXLAVO.Integriti.DbObjects.IRowVersionedObject rowVersioned)
            {
                RowVersion = rowVersioned.RowVersion;
                // Only an Entity with a non-null State supplies a state row version; any other
                // row-versioned object leaves StateRowVersion at 0.
                StateRowVersion = ((rowVersioned as IXLAVO.Integriti.DbObjects.Entity)?.State?.RowVersion).GetValueOrDefault();
            }
        }

        public long EntityID { get => entityId; set => entityId = value; }
        public IXLAVO.ORM.DBObject Entity { get => entity; set => entity = value; }
        public long RowVersion { get => rowVersion; set => rowVersion = value; }
        public long StateRowVersion { get => stateRowVersion; set => stateRowVersion = value; }
        public bool IsEntityChange { get => isEntityChange; set => isEntityChange = value; }
        public bool IsStateChange { get => isStateChange; set => isStateChange = value; }
        /// <summary>What kind of change this is; handed on to the integrations' entity changes.</summary>
        public IXLAVO.ORM.ChangeType ChangeType { get; set; }
        /// <summary>Who made the change (an operator's ID); handed on with the change.</summary>
        public long ChangedBy { get; set; }
    }
}
