/*
 * Keeps a snapshot of an entity's property values, keyed by property name, together with the
 * entity's type and identity. StoreTrackedProperties walks the public instance properties and
 * stores the ones the entity tracks. StorePropertyValue decides for each value whether to keep it
 * as is or copy it, so later edits to arrays and collections on the entity do not alter the
 * snapshot. HasStoredValue and GetStoredValue then let callers read the old values back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using App.Persistence;
using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;

namespace IXLAVO.ORM.Entity.Changes
{
    public class EntityMemento
    {
        /// <summary>
        /// Keyed by property name, so a lookup matches any PropertyInfo with the same name.
        /// </summary>
        private Dictionary<string, Object> m_propertyVals = new Dictionary<string, Object>();
        internal EntityMemento(Type type, Object identity)
        {
            Type = type;
            Identity = identity;
        }
        private Type m_type;
        public Type Type { get { return m_type; } private set { m_type = value; } }

        private Object m_identity;

        public Object Identity { get { return m_identity; } set { m_identity = value; } }

        internal bool HasStoredValue(PropertyInfo pi)
        {
            return m_propertyVals.ContainsKey(pi.Name);
        }

        internal Object GetStoredValue(PropertyInfo pi)
        {
            object val;
            // Returns null both for a stored null and for a missing name; HasStoredValue tells the
            // two apart.
            m_propertyVals.TryGetValue(pi.Name, out val);
            return val;
        }

        internal bool IsEmpty()
        {
            return m_propertyVals.Count == 0;
        }

        internal void StoreTrackedProperties(IChangeTrackable entity)
        {
            var properties
                = ReflectionHelper.GetNonHiddenPropertyInfos(entity.GetType(), BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo p in properties)
            {
                // Only properties the entity reports as tracked are read and stored.
                if (entity.IsPropertyChangeTracked(p))
                {
                    object value = PropertyAccessorFactory.Instance.Create(p).GetValue(entity);
                    StorePropertyValue(p, value);
                }
            }
        }

        public void StorePropertyValue(PropertyInfo p, object propVal)
        {
            // A null is still stored, so HasStoredValue reports the property.
            if (propVal == null)
            {
                m_propertyVals[p.Name] = propVal;
                return;
            }

            Type valueType = propVal.GetType();

            // Value types, strings and entities are kept as they are; entities are kept by
            // reference, not copied.
            if (valueType.IsValueType || valueType.Equals(typeof(String)) || propVal is IEntity)
            {
                m_propertyVals[p.Name] = propVal;
            }
            else if (valueType.IsArray)
            {
                // copy array
                Array arr = propVal as Array;
                // Arrays are checked before IList, which they also implement. They are copied into
                // a new array with the same element type and dimension lengths, and the elements
                // themselves are copied shallowly. Example: a 2×3 int array yields a new 2×3 array
                // holding the same six values.
                int[] dimLengths = new int[arr.Rank];
                for (int i = 0; i < dimLengths.Length; i++)
                {
                    dimLengths[i] = arr.GetLength(i);
                }
                Array arr2 = Array.CreateInstance(valueType.GetElementType(), dimLengths);
                Array.Copy(arr, arr2, arr.Length);
                m_propertyVals[p.Name] = arr2;
            }
            else if (propVal is System.Collections.IList)
            {
                System.Collections.IList l1 = (System.Collections.IList)propVal;
                // Requires a public parameterless constructor on the list's type;
                // Activator.CreateInstance throws otherwise.
                System.Collections.IList l2 = (System.Collections.IList)Activator.CreateInstance(propVal.GetType());

                foreach (var item in l1)
                {
                    // Each item is cast to a tracked entity for this property and owner type, and
                    // items that are still new are left out of the copy.
                    var o = EntitySnapshot.CastToTrackedEntity(item, p, Type);
                    if (!o.IsNew()) 
                    l2.Add(o);
                }
                m_propertyVals[p.Name] = l2;
            }
            else if (propVal is System.Collections.IDictionary)
            {
                // A value of any other kind is skipped, leaving any stored entry for that name as
                // it was.
                System.Collections.IDictionary l1 = (System.Collections.IDictionary)propVal;
                System.Collections.IDictionary l2 = (System.Collections.IDictionary)Activator.CreateInstance(propVal.GetType());

                foreach (System.Collections.DictionaryEntry item in l1)
                {
                    // Keys are kept as they are; only the values are cast.
                    l2.Add(item.Key, EntitySnapshot.CastToTrackedEntity((object)item.Value, p, Type));
                }
                m_propertyVals[p.Name] = l2;
            }
        }
    }
}
