/*
 * Lets a Windows Forms property grid show and edit an object's declared instance fields, public
 * and non-public, as if they were properties. ExpandableObjectDescriptor<T> wraps an object, keeps
 * its normal properties and appends one ExpandableFieldDescriptor per declared field. The field
 * descriptors read and write through accessors cached per component type. A class-typed value read
 * from a field is wrapped again through Wrap so the grid can expand it, and a field implementing
 * generic IEnumerable is shown as a List copy of its elements.
 */
#region ========================================================================= USING

using System.Collections;
using System.ComponentModel;
using System.Reflection;
using IXLAVO.Util.FastAccessors;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

#endregion


namespace App
{
	/// <summary>
	/// Exposes a field of an object as a property for a property grid,
	/// using cached FastAccessors instead of pure reflection.
	/// </summary>
	public sealed class ExpandableFieldDescriptor : PropertyDescriptor
	{
		private Type _propertyType;
		private bool _isArrayProxy = false;

		/// <summary>
		/// Keyed by the runtime type of the component; a null entry records that the type has no
		/// such field, so the lookup is not repeated.
		/// </summary>
		private readonly ConcurrentDictionary<Type, IFieldAccessor> _accessors = new ConcurrentDictionary<Type, IFieldAccessor>();

		public ExpandableFieldDescriptor(string name, Type propertyType, Attribute[] attrs)
			: base(name, attrs)
		{
			_propertyType = propertyType;

			var arrayPropertyType = propertyType.GetInterfaces();
			// For example, an int[] field implements IEnumerable<int>, so PropertyType becomes
			// List<int> and GetValue returns a list copy.
			var arrayType = arrayPropertyType.Where(g => g.IsGenericType && g.GetGenericTypeDefinition() == typeof(IEnumerable<>) && g.GetGenericArguments().Count() > 0).FirstOrDefault();
			if (arrayType != null)
			{
				var realType = arrayType.GetGenericArguments()[0];
				_propertyType = typeof(List<>).MakeGenericType(realType);
				_isArrayProxy = true;
			}
		}

		static public BindingFlags GetBindingFlags()
		{
			return BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		}

		/// <summary>
		/// Returns true only for classes whose name does not contain "CopyTo"; value types, enums
		/// and interfaces give false.
		/// </summary>
		static public bool IsExpandableType(Type type)
		{
			if (type.IsValueType)
				return false;
			if (type == typeof(TimeSpan))
				return false;
			if (type.IsEnum)
				return false;
			if (type.IsClass)
			{
				if (type.Name.Contains("CopyTo"))
					return false;
				return true;
			}
			return false;
		}

		public override Type PropertyType { get { return _propertyType; } }
		public override Type ComponentType { get { return typeof(object); } }
		public override bool IsReadOnly { get { return false; } }
		public override bool ShouldSerializeValue(object component) { return false; }

		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { throw new NotImplementedException(); }

		public override object GetValue(object component)
		{
			// A null component, or a type without the field, yields null here, so a proxy field
			// still returns an empty list.
			var accessor = component == null ? null : GetCachedAccessor(component);

			var obj = accessor?.GetValue(component);
			if (_isArrayProxy)
			{
				// create a list to proxy the actual fields
				var proxy = (IList)Activator.CreateInstance(_propertyType);
				// Elements are copied into a new list on each read, so the list reflects the field
				// at the time of reading.
				if (obj is IEnumerable items)
				{
					var elementType = _propertyType.GetGenericArguments()[0];
					foreach (var item in items)
					{
						var wrapped = item == null ? null : ExpandableObjectDescriptor<object>.Wrap(item);
						// A wrapped item is an ExpandableObjectDescriptor, which fits List<object>
						// but not, say, List<int>; in that case the raw item is added instead.
						proxy.Add(elementType.IsInstanceOfType(wrapped) ? wrapped : item);
					}
				}
				return proxy;
			}
			if (obj != null && IsExpandableType(obj.GetType()))
				obj = ExpandableObjectDescriptor<object>.Wrap(obj);
			return obj;
		}

