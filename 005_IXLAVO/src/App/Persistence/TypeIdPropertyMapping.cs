/*
 * Maps an entity's type id as an int column. It is read back under the alias "_TypeID" and written
 * from the entity mapping's TypeId rather than from the entity itself.
 */
using System;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Query;

namespace App.Persistence
{
	internal sealed class TypeIdPropertyMapping : PropertyMapping
	{
		private Column column;

		public TypeIdPropertyMapping(EntityMapping entityMapping, Column column)
			: base(entityMapping, null)
		{
			// A column given without a table name is qualified with the entity mapping's table.
			if (column.TableName == null)
				this.column = new Column(entityMapping.TableName, column.ColumnName);
			else
				this.column = column;

			ColumnType = new TypeMapping(typeof(int), true);
		}

		public override Column Column
		{
			get { return column; }
		}

		internal override void ApplySelect(SelectQuery query)
		{
			query.AddColumn((string)column, "_TypeID");
		}

		internal override void ApplyValueToUpdate(UpdateStatement statement, object entity)
		{
			// The value comes from the mapping, so every entity of that mapping writes the same
			// type id.
			statement.AddColumnValue((string)column, Convert.ToInt32(m_entityMapping.TypeId), false);
		}
	}
}
