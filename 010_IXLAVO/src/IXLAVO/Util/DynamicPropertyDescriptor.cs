/*
 * Describes a property by name for System.ComponentModel consumers, with a type and display name
 * that can be changed after construction. It reads or writes that property on whatever object is
 * passed in. Values go through an IPropertyAccessor looked up from the object's runtime type and
 * cached per type, so one descriptor works for any class with a property of that name. Objects
 * without the property read as null and ignore writes.
 */
using IXLAVO.Util.FastAccessors;
using System;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Reflection;

namespace IXLAVO.Util
{
	public class DynamicPropertyDescriptor : PropertyDescriptor
	{
		public DynamicPropertyDescriptor(
			string propertyName,
			Type propertyType,
			Attribute[] attributes,
			bool isReadOnly = false)
			: base(propertyName, attributes)
		{
			m_PropertyName = propertyName; 
			m_PropertyType = propertyType;
			m_bIsReadOnly = isReadOnly; 
		}
		public DynamicPropertyDescriptor(
			string propertyName,
			Type propertyType,
			Type componentType,
			Attribute[] attributes,
			bool isReadOnly = false)
			: this(propertyName, propertyType, attributes, isReadOnly)
		{
			// Without this constructor, ComponentType stays typeof(object).
			m_ComponentType = componentType; 
		}
		public override bool CanResetValue(object component) { return false; }
		public override Type ComponentType { get { return m_ComponentType; } }
		public override object GetValue(object component)
		{
			if (component == null)
				return null;
			var accessor = GetPropertyAccessor(component);
			if (accessor != null)
				return accessor.GetValue(component);
			return null;
		}
		public override bool IsReadOnly { get { return m_bIsReadOnly; } }
		public override Type PropertyType { get { return m_PropertyType; } }
		public void UpdatePropertyType(Type type)
		{
			m_PropertyType = type; 
		}
		public void UpdateDisplayName(string displayName)
		{
			m_DisplayName = displayName; 
		}
        public override string DisplayName
        {
            get
            {
                // Falls back to the base DisplayName until UpdateDisplayName sets a value.
                return m_DisplayName ?? base.DisplayName; 
            }
        }
        public override void ResetValue(object component)
		{
			throw new NotSupportedException();
		}
		public override void SetValue(object component, object value)
		{
			if (component == null)
				return;
			var accessor = GetPropertyAccessor(component);
			if (accessor != null)
				accessor.SetValue(component, value);
		}
		/// <summary>
		/// Together with CanResetValue returning false, this tells designers the value is never
		/// reset or persisted.
		/// </summary>
		public override bool ShouldSerializeValue(object component) { return false; }

		private IPropertyAccessor GetPropertyAccessor(object obj)
		{
			Type type = obj.GetType();
			IPropertyAccessor accessor;

			// A missing property is cached as null too, so later lookups for that type skip
			// reflection. TryAdd keeps the first stored entry if two threads race.
			if (!m_PropertyAccessorCache.TryGetValue(type, out accessor))
			{
				var propInfo = type.GetProperty(m_PropertyName);
				accessor = (null == propInfo) ? null : PropertyAccessorFactory.Instance.Create(propInfo);
				m_PropertyAccessorCache.TryAdd(type, accessor);
			}

			return accessor;
		}

		string m_PropertyName; 
		string m_DisplayName; 
		Type m_PropertyType;
		Type m_ComponentType = typeof(object);
        public bool m_bIsReadOnly;
        ConcurrentDictionary<Type, IPropertyAccessor> m_PropertyAccessorCache = new ConcurrentDictionary<Type, IPropertyAccessor>();
	}
}
