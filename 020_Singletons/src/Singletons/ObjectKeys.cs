using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    /// <summary>
    /// One id list and the entity types it applies to; AclFilterBuilder folds related types that
    /// share the same ids into one reference.
    /// </summary>
    public class ObjectReference
    {
        public ObjectReference(Type type, List<int> ids)
        {
            Types = new List<Type> { type };
            Ids = ids;
        }

        public List<Type> Types { get; }

        public List<int> Ids { get; }
    }

    /// <summary>
    /// Identifies an imported object by its type and the values of its lookup properties; two
    /// keys are equal when the type and every property value are equal.
    /// </summary>
    public sealed class ObjectLookupKey : IEquatable<ObjectLookupKey>
    {
        public ObjectLookupKey(Type objectType, Dictionary<string, object> objectProperties)
        {
            ObjectType = objectType;
            ObjectProperties = objectProperties;
        }

        public Type ObjectType { get; }

        public Dictionary<string, object> ObjectProperties { get; }

        public bool Equals(ObjectLookupKey other)
        {
            if (other == null || other.ObjectType != ObjectType || other.ObjectProperties.Count != ObjectProperties.Count)
                return false;
            foreach (var pair in ObjectProperties)
            {
                if (!other.ObjectProperties.TryGetValue(pair.Key, out object value) || !Equals(pair.Value, value))
                    return false;
            }
            return true;
        }

        public override bool Equals(object obj) => Equals(obj as ObjectLookupKey);

        public override int GetHashCode()
        {
            int hash = ObjectType?.GetHashCode() ?? 0;
            foreach (var pair in ObjectProperties.OrderBy(p => p.Key, StringComparer.Ordinal))
                hash = hash * 31 + pair.Key.GetHashCode() ^ (pair.Value?.GetHashCode() ?? 0);
            return hash;
        }
    }
}
