/*
 * Reads a column for an aliased mapping and stores it on the entity through the base class. When
 * the column's DbType is Object and the reader returned a ParameterObject, that wrapper is first
 * replaced by one of its fields, chosen by its ParameterType.
 */
using System.Data;
using System.Data.SqlTypes;
using NpgsqlTypes;
using IXLAVO.ORM.Engine;
using static IXLAVO.ORM.Driver.PostgreSQL.ParameterManager;

namespace App.Persistence
{
	/// <summary>Aliased column mapping that unwraps PostgreSQL parameter objects read from the database.</summary>
	internal sealed class PostgreSqlColumnMapping : AliasedColumnMapping3
	{
		public PostgreSqlColumnMapping(EntityMapping entityMapping, ORMPropertyInfo property)
			: base(entityMapping, property)
		{
		}

		/// <inheritdoc/>
		internal override void ReadEntityValue(IEntity entity, System.Data.IDataReader dataReader)
		{
            object value = ReadColumnValue(dataReader);

            // Each ParameterType case picks a different field. Any unlisted type gives null, so
            // the property is set to null rather than to the wrapper.
            if (ColumnType.DbType == DbType.Object && value is ParameterObject)
            {
                ParameterObject pO = (ParameterObject)value;
                switch (pO.t)
                {
                    case ParameterType.Binary:
                        value = pO.n;
                        break;
                    case ParameterType.Boolean:
                        value = pO.bn;
                        break;
                    case ParameterType.Date:
                        value = pO.s;
                        break;
                    case ParameterType.Int16:
                        value = pO.ui;
                        break;
                    case ParameterType.Int32:
                        value = pO.d;
                        break;
                    case ParameterType.Int64:
                        value = pO.i;
                        break;
                    case ParameterType.Single:
                        value = pO.f;
                        break;
                    default:
                        value = null;
                        break;

                }
            }
            
			// Reached on every path, so a value that is not a ParameterObject, or comes from a
			// column whose type is not Object, reaches the property unchanged.
			base.SetPropertyValue(entity, value);
        }

	}
}
