/*
 * A dialog that looks for database servers the schema manager could connect to, tests a connection
 * to each one, and returns the connection string of the row the user picks. Once the form is
 * shown, startScanning queues discovery on a thread-pool thread. For MS SQL, that thread lists SQL
 * Server instances on the network, builds one connection test per instance, and passes the list to
 * the UI thread with Invoke. connectionDataCompleted binds the list to the grid and starts every
 * test. Each status event is marshalled back to the UI thread, where it redraws its row, advances
 * the progress bar and updates the count label. Cancel or closing the form unsubscribes and
 * cancels every test, and subclasses supply the concrete test through createConnectionTest.
 */
using DevExpress.Utils;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace IXLAVO.SchemaManager
{
    public abstract class frmFindDatabaseInstance : Form
    {
        /// <summary>
        /// Set by startScanning and cleared by stopScanning. The worker thread and
        /// connectionDataCompleted both check it, so discovery results that arrive after Cancel or
        /// closing are dropped.
        /// </summary>
        private bool m_isScanning;

        /// <summary>
        /// The grid's data source. A row's index here is the ListSourceRow used by the filter and
        /// the index passed to ResetItem. The field is null before discovery completes and again
        /// after stopScanning.
        /// </summary>
        private List<DBConnectionTest> m_connectionTests;
        private string m_selectedConnectionString;
        private AbstractSchemaManager m_schemaManager;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar m_progressBar;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colServerName;
        private DevExpress.XtraGrid.Columns.GridColumn colInstanceName;
        private DevExpress.XtraGrid.Columns.GridColumn colConnectionStatus;
        private System.Windows.Forms.CheckBox m_chkShowSuccessful;
        private System.Windows.Forms.CheckBox m_chkShowNoDatabase;
        private System.Windows.Forms.CheckBox m_chkShowFailed;
        private System.Windows.Forms.Label m_lblServerCount;

        /// <summary>
        /// Implemented by the subclass. It is called on the worker thread once per discovered
        /// instance, with a driver configuration made from the provider string and that instance's
        /// connection string.
        /// </summary>
        protected abstract DBConnectionTest createConnectionTest(IXLAVO.ORM.Driver.DriverConfiguration driver);

        public frmFindDatabaseInstance(AbstractSchemaManager schema)
        {
            InitializeComponent();
            m_schemaManager = schema;
        }

        /// <summary>
        /// Gets the selected connection string from the form
        /// </summary>
        public string SelectedConnectionString
        {
            get => m_selectedConnectionString;
            private set => m_selectedConnectionString = value;
        }

        /// <summary>
        /// Scanning starts here rather than in the constructor, so the form's handle exists when
        /// the worker thread calls Invoke.
        /// </summary>
        private void frmFindDatabaseInstance_Shown(object sender, EventArgs e)
        {
            startScanning();
        }

        /// <summary>
        /// RefreshData runs CustomRowFilter again with the new checkbox states, and the label then
        /// reports the new visible count.
        /// </summary>
        private void chkOption_Click(object sender, EventArgs e)
        {
            m_gridView.RefreshData();
            showStatusMessage();
        }

        /// <summary>
        /// The bar uses Marquee style because the number of servers is unknown until discovery
        /// returns. connectionDataCompleted later switches it to Continuous with a real Maximum.
        /// </summary>
        private void startScanning()
        {
            m_isScanning = true;

            m_lblServerCount.Text = TS.Translate("Discovering SQL Servers");
                       
            m_progressBar.Style = ProgressBarStyle.Marquee;

            // MS SQL Server is the only type of database we can scan because there's no "network discovery" type API for other database servers.
            if (m_schemaManager.DriverConfig.DBType == IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.MSSQL)

                ThreadPool.QueueUserWorkItem(discoverSQLServers);
            else
                ThreadPool.QueueUserWorkItem(discoverDatabases);
        }

        /// <summary>
        /// Each test is unsubscribed before Cancel, so cancelling does not report back into the
        /// grid. Nulling the list makes any status report still queued on the UI thread return
        /// early.
        /// </summary>
        private void stopScanning()
        {
            m_isScanning = false;

            // Dispose all connection tests
            if (m_connectionTests != null)
            {
                foreach (DBConnectionTest test in m_connectionTests)
                {
                    test.ConnectionStatusChanged -= connectionTest_ConnectionStatusChanged;
                    test.Cancel();
                }

                m_connectionTests = null;
            }
        }

        private void discoverDatabases(object state)
        {
        }
        

        /// <summary>
        /// Runs on a thread-pool thread and blocks until the network enumeration returns a table
        /// with ServerName and InstanceName columns.
        /// </summary>
        private void discoverSQLServers(object state)
        {
            // Find all the SQL Servers in the network
            System.Data.DataTable dataTable = System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();

            // The list is built locally and is only published to m_connectionTests on the UI
            // thread, so the grid never sees a partly built list.
            List<DBConnectionTest> connectionTests = new List<DBConnectionTest>();
            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                string serverName = row["ServerName"] as string;
                string instanceName = row["InstanceName"] as string;
                object version = row["Version"]; // We don't currently use this value but we'll keep it here in case we decide to in the future.

                // Starts from the schema manager's own connection string and replaces only
                // DataSource, so its other settings carry over to each candidate.
                System.Data.SqlClient.SqlConnectionStringBuilder builder =
                    new System.Data.SqlClient.SqlConnectionStringBuilder(
                        m_schemaManager.GetConnectionString());

                // For example, server DB1 with instance SQLEXPRESS gives DB1\SQLEXPRESS, while a
                // null or empty instance gives just DB1.
                if (instanceName == null || instanceName.Equals(string.Empty))
                    builder.DataSource = serverName;
                else
                    builder.DataSource = serverName + @"\" + instanceName;

                DBConnectionTest connectionTest =
                    createConnectionTest(
                        new IXLAVO.ORM.Driver.DriverConfiguration(m_schemaManager.GetProviderString(), builder.ConnectionString));

                // The test is subscribed here but not started; it starts only after
                // connectionDataCompleted has bound the grid on the UI thread.
                connectionTest.ConnectionStatusChanged += connectionTest_ConnectionStatusChanged;

                connectionTests.Add(connectionTest);
            }

            // Cache a local copy of the connection tests
            if (m_isScanning)
                Invoke(new MethodInvoker(delegate { connectionDataCompleted(connectionTests); }));
        }
               

        /// <summary>
        /// Tests may raise this event from other threads. BeginInvoke queues the same handler on
        /// the UI thread without making the test wait for it.
        /// </summary>
        private void connectionTest_ConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                    new EventHandler<ConnectionStatusEventArgs>(
                        connectionTest_ConnectionStatusChanged), 
                    new object[] { sender, e });
            }
            else
            {
                // A report queued before the scan stopped can arrive after the list is cleared.
                if (m_connectionTests == null)
                    return;

                // Resetting a single index redraws only that row, which runs RowStyle again so the
                // row's color matches its new result.
                bindingSource.ResetItem(m_connectionTests.IndexOf((DBConnectionTest)sender));
                                
                // RetryingConnected is not a final result, so it does not advance the bar. Other
                // reports each add one step toward Maximum, which equals the number of tests.
                if (e.Result != ServerConnectionTestResult.RetryingConnected)
                    m_progressBar.Value++;

                showStatusMessage();
            }
        }
        
        /// <summary>
        /// RowCount counts only the rows that pass the filter. For example, with 3 of 10 tests
        /// visible the label reads "Showing 3 of 10 potential server connections".
        /// </summary>
        private void showStatusMessage()
        {
            m_lblServerCount.Text = 
                TS.TranslateFS("Showing {0} of {1} potential server connections", 
                               m_gridView.RowCount, 
                               (m_connectionTests != null ? m_connectionTests.Count : 0));
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from discoverSQLServers.
        /// </summary>
        private void connectionDataCompleted(List<DBConnectionTest> connectionTests)
        {
            // Its possible that we got disposed before we got results from the SQL query.
            if (m_isScanning == false)
                return;

            m_connectionTests = connectionTests;
            m_progressBar.Maximum = m_connectionTests.Count;
            m_progressBar.Style = ProgressBarStyle.Continuous;
            // Replaces the type-only data source set in InitializeComponent with the real list.
            bindingSource.DataSource = m_connectionTests;

            // Start all connection tests AFTER the grid has been populated
            foreach (DBConnectionTest connectionTest in m_connectionTests)
            {
                connectionTest.Start();
            }
        }

        /// <summary>
        /// Finds the test by its list index. The failed checkbox covers every result other than
        /// Successful and NoDatabase, including Pending, so pending rows stay hidden while it is
        /// unchecked, which is its default. Setting Handled makes the grid use this decision.
        /// </summary>
        private void m_gridView_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            DBConnectionTest connectionTest = m_connectionTests[e.ListSourceRow];
            if ((connectionTest.Result == ServerConnectionTestResult.Successful && m_chkShowSuccessful.Checked) ||
                (connectionTest.Result == ServerConnectionTestResult.NoDatabase && m_chkShowNoDatabase.Checked) ||
                (connectionTest.Result != ServerConnectionTestResult.Successful &&
                 connectionTest.Result != ServerConnectionTestResult.NoDatabase && m_chkShowFailed.Checked))
            {
                e.Visible = true;
            }
            else
            {
                e.Visible = false;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Negative handles are not data rows, so they keep the default look. Pending and
        /// RetryingConnected rows also stay uncolored.
        /// </summary>
        private void m_gridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            if (e.RowHandle < 0)
                return;

            DBConnectionTest test = m_gridView.GetRow(e.RowHandle) as DBConnectionTest;

            if (test == null)
                return;

            switch (test.Result)
            {
                case ServerConnectionTestResult.Pending:
                case ServerConnectionTestResult.RetryingConnected:
                    break;

                case ServerConnectionTestResult.Cancelled:
                case ServerConnectionTestResult.Failed:
                    e.Appearance.BackColor = System.Drawing.Color.IndianRed;
                    break;

                case ServerConnectionTestResult.Timeout:
                    e.Appearance.BackColor = System.Drawing.Color.Orange;
                    break;

                case ServerConnectionTestResult.Successful:
                    e.Appearance.BackColor = System.Drawing.Color.PaleGreen;
                    break;

                case ServerConnectionTestResult.NoDatabase:
                    e.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
                    break;
            }
        }

        /// <summary>
        /// In the designer this button has DialogResult Cancel, so it also closes the dialog, and
        /// FormClosing then calls stopScanning again. That second call finds the list null and only
        /// clears the flag.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            stopScanning();
        }

        /// <summary>
        /// Only the first selected row is used. SelectedConnectionString is set before
        /// DialogResult, because setting DialogResult closes the modal dialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int[] selectedRows = this.m_gridView.GetSelectedRows();

            if (selectedRows.Length == 0)
            {
                MessageBox.Show(TS.Translate("You must select a database connection before closing this dialog"),
                    TS.Translate("No Database Connection Selected"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DBConnectionTest connectionTest = (DBConnectionTest)this.m_gridView.GetRow(selectedRows[0]);
            SelectedConnectionString = connectionTest.ConnectionString;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing the form by any route stops the tests and detaches their handlers.
        /// </summary>
        private void frmFindDatabaseInstance_FormClosing(object sender, FormClosingEventArgs e)
        {
            stopScanning();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. bindingSource starts with only the DBConnectionTest type, so the three
        /// columns bind to ServerName, InstanceName and ConnectionStatus before any data exists.
        /// The two "show" checkboxes start checked, and the failed one starts unchecked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFindDatabaseInstance));
            this.label1 = new System.Windows.Forms.Label();
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colServerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstanceName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colConnectionStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_chkShowSuccessful = new System.Windows.Forms.CheckBox();
            this.m_chkShowNoDatabase = new System.Windows.Forms.CheckBox();
            this.m_chkShowFailed = new System.Windows.Forms.CheckBox();
            this.m_lblServerCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = TS.Translate("Scanning Network for SQL Servers");
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_progressBar.Location = new System.Drawing.Point(15, 25);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new System.Drawing.Size(730, 23);
            this.m_progressBar.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(670, 454);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(589, 454);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(DBConnectionTest);
            // 
            // m_gridControl
            // 
            this.m_gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridControl.DataSource = this.bindingSource;
            this.m_gridControl.Location = new System.Drawing.Point(15, 54);
            this.m_gridControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_gridControl.LookAndFeel.UseWindowsXPTheme = true;
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.Size = new System.Drawing.Size(730, 345);
            this.m_gridControl.TabIndex = 7;
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colServerName,
            this.colInstanceName,
            this.colConnectionStatus});
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.m_gridView_RowStyle);
            this.m_gridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.m_gridView_CustomRowFilter);
            // 
            // colServerName
            // 
            this.colServerName.FieldName = "ServerName";
            this.colServerName.Name = "colServerName";
            this.colServerName.OptionsColumn.AllowEdit = false;
            this.colServerName.OptionsColumn.AllowFocus = false;
            this.colServerName.OptionsColumn.FixedWidth = true;
            this.colServerName.OptionsColumn.ReadOnly = true;
            this.colServerName.Visible = true;
            this.colServerName.VisibleIndex = 0;
            this.colServerName.Width = 112;
            // 
            // colInstanceName
            // 
            this.colInstanceName.FieldName = "InstanceName";
            this.colInstanceName.Name = "colInstanceName";
            this.colInstanceName.OptionsColumn.AllowEdit = false;
            this.colInstanceName.OptionsColumn.AllowFocus = false;
            this.colInstanceName.OptionsColumn.FixedWidth = true;
            this.colInstanceName.OptionsColumn.ReadOnly = true;
            this.colInstanceName.Visible = true;
            this.colInstanceName.VisibleIndex = 1;
            this.colInstanceName.Width = 146;
            // 
            // colConnectionStatus
            // 
            this.colConnectionStatus.FieldName = "ConnectionStatus";
            this.colConnectionStatus.Name = "colConnectionStatus";
            this.colConnectionStatus.OptionsColumn.AllowEdit = false;
            this.colConnectionStatus.OptionsColumn.AllowFocus = false;
            this.colConnectionStatus.OptionsColumn.ReadOnly = true;
            this.colConnectionStatus.Visible = true;
            this.colConnectionStatus.VisibleIndex = 2;
            this.colConnectionStatus.Width = 453;
            // 
            // m_chkShowSuccessful
            // 
            this.m_chkShowSuccessful.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkShowSuccessful.AutoSize = true;
            this.m_chkShowSuccessful.Checked = true;
            this.m_chkShowSuccessful.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkShowSuccessful.Location = new System.Drawing.Point(15, 405);
            this.m_chkShowSuccessful.Name = "m_chkShowSuccessful";
            this.m_chkShowSuccessful.Size = new System.Drawing.Size(275, 17);
            this.m_chkShowSuccessful.TabIndex = 8;
            this.m_chkShowSuccessful.Text = TS.Translate("Show Existing #@PRODUCT_NAME@# Databases");
            this.m_chkShowSuccessful.UseVisualStyleBackColor = true;
            this.m_chkShowSuccessful.Click += new System.EventHandler(this.chkOption_Click);
            // 
            // m_chkShowNoDatabase
            // 
            this.m_chkShowNoDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkShowNoDatabase.AutoSize = true;
            this.m_chkShowNoDatabase.Checked = true;
            this.m_chkShowNoDatabase.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkShowNoDatabase.Location = new System.Drawing.Point(15, 428);
            this.m_chkShowNoDatabase.Name = "m_chkShowNoDatabase";
            this.m_chkShowNoDatabase.Size = new System.Drawing.Size(346, 17);
            this.m_chkShowNoDatabase.TabIndex = 9;
            this.m_chkShowNoDatabase.Text = TS.Translate("Show SQL Instances without #@PRODUCT_NAME@# Databases");
            this.m_chkShowNoDatabase.UseVisualStyleBackColor = true;
            this.m_chkShowNoDatabase.Click += new System.EventHandler(this.chkOption_Click);
            // 
            // m_chkShowFailed
            // 
            this.m_chkShowFailed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkShowFailed.AutoSize = true;
            this.m_chkShowFailed.Location = new System.Drawing.Point(15, 451);
            this.m_chkShowFailed.Name = "m_chkShowFailed";
            this.m_chkShowFailed.Size = new System.Drawing.Size(212, 17);
            this.m_chkShowFailed.TabIndex = 10;
            this.m_chkShowFailed.Text = TS.Translate("Show databases with connection errors");
            this.m_chkShowFailed.UseVisualStyleBackColor = true;
            this.m_chkShowFailed.Click += new System.EventHandler(this.chkOption_Click);
            // 
            // m_lblServerCount
            // 
            this.m_lblServerCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblServerCount.Location = new System.Drawing.Point(280, 406);
            this.m_lblServerCount.Name = "m_lblServerCount";
            this.m_lblServerCount.Size = new System.Drawing.Size(465, 13);
            this.m_lblServerCount.TabIndex = 11;
            this.m_lblServerCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmFindDatabaseInstance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(757, 487);
            this.Controls.Add(this.m_lblServerCount);
            this.Controls.Add(this.m_chkShowFailed);
            this.Controls.Add(this.m_chkShowNoDatabase);
            this.Controls.Add(this.m_chkShowSuccessful);
            this.Controls.Add(this.m_gridControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmFindDatabaseInstance";
            this.Text = TS.Translate("Locate Database Instance");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFindDatabaseInstance_FormClosing);
            this.Shown += new System.EventHandler(this.frmFindDatabaseInstance_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
