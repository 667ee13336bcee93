/*
 * Builds a many-to-one mapping whose local column alias is its table name, an underscore and its
 * column name, so Order and CustomerId give Order_CustomerId.
 */
using System;
namespace App.Persistence
{
    internal sealed class ColumnAliasMapping : ManyToOneMapping
    {
        internal ColumnAliasMapping(IXLAVO.ORM.Engine.EntityMapping OwnerMapping, IXLAVO.ORM.Engine.ORMPropertyInfo ForeignAttribute)
            : base(OwnerMapping, ForeignAttribute)
        {
            LocalColumn.m_AliasToUse = String.Concat(LocalColumn.TableName, @"_", LocalColumn.ColumnName);
        }
    }

}
