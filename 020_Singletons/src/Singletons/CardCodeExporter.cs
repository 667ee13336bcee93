/*
 * Connects the owning lift service to the device sync manager as an ISyncState participant through
 * a two-stage lifecycle. Start marks the exporter as syncing, Register then joins the sync manager
 * and requests a sync, and Unregister and Stop reverse those steps. The isSyncing and enabled
 * flags gate each step, so a repeated or out-of-order call returns early. Both Stop and Unregister
 * copy lastEntityId into the service's shared status data as the user sync row version. The
 * type-set properties report which entity and state types the exporter covers.
 */
using System;
using System.Collections.Generic;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon;

namespace Singletons
{
    internal partial class CardCodeExporter : ISyncState
    {
        readonly SchindlerLiftService reviewService;
        bool isSyncing;
        bool enabled;
        public IXLAVO.Integriti.Common.Communication.SchindlerPORTIntegrationServiceSettings Settings;
        long lastEntityId;
        int userSyncErrorCount;
        readonly ILiftAccessService errorHandler;

        bool disabled = false;
        long highestSyncedRowVersion = 0;
        long permissionedToOperatorId;
        /// <summary>
        /// Stays null when no custom card codec is configured, because the constructor builds it
        /// only from a non-null SDLdb_CustomCardCodec setting.
        /// </summary>
        IXLAVO.Integriti.DbObjects.CodeSnippetCardCodec cardCodec;
        long highestSyncedStateRowVersion = 0;

        internal EventHandler SyncCompleted;
        readonly IEntityFieldFormatter codeFormatter;

        public string ServiceAddress = "";
        public int SyncRetryLimit = 3;

        public readonly Guid HandlerId = new Guid("9219e39f-d59d-4b32-9354-84dea2939b76");

        public CardCodeExporter(SchindlerLiftService service, ILiftAccessService errorHandler, IEntityFieldFormatter codeFormatter)
        {
            this.reviewService = service;
            // Seeded from the row version already stored in the service's status data, so it
            // starts where the last persisted sync ended.
            PermissionedToOperatorId = reviewService._schindlerStatusData.UserSyncRowVersion;
            this.errorHandler = errorHandler;
            this.codeFormatter = codeFormatter;

            ServiceAddress = reviewService.ServiceSettings.RestAPIURL;
            Settings = reviewService.ServiceSettings;

            if (Settings.SDLdb_CustomCardCodec != null)
            {
                cardCodec = new IXLAVO.Integriti.DbObjects.CodeSnippetCardCodec(reviewService.ServiceSettings.SDLdb_CustomCardCodec);
            }
        }

        public int ControllerId
        {
            get
            {
                // Always 0 for this exporter.
                return 0;
            }
        }

        public int UserSyncErrorCount
        {
            get { return userSyncErrorCount; }
            private set { userSyncErrorCount = value; }
        }

        public Guid SourceId
        {
            get { return reviewService.Id; }
        }

        /// <summary>
        /// Only stores the value; none of the lifecycle methods in this class read or set it.
        /// </summary>
        public bool Disabled
        {
            get
            {
                return disabled;
            }
            set
            {
                disabled = value;
            }
        }

        public long HighestSyncedRowVersion { get => highestSyncedRowVersion; set => highestSyncedRowVersion = value; }
        public HashSet<int> ValidControllers { get => DomainObjectsRequiredForSync.DESCarouselMap(); }

        public long PermissionedToOperatorId { get => permissionedToOperatorId; private set => permissionedToOperatorId = value; }

        /// <summary>
        /// Removes EntityStateType.None from the set returned by
        /// DomainObjectsRequiredForSync.StateTypes, so only concrete states are reported.
        /// </summary>
        public HashSet<EntityStateType> SynchronisedStateTypes { get { var tmp = DomainObjectsRequiredForSync.StateTypes(); tmp.Remove(EntityStateType.None); return tmp; } }

        public long HighestSyncedStateRowVersion { get => highestSyncedStateRowVersion; set => highestSyncedStateRowVersion = value; }

