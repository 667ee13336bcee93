/*
 * Base for provider-specific database helpers. It declares the existence, backup, restore, version
 * and connection operations that each provider implements, and builds one shared check on top of
 * them. The compatibility check runs the abstract probes in a fixed order and stops at the first
 * one that fails. It then compares the stored version with the expected one. Derived helpers
 * receive the DriverConfiguration they serve and read settings such as the schema name from it.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.DBHelper;

namespace IXLAVO.ORM.Driver
{
	public abstract class DriverDBHelper : DBHelperBase
	{

		#region "Public Methods"

		/// <summary>
		/// Supplies the schema name that the compatibility check looks for.
		/// </summary>
		protected DriverConfiguration m_configuration;
		public DriverDBHelper(DriverConfiguration configuration)
		{
			m_configuration = configuration;
		}

		internal abstract App.Persistence.PropertyMappingFactory2 GetEntityMapper();

		public abstract int? GetDatabaseVersion();
		public abstract bool DoesDatabaseExist();
		public abstract bool DoesTableExist(string table);

        public abstract bool DoesSchemaExist(string schemaName);

		public abstract int GetTableRowCountEstimate(ISession session, string sDatabaseName, string sTableName);
		public abstract bool EnsureDBExists();
		public abstract void DropDatabase(string databaseName);
		public abstract void DropTable(string tableName);

		public abstract ServerInfo GetServerInfo();

		public abstract string GetMasterConnectionString();

		public abstract string GetDefaultBackupDirectory();

		public void RestoreDatabase(string fileLocation, int fileIndex)
		{
			// Passes null and -1 as the differential file and index, and leaves the meaning of
			// those values to the abstract overload.
			RestoreDatabase(fileLocation, fileIndex, null, -1);
		}

		public abstract void BackupDatabase(string fileLocation, bool initialiseFile, bool differentialBackup, string mediaName = "", string mediaDesc = "", string setDesc = "");

		public abstract void RestoreDatabase(string fullFileLocation, int fullFileIndex, string differentialFileLocation, int differentialFileIndex);

		public abstract string CreateUpdateScript(List<String> strDDL, SchemaInfoBase schemaInfo);

		public abstract void LogRepairRun( DbConnection connection);

		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum DBCompatibility
		{
			[IRDescription("Ok")]
			OK,
			[IRDescription("Too Old")]
			TooOld,
			[IRDescription("Too New")]
			TooNew,
			[IRDescription("Incompatible")]
			Incompatible,
			[IRDescription("Invalid")]
			Invalid,
			[IRDescription("Does Not Exist")]
			DoesNotExist
		}

		/// <summary>
		/// Checks run in order: database, schema, schema info, then the stored version, where 0
		/// counts as Invalid. With nCurrentVersion 7, a stored 5 gives TooOld and 9 gives TooNew. A
		/// stored 7 gives OK only when strDDL is empty, and Incompatible otherwise.
		/// </summary>
		public DBCompatibility GetDatabaseCompatiblilty(List<String> strDDL, int nCurrentVersion)
		{
			try
			{
				if (!DoesDatabaseExist())
				{
					return DBCompatibility.DoesNotExist;
				}


                if (!DoesSchemaExist(m_configuration.SchemaName))
                {
                    return DBCompatibility.Invalid;
                }

                if (!SchemaInfoExists())
				{
					return DBCompatibility.Invalid;
				}
				// The using block disposes the connection on every return path, including the
				// early ones.
				using (DbConnection connection = GetConnection())
				{
					connection.Open();
					int nDatabaseVersion = GetCurrentDBVersion(connection);
					if (nDatabaseVersion == 0)
					{
						return DBCompatibility.Invalid;
					}
					else if (nDatabaseVersion > nCurrentVersion)
					{
						return DBCompatibility.TooNew;
					}
					else if (nDatabaseVersion < nCurrentVersion)
					{
						// this means we are trying to run and old version
						return DBCompatibility.TooOld;
					}
					else
					{
						if (strDDL.Count == 0)
						{
							return DBCompatibility.OK;
						}
						else
						{
							return DBCompatibility.Incompatible;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Logs the failure at INFO, with the inner exception's message when there is one,
				// then rethrows it unchanged so callers still see it.
				string message = TS.TranslateFS("Database Compatibility Check Error :\n{0}\n\nDetails:\n{1}", ex.Message,
					(ex.InnerException == null ? TS.Translate("No Details Available") : ex.InnerException.Message));
				IXLAVO.Logging.Log.Write(Logging.LogLevel.INFO, message);
				throw;
			}
		}


		public abstract int GetCurrentDBVersion(DbConnection connection);

		public abstract bool SchemaInfoExists();

		#endregion


		#region "public methods"
		public abstract DbConnection GetConnection();
		public abstract DbConnection GetMasterDBConnection();
		public abstract DbDataAdapter GetSizeAdapter();
		public abstract List<BackupData> GetBackupData(string sDir);
		public abstract List<string> GetUpdateScripts(List<DriverConfiguration.SqlScriptID> scriptList);
		public abstract DateTime? GetDatabaseUTCNow();
		public abstract string GetSqlDateString(DateTime dt);
		public abstract List<string> GetDatabaseList(string mask);

		#endregion


		/// <summary>
		/// Virtual identity mapping that a derived helper can override to return a different
		/// DDLType.
		/// </summary>
		public virtual DDLType GetDriverDDLType(DDLType t)
		{
			return t;
		}
	}
}
