using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class PermissionQPair
    {
        /// <summary>
        /// A pair lets its entity be used (read) whatever its arm, disarm or door flags: 020's
        /// PermissionResolver records a Read rule for every entity a pair names that is not a door
        /// or area.
        /// </summary>
        [JsonIgnore]
        public bool ReadAccess => true;
    }
}
