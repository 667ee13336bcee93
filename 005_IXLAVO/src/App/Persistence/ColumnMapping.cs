/*
 * Maps a scalar property to one column of its entity's table. The constructor resolves the column
 * name from ColumnAttribute, falling back to the property name. It also builds a table-prefixed
 * alias and the column's TypeMapping, and flags row-version and stub-loading columns. Selects add
 * the column under that alias, and reads pass the row value through ReadColumnValue into the
 * property. Both update paths skip load-only properties.
 */
using System;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;


namespace App.Persistence
{
    internal class ColumnMapping : PropertyMapping
    {
        private Column m_Column;
        public ColumnMapping( EntityMapping entityMapping, ORMPropertyInfo propertyInfo )
            : base( entityMapping, propertyInfo )
        {
            ColumnAttribute columnInfo =  AttributeHelper.GetFirstCustomAttribute<ColumnAttribute>(propertyInfo.PropertyInfo,true);
            string colName = columnInfo.ColumnName;
            // A null or empty ColumnName falls back to the property name.
            if ( MiscHelpers.IsNullOrEmpty(colName) )
            {
                colName = this.PropertyName;
            }
            m_Column = new Column( this.TableName, colName);
            // For table "Orders" and column "Total" the alias is "Orders_Total". The prefix keeps
            // same-named columns from different tables apart in one select.
            m_Column.m_AliasToUse = TableName + "_" + colName;
            this.ColumnType = new TypeMapping( PropertyType, columnInfo );
            // The name check ignores case, so a column named "RowVersion" counts as a row version
            // even without RowVersionAttribute.
            this.ColumnType.IsRowVersion = colName.ToLower() == "rowversion" || AttributeHelper.HasCustomAttribute<RowVersionAttribute>(propertyInfo.PropertyInfo, true);
            this.LoadWithStub = AttributeHelper.HasCustomAttribute<LoadWithStubAttribute>(propertyInfo.PropertyInfo, true);
        }

        public override Column Column
        {
            get
            {
                return m_Column;
            }
        }

        public bool IsLoadOnly
        {
            get
            {
                return m_propertyAccessor.IsLoadOnly;
            }
        }

        public override bool IsUsedInSQLQueries
        {
            get { return true; }
        }
        internal override void ApplySelect( SelectQuery select )
        {
            select.AddColumn( this.Column, this.Column.Alias);
        }

        internal override void ReadEntityValue( IEntity entityInstance, IDataReader row )
        {
            // The value read from the row is stored on the entity through the property accessor.
            object value = ReadColumnValue( row );
            this.SetPropertyValue( entityInstance, value);
        }


        internal override void ApplyValueToUpdate( UpdateStatement _sqlUpdateStatement, object value )
        {
            // Load-only properties are filled on read but never written back.
            if ( IsLoadOnly )
            {
                return;
            }
            _sqlUpdateStatement.AddColumnValue( this.Column , value );
        }

        internal override void ApplyEntityUpdate( UpdateStatement _sqlInsertStatement, IEntity value )
        {
            if ( IsLoadOnly )
            {
                return;
            }
            // Unlike ApplyValueToUpdate, this path passes the value as a default: it is a parameter of
            // the insert only, never of the update.
            _sqlInsertStatement.AddColumnValue( this.Column , this.GetPropertyValue(value), isDefault: true );
        }
    }
}
