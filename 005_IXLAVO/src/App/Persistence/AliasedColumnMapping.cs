namespace App.Persistence
{
	using IXLAVO.ORM.Engine;

	/// <summary>
	/// Defines the <see cref="AliasedColumnMapping" />
	/// </summary>
	internal sealed class AliasedColumnMapping : PrimaryKeyMapping
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AliasedColumnMapping"/> class.
		/// </summary>
		/// <param name="mapping">The <see cref="EntityMapping"/>to attach to</param>
		/// <param name="info">The <see cref="ORMPropertyInfo"/>information about the property</param>
		/// <param name="primaryKey">The <see cref="PrimaryKeyMapping"/>this mapping derives from</param>
		public AliasedColumnMapping(EntityMapping mapping, ORMPropertyInfo info, PrimaryKeyMapping primaryKey) : base(mapping, info, primaryKey)
		{
			// Aliasing as table_column keeps key columns unique when several tables are joined,
			// e.g. "customer" and "id" give "customer_id".
			this.Column.m_AliasToUse = this.Column.TableName + "_" + this.Column.ColumnName;
		}
	}
}
