using System.Data.Common;
using IXLAVO.ORM.Driver;

namespace Singletons
{
    /// <summary>
    /// The review-database bookkeeping DatabaseUtilities asks of a database configuration: the ReviewDB
    /// record named by the configuration's catalog. The ORM drivers have no such calls; the callers do not
    /// pin down more than the record's status and its registration.
    /// </summary>
    internal static class DriverConfigurationReviewDb
    {
        /// <summary>Sets the status (ReviewDB.RegistrationStatus) of the review database the configuration names, whose backup is at the given file.</summary>
        internal static void SetDatabaseStatus(this DriverConfiguration config, string backupFileLocation, int status)
        {
            Execute(config, "UPDATE {0}.ReviewDB SET Status = {1} WHERE Name = {2}", status, config.GetInitialCatalog());
        }

        /// <summary>Adds a ReviewDB record for a review database found on the server but not yet listed.</summary>
        internal static void RegisterDatabase(this DriverConfiguration config, string name)
        {
            Execute(config, "INSERT INTO {0}.ReviewDB (Name, Status) VALUES ({1}, {2})", name, 0);
        }

        private static void Execute(DriverConfiguration config, string format, object first, object second)
        {
            using (DbConnection connection = config.Helper.GetConnection())
            {
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    string prefix = config.DBType == DriverConfiguration.ProvideType.ePostgreSQL ? ":" : "@";
                    command.CommandText = string.Format(format, config.SchemaName, prefix + "p0", prefix + "p1");
                    foreach (var value in new[] { first, second })
                    {
                        var parameter = command.CreateParameter();
                        parameter.ParameterName = "p" + command.Parameters.Count;
                        parameter.Value = value;
                        command.Parameters.Add(parameter);
                    }
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
