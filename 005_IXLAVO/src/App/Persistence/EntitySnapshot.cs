/*
 * Keeps at most one EntityMemento per entity, recording the entity's type and identity plus the
 * property values it has been given. CreateMemento must run before UpdateMemento, ResetMemento,
 * StoreProperty, GetChangeToken or HasChanges, since those use the memento directly. HasMemento
 * and HasStoredProperty return false when no memento exists yet. Change tokens come from
 * ChangeTokenFactory, which receives the memento, the live entity and the surrogate identity
 * manager.
 */
using System;
using System.Reflection;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;
using IXLAVO.ORM.Entity.Changes;

namespace App.Persistence
{
    sealed class EntitySnapshot
    {
        EntityMemento _memento;

        public EntitySnapshot()
        {
        }

        public void CreateMemento(IChangeTrackable entity)
        {
            _memento = new EntityMemento(entity.GetType(), entity.GetIdentity());
        }

        public void ResetMemento()
        {
            // Builds a new memento with the same type and identity, so every stored property value
            // is dropped.
            _memento = new EntityMemento(_memento.Type, _memento.Identity);
        }

        public void UpdateMemento(IChangeTrackable entity)
        {
            _memento.StoreTrackedProperties(entity);
        }

        public bool HasMemento()
        {
            return _memento != null;
        }

        internal bool HasStoredProperty(PropertyInfo propertyInfo)
        {
            return _memento != null && _memento.HasStoredValue(propertyInfo);
        }

        internal void StoreProperty(PropertyInfo propertyInfo, IEntity entity)
        {
            // Reads the property's current value through a fast accessor rather than
            // PropertyInfo.GetValue and stores it under that PropertyInfo.
            _memento.StorePropertyValue(propertyInfo, PropertyAccessorFactory.Instance.Create(propertyInfo).GetValue(entity));
        }

        public ChangeToken GetChangeToken(IChangeTrackable entity, SurrogateIdentityManager identities)
        {
            return ChangeTokenFactory.CreateChangeToken(_memento, entity, identities);
        }

        /// <summary>
        /// Used for values that must be entities; any other object, including null, raises
        /// EntityTrackingException naming the property, its declaring type and IEntity.
        /// </summary>
        internal static IEntity CastToTrackedEntity(object value, PropertyInfo propertyInfo, Type declaringType)
        {
            IEntity entity = value as IEntity;
            if (entity == null)
            {
                throw new EntityTrackingException("The object referenced by property '{0}' of Type '{1}' must implement {2}", propertyInfo.Name, declaringType.Name, typeof(IEntity).Name);
            }
            return entity;
        }

        internal bool HasChanges()
        {
            return !_memento.IsEmpty();
        }
    }
}
