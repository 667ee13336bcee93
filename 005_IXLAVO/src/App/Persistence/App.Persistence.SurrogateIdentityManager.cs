/*
 * Keeps surrogate identities for change-trackable entities, keyed by object reference, and later
 * swaps in real IDs. GetOrAddSurrogate creates one SurrogateBinding per new entity and stores it
 * both in a list and in a lookup by entity. The binding is built with its own list position.
 * FixupSurrogateIdentities indexes that list with each incoming SurrogateId, so it relies on those
 * positions staying fixed. A separate visited set lets a traversal skip entities it has already
 * seen.
 */
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Persistence
{
    internal sealed class SurrogateIdentityManager : ISurrogateIdentityManager
    {
        private bool _ignoreMementoValue;
        /// <summary>
        /// Reference equality means two distinct entity objects always get separate surrogates,
        /// even when they compare equal.
        /// </summary>
        private Dictionary<object, SurrogateIdentity> _surrogates = new Dictionary<object, SurrogateIdentity>(new ReferenceEqualityComparer<object>());
        private List<SurrogateBinding> _bindings = new List<SurrogateBinding>();
        private HashSet<IChangeTrackable> _visited = new HashSet<IChangeTrackable>();

        public SurrogateIdentityManager()
        {
        }

        public bool IgnoreMementoValue
        {
            get
            {
                return _ignoreMementoValue;
            }

            set
            {
                _ignoreMementoValue = value;
            }
        }

        internal bool IsVisited(IChangeTrackable entity)
        {
            return _visited.Contains(entity);
        }

        internal bool MarkVisited(IChangeTrackable entity)
        {
            // Returns true when the entity was already in the set. HashSet.Add returns false in
            // that case, and the result is negated.
            return !_visited.Add(entity);
        }

        internal SurrogateIdentity GetSurrogate(IChangeTrackable entity)
        {
            if (_surrogates.TryGetValue(entity, out SurrogateIdentity result))
                return result;

            return null;
        }

        internal SurrogateIdentity GetOrAddSurrogate(IChangeTrackable entity)
        {
            if (_surrogates.TryGetValue(entity, out SurrogateIdentity surrog) == false)
            {
                // _bindings.Count is the index this binding is about to take, so the first entity
                // gets 0, the second 1, and so on.
                SurrogateBinding binding = new SurrogateBinding(entity, _bindings.Count);
                _bindings.Add(binding);
                _surrogates.Add(entity, binding.Surrogate);

                surrog = binding.Surrogate;
            }

            return surrog;
        }

        public void FixupSurrogateIdentities(List<SurrogateIdentity> identityMap)
        {
            foreach (SurrogateIdentity si in identityMap)
            {
                // A SurrogateId outside 0.._bindings.Count-1 throws ArgumentOutOfRangeException
                // and stops the remaining fixups.
                _bindings[si.SurrogateId].ApplyIdentity(si.ID);
            }
        }
    }
}
