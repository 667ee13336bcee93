using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using App.Persistence;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;

namespace IXLAVO.ORM.Engine
{
	/// <summary>
	/// Custom implementation of a PropertyInfo class.
	/// Uses a fast property accessor to get and set the public properties of an ORM Entity class.
	/// </summary>
	public class ORMPropertyInfo
	{
		private IPropertyAccessor m_AccessorStrategy;

		#region Constructors & Initialization
		/// <summary>
		/// Initializes a new instance of the <see cref="ORMPropertyInfo"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="index">The index.</param>
		/// <param name="propertyInfo">The property info.</param>
		public ORMPropertyInfo(ORMTypeInfo parent, int index, PropertyInfo propertyInfo)
		{
			// Minus one marks the stub-value and association indexes as not yet assigned; later
			// setup sets them.
			this.Index = index;
			this.IndexInStubValues = -1;
			this.AssociationIndex = -1;

			m_AccessorStrategy = PropertyAccessorFactory.Instance.Create(propertyInfo);

			this.PropertyInfo = propertyInfo;

			// Properties without an association attribute keep the defaults: not keyed, not
			// cascade-delete, relation type None.
			var associationAttribute = AttributeHelper.GetFirstCustomAttribute<AssociationAttribute>(propertyInfo, true);
			if (associationAttribute != null)
			{
				RelationType = associationAttribute.RelationType;
				IsKeyedCollection = associationAttribute.PreserveOrder;
				IsCascadeDelete = associationAttribute.CascadeDelete == CascadeType.Cascade;
			}
			else
				RelationType = RelationType.None;

			// Both values come from the declared property type, so the runtime value of the
			// property plays no part.
			CollectionType = GetCollectionTypeFromPropertyType(propertyInfo.PropertyType);
			TargetType = GetTargetTypeFromPropertyType(propertyInfo.PropertyType);

			IsComposition = AttributeHelper.HasCustomAttribute<CompositionAttribute>(propertyInfo, false);
			IsPrimaryKey  = AttributeHelper.HasCustomAttribute<PrimaryKeyAttribute>(propertyInfo, false);
			IsLoadOnly    = AttributeHelper.HasCustomAttribute<LoadOnlyAttribute>(propertyInfo, false);
			IsSaveOnly    = AttributeHelper.HasCustomAttribute<SaveOnlyAttribute>(propertyInfo, false);
		}

		/// <summary>
		/// Checked in this order so an entity type that also implements IList or IDictionary counts
		/// as a single reference, not a collection.
		/// </summary>
		private static CollectionType GetCollectionTypeFromPropertyType(Type type)
		{
			if (typeof(IEntity).IsAssignableFrom(type))
				return CollectionType.None;

			if (typeof(IList).IsAssignableFrom(type) || (type.IsGenericType && null != MiscHelpers.GetGenericTypeArgument(type, typeof(IList<>), 0)))
				return CollectionType.List;

			if (typeof(IDictionary).IsAssignableFrom(type) || (type.IsGenericType && null != MiscHelpers.GetGenericTypeArgument(type, typeof(IDictionary<,>), 1)))
				return CollectionType.Dictionary;

			return CollectionType.None;
		}

