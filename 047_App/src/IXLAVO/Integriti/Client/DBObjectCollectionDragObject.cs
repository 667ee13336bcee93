using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Client
{
    /// <summary>
    /// The data dragged out of the client's lists, trees and maps: the dragged objects and their
    /// types. The last one made stays readable (LastDrag) for drop targets that do not receive
    /// the drag data, such as map elements.
    /// </summary>
    public class DBObjectCollectionDragObject
    {
        public DBObjectCollectionDragObject(List<DBObject> items)
        {
            Items = items;
            ItemTypes = items.Select(i => i.GetType()).Distinct().ToList();
            LastDrag = this;
        }

        public static DBObjectCollectionDragObject LastDrag { get; private set; }

        public List<DBObject> Items { get; }

        public List<Type> ItemTypes { get; }

        public DBObject FirstItem => Items.FirstOrDefault();

        /// <summary>The dragged objects as type and id, as viewers take them.</summary>
        public List<TypedIdentifier> ItemIds => Items.Select(i => new TypedIdentifier(i)).ToList();
    }
}
