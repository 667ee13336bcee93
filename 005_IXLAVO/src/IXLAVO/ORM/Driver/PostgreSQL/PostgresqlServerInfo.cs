/*
 * Gathers descriptive information about a PostgreSQL server when constructed, by running queries
 * on the given connection. The connection must already be open, and any query failure escapes the
 * constructor. The version() text supplies the product name and the 64-bit flag. Rows of
 * information_schema.sql_implementation_info supply the version and the server name. The remaining
 * properties are set to fixed values.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IXLAVO.ORM.Driver.PostgreSQL
{
    public class PostgresqlServerInfo : ServerInfo
    {
        internal PostgresqlServerInfo(DbConnection dbConnection)
        {
            this.Edition = ServerEdition.Postgresql;

            using (var cmd = dbConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT version()";

                string versionAsStr = cmd.ExecuteScalar() as string;
                if (versionAsStr != null)
                {
                    //get the type from the version
                    string[] splitStr = versionAsStr.Split(new string[] { ",", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                    if (splitStr.Length > 0)
                    {
                        this.ProductName = splitStr[0].Trim();
                    }


                    // The 64-bit flag is a plain substring test on the whole version text.
                    this.IsX64 = versionAsStr.Contains("64-bit");
                }
                // The fallback covers both a non-string scalar and a version text that split into
                // no pieces.
                if (this.ProductName == null)
                {
                    this.ProductName = "PostgrerSQL Server";
                }
            }

            //the database name that is being connected to
            using (var cmd = dbConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT current_database()";

                string retVal = cmd.ExecuteScalar() as string;
            }

            using (var cmd = dbConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM information_schema.sql_implementation_info";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string implementationItemName = GetValueOrDefault<string>(reader, "implementation_info_name");

                        // Only the two matching rows are used. A null or empty value leaves the
                        // property as it was.
                        if (implementationItemName.Equals("dbms version", StringComparison.OrdinalIgnoreCase))
                        {
                            string productVersion = GetValueOrDefault<string>(reader, "character_value"); ;
                            if (!string.IsNullOrEmpty(productVersion))
                            {
                                this.ProductVersion = productVersion;
                            }
                        }
                        else if (implementationItemName.Equals("server name", StringComparison.OrdinalIgnoreCase))
                        {
                            string serverName = GetValueOrDefault<string>(reader, "character_value");
                            if (!string.IsNullOrEmpty(serverName))
                            {
                                this.ServerName = serverName;
                            }
                        }
                    }
                }
            }

            //free
            this.ProductLevel = "Free";
            this.IsClustered = false;
            this.IsFullTextInstalled = false;
            this.IsIntegratedSecurityOnly = false;
            this.LicenseType = "unlimited";
            this.NumLicenses = 9999;
        }

        /// <summary>
        /// Returns default(T) for a database null. Otherwise the value is cast directly, so T must
        /// match the column's runtime type exactly.
        /// </summary>
        static T GetValueOrDefault<T>(IDataReader reader, string name)
        {
            int ordinal = reader.GetOrdinal(name);
            if (reader.IsDBNull(ordinal))
            {
                return default(T);
            }
            return (T)reader.GetValue(ordinal);
        }

    }
}
