/*
 * Builds Npgsql parameters for a command and returns their names for use in SQL text. Names come
 * from BuildtUniqueName, which lowercases the last dotted segment, strips non-alphanumerics and
 * numbers repeats per instance. For scalar values, CreateParameter picks a DbType from the
 * schema's column definition, or otherwise from the value's runtime type, and then converts the
 * value to suit it. Collections become PostgreSQL array parameters through the driver's
 * TableValuedParameters. Created parameters are kept in m_AddedParameters, and a key already
 * present returns the earlier parameter's name without adding to the command again.
 */
using IXLAVO.ORM.Query;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Entity.Changes;
using App.Persistence;

namespace IXLAVO.ORM.Driver.PostgreSQL
{
	public class ParameterManager : IParameterManager
	{
		DDLSchema m_Schema;
		PostgreSQLDBDriver m_Driver;
		IDbConnection m_DbConnection;
		string m_ParamPrefix;
		public ParameterManager(DDLSchema schema, PostgreSQLDBDriver driver, IDbConnection dbConnection, String paramPrefix)
		{
			// Cache of the parameters this instance has already created, checked before each new
			// parameter is made.
			m_AddedParameters = new Dictionary<Tuple<string, object>, NpgsqlParameter>();
			m_Schema = schema;
			m_DbConnection = dbConnection;
			m_ParamPrefix = paramPrefix;
			m_Driver = driver;
		}
		//key is (ParameterName, ParameterValue)
		Dictionary<Tuple<string, object>, NpgsqlParameter> m_AddedParameters;

		/// <summary>
		/// Uses "@" as the parameter name prefix.
		/// </summary>
		public ParameterManager(DDLSchema schema, PostgreSQLDBDriver driver, IDbConnection dbConnection) : this(schema, driver, dbConnection, "@")
		{

		}

		Dictionary<string, int> m_ParameterNames = new Dictionary<string, int>();
		//if we're already using that parameter name, then use the next int in the sequence denoting the parameter name

		public string AddTableValuedParameter(IDbCommand dbCommand, string columnName, Type argType, System.Collections.IEnumerable collection)
		{
			// The key pairs an empty name with the collection, so a collection that Equals an
			// earlier one (for a List, the same instance) reuses that parameter.
			Tuple<string, object> key = Tuple.Create<string, object>("", collection);
			NpgsqlParameter dbParameter = TryGetAddedParameter(key);
			if (dbParameter != null)
				return dbParameter.ParameterName;
			var parameterName = GetUniqueParameterName(columnName);
			NpgsqlParameter param = (NpgsqlParameter)dbCommand.CreateParameter();
			param.ParameterName = parameterName;
			// The driver resolves a value converter for the element type, and its SQLDbType
			// selects the array type below.
			var valueGetter = m_Driver.TableValuedParameters.Get(argType);
			// Only these six element types map to a PostgreSQL array type; any other throws
			// before anything is added to the command.
			switch (valueGetter.SQLDbType)
			{
				case SqlDbType.BigInt:
					param.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Bigint | NpgsqlTypes.NpgsqlDbType.Array;
					break;
				case SqlDbType.Int:
					param.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Integer | NpgsqlTypes.NpgsqlDbType.Array;
					break;
				case SqlDbType.SmallInt:
					param.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Smallint | NpgsqlTypes.NpgsqlDbType.Array;
					break;
				case SqlDbType.Text:
					param.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Text | NpgsqlTypes.NpgsqlDbType.Array;
					break;
				case SqlDbType.UniqueIdentifier:
					param.NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Uuid | NpgsqlTypes.NpgsqlDbType.Array;
					break;
				case SqlDbType.Decimal:
					param.NpgsqlDbType= NpgsqlTypes.NpgsqlDbType.Numeric | NpgsqlTypes.NpgsqlDbType.Array;
					break;
				default:
					throw new Exception("Array type not implemented in AddTableValuedParameter");
			}
			// The converter builds the array value from the collection.
			param.Value = valueGetter.ToParameterArray(collection);
			dbCommand.Parameters.Add(param);
			// The parameter is recorded only after it has been added to the command.
			StoreParameter(key, param);
			return param.ParameterName;
		}

		public string AddParameter(IDbCommand dbCommand, ColumnValue colVal)
		{
			// Forwards the column name and value of the ColumnValue.
			return AddParameter(dbCommand, colVal.ColumnName, colVal.Value);
		}
		public string AddParameter(IDbCommand command, string columnName, object value)
		{
			NpgsqlCommand dbCommand = command as NpgsqlCommand;

			Tuple<string, object> key = Tuple.Create<string, object>(GetUniqueParameterName(columnName), value);

			NpgsqlParameter dbParameter = TryGetAddedParameter(key);
			if (dbParameter != null)
				return dbParameter.ParameterName;

			//we need to determine the parameter type from the schema
			NpgsqlParameter param = CreateParameter(dbCommand, columnName, value);
			command.Parameters.Add(param);

			StoreParameter(key, param);
			return param.ParameterName;
		}

