/*
 * Records the changes to a collection property as a list of item changes. Each item change holds a
 * change kind, a key and the item's own change token. CollectionChange is itself a ChangeToken: it
 * reports changes once any item change has been added, and it hands itself to a visitor through
 * Accept.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM.Entity.Changes
{
    [Serializable]
    public class CollectionItemChange
    {
        private CollectionChangeType m_changeType;
        private Object m_key;
        private ChangeToken m_value;

        public CollectionItemChange(CollectionChangeType changeType, object key, ChangeToken value)
        {
            m_changeType = changeType;
            m_key = key;
            m_value = value;
        }

        public CollectionChangeType ChangeType { get { return m_changeType; } }
        public Object Key { get { return m_key; } }
        /// <summary>
        /// Stored as a ChangeToken but exposed as object.
        /// </summary>
        public Object Value { get { return m_value; } }
    }

    [Serializable]
    public class CollectionChange : ChangeToken
    {
        private List<CollectionItemChange> m_collectionChanges = new List<CollectionItemChange>();
        public CollectionChange()
        { }

        public override bool HasChanges
        {
            // A collection change with no items counts as no change.
            get { return m_collectionChanges.Count > 0; }
        }

        public override object Accept(IChangeTokenVisitor visitor)
        {
            return visitor.VisitCollectionChange(this);
        }

        public IList<CollectionItemChange> Changes
        {
            // Callers get a read-only wrapper, so item changes can be added only through
            // AddChange.
            get { return m_collectionChanges.AsReadOnly(); }
        }

        internal void AddChange(CollectionItemChange itemChange)
        {
            m_collectionChanges.Add(itemChange);
        }
    }
}
