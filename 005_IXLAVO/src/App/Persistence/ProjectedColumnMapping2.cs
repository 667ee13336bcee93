/*
 * Maps a property onto a raw SQL expression instead of a stored column: the expression is added to
 * SELECT under a table-prefixed alias, read back into the entity, and left out of updates.
 */
using System.Data;
using System.Reflection;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using IXLAVO.Util.FastAccessors;

namespace App.Persistence
{
	internal class ProjectedColumnMapping2 : PropertyMapping
	{
		protected Column projectedColumn;
		protected string rawSql;

		public ProjectedColumnMapping2(EntityMapping parent, ORMPropertyInfo propertyInfo)
			: base(parent, propertyInfo)
		{
			var pcAttribute = AttributeHelper.GetFirstCustomAttribute<ProjectedColumnAttribute>(propertyInfo.PropertyInfo, true);

			rawSql = pcAttribute.RawSQL;
			ExcludeFromSelectResultSet = pcAttribute.NotInSelect;

			// The column is named by the raw SQL text and flagged NoDDL; with table Orders and
			// alias Total, m_AliasToUse becomes Orders_Total.
			projectedColumn = new Column(TableName, pcAttribute.RawSQL);
			projectedColumn.NoDDL = true;
			projectedColumn.m_AliasToUse = TableName + "_" + pcAttribute.Alias;

			ColumnType = new TypeMapping(base.PropertyType, true);
			ColumnType.IsRowVersion = AttributeHelper.HasCustomAttribute<RowVersionAttribute>(propertyInfo.PropertyInfo, true);
			LoadWithStub = AttributeHelper.HasCustomAttribute<LoadWithStubAttribute>(propertyInfo.PropertyInfo, true);
		}

		public override Column Column
		{
			get { return projectedColumn; }
		}

		public bool ExcludeFromSelectResultSet { get; set; }

		public bool IsUpdatable { get { return true; } }

		public override bool IsUsedInSQLQueries { get { return true; } }

		internal override void ApplySelect(SelectQuery selectQuery)
		{
			if (ExcludeFromSelectResultSet)
				return;

			selectQuery.AddColumn(rawSql, Column.Alias);
		}

		internal override void ReadEntityValue(IEntity entity, IDataReader reader)
		{
			// An excluded property was never selected, so it gets null instead of a reader value.
			if (ExcludeFromSelectResultSet)
			{
				SetPropertyValue(entity, null);
				return;
			}

			object value = ReadColumnValue(reader);

			SetPropertyValue(entity, value);
		}

		internal override void ApplyValueToUpdate(UpdateStatement updateStatement, object value)
		{
			// IsUpdatable is always true, so both update hooks return at once and add nothing to
			// the statement.
			if (IsUpdatable)
				return;
		}

		internal override void ApplyEntityUpdate(UpdateStatement updateStatement, IEntity entity)
		{
			if (IsUpdatable)
				return;
		}
	}
}
