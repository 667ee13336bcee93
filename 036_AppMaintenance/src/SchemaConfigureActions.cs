/*
 * Specializes the shared database configuration worker actions for one application database.
 * Creating or repairing a database builds the flag store, runs the bundled SQL setup scripts where
 * needed and, on PostgreSQL only, fills in a missing flag store strategy. Restore and drop go
 * ahead only once the user confirms that the listed Windows services are stopped. A successful OK
 * writes the connection and provider strings to the local machine registry. The dialog helpers
 * return the user's edited string or fall back to a default.
 */
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;
using IXLAVO.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

namespace App.Maintenance
{
	public sealed class SchemaConfigureActions : ConfigureWorkerActions
	{
		/// <summary>
		/// Services that must be stopped before a restore or drop. They are matched against
		/// ServiceController.ServiceName by exact, case-sensitive string equality.
		/// </summary>
		private List<string> serviceNames = new List<string>
		{
			ResourceStrings.ReadString(16578),
			ResourceStrings.ReadString(16631),
			ResourceStrings.ReadString(16682),
			ResourceStrings.ReadString(16739)
		};

		public SchemaConfigureActions(AbstractSchemaManager schemaManager)
			: base(schemaManager)
		{
		}

		public override void ConnectionStatusChanged(frmDbConfiguration form, ServerConnectionTestResult result, DBConnectionTest tester)
		{
			// Both casts throw InvalidCastException unless the concrete types are passed in.
			// GetTestConnection below creates a ReviewStoreConnectionTest.
			ReviewStoreConnectionTest connectionTest = (ReviewStoreConnectionTest)tester;
			DbConfigurationForm configurationForm = (DbConfigurationForm)form;
			if (result == ServerConnectionTestResult.OK)
			{
				string text = form.UpdateStatusText(TS.Translate(ResourceStrings.ReadString(15583)), Color.PaleGreen);
			}
			// The wait indicator is shown only while the test is Running. Every other result hides
			// it, but only OK changes the status text.
			configurationForm.SetWaitIndicatorVisible(result == ServerConnectionTestResult.Running);
		}