		/// <summary>
		/// Returns the element type for collections and the underlying type for Nullable; for
		/// example IList&lt;Person&gt; gives Person and int? gives int. Non-generic types,
		/// including non-generic collections, are returned unchanged.
		/// </summary>
		private static Type GetTargetTypeFromPropertyType(Type type)
		{
			// Non generic types
			if (!type.IsGenericType)
				return type;

			// Generic List<>
			var res = MiscHelpers.GetGenericTypeArgument(type, typeof(IList<>), 0);
			if (null != res)
				return res;

			// Generic Dictionary<,>. At this point, the type of the Keys is irrelevant, only the value is important
			res = MiscHelpers.GetGenericTypeArgument(type, typeof(IDictionary<,>), 1);
			if (null != res)
				return res;

			//Nullable<>
			res = MiscHelpers.GetGenericTypeArgument(type, typeof(Nullable<>), 0);
			if (null != res)
				return res;

			// Reached by any generic type that is not a list, dictionary or Nullable, for example
			// a generic entity type.
			throw new MappingException(string.Format("Unable to deduce property or collection type from '{0}'. The type does not implement IEntity, IList<> or IDictionary<,>", type.Name));
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the index of the property (ORMPropertyInfo) relative to the containing type (ORMTypeInfo)
		/// </summary>
		/// <value>The index.</value>
		public int Index { get; internal set; }
		/// <summary>
		/// Gets or sets the index of the association.
		/// </summary>
		/// <value>The index of the association.</value>
		public int AssociationIndex { get; internal set; }
		/// <summary>
		/// Gets or sets the index of the property relative to the array passed to the factory for creating Stub instances of the class
		/// </summary>
		/// <value>The index in stub values.</value>
		public int IndexInStubValues { get; internal set; }

		/// <summary>
		/// Gets the name of the property
		/// </summary>
		/// <value>The name of the property.</value>
		public string PropertyName { get { return m_AccessorStrategy.PropertyInfo.Name; } }
		/// <summary>
		/// Gets the underlying .NET PropertyInfo
		/// </summary>
		/// <value>The property info.</value>
		public PropertyInfo PropertyInfo { get; private set; }
		/// <summary>
		/// Gets a value indicating whether this instance is the primary key
		/// </summary>
		/// <value><c>true</c> if this instance is the primary key; otherwise, <c>false</c>.</value>
		public bool IsPrimaryKey { get; private set; }
		/// <summary>
		/// Gets a value indicating whether this instance is a composition.
		/// </summary>
		/// <value><c>true</c> if this instance is a composition; otherwise, <c>false</c>.</value>
		public bool IsComposition { get; private set; }
		/// <summary>
		/// Gets the collection type.
		/// </summary>
		/// <value>The type of the collection.</value>
		public CollectionType CollectionType { get; private set; }
		/// <summary>
		/// Gets the type of the target. The value represents the NATURAL type of the property. E.g. for a 'Person p' the type will be Person and for a IList&lt;Person&gt; the type will be Person
		/// </summary>
		/// <value>The type of the target.</value>
		public Type TargetType { get; private set; }
		/// <summary>
		/// Gets a boolean value indicating if the property is used only during a SELECT query
		/// </summary>
		public bool IsLoadOnly { get; private set; }
		/// <summary>
		/// Gets a boolean value indicating if the property is used only during INSERT and UPDATE queries
		/// </summary>
		public bool IsSaveOnly { get; private set; }
		/// <summary>A value indicating whether this collection keeps the order of its items (PreserveOrder), so that a moved item
		/// records its new position as its key
		/// </summary>
		public bool IsKeyedCollection { get; set; }
		/// <summary>
		/// Gets the type of the key when <see cref="CollectionType"/> is a Dictionary 
		/// </summary>
		public Type KeyType
		{
			get
			{
				// Lists are keyed by position; every other collection type, including None,
				// reports string keys.
				if (CollectionType == CollectionType.List)
					return typeof(int);
				return typeof(string);
			}
		}




		/// <summary>
		/// Gets a value indicating whether this instance is a collection
		/// </summary>
		/// <value><c>true</c> if this instance is a collection; otherwise, <c>false</c>.</value>
		public bool IsCollection
		{
			get { return (CollectionType != CollectionType.None); }
		}

		/// <summary>
		/// Gets the type of the relation.
		/// </summary>
		/// <value>The type of the relation.</value>
		internal RelationType RelationType { get; private set; }

		/// <summary>
		/// Gets a boolean value indicating if the property represents an associaton 
		/// </summary>
		public bool IsAssociation
		{
			get { return (RelationType != RelationType.None); }
		}

		/// <summary>
		/// Gets a boolean value indicating if the master record should be deleted (in DB) when a child is deleted
		/// </summary>
		public bool IsCascadeDelete { get; private set; }
		#endregion

		#region Methods

		/// <summary>
		/// Gets the value of the property WITHOUT using Reflection.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <returns>The property value</returns>
		public object GetValue(object target)
		{
			return m_AccessorStrategy.GetValue(target);
		}

		/// <summary>
		/// Sets the value of the property WITHOUT using Reflection.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="value">The value.</param>
		public void SetValue(object target, object value)
		{
			// Read-only properties are skipped silently rather than raising an error.
			if (this.PropertyInfo.CanWrite)
				m_AccessorStrategy.SetValue(target, value);
		}

		/// <summary>
		/// Creates the default value assigned to the property.
		/// </summary>
		/// <returns></returns>
		public object CreateDefaultValue()
		{
			// Needs a type with a public parameterless constructor; for a value type this gives
			// its zero value.
			return Activator.CreateInstance(m_AccessorStrategy.PropertyInfo.PropertyType);
		}

		#endregion
	}
}
