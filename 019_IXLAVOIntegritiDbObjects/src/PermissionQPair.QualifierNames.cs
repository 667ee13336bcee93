using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class PermissionQPair
    {
        /// <summary>
        /// The lock plug-in (056) names the pair's "When" entity its qualifier and the pair's Invert its inversion.
        /// </summary>
        [JsonIgnore]
        public Entity Qualifier { get { return When; } set { When = value; } }

        [JsonIgnore]
        public bool Inverted { get { return Invert; } set { Invert = value; } }

        /// <summary>
        /// True when the pair allows its doors at all times (no qualifier, not inverted, not expired).
        /// </summary>
        [JsonIgnore]
        public bool AlwaysAllowDoors => GetConditionStatementType() == ConditionType.Always;
    }

    public abstract partial class ExpiringPermissionQpair
    {
        /// <summary>
        /// The qualifier found along the path by which the pair's item was reached (056's AssignQualifiedEntity).
        /// </summary>
        [JsonIgnore]
        public Entity EntityAtPath { get { return When; } set { When = value; } }

        /// <summary>
        /// Set when the item was reached through a supergroup, so the pair applies to the whole supergroup.
        /// </summary>
        [JsonIgnore]
        public bool AllInSupergroup { get; set; }
    }

    public partial class UserPermission
    {
        [JsonIgnore]
        public Entity PermissionItem { get { return What; } set { What = value; } }

        [JsonIgnore]
        public bool ExtraLongDoorOpenTime { get; set; }

        [JsonIgnore]
        public bool IgnoreDeadbolt { get; set; }

        [JsonIgnore]
        public bool LockdownOverride { get; set; }

        /// <summary>
        /// An allowed item; a door or door list only when entry or exit through it is permitted.
        /// </summary>
        public bool Check() => What != null && !Deny && (!HasDoorOptions() || DoorEntryPermitted || DoorExitPermitted);

        /// <summary>
        /// The pair's start and expiry let it apply now.
        /// </summary>
        public bool CheckSchedule() => !IsExpiredOrNotStarted();
    }

    /// <summary>
    /// Groups that hold other permission groups as a whole. No entity type here is one, so no path passes through one.
    /// </summary>
    public abstract class SupergroupBase : Entity
    {
    }
}
