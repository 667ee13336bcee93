// Members the elevator user sync (020: VeldadexElevatorClient, VeldadexAccessEventPoller, EntitySyncWorker) reads.
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    public partial class VeldadexElevatorIntegrationServiceSettings
    {
        /// <summary>The tenant the synchronised persons are filed under in the elevator system.</summary>
        [IRCategory("User Sync"), IRDisplayName("Tenant Id")]
        public long TenantId { get; set; }

        /// <summary>Minutes between two reads of the elevator access log when nothing wakes the reader earlier.</summary>
        [IRCategory("Review Logger"), IRDisplayName("Sync Period (minutes)")]
        [DefaultValue(15)]
        public int SyncPeriodMinutes { get; set; } = 15;
    }

    public partial class VeldadexServiceData
    {
        /// <summary>False while the full user download after a start is under way.</summary>
        [IRCategory("Service Data"), IRDisplayName("Initial Sync Complete")]
        public bool InitialSyncComplete { get; set; }
    }
}
