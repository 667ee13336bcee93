/*
 * Maps a property as CreatedByMapping does, but aliases the column as table name, underscore,
 * column name, so table Orders and column Id give Orders_Id.
 */
using IXLAVO.ORM.Engine;

namespace App.Persistence
{
    internal sealed class AliasedColumnMapping2 : CreatedByMapping
    {
        internal AliasedColumnMapping2(EntityMapping entityMap, ORMPropertyInfo prop)
            : base(entityMap, prop)
        {
            Column.m_AliasToUse = Column.TableName + "_" + Column.ColumnName;
        }
    }
}
