/*
 * Builds SQL Server command parameters for scalar values and for table-valued collections, and
 * gives each one a unique name. Scalar values go through MakeParameter, which unwraps surrogate
 * identities and maps the value onto the schema column's DbType before naming it. Collections
 * become Structured parameters. Their rows come from a DataTable for unsigned element types and
 * from a streamed SqlDataRecord sequence for other types. Name counters and caches live on the
 * instance, so names stay unique only across calls on the same manager.
 */
using App.Persistence;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Query;
using IXLAVO.Util;
using Microsoft.SqlServer.Server;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace IXLAVO.ORM.Driver.MSSQL
{
    public class ParameterManager : IParameterManager
    {
        #region Fields
        private readonly DDLSchema _schema;
        private readonly MSSQLDBDriver _driver;
        private readonly IDbConnection _dbConnection;
        private readonly string _paramPrefix;
        /// <summary>
        /// Counts how often BuildtUniqueName has handed out each cleaned, lower-cased base name;
        /// table-valued and scalar parameters share these counters.
        /// </summary>
        private readonly Dictionary<string, int> namesCount = new Dictionary<string, int>();
        /// <summary>
        /// Maps a (column name, value) pair to a parameter already created; tuple equality uses
        /// each component's Equals, so a collection that does not override Equals matches only
        /// itself.
        /// </summary>
        private readonly Dictionary<Tuple<string, object>, IDbDataParameter> _hashed = new Dictionary<Tuple<string, object>, IDbDataParameter>();
        /// <summary>
        /// Maps a type-and-value key to a generated "p" name so equal values can share one
        /// parameter name.
        /// </summary>
        private readonly ConcurrentDictionary<ParameterKey, string> _valueParamBuffer = new ConcurrentDictionary<ParameterKey, string>();
        #endregion
        #region Constructors

        public ParameterManager(DDLSchema schema, MSSQLDBDriver driver, IDbConnection dbConnection, string paramPrefix)
        {
            _hashed = new Dictionary<Tuple<string, object>, IDbDataParameter>();
            _schema = schema;
            _dbConnection = dbConnection;
            _paramPrefix = paramPrefix;
            _driver = driver;

        }

        public ParameterManager(DDLSchema schema, MSSQLDBDriver driver, IDbConnection dbConnection) : this(schema, driver, dbConnection, "@") { }

        #endregion

        public string AddTableValuedParameter(IDbCommand dbCommand, string columnName, Type argType, IEnumerable collection)
        {
            // The key holds an empty column name, so a collection instance already registered
            // returns its earlier parameter name whatever column it is passed with now.
            var hashToken = new Tuple<string, object>("", collection);
            var foundParam = HashCheck(hashToken);
            if (foundParam != null)
                return foundParam.ParameterName;

            var prm = (SqlParameter)dbCommand.CreateParameter();

            prm.ParameterName = BuildtUniqueName(columnName);
            var tableTypeDefinition = _driver.TypeRegistry.GetMapping(argType);
            prm.SqlDbType = SqlDbType.Structured;
            prm.TypeName = tableTypeDefinition.TableTypeName;
            var valueToChange = collection;

            prm.Value = ConvertIfUInt(valueToChange, tableTypeDefinition);
            dbCommand.Parameters.Add(prm);

            // The token is cached only after the parameter has been added to the command, so a
            // failure in mapping or conversion leaves no cache entry.
            HashAdd(hashToken, prm);
            return prm.ParameterName;
        }
        private object ConvertIfUInt(IEnumerable valueToChange, TableTypeRegistry.TableTypeMapping tableTypeDefinition)
        {

            // Unsigned element types become a one-column DataTable of a wider signed type: UInt16
            // becomes int, and UInt32 and UInt64 become long. Convert.ToInt64 throws
            // OverflowException for UInt64 values above Int64.MaxValue.
            if (tableTypeDefinition.DbType == DbType.UInt16)
                return MakeDeclaration<int>(valueToChange, a => Convert.ToInt32(a));
            if (tableTypeDefinition.DbType == DbType.UInt32)
                return MakeDeclaration<long>(valueToChange, a => Convert.ToInt64(a));
            if (tableTypeDefinition.DbType == DbType.UInt64)
                return MakeDeclaration<long>(valueToChange, a => Convert.ToInt64(a));
            else
                return valueToChange.Cast<object>().Any() ? GetSQLDataRecords(valueToChange, tableTypeDefinition) : null;

        }

        private DataTable MakeDeclaration<T>(IEnumerable valueToChange, Func<object, T> trans)
        {
            var declaration = new DataTable();
            declaration.Columns.Add("n", typeof(T));
            foreach (var obj in valueToChange)
                declaration.Rows.Add(trans(obj));
            return declaration;
        }

        private static IEnumerable<SqlDataRecord> GetSQLDataRecords(IEnumerable valueToChange, TableTypeRegistry.TableTypeMapping tableTypeDefinition)
        {
            var columnToMake = CreateMetaData(tableTypeDefinition);
            // One record instance is reused and each yield overwrites column 0, so a consumer must
            // read a row before moving on; rows are produced only as the sequence is enumerated.
            var rec = new SqlDataRecord(new SqlMetaData[] { columnToMake });
            foreach (var obj in valueToChange)
            {
                rec.SetValue(0, obj);
                yield return rec;
            }
        }

        internal static SqlMetaData CreateMetaData(TableTypeRegistry.TableTypeMapping tableTypeDefinition)
        {
            // NVarChar gets length -1, which SqlMetaData treats as MAX; other types use the
            // constructor without a length.
            if (tableTypeDefinition.SQLDbType == SqlDbType.NVarChar)
                return new SqlMetaData("n", tableTypeDefinition.SQLDbType, -1);
            return new SqlMetaData("n", tableTypeDefinition.SQLDbType);
        }

        public string AddParameter(IDbCommand dbCommand, ColumnValue colVal)
        {
            return AddParameter(dbCommand, colVal.ColumnName, colVal.Value);
        }

        public string AddParameter(IDbCommand command, string columnName, object value)
        {
            // A cached parameter for the same column name and value returns its name without
            // touching the command.
            var hashToken = new Tuple<string, object>(columnName, value);
            var foundParam = HashCheck(hashToken);
            if (foundParam != null)
                return foundParam.ParameterName;

            var prm = MakeParameter(command, columnName, value);
            if (!command.Parameters.Contains(prm.ParameterName))
                command.Parameters.Add(prm);
            return prm.ParameterName;
        }

        private IDbDataParameter MakeParameter(IDbCommand dbCommand, string columnName, object value)
        {
            var dbParam = dbCommand.CreateParameter();

            // A surrogate identity that already has its real ID is replaced by that ID; one
            // without a real ID is passed on unchanged.
            var changedValue = value as SurrogateIdentity;
            if (changedValue != null && changedValue.HasActualID)
                value = changedValue.ID;

            dbParam.Value = value ?? DBNull.Value;
            var ddlc = _schema.GetColumnDefinition2(columnName); //Will be null for value operations (i.e. SELECT COUNT(*))
            if (ddlc != null)
            {

                if (ddlc.ColumnType.DbType == System.Data.DbType.DateTime2)
                    dbParam.DbType = ddlc.ColumnType.DbType;

                // A DateTimeOffset bound to a DateTime or DateTime2 column is sent as its DateTime
                // part, which is the clock time without the offset; for other column types the
                // offset value is kept.
                if (value is DateTimeOffset)
                {
                    var dto = ((DateTimeOffset)value);

                    if (ddlc.ColumnType.DbType == DbType.DateTime || ddlc.ColumnType.DbType == DbType.DateTime2)
                        dbParam.Value = dto.DateTime;
                }
                // Columns whose SQL type name from the driver's type map starts with "NUMERIC" are
                // sent as Decimal; all other columns take their own DbType.
                if (_driver.TypeMap.Get(ddlc.ColumnType.DbType).StartsWith("NUMERIC"))
                {
                    dbParam.DbType = DbType.Decimal;
                } else
                {
                    dbParam.DbType = ddlc.ColumnType.DbType;
                }

            }

            // Without a column definition, the key type is the first entry of
            // ParameterKey.binaryTypes instead of the parameter's DbType.
            dbParam.ParameterName = GetUniqueParameterValueName(ddlc == null ? ParameterKey.binaryTypes.First() : dbParam.DbType, columnName, value);



            return dbParam;
        }

        private IDbDataParameter HashCheck(Tuple<string, object> hashToken)
        {

            if (_hashed.TryGetValue(hashToken, out var rslt))
                return rslt;
            return null;
        }

        private void HashAdd(Tuple<string, object> hashToken, IDbDataParameter prm)
        {
            _hashed.Add(hashToken, prm);
        }

        public string GetUniqueParameterValueName(DbType dbType, string columnName, object value)
        {
            // When the key reports a usable value, equal type-and-value pairs share one buffered
            // name from GetUniqueName; otherwise the column name is turned into a fresh numbered
            // name.
            var valueParam = new ParameterKey(dbType, value);
            if (valueParam.HasUsableValue())
                return _valueParamBuffer.GetOrAdd(valueParam, GetUniqueName);
            return BuildtUniqueName(columnName);
        }

        /// <summary>
        /// This function takes the part of parameterName after the last dot (i.e. User.Field), keeps its letters, digits and underscores and lowers it (i.e. @_field).
        /// Assigns incremental numbers to the name if it was used multiple times in the command (i.e. @_field_2).
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public string BuildtUniqueName(string parameterName)
        {
            // For example, with prefix "@", "User.First-Name" becomes "firstname"; the first call
            // returns "@_firstname" and the next returns "@_firstname_2", since the stored count
            // starts at 1 and is pre-incremented.
            parameterName = GetAlphaNumeric(parameterName.Substring(parameterName.LastIndexOf('.') + 1)).ToLower();
            if (namesCount.ContainsKey(parameterName))
                return string.Format("{0}_{1}_{2}", _paramPrefix, parameterName, ++namesCount[parameterName]);

            namesCount.Add(parameterName, 1);

            return string.Format("{0}_{1}", _paramPrefix, parameterName);
        }

        string GetAlphaNumeric(string value)
        {
            StringBuilder rslt = new StringBuilder();
            foreach (var ch in value)
                if (char.IsLetterOrDigit(ch) || ch == '_')
                    rslt.Append(ch);
            return rslt.ToString();
        }

        private string GetUniqueName(ParameterKey cv)
        {
            // The number comes from the buffer size at the time of the call, so an empty buffer
            // yields "@p1" and the next new key yields "@p2".
            return _paramPrefix + "p" + (_valueParamBuffer.Count + 1);
        }
    }
}
