namespace App.Persistence
{
	using IXLAVO.ORM.Engine;
	using IXLAVO.Util;
	using System;

	/// <summary>
	/// Defines the <see cref="PropertyMappingFactory" />
	/// </summary>
	internal sealed class PropertyMappingFactory : PropertyMappingFactory2
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyMappingFactory"/> class.
		/// </summary>
		public PropertyMappingFactory() { }

		/// <summary>
		/// Creates the mapping for a plain column
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <returns>The <see cref="PropertyMapping"/></returns>
		public override PropertyMapping CreateBasicMapping(EntityMapping mapping, ORMPropertyInfo info)
		{
			return new AliasedColumnMapping2(mapping, info);
		}

		/// <summary>
		/// Creates the mapping for a collection column
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <returns>The <see cref="PropertyMapping"/></returns>
		public override PropertyMapping CreateCollectionMapping(EntityMapping mapping, ORMPropertyInfo info)
		{
			// The attribute is read without a null check, so a collection property must carry a
			// ColumnAttribute.
			var ca = AttributeHelper.GetFirstCustomAttribute<IXLAVO.ORM.Mapping.ColumnAttribute>(info.PropertyInfo, true);

			// Only collection properties whose column attribute declares DbType.Object get the
			// PostgreSQL column mapping; every other field type falls through to the generic
			// aliased mapping.
			if (ca.FieldType == System.Data.DbType.Object)
			{
				return new PostgreSqlColumnMapping(mapping, info);
			}

			return new AliasedColumnMapping3(mapping, info);
		}

		/// <summary>
		/// Creates the mapping for a primary key column
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <param name="primaryKey">The <see cref="PrimaryKeyMapping"/>to derive from</param>
		/// <returns>The <see cref="PrimaryKeyMapping"/></returns>
		public override PrimaryKeyMapping CreatePrimaryKeyMapping(EntityMapping mapping, ORMPropertyInfo info, PrimaryKeyMapping primaryKey)
		{
			return new AliasedColumnMapping(mapping, info, primaryKey);
		}

		/// <summary>
		/// Creates the mapping for a projected column
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <returns>The <see cref="PropertyMapping"/></returns>
		public override PropertyMapping CreateProjectedColumnMapping(EntityMapping mapping, ORMPropertyInfo info)
		{
			return new ProjectedColumnMapping(mapping, info);
		}

		/// <summary>
		/// Creates the mapping for a versioned column
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <returns>The <see cref="PropertyMapping"/></returns>
		public override PropertyMapping CreateVersionedMapping(EntityMapping mapping, ORMPropertyInfo info)
		{
			return new ForeignKeyAliasMapping(mapping, info);
		}

		/// <summary>
		/// Creates the mapping for a lazy column
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <returns>The <see cref="PropertyMapping"/></returns>
		public override PropertyMapping CreateLazyMapping(EntityMapping mapping, ORMPropertyInfo info)
		{
			return new ColumnAliasMapping(mapping, info);
		}

		/// <summary>
		/// Creates the mapping for a composition
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <returns>The <see cref="PropertyMapping"/></returns>
		public override PropertyMapping CreateCompositionMapping(EntityMapping mapping, ORMPropertyInfo info)
		{
			return new ForeignKeyAliasMapping2(mapping, info);
		}
	}
}
