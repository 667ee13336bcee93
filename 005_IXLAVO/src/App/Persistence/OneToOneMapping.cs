/*
 * Maps a property as a one-to-one association joined through the owning entity's own primary key
 * column; the constructor sets cascading from the attribute, and SetTargetEntityMapping rejects
 * targets whose key domain type differs.
 */
using System;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;

namespace App.Persistence
{
	internal sealed class OneToOneMapping : AssociationPropertyMapping
	{
		internal OneToOneMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
			: base(parent, propertyInfo)
		{
			var attribute = AttributeHelper.GetFirstCustomAttribute<OneToOneAttribute>(propertyInfo.PropertyInfo, true);

			// A DefaultBehaviour setting on the attribute becomes Cascade, for delete and for
			// update.
			if (attribute.CascadeDelete == CascadeType.DefaultBehaviour)
				CascadeDelete = CascadeType.Cascade;

			if (attribute.CascadeUpdate == CascadeType.DefaultBehaviour)
				CascadeUpdate = CascadeType.Cascade;

			Inverse = attribute.Inverse;

			// Inverse overrides the cascade values set just above, so these steps must stay in
			// this order.
			if (Inverse)
			{
				CascadeDelete = CascadeType.None;
				CascadeUpdate = CascadeType.None;
			}
		}


		public bool Inverse { get; set; }

		public override Column Column
		{
			get { return m_entityMapping.PrimaryKey.Column; }
		}

		internal override void SetTargetEntityMapping(EntityMapping other)
		{
			// The check runs before the base call, so a mismatched target is never passed on; for
			// example, an int key against a Guid key throws.
			if (!other.PrimaryKey.ColumnType.DomainType.Equals(m_entityMapping.PrimaryKey.ColumnType.DomainType))
			{
				throw new MappingException(string.Format("Cannot create a One-To-One mapping between '{0}' and '{1}' because the type of their primary keys differ (Expected '{2}', Actual: '{3}')", m_entityMapping.EntityType.Name, TargetType.Name, m_entityMapping.PrimaryKey.ColumnType.DomainType.Name, other.PrimaryKey.ColumnType.DomainType.Name));
			}
			base.SetTargetEntityMapping(other);
		}
	}
}
