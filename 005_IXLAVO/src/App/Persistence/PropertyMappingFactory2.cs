/*
 * Chooses the concrete PropertyMapping type for each kind of mapped property; every method builds
 * a new instance from the parent entity mapping and the property info, and each is virtual so a
 * derived factory can return other types.
 */
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Query;

namespace App.Persistence
{
	internal class PropertyMappingFactory2
	{
		public PropertyMappingFactory2()
			: base()
		{
		}

		/// <summary>
		/// Basic properties get a CreatedByMapping here.
		/// </summary>
		public virtual PropertyMapping CreateBasicMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
		{
			return new CreatedByMapping(parent, propertyInfo);
		}

		public virtual PropertyMapping CreateLazyMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
		{
			return new ManyToOneMapping(parent, propertyInfo);
		}

		/// <summary>
		/// Versioned properties get a ManyToManyMapping.
		/// </summary>
		public virtual PropertyMapping CreateVersionedMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
		{
			return new ManyToManyMapping(parent, propertyInfo);
		}

		public virtual PropertyMapping CreateOneToOneMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
		{
			return new OneToOneMapping(parent, propertyInfo);
		}

		/// <summary>
		/// The parentColumn argument goes straight to the new PrimaryKeyMapping.
		/// </summary>
		public virtual PrimaryKeyMapping CreatePrimaryKeyMapping(EntityMapping parent, ORMPropertyInfo propertyInfo, PrimaryKeyMapping parentColumn)
		{
			return new PrimaryKeyMapping(parent, propertyInfo, parentColumn);
		}

		public virtual PropertyMapping CreateProjectedColumnMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
		{
			return new ProjectedColumnMapping2(parent, propertyInfo);
		}

		public virtual PropertyMapping CreateCompositionMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
		{
			return new OneToManyMapping(parent, propertyInfo);
		}

		/// <summary>
		/// Collection properties get a ColumnMapping, and composition ones a OneToManyMapping.
		/// </summary>
		public virtual PropertyMapping CreateCollectionMapping(EntityMapping parent, ORMPropertyInfo propertyInfo)
		{
			return new ColumnMapping(parent, propertyInfo);
		}

	} // End class
} // End namespace
