using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace IXLAVO.ORM.Driver.MSSQL
{
    /// <summary>
    /// An expanded driver specific class holds additional information related
    /// to the MSSQL sqlserver instance we are connecting to
    /// </summary>
    public class SqlServerInfo : ServerInfo
    {
        /// <summary>
        /// Our driver specific query to determine the sqlserver configuration
        /// </summary>
        const string DatabaseServerInfoQuery = @"SELECT 
              SERVERPROPERTY('ServerName')                 ServerName,
              SERVERPROPERTY('Edition')                    Edition,
              SERVERPROPERTY('EditionID')                  EditionID,
              SERVERPROPERTY('ProductVersion')             ProductVersion,
              SERVERPROPERTY('ProductLevel')               ProductLevel,
              SERVERPROPERTY('IsClustered')                IsClustered,
              SERVERPROPERTY('IsFullTextInstalled')        IsFullTextInstalled,
              SERVERPROPERTY('IsIntegratedSecurityOnly')   IsIntegratedSecurityOnly,
              SERVERPROPERTY('IsSingleUser')               IsSingleUser,
              SERVERPROPERTY('LicenseType')                LicenseType,
              SERVERPROPERTY('NumLicenses')                NumLicenses,
              SERVERPROPERTY('MachineName')                MachineName";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn">Off and running connection to the server we are connecting to</param>
        internal SqlServerInfo(DbConnection conn) : base()
        {
            // Before proceeding, get the product name
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT @@VERSION";
                string result = cmd.ExecuteScalar() as string;
                if (result != null)
                {
                    // The first segment before a dash or line break of the @@VERSION text is taken
                    // as the product name; an empty result keeps the default below.
                    var tokens = result.Split(new string[] { "-", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length > 0)
                        this.ProductName = tokens[0].Trim();
                }
                // Falls back to a fixed name when @@VERSION returned no string or split into
                // nothing.
                if (this.ProductName == null)
                    this.ProductName = "Microsoft SQL Server";
            }

            // Query for SQL Server information
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = DatabaseServerInfoQuery;
                using (var r = cmd.ExecuteReader())
                {
                    // With no row, everything after ProductName stays at its default.
                    if (!r.Read())
                        return;
                    this.ServerName = r.GetValue(r.GetOrdinal("ServerName")) as string;
                    this.MachineName = r.GetValue(r.GetOrdinal("MachineName")) as string;
                    this.EditionName = r.GetValue(r.GetOrdinal("Edition")) as string;
                    // Edition is read with "as string", so a null value makes Contains throw here.
                    this.IsX64 = this.EditionName.Contains("(64-bit)");

                    long serverEdition;
                    // EditionID is parsed through its text form, so any numeric column type works;
                    // unparsable or undefined values map to ServerEdition.Unknown.
                    if (Int64.TryParse(r.GetValue(r.GetOrdinal("EditionID")).ToString(), out serverEdition))
                        this.Edition = Enum.IsDefined(typeof(ServerEdition), serverEdition) ? (ServerEdition)serverEdition : ServerEdition.Unknown;
                    else
                        this.Edition = ServerEdition.Unknown;
                    this.ProductVersion = r.GetValue(r.GetOrdinal("ProductVersion")) as string;
                    // Falls back to the version reported by the connection when the property is
                    // not a string.
                    if (this.ProductVersion == null)
                        this.ProductVersion = conn.ServerVersion;
                    this.ProductLevel = r.GetValue(r.GetOrdinal("ProductLevel")) as string;
                    // Equals(1) is true only for a boxed int 1; DBNull or any other value or type
                    // gives false.
                    this.IsClustered = r.GetValue(r.GetOrdinal("IsClustered")).Equals(1);
                    this.IsFullTextInstalled = r.GetValue(r.GetOrdinal("IsFullTextInstalled")).Equals(1);
                    this.IsIntegratedSecurityOnly = r.GetValue(r.GetOrdinal("IsIntegratedSecurityOnly")).Equals(1);
                    this.LicenseType = r.GetValue(r.GetOrdinal("LicenseType")) as string;
                    // A missing or non-int license count becomes 0.
                    var nrLic = r.GetValue(r.GetOrdinal("NumLicenses")) as int?;
                    this.NumLicenses = nrLic != null ? nrLic.Value : 0;
                }
            }
        }

        /// <summary>
        /// Formats a friendly text for this sqlserver instance
        /// </summary>
        public override string ToString()
        {
            // Gives e.g. "Microsoft SQL Server Standard - v15.0.2000.5 (RTM)".
            return $"{this.ProductName} {this.EditionName} - v{this.ProductVersion} ({this.ProductLevel})";
        }
    }

}

namespace App.Persistence
{
    internal sealed class TableTypeRegistry
    {
        /// <summary>
        /// Registry type record
        /// </summary>
        internal sealed class TableTypeMapping
        {
            /// <summary>
            /// The associated CRL type
            /// </summary>
            private Type _clrType;
            /// <summary>
            /// The DbType
            /// </summary>
            private DbType _dbType;

