/*
 * Holds the sync state for one third-party integrated device: which entity, state and trigger
 * types it syncs, which controller IDs belong to it, its row-version watermarks, and a map from
 * local entity IDs to the IDs the third party uses. The constructor builds all of this from the
 * device and the session. ApplyChanges turns change records into pending syncs on a concurrent
 * queue and wakes the server's sync queue. ProcessPendingSyncs drains up to 500 of them, hands
 * them to the integration's synchroniser, then stores returned third-party IDs, pushes watermarks
 * and records warnings. Instances compare equal by device ID.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Logging;
using IXLAVO.ORM;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.ORM.Mapping;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Singletons
{
  public sealed partial class ThirdPartyDeviceSync : DeviceSyncBase, ISyncState
  {
    public bool Disabled
    {
      get { return disabled; }
      set { disabled = value; }
    }

    /// <summary>
    /// Cap on items taken from the queue per ProcessPendingSyncs call; anything beyond it stays
    /// queued for a later call.
    /// </summary>
    private const int MaxSyncBatchSize = 500;
    private IIntegrationSummary integrationSummary;
    /// <summary>
    /// Entity types whose changes reach this device: synchroniser entity types, owners of
    /// synchronised state types, provider types, and User when credential auto-generation or
    /// revocation is configured.
    /// </summary>
    private HashSet<EntityType> synchronisedTypes;
    private HashSet<EntityStateType> synchronisedStateTypes;
    private HashSet<Type> typesToTriggerSync;
    /// <summary>
    /// Controller IDs linked to this device; if there are none and the integration is a controller
    /// sync provider, the constructor adds 0.
    /// </summary>
    private HashSet<int> validControllers;
    /// <summary>
    /// Both watermarks start from the device's stored status, or 0 when it has no status row.
    /// </summary>
    private long highestSyncedRowVersion;
    private long highestSyncedStateRowVersion;
    private bool disabled;
    private ThirdPartyDeviceSync.DeviceSettings device;
    private long permissionedToOperatorId;
    /// <summary>
    /// Local entity ID mapped to (ThirdPartyEntityId row ID, third-party ID string);
    /// ApplyThirdPartyIds keeps it in step with the ThirdPartyEntityId rows it saves or deletes.
    /// </summary>
    private Dictionary<long, ValueTuple<Guid, string>> syncedThirdPartyEntities;
    /// <summary>
    /// Settings of each device that has a generate or revoke user filter: the device itself, or
    /// else the child endpoints of a system.
    /// </summary>
    private List<ThirdPartyDeviceSync.DeviceSettings> autoGenerateOrRevokeCredentialDevices;
    /// <summary>
    /// A ConcurrentQueue lets enqueues and dequeues overlap without extra locking.
    /// </summary>
    private ConcurrentQueue<PendingEntitySync> pendingSyncs;

    public ThirdPartyDeviceSync(ISession session, IntegratedDevice integratedDevice, IIntegrationSummary summary)
    {
      validControllers = new HashSet<int>();
      autoGenerateOrRevokeCredentialDevices = new List<ThirdPartyDeviceSync.DeviceSettings>();
      pendingSyncs = new ConcurrentQueue<PendingEntitySync>();
      IntegrationSummary = summary;
      Device = new ThirdPartyDeviceSync.DeviceSettings(integratedDevice);
      // With no associated card template, the site default's card template is used, or 0 when the
      // site defaults have none; the generation template below falls back the same way with its
      // own load.
      if(Device.AssociatedCardTemplateID == 0L)
      {
        ThirdPartyDeviceSync.DeviceSettings settings = Device;
        CardTemplate template = ControllerIdAllocator.LoadSiteDefaults(session, integratedDevice.Site.ID).CardTemplate;
        long templateId;
        if(template == null)
        {
          templateId = 0L;
        }
        else
        {
          templateId = template.ID;
        }
        settings.AssociatedCardTemplateID = templateId;
      }
      if(Device.GenerationCardTemplateID == 0L)
      {
        ThirdPartyDeviceSync.DeviceSettings settings = Device;
        CardTemplate template = ControllerIdAllocator.LoadSiteDefaults(session, integratedDevice.Site.ID).CardTemplate;
        long templateId;
        if(template == null)
        {
          templateId = 0L;
        }
        else
        {
          templateId = template.ID;
        }
        settings.GenerationCardTemplateID = templateId;
      }
      // Any null link in the chain (device or operator) leaves the operator ID at 0.
      long? operatorId = integratedDevice?.IntegritiAPIOperator?.ID;
      PermissionedToOperatorId = operatorId.GetValueOrDefault();
      // A device with no status row starts both watermarks at 0.
      IntegratedDeviceState rowState = integratedDevice.Status;
      long rowVersion;
      if(rowState == null)
      {
        rowVersion = 0L;
      }
      else
      {
        rowVersion = rowState.HighestSyncedRowVersion;
      }
      HighestSyncedRowVersion = rowVersion;
      IntegratedDeviceState stateState = integratedDevice.Status;
      long stateRowVersion;
      if(stateState == null)
      {
        stateRowVersion = 0L;
      }
      else
      {
        stateRowVersion = stateState.HighestSyncedStateRowVersion;
      }
      HighestSyncedStateRowVersion = stateRowVersion;
      // ToList runs the query before ToDictionary, so the map is built in memory; two rows with
      // the same Entity_ID for this device would make ToDictionary throw.
      QueryableORMData<ThirdPartyEntityId> queryableOrmData = session.CreateLinqQuery<ThirdPartyEntityId>();
      SyncedThirdPartyEntities = queryableOrmData
        .Where(entityId => entityId.IntegratedDevice_ID == integratedDevice.ID)
        .ToList()
        .ToDictionary(entityId => entityId.Entity_ID, entityId => new ValueTuple<Guid, string>(entityId.ID, entityId.ThirdPartyId));
      // The device itself is used when it has either filter; only otherwise, and only if it is a
      // system, its children that have a filter are used instead.
      IAutoGenerateExternalCredentials generateExternalCredentials = integratedDevice as IAutoGenerateExternalCredentials;
      if(generateExternalCredentials != null && (generateExternalCredentials.AutoGenerateCredentialUserFilter != null || generateExternalCredentials.AutoRevokeCredentialUserFilter != null))
        AutoGenerateOrRevokeCredentialDevices.Add(new ThirdPartyDeviceSync.DeviceSettings(integratedDevice));
      else if(integratedDevice is IntegratedSystem integratedSystem)
        AutoGenerateOrRevokeCredentialDevices.AddRange(integratedSystem.Children
          .Where(endpoint => endpoint is IAutoGenerateExternalCredentials credentials && (credentials.AutoGenerateCredentialUserFilter != null || credentials.AutoRevokeCredentialUserFilter != null))
          .Select(endpoint => new ThirdPartyDeviceSync.DeviceSettings(endpoint)));
      // When the integration is not an IEntitySynchroniser, typeArray stays null and all three
      // sets start empty.
      IEntitySynchroniser entitySynchroniser = Integration as IEntitySynchroniser;
      IEnumerable<Type> typeArray;
      if(entitySynchroniser == null)
      {
        typeArray = null;
      }
      else
      {
        typeArray = entitySynchroniser.GetSynchronisedTypes();
      }
      // Entity subclasses become EntityType values; direct subclasses of EntityState become state
      // types through their TypeIdAttribute, which each must carry; every type not assignable to
      // Entity goes into the trigger set.
      SynchronisedTypes = typeArray?.Where(type => typeof(Entity).IsAssignableFrom(type)).Select(type => EntityManager.GetEntityType(type)).ToHashSet() ?? new HashSet<EntityType>();
      SynchronisedStateTypes = typeArray?.Where(type => type.BaseType == typeof(IXLAVO.Integriti.DbObjects.EntityState)).Select(type => (EntityStateType) type.GetCustomAttribute<TypeIdAttribute>().Value).ToHashSet() ?? new HashSet<EntityStateType>();
      TypesToTriggerSync = typeArray?.Where(type => !typeof(Entity).IsAssignableFrom(type)).ToHashSet() ?? new HashSet<Type>();
      // A synced state type needs its owner synced too: a concrete owner is added to
      // SynchronisedTypes, while an abstract owner must already be covered by some listed type
      // assignable to it, or construction fails.
      foreach(Type current in typeArray ?? Enumerable.Empty<Type>())
      {
        if(current.BaseType == typeof(IXLAVO.Integriti.DbObjects.EntityState))
        {
          Type type = EntityTypes.GetStateOwnerType(current);
          if(type.IsAbstract)
          {
            if(!typeArray.Any<Type>(new Func<Type, bool>(type.IsAssignableFrom)))
              throw new InvalidOperationException(string.Format(StringTable.ReadString(16669), current, type));
          }
          else
            SynchronisedTypes.Add(EntityManager.GetEntityType(type));
        }
      }
      // Merges the credential and controller providers' sets into this device's sets; duplicates
      // are absorbed by the hash sets.
      foreach(IEntitySync entitySync in GetSyncProviders())
      {
        foreach(EntityType entityType in entitySync.SynchronisedTypes)
          SynchronisedTypes.Add(entityType);
        foreach(EntityStateType stateType in entitySync.SynchronisedStateTypes)
          SynchronisedStateTypes.Add(stateType);
        foreach(Type triggerType in entitySync.TypesToTriggerSync)
          TypesToTriggerSync.Add(triggerType);
      }
      // Auto-generation or revocation of credentials depends on user changes, so User is synced
      // whenever such a device exists.
      if(AutoGenerateOrRevokeCredentialDevices.Any())
      {
        SynchronisedTypes.Add(EntityType.User);
      }
      QueryableORMData<ThirdPartyController> queryableOrmData1 = session.CreateLinqQuery<ThirdPartyController>();
      // Only controllers whose third-party system device is this device count; the query runs at
      // ToList.
      IQueryable<ThirdPartyController> ofType = queryableOrmData1.Where(controller => controller.ThirdPartySystemDevice.ID == integratedDevice.ID);
      ValidControllers = ofType.Select(controller => controller.ID).ToList().ToHashSet();
      if(!ValidControllers.Any())
      {
        if(Integration is IThirdPartyControllerSyncProvider)
          ValidControllers.Add(0);
      }
    }

    /// <summary>
    /// Guid.Empty when there is no device or device info.
    /// </summary>
    public Guid DeviceGuid => Device?.DeviceInfo?.ID ?? Guid.Empty;

    public IIntegrationSummary IntegrationSummary
    {
      get => this.integrationSummary;
      private set => this.integrationSummary = value;
    }

    public HashSet<EntityType> SynchronisedTypes
    {
      get => this.synchronisedTypes;
      private set => this.synchronisedTypes = value;
    }

    public HashSet<EntityStateType> SynchronisedStateTypes
    {
      get => this.synchronisedStateTypes;
      private set => this.synchronisedStateTypes = value;
    }

    public HashSet<Type> TypesToTriggerSync
    {
      get => this.typesToTriggerSync;
      set => this.typesToTriggerSync = value;
    }

    public HashSet<int> ValidControllers
    {
      get => this.validControllers;
      private set => this.validControllers = value;
    }

    public long HighestSyncedRowVersion
    {
      get => this.highestSyncedRowVersion;
      set => this.highestSyncedRowVersion = value;
    }

    public long HighestSyncedStateRowVersion
    {
      get => this.highestSyncedStateRowVersion;
      set => this.highestSyncedStateRowVersion = value;
    }

    internal ThirdPartyDeviceSync.DeviceSettings Device
    {
      get => this.device;
      private set => this.device = value;
    }

    public long PermissionedToOperatorId
    {
      get => this.permissionedToOperatorId;
      private set => this.permissionedToOperatorId = value;
    }

    public Dictionary<long, ValueTuple<Guid, string>> SyncedThirdPartyEntities
    {
      get => this.syncedThirdPartyEntities;
      set => this.syncedThirdPartyEntities = value;
    }

    internal List<ThirdPartyDeviceSync.DeviceSettings> AutoGenerateOrRevokeCredentialDevices
    {
      get => this.autoGenerateOrRevokeCredentialDevices;
      set => this.autoGenerateOrRevokeCredentialDevices = value;
    }

    /// <summary>
    /// Count at the moment of reading; the queue may change right after.
    /// </summary>
    public int PendingSyncCount => this.pendingSyncs.Count;

    public void ApplyChanges(
      ISession session,
      AclFilterBuilder context,
      List<EntityChangeRecord> records)
    {
      // An empty batch returns before any warning group is created or the sync queue is woken.
      if(!records.Any<EntityChangeRecord>())
        return;
      // The group is released in finally; if an exception occurs before the lookups, it is
      // released with an empty list.
      Guid id = WarningCache.Instance.CreateWarningGroup();
      HashSet<long> entityIds = new HashSet<long>();
      List<Guid> list = new List<Guid>();
      try
      {
        Guid docNumber = Device.DeviceInfo.ID;
        foreach(EntityChangeRecord change in records)
        {
          // Copies the record's change type, row version and author onto an interface-level change
          // built from the entity.
          IXLAVO.Integriti.Integration.IntegritiInterface.EntityChange entityChange = IXLAVO.Integriti.Integration.IntegritiInterface.EntityChange.Create(change.Entity);
          entityChange.ChangeType = change.ChangeType;
          entityChange.RowVersion = change.RowVersion;
          entityChange.ChangedBy = change.ChangedBy;
          // Every record's entity ID is collected, even when HandleEntityChange yields no pending
          // syncs for it.
          entityIds.Add(change.EntityID);
          // A null result from HandleEntityChange is treated as no pending syncs.
          foreach(PendingEntitySync pendingEntitySync in HandleEntityChange(session, context, entityChange) ?? new List<PendingEntitySync>())
            EnqueuePendingSync(pendingEntitySync);
        }
        if(System.Linq.Enumerable.Any<long>(entityIds))
        {
          Dictionary<Guid, HashSet<long>> integrationIdToEntityIdsMap = new Dictionary<Guid, HashSet<long>>();
          integrationIdToEntityIdsMap.Add(docNumber, entityIds);
          // Both lookups search data-sync-error warnings for the collected entities under this
          // device and differ only in their string key; the union drops IDs found by both.
          ICollection<Guid> guids1 = WarningCache.Instance.FindWarningIdsByGroup(session, id, WarningType.IntegrationDataSyncError, StringTable.ReadString(15850), integrationIdToEntityIdsMap);
          ICollection<Guid> guids2 = WarningCache.Instance.FindWarningIdsByGroup(session, id, WarningType.IntegrationDataSyncError, StringTable.ReadString(15897), integrationIdToEntityIdsMap);
          list = System.Linq.Enumerable.ToList<Guid>(System.Linq.Enumerable.Union<Guid>(guids1, guids2));
        }
        // Wakes the server's sync queue after the new items are enqueued.
        Server.ServerContext.SyncQueue.Wake();
      }
      finally
      {
        WarningCache.Instance.ReleaseWarningGroup(id, list);
      }
    }

    /// <summary>
    /// Fills in known third-party IDs on the change and, for permission containers, on each
    /// permission's target; IDs not in the map are left unchanged.
    /// </summary>
    private void ApplyThirdPartyNames(IXLAVO.Integriti.Integration.IntegritiInterface.EntityChange change)
    {
      ValueTuple<Guid, string> idStringPair1;
      if(SyncedThirdPartyEntities.TryGetValue(change.EntityId, out idStringPair1))
        change.ThirdPartyId = idStringPair1.Item2;
      if(!(change is IXLAVO.Integriti.Integration.IntegritiInterface.PermissionContainerChange containerChange))
        return;
      foreach(IXLAVO.Integriti.Integration.IntegritiInterface.SimplePermission simplePermission in containerChange.RelevantPermissions)
      {
        ValueTuple<Guid, string> idStringPair2;
        if(SyncedThirdPartyEntities.TryGetValue(simplePermission.WhatID, out idStringPair2))
          simplePermission.WhatThirdPartyID = idStringPair2.Item2;
      }
    }

    internal void EnqueuePendingSync(
      IXLAVO.Integriti.Integration.IntegritiInterface.PendingEntitySync pendingSync)
    {
      this.pendingSyncs.Enqueue(pendingSync);
    }

    internal void ProcessPendingSyncs(ISession session)
    {
      // With nothing queued, or an integration that cannot sync entities, only the watermarks are
      // pushed; in the second case the queued items stay in the queue.
      if(!System.Linq.Enumerable.Any<PendingEntitySync>(this.pendingSyncs) || !(Integration is IEntitySynchroniser entitySynchroniser))
      {
        UpdateHighestRowVersions(HighestSyncedRowVersion, HighestSyncedStateRowVersion);
        return;
      }
      List<PendingEntitySync> list = new List<PendingEntitySync>();
      PendingEntitySync result;
      // The index test comes first, so once 500 items are taken no further item is dequeued and
      // then dropped by the loop.
      for(int index = 0; index < MaxSyncBatchSize && this.pendingSyncs.TryDequeue(out result); ++index)
        list.Add(result);
      // Covers the queue emptying between the Any check above and the dequeue loop.
      if(!System.Linq.Enumerable.Any<PendingEntitySync>(list))
        return;
      // Collapses entries that compare equal under PendingEntitySync's own equality, so each is
      // sent once per batch.
      List<PendingEntitySync> list1 = list.Distinct<PendingEntitySync>().ToList<PendingEntitySync>();
      try
      {
        // The synchroniser gets a separate map from local entity ID to third-party ID string,
        // built from the current map.
        IEnumerable<EntitySyncResult> entitySyncResults = entitySynchroniser.SyncEntityChanges(Device.DeviceInfo, list1, SyncedThirdPartyEntities.ToDictionary<KeyValuePair<long, ValueTuple<Guid, string>>, long, string>(entry => entry.Key, entry => entry.Value.Item2));
        // Third-party IDs are stored first, then watermarks pushed, then warnings recorded, all
        // from the same results.
        ApplyThirdPartyIds(session, entitySyncResults);
        UpdateHighestRowVersions(HighestSyncedRowVersion, HighestSyncedStateRowVersion);
        RecordSyncWarnings(session, entitySyncResults);
        // Logs the number of results and the batch's non-delete and delete counts for this device.
        Log.Write(LogLevel.Trace, StringTable.ReadString(16420), (entitySyncResults != null ? entitySyncResults.Count<EntitySyncResult>() : 0), list1.Where<PendingEntitySync>(pending => !pending.IsDelete).Count<PendingEntitySync>(), list1.Where<PendingEntitySync>(pending => pending.IsDelete).Count<PendingEntitySync>(), Device.DeviceInfo.Name);
      }
      catch(Exception ex)
      {
        Log.WriteException(LogLevel.Error, ex, StringTable.ReadString(16558), list1.Count, Device.DeviceInfo.Name);
      }
    }

    /// <summary>
    /// First pass removes ID mappings for deletes; second pass saves mappings for successful
    /// non-delete syncs.
    /// </summary>
    private void ApplyThirdPartyIds(
      ISession session,
      IEnumerable<EntitySyncResult> results)
    {
      // A delete drops its mapping and ThirdPartyEntityId row when it succeeded, or when the
      // delete was of the entity itself, even if the third party reported failure.
      foreach(EntitySyncResult synchroniserResult in results.Where<EntitySyncResult>(item => item.Change != null && item.Change.IsDelete && item.Change.ToSync != null))
      {
        if(synchroniserResult.Success || synchroniserResult.Change.DeleteReason == EntityChangeDeleteType.DeletedEntity)
        {
          ValueTuple<Guid, string> valueTuple;
          if(SyncedThirdPartyEntities.TryGetValue(synchroniserResult.EntityId, out valueTuple))
          {
            SyncedThirdPartyEntities.Remove(synchroniserResult.EntityId);
            session.Delete<ThirdPartyEntityId>(valueTuple.Item1);
          }
        }
      }
      // Example: map {42 -> (g1, "A")}. A result for 42 with "B" finds g1, so its row is reloaded,
      // set to "B", saved and mapped as (g1, "B"). A result for 43 with "A" has no entry, the
      // search below finds (g1, "A"), and nothing is saved for 43.
      foreach(EntitySyncResult syncResult in results.Where<EntitySyncResult>(item => !item.Change.IsDelete && item.Success))
      {
        ValueTuple<Guid, string> valueTuple;
        if(!SyncedThirdPartyEntities.TryGetValue(syncResult.EntityId, out valueTuple) || valueTuple.Item2 != syncResult.ThirdPartyId)
        {
          // With no entry for this entity, the map is searched for any entry already holding the
          // returned third-party ID.
          if(valueTuple.Item1 == Guid.Empty)
            valueTuple = SyncedThirdPartyEntities.Values.ToList().FirstOrDefault(entry => entry.Item2 == syncResult.ThirdPartyId);
          if(valueTuple.Item1 == Guid.Empty || valueTuple.Item2 != syncResult.ThirdPartyId)
          {
            QueryableORMData<ThirdPartyEntityId> thirdPartyEntityIds = session.CreateLinqQuery<ThirdPartyEntityId>();
            // Reloads this entity's row for this device, or creates one when none exists, so a
            // save never adds a second row for the same entity and device.
            ThirdPartyEntityId existing = thirdPartyEntityIds.Where(item => item.Entity_ID == syncResult.EntityId && item.IntegratedDevice_ID == this.Device.DeviceInfo.ID).FirstOrDefault();
            if(existing == null)
            {
              existing = new ThirdPartyEntityId();
              existing.IntegratedDevice_ID = Device.DeviceInfo.ID;
              existing.Entity_ID = syncResult.EntityId;
            }
            existing.ThirdPartyId = syncResult.ThirdPartyId;
            session.Save(existing);
            // The map entry is refreshed with the saved row's ID and third-party ID.
            SyncedThirdPartyEntities[syncResult.EntityId] = new ValueTuple<Guid, string>(existing.ID, existing.ThirdPartyId);
          }
        }
      }
    }

    internal void ResetSyncState()
    {
      // Queued items are discarded by swapping in a new queue rather than draining the old one.
      this.pendingSyncs = new ConcurrentQueue<PendingEntitySync>();
      HighestSyncedRowVersion = 0L;
      HighestSyncedStateRowVersion = 0L;
      // Setting -1 makes the call below see 0 as an increase, so a reset row version is always
      // written. The state row version is reset and written the same way.
      Device.HighestSyncedRowVersion = -1L;
      Device.HighestSyncedStateRowVersion = -1L;
      UpdateHighestRowVersions(0L, 0L);
    }

    /// <summary>
    /// Each watermark only moves up; one state object is enqueued when either rises. Example:
    /// Device holds (10, 5); a call with (12, 5) sets 12 and enqueues (12, 5); a later call with
    /// (8, 4) changes nothing and enqueues nothing.
    /// </summary>
    internal void UpdateHighestRowVersions(long rowVersion, long stateRowVersion)
    {
      bool flag = false;
      if(rowVersion > Device.HighestSyncedRowVersion)
      {
        flag = true;
        Device.HighestSyncedRowVersion = rowVersion;
      }
      if(stateRowVersion > Device.HighestSyncedStateRowVersion)
      {
        flag = true;
        Device.HighestSyncedStateRowVersion = stateRowVersion;
      }
      if(!flag)
        return;
      // BuildDeviceState captures both watermarks at this moment for the server's state update
      // queue.
      Server.ServerContext.StateUpdates.Enqueue(Device.BuildDeviceState());
    }

    /// <summary>
    /// Finds existing sync-error warnings for the entities in this batch, then adds or updates a
    /// warning for each result that failed or carries warning details.
    /// </summary>
    private void RecordSyncWarnings(
      ISession session,
      IEnumerable<EntitySyncResult> results)
    {
      List<Guid> guidList = new List<Guid>();
      Guid id = WarningCache.Instance.CreateWarningGroup();
      try
      {
        Guid deviceId = Device.DeviceInfo.ID;
        // Results whose entity ID no longer resolves are left out of the lookup set.
        HashSet<long> foundEntityIds = results.Select<EntitySyncResult, Entity>(result => EntityLookup.Find(result.EntityId)).Where<Entity>(entity => entity != null).Select<Entity, long>(entity => entity.ID).ToHashSet<long>();
        WarningCache warningCache = WarningCache.Instance;
        IXLAVO.Integriti.DbObjects.WarningType warningType = WarningType.IntegrationDataSyncError;
        string s = StringTable.ReadString(15897);
        Dictionary<Guid, HashSet<long>> integrationIdToEntityIdsMap = new Dictionary<Guid, HashSet<long>>();
        integrationIdToEntityIdsMap.Add(deviceId, foundEntityIds);
        // The IDs found here are handed back when the warning group is released in finally.
        guidList = warningCache.FindWarningIdsByGroup(session, id, warningType, s, integrationIdToEntityIdsMap).ToList<Guid>();
        foreach(EntitySyncResult result in results)
        {
          if(!result.Success || result.WarningDetails != null)
          {
            WarningCache warningLog = WarningCache.Instance;
            // FindIntegratedDevice supplies a stand-alone device object holding only this device's
            // ID for the warning.
            IntegrationWarning integrationWarning = new IntegrationWarning(Device.FindIntegratedDevice(), WarningType.IntegrationDataSyncError);
            integrationWarning.AffectedEntity = EntityLookup.Find(result.EntityId);
            integrationWarning.Text = result.WarningDetails.Description;
            integrationWarning.Details = result.WarningDetails.Details;
            integrationWarning.SyncError = result.WarningDetails.Type;
            integrationWarning.AffectedType = StringTable.ReadString(15897);
            warningLog.AddOrUpdateWarning(integrationWarning);
          }
        }
      }
      finally
      {
        WarningCache.Instance.ReleaseWarningGroup(id, guidList);
      }
    }

    /// <summary>
    /// Returns zero, one or two providers from the server sync queue, depending on which provider
    /// interfaces the integration implements.
    /// </summary>
    public IEnumerable<IEntitySync> GetSyncProviders()
    {
      List<IEntitySync> providers = new List<IEntitySync>();
      if(Integration is IExternalCredentialSyncProvider)
        providers.Add(Server.ServerContext.SyncQueue.CredentialSync);
      if(Integration is IThirdPartyControllerSyncProvider)
        providers.Add(Server.ServerContext.SyncQueue.ControllerSync);
      return providers;
    }

    /// <summary>
    /// Two instances for the same device ID are equal, and GetHashCode below hashes that same ID so
    /// the two agree.
    /// </summary>
    public override bool Equals(object obj) => obj is ThirdPartyDeviceSync other && other.Device.DeviceInfo.ID == Device.DeviceInfo.ID;

    public override int GetHashCode() => Device.DeviceInfo.ID.GetHashCode();

    internal sealed partial class DeviceSettings
    {
      /// <summary>
      /// Converted device info taken from the integrated device at construction; its ID is the key
      /// for state, warnings and equality.
      /// </summary>
      public InterfaceTypes.DeviceInfo DeviceInfo
      {
        get => this.deviceInfo;
        private set => this.deviceInfo = value;
      }

      /// <summary>
      /// Watermarks last pushed to the state queue; the constructor does not set them, so they
      /// start at 0 and the first positive update is always pushed.
      /// </summary>
      private long highestSyncedRowVersion;
      private long highestSyncedStateRowVersion;
      /// <summary>
      /// Filter IDs, 0 when the device has no such filter.
      /// </summary>
      private long autoGenerateCredentialUserFilter;
      private long autoRevokeCredentialUserFilter;
      private bool deleteUsersWithNoCredentials;
      private ExternalCredentialType autoGenerateCredentialType;
      private bool send3rdPartyInvitations;
      private string emailCustomFieldKeyName;
      private string mobileNumberCustomFieldKeyName;
      private long associatedCardTemplateID;
      private long generationCardTemplateID;
      private SyncCardCredentials syncCard;
      private InterfaceTypes.DeviceInfo deviceInfo;

      public long HighestSyncedRowVersion
      {
        get => this.highestSyncedRowVersion;
        set => this.highestSyncedRowVersion = value;
      }

      public long HighestSyncedStateRowVersion
      {
        get => this.highestSyncedStateRowVersion;
        set => this.highestSyncedStateRowVersion = value;
      }

      /// <summary>
      /// The device's type is mapped to an IntegratedDeviceType, falling back to GenericDevice,
      /// then to a CLR type that is instantiated with only its ID set.
      /// </summary>
      public IntegratedDevice FindIntegratedDevice()
      {
        IntegratedDevice integratedDevice = Activator.CreateInstance(IntegratedDevice.ConvertDeviceType(IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceType(DeviceInfo.DeviceType, IntegratedDeviceType.GenericDevice))) as IntegratedDevice;
        integratedDevice.ID = DeviceInfo.ID;
        integratedDevice.AcceptChanges();
        return integratedDevice;
      }

      public IntegratedDeviceState BuildDeviceState()
      {
        // AcceptChanges sits between the ID and the watermark assignments, so only the two
        // watermarks are left as changes since acceptance.
        IntegratedDeviceState integratedDeviceState = new IntegratedDeviceState();
        integratedDeviceState.ID = DeviceInfo.ID;
        integratedDeviceState.AcceptChanges();
        integratedDeviceState.HighestSyncedRowVersion = HighestSyncedRowVersion;
        integratedDeviceState.HighestSyncedStateRowVersion = HighestSyncedStateRowVersion;
        return integratedDeviceState;
      }

      public long AutoGenerateCredentialUserFilter
      {
        get => this.autoGenerateCredentialUserFilter;
        private set => this.autoGenerateCredentialUserFilter = value;
      }

      public long AutoRevokeCredentialUserFilter
      {
        get => this.autoRevokeCredentialUserFilter;
        private set => this.autoRevokeCredentialUserFilter = value;
      }

      public bool DeleteUsersWithNoCredentials
      {
        get => this.deleteUsersWithNoCredentials;
        private set => this.deleteUsersWithNoCredentials = value;
      }

      public ExternalCredentialType AutoGenerateCredentialType
      {
        get => this.autoGenerateCredentialType;
        internal set => this.autoGenerateCredentialType = value;
      }

      public bool Send3rdPartyInvitations
      {
        get => this.send3rdPartyInvitations;
        internal set => this.send3rdPartyInvitations = value;
      }

      public string EmailCustomFieldKeyName
      {
        get => this.emailCustomFieldKeyName;
        internal set => this.emailCustomFieldKeyName = value;
      }

      public string MobileNumberCustomFieldKeyName
      {
        get => this.mobileNumberCustomFieldKeyName;
        internal set => this.mobileNumberCustomFieldKeyName = value;
      }

      public long AssociatedCardTemplateID
      {
        get => this.associatedCardTemplateID;
        internal set => this.associatedCardTemplateID = value;
      }

      public long GenerationCardTemplateID
      {
        get => this.generationCardTemplateID;
        internal set => this.generationCardTemplateID = value;
      }

      public SyncCardCredentials SyncCard
      {
        get => this.syncCard;
        internal set => this.syncCard = value;
      }

      /// <summary>
      /// Takes a snapshot of the device's settings at construction; later edits to the device are
      /// not seen by this object.
      /// </summary>
      public DeviceSettings(IntegratedDevice integratedDevice)
      {
        DeviceInfo = IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceInfo(integratedDevice);
        CardTemplate associatedTemplate = integratedDevice.AssociatedCardTemplate;
        AssociatedCardTemplateID = associatedTemplate == null ? 0L : associatedTemplate.ID;
        CardTemplate generationTemplate = integratedDevice.GenerationCardTemplate;
        GenerationCardTemplateID = generationTemplate == null ? 0L : generationTemplate.ID;
        if(integratedDevice is IAutoGenerateExternalCredentials generateExternalCredentials)
        {
          AutoGenerateCredentialType = generateExternalCredentials.AutoGenerateCredentialType;
          DBObjectFilter generateFilter = generateExternalCredentials.AutoGenerateCredentialUserFilter;
          AutoGenerateCredentialUserFilter = generateFilter == null ? 0L : generateFilter.ID;
          DBObjectFilter revokeFilter = generateExternalCredentials.AutoRevokeCredentialUserFilter;
          AutoRevokeCredentialUserFilter = revokeFilter == null ? 0L : revokeFilter.ID;
        }
        // An endpoint either inherits from its parent system or overrides; with no parent,
        // inheriting gives false and DoNotSync.
        if(integratedDevice is ExternalCredentialEndpoint ep)
        {
          switch(ep.OverrideDeleteUsersWithNoCredentials)
          {
            case BoolWithInheritFromParent.InheritFromParent:
              IntegratedSystem parent = ep.Parent;
              DeleteUsersWithNoCredentials = parent != null && parent.DeleteUsersWithNoCredentials;
              break;
            case BoolWithInheritFromParent.True:
              DeleteUsersWithNoCredentials = true;
              break;
            case BoolWithInheritFromParent.False:
              DeleteUsersWithNoCredentials = false;
              break;
          }
          switch(ep.SyncCard)
          {
            case SyncCardCredentialsWithInherit.Inherit:
              IntegratedSystem parentSystem = ep.Parent;
              SyncCard = parentSystem == null ? SyncCardCredentials.DoNotSync : parentSystem.SyncCard;
              break;
            case SyncCardCredentialsWithInherit.Sync:
              SyncCard = SyncCardCredentials.Sync;
              break;
            case SyncCardCredentialsWithInherit.DoNotSync:
              SyncCard = SyncCardCredentials.DoNotSync;
              break;
          }
        }
        // A system uses its own delete setting; this runs after the endpoint branch.
        if(integratedDevice is IntegratedSystem integratedSystem)
          DeleteUsersWithNoCredentials = integratedSystem.DeleteUsersWithNoCredentials;
        // Invitation settings come from the device's own config or, for an endpoint, its parent's
        // config.
        ISendExternalCredentialConfig config = integratedDevice as ISendExternalCredentialConfig;
        if(config == null)
          config = integratedDevice is IntegratedDeviceEndpoint endpoint ? endpoint.Parent : null;
        // Child config takes precedence over the device or parent config; the return skips that
        // block. With neither, the invitation flag stays false and both key names stay null.
        if(integratedDevice is ISendExternalCredentialChildConfig childConfig)
        {
          Send3rdPartyInvitations = childConfig.Send3rdPartyInvitations;
          EmailCustomFieldKeyName = childConfig.EmailCustomFieldKeyName;
          MobileNumberCustomFieldKeyName = childConfig.MobileNumberCustomFieldKeyName;
          return;
        }
        if(config != null)
        {
          Send3rdPartyInvitations = config.Send3rdPartyInvitations;
          EmailCustomFieldKeyName = config.EmailCustomFieldKeyName;
          MobileNumberCustomFieldKeyName = config.MobileNumberCustomFieldKeyName;
        }
      }
    }
  }
}
