/*
 * Filters XML serialization of database objects and their property changes for auditing. An
 * AuditAttribute with Enabled false on a type, property or property type excludes it; otherwise
 * the base serializer decides. NumPropertiesSerialized counts the property changes the base
 * accepts.
 */
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.XML;
using IXLAVO.Util;
using System.Reflection;

namespace IXLAVO.ORM
{
	public class AuditWriteDBObjectXMLSerializer : DBObjectXMLSerializer
	{
		public AuditWriteDBObjectXMLSerializer(IDBObjectGetter objectGetter) : base(objectGetter)
		{
		}


		/// <summary>
		/// Grows by one for each accepted property change, and nothing in this class resets it.
		/// </summary>
		public int NumPropertiesSerialized { get; private set; }


		protected override bool ShouldSerializeProperty(DBObject dbObject, PropertyInfo property, ref bool isReference)
		{
			AuditAttribute auditAttribute = AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(property, false);

			if(auditAttribute != null && !auditAttribute.Enabled)
				return false;

			return base.ShouldSerializeProperty(dbObject, property, ref isReference);
		}


		protected override bool ShouldSerializeObject(DBObject dbObject, bool isReference)
		{
			// A type with no attribute falls through to the base, and only an explicitly disabled
			// attribute skips the object.
			if(AuditAttribute.HasAuditAttribute(dbObject.GetType()) && !AuditAttribute.IsAudited(dbObject.GetType()))
				return false;

			return base.ShouldSerializeObject(dbObject, isReference);
		}

		protected override bool ShouldSerializePropertyChange(EntityChange entityChange, IXLAVO.ORM.Entity.PropertyValue propertyValue)
		{
			ORMPropertyInfo propertyInfo = ORMTypeInfo.Get(entityChange.EntityTypeName).GetPropertyInfo(propertyValue.PropertyName);
			AuditAttribute auditAttribute = AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(propertyInfo.PropertyInfo, false);

			// The attribute on the property wins, and the property's type is checked only when the
			// property has none.
			if(auditAttribute == null)
				auditAttribute = AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(propertyInfo.PropertyInfo.PropertyType, false);

			if(auditAttribute != null && !auditAttribute.Enabled)
				return false;

			if(base.ShouldSerializePropertyChange(entityChange, propertyValue))
			{
				NumPropertiesSerialized ++;

				return true;
			}

			return false;
		}
	}
}