            private SqlDbType _sqlDbType;

            /// <summary>
            /// Custom DDL Type
            /// </summary>
            private string _DDLType;

            /// <summary>
            /// Constructor
            /// </summary>
            public TableTypeMapping(Type clrType, DbType dbType, SqlDbType sqlDbType, string ddlType)
            {
                this.ClrType = clrType;
                this.DbType = dbType;
                this.SQLDbType = sqlDbType;
                this.DDLType = ddlType;
            }

            public Type ClrType { get => _clrType; set => _clrType = value; }
            public DbType DbType { get => _dbType; set => _dbType = value; }
            public SqlDbType SQLDbType { get => _sqlDbType; set => _sqlDbType = value; }
            public string DDLType { get => _DDLType; set => _DDLType = value; }

            public string TableTypeName
            {
                get
                {
                    // The name is built from the DbType alone, so DbType.Int32 gives
                    // "int32_list_tbltype"; the DbType registry being unique keeps these names
                    // unique.
                    return $"{this.DbType.ToString().ToLower()}_list_tbltype";
                }
            }

            /// <summary>
            /// The SQL used to create the TVP
            /// </summary>
            /// <returns></returns>
            internal string GetCreateTypeScript()
            {
                // The existence guard makes the script re-runnable, and the clustered primary key
                // on column n rejects duplicate and null values in a passed list.
                return
                    $@"if not exists (SELECT * FROM sys.types WHERE is_user_defined = 1 and name = '{this.TableTypeName}')
    CREATE TYPE {this.TableTypeName} AS TABLE (n {this.DDLType} NOT NULL PRIMARY KEY CLUSTERED)";
            }
        }

        /// <summary>
        /// Holds all registered SqlDbTypes    
        /// </summary>
        private Dictionary<Type, TableTypeMapping> _clrRegistry = new Dictionary<Type, TableTypeMapping>();
        private Dictionary<DbType, TableTypeMapping> _dbTypeRegistry = new Dictionary<DbType, TableTypeMapping>();
        private List<TableTypeMapping> _types = new List<TableTypeMapping>();


        /// <summary>
        /// Given a DbType, return the mapping registered for it (if any)
        /// </summary>
        /// <param name="sqlType">The DbType to locate</param>
        /// <returns>The associated mapping, or null if none exists</returns>
        public TableTypeMapping GetMapping(DbType sqlType)
        {
            if (this._dbTypeRegistry.TryGetValue(sqlType, out TableTypeMapping rg))
                return rg;
            return null;
        }

        public TableTypeMapping GetMapping(Type clrType)
        {
            if (this._clrRegistry.TryGetValue(clrType, out TableTypeMapping rg))
                return rg;
            return null;
        }

        /// <summary>
        /// Determine if <paramref name="cType" /> can use a TVP without conversion for method invocation
        /// </summary>
        public bool IsLengthSupported(Type cType, int sqlServerVersion)
        {
            // Types that were never registered are never supported, whatever the version.
            if (!_clrRegistry.ContainsKey(cType))
                return false;
            // Strings and object are accepted whatever the version; every other registered type
            // needs a version of at least 500.
            if (typeof(string).IsAssignableFrom(cType) || typeof(object).Equals(cType))
                return true;
            return sqlServerVersion >= 500;
        }

        /// <summary>
        /// Register the specified clr and data type 
        /// </summary>
        public void Register(Type cType, DbType dType, SqlDbType sType, string ddlType)
        {
            TableTypeMapping typeRecord = new TableTypeMapping(cType, dType, sType, ddlType);
            // Dictionary.Add throws on a repeated DbType, so each DbType may be registered once;
            // the throw happens before the mapping reaches the list, leaving the registry
            // unchanged.
            this._dbTypeRegistry.Add(dType, typeRecord);

            // A CLR type keeps its first registration; later registrations that share the type
            // stay reachable only through their DbType and still produce scripts.
            if (!this._clrRegistry.ContainsKey(cType))
                this._clrRegistry.Add(cType, typeRecord);
            this._types.Add(typeRecord);
        }

        /// <summary>
        /// Return a list of TVP types that do not exist in the database
        /// </summary>
        public List<string> GetMissingScripts(IDbConnection conn)
        {
            // Works on a copy so removing types already on the server never shrinks the registry
            // itself.
            var tps = new List<TableTypeMapping>(this._types);
            using (var rd = SchemaQueries.GetUserTypesCommand(conn).ExecuteReader())
            {
                while (rd.Read())
                {
                    var name = rd.GetString(rd.GetOrdinal("name"));
                    // Matching is exact and case-sensitive, so a server type differing only in
                    // letter case is not treated as present and its script is still returned.
                    tps.RemoveAll(o => o.TableTypeName.Equals(name));
                }
            }
            return tps.Select(o => o.GetCreateTypeScript()).ToList();
        }

        public List<string> GetAllScripts()
        {
            return this._types.Select(o=>o.GetCreateTypeScript()).ToList();
        }
    }
}
