/*
 * Sets the foreign column's alias from its table and column names, in the constructor and again
 * whenever a target entity mapping is set. With both names null the alias is "t_c". With only the
 * table null it is "t_" plus the column, e.g. "t_OrderId". Otherwise it is table, underscore and
 * column, e.g. "Order_CustomerId".
 */
using IXLAVO;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using IXLAVO.ORM.Entity.Changes;
using System.Linq.Expressions;
using System.Collections.Concurrent;

namespace App.Persistence
{
	internal sealed class ForeignKeyAliasMapping2 : OneToManyMapping
	{
		internal ForeignKeyAliasMapping2(EntityMapping entityMapping, ORMPropertyInfo propertyInfo) : base(entityMapping, propertyInfo)
		{
			if (ForeignColumn.TableName == null && ForeignColumn.ColumnName == null) {
				ForeignColumn.m_AliasToUse = "t_c";
			} else if (ForeignColumn.TableName == null) {
				ForeignColumn.m_AliasToUse = "t_" + ForeignColumn.ColumnName;
			} else {
					ForeignColumn.m_AliasToUse = ForeignColumn.TableName + "_" + ForeignColumn.ColumnName;
			}
		}

		internal override void SetTargetEntityMapping(EntityMapping targetEntityMapping)
		{
			// The alias is recomputed after the base call, so it reflects whatever ForeignColumn
			// holds once the target mapping is in place.
			base.SetTargetEntityMapping(targetEntityMapping);
			if (ForeignColumn.TableName == null && ForeignColumn.ColumnName == null) {
				ForeignColumn.m_AliasToUse = "t_c";
			} else if (ForeignColumn.TableName == null) {
				ForeignColumn.m_AliasToUse = "t_" + ForeignColumn.ColumnName;
			} else {
					ForeignColumn.m_AliasToUse = ForeignColumn.TableName + "_" + ForeignColumn.ColumnName;
			}
		}
	}
}
