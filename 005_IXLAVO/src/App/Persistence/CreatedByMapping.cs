/*
 * Maps a created-by column whose value never comes from the entity or from a passed value, since
 * both of those overrides are empty. Only ApplyChangeToUpdate writes the column, using
 * CreatedByReference from an EntityChange token.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;

namespace App.Persistence
{
    internal class CreatedByMapping : ColumnMapping
    {
        internal CreatedByMapping( EntityMapping entityMapping, ORMPropertyInfo propertyInfo )
            : base( entityMapping, propertyInfo )
        {
            this.HandlesOnPersist = true;

        }


        /// <summary>
        /// Empty on purpose, so the entity's own property value is never written.
        /// </summary>
        internal override void ApplyEntityUpdate( UpdateStatement _sqlDeleteStatement, IEntity parentEntity )
        {
        }

        internal override void ApplyValueToUpdate( UpdateStatement _sqlInsertStatement, object value )
        {
        }
        internal override void ApplyChangeToUpdate( UpdateStatement _sqlInsertStatement, ChangeToken parentEntityChanges )
        {
            EntityChange chg = parentEntityChanges as EntityChange;

            // Change tokens that are not an EntityChange contribute nothing to the statement.
            if ( chg == null )
            {
                return;
            }
            _sqlInsertStatement.AddColumnValue( Column, chg.CreatedByReference, chg.CreatedByReference );
        }
    }
}
