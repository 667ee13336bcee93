/*
 * Base description of how one entity property maps to storage. It wraps an ORMPropertyInfo
 * accessor and the owning EntityMapping, and exposes the name, type and table through them. Its
 * hooks for building selects and updates and for reading entity values do nothing here, so
 * subclasses override them. ReadColumnValue turns a raw data-reader column into a value that fits
 * the property. Get/SetPropertyValue move values in and out of an entity, and a successful set
 * records the property as loaded in the entity's change data.
 */
using System;
using System.Linq;
using System.Data;
using System.Reflection;

using App.Persistence;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;

namespace IXLAVO.ORM.Engine
{
    public abstract class PropertyMapping
    {
        protected EntityMapping m_entityMapping;
        protected ORMPropertyInfo m_propertyAccessor;

        internal PropertyMapping(EntityMapping mapping, ORMPropertyInfo propertyAccessor)
        {
            m_entityMapping = mapping;
            m_propertyAccessor = propertyAccessor;
        }

        public string PropertyName { get { return m_propertyAccessor.PropertyInfo.Name; } }
        public Type PropertyType { get { return m_propertyAccessor.PropertyInfo.PropertyType; } }

        private TypeMapping m_columnType;
        public TypeMapping ColumnType { get { return m_columnType; } protected set { m_columnType = value; } }

        private bool m_handlesOnPersist;
        /// <summary>
        /// Base mappings do not map to a single column, so this throws; only subclasses that
        /// override it can use ReadColumnValue.
        /// </summary>
        public virtual Column Column
        {
            get { throw new MappingException($"The Property Mapping Type for Property '{this.PropertyName}' of Type '{m_entityMapping.EntityType.Name}' does not map to a single database column"); }
        }

        public string TableName { get { return m_entityMapping.TableName; } }

        public PropertyInfo PropertyInfo { get { return m_propertyAccessor.PropertyInfo; } }

        public bool HandlesOnPersist { get { return m_handlesOnPersist; } protected set { m_handlesOnPersist = value; } }
        
        private bool m_loadWithStub;
        public bool LoadWithStub { get { return m_loadWithStub; } protected set { m_loadWithStub = value; } }

        internal virtual void ApplySelect(SelectQuery q)
        {
        }

        internal virtual void ApplyChangeToUpdate(UpdateStatement st, ChangeToken c)
        { }
        internal virtual void ApplyEntityUpdate(UpdateStatement st, IEntity c)
        { }
        internal virtual void ApplyValueToUpdate(UpdateStatement st, object prop)
        { }

        internal virtual void ReadEntityValue(IEntity c, IDataReader record)
        { }

        internal object ReadColumnValue(IDataReader record)
        {
            // Looks up the column by its alias, so the select must have emitted that alias.
            int column = record.GetOrdinal(Column.Alias);
            // A database null becomes the property type's default value from MiscHelpers.
            var val = !record.IsDBNull(column) ? record.GetValue(column) : MiscHelpers.GetDefaultValue(this.PropertyType);
            // For enum properties the value is only brought to the enum's underlying type, not to
            // the enum itself. Example: a long 3 read for an int-based enum becomes int 3.
            if (!record.IsDBNull(column) && this.PropertyType.IsEnum && !Enum.GetUnderlyingType(this.PropertyType).IsInstanceOfType(val))
            {
                val = Convert.ChangeType(val, Enum.GetUnderlyingType(this.PropertyType));
            }
            else if (val != null && !this.PropertyType.IsEnum && !this.PropertyType.IsInstanceOfType(val))
            {
                // A DateTime read for a DateTimeOffset property is wrapped here rather than passed
                // to Convert.ChangeType, which does not convert between these two types.
                if ((this.PropertyType == typeof(DateTimeOffset) || this.PropertyType == typeof(DateTimeOffset?)) && val is DateTime)
                {
                    // For DateTime.MinValue the offset is MinValue minus its UTC conversion, which
                    // is zero or negative. The UTC instant (value minus offset) therefore never
                    // falls below DateTime's range, as it could with a positive local offset.
                    if ((DateTime)val == DateTime.MinValue)
                        val = new DateTimeOffset(DateTime.MinValue, new TimeSpan((DateTime.MinValue - DateTime.MinValue.ToUniversalTime()).Ticks));
                    else
                        val = new DateTimeOffset((DateTime)val);
                }
                else
                {
                    // Other mismatches, such as a decimal read for an int property, go through
                    // Convert.ChangeType.
                    val = Convert.ChangeType(val, this.PropertyType);
                }
            }                
            return val;
        }

        /// <summary>
        /// Get the value for this property from an object that
        /// contains it
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        public virtual object GetPropertyValue(object instance)
        {
            return m_propertyAccessor.GetValue(instance);
        }

        /// <summary>
        /// Set the value for this property on an object that
        /// contains it
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="value"></param>
        public virtual void SetPropertyValue(object instance, object value)
        {
            // Read-only properties are skipped silently and are not marked loaded.
            if (!m_propertyAccessor.PropertyInfo.CanWrite) return;
            // Sets the value, then marks the property loaded; the instance must implement IEntity,
            // or the cast on the next line throws InvalidCastException.
            m_propertyAccessor.SetValue(instance, value);
            ((IEntity)instance).GetChanges2().MarkPropertyLoaded(m_propertyAccessor.PropertyInfo);
        }

        public object CreateDefaultValue()
        {
            return m_propertyAccessor.CreateDefaultValue();
        }

        public override string ToString()
        {
            // Falls back to the default text when there is no accessor, so ToString does not
            // throw.
            if (m_propertyAccessor == null) return base.ToString();
            return string.Format("{0}: {1}", GetType().Name, m_propertyAccessor.PropertyName);
        }

        public virtual bool IsUsedInSQLQueries { get { return false; } }
    }
}
