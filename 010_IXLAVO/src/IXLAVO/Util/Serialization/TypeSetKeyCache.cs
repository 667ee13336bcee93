using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace IXLAVO.Util.Serialization
{
    /// <summary>
    /// Defines a key that encapsulates a main type and a set of additional types
    /// to allow caching of <see cref="XmlSerializer"/> instances.
    /// </summary>
    /// <remarks>
    /// Equality is based on the main type and the unordered set of the names of all additional types.
    /// </remarks>
    public sealed class TypeSetKey : IEquatable<TypeSetKey>
    {
        private readonly Type _mainType;
        private readonly SortedSet<string> _extraTypeNames; // order-insensitive set
        private readonly int _hash;
        private const int HashBase = 397;

        /// <summary>
        /// Null extraTypes counts as none. The names go into a sorted ordinal set, so order and
        /// duplicates are ignored: [A, B] and [B, A, A] give equal keys.
        /// </summary>
        public TypeSetKey(Type mainType, IEnumerable<Type> extraTypes)
        {
            _mainType = mainType ?? throw new ArgumentNullException(nameof(mainType));
            // store sorted names for deterministic ordering and comparison
            _extraTypeNames = new SortedSet<string>(
                (extraTypes ?? Enumerable.Empty<Type>()).Select(t => t.AssemblyQualifiedName ?? t.FullName ?? t.Name),
                StringComparer.Ordinal);

            // compute hash from both type names and set members
            _hash = _mainType.AssemblyQualifiedName?.GetHashCode() ?? 0;
            // Sorted iteration gives equal sets equal hashes, matching Equals. Each step is h = h
            // * 397 ^ hash(name); overflow wraps in the default unchecked context.
            foreach (var name in _extraTypeNames)
            {
                _hash = (_hash * HashBase) ^ name.GetHashCode();
            }
        }

        public bool Equals(TypeSetKey other)
        {
            if (other is null) return false;
            // The main type compares by Type identity, the extra types by name only.
            if (!Equals(_mainType, other._mainType)) return false;
            return _extraTypeNames.SetEquals(other._extraTypeNames);
        }

        public override bool Equals(object obj)
        {
            return obj is TypeSetKey other && Equals(other);
        }

        public override int GetHashCode() => _hash;
    }

    /// <summary>
    /// Simple cache for <see cref="XmlSerializer"/> instances keyed by a main type and a set of extra types.
    /// </summary>
    public static class TypeSetKeyCache
    {
        /// <summary>
        /// Also exposed as SerializerCache, so entries added elsewhere are returned by
        /// GetSerializer too.
        /// </summary>
        private static readonly ConcurrentDictionary<TypeSetKey, XmlSerializer> _cache =
            new ConcurrentDictionary<TypeSetKey, XmlSerializer>();

        // exposed read-only property so other registries can share the same store
        public static ConcurrentDictionary<TypeSetKey, XmlSerializer> SerializerCache => _cache;

        /// <summary>
        /// Gets or creates an <see cref="XmlSerializer"/> for the given <paramref name="mainType"/> and
        /// <paramref name="extraTypes"/> (unordered set).
        /// </summary>
        public static XmlSerializer GetSerializer(Type mainType, Type[] extraTypes)
        {
            // The serializer is built from the caller's array as given; a later call with a
            // reordered array reuses it.
            var key = new TypeSetKey(mainType, extraTypes);
            // Two threads missing the same key may each build a serializer; the later assignment
            // stays cached.
            return _cache.TryGetValue(key, out var serializer)
                ? serializer
                : (_cache[key] = new XmlSerializer(mainType, extraTypes));
        }
    }
}
