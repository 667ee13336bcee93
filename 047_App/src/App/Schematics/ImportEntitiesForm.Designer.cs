namespace App.Schematics
{
    partial class ImportEntitiesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_controlgrpSiteAndControllerMappings = new DevExpress.XtraEditors.GroupControl();
            this.m_controlSplitSiteController = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_gridSiteMapping = new DevExpress.XtraGrid.GridControl();
            this.gridControlSiteMappingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.xMLImportSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewSiteMapping = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colImportedSite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntity = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colExistingSite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gridControllerMapping = new DevExpress.XtraGrid.GridControl();
            this.gridControlControllerMappingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewControllerMapping = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colImportedController = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colImportedControllerSite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExistingController = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_controlsplitMappingsSettings = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_controlgrpImportSettings = new DevExpress.XtraEditors.GroupControl();
            this.m_gridTypeSettings = new DevExpress.XtraGrid.GridControl();
            this.typeImportSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewTypeSettings = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntityType = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx();
            this.colBehaviour = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editImportBehaviourGlobal = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colMatchingField = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editKeyFields = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
            this.m_editImportBehaviorLocal = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_control_btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.m_control_controlImportProgressBar = new IXLAVO.UI.ctlProgress();
            this.m_control_btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.m_control_lblCredentialClashBehaviour = new DevExpress.XtraEditors.LabelControl();
            this.m_control_cboCredentialClashBehaviour = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_controlgrpSiteAndControllerMappings)).BeginInit();
            this.m_controlgrpSiteAndControllerMappings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_controlSplitSiteController)).BeginInit();
            this.m_controlSplitSiteController.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSiteMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSiteMappingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xMLImportSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSiteMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControllerMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlControllerMappingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewControllerMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_controlsplitMappingsSettings)).BeginInit();
            this.m_controlsplitMappingsSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_controlgrpImportSettings)).BeginInit();
            this.m_controlgrpImportSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTypeSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeImportSettingsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewTypeSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editImportBehaviourGlobal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editKeyFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editImportBehaviorLocal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_control_cboCredentialClashBehaviour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_controlgrpSiteAndControllerMappings
            // 
            this.m_controlgrpSiteAndControllerMappings.Controls.Add(this.m_controlSplitSiteController);
            this.m_controlgrpSiteAndControllerMappings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_controlgrpSiteAndControllerMappings.Location = new System.Drawing.Point(0, 0);
            this.m_controlgrpSiteAndControllerMappings.Name = "grpSiteAndControllerMappings";
            this.m_controlgrpSiteAndControllerMappings.Size = new System.Drawing.Size(404, 748);
            this.m_controlgrpSiteAndControllerMappings.TabIndex = 1;
            this.m_controlgrpSiteAndControllerMappings.Text = IXLAVO.Util.TS.Translate("Site && Controller Mappings");
            // 
            // m_controlSplitSiteController
            // 
            this.m_controlSplitSiteController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_controlSplitSiteController.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.m_controlSplitSiteController.Horizontal = false;
            this.m_controlSplitSiteController.Location = new System.Drawing.Point(2, 28);
            this.m_controlSplitSiteController.Name = "splitSiteController";
            // 
            // m_controlSplitSiteController.Panel1
            // 
            this.m_controlSplitSiteController.Panel1.Controls.Add(this.m_gridSiteMapping);
            this.m_controlSplitSiteController.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            // 
            // m_controlSplitSiteController.Panel2
            // 
            this.m_controlSplitSiteController.Panel2.Controls.Add(this.m_gridControllerMapping);
            this.m_controlSplitSiteController.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.m_controlSplitSiteController.Size = new System.Drawing.Size(400, 718);
            this.m_controlSplitSiteController.SplitterPosition = 360;
            this.m_controlSplitSiteController.TabIndex = 3;
            this.m_controlSplitSiteController.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // m_gridSiteMapping
            // 
            this.m_gridSiteMapping.DataSource = this.gridControlSiteMappingBindingSource;
            this.m_gridSiteMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridSiteMapping.Location = new System.Drawing.Point(0, 0);
            this.m_gridSiteMapping.MainView = this.m_gridViewSiteMapping;
            this.m_gridSiteMapping.Name = "m_gridSiteMapping";
            this.m_gridSiteMapping.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntity});
            this.m_gridSiteMapping.Size = new System.Drawing.Size(400, 360);
            this.m_gridSiteMapping.TabIndex = 0;
            this.m_gridSiteMapping.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewSiteMapping});
            // 
            // gridControlSiteMappingBindingSource
            // 
            this.gridControlSiteMappingBindingSource.DataMember = "SiteMapping";
            this.gridControlSiteMappingBindingSource.DataSource = this.xMLImportSettingsBindingSource;
            // 
            // xMLImportSettingsBindingSource
            // 
            this.xMLImportSettingsBindingSource.DataSource = typeof(IXLAVO.Integriti.Common.ImportExport.XMLImportSettings);
            // 
            // m_gridViewSiteMapping
            // 
            this.m_gridViewSiteMapping.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colImportedSite,
            this.colExistingSite});
            this.m_gridViewSiteMapping.DetailHeight = 295;
            this.m_gridViewSiteMapping.GridControl = this.m_gridSiteMapping;
            this.m_gridViewSiteMapping.Name = "m_gridViewSiteMapping";
            this.m_gridViewSiteMapping.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.m_gridViewSiteMapping.OptionsView.ShowGroupPanel = false;
            // 
            // colImportedSite
            // 
            this.colImportedSite.ColumnEdit = this.m_editEntity;
            this.colImportedSite.FieldName = "SourceSite";
            this.colImportedSite.MinWidth = 16;
            this.colImportedSite.Name = "colImportedSite";
            this.colImportedSite.OptionsColumn.AllowEdit = false;
            this.colImportedSite.OptionsColumn.AllowFocus = false;
            this.colImportedSite.Visible = true;
            this.colImportedSite.VisibleIndex = 0;
            this.colImportedSite.Width = 58;
            // 
            // m_editEntity
            // 
            this.m_editEntity.AutoHeight = false;
            this.m_editEntity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editEntity.Name = "m_editEntity";
            this.m_editEntity.ReadOnly = false;
            this.m_editEntity.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_editEntity_ButtonPressed);
            // 
            // colExistingSite
            // 
            this.colExistingSite.ColumnEdit = this.m_editEntity;
            this.colExistingSite.FieldName = "DestinationSite";
            this.colExistingSite.MinWidth = 16;
            this.colExistingSite.Name = "colExistingSite";
            this.colExistingSite.Visible = true;
            this.colExistingSite.VisibleIndex = 1;
            this.colExistingSite.Width = 58;
            // 
            // m_gridControllerMapping
            // 
            this.m_gridControllerMapping.DataSource = this.gridControlControllerMappingBindingSource;
            this.m_gridControllerMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridControllerMapping.Location = new System.Drawing.Point(0, 0);
            this.m_gridControllerMapping.MainView = this.m_gridViewControllerMapping;
            this.m_gridControllerMapping.Name = "m_gridControllerMapping";
            this.m_gridControllerMapping.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntity});
            this.m_gridControllerMapping.Size = new System.Drawing.Size(400, 346);
            this.m_gridControllerMapping.TabIndex = 1;
            this.m_gridControllerMapping.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewControllerMapping});
            // 
            // gridControlControllerMappingBindingSource
            // 
            this.gridControlControllerMappingBindingSource.DataMember = "ControllerMapping";
            this.gridControlControllerMappingBindingSource.DataSource = this.xMLImportSettingsBindingSource;
            // 
            // m_gridViewControllerMapping
            // 
            this.m_gridViewControllerMapping.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colImportedController,
            this.colImportedControllerSite,
            this.colExistingController});
            this.m_gridViewControllerMapping.DetailHeight = 295;
            this.m_gridViewControllerMapping.GridControl = this.m_gridControllerMapping;
            this.m_gridViewControllerMapping.Name = "m_gridViewControllerMapping";
            this.m_gridViewControllerMapping.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.m_gridViewControllerMapping.OptionsView.ShowGroupPanel = false;
            // 
            // colImportedController
            // 
            this.colImportedController.Caption = IXLAVO.Util.TS.Translate("Imported Controller");
            this.colImportedController.ColumnEdit = this.m_editEntity;
            this.colImportedController.FieldName = "SourceController";
            this.colImportedController.MinWidth = 16;
            this.colImportedController.Name = "colImportedController";
            this.colImportedController.OptionsColumn.AllowEdit = false;
            this.colImportedController.OptionsColumn.AllowFocus = false;
            this.colImportedController.Visible = true;
            this.colImportedController.VisibleIndex = 0;
            this.colImportedController.Width = 58;
            // 
            // colImportedControllerSite
            // 
            this.colImportedControllerSite.Caption = IXLAVO.Util.TS.Translate("Imported Site");
            this.colImportedControllerSite.FieldName = "SourceController.Site.Name";
            this.colImportedControllerSite.MinWidth = 16;
            this.colImportedControllerSite.Name = "colImportedControllerSite";
            this.colImportedControllerSite.OptionsColumn.ReadOnly = true;
            this.colImportedControllerSite.Visible = true;
            this.colImportedControllerSite.VisibleIndex = 1;
            this.colImportedControllerSite.Width = 58;
            // 
            // colExistingController
            // 
            this.colExistingController.Caption = IXLAVO.Util.TS.Translate("Existing Controller");
            this.colExistingController.ColumnEdit = this.m_editEntity;
            this.colExistingController.FieldName = "DestinationController";
            this.colExistingController.MinWidth = 16;
            this.colExistingController.Name = "colExistingController";
            this.colExistingController.Visible = true;
            this.colExistingController.VisibleIndex = 2;
            this.colExistingController.Width = 58;
            // 
            // m_controlsplitMappingsSettings
            // 
            this.m_controlsplitMappingsSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_controlsplitMappingsSettings.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.m_controlsplitMappingsSettings.Location = new System.Drawing.Point(0, 0);
            this.m_controlsplitMappingsSettings.Name = "splitMappingsSettings";
            // 
            // m_controlsplitMappingsSettings.Panel1
            // 
            this.m_controlsplitMappingsSettings.Panel1.Controls.Add(this.m_controlgrpSiteAndControllerMappings);
            this.m_controlsplitMappingsSettings.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            // 
            // m_controlsplitMappingsSettings.Panel2
            // 
            this.m_controlsplitMappingsSettings.Panel2.Controls.Add(this.m_controlgrpImportSettings);
            this.m_controlsplitMappingsSettings.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.m_controlsplitMappingsSettings.Size = new System.Drawing.Size(1190, 748);
            this.m_controlsplitMappingsSettings.SplitterPosition = 404;
            this.m_controlsplitMappingsSettings.TabIndex = 4;
            this.m_controlsplitMappingsSettings.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // m_controlgrpImportSettings
            // 
            this.m_controlgrpImportSettings.Controls.Add(this.m_gridTypeSettings);
            this.m_controlgrpImportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_controlgrpImportSettings.Location = new System.Drawing.Point(0, 0);
            this.m_controlgrpImportSettings.Name = "grpImportSettings";
            this.m_controlgrpImportSettings.Size = new System.Drawing.Size(774, 748);
            this.m_controlgrpImportSettings.TabIndex = 0;
            this.m_controlgrpImportSettings.Text = IXLAVO.Util.TS.Translate("Import Settings");
            // 
            // m_gridTypeSettings
            // 
            this.m_gridTypeSettings.DataSource = this.typeImportSettingsBindingSource;
            this.m_gridTypeSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridTypeSettings.Location = new System.Drawing.Point(2, 28);
            this.m_gridTypeSettings.MainView = this.m_gridViewTypeSettings;
            this.m_gridTypeSettings.Name = "m_gridTypeSettings";
            this.m_gridTypeSettings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editImportBehaviourGlobal,
            this.m_editEntityType,
            this.m_editKeyFields,
            this.m_editImportBehaviorLocal});
            this.m_gridTypeSettings.Size = new System.Drawing.Size(770, 718);
            this.m_gridTypeSettings.TabIndex = 2;
            this.m_gridTypeSettings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewTypeSettings});
            // 
            // typeImportSettingsBindingSource
            // 
            this.typeImportSettingsBindingSource.DataMember = "TypeImportSettings";
            this.typeImportSettingsBindingSource.DataSource = this.xMLImportSettingsBindingSource;
            // 
            // m_gridViewTypeSettings
            // 
            this.m_gridViewTypeSettings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colType,
            this.colBehaviour,
            this.colMatchingField});
            this.m_gridViewTypeSettings.DetailHeight = 295;
            this.m_gridViewTypeSettings.GridControl = this.m_gridTypeSettings;
            this.m_gridViewTypeSettings.Name = "m_gridViewTypeSettings";
            this.m_gridViewTypeSettings.OptionsDetail.EnableMasterViewMode = false;
            this.m_gridViewTypeSettings.OptionsView.ShowGroupPanel = false;
            this.m_gridViewTypeSettings.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.m_gridViewTypeSettings_CustomRowCellEdit);
            this.m_gridViewTypeSettings.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.m_gridViewTypeSettings_CustomUnboundColumnData);
            // 
            // colType
            // 
            this.colType.ColumnEdit = this.m_editEntityType;
            this.colType.FieldName = "Type";
            this.colType.MinWidth = 16;
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.Visible = true;
            this.colType.VisibleIndex = 0;
            this.colType.Width = 58;
            // 
            // m_editEntityType
            // 
            this.m_editEntityType.AutoHeight = false;
            this.m_editEntityType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editEntityType.Name = "m_editEntityType";
            this.m_editEntityType.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.m_editEntityType_CustomDisplayText);
            // 
            // colBehaviour
            // 
            this.colBehaviour.ColumnEdit = this.m_editImportBehaviourGlobal;
            this.colBehaviour.FieldName = "Behaviour";
            this.colBehaviour.MinWidth = 16;
            this.colBehaviour.Name = "colBehaviour";
            this.colBehaviour.Visible = true;
            this.colBehaviour.VisibleIndex = 1;
            this.colBehaviour.Width = 58;
            // 
            // m_editImportBehaviourGlobal
            // 
            this.m_editImportBehaviourGlobal.AutoHeight = false;
            this.m_editImportBehaviourGlobal.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editImportBehaviourGlobal.Name = "m_editImportBehaviourGlobal";
            // 
            // colMatchingField
            // 
            this.colMatchingField.Caption = IXLAVO.Util.TS.Translate("Matching Fields");
            this.colMatchingField.ColumnEdit = this.m_editKeyFields;
            this.colMatchingField.FieldName = "colMatchingField";
            this.colMatchingField.MinWidth = 16;
            this.colMatchingField.Name = "colMatchingField";
            this.colMatchingField.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colMatchingField.Visible = true;
            this.colMatchingField.VisibleIndex = 2;
            this.colMatchingField.Width = 58;
            // 
            // m_editKeyFields
            // 
            this.m_editKeyFields.AutoHeight = false;
            this.m_editKeyFields.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editKeyFields.Name = "m_editKeyFields";
            this.m_editKeyFields.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_editKeyFields_QueryPopUp);
            // 
            // m_editImportBehaviorLocal
            // 
            this.m_editImportBehaviorLocal.AutoHeight = false;
            this.m_editImportBehaviorLocal.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editImportBehaviorLocal.Name = "m_editImportBehaviorLocal";
            // 
            // m_control_btnImport
            // 
            this.m_control_btnImport.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_control_btnImport.Location = new System.Drawing.Point(1101, 2);
            this.m_control_btnImport.Name = "btnImport";
            this.m_control_btnImport.Size = new System.Drawing.Size(87, 31);
            this.m_control_btnImport.TabIndex = 5;
            this.m_control_btnImport.Text = IXLAVO.Util.TS.Translate("Import");
            this.m_control_btnImport.Click += new System.EventHandler(this.m_control_btnImport_click);
            // 
            // m_control_controlImportProgressBar
            // 
            this.m_control_controlImportProgressBar.ButtonsVisible = false;
            this.m_control_controlImportProgressBar.CanCancel = true;
            this.m_control_controlImportProgressBar.Caption = IXLAVO.Util.TS.Translate("Please Wait");
            this.m_control_controlImportProgressBar.Description = IXLAVO.Util.TS.Translate("Loading ...");
            this.m_control_controlImportProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_control_controlImportProgressBar.Location = new System.Drawing.Point(0, 0);
            this.m_control_controlImportProgressBar.Margin = new System.Windows.Forms.Padding(5);
            this.m_control_controlImportProgressBar.Name = "m_ctlProgress";
            this.m_control_controlImportProgressBar.Padding = new System.Windows.Forms.Padding(5);
            this.m_control_controlImportProgressBar.Size = new System.Drawing.Size(1190, 748);
            this.m_control_controlImportProgressBar.TabIndex = 6;
            this.m_control_controlImportProgressBar.Visible = false;
            // 
            // m_control_btnClose
            // 
            this.m_control_btnClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_control_btnClose.Location = new System.Drawing.Point(1014, 2);
            this.m_control_btnClose.Name = "btnClose";
            this.m_control_btnClose.Size = new System.Drawing.Size(87, 31);
            this.m_control_btnClose.TabIndex = 7;
            this.m_control_btnClose.Text = IXLAVO.Util.TS.Translate("Close");
            this.m_control_btnClose.Visible = false;
            this.m_control_btnClose.Click += new System.EventHandler(this.m_control_btnClose_click);
            // 
            // m_control_lblCredentialClashBehaviour
            // 
            this.m_control_lblCredentialClashBehaviour.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_control_lblCredentialClashBehaviour.Location = new System.Drawing.Point(2, 2);
            this.m_control_lblCredentialClashBehaviour.Name = "lblCredentialClashBehaviour";
            this.m_control_lblCredentialClashBehaviour.Padding = new System.Windows.Forms.Padding(4);
            this.m_control_lblCredentialClashBehaviour.Size = new System.Drawing.Size(121, 24);
            this.m_control_lblCredentialClashBehaviour.TabIndex = 8;
            this.m_control_lblCredentialClashBehaviour.Text = IXLAVO.Util.TS.Translate("On Credential Clash");
            // 
            // m_control_cboCredentialClashBehaviour
            // 
            this.m_control_cboCredentialClashBehaviour.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.xMLImportSettingsBindingSource, "CredentialClashBehaviour", true));
            this.m_control_cboCredentialClashBehaviour.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_control_cboCredentialClashBehaviour.Location = new System.Drawing.Point(123, 2);
            this.m_control_cboCredentialClashBehaviour.Name = "cboCredentialClashBehaviour";
            this.m_control_cboCredentialClashBehaviour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_control_cboCredentialClashBehaviour.Properties.Padding = new System.Windows.Forms.Padding(2);
            this.m_control_cboCredentialClashBehaviour.Size = new System.Drawing.Size(238, 26);
            this.m_control_cboCredentialClashBehaviour.TabIndex = 9;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.m_control_btnClose);
            this.panelControl1.Controls.Add(this.m_control_btnImport);
            this.panelControl1.Controls.Add(this.m_control_cboCredentialClashBehaviour);
            this.panelControl1.Controls.Add(this.m_control_lblCredentialClashBehaviour);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 748);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1190, 35);
            this.panelControl1.TabIndex = 10;
            // 
            // ImportEntitiesForm
            // 
            this.AcceptButton = this.m_control_btnImport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1190, 783);
            this.Controls.Add(this.m_controlsplitMappingsSettings);
            this.Controls.Add(this.m_control_controlImportProgressBar);
            this.Controls.Add(this.panelControl1);
            this.IconOptions.SvgImage = ImageResources.DBEdit_ImportData;
            this.MinimumSize = new System.Drawing.Size(689, 321);
            this.Name = "frmImportXMLEntities";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Import Entities from XML");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportEntitiesForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportEntitiesForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.m_controlgrpSiteAndControllerMappings)).EndInit();
            this.m_controlgrpSiteAndControllerMappings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_controlSplitSiteController)).EndInit();
            this.m_controlSplitSiteController.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSiteMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSiteMappingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xMLImportSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSiteMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControllerMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlControllerMappingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewControllerMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_controlsplitMappingsSettings)).EndInit();
            this.m_controlsplitMappingsSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_controlgrpImportSettings)).EndInit();
            this.m_controlgrpImportSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridTypeSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeImportSettingsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewTypeSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editImportBehaviourGlobal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editKeyFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editImportBehaviorLocal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_control_cboCredentialClashBehaviour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        
        private DevExpress.XtraEditors.GroupControl m_controlgrpSiteAndControllerMappings;
        private DevExpress.XtraEditors.SplitContainerControl m_controlSplitSiteController;
        private DevExpress.XtraGrid.GridControl m_gridSiteMapping;
        private System.Windows.Forms.BindingSource gridControlSiteMappingBindingSource;
        private System.Windows.Forms.BindingSource xMLImportSettingsBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewSiteMapping;
        private DevExpress.XtraGrid.Columns.GridColumn colImportedSite;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntity;
        private DevExpress.XtraGrid.Columns.GridColumn colExistingSite;
        private DevExpress.XtraGrid.GridControl m_gridControllerMapping;
        private System.Windows.Forms.BindingSource gridControlControllerMappingBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewControllerMapping;
        private DevExpress.XtraGrid.Columns.GridColumn colImportedController;
        private DevExpress.XtraGrid.Columns.GridColumn colImportedControllerSite;
        private DevExpress.XtraGrid.Columns.GridColumn colExistingController;
        private DevExpress.XtraEditors.SplitContainerControl m_controlsplitMappingsSettings;
        private DevExpress.XtraEditors.GroupControl m_controlgrpImportSettings;
        private DevExpress.XtraGrid.GridControl m_gridTypeSettings;
        private System.Windows.Forms.BindingSource typeImportSettingsBindingSource;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewTypeSettings;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx m_editEntityType;
        private DevExpress.XtraEditors.SimpleButton m_control_btnImport;
        private IXLAVO.UI.ctlProgress m_control_controlImportProgressBar;
        private DevExpress.XtraEditors.SimpleButton m_control_btnClose;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit m_editKeyFields;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editImportBehaviorLocal;
        private DevExpress.XtraGrid.Columns.GridColumn colBehaviour;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editImportBehaviourGlobal;
        private DevExpress.XtraGrid.Columns.GridColumn colMatchingField;
        private DevExpress.XtraEditors.LabelControl m_control_lblCredentialClashBehaviour;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_control_cboCredentialClashBehaviour;
        private DevExpress.XtraEditors.PanelControl panelControl1;
    }
}
