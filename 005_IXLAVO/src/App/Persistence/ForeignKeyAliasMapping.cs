/*
 * Builds a many-to-many mapping and aliases both the local and the foreign column as table name,
 * underscore, column name, so a column name shared by two differently named tables gets two
 * different aliases.
 */
using System;

namespace App.Persistence
{
    internal sealed class ForeignKeyAliasMapping : ManyToManyMapping
    {
        internal ForeignKeyAliasMapping(IXLAVO.ORM.Engine.EntityMapping OwnerMapping, IXLAVO.ORM.Engine.ORMPropertyInfo ForeignAttribute)
            : base(OwnerMapping, ForeignAttribute)
        {
            LocalColumn.m_AliasToUse = String.Concat(LocalColumn.TableName, @"_", LocalColumn.ColumnName);
            ForeignColumn.m_AliasToUse = String.Concat(ForeignColumn.TableName, @"_", ForeignColumn.ColumnName);
        }
    }
}
