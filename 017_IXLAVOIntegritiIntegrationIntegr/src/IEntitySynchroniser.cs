/*
 * Contract for an entity-synchronisation plug-in: it declares which types it synchronises,
 * converts a single EntityChange to a DTO object, lists the entities associated with a change, and
 * syncs a sequence of pending changes.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using static IXLAVO.Util.Extensions;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public interface IEntitySynchroniser  : IPersistedConnection, IPluginDescription, IIntegrationSummary,
                                            ISpecifyTargetProcessorType, ISpecifyLicenseRequirements, ISpecifySupportedTransitions,
                                            IUseDefaultConfigurationEditor
    {
        IEnumerable<Type> GetSynchronisedTypes();

        Object ConvertToDTO(DeviceInfo deviceInfo, EntityChange change, Dictionary<long, string> thirdPartyIdMap);
        List<Entity> RetrieveAssociatedEntities(DeviceInfo deviceInfo, EntityChange change);

        /// <summary>
        /// Unlike ConvertToDTO, which handles one EntityChange, this takes a whole sequence of
        /// PendingEntitySync items and returns a sequence of EntitySyncResult.
        /// </summary>
        IEnumerable<EntitySyncResult> SyncEntityChanges(DeviceInfo deviceInfo, IEnumerable<PendingEntitySync> changes,
                                                                        Dictionary<long, string> thirdPartyIdMap);
    }
}
