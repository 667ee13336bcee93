using System;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin
{
    /// <summary>Where one queued sync of an entity stands (the report of queued statuses lists the failed and pending ones).</summary>
    public enum SaltoSyncState
    {
        Synced,
        Pending,
        RemoveFailed,
    }

    /// <summary>Names the entity type in the report of queued sync statuses.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class QueueForSaltoSyncAttribute : Attribute
    {
        public QueueForSaltoSyncAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    internal static class SaltoPluginEntityTypes
    {
        /// <summary>The type the sync report groups a record type under: the lock record that stands for it, which names it.</summary>
        internal static Type GetSaltoPluginEntityType(this Type integritiType) => PluginEntityTypes[integritiType];

        private static readonly System.Collections.Generic.Dictionary<Type, Type> PluginEntityTypes = new System.Collections.Generic.Dictionary<Type, Type>
        {
            { typeof(IXLAVO.Integriti.DbObjects.User), typeof(SaltoDBUser) },
            { typeof(IXLAVO.Integriti.DbObjects.Door), typeof(SaltoDBDoor) },
            { typeof(IXLAVO.Integriti.DbObjects.DoorList), typeof(SaltoDBZone) },
            { typeof(IXLAVO.Integriti.DbObjects.PermissionGroup), typeof(SaltoDBGroup) },
            { typeof(IXLAVO.Integriti.DbObjects.TimePeriod), typeof(SaltoDBTimezoneTable) },
        };
    }

    public partial class SaltoEntityManager
    {
        public partial class QueuedEntitySyncStatus
        {
            public Type Type => IntegritiType;

            /// <summary>A failed delete stays a failed removal; any other failed sync waits for the next one.</summary>
            public SaltoSyncState State => WasSuccessful ? SaltoSyncState.Synced : IsDelete ? SaltoSyncState.RemoveFailed : SaltoSyncState.Pending;
        }
    }

    /// <summary>The keys of the integration's status texts.</summary>
    internal static class ILanguageStringsIntegration
    {
        internal const string SaltoBatchPendingType = nameof(SaltoBatchPendingType);
        internal const string SaltoSyncStateRemoveFailed = nameof(SaltoSyncStateRemoveFailed);
        internal const string SaltoSyncStatePending = nameof(SaltoSyncStatePending);
        internal const string SaltoSyncStatePendingReasons = nameof(SaltoSyncStatePendingReasons);
    }

    /// <summary>
    /// The integration's status texts, which are not in the source: written from their keys and the
    /// arguments their callers format into them.
    /// </summary>
    internal static class LanguageManager
    {
        internal static string GetString(string key)
        {
            switch (key)
            {
                case ILanguageStringsIntegration.SaltoBatchPendingType: return "{0} of {1} {2}";
                case ILanguageStringsIntegration.SaltoSyncStateRemoveFailed: return "failed to remove";
                case ILanguageStringsIntegration.SaltoSyncStatePending: return "pending";
                case ILanguageStringsIntegration.SaltoSyncStatePendingReasons: return "{0} of {1} items {2}:\n{3}";
                default: return key;
            }
        }
    }
}

namespace IXLAVO.Integriti
{
    internal static class Extensions
    {
        /// <summary>Writes a review with its transition through the plug-in's logger.</summary>
        internal static void Logging_LogTransition(LoggingOracle logger, string message, DeviceInfo device, DeviceInfo parentDevice, Transitions transition, Levels level, DateTimeOffset dateTime)
        {
            logger.WriteReview(message, device, parentDevice, transition, level, dateTime);
        }
    }
}
