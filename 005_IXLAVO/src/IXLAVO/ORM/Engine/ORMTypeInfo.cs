/*
 * Builds and caches per-type mapping metadata for ORM entity classes. Get(Type) creates one
 * instance per type under a lock and also registers it by short type name for Get(string). The
 * private constructor places the primary key at index 0. It then adds every other property with a
 * mapping attribute in order. Associations, stub-loaded properties and the partition column are
 * also recorded in side lists with their own indices.
 */
namespace IXLAVO.ORM.Engine {
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime;

	using App.Persistence;

	using IXLAVO.ORM.Mapping;

	using IXLAVO.Util;

	// ------------------------------
	public class ORMTypeInfo {
		/// <summary>
		/// 返回用户类型（用户类）
		/// </summary>
		public Type Type {
			get { return userEntityType; }
			protected set { userEntityType = value; }
		}

		/// <summary>
		/// 返回 ORM 类型的主键属性的 ORMPropertyInfo 封装。
		/// </summary>
		public ORMPropertyInfo PrimaryKey {
			get { return primaryKey; }
			set { primaryKey = value; }
		}

		/// <summary>
		/// 返回类型继承链的根类型（无则为 Type 本身）
		/// </summary>
		public Type KeyRootType {
			get { return keyRootType; }
			private set { keyRootType = value; }
		}
		
		/// <summary>
		/// 返回属性（包含 Key） 的个数
		/// </summary>
		public int PropertyCount { get { return m_properties.Count; } }

		/// <summary>
		/// 返回所有属性（包含 Key）
		/// </summary>
		public IList<ORMPropertyInfo> Properties { get { return m_properties.AsReadOnly(); } }

		/// <summary>
		/// 返回 关联属性（导航属性）
		/// </summary>
		public IList<ORMPropertyInfo> Associations { get { return associations.AsReadOnly(); } }

		/// <summary>
		/// 返回 resolve 对象植入属性
		/// </summary>
		public IList<ORMPropertyInfo> StubProperties { get { return stubProperties.AsReadOnly(); } }

		/// <summary>
		/// 返回 DBPartition 属性信息
		/// 为 null 则没有定义
		/// </summary>
		public ORMPropertyInfo DBPartitionProperty { get; private set; }

		public DBObject CreateInstance() {
			return (DBObject)Activator.CreateInstance(Type);
		}

		/// <summary>
		/// 判断是否有属性名为 propertyName 的属性
		/// </summary>
		/// <param name="propertyName">属性名</param>
		/// <returns></returns>
		public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }

		/// <summary>
		/// 通过属性名 返回 ORMPropertyInfo 信息
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		public ORMPropertyInfo GetPropertyInfo(string propertyName) {
			if (properties.TryGetValue(propertyName, out var propertyInfo)) return propertyInfo;
			return null;
		}

		protected ORMTypeInfo() { }

		private ORMTypeInfo(Type type) {
			Type = type;

			var propertys = MappingReflector.GetFilteredProperties(Type, p => p.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).Length > 0);
			var ts = MappingReflector.GetTableTypes(type);
			// The first table type from the reflector becomes the key root; with none, the type is
			// its own root.
			KeyRootType = ts.Count > 0 ? ts[0] : type;

			// Validation runs before propertys[0] is read; only the first primary-key property is
			// used afterwards.
			MappingValidator.ValidatePrimaryKey(Type, propertys.ToArray());

			// Property index 0 is reserved for the primary key.
			var primayInfo = new ORMPropertyInfo(this, 0, propertys[0]);

			PrimaryKey = primayInfo;
			m_properties.Add(primayInfo);
			properties.Add(primayInfo.PropertyName, primayInfo);

			// Keyed properties are excluded so the key, already at index 0, is not added twice; a
			// duplicate property name would make Dictionary.Add throw.
			foreach (var property in MappingReflector.GetFilteredProperties(
				Type,
				p => p.GetCustomAttributes(typeof(PropertyMappingAttribute), true).Length > 0
					&& p.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).Length == 0
				)) {
				var propertyInfo = new ORMPropertyInfo(this, m_properties.Count, property);

				m_properties.Add(propertyInfo);
				properties.Add(propertyInfo.PropertyName, propertyInfo);

				if (AttributeHelper.HasCustomAttribute<AssociationAttribute>(property, true)) {
					// AssociationIndex is the position within associations, e.g. the second
					// association found gets 1 whatever its overall property index.
					propertyInfo.AssociationIndex = associations.Count;
					associations.Add(propertyInfo);
				}

				if (AttributeHelper.HasCustomAttribute<LoadWithStubAttribute>(property, true)) {
					propertyInfo.IndexInStubValues = stubProperties.Count;
					stubProperties.Add(propertyInfo);
				}

				// 检测是否有 partition 属性
				if (AttributeHelper.HasCustomAttribute<PartitionColumnAttribute>(property, true)) {
					// If several properties carry the partition attribute, the last one enumerated
					// wins.
					DBPartitionProperty = propertyInfo;
				}
			}
		}

		private static ConcurrentDictionary<Type, ORMTypeInfo> types = new ConcurrentDictionary<Type, ORMTypeInfo>();
		private static ConcurrentDictionary<string, ORMTypeInfo> typesByName = new ConcurrentDictionary<string, ORMTypeInfo>();
		private static Object syncObj = new Object();
		public static ORMTypeInfo Get(Type type) {
			// Lock-free fast path; the second check inside the lock ensures only one instance is
			// built per type even when threads race.
			if (types.TryGetValue(type, out var typeInfo)) return typeInfo;

			lock (syncObj) {
				if (types.TryGetValue(type, out typeInfo)) return typeInfo;

				// In a designer host, metadata comes from DesigntimeTypeInfo, which needs no
				// primary key attribute.
				if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) { //此处为对 设计时的支持
					typeInfo = new DesigntimeTypeInfo(type);
				}
				else {
					typeInfo = new ORMTypeInfo(type);
				}
				types.TryAdd(type, typeInfo);
				// Types sharing a short name in different namespaces keep the first registered
				// under that name, since TryAdd does not overwrite.
				typesByName.TryAdd(type.Name, typeInfo);
				return typeInfo;
			}
		}

		public static ORMTypeInfo Get(string typeName) {
			// Returns null for names whose type has not yet gone through Get(Type).
			if (typesByName.TryGetValue(typeName, out var typeInfo)) return typeInfo;
			return null;
		}

		#region private fields

		private Type userEntityType;
		private ORMPropertyInfo primaryKey;
		private Type keyRootType;

		private Dictionary<string, ORMPropertyInfo> properties = new Dictionary<string, ORMPropertyInfo>();
		protected List<ORMPropertyInfo> m_properties = new List<ORMPropertyInfo>();

		private List<ORMPropertyInfo> stubProperties = new List<ORMPropertyInfo>(); // resolve时，需要挂入 stub 的属性
		private List<ORMPropertyInfo> associations = new List<ORMPropertyInfo>(); // 关系属性

		#endregion
	}
}
