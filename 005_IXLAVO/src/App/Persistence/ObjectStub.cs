/*
 * Property binders that fill an entity's property from stub data. EntityStub holds a type, an ID
 * and values for that type's stub properties. It materializes them once into an entity in Stub
 * state and caches the result. ArrayStubApplier builds a list property by materializing each of
 * its stubs. NullStubApplier leaves the property untouched. StubKeyPair just pairs a stub with a
 * key.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;

namespace App.Persistence
{
    internal sealed class ArrayStubApplier : IPropertyBinder
    {
        private EntityStub[] _elements;

        public ArrayStubApplier(EntityStub[] elements)
        {
            Elements = elements;
        }

        private EntityStub[] Elements
        {
            get
            {
                return _elements;
            }

            set
            {
                _elements = value;
            }
        }

        public void BindProperty(IEntity entity, ORMPropertyInfo property)
        {
            // The property's default value must implement IList, otherwise the cast throws
            // InvalidCastException; elements keep the order of the stub array.
            System.Collections.IList list = (System.Collections.IList) property.CreateDefaultValue();

            foreach (EntityStub stub in Elements)
            {
                // Materialization uses the owning entity's persistence context, but a stub that
                // was already materialized returns its cached instance whatever the context.
                var value = stub.Materialize(entity.GetChanges2().PersistenceContext);
                list.Add(value);
            }

            property.SetValue(entity, list);
        }
    }

    internal sealed class NullStubApplier : IPropertyBinder
    {
        public NullStubApplier()
        {
        }

        public void BindProperty(IEntity entity, ORMPropertyInfo property)
        {
        }
    }

    internal sealed class EntityStub : IPropertyBinder
    {
        private Type _type;
        private object _id;
        private object[] _stubValues;

        /// <summary>
        /// Set by Materialize; once non-null, every later Materialize or BindProperty call returns
        /// this same instance.
        /// </summary>
        internal IEntity cachedEntity;

        internal EntityStub(Type type, object id)
        {
            Type = type;
            ID = id;
            // One slot per stub property, in StubProperties order; SetStubValue writes through
            // IndexInStubValues and Materialize reads by loop index, so both rely on this order.
            StubValues = new object[ORMTypeInfo.Get(type).StubProperties.Count];
        }

        internal Type Type
        {
            get
            {
                return _type;
            }

            private set
            {
                _type = value;
            }
        }

        internal object ID
        {
            get
            {
                return _id;
            }

            private set
            {
                _id = value;
            }
        }

        internal object[] StubValues
        {
            get
            {
                return _stubValues;
            }

            private set
            {
                _stubValues = value;
            }
        }

        public void BindProperty(IEntity entity, ORMPropertyInfo property)
        {
            IEntity materialized = Materialize(entity.GetChanges2().PersistenceContext);
            property.SetValue(entity, materialized);
        }

        internal IEntity Materialize(IPersistenceContext context)
        {
            if (cachedEntity != null)
                return cachedEntity;

            ORMTypeInfo typeInfo = ORMTypeInfo.Get(Type);
            IEntity entity = typeInfo.CreateInstance();
            entity.SetIdentity(ID);

            EntityTracker tracker = entity.GetChanges2();

            // The SetEntityLoading scope keeps the tracker's IsLoading true for the setters and
            // AcceptChanges below, then restores its previous value.
            using (new SetEntityLoading(tracker))
            {
                tracker.PersistenceContext = context;

                // Loaded flags are cleared first, so afterwards only the stub properties set in
                // this loop count as loaded.
                entity.GetChanges2().ResetLoadedFlags();

                var stubProperties = typeInfo.StubProperties;
                for (int i = 0; i < stubProperties.Count; i++)
                {
                    stubProperties[i].SetValue(entity, StubValues[i]);
                    tracker.MarkPropertyLoaded(stubProperties[i].PropertyInfo);

                }
                // State becomes Stub before AcceptChanges, so the accepted snapshot is taken for a
                // stub entity.
                tracker.State = EntityTracker.EntityState.Stub;
                entity.AcceptChanges();
            }

            cachedEntity = entity;
            return entity;
        }

        internal void SetStubValue(string propertyName, object value)
        {
            ORMPropertyInfo property = ORMTypeInfo.Get(Type).GetPropertyInfo(propertyName);

            // Unknown names (null property) and properties with a negative stub index are ignored
            // without error.
            if (property != null && property.IndexInStubValues >= 0)
            {
                StubValues[property.IndexInStubValues] = value;
            }
        }
    }

    internal sealed class StubKeyPair
    {
        private EntityStub _stub;
        private object _key;

        internal StubKeyPair(EntityStub stub, object key)
        {
            Stub = stub;
            Key = key;
        }

        internal EntityStub Stub
        {
            get
            {
                return _stub;
            }

            private set
            {
                _stub = value;
            }
        }

        public object Key
        {
            get
            {
                return _key;
            }

            set
            {
                _key = value;
            }
        }
    }
}
