/*
 * Lets the user choose a database connection, test it in the background, and create, update, back
 * up, restore, repair or drop the database through a ConfigureWorkerActions object.
 * m_ConnectStringBuilder holds the connection string being edited; the text box, the
 * ConnectionString property and the search dialogs all write into it, and each write also pushes a
 * new DriverConfiguration into the schema manager. SearchForInstance starts a DBConnectionTest
 * whose status events update the status box and button states; every database action ends by
 * starting a new test. When AttemptAutomaticUpgradeorCreate is set, the first test result can
 * trigger create/update, and an OK result can close the dialog on its own.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.Util;

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace IXLAVO.SchemaManager
{
    public partial class frmDbConfiguration : Form
    {
        /// <summary>
        /// Raw Status text of the latest status event, shown as-is by the Detail button; null until
        /// the first event arrives.
        /// </summary>
        private string m_strLastConnectionStatus;

        static frmDbConfiguration()
        {
            string startPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
        }

        /// <summary>
        /// Replaced on every SearchForInstance call; the previous test is cancelled and
        /// unsubscribed first, so its late events cannot overwrite the newer test's status.
        /// </summary>
        private DBConnectionTest m_DBTest;
        /// <summary>
        /// Created through the virtual GetConfigureAction, so a derived form can supply its own
        /// worker.
        /// </summary>
        protected ConfigureWorkerActions m_ActionsWorker;

        public frmDbConfiguration(AbstractSchemaManager schema)
        {
            InitializeComponent();
            m_ActionsWorker = GetConfigureAction(schema);
            // m_schema must be set before PopulateForm, because setting the text box there fires
            // m_txtDataSource_TextChanged, which reads m_schema.DriverConfig.
            m_schema = schema;
            PopulateForm();
        }

        private IRConnectionStringBuilder m_ConnectStringBuilder = new IRConnectionStringBuilder();
        /// <summary>
        /// Stays true only until the first non-Running result of the first test; SearchForInstance
        /// clears it when replacing an existing test, so automatic create/update can happen at most
        /// once.
        /// </summary>
        private bool m_bLoading = true;

        private string ConnectionString
        {
            get
            {
                return m_ConnectStringBuilder.ConnectionString;
            }
            // Parses the whole string, mirrors its DataSource into the text box (firing
            // TextChanged), and rebuilds the schema's driver config with the existing provider.
            set
            {
                m_ConnectStringBuilder.ConnectionString = value;

                m_txtDataSource.Text = m_ConnectStringBuilder.DataSource;
                m_schema.DriverConfig = new DriverConfiguration(m_schema.DriverConfig.Provider, m_ConnectStringBuilder.ConnectionString);
            }
        }

        private AbstractSchemaManager m_schema;


        private void PopulateForm()
        {
            string connStr = m_schema.GetConnectionString();
            m_ConnectStringBuilder.ConnectionString = connStr;
            m_txtDataSource.Text = m_ConnectStringBuilder.DataSource;
        }

        /// <summary>
        /// Called only from the OK handler, after the worker has accepted the result.
        /// </summary>
        private void SaveConnectionString()
        {
            m_schema.RaiseSaveConnectionString(new AbstractSchemaManager.SaveConnectionStringArgs { ConnectionString = m_ConnectStringBuilder.ConnectionString });
        }

        /// <summary>
        /// Restarts the connection test for the current builder string; the test first fires on
        /// Shown, not in the constructor.
        /// </summary>
        private void SearchForInstance()
        {
            if (m_DBTest != null)
            {
                m_bLoading = false;
                m_DBTest.Cancel();
                m_DBTest.ConnectionStatusChanged -= new EventHandler<ConnectionStatusEventArgs>(frminstallconfiguration_ConnectionStatusChanged);
                m_DBTest.ServerInfoChanged -= new EventHandler<ServerInfoEventArgs>(m_DBTest_ServerInfoChanged);
            }

            // Uses the builder's current string, so unsaved edits are what gets tested.
            m_DBTest = m_ActionsWorker.GetTestConnection( new DriverConfiguration(m_schema.GetProviderString(), m_ConnectStringBuilder.ConnectionString), m_schema);

            m_DBTest.ConnectionStatusChanged += new EventHandler<ConnectionStatusEventArgs>(frminstallconfiguration_ConnectionStatusChanged);
            m_DBTest.ServerInfoChanged += new EventHandler<ServerInfoEventArgs>(m_DBTest_ServerInfoChanged);
            m_DBTest.Start();
            m_btnSearch.Select();
            // Runs right after Start so the buttons reflect the new test's state at once.
            Setbuttons();
        }

        void Setbuttons()
        {
            // Refresh stays disabled only while a test for this exact string is running; editing
            // the data source mid-test makes the strings differ and re-enables it.
            m_btnRefreshConnectionStatus.Enabled = m_DBTest == null || !ConnectionString.Equals(m_DBTest.ConnectionString) || m_DBTest.Result != ServerConnectionTestResult.Running;

            if (m_DBTest == null)
                return;

            if (m_DBTest.Result == ServerConnectionTestResult.UpdateRequired )
                m_btnCreateDB.Text = TS.Translate("Update");
            else if (m_DBTest.Result == ServerConnectionTestResult.Empty)
                m_btnCreateDB.Text = TS.Translate("Create New");
            else
                m_btnCreateDB.Text = TS.Translate("Create / Update");

            // OK needs result OK and Create needs Empty or UpdateRequired; Error, Warning, Running
            // and the rest leave both disabled.
            m_btnOK.Enabled = m_DBTest.Result == ServerConnectionTestResult.OK;
            m_btnCreateDB.Enabled = m_DBTest.Result == ServerConnectionTestResult.UpdateRequired || m_DBTest.Result == ServerConnectionTestResult.Empty;

            // Focus goes to OK first, otherwise to Create, so the likely next step is the default
            // key target.
            if (m_btnOK.Enabled)
                m_btnOK.Focus();
            else if (m_btnCreateDB.Enabled)
                m_btnCreateDB.Focus();

        }

        void m_DBTest_ServerInfoChanged(object sender, ServerInfoEventArgs e)
        {
            // Events may come from the test's thread; BeginInvoke re-posts this handler to the UI
            // thread without blocking the sender.
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<ServerInfoEventArgs>(m_DBTest_ServerInfoChanged), sender, e);
            }
            else
            {
                m_txtServerInfo.Text = e.ServerInfo != null ? e.ServerInfo.ToString() : "";
            }
        }

        void frminstallconfiguration_ConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<ConnectionStatusEventArgs>(frminstallconfiguration_ConnectionStatusChanged), sender, e);
            }
            else
            {
                m_strLastConnectionStatus = e.Status;
                // Resets to the neutral colour first, so Running and unknown results, which pass
                // no colour, do not keep the previous one.
                m_txtConnectionStatus.BackColor = m_txtServerInfo.BackColor;
                DBConnectionTest dbtest = sender as DBConnectionTest;

                switch (e.Result)
                {
                    case ServerConnectionTestResult.OK:
                        UpdateStatusText(TS.Translate("Database OK"), Color.PaleGreen);
                        break;
                    case ServerConnectionTestResult.Error:
                        UpdateStatusText(TS.Translate("Connection Error"), Color.IndianRed);
                        break;
                    case ServerConnectionTestResult.Warning:
                        UpdateStatusText(TS.Translate("Warning"), Color.LightGoldenrodYellow);
                        break;
                    case ServerConnectionTestResult.Empty:
                        UpdateStatusText(TS.Translate("Empty - Press Create New"), Color.LightGoldenrodYellow);
                        break;
                    case ServerConnectionTestResult.Running:
                        UpdateStatusText(TS.Translate("Running"));
                        break;
                    case ServerConnectionTestResult.UpdateRequired:
                        UpdateStatusText(TS.Translate("Update Required"), Color.LightGoldenrodYellow);
                        break;
                    case ServerConnectionTestResult.VersionTooNew:
                        UpdateStatusText(TS.Translate("Database Schema Too New! - Upgrade your Software"), Color.IndianRed);
                        break;

                    case ServerConnectionTestResult.IncompatibleSchema:
                        // When the application version string starts with "0.0.0", the anomaly is
                        // shown as repairable and ticking Advanced reveals the Repair, Delete and
                        // Space Used buttons through m_chkAdvanced_CheckedChanged.
                        if ( Misc.GetApplicationVersionString().StartsWith("0.0.0"))
                        {
                            UpdateStatusText(TS.Translate("Repair Required"), Color.LightGoldenrodYellow);
                            m_chkAdvanced.Checked = true;
                        }
                        else
                            UpdateStatusText(TS.Translate("Incompatible - Schema Anomalies Detected"), Color.HotPink);
                        break;

                    case ServerConnectionTestResult.VersionNotSupported:
                        UpdateStatusText(TS.Translate("Version not supported - Upgrade SQL Server"), Color.IndianRed);
                        break;
                    default:
                        UpdateStatusText(TS.Translate("Unknown"));
                        break;
                }

                // The worker sees each result before the button states are recomputed.
                m_ActionsWorker.ConnectionStatusChanged(this, e.Result, dbtest);

                Setbuttons();


                if (m_bLoading )
                {
                    // Running results are skipped, so the automatic decision waits for the first
                    // finished result of the first test.
                    if ( e.Result != ServerConnectionTestResult.Running)
                    {
                        m_bLoading = false;
                        if (this.AttemptAutomaticUpgradeorCreate)
                        {
                            switch (e.Result)
                            {
                                case ServerConnectionTestResult.Empty:
                                case ServerConnectionTestResult.UpdateRequired:
                                   // Calls the create handler directly; that handler ends with
                                   // SearchForInstance, and the new test's OK result can then
                                   // close the dialog through the check below.
                                   btnCreateDB_Click(null, null);

                                    break;
                            }
                        }
                    }
                }
                // Outside the m_bLoading check, so in automatic mode any OK result, including one
                // after a later refresh, closes the dialog.
                if (this.AttemptAutomaticUpgradeorCreate && ServerConnectionTestResult.OK == e.Result)
                {
                    m_btnOK_Click(null, null);
                }

            }
        }


        private void m_btnOK_Click(object sender, EventArgs e)
        {

            // Blocks the UI thread until the test finishes or the 40000 limit passes, then uses
            // whatever Result the test holds; OKDone returning false keeps the dialog open.
            m_DBTest.WaitForCompletion(40000);  // this will wait for Upgrading the schema.
            if (!m_ActionsWorker.OKDone(this, m_DBTest.Result, m_DBTest.ConnectionStatus))
                return;

            SaveConnectionString();
            DialogResult = DialogResult.OK;
            Close();
        }
 
        private void m_txtDataSource_TextChanged(object sender, EventArgs e)
        {
            // Only the DataSource key changes, other keys stay; the driver config is rebuilt on
            // every keystroke but no test starts until Refresh.
            m_ConnectStringBuilder.DataSource = m_txtDataSource.Text;
            m_schema.DriverConfig = new IXLAVO.ORM.Driver.DriverConfiguration(m_schema.DriverConfig.Provider, m_ConnectStringBuilder.ConnectionString);
        }

        private void m_btnRefreshConnectionStatus_Click(object sender, EventArgs e)
        {
            SearchForInstance();
        }

        private void frmDbConfiguration_Shown(object sender, EventArgs e)
        {
            SearchForInstance();
        }

        private void m_btnEditConnectionString_Click(object sender, EventArgs e)
        {
            // The worker's dialog returns the edited string; the setter updates builder, text box
            // and schema before the retest.
            ConnectionString = m_ActionsWorker.ShowConnectionStringFrm(ConnectionString);
            SearchForInstance();
        }


        private void SearchForInstance_Click(object sender, EventArgs e)
        {
            string instance = m_ActionsWorker.ShowFindDatabaseInstance();

            // An empty result is treated as cancelled; otherwise the returned value replaces the
            // whole connection string, not only DataSource.
            if ( instance.Length >0)
            {
                ConnectionString = instance;
                SearchForInstance();
            }
        }



        /// <summary>
        /// Returns the old text so a caller can restore it; Refresh repaints at once, so text set
        /// before a long synchronous call such as CreateDone is visible while the UI thread is
        /// busy.
        /// </summary>
        public string UpdateStatusText(string sText, Color? backColor = null)
        {
            string sOldText = m_txtConnectionStatus.Text;
            m_txtConnectionStatus.Text = sText;
            if (backColor.HasValue)
                m_txtConnectionStatus.BackColor = backColor.Value;
            m_txtConnectionStatus.Refresh();
            return sOldText;
        }



        /// <summary>
        /// Also called from the constructor, so an override runs before a derived class's
        /// constructor body.
        /// </summary>
        protected virtual ConfigureWorkerActions GetConfigureAction(AbstractSchemaManager schemaManager)
        {
            return new ConfigureWorkerActions(schemaManager);
        }

        private void btnCreateDB_Click(object sender, EventArgs e)
        {
            // Rebuilds the driver config and the worker from the string on screen before creating,
            // so creation does not use an earlier configuration.
            m_schema.DriverConfig = new DriverConfiguration(m_schema.DriverConfig.Provider, ConnectionString);
            m_ActionsWorker = GetConfigureAction(m_schema);

            UpdateStatusText(TS.Translate("Writing Database - Analysing Model"));

            try
            {
                // The finally restores the cursor even if CreateDone throws; in that case the
                // retest below is skipped.
                Cursor.Current = Cursors.WaitCursor;
                m_ActionsWorker.CreateDone(this);
            }
            finally
           {
                Cursor.Current = Cursors.Default;
                // must refresh connection.
            }
            SearchForInstance();


        }

        private void m_btnDropDatabase_Click(object sender, EventArgs e)
        {
            m_ActionsWorker.DropDBDone(ConnectionString);
            SearchForInstance();
        }

        private void m_btnBackupDatabase_Click(object sender, EventArgs e)
        {
            SearchForInstance();
        }

        private void m_btnDetail_Click(object sender, EventArgs e)
        {
            MessageBox.Show(m_strLastConnectionStatus);
        }

        private void m_btnRestoreDatabase_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The test's driver connection and the schema's driver are released before the
                // worker performs the restore.
                m_DBTest.closeDBDriverConnection();
                m_schema.DriverConfig.ReleaseDriver();
                m_ActionsWorker.RestoreDone(this, ConnectionString);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            SearchForInstance();
        }

        private void m_btnBackupDatabase_Click_1(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_ActionsWorker.BackupDone(this, ConnectionString);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            SearchForInstance();
        }
        /// <summary>
        /// Set by the caller before the form is shown; drives the automatic create/update and the
        /// automatic OK in the status handler.
        /// </summary>
        public bool AttemptAutomaticUpgradeorCreate
        {
            get; set;
        } = false;

        private void m_btnReapair_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_ActionsWorker.SchemaRepair(this);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            SearchForInstance();
        }

        /// <summary>
        /// One checkbox toggles the three advanced buttons together; they start hidden in the
        /// designer.
        /// </summary>
        private void m_chkAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            m_btnDropDatabase.Visible = m_chkAdvanced.Checked;
            m_btnRepair.Visible = m_chkAdvanced.Checked;
            m_btnMaintenance.Visible = m_chkAdvanced.Checked;
        }

        private void m_btnMaintenance_Click(object sender, EventArgs e)
        {
            m_ActionsWorker.MaintenanceDone(this);
        }

        /// <summary>
        /// Protected so a derived form can relabel the Space Used button.
        /// </summary>
        protected void UpdateMaintenanceTitle( string sTitle)
        {
            m_btnMaintenance.Text = sTitle;
        }

    }
}
