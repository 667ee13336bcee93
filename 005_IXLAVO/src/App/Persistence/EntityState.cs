/*
 * EntityTracker keeps per-entity persistence state: a lifecycle state, a bit per mapped property,
 * optional association binders and an EntitySnapshot of values before they changed. The property
 * aspect calls TrackPropertyRead and TrackPropertySet before each intercepted get or set. Reads of
 * a Stub entity load it from the persistence context, and unloaded references are fetched lazily.
 * The first read of an association, or the first set of a mapped property, stores the current
 * value in the snapshot. LoadAssociations later chooses the touched associations, accepts changes
 * on compositions and rebuilds the snapshot from current values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

namespace App.Persistence
{
    sealed class EntityTracker
    {
        /// <summary>
        /// New entities only record which properties were assigned; a Stub is loaded through
        /// LoadStub on its first tracked read or set and then becomes Loaded.
        /// </summary>
        internal enum EntityState : byte
        {
            New, 
            Stub, 
            Loaded,
        }

        /// <summary>
        /// This field, the type info and the snapshot are not serialized; EnsureTracking rebuilds
        /// the type info and the snapshot after deserialization.
        /// </summary>
        [NonSerialized]
        IPersistenceContext _pc;

        [NonSerialized]
        ORMTypeInfo ti;

        [NonSerialized]
        EntitySnapshot _memento;

        /// <summary>
        /// One bit per ORMPropertyInfo.Index. A set bit means the property was assigned while New
        /// or was loaded, so TrackPropertyRead does not lazy-load it again.
        /// </summary>
        BitArray _changed;
        /// <summary>
        /// Indexed by AssociationIndex and sized to TypeInfo.Associations.Count on first
        /// SetAssociation; stays null until then, and its entries may be null.
        /// </summary>
        IPropertyBinder[] _refs;
        EntityState _state;

        bool _loading;

        public bool IsLoading { get { return _loading; } set { _loading = value; } }
        internal EntityState State { get { return _state; } set { _state = value; } }
        internal IPersistenceContext PersistenceContext { get { return _pc; } set { _pc = value; } }
        internal ORMTypeInfo TypeInfo { get { return ti; } }

        /// <summary>
        /// The bit array is sized to the type's mapped PropertyCount, and every property index must
        /// fall inside it.
        /// </summary>
        internal EntityTracker(IEntity dbo)
            : base()
        {
            try
            {
                ti = ORMTypeInfo.Get(dbo.GetType());
                _changed = new BitArray(ti.PropertyCount);
                _memento = new EntitySnapshot();
            }
            catch (Exception)
            {
                
            }
        }

        internal bool IsNew()
        {
            return _state == EntityState.New;
        }

        internal bool HasSnapshot()
        {
            return _memento.HasMemento();
        }

        /// <summary>
        /// Order matters: reads during loading are ignored, New entities only mark the bit,
        /// read-only properties and a missing context stop here, unloaded properties are loaded,
        /// and associations get their current value snapshotted once.
        /// </summary>
        internal void TrackPropertyRead(IEntity dbo, ORMInterceptPropertyAspect interceptor, LocationInterceptionArgs args)
        {
            if (IsLoading)
            {
                return; // ignore get during loading
            }

            // always called before PropertyChanged !
            ORMPropertyInfo prop = GetORMPropertyInfo(interceptor, args);

            if (State == EntityState.New)
            {
                _changed[prop.Index] = true;
                return;
            }

            if (_pc == null || !prop.PropertyInfo.CanWrite)
            {
                return;
            }

            // For example, the first read of an unloaded reference on a Loaded entity goes to
            // LoadStubProperty; once MarkPropertyLoaded sets its bit, later reads skip this step.
            if (!_changed[prop.Index])
            {
                LoadStubProperty(dbo, prop);
            }

            if (!prop.IsAssociation)
            {
                return;
            }

            // The snapshot is taken only once, so it keeps the value seen on the first read and
            // not any later one.
            using (new SetEntityLoading(this))
            {
                PropertyInfo pi = args.Location.PropertyInfo;
                if (!_memento.HasStoredProperty(pi))
                {
                    _memento.StoreProperty(pi, dbo);
                }
            }
        }

        /// <summary>
        /// The first call looks the property up by name on the type info and caches the result on
        /// the interceptor; later calls through the same interceptor skip the lookup.
        /// </summary>
        private ORMPropertyInfo GetORMPropertyInfo(ORMInterceptPropertyAspect interceptor, LocationInterceptionArgs args)
        {
            ORMPropertyInfo prop;
            if (interceptor.ORMPropertyInfo != null)
            {
                prop = interceptor.ORMPropertyInfo;
            }
            else
            {
                prop = TypeInfo.GetPropertyInfo(args.Location.PropertyInfo.Name);
                interceptor.ORMPropertyInfo = prop;
            }

            return prop;
        }

        /// <summary>
        /// Fills one property from the persistence context, loading the whole stub first when the
        /// entity is still a Stub.
        /// </summary>
        private void LoadStubProperty(IEntity dbo, ORMPropertyInfo prop)
        {
            if (State == EntityState.Stub)
            {
                using (new SetEntityLoading(this))
                {
                    _pc.LoadStub(dbo);
                }
                State = EntityState.Loaded;
                dbo.AcceptChanges();

                // guard against circular recursion from loading/registering the stub
                if (_changed[prop.Index] || dbo.GetChanges2() != this)
                {
                    return;
                }
            }

            // A registered binder takes priority over a database lookup for association
            // properties.
            if (prop.IsAssociation && _refs != null && _refs[prop.AssociationIndex] != null)
            {
                using (new SetEntityLoading(this))
                {
                    _refs[prop.AssociationIndex].BindProperty(dbo, prop);
                    MarkPropertyLoaded(prop.PropertyInfo);
                }
                return;
            }

            // Plain column properties need no separate load; for a Stub entity they were filled by
            // LoadStub above.
            if (prop.RelationType == RelationType.None)
            {
                return;
            }

            using (new SetEntityLoading(this))
            {
                // The reference is looked up by entity type, property name and identity; a null
                // result is still assigned for non-composition properties.
                object value = _pc.LoadReference(dbo.GetType(), prop.PropertyName, dbo.GetIdentity());
                if (!prop.IsComposition || value != null) // don't set null compositions, because they can't be set later
                {
                    prop.SetValue(dbo, value);
                }
                // some delete orphan patterns may restore a reference before SaveChanges generates a 
                // change token, so we need to record it as having been loaded the first time 
                // the property is accessed
                MarkPropertyLoaded(prop.PropertyInfo);
            }
        }

        /// <summary>
        /// Runs before the underlying setter, so values stored in the snapshot here are the values
        /// from before the assignment.
        /// </summary>
        internal void TrackPropertySet(IEntity dbo, ORMInterceptPropertyAspect interceptor, LocationInterceptionArgs args)
        {
            if (IsLoading)
            {
                return; // ignore set during loading
            }

            ORMPropertyInfo prop = GetORMPropertyInfo(interceptor, args);

            // NullSafeEquals lets a non-New entity write back its existing identity; for example,
            // setting identity 5 on an entity whose identity is 5 passes, while setting 6 throws.
            if (prop != null && prop.IsPrimaryKey && !Misc.NullSafeEquals(dbo.GetIdentity(), args.Value) && State != EntityState.New)
            {
                throw new InvalidOperationException("Cannot set the primary key on an entity that is not new");
            }

            if (State == EntityState.New)
            {
                _changed[prop.Index] = true;
                return;
            }

            // The stub is loaded before the snapshot is taken, so the stored pre-change value
            // comes from the database.
            if (State == EntityState.Stub)
            {
                using (new SetEntityLoading(this))
                {
                    _pc.LoadStub(dbo);
                }
                State = EntityState.Loaded;
                dbo.AcceptChanges();
            }


            if (prop != null)
            {
                // before setting the premature reference, load any existing child object, so that when the
                // reference is assigned to the child's reference property, there is no unnecessary
                // change-of-state later.  In this way, the premature child reference marks the child as
                // and existing db object, while the back reference created by the assignment completes
                // the parent-child association
                if (!_changed[prop.Index] && prop.RelationType != RelationType.None && _refs != null && _refs[prop.AssociationIndex] != null)
                {
                    using (new SetEntityLoading(this)) // load the association, ignoring premature value
                    {
                        _refs[prop.AssociationIndex].BindProperty(dbo, prop);
                        MarkPropertyLoaded(prop.PropertyInfo);
                    }
                }

                // Only the first set stores a value, so after several assignments the snapshot
                // still holds the value from before the first one.
                if (!_memento.HasStoredProperty(prop.PropertyInfo))
                {
                    _memento.StoreProperty(args.Location.PropertyInfo, dbo);
                }
            }
        }

        /// <summary>
        /// Names without a mapped property are ignored.
        /// </summary>
        internal void MarkPropertyLoaded(PropertyInfo prop)
        {
            ORMPropertyInfo pinfo = TypeInfo.GetPropertyInfo(prop.Name);
            
            if (pinfo == null)
            {
                return;
            }

            _changed[pinfo.Index] = true;
        }

        internal bool NeedsLoad(PropertyInfo prop)
        {
            ORMPropertyInfo pinfo = TypeInfo.GetPropertyInfo(prop.Name);
            if (pinfo == null)
            {
                return false;
            }
            // True for every property of a New entity, for properties whose bit is set, and for
            // associations that have a registered binder.
            return State == EntityState.New || _changed[pinfo.Index] || (pinfo.IsAssociation && _refs != null && _refs[pinfo.AssociationIndex] != null);
        }

        internal bool RequiresSave(PropertyInfo prop)
        {
            ORMPropertyInfo pinfo = TypeInfo.GetPropertyInfo(prop.Name);
            if (pinfo == null)
            {
                return false;
            }

            // New entities save every mapped property and SaveOnly properties are always saved;
            // any other property is saved only if the snapshot holds a pre-change value for it.
            return State == EntityState.New || pinfo.IsSaveOnly || _memento.HasStoredProperty(pinfo.PropertyInfo);
        }

        internal EntityChange GetEntityChange(IEntity dbo, SurrogateIdentityManager identities)
        {
            if (State == EntityState.Stub)
            {
                // A Stub was never read or written through tracking, so its change carries only
                // type and identity.
                return new EntityChange(dbo.GetType(), dbo.GetIdentity());
            }


            return (EntityChange)(object)_memento.GetChangeToken(dbo, identities);
        }

        internal void LoadAssociations(IEntity dbo)
        {
            // NOTE: Do not call PropertyInfo.GetGetMethod().()Invoke -> 100x slower
            // Use FastMethodInvoker.Get(PropertyInfo.GetGetMethod()).Invoke -> 2x slower
            // Use ORMPropertyInfo -> Fastest
            // http://stackoverflow.com/questions/27526239/how-to-get-the-fastest-possible-thread-safe-reflection-method-invoke
            List<ORMPropertyInfo> assocs;
            // For a New entity the associations are the ones whose bit was set by assignment; the
            // entity then has all bits set and becomes Loaded.
            if (State == EntityState.New)
            {
                using (new SetEntityLoading(this))
                {
                    assocs = TypeInfo.Associations.Where(cb => _changed[cb.Index]).ToList();
                    SetPrimaryKey(dbo, TypeInfo.PrimaryKey.GetValue(dbo));
                }
                MarkAllLoaded();
                State = EntityState.Loaded;
            }
            else
            {
                // For an existing entity the associations are the ones that were read or set,
                // because those have snapshot values.
                assocs = TypeInfo.Associations.Where(cb => _memento.HasStoredProperty(cb.PropertyInfo)).ToList();
            }

            // The associations are collected before CreateMemento, which discards every stored
            // value that the else branch relies on.
            AcceptCompositeChanges(assocs, dbo);

            _memento.CreateMemento(dbo);

            // The current association values become the new baseline, so later changes are
            // measured from this point.
            foreach (ORMPropertyInfo cb in assocs)
            {
                _memento.StoreProperty(cb.PropertyInfo, dbo);
            }

        }

        /// <summary>
        /// Calls AcceptChanges on composition children only: a single entity value, each entity in
        /// an IList, or each entity among an IDictionary's values. Null values and non-entity
        /// elements are skipped.
        /// </summary>
        private void AcceptCompositeChanges(List<ORMPropertyInfo> assocs, IEntity dbo)
        {
            foreach (ORMPropertyInfo prop in assocs)
            {
                object value = prop.GetValue(dbo);

                // AcceptChanges recursively through the entire composition hierarchy, creating change tokens
                bool isComposition = prop.IsComposition;

                IEntity obj = value as IEntity;
                if (obj != null && isComposition)
                {
                    obj.AcceptChanges();
                    continue;
                }

                if (value is IList)
                {
                    IList ilist = (IList)value;
                    foreach (object element in ilist)
                    {
                        obj = element as IEntity;
                        if (obj != null && isComposition)
                        {
                            obj.AcceptChanges();
                        }
                    }
                    continue;
                }

                if (value is IDictionary)
                {
                    IDictionary dictionary = (IDictionary)value;
                    foreach (object element in dictionary.Values)
                    {
                        obj = element as IEntity;
                        if (obj != null && isComposition)
                        {
                            obj.AcceptChanges();
                        }
                    }
                }
            }
        }

        internal void SetAssociation(PropertyInfo propertyInfo, IPropertyBinder refObject)
        {
            if (_refs == null)
            {
                _refs = new IPropertyBinder[TypeInfo.Associations.Count];
            }

            // Throws NullReferenceException if the name has no mapped property, because
            // GetPropertyInfo then returns null.
            _refs[TypeInfo.GetPropertyInfo(propertyInfo.Name).AssociationIndex] = refObject;
        }

        internal void MarkAllLoaded()
        {
            foreach (var prop in TypeInfo.Properties)
            {
                _changed[prop.Index] = true;
            }
        }

        /// <summary>
        /// A tracker restored by deserialization has no snapshot, so a fresh one is created holding
        /// only the primary key value.
        /// </summary>
        internal void EnsureTracking(IEntity dbo)
        {
            if (TypeInfo == null)
            {
                ti = ORMTypeInfo.Get(dbo.GetType());
            }
            if (_memento == null)
            {
                // deserializing - only loaded db objects are serialized
                _memento = new EntitySnapshot();
                _memento.CreateMemento(dbo);
                _memento.StoreProperty(TypeInfo.PrimaryKey.PropertyInfo, dbo);
            }
        }

        internal void SetPrimaryKey(IEntity dbo, object identity)
        {
            TypeInfo.PrimaryKey.SetValue(dbo, identity);
        }

        internal void ResetLoadedFlags()
        {
            // A new array of the same length has every bit cleared, so on a non-New entity with a
            // context each writable property is lazy-loaded again on its next read.
            _changed = new BitArray(_changed.Count);
        }

    }
}
