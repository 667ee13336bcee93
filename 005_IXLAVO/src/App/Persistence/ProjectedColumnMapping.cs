namespace App.Persistence
{
	using IXLAVO.ORM.Engine;
	using IXLAVO.ORM.Query;
	using IXLAVO.Util;
	using System.Reflection;

	/// <summary>
	/// Defines the <see cref="ProjectedColumnMapping" />
	/// </summary>
	internal sealed class ProjectedColumnMapping : ProjectedColumnMapping2
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectedColumnMapping"/> class.
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		public ProjectedColumnMapping(EntityMapping mapping, ORMPropertyInfo info) : base(mapping, info)
		{
			var pca = AttributeHelper.GetFirstCustomAttribute<IXLAVO.ORM.Mapping.ProjectedColumnAttribute>(info.PropertyInfo, true);

			// A PostgreSQL-specific expression on the attribute takes precedence; only when it is
			// null does the generic RawSQL apply, so an empty string still wins over RawSQL.
			if (pca.RawSQLPostgresql != null)
			{
				this.rawSql = pca.RawSQLPostgresql;
			}
			else
			{
				this.rawSql = pca.RawSQL;
			}

			this.ExcludeFromSelectResultSet = pca.NotInSelect;

			// The projected column is built from the raw SQL expression rather than a real column
			// name, so it must never reach DDL generation.
			this.projectedColumn = new Column(this.TableName, this.rawSql);
			this.projectedColumn.NoDDL = true;
			// The alias is prefixed with the table name so two projections with the same alias on
			// different tables stay distinct, e.g. table "orders" and alias "total" give
			// "orders_total".
			this.projectedColumn.m_AliasToUse = this.TableName + "_" + pca.Alias;
		}
	}
}
