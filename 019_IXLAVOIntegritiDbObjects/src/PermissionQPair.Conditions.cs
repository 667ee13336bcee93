using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class PermissionQPair
    {
        /// <summary>
        /// True when the pair's condition is not a plain "always" (a When, an Invert, or a time
        /// limit of an expiring pair).
        /// </summary>
        [JsonIgnore]
        public bool HasCondition => GetConditionStatementType() != ConditionType.Always;

        /// <summary>
        /// Area pairs are switch conditions: Arm is the activated state, Disarm the deactivated
        /// one, and Grant Access takes in the doors into and out of the area.
        /// </summary>
        [JsonIgnore]
        public bool IsSwitchCondition => HasAreaOptions();
        [JsonIgnore]
        public bool IncludesActivated => Arm;
        [JsonIgnore]
        public bool IncludesDeactivated => Disarm;
        [JsonIgnore]
        public bool IncludesDoors => GrantAccess;

        /// <summary>
        /// State conditions (off / on / contingency): no pair type here has columns for them, so a
        /// pair is not one unless a derived pair type says so.
        /// </summary>
        [JsonIgnore]
        public virtual bool IsStateCondition => false;
        [JsonIgnore]
        public virtual bool IncludesOff => false;
        [JsonIgnore]
        public virtual bool IncludesOn => false;
        [JsonIgnore]
        public virtual bool IncludesContingency => false;
    }
}