        public void ScheduleSync()
        {
            HeartBeat(0);
        }

        public void Start()
        {
            // Start only sets the flag and logs; joining the sync manager waits for Register.
            if (isSyncing)
            {
                return;
            }
            isSyncing = true;

            reviewService.PublishStatus();
            reviewService.AddReviewEntry(ReviewBase.Levels.Admin, ReviewBase.Transitions.DriverCommand, string.Format(ResourceStrings.FromMilliseconds(191666), reviewService.ServiceSettings.Name));
        }

        public void Register()
        {
            // Register needs Start first, so calling it before Start, or a second time while
            // enabled, does nothing.
            if (!isSyncing || enabled)
            {
                return;
            }
            enabled = true;

            DeviceSyncManager.Instance.Register(this);
            DeviceSyncManager.Instance.RequestSync(SourceId);
            reviewService.PublishStatus();
            reviewService.AddReviewEntry(ReviewBase.Levels.Admin, ReviewBase.Transitions.DriverCommand, string.Format(ResourceStrings.FromMilliseconds(191739), reviewService.ServiceSettings.Name));
        }

        public void Stop()
        {
            // Returns only when neither stage is active, so Stop still tears down a registration
            // left behind after isSyncing was cleared.
            if (!isSyncing && !enabled)
            {
                return;
            }
            isSyncing = false;

            if (enabled)
            {
                Unregister();
            }
            TrySyncRowVersion();
            reviewService.AddReviewEntry(ReviewBase.Levels.Admin, ReviewBase.Transitions.DriverCommand, string.Format(ResourceStrings.FromMilliseconds(164324), reviewService.ServiceSettings.Name));
        }

        public void Unregister()
        {
            if (!enabled)
            {
                return;
            }
            enabled = false;

            // Cancels any queued request for this SourceId before leaving the manager.
            DeviceSyncManager.Instance.CancelPendingSync(SourceId);
            DeviceSyncManager.Instance.Unregister(SourceId);
            TrySyncRowVersion();
            reviewService.AddReviewEntry(ReviewBase.Levels.Admin, ReviewBase.Transitions.DriverCommand, string.Format(ResourceStrings.FromMilliseconds(191818), reviewService.ServiceSettings.Name));
        }

        /// <summary>
        /// Saves lastEntityId as the user sync row version only when it is positive and not behind
        /// the stored value. For example, with 100 stored, a lastEntityId of 120 writes 120 and
        /// publishes status, while 80 or 0 leaves 100 untouched; an equal value writes and
        /// publishes again.
        /// </summary>
        void TrySyncRowVersion()
        {
            if (lastEntityId <= 0)
            {
                return;
            }
            if (reviewService._schindlerStatusData.UserSyncRowVersion > lastEntityId)
            {
                return;
            }
            PermissionedToOperatorId = lastEntityId;
            reviewService._schindlerStatusData.UserSyncRowVersion = lastEntityId;
            reviewService.PublishStatus();
        }

        /// <summary>
        /// Removes Unknown, Group, AccessGroup and Holiday from the set returned by
        /// DomainObjectsRequiredForSync.Types.
        /// </summary>
        public HashSet<EntityType> SynchronisedTypes { get { var tmp = DomainObjectsRequiredForSync.Types(); tmp.Remove(EntityType.Unknown); tmp.Remove(EntityType.Group); tmp.Remove(EntityType.AccessGroup); tmp.Remove(EntityType.Holiday); return tmp; } }
        public HashSet<Type> TypesToTriggerSync
        {
            get
            {
                // The required domain types minus User, Card, PermissionGroup, TimePeriod and
                // Holiday are returned.
                var tmp = DomainObjectsRequiredForSync.TypesAsType();
                tmp.Remove(typeof(User));
                tmp.Remove(typeof(Card));
                tmp.Remove(typeof(PermissionGroup));
                tmp.Remove(typeof(TimePeriod));
                tmp.Remove(typeof(Holiday));
                return tmp;
            }
        }
    }
}
