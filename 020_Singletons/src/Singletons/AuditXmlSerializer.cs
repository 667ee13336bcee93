using System.Data;
using System.Reflection;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.XML;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Integriti;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
	public class AuditXmlSerializer : DBObjectXMLSerializer
	{
		private int numPropertiesSerialized;
		public AuditXmlSerializer(IDBObjectGetter dbObjectGetter):base(dbObjectGetter)
		{
		}
		/// <summary>
		/// Counts the property changes accepted by ShouldSerializePropertyChange over the lifetime
		/// of this serializer; nothing resets it.
		/// </summary>
		public int NumPropertiesSerialized
		{
			get { return numPropertiesSerialized; }
			private set { numPropertiesSerialized = value; }
		}


		protected override bool ShouldSerializeProperty(DBObject dbObject, PropertyInfo property, ref bool isReference)
		{
			AuditAttribute auditAttribute = AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(property, false);

			if (auditAttribute != null)
			{
				// A property with an AuditAttribute whose IgnoredFields is false is left out; one
				// without the attribute goes to the base rule.
				if (!auditAttribute.IgnoredFields)
				{
					return false;
				}
			}

			return base.ShouldSerializeProperty(dbObject, property, ref isReference);
		}

		protected override bool ShouldSerializeObject(DBObject dbObject, bool isReference)
		{
			// Only objects implementing IIntegritiDBObject are checked for mutability; all others
			// go straight to the base rule.
			if (dbObject is IIntegritiDBObject)
			{
				//We do not need to serialize immutable objects
				if (!((IIntegritiDBObject)dbObject).IsMutable)
				{
					return false;
				}
			}

			return base.ShouldSerializeObject(dbObject, isReference);
		}

		/// <summary>
		/// Used to decide if the given change should be serialized. Returns a boolean indicating if the change is serializable.
		/// </summary>
		protected override bool ShouldSerializePropertyChange(EntityChange entityChange, PropertyValue propertyValue)
		{
			ORMPropertyInfo propInfo = entityChange.EntityDesc.GetPropertyByColumnName(propertyValue.ColumnName);
			AuditAttribute auditAttribute = AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(propInfo.Property, false);

			//The property was not flagged with audit but the field is flagged with audit
			if (auditAttribute == null)
				auditAttribute = AttributeHelper.GetFirstCustomAttribute<AuditAttribute>(propInfo.Field, false);

			if (auditAttribute != null)
			{
				if (!auditAttribute.IgnoredFields)
				{
					return false;
				}
			}

			// The counter grows only when the base rule also accepts the change, so changes
			// rejected by either rule are not counted.
			if (base.ShouldSerializePropertyChange(entityChange, propertyValue))
			{
				int temp = NumPropertiesSerialized + 1;
				NumPropertiesSerialized = temp;
				return true;
			}
			return false;
		}

	}
}