		public override void SetValue(object component, object value)
		{
			// Does nothing when the component is null or its type has no matching field.
			var accessor = component == null ? null : GetCachedAccessor(component);
			accessor?.SetValue(component, value);
		}

		// gets a cached accessor to the field, which avoids repeated lookups of the field
		private IFieldAccessor GetCachedAccessor(object component)
		{
			IFieldAccessor a;
			var type = component.GetType();
			if (!_accessors.TryGetValue(type, out a))
			{
				// DeclaredOnly means a field declared on a base class is not found here, which
				// caches a null accessor.
				var fi = type.GetField(this.Name, GetBindingFlags());
				a = fi == null ? null : FieldAccessorFactory.Instance.Create(fi);
				// If two threads miss at once, both build an accessor and the first one stored
				// stays in the cache.
				_accessors.TryAdd(type, a);
			}
			return a;
		}
	}

	public sealed class ExpandableObjectDescriptor<T> : CustomTypeDescriptor
	{
		private T _obj;
		private ICustomTypeDescriptor _parent;
		public IDictionary<Type, IList<Attribute>> PropertyAttributeReplacements { get; set; }
		public List<PropertyDescriptor> PropertyAdditions { get; set; }

		public ExpandableObjectDescriptor(T oObject, ICustomTypeDescriptor parent)
			: base(parent)
		{
			_obj = oObject;
			_parent = parent;
			PropertyAttributeReplacements = new Dictionary<Type, IList<Attribute>>();
			PropertyAdditions = new List<PropertyDescriptor>();

			// modify the attributes below as desired
			foreach (var field in _obj.GetType().GetFields(ExpandableFieldDescriptor.GetBindingFlags()))
			{
				// replacing display name
				// must have an attribute to replace
				var newAttributes = new List<Attribute>()
				{// only replacing display name
					new DisplayNameAttribute(field.Name),
				};

				// The converter gives the row an expand button, and GetValue supplies a wrapped
				// value to expand.
				if (ExpandableFieldDescriptor.IsExpandableType(field.FieldType))
				{
					newAttributes.Add(new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
				}

				PropertyAdditions.Add(new ExpandableFieldDescriptor(field.Name, field.FieldType, newAttributes.ToArray()));
			}
		}

		/// <summary>
		/// T is not known for an arbitrary object, so the generic type is closed over the runtime
		/// type by reflection, with the object's default descriptor as parent.
		/// </summary>
		public static object Wrap(object oObject)
		{
			var type = new System.Type[] { oObject.GetType() };
			return Activator.CreateInstance(typeof(ExpandableObjectDescriptor<>).MakeGenericType(type), oObject, TypeDescriptor.GetProvider(oObject).GetTypeDescriptor(oObject));
		}

		public static ExpandableObjectDescriptor<T> Create(T oObject)
		{
			return new ExpandableObjectDescriptor<T>(oObject, TypeDescriptor.GetProvider(oObject).GetTypeDescriptor(oObject));
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The parent's properties come first, then the field rows, so a field sharing a
			// property's name appears twice.
			return new PropertyDescriptorCollection(base.GetProperties(attributes).Cast<PropertyDescriptor>().Select(ReplaceAttributesIfAny).Concat(PropertyAdditions).ToArray());
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		private PropertyDescriptor ReplaceAttributesIfAny(PropertyDescriptor pd)
		{
			// Matching is by property type, so every property of a listed type gets the
			// replacement attributes.
			if (PropertyAttributeReplacements.ContainsKey(pd.PropertyType))
			{
				return TypeDescriptor.CreateProperty(typeof(T), pd, PropertyAttributeReplacements[pd.PropertyType].ToArray());
			}
			else
			{
				return pd;
			}
		}
	}
}
