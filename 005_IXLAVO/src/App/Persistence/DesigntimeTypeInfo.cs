/*
 * Builds design-time type metadata that treats every property the reflector returns as mapped;
 * only the ordered list is filled, so name lookups find nothing.
 */
namespace App.Persistence {
	using System.Linq;
	using System.Reflection;

	using IXLAVO.ORM.Engine;

	// ------------------------------
	/// <summary>
	/// 设计时由 ORMTypeInfo.Get() 创建的类型信息，
	/// 将类型的所有属性都作为映射属性
	/// </summary>
	internal sealed class DesigntimeTypeInfo : ORMTypeInfo {

		public DesigntimeTypeInfo(System.Type type)
		{
			Type = type;
			foreach (PropertyInfo property in MappingReflector.GetFilteredProperties(Type, p => true))
			{
				// Each index equals its list position.
				ORMPropertyInfo propertyInfo = new ORMPropertyInfo(this, m_properties.Count, property);
				m_properties.Add(propertyInfo);
			}
		}
	}
}
