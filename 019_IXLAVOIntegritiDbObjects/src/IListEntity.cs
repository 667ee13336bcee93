using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Provides an interface to Integriti list entities
    /// </summary>
    public interface IListEntity
    {
        /// <summary>
        /// Gets the underlying items.
        /// </summary>
        System.Collections.IList Items { get; }

        /// <summary>
        /// Gets the type of the item in the list.
        /// </summary>
        Type ItemType { get; }
    }
}
