/*
 * Holds a provider name and a connection string, and from them builds a database type, a driver
 * and a driver helper, each created on first use and then cached. Changing the provider clears all
 * three caches. Changing the connection string or catalog clears only the driver and helper, since
 * the type depends on the provider alone. An unrecognised provider yields null for both driver and
 * helper. GetDriverConfiguration copies the settings with another catalog and leaves this instance
 * unchanged.
 */
using System;
using System.Data.Common;
using IXLAVO.Util;
using IXLAVO.ORM.DDL;

namespace IXLAVO.ORM.Driver
{
	public class DriverConfiguration
	{
		public enum ProvideType
		{
			eSQLUnknown,
			MSSQL,
			ePostgreSQL,
			// Script kinds the server's schema manager lists beside the provider scripts.
			Embedded,
			Generated
		}

		/// <summary>
		/// Static, so one schema name is shared by every instance, and SchemaName returns it.
		/// </summary>
		public static string m_sSchemaName = "dbo";
		public const string MSSQL_str = "mssql";
		public const string POSTGRESQL_str = "postgresql";
		public const string BACKUP_EXT = ".bak";
		private DriverDBHelper m_helper;
		private ProvideType m_DBType = ProvideType.eSQLUnknown;
		private IDBDriver m_driver;
		private string m_sProvider = "";
		/// <summary>
		/// The constructor replaces this instance with one parsed from its connection string.
		/// </summary>
		private IRConnectionStringBuilder m_connectbuilder = new IRConnectionStringBuilder();
		public DriverConfiguration(string provider, string connectionString)
		{
			Provider = provider;
			m_connectbuilder = new IRConnectionStringBuilder(connectionString);
		}

		public ProvideType DBType
		{
			get
			{
				// eSQLUnknown also marks the type as not yet computed, so an unrecognised provider
				// is evaluated again on every read.
				if (m_DBType == ProvideType.eSQLUnknown)
				{
					m_DBType = getDBType();
				}
				return m_DBType;
			}
		}

		public string SchemaName
		{
			get { return m_sSchemaName; }
		}

		public string Provider
		{
			get
			{
				return m_sProvider;

			}
			set
			{
				m_sProvider = value;
				// Cached type, driver and helper were built for the old provider and must be rebuilt.
				m_DBType = ProvideType.eSQLUnknown;
				m_driver = null;
				m_helper = null;
			}
		}

		public string ConnectionString
		{
			get
			{
				return m_connectbuilder.ConnectionString;
			}
			set
			{
				m_connectbuilder.ConnectionString = value;
				m_driver = null;
				m_helper = null;
			}
		}

		public void SetInitialCatalog(string catalog)
		{
			m_connectbuilder.InitialCatalog = catalog;
			// Only updates a catalog key the connection string already has; when none is present,
			// the catalog stays empty.
			m_driver = null;
			m_helper = null;
		}

		public string GetInitialCatalog()
		{
			return m_connectbuilder.InitialCatalog;
		}

		public string DataSource()
		{
			return m_connectbuilder.DataSource;
		}

		public string GetUser()
		{
			return m_connectbuilder.UserID;
		}

		public string Port()
		{
			return m_connectbuilder.Port;
		}

		public string Password()
		{
			return m_connectbuilder.Password;
		}

		public DriverDBHelper Helper
		{
			get
			{
				if (m_helper == null)
				{
					m_helper = createHelper();
				}
				return m_helper;
			}
		}

		private DriverDBHelper createHelper()
		{
			if (DBType == ProvideType.MSSQL)
			{
				return new App.Persistence.MSSQLDriverHelper(this);
			}
			else if (DBType == ProvideType.ePostgreSQL)
			{
				return new App.Persistence.PostgresqlDriverHelper(this);
			}

			// Null for eSQLUnknown, so Helper tries again on each read and returns null until the
			// provider is recognised.
			return null;
		}

		public IDBDriver Driver
		{
			get
			{
				if (m_driver == null)
				{
					m_driver = createDriver();
				}
				return m_driver;
			}
		}

		private IDBDriver createDriver()
		{
			switch (DBType)
			{
				case ProvideType.MSSQL:
					{
						return new IXLAVO.ORM.Driver.MSSQL.MSSQLDBDriver();
					}
				case ProvideType.ePostgreSQL:
					{
						return new IXLAVO.ORM.Driver.PostgreSQL.PostgreSQLDBDriver();
					}
			}

			return null;
		}

		public void ReleaseDriver()
		{
			// The helper stays cached; only the next Driver read builds a new driver.
			m_driver = null;
		}

		protected ProvideType getDBType()
		{
			// Null or empty counts as MSSQL; other names compare case-insensitively, so
			// "PostgreSQL" maps to ePostgreSQL.
			if ((string.IsNullOrEmpty(Provider)))
			{
				// default to MSSQL
				return ProvideType.MSSQL;
			}
			if (Provider.Equals(MSSQL_str, StringComparison.CurrentCultureIgnoreCase))
			{
				return ProvideType.MSSQL;
			}
			if (Provider.Equals(POSTGRESQL_str, StringComparison.CurrentCultureIgnoreCase))
			{
				return ProvideType.ePostgreSQL;
			}

			return ProvideType.eSQLUnknown;
		}

		public DriverConfiguration GetDriverConfiguration(string catalog)
		{
			// Works on a fresh builder, so this instance's connection string keeps its own
			// catalog.
			IRConnectionStringBuilder cb = new IRConnectionStringBuilder(ConnectionString);
			cb.InitialCatalog = catalog;
			return new DriverConfiguration(Provider, cb.ConnectionString);
		}

		#region "SqlScriptID Classs"
		/// <summary>
		/// Pairs a script with the provider it belongs to, in the form GetUpdateScripts takes.
		/// </summary>
		public class SqlScriptID
		{
			private string m_sScript;
			private ProvideType m_provider;

			public SqlScriptID(string script, ProvideType provider)
			{
				Script = script;
				Provider = provider;
			}

			public string Script
			{
				get { return m_sScript; }
				set { m_sScript = value; }
			}

			public ProvideType Provider
			{
				get { return m_provider; }
				set { m_provider = value; }
			}
		}
		#endregion

	}
}