		//creates an IDbDataParameter corresponding with the ColumnValue
		//the value given is converted to the appropriate type for the column if possible
		NpgsqlParameter CreateParameter(NpgsqlCommand dbCommand, string columnName, object columnValue)
		{
			// Stays String when there is no column definition and the value matches none of the
			// type checks below, e.g. a string or a decimal.
			System.Data.DbType dbType = System.Data.DbType.String;
			string parameterName = GetUniqueParameterName(columnName);

			// GetColumnDefinition2 receives the column name as given, including any dotted prefix.
			DDL.DDLColumn column = m_Schema.GetColumnDefinition2(columnName);
			SurrogateIdentity surrogateIdentity = columnValue as SurrogateIdentity;
			if (column != null)
			{
				//we want to be able to store numeric values that are entity id's in number columns
				//because we'll want to join tables on decimal columns using id's
				if (m_Driver.TypeMap.Get(column.ColumnType.DbType).StartsWith("NUMERIC"))
				{
					dbType = System.Data.DbType.Decimal;
				}
				else
				{
					dbType = column.ColumnType.DbType;
				}
			}
			else
			{
				object val = columnValue;
				if (surrogateIdentity != null)
				{
					// Type inference looks at the wrapped ID, so a surrogate holding a long infers
					// Int64.
					val = surrogateIdentity.ID;
				}
				//we don't have any information on the column type, so
				//infer what it should be from the type of the value
				if (val is System.Guid)
				{
					dbType = System.Data.DbType.Guid;
				}
				else if (val is long)
				{
					dbType = System.Data.DbType.Int64;
				}
				else if (val is int)
				{
					dbType = System.Data.DbType.Int32;
				}
				else if (val is System.Int16)
				{
					dbType = System.Data.DbType.Int16;
				}
				else if(val is DateTime)
				{
					dbType = System.Data.DbType.DateTime2;
				}
				else if (val is Double)
				{
					dbType = System.Data.DbType.Double;
				}
				else if (val is bool)
				{
					dbType = System.Data.DbType.Boolean;
				}
			}
			var param = new NpgsqlParameter(parameterName, dbType);
			// The server type name comes from the same map, keyed by the chosen DbType.
			param.DataTypeName = m_Driver.TypeMap.Get(dbType);
			// A surrogate without an actual ID falls through to the branches below, with the
			// wrapper still as columnValue.
			if (surrogateIdentity != null && surrogateIdentity.HasActualID)
			{
				param.Value = surrogateIdentity.ID;
			}
			else if (columnValue is Enum)
			{
				// Enums are sent as their underlying integer type, e.g. a byte-backed enum as a
				// byte.
				param.Value = Convert.ChangeType(columnValue, Enum.GetUnderlyingType(columnValue.GetType()));
			}
			else if (dbType == DbType.Object)
			{
				// ParameterObject carries the value in one typed field and a tag in t: int 1, long
				// 2, string 3, Guid 4, DateTime or DateTimeOffset 5 (offset dropped), byte[] 6,
				// and decimal, double or float 7. Any other type leaves t at 0 and every field at
				// its default.
				ParameterManager.ParameterObject pobj = new ParameterManager.ParameterObject();
				if (columnValue is int) { pobj.t = 1; pobj.n = (int)columnValue; } else if (columnValue is long) { pobj.t = 2; pobj.bn = (long)columnValue; } else if (columnValue is string) { pobj.t = 3; pobj.s = (string)columnValue; } else if (columnValue is Guid) { pobj.t = 4; pobj.ui = (Guid)columnValue; } else if (columnValue is DateTime) { pobj.t = 5; pobj.d = (DateTime)columnValue; } else if (columnValue is DateTimeOffset) { pobj.t = 5; pobj.d = ((DateTimeOffset)columnValue).DateTime; } else if (columnValue is byte[]) { pobj.t = 6; pobj.i = (byte[])columnValue; } else if (columnValue is decimal) { pobj.t = 7; pobj.f = (decimal)columnValue; } else if (columnValue is double) { pobj.t = 7; pobj.f = new Decimal((double)columnValue); } else if (columnValue is float) { pobj.t = 7; pobj.f = new Decimal((float)columnValue); }
				param.Value = pobj;
			}
			else if (dbType == System.Data.DbType.Decimal)
			{
				// A value of any other type, such as double or string, is converted to decimal.
				if (columnValue != null)
				{
					Decimal dc = default(Decimal);
					// Unsigned types are cast directly, since decimal holds their full range, e.g.
					// UInt64.MaxValue. Strings and other types go through Convert.ToDecimal with
					// the invariant culture, so "1.5" reads as 1.5 under any current culture.
					if (columnValue is System.UInt64)
						dc = (Decimal)(System.UInt64)columnValue;
					else if (columnValue is System.UInt32)
						dc = (Decimal)(System.UInt32)columnValue;
					else if (columnValue is UInt16)
						dc = (Decimal)(System.UInt16)columnValue;
					else if (columnValue is Decimal)
						dc = (Decimal)columnValue;
					else if (columnValue is long || columnValue is int || columnValue is short)
						dc = Convert.ToDecimal(columnValue);
					else
						dc = Convert.ToDecimal(columnValue, System.Globalization.CultureInfo.InvariantCulture);
					param.Value = dc;
				}
				else
					param.Value = DBNull.Value;
			}
			else if (columnValue is System.UInt16)
			{
				// A UInt16 fits in Int32, so it is sent as Int32 when that is the chosen type and
				// as Int64 otherwise, e.g. 65535L.
				if (dbType == DbType.Int32)
				{
					param.Value = (System.Int32)(System.UInt16)columnValue;
				}
				else
				{
					param.Value = (System.Int64)(System.UInt16)columnValue;
				}
			}
			else if (columnValue is System.UInt32)
			{
				// Int64 is used because UInt32 values up to 4294967295 exceed Int32.
				param.Value = (System.Int64)(System.UInt32)columnValue;
			}
			else if (columnValue is DateTimeOffset)
			{
				// Only the DateTime part is sent, so the offset is lost. MinValue yields the same
				// DateTime as the else branch.
				DateTimeOffset? dt = (DateTimeOffset)columnValue;
				if (dt == DateTimeOffset.MinValue)
				{
					param.Value = DateTimeOffset.MinValue.DateTime;
				}
				else
				{
					param.Value = dt.Value.DateTime;
				}
			}
			else
			{
				// Null becomes DBNull, so the parameter sends SQL NULL.
				param.Value = columnValue ?? System.DBNull.Value;
			}
			return param;
		}
		/// <summary>
		/// Values of ParameterObject.t, in the order TableValuedParametersManager numbers them.
		/// </summary>
		public static class ParameterType
		{
			public const int Binary = 1;
			public const int Boolean = 2;
			public const int Date = 3;
			public const int Int16 = 4;
			public const int Int32 = 5;
			public const int Int64 = 6;
			public const int Single = 7;
		}
		public class ParameterObject
		{
			/// <summary>
			/// Type tag set by CreateParameter, or 0 when the value's type was not matched.
			/// </summary>
			public int t = 0;
			public int n = 0;
			public long bn = 0;
			public decimal f = 0;
			public string s = "";
			public Guid ui = Guid.Empty;
			public DateTime d = DateTime.MinValue;
			public byte[] i = new byte[0];

		}
		public class ParameterInt64
		{
			public Int64 n = 0;
		}
		public class ParameterInt32
		{
			public Int32 n = 0;
		}
		public class ParameterInt16
		{
			public Int16 n = 0;
		}
		public class ParameterUInt64
		{
			/// <summary>
			/// Decimal holds the full UInt64 range, which exceeds Int64.
			/// </summary>
			public Decimal n = 0;
		}
		public class ParameterUInt32
		{
			public Decimal n = 0;
		}
		public class ParameterUInt16
		{
			public Decimal n = 0;
		}
		public class ParameterByte
		{
			public Byte n = 0;
		}
		public class ParameterGuid
		{
			public System.Guid n = Guid.Empty;
		}
		public class ParameterString
		{
			public string n = "";
		}

