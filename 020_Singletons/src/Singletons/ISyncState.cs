using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// An interface for any class that needs to synchronise an IntegritiDatabase
    /// </summary>
    public interface ISyncState
    {
        Guid SourceId
        {
            get;
        }

        /// <summary>
        /// A set of types this synchronizer will synchornise upon.
        /// </summary>
        HashSet<EntityType> SynchronisedTypes
        {
            get;
        }

        /// <summary>
        /// A set of state types this synchronizer will synchornise upon.
        /// </summary>
        HashSet<EntityStateType> SynchronisedStateTypes
        {
            get;
        }

        /// <summary>
        /// If the types to trigger sync is set to null, the ISyncState will be triggered to synchronize when
        /// any table on the integriti database is updated. If this property has any values in it, it will
        /// only be triggered to synchronize when any of the tables declared in this property are updated.
        /// </summary>
        HashSet<Type> TypesToTriggerSync
        {
            get;
        }

        /// <summary>
        /// This synchronizer is disabled. It won't do anything until it's reenabled
        /// </summary>
        bool Disabled { get; set; }

        /// <summary>
        /// A single controller id, separate from the ValidControllers set.
        /// </summary>
        int ControllerId
        {
            get;
        }

        /// <summary>
        /// The highest synced row version number. Row versions are always handled as longs throughout the code.
        /// </summary>
        long HighestSyncedRowVersion
        {
            get;
            // Settable from outside the implementation, so the recorded high-water mark can be
            // moved forward once a batch has been handled.
            set;
        }

        /// <summary>
        /// The highest synced state row version number. Row versions are always handled as longs throughout the code.
        /// </summary>
        long HighestSyncedStateRowVersion
        {
            // Kept apart from HighestSyncedRowVersion, so entity changes and state changes are
            // each tracked against their own highest row version.
            get;
            set;
        }

        /// <summary>
        /// The valid controllers this ISyncState will synchronise upon.
        /// </summary>
        HashSet<int> ValidControllers
        {
            get;
        }

        /// <summary>
        /// The operator whose permissions limit the entities this synchronizer handles.
        /// </summary>
        long PermissionedToOperatorId { get; }

        /// <summary>
        /// Receives one batch of change records along with the session the changes go through and
        /// the AclFilterBuilder used to filter them.
        /// </summary>
        void ApplyChanges(ISession session, AclFilterBuilder filterBuilder, List<EntityChangeRecord> changeRecords);
    }
}
