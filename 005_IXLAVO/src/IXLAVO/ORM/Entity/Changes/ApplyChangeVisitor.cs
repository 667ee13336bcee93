/*
 * Replays a tree of change tokens onto a live object graph. A stack of current objects says which
 * object a visit writes into. The constructor pushes the root, a nested token pushes the
 * property's current value, and a collection update pushes the matched item. Null, value-type and
 * string values are assigned directly; any other value is treated as a ChangeToken, visited, and
 * its result assigned back. References are resolved through the IDBObjectGetter, and deletes yield
 * null.
 */
using IXLAVO.ORM.Engine;
using IXLAVO.Util.FastAccessors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace IXLAVO.ORM.Entity.Changes
{
    public class ApplyChangeVisitor : IChangeTokenVisitor
    {
        IDBObjectGetter _objGetter;
        PropertyAccessorFactory propertyAccessorFactory = PropertyAccessorFactory.Instance;

        Stack<object> _currEntity = new Stack<object>();
        Stack<PropertyInfo> _propertyStack = new Stack<PropertyInfo>();

        // the changeset0 entity is the root DBObject on which we will be populating
        internal ApplyChangeVisitor(App.Persistence.IChangeTrackable changeset0, IDBObjectGetter objGetter)
        {
            _currEntity.Push(changeset0);
            _objGetter = objGetter;
        }

        public object VisitEntityChange(EntityChange change)
        {
            Type t = Type.GetType(change.FullTypeName);

            // A created instance is pushed so the loop writes into it; it is popped at the end to
            // keep the stack balanced for the caller.
            if (change.Create)
                _currEntity.Push(Activator.CreateInstance(t));

            App.Persistence.IChangeTrackable dbObject = (App.Persistence.IChangeTrackable)_currEntity.Peek();
            foreach (PropertyValue prop in change.Changes)
            {
                PropertyInfo pInfo = t.GetProperty(prop.PropertyName);
                // Property names the resolved type does not have are skipped silently.
                if (null == pInfo)
                    continue;

                var accessor = propertyAccessorFactory.Create(pInfo);

                // Example: a value of 5, "abc" or null is set as is, while a ReferenceChange value
                // is visited and replaced by the fetched object.
                if (prop.Value == null || prop.Value.GetType().IsValueType || prop.Value is string)
                {
                    accessor.SetValue(dbObject, prop.Value);
                }
                else
                {
                    ChangeToken token = (ChangeToken)prop.Value;
                    _propertyStack.Push(pInfo);

                    // The current value goes on the stack so a nested CollectionChange can edit
                    // that existing list in place and hand it back.
                    _currEntity.Push(accessor.GetValue(dbObject));
                    var result = token.Accept(this);
                    accessor.SetValue(dbObject, result);
                    _propertyStack.Pop();
                    _currEntity.Pop();
                }
            }
            if (change.Create)
                _currEntity.Pop();

            return dbObject;
        }

        /// <summary>
        /// Returning null means a property whose token is a delete ends up set to null.
        /// </summary>
        public object VisitEntityDelete(EntityDelete delete)
        {
            return null;
        }

        public object VisitReferenceChange(ReferenceChange refChange)
        {
            return _objGetter.GetObject(Type.GetType(refChange.FullTypeName), refChange.Identity);
        }

        public object VisitCollectionChange(CollectionChange collectionChange)
        {
            // Requires the top of the stack to be the IList being changed, as pushed by
            // VisitEntityChange before visiting the token.
            System.Collections.IList list = (System.Collections.IList)_currEntity.Peek();
            HashSet<object> deleteIndex = new HashSet<object>();
            List<EntityChange> updates = new List<EntityChange>();

            foreach (CollectionItemChange change in collectionChange.Changes)
            {
                switch (change.ChangeType)
                {
                    case CollectionChangeType.Removed:
                        deleteIndex.Add(((EntityDelete)change.Value).Identity);
                        break;
                    case CollectionChangeType.Changed:
                        updates.Add(((EntityChange)change.Value));
                        break;
                    case CollectionChangeType.Add:
                        // Added items are appended at once, so the loop below also checks them
                        // against deletes and updates by identity.
                        list.Add(((EntityChangeBase)change.Value).Accept(this));
                        break;
                }
            }

            // Walking backwards keeps RemoveAt from shifting unvisited items. For [A,B,C] with B
            // deleted: i=2 keeps C, i=1 removes B leaving [A,C], and i=0 keeps A.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                App.Persistence.IChangeTrackable n = (App.Persistence.IChangeTrackable)list[i];
                // After RemoveAt, list[i] may be out of range or refer to another item, so a
                // removed item is not updated.
                if (deleteIndex.Contains(n.GetIdentity()))
                {
                    list.RemoveAt(i);
                    continue;
                }

                // Only the first update with a matching identity is applied; later duplicates are
                // ignored.
                EntityChangeBase changeIdtMatch = updates.FirstOrDefault(update => update.Identity.Equals(n.GetIdentity()));
                if (null != changeIdtMatch)
                {
                    // The item is pushed so VisitEntityChange, with Create false, writes into this
                    // existing object.
                    _currEntity.Push(list[i]);

                    list[i] = changeIdtMatch.Accept(this);

                    _currEntity.Pop();
                }
            }
            return list;
        }
    }
}
