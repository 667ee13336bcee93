/*
 * Kinds of change a collection can undergo: addition, removal, change and reordering.
 */
using System;

using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;

namespace IXLAVO.ORM.Entity.Changes
{
    [Serializable]
    public enum CollectionChangeType
    {
        Add,
        Removed,
        Changed,
        Reordered
    }
}
