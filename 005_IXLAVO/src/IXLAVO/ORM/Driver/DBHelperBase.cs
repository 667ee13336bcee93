/*
 * Reads typed column values from a data reader by column name, returning default(T) for database
 * nulls.
 */
using System;
using System.Linq;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.DDL;

using System.Data;

using System.Data.Sql;

namespace IXLAVO.ORM.Driver
{
	/// <summary>
	/// provides a basic set of methods independent from the db driver implementation
	/// </summary>
	public class DBHelperBase
	{
		
		#region ctors
		
		public DBHelperBase()
		{
		}

		#endregion

		/// <summary>
		/// Casts directly, so a value of a different type throws; for example, a long column read
		/// as int fails.
		/// </summary>
		internal static T GetColumnValueOrDefault<T>(IDataReader dataReader, string field)
		{
			int retVal = dataReader.GetOrdinal(field);
			if (dataReader.IsDBNull(retVal)) return (default(T));
			return (T)dataReader.GetValue(retVal);
		}

		internal static T GetColumnValueConverted<T>(IDataReader dataReader, string field) {
			int retVal = dataReader.GetOrdinal(field);
			if (dataReader.IsDBNull(retVal)) return (default(T));
			var value = dataReader.GetValue(retVal);
			if (value is T) return (T)value;

			// Falls back to conversion, so a long 5 read as int yields 5.
			return (T)Convert.ChangeType(value, typeof(T));
		}

	}
}
