namespace App.Maintenance
{
	using System;
	using System.ComponentModel;
	using System.Data.Common;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.XtraEditors;
	using DevExpress.XtraLayout;
	using IXLAVO.ORM;
	using IXLAVO.ORM.Driver;
	using IXLAVO.Util;
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.SchemaManager;
	using System.Linq;
	using System.Collections.Generic;
    
    public sealed class DatabaseMaintenanceForm : DevExpress.XtraEditors.XtraForm
    {
    	// Fields
    	readonly IXLAVO.ORM.Driver.DriverConfiguration driverConfiguration;
    	// Fields
    	readonly DatabaseSchemaManager schemaManager;
        // Fields
        readonly ApplicationDbManager dbManager;
        
        /// <summary>
        /// Initializes a new instance of the DatabaseMaintenanceForm class.
        /// </summary>
        /// <param name="config" type="IR.ORM.Driver.DriverConfiguration">
        /// <para>
        /// The config.
        /// </para>
        /// </param>
        public DatabaseMaintenanceForm(IXLAVO.ORM.Driver.DriverConfiguration config)
            : base()
        {
            InitializeComponent();
            pruneDateEdit.Properties.MaxValue = System.DateTime.Today;
            driverConfiguration = config;
            schemaManager = new DatabaseSchemaManager(
                        config);
            dbManager = (ApplicationDbManager)((IXLAVO.SchemaManager.AbstractSchemaManager)schemaManager).GetDBManager();
            UpdateMigrateButtonText();
            ComponentInitializer.Initialize(this);
        }