		public override void CreateDone(frmDbConfiguration form)
		{
			// The steps depend on order: the database must exist before the backup folder and flag
			// store are set up. Any exception skips the remaining steps and is shown to the user,
			// not rethrown.
			try
			{
				string text = form.UpdateStatusText(TS.Translate(ResourceStrings.ReadString(15606)));
				m_schemaManager.CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Create);
				ApplicationDbManager dbManager = (ApplicationDbManager)m_schemaManager.GetDBManager();
				BackupFolderHelper.SetupBackupFolder(DefaultNames.BackupFolderName, (BaseDBManager)dbManager);
				string text2 = form.UpdateStatusText(TS.Translate(ResourceStrings.ReadString(15667)));
				dbManager.FlagStore.EnsureCreated();
				string text3 = form.UpdateStatusText(TS.Translate(ResourceStrings.ReadString(15732)));
				// Setup scripts run here only when the new database is reported Incompatible.
				if (m_schemaManager.GetDatabaseCompatiblilty() == DriverDBHelper.DBCompatibility.Incompatible)
				{
					string text4 = form.UpdateStatusText(TS.Translate(ResourceStrings.ReadString(15803)));
					ImportSetupScripts(m_schemaManager);
				}
				bool flag = EnsureDbFlagSet();
			}
			catch (Exception ex)
			{
				DialogResult dr3 = XtraMessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Retry checks the services again, Abort returns false, and Ignore leaves the loop and
		/// returns true. An exception while querying services is swallowed and also returns true.
		/// </summary>
		private bool ConfirmServicesStopped()
		{
			try
			{
				DialogResult dialogResult;
				do
				{
					if (AreServicesStopped())
					{
						return true;
					}
					dialogResult = XtraMessageBox.Show(TS.Translate(ResourceStrings.ReadString(15878)), TS.Translate(ResourceStrings.ReadString(16030)), MessageBoxButtons.AbortRetryIgnore);
					if (dialogResult == DialogResult.Abort)
					{
						return false;
					}
				}
				while (dialogResult == DialogResult.Retry);
				return true;
			}
			catch
			{
			}
			return true;
		}

		private bool AreServicesStopped()
		{
			// A service passes if it is not in serviceNames or its status is exactly Stopped, so
			// StopPending still blocks. An empty service list gives true.
			return ServiceController.GetServices(ResourceStrings.ReadString(16085)).All((ServiceController service) => service.Status == ServiceControllerStatus.Stopped || !serviceNames.Contains(service.ServiceName));
		}

		public override void RestoreDone(frmDbConfiguration form, string ConnectionString)
		{
			if (ConfirmServicesStopped())
			{
				base.RestoreDone(form, ConnectionString);
			}
		}

		public override void DropDBDone(string ConnectionString)
		{
			if (!ConfirmServicesStopped())
			{
				return;
			}
			base.DropDBDone(ConnectionString);
			// The base drop has already run at this point. The backup folder prompt appears only
			// for PostgreSQL, and the folder is deleted only on Yes.
			if (m_schemaManager.GetDBManager().DriverConfiguration.DBType == DriverConfiguration.ProvideType.ePostgreSQL)
			{
				try
				{
					string text = string.Format(TS.TranslateFS(ResourceStrings.ReadString(16088)), DefaultNames.BackupFolderPath);
					if (XtraMessageBox.Show(text, TS.Translate(ResourceStrings.ReadString(16205)), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						BackupFolderHelper.DeleteBackupFolder(ConnectionString);
					}
				}
				catch (Exception ex)
				{
					DialogResult dr2 = XtraMessageBox.Show(ex.Message);
				}
			}
		}

		public override bool OKDone(frmDbConfiguration form, ServerConnectionTestResult result, string status)
		{
			// A false result from the base class stops here, and nothing is saved. Registry
			// settings are written only when the connection test result is OK.
			if (!base.OKDone(form, result, status))
			{
				return false;
			}
			if (result == ServerConnectionTestResult.OK)
			{
				bool flag = EnsureDbFlagSet();
				SaveConnectionSettings();
			}
			return true;
		}

		public override bool SchemaRepair(frmDbConfiguration form)
		{
			// Returns false when the base repair fails or when any step below throws.
			if (base.SchemaRepair(form))
			{
				try
				{
					ApplicationDbManager dbManager = (ApplicationDbManager)m_schemaManager.GetDBManager();
					dbManager.FlagStore.EnsureCreated();
					ImportSetupScripts(m_schemaManager);
					return EnsureDbFlagSet();
				}
				catch (Exception ex)
				{
					DialogResult dr2 = XtraMessageBox.Show(ex.Message);
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true on every path. Non-PostgreSQL databases are left untouched. Legacy is set
		/// only when the strategy is DST_None, so an existing strategy is kept.
		/// </summary>
		public bool EnsureDbFlagSet()
		{
			ApplicationDbManager dbManager = (ApplicationDbManager)m_schemaManager.GetDBManager();
			if (((BaseDBManager)dbManager).DriverConfiguration.DBType != DriverConfiguration.ProvideType.ePostgreSQL)
			{
				return true;
			}
			if (dbManager.FlagStore.GetStoreStrategy() == DatabaseTypes.DatabaseType.DST_None)
			{
				dbManager.FlagStore.SetStoreStrategy(DatabaseTypes.DatabaseType.DST_Legacy);
			}
			return true;
		}

		public override System.Action GetRefreshDefinitionsCallback()
		{
			return null;
		}

		private void SaveConnectionSettings()
		{
			string connectionString = m_schemaManager.GetConnectionString();
			// The same value name is written under the normal key and, in 64-bit processes, under
			// the WOW64 key as well. SetValue's results are not checked.
			bool flag = RegistryHelper.SetValue(Registry.LocalMachine, DefaultNames.RegistryKeyPath, ResourceStrings.ReadString(16232), connectionString);
			if (Environment.Is64BitProcess)
			{
				bool flag2 = RegistryHelper.SetValue(Registry.LocalMachine, DefaultNames.RegistryKeyPathWow64, ResourceStrings.ReadString(16232), connectionString);
			}
			string providerString = m_schemaManager.GetProviderString();
			bool flag3 = RegistryHelper.SetValue(Registry.LocalMachine, DefaultNames.RegistryKeyPath, ResourceStrings.ReadString(16281), providerString);
			if (Environment.Is64BitProcess)
			{
				bool flag4 = RegistryHelper.SetValue(Registry.LocalMachine, DefaultNames.RegistryKeyPathWow64, ResourceStrings.ReadString(16281), providerString);
			}
		}

		protected void ImportSetupScripts(AbstractSchemaManager schemaManager)
		{
			ApplicationDbManager dbManager = (ApplicationDbManager)schemaManager.GetDBManager();
			SiteKeyword siteKeyword = SqlScriptHelper.GetSiteKeyword(dbManager);
			// Scripts are read from a folder next to the assembly. EnumerateFiles throws if that
			// folder is missing, and the exception reaches the caller's catch.
			string path = Path.Combine(Misc.GetAssemblyDirectory(), ResourceStrings.ReadString(16326));
			bool flag = false;
			// Files run in enumeration order, which is not sorted. A failing script is logged and
			// skipped, and the user sees one message no matter how many scripts fail.
			foreach (string item in Directory.EnumerateFiles(path, ResourceStrings.ReadString(16357)))
			{
				try
				{
					SqlScriptHelper.ExecuteScriptFile(dbManager, item);
				}
				catch (Exception ex)
				{
					Log.WriteException(LogLevel.Failure, ex, ResourceStrings.ReadString(16382), item);
					if (!flag)
					{
						DialogResult dr2 = XtraMessageBox.Show(ResourceStrings.ReadString(16461));
						flag = true;
					}
				}
			}
		}

		public override void MaintenanceDone(frmDbConfiguration form)
		{
			// The maintenance dialog gets a new DriverConfiguration built from the current
			// provider and connection strings.
			DatabaseMaintenanceForm maintenanceForm = new DatabaseMaintenanceForm(new DriverConfiguration(m_schemaManager.GetProviderString(), m_schemaManager.GetConnectionString()));
			DialogResult dr2 = maintenanceForm.ShowDialog();
		}

		public override DBConnectionTest GetTestConnection(DriverConfiguration driverConfig, AbstractSchemaManager schema)
		{
			return new ReviewStoreConnectionTest(driverConfig, schema);
		}

		public override string ShowConnectionStringFrm(string ConnectionString)
		{
			using (frmConnectionStringBuilder connectionStringForm = new frmConnectionStringBuilder(m_schemaManager.GetProviderString()))
			{
				connectionStringForm.ConnectionString = ConnectionString;
				// Returns the edited string only on OK. Otherwise the input comes back unchanged,
				// and the form is disposed either way.
				if (connectionStringForm.ShowDialog() == DialogResult.OK)
				{
					return connectionStringForm.ConnectionString;
				}
			}
			return ConnectionString;
		}

		public override string ShowFindDatabaseInstance()
		{
			using (DatabaseInstanceSearchForm searchForm = new DatabaseInstanceSearchForm(m_schemaManager))
			{
				if (searchForm.ShowDialog() == DialogResult.OK)
				{
					return searchForm.SelectedConnectionString;
				}
			}
			// An empty string means the search was cancelled.
			return "";
		}
	}
}
