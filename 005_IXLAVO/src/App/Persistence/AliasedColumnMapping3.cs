using IXLAVO.ORM.Engine;

namespace App.Persistence
{
	/// <summary>Column mapping that gives its column a tablename_columnname alias.</summary>
	internal class AliasedColumnMapping3 : ColumnMapping
	{
		/// <summary>
		/// The alias joins table and column name with an underscore, so a column "id" on table
		/// "orders" is read back as "orders_id", keeping same-named columns from different tables
		/// apart.
		/// </summary>
		public AliasedColumnMapping3(EntityMapping entityMapping, ORMPropertyInfo property)
            : base(entityMapping, property)
		{
			//use the tablename_columnname combo to fix collisions
			//this is ok because the alias is only used for the 
			//column instance passed to this class
			Column.m_AliasToUse = this.Column.TableName + "_" + this.Column.ColumnName;
		}
	}
}