        private void PruneNoRetentionButton_Click(object sender, System.EventArgs e)
        {
            if (DevExpress.XtraEditors.XtraMessageBox.Show("You are about to remove historical transactional data from the system. " +
                                                    "Continue?", "Database Access Configuration", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {
                using (System.Data.Common.DbConnection me = dbManager.DriverConfiguration.Helper.GetConnection())
                {
                    DbOperations.ForConnection(me).PruneClientsWithoutRetention(dbManager);
                }
                System.Windows.Forms.DialogResult me_ = DevExpress.XtraEditors.XtraMessageBox.Show("Deletion Successful", "Database Access Configuration");
            }
        }

        private void PruneBeforeDateButton_Click(object sender, System.EventArgs e)
        {
            if(dbManager.DriverConfiguration.DBType == IXLAVO.ORM.Driver.DriverConfiguration.ProvideType.MongoDB)
            {
                System.Windows.Forms.DialogResult cd = DevExpress.XtraEditors.XtraMessageBox.Show(
                        "This operation is not yet supported for the given database provider.", "Database Access Configuration");
            }
            else if (pruneDateEdit.EditValue == null)
            {
                System.Windows.Forms.DialogResult cd = DevExpress.XtraEditors.XtraMessageBox.Show(
                        "You must supply a date at which to remove transactional data. " +
                        "Otherwise use the ‘Prune Transactional Data’ button instead.", "Database Access Configuration");
            }
            else
            {
                if (DevExpress.XtraEditors.XtraMessageBox.Show(
                        "You are about to remove historical transactional data from the system. " +
                        "Continue?", "Database Access Configuration", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                {
                    using (System.Data.Common.DbConnection me = dbManager.DriverConfiguration.Helper.GetConnection())
                    {
                        DbOperations.ForConnection(me).PruneBeforeDate(dbManager, pruneDateEdit.DateTime);
                    }
                    System.Windows.Forms.DialogResult cd = DevExpress.XtraEditors.XtraMessageBox.Show(
                        "Deletion Successful", "Database Access Configuration");
                }
            }
        }

        private void MassErrorCheckerButton_Click(object sender, System.EventArgs e)
        {
            HistogramForm histogramForm = new HistogramForm
					           (driverConfiguration);
            System.Windows.Forms.DialogResult s = histogramForm.ShowDialog();
        }
         
        private void TableTotalsButton_Click(object sender, System.EventArgs e)
        {
            IXLAVO.SchemaManager.frmTableSizeUsage tableSizeForm = new IXLAVO.SchemaManager.frmTableSizeUsage(
					           driverConfiguration);
            System.Windows.Forms.DialogResult s = tableSizeForm.ShowDialog();
        }
        
        private void ControllerStatsButton_Click(object sender, System.EventArgs e)
        {
            IXLAVO.ORM.ISession d = dbManager.GetSession();
            try
            {
                StatsListViewer f = StatsListViewer.ShowList(d.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VControllerStats>().ToList(), IXLAVO.Util.TS
								.Translate("Controller Stats"), null);
            }
            finally
            {
                if(d != null) ((System.IDisposable)d).Dispose(); 
            }
        }

        IContainer components = null;

        private void MigrateEventDataButton_Click(object sender, System.EventArgs e)
        {
            DatabaseTypes.DatabaseType targetType = dbManager.EventStoreSettings.GetDatabaseType() == DatabaseTypes.DatabaseType.Psql ?
							           DatabaseTypes.DatabaseType.Mssql :
							           DatabaseTypes.DatabaseType.Psql;
            if (targetType == DatabaseTypes.DatabaseType.Mssql)
            {
                if (!SchemaChecks.LegacyHandlersRemoved())
                {
                    if (DevExpress.XtraEditors.XtraMessageBox.Show(IXLAVO.Util.TS.Translate("You are about to make significant changes to the architecture of event data " +
                            "management, breaking legacy system handlers. Continue?"), IXLAVO.Util.TS.Translate("Database Access Configuration"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            dbManager.EventStoreSettings.SetDatabaseType(targetType);
            UpdateMigrateButtonText();
        }

        private void UpdateMigrateButtonText()
        {
            if (dbManager.EventStoreSettings.GetDatabaseType() == DatabaseTypes.DatabaseType.Psql)
            {
                migrateEventDataButton.Text = IXLAVO.Util.TS.Translate("Migrate Integriti PostgreSQL Event Data to SQL Server");
            }
            else
            {
                migrateEventDataButton.Text = IXLAVO.Util.TS.Translate("Migrate Integriti SQL Server Event Data to PostgreSQL");
            }
        }

        private void PruneByRetentionButton_Click(object sender, System.EventArgs e)
        {
            if (DevExpress.XtraEditors.XtraMessageBox.Show(
                       "You are about to remove historical transactional data from the system. Continue?", 
                       "Database Access Configuration", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
            {
                using (DbConnection me = dbManager.DriverConfiguration.Helper.GetConnection())
                {
                    DbOperations.ForConnection(me).PruneByRetention(dbManager);
                }
                
                System.Windows.Forms.DialogResult cd = DevExpress.XtraEditors.XtraMessageBox.Show(
                        "Event data pruned successfully.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != components))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    	// Fields
    	private DevExpress.XtraEditors.SimpleButton pruneNoRetentionButton;
    	// Fields
    	private DevExpress.XtraEditors.SimpleButton pruneBeforeDateButton;
    	// Fields
    	private DevExpress.XtraEditors.DateEdit pruneDateEdit;
    	// Fields
    	private DevExpress.XtraEditors.SimpleButton tableTotalsButton;
    	// Fields
    	private DevExpress.XtraEditors.SimpleButton massErrorCheckerButton;
    	// Fields
    	private DevExpress.XtraEditors.SimpleButton controllerStatsButton;
    	// Fields
    	private DevExpress.XtraEditors.SimpleButton migrateEventDataButton;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControl layoutControl;
    	// Fields
    	private DevExpress.XtraEditors.SimpleButton pruneByRetentionButton;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
    	// Fields
    	private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlGroup pruneGroup;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem pruneNoRetentionItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlGroup utilitiesGroup;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem massErrorCheckerItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem tableTotalsItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem controllerStatsItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlGroup legacyGroup;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem pruneByRetentionItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem migrateEventDataItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem pruneDateItem;
    	// Fields
    	private DevExpress.XtraLayout.LayoutControlItem pruneBeforeDateItem;
    	// Fields
    	private DevExpress.XtraLayout.SimpleLabelItem retentionLabelItem;
    	
    	private void InitializeComponent()
    	{
    		this.migrateEventDataButton = new DevExpress.XtraEditors.SimpleButton();
    		this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
    		this.pruneByRetentionButton = new DevExpress.XtraEditors.SimpleButton();
    		this.controllerStatsButton = new DevExpress.XtraEditors.SimpleButton();
    		this.tableTotalsButton = new DevExpress.XtraEditors.SimpleButton();
    		this.massErrorCheckerButton = new DevExpress.XtraEditors.SimpleButton();
    		this.pruneDateEdit = new DevExpress.XtraEditors.DateEdit();
    		this.pruneBeforeDateButton = new DevExpress.XtraEditors.SimpleButton();
    		this.pruneNoRetentionButton = new DevExpress.XtraEditors.SimpleButton();
    		this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
    		this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
    		this.pruneGroup = new DevExpress.XtraLayout.LayoutControlGroup();
    		this.pruneNoRetentionItem = new DevExpress.XtraLayout.LayoutControlItem();
    		this.pruneDateItem = new DevExpress.XtraLayout.LayoutControlItem();
    		this.pruneBeforeDateItem = new DevExpress.XtraLayout.LayoutControlItem();
    		this.retentionLabelItem = new DevExpress.XtraLayout.SimpleLabelItem();
    		this.utilitiesGroup = new DevExpress.XtraLayout.LayoutControlGroup();
    		this.massErrorCheckerItem = new DevExpress.XtraLayout.LayoutControlItem();
    		this.tableTotalsItem = new DevExpress.XtraLayout.LayoutControlItem();
    		this.controllerStatsItem = new DevExpress.XtraLayout.LayoutControlItem();
    		this.legacyGroup = new DevExpress.XtraLayout.LayoutControlGroup();
    		this.pruneByRetentionItem = new DevExpress.XtraLayout.LayoutControlItem();
    		this.migrateEventDataItem = new DevExpress.XtraLayout.LayoutControlItem();
    		((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
    		this.layoutControl.SuspendLayout();
    		((System.ComponentModel.ISupportInitialize)(this.pruneDateEdit.Properties)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneDateEdit.Properties.CalendarTimeProperties)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneGroup)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneNoRetentionItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneDateItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneBeforeDateItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.retentionLabelItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.utilitiesGroup)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.massErrorCheckerItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.tableTotalsItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.controllerStatsItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.legacyGroup)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneByRetentionItem)).BeginInit();
    		((System.ComponentModel.ISupportInitialize)(this.migrateEventDataItem)).BeginInit();
    		this.SuspendLayout();
    		// 
    		// migrateEventDataButton
    		// 
    		this.migrateEventDataButton.Location = new System.Drawing.Point(23, 468);
    		this.migrateEventDataButton.Name = "migrateEventDataButton";
    		this.migrateEventDataButton.Size = new System.Drawing.Size(601, 32);
    		this.migrateEventDataButton.StyleController = this.layoutControl;
    		this.migrateEventDataButton.TabIndex = 7;
    		this.migrateEventDataButton.Text = IXLAVO.Util.TS.Translate("Migrate Integriti PostgreSQL Event Data to SQL Server");
    		this.migrateEventDataButton.Click += new System.EventHandler(this.MigrateEventDataButton_Click);
    		// 
    		// layoutControl
    		// 
    		this.layoutControl.Controls.Add(this.pruneByRetentionButton);
    		this.layoutControl.Controls.Add(this.controllerStatsButton);
    		this.layoutControl.Controls.Add(this.migrateEventDataButton);
    		this.layoutControl.Controls.Add(this.tableTotalsButton);
    		this.layoutControl.Controls.Add(this.massErrorCheckerButton);
    		this.layoutControl.Controls.Add(this.pruneDateEdit);
    		this.layoutControl.Controls.Add(this.pruneBeforeDateButton);
    		this.layoutControl.Controls.Add(this.pruneNoRetentionButton);
    		this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
    		this.layoutControl.Location = new System.Drawing.Point(0, 0);
    		this.layoutControl.Name = "layoutControl1";
    		this.layoutControl.Root = this.rootGroup;
    		this.layoutControl.Size = new System.Drawing.Size(647, 545);
    		this.layoutControl.TabIndex = 1;
    		this.layoutControl.Text = IXLAVO.Util.TS.Translate("layoutControl1");
    		// 
    		// pruneByRetentionButton
    		// 
    		this.pruneByRetentionButton.Location = new System.Drawing.Point(23, 426);
    		this.pruneByRetentionButton.Name = "pruneByRetentionButton";
    		this.pruneByRetentionButton.Size = new System.Drawing.Size(601, 32);
    		this.pruneByRetentionButton.StyleController = this.layoutControl;
    		this.pruneByRetentionButton.TabIndex = 8;
    		this.pruneByRetentionButton.Text = IXLAVO.Util.TS.Translate("Prune PostgreSQL DB Event data according to retention configured");
    		this.pruneByRetentionButton.Click += new System.EventHandler(this.PruneByRetentionButton_Click);
    		// 
    		// controllerStatsButton
    		// 
    		this.controllerStatsButton.Location = new System.Drawing.Point(23, 336);
    		this.controllerStatsButton.Margin = new System.Windows.Forms.Padding(4);
    		this.controllerStatsButton.Name = "controllerStatsButton";
    		this.controllerStatsButton.Size = new System.Drawing.Size(601, 32);
    		this.controllerStatsButton.StyleController = this.layoutControl;
    		this.controllerStatsButton.TabIndex = 6;
    		this.controllerStatsButton.Text = IXLAVO.Util.TS.Translate("Controller Stats");
    		this.controllerStatsButton.Click += new System.EventHandler(this.ControllerStatsButton_Click);
    		// 
    		// tableTotalsButton
    		// 
    		this.tableTotalsButton.Location = new System.Drawing.Point(23, 294);
    		this.tableTotalsButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
    		this.tableTotalsButton.Name = "tableTotalsButton";
    		this.tableTotalsButton.Size = new System.Drawing.Size(601, 32);
    		this.tableTotalsButton.StyleController = this.layoutControl;
    		this.tableTotalsButton.TabIndex = 5;
    		this.tableTotalsButton.Text = IXLAVO.Util.TS.Translate("Database Table Totals ");
    		this.tableTotalsButton.Click += new System.EventHandler(this.TableTotalsButton_Click);
    		// 
    		// massErrorCheckerButton
    		// 
    		this.massErrorCheckerButton.Location = new System.Drawing.Point(23, 252);
    		this.massErrorCheckerButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
    		this.massErrorCheckerButton.Name = "massErrorCheckerButton";
    		this.massErrorCheckerButton.Size = new System.Drawing.Size(601, 32);
    		this.massErrorCheckerButton.StyleController = this.layoutControl;
    		this.massErrorCheckerButton.TabIndex = 4;
    		this.massErrorCheckerButton.Text = IXLAVO.Util.TS.Translate("Mass Error Checker");
    		this.massErrorCheckerButton.Click += new System.EventHandler(this.MassErrorCheckerButton_Click);
    		// 
    		// pruneDateEdit
    		// 
    		this.pruneDateEdit.EditValue = null;
    		this.pruneDateEdit.Location = new System.Drawing.Point(23, 126);
    		this.pruneDateEdit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
    		this.pruneDateEdit.Name = "pruneDateEdit";
    		this.pruneDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            		new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
    		this.pruneDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            		new DevExpress.XtraEditors.Controls.EditorButton()});
    		this.pruneDateEdit.Size = new System.Drawing.Size(601, 26);
    		this.pruneDateEdit.StyleController = this.layoutControl;
    		this.pruneDateEdit.TabIndex = 3;
    		// 
    		// pruneBeforeDateButton
    		// 
    		this.pruneBeforeDateButton.Location = new System.Drawing.Point(23, 162);
    		this.pruneBeforeDateButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
    		this.pruneBeforeDateButton.Name = "pruneBeforeDateButton";
    		this.pruneBeforeDateButton.Size = new System.Drawing.Size(601, 32);
    		this.pruneBeforeDateButton.StyleController = this.layoutControl;
    		this.pruneBeforeDateButton.TabIndex = 1;
    		this.pruneBeforeDateButton.Text = IXLAVO.Util.TS.Translate("Prune PostgreSQL DB Event Data before specified date");
    		this.pruneBeforeDateButton.Click += new System.EventHandler(this.PruneBeforeDateButton_Click);
    		// 
    		// pruneNoRetentionButton
    		// 
    		this.pruneNoRetentionButton.Location = new System.Drawing.Point(23, 55);
    		this.pruneNoRetentionButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
    		this.pruneNoRetentionButton.Name = "pruneNoRetentionButton";
    		this.pruneNoRetentionButton.Size = new System.Drawing.Size(601, 32);
    		this.pruneNoRetentionButton.StyleController = this.layoutControl;
    		this.pruneNoRetentionButton.TabIndex = 0;
    		this.pruneNoRetentionButton.Text = IXLAVO.Util.TS.Translate("Prune PostgreSQL DB Event Data for Clients with no retention");
    		this.pruneNoRetentionButton.Click += new System.EventHandler(this.PruneNoRetentionButton_Click);
    		// 
    		// rootGroup
    		// 
    		this.rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
    		this.rootGroup.GroupBordersVisible = false;
    		this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            		this.emptySpaceItem,
            		this.pruneGroup,
            		this.utilitiesGroup,
            		this.legacyGroup});
    		this.rootGroup.Name = "Root";
    		this.rootGroup.Size = new System.Drawing.Size(647, 545);
    		this.rootGroup.TextVisible = false;
    		// 
    		// emptySpaceItem
    		// 
    		this.emptySpaceItem.AllowHotTrack = false;
    		this.emptySpaceItem.Location = new System.Drawing.Point(0, 503);
    		this.emptySpaceItem.Name = "emptySpaceItem1";
    		this.emptySpaceItem.Size = new System.Drawing.Size(627, 22);
    		this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
    		// 
    		// pruneGroup
    		// 
    		this.pruneGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            		this.pruneNoRetentionItem,
            		this.pruneDateItem,
            		this.pruneBeforeDateItem,
            		this.retentionLabelItem});
    		this.pruneGroup.Location = new System.Drawing.Point(0, 0);
    		this.pruneGroup.Name = "layoutControlGroup1";
    		this.pruneGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.pruneGroup.Size = new System.Drawing.Size(627, 197);
    		this.pruneGroup.Text = IXLAVO.Util.TS.Translate("Prune Event Data");
    		// 
    		// pruneNoRetentionItem
    		// 
    		this.pruneNoRetentionItem.Control = this.pruneNoRetentionButton;
    		this.pruneNoRetentionItem.Location = new System.Drawing.Point(0, 0);
    		this.pruneNoRetentionItem.Name = "layoutControlItem9";
    		this.pruneNoRetentionItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.pruneNoRetentionItem.Size = new System.Drawing.Size(611, 42);
    		this.pruneNoRetentionItem.TextSize = new System.Drawing.Size(0, 0);
    		this.pruneNoRetentionItem.TextVisible = false;
    		// 
    		// pruneDateItem
    		// 
    		this.pruneDateItem.Control = this.pruneDateEdit;
    		this.pruneDateItem.Location = new System.Drawing.Point(0, 71);
    		this.pruneDateItem.Name = "layoutControlItem13";
    		this.pruneDateItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.pruneDateItem.Size = new System.Drawing.Size(611, 36);
    		this.pruneDateItem.TextSize = new System.Drawing.Size(0, 0);
    		this.pruneDateItem.TextVisible = false;
    		// 
    		// pruneBeforeDateItem
    		// 
    		this.pruneBeforeDateItem.Control = this.pruneBeforeDateButton;
    		this.pruneBeforeDateItem.Location = new System.Drawing.Point(0, 107);
    		this.pruneBeforeDateItem.Name = "layoutControlItem12";
    		this.pruneBeforeDateItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.pruneBeforeDateItem.Size = new System.Drawing.Size(611, 42);
    		this.pruneBeforeDateItem.TextSize = new System.Drawing.Size(0, 0);
    		this.pruneBeforeDateItem.TextVisible = false;
    		// 
    		// retentionLabelItem
    		// 
    		this.retentionLabelItem.AllowHotTrack = false;
    		this.retentionLabelItem.Location = new System.Drawing.Point(0, 42);
    		this.retentionLabelItem.Name = "layoutControlItem14";
    		this.retentionLabelItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.retentionLabelItem.Size = new System.Drawing.Size(611, 29);
    		this.retentionLabelItem.Text = IXLAVO.Util.TS.Translate("Prune data for each client with assigned retention value");
    		this.retentionLabelItem.TextSize = new System.Drawing.Size(210, 19);
    		// 
    		// utilitiesGroup
    		// 
    		this.utilitiesGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            		this.massErrorCheckerItem,
            		this.tableTotalsItem,
            		this.controllerStatsItem});
    		this.utilitiesGroup.Location = new System.Drawing.Point(0, 197);
    		this.utilitiesGroup.Name = "layoutControlGroup2";
    		this.utilitiesGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.utilitiesGroup.Size = new System.Drawing.Size(627, 174);
    		this.utilitiesGroup.Text = IXLAVO.Util.TS.Translate("Database Configuration and Util  ");
    		// 
    		// massErrorCheckerItem
    		// 
    		this.massErrorCheckerItem.Control = this.massErrorCheckerButton;
    		this.massErrorCheckerItem.Location = new System.Drawing.Point(0, 0);
    		this.massErrorCheckerItem.Name = "layoutControlItem7";
    		this.massErrorCheckerItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.massErrorCheckerItem.Size = new System.Drawing.Size(611, 42);
    		this.massErrorCheckerItem.TextSize = new System.Drawing.Size(0, 0);
    		this.massErrorCheckerItem.TextVisible = false;
    		// 
    		// tableTotalsItem
    		// 
    		this.tableTotalsItem.Control = this.tableTotalsButton;
    		this.tableTotalsItem.Location = new System.Drawing.Point(0, 42);
    		this.tableTotalsItem.Name = "layoutControlItem8";
    		this.tableTotalsItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.tableTotalsItem.Size = new System.Drawing.Size(611, 42);
    		this.tableTotalsItem.TextSize = new System.Drawing.Size(0, 0);
    		this.tableTotalsItem.TextVisible = false;
    		// 
    		// controllerStatsItem
    		// 
    		this.controllerStatsItem.Control = this.controllerStatsButton;
    		this.controllerStatsItem.Location = new System.Drawing.Point(0, 84);
    		this.controllerStatsItem.Name = "layoutControlItem10";
    		this.controllerStatsItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.controllerStatsItem.Size = new System.Drawing.Size(611, 42);
    		this.controllerStatsItem.TextSize = new System.Drawing.Size(0, 0);
    		this.controllerStatsItem.TextVisible = false;
    		// 
    		// legacyGroup
    		// 
    		this.legacyGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            		this.pruneByRetentionItem,
            		this.migrateEventDataItem});
    		this.legacyGroup.Location = new System.Drawing.Point(0, 371);
    		this.legacyGroup.Name = "layoutControlGroup3";
    		this.legacyGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.legacyGroup.Size = new System.Drawing.Size(627, 132);
    		this.legacyGroup.Text = IXLAVO.Util.TS.Translate("Legacy Database Support ");
    		// 
    		// pruneByRetentionItem
    		// 
    		this.pruneByRetentionItem.Control = this.pruneByRetentionButton;
    		this.pruneByRetentionItem.Location = new System.Drawing.Point(0, 0);
    		this.pruneByRetentionItem.Name = "layoutControlItem11";
    		this.pruneByRetentionItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.pruneByRetentionItem.Size = new System.Drawing.Size(611, 42);
    		this.pruneByRetentionItem.TextSize = new System.Drawing.Size(0, 0);
    		this.pruneByRetentionItem.TextVisible = false;
    		// 
    		// migrateEventDataItem
    		// 
    		this.migrateEventDataItem.Control = this.migrateEventDataButton;
    		this.migrateEventDataItem.Location = new System.Drawing.Point(0, 42);
    		this.migrateEventDataItem.Name = "layoutControlItem6";
    		this.migrateEventDataItem.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
    		this.migrateEventDataItem.Size = new System.Drawing.Size(611, 42);
    		this.migrateEventDataItem.TextSize = new System.Drawing.Size(0, 0);
    		this.migrateEventDataItem.TextVisible = false;
    		// 
    		// DatabaseMaintenanceForm
    		// 
    		this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
    		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    		this.ClientSize = new System.Drawing.Size(647, 545);
    		this.Controls.Add(this.layoutControl);
    		this.IconOptions.ShowIcon = false;
    		this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
    		this.Name = "CCM Database Access Configuration";
    		this.Text = IXLAVO.Util.TS.Translate("Database Access Configuration");
    		((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
    		this.layoutControl.ResumeLayout(false);
    		((System.ComponentModel.ISupportInitialize)(this.pruneDateEdit.Properties.CalendarTimeProperties)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneDateEdit.Properties)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneGroup)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneNoRetentionItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneDateItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneBeforeDateItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.retentionLabelItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.utilitiesGroup)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.massErrorCheckerItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.tableTotalsItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.controllerStatsItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.legacyGroup)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.pruneByRetentionItem)).EndInit();
    		((System.ComponentModel.ISupportInitialize)(this.migrateEventDataItem)).EndInit();
    		this.ResumeLayout(false);
    	}
    }
}
