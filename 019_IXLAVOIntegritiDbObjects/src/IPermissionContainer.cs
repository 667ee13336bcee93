using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Provides an interface for objects that have permission rows to implement.
    /// </summary>
    public interface IPermissionContainer
    {
        /// <summary>
        /// Gets the permission rows for the entity.
        /// </summary>
        IEnumerable<PermissionQPair> PermissionRows { get; }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        long EntityID { get; }
    }
}
