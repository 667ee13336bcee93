using System;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace SaltoPlugin
{
    /// <summary>Members the entity manager's pieces call and no piece declares.</summary>
    public partial class SaltoEntityManager
    {
        /// <summary>The name the custom field base files this manager's fields under (as the sibling entity managers name theirs).</summary>
        private const string ENTITY_MANAGER_INTEGRATION_NAME = "SaltoEntityManager";

        /// <summary>Saves go through the batcher, which runs SetStateData once the burst of requests settles.</summary>
        private void RequestStateSave()
        {
            dispatcher.Debounce(SetStateData);
        }

        private static long GetRowVersion(PendingEntitySync change)
        {
            return change.RowVersion;
        }

        private static bool IsTimePeriodChange(PendingEntitySync change) => NaturalKey.GetEntityType(change.EntityId) == EntityType.TimePeriod;

        private static bool IsDoorChange(PendingEntitySync change) => NaturalKey.GetEntityType(change.EntityId) == EntityType.Door;

        private static bool IsDoorListChange(PendingEntitySync change) => NaturalKey.GetEntityType(change.EntityId) == EntityType.DoorList;

        private static bool IsPermissionGroupChange(PendingEntitySync change) => NaturalKey.GetEntityType(change.EntityId) == EntityType.PermissionGroup;

        private static bool IsUserChange(PendingEntitySync change) => NaturalKey.GetEntityType(change.EntityId) == EntityType.User;

        /// <summary>Records one sync outcome for the next report of queued statuses (FlushQueuedStatuses); the sender passes false for a delete.</summary>
        private void EnqueueSyncStatus(Type integritiType, bool wasSuccessful, bool isNotDelete)
        {
            lock (queuedStatusLock)
            {
                queuedEntitySyncStatuses.Add(new QueuedEntitySyncStatus { IntegritiType = integritiType, WasSuccessful = wasSuccessful, IsDelete = !isNotDelete });
            }
        }

        /// <summary>The lock-side field an entity field is bound to travels with the field entry.</summary>
        private static void MakeFieldAvailable(FieldEntryInfo field, SaltoFieldInfo saltoField)
        {
            field.SDKIdentifier = saltoField;
        }
    }

    /// <summary>The entity class that an entity id names.</summary>
    internal static class EntityClassFinder
    {
        internal static Type GetEntityClass(long entityId)
        {
            return EntityManager.GetEntityInfo(NaturalKey.GetEntityType(entityId)).Type;
        }
    }
}

namespace SaltoPlugin
{
    /// <summary>Element names of the SHIP request body (the namespace the request's table and attribute elements use).</summary>
    internal static class SaltoSHIPConstants
    {
        internal const string ObTagPrefix = "{http://dormakaba.com/integration/ship/request/v2}";
        internal const string XmlTagItem = ObTagPrefix + "item";
    }

    /// <summary>The request attribute name of an upsert-only field (the request type's own name).</summary>
    internal static class SaltoRequestAttributeName
    {
        internal const string UPDATE = nameof(SaltoSHIPRequestType.Update);
    }
}

namespace SaltoPlugin
{
    internal static partial class SaltoConstants
    {
        /// <summary>The two texts a true/false field may hold once upper-cased (the validator's message names them).</summary>
        internal const string ValueTrue = "TRUE";
        internal const string ValueFalse = "FALSE";
    }
}