		/// <summary>
		/// Returns null when the key has not been stored.
		/// </summary>
		NpgsqlParameter TryGetAddedParameter(Tuple<string, object> key)
		{
			NpgsqlParameter param;
			if (m_AddedParameters.TryGetValue(key, out param))
			{
				return param;
			}
			return null;
		}

		void StoreParameter(Tuple<string, object> key, NpgsqlParameter parameter)
		{
			// Dictionary.Add throws on a duplicate key, so callers look the key up first.
			m_AddedParameters.Add(key, parameter);
		}

		public string GetUniqueParameterName(string parameterName)
		{
			// For example, prefix "@" and "Orders.Customer_Id" give "@customerid", then
			// "@customerid_2".
			return string.Format("{0}{1}", m_ParamPrefix, BuildtUniqueName(parameterName));

		}

		public string BuildtUniqueName(string parameterName)
		{
			// Lowercased after stripping, so "CustomerId" and "customerid" share one counter.
			parameterName = OnlyAlphaNumeric(parameterName.Substring(parameterName.LastIndexOf('.') + 1)).ToLower();
			if (m_ParameterNames.ContainsKey(parameterName))
			{
				// The counter starts at 1 for the bare name, so the first repeat gets the suffix
				// _2.
				return string.Format("{0}_{1}", parameterName, ++m_ParameterNames[parameterName]);
			}
			m_ParameterNames.Add(parameterName, 1);
			return parameterName;
		}

		string OnlyAlphaNumeric(string input)
		{
			var result = new StringBuilder();
			foreach (char c in input)
			{
				// char.IsLetterOrDigit also accepts non-ASCII letters and digits.
				if (char.IsLetterOrDigit(c))
				{
					result.Append(c);
				}
			}
			return result.ToString();
		}
	}

}
