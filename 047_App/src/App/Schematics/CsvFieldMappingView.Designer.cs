namespace App.Schematics
{
    partial class CsvFieldMappingView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.m_gridViewNestedFields = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colNestedPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNestedColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editColumnName = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colNestedTransformation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editTransformation = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.m_gridFieldMapping = new DevExpress.XtraGrid.GridControl();
            this.m_bsFieldMapping = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewFieldMapping = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDetailPlaceholder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colKey = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editPropertyName = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransformation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_chkEditKey = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.pnlSelectEntityType = new DevExpress.XtraEditors.PanelControl();
            this.m_chkSkipEmpty = new DevExpress.XtraEditors.CheckEdit();
            this.m_bsSettings = new System.Windows.Forms.BindingSource(this.components);
            this.m_cboEntityType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblTypeToImport = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewNestedFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editColumnName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editTransformation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridFieldMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsFieldMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewFieldMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPropertyName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkEditKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSelectEntityType)).BeginInit();
            this.pnlSelectEntityType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkSkipEmpty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboEntityType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridViewNestedFields
            // 
            this.m_gridViewNestedFields.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colNestedPropertyName,
            this.colNestedColumnName,
            this.colNestedTransformation});
            this.m_gridViewNestedFields.GridControl = this.m_gridFieldMapping;
            this.m_gridViewNestedFields.Name = "m_gridViewNestedFields";
            this.m_gridViewNestedFields.OptionsCustomization.AllowFilter = false;
            this.m_gridViewNestedFields.OptionsCustomization.AllowGroup = false;
            this.m_gridViewNestedFields.OptionsCustomization.AllowQuickHideColumns = false;
            this.m_gridViewNestedFields.OptionsDetail.EnableMasterViewMode = false;
            this.m_gridViewNestedFields.OptionsView.ShowGroupPanel = false;
            // 
            // colNestedPropertyName
            // 
            this.colNestedPropertyName.FieldName = "PropertyName";
            this.colNestedPropertyName.Name = "colNestedPropertyName";
            this.colNestedPropertyName.OptionsColumn.AllowEdit = false;
            this.colNestedPropertyName.Visible = true;
            this.colNestedPropertyName.VisibleIndex = 0;
            // 
            // colNestedColumnName
            // 
            this.colNestedColumnName.Caption = IXLAVO.Util.TS.Translate("Import File Column Name");
            this.colNestedColumnName.ColumnEdit = this.m_editColumnName;
            this.colNestedColumnName.FieldName = "ColumnName";
            this.colNestedColumnName.Name = "colNestedColumnName";
            this.colNestedColumnName.Visible = true;
            this.colNestedColumnName.VisibleIndex = 1;
            // 
            // m_editColumnName
            // 
            this.m_editColumnName.AutoHeight = false;
            this.m_editColumnName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editColumnName.Name = "m_editColumnName";
            this.m_editColumnName.EditValueChanged += new System.EventHandler(this.colRow_EditValueChanged);
            // 
            // colNestedTransformation
            // 
            this.colNestedTransformation.ColumnEdit = this.m_editTransformation;
            this.colNestedTransformation.FieldName = "Transformation";
            this.colNestedTransformation.Name = "colNestedTransformation";
            this.colNestedTransformation.Visible = true;
            this.colNestedTransformation.VisibleIndex = 2;
            // 
            // m_editTransformation
            // 
            this.m_editTransformation.AutoHeight = false;
            this.m_editTransformation.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editTransformation.Name = "m_editTransformation";
            this.m_editTransformation.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_editTransformation_ButtonClick);
            this.m_editTransformation.EditValueChanged += new System.EventHandler(this.colRow_EditValueChanged);
            // 
            // m_gridFieldMapping
            // 
            this.m_gridFieldMapping.DataSource = this.m_bsFieldMapping;
            this.m_gridFieldMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridFieldMapping.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            gridLevelNode1.LevelTemplate = this.m_gridViewNestedFields;
            gridLevelNode1.RelationName = "NestedColumns";
            this.m_gridFieldMapping.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.m_gridFieldMapping.Location = new System.Drawing.Point(0, 54);
            this.m_gridFieldMapping.MainView = this.m_gridViewFieldMapping;
            this.m_gridFieldMapping.Margin = new System.Windows.Forms.Padding(4);
            this.m_gridFieldMapping.Name = "m_gridFieldMapping";
            this.m_gridFieldMapping.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editPropertyName,
            this.m_editColumnName,
            this.m_editTransformation,
            this.m_chkEditKey});
            this.m_gridFieldMapping.Size = new System.Drawing.Size(1080, 415);
            this.m_gridFieldMapping.TabIndex = 0;
            this.m_gridFieldMapping.UseEmbeddedNavigator = true;
            this.m_gridFieldMapping.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewFieldMapping,
            this.m_gridViewNestedFields});
            // 
            // m_bsFieldMapping
            // 
            this.m_bsFieldMapping.DataSource = typeof(IXLAVO.Integriti.Common.ImportExport.CSVColumnMapping);
            // 
            // m_gridViewFieldMapping
            // 
            this.m_gridViewFieldMapping.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDetailPlaceholder,
            this.colKey,
            this.colPropertyName,
            this.colColumnName,
            this.colTransformation});
            this.m_gridViewFieldMapping.GridControl = this.m_gridFieldMapping;
            this.m_gridViewFieldMapping.Name = "m_gridViewFieldMapping";
            this.m_gridViewFieldMapping.OptionsCustomization.AllowFilter = false;
            this.m_gridViewFieldMapping.OptionsCustomization.AllowGroup = false;
            this.m_gridViewFieldMapping.OptionsCustomization.AllowQuickHideColumns = false;
            this.m_gridViewFieldMapping.OptionsDetail.AllowZoomDetail = false;
            this.m_gridViewFieldMapping.OptionsDetail.ShowDetailTabs = false;
            this.m_gridViewFieldMapping.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.CheckAllDetails;
            this.m_gridViewFieldMapping.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.m_gridViewFieldMapping.OptionsView.ShowGroupPanel = false;
            this.m_gridViewFieldMapping.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.m_gridView_CustomDrawCell);
            this.m_gridViewFieldMapping.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.m_gridViewFieldMapping_CustomRowCellEdit);
            this.m_gridViewFieldMapping.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.m_gridFieldMapping_InitNewRow);
            this.m_gridViewFieldMapping.RowDeleted += new DevExpress.Data.RowDeletedEventHandler(this.m_gridFieldMapping_RowDeleted);
            this.m_gridViewFieldMapping.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.m_gridFieldMapping_RowUpdated);
            // 
            // colDetailPlaceholder
            // 
            this.colDetailPlaceholder.MaxWidth = 16;
            this.colDetailPlaceholder.MinWidth = 16;
            this.colDetailPlaceholder.Name = "colDetailPlaceholder";
            this.colDetailPlaceholder.OptionsColumn.AllowEdit = false;
            this.colDetailPlaceholder.OptionsColumn.AllowFocus = false;
            this.colDetailPlaceholder.OptionsColumn.FixedWidth = true;
            this.colDetailPlaceholder.Visible = true;
            this.colDetailPlaceholder.VisibleIndex = 0;
            this.colDetailPlaceholder.Width = 33;
            // 
            // colKey
            // 
            this.colKey.Caption = IXLAVO.Util.TS.Translate("Key");
            this.colKey.FieldName = "KeyLookupSet";
            this.colKey.Name = "colKey";
            this.colKey.OptionsColumn.FixedWidth = true;
            this.colKey.Visible = true;
            this.colKey.VisibleIndex = 1;
            this.colKey.Width = 30;
            // 
            // colPropertyName
            // 
            this.colPropertyName.Caption = IXLAVO.Util.TS.Translate("Property Name");
            this.colPropertyName.ColumnEdit = this.m_editPropertyName;
            this.colPropertyName.FieldName = "PropertyName";
            this.colPropertyName.Name = "colPropertyName";
            this.colPropertyName.Visible = true;
            this.colPropertyName.VisibleIndex = 2;
            this.colPropertyName.Width = 212;
            // 
            // m_editPropertyName
            // 
            this.m_editPropertyName.AutoHeight = false;
            this.m_editPropertyName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editPropertyName.Name = "m_editPropertyName";
            this.m_editPropertyName.EditValueChanged += new System.EventHandler(this.m_editPropertyName_EditValueChanged);
            // 
            // colColumnName
            // 
            this.colColumnName.Caption = IXLAVO.Util.TS.Translate("Import File Column Name");
            this.colColumnName.ColumnEdit = this.m_editColumnName;
            this.colColumnName.FieldName = "ColumnName";
            this.colColumnName.Name = "colColumnName";
            this.colColumnName.Visible = true;
            this.colColumnName.VisibleIndex = 3;
            this.colColumnName.Width = 212;
            // 
            // colTransformation
            // 
            this.colTransformation.ColumnEdit = this.m_editTransformation;
            this.colTransformation.FieldName = "Transformation";
            this.colTransformation.Name = "colTransformation";
            this.colTransformation.OptionsColumn.ReadOnly = true;
            this.colTransformation.Visible = true;
            this.colTransformation.VisibleIndex = 4;
            this.colTransformation.Width = 219;
            // 
            // m_chkEditKey
            // 
            this.m_chkEditKey.Name = "m_chkEditKey";
            this.m_chkEditKey.EditValueChanged += new System.EventHandler(this.colRow_EditValueChanged);
            // 
            // pnlSelectEntityType
            // 
            this.pnlSelectEntityType.Controls.Add(this.m_chkSkipEmpty);
            this.pnlSelectEntityType.Controls.Add(this.m_cboEntityType);
            this.pnlSelectEntityType.Controls.Add(this.lblTypeToImport);
            this.pnlSelectEntityType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSelectEntityType.Location = new System.Drawing.Point(0, 0);
            this.pnlSelectEntityType.Margin = new System.Windows.Forms.Padding(4);
            this.pnlSelectEntityType.Name = "pnlSelectEntityType";
            this.pnlSelectEntityType.Size = new System.Drawing.Size(1080, 54);
            this.pnlSelectEntityType.TabIndex = 1;
            // 
            // m_chkSkipEmpty
            // 
            this.m_chkSkipEmpty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chkSkipEmpty.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_bsSettings, "SkipBlankColumns", true));
            this.m_chkSkipEmpty.Location = new System.Drawing.Point(910, 13);
            this.m_chkSkipEmpty.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkSkipEmpty.Name = "m_chkSkipEmpty";
            this.m_chkSkipEmpty.Properties.Caption = IXLAVO.Util.TS.Translate("Skip Empty Fields");
            this.m_chkSkipEmpty.Size = new System.Drawing.Size(162, 23);
            this.m_chkSkipEmpty.TabIndex = 2;
            // 
            // m_bsSettings
            // 
            this.m_bsSettings.DataSource = typeof(IXLAVO.Integriti.Common.ImportExport.CSVImportSettings);
            // 
            // m_cboEntityType
            // 
            this.m_cboEntityType.Location = new System.Drawing.Point(132, 12);
            this.m_cboEntityType.Margin = new System.Windows.Forms.Padding(4);
            this.m_cboEntityType.Name = "m_cboEntityType";
            this.m_cboEntityType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboEntityType.Size = new System.Drawing.Size(345, 28);
            this.m_cboEntityType.TabIndex = 1;
            this.m_cboEntityType.SelectedValueChanged += new System.EventHandler(this.m_cboEntityType_SelectedValueChanged);
            // 
            // lblTypeToImport
            // 
            this.lblTypeToImport.Location = new System.Drawing.Point(15, 16);
            this.lblTypeToImport.Margin = new System.Windows.Forms.Padding(4);
            this.lblTypeToImport.Name = "lblTypeToImport";
            this.lblTypeToImport.Size = new System.Drawing.Size(108, 19);
            this.lblTypeToImport.TabIndex = 0;
            this.lblTypeToImport.Text = IXLAVO.Util.TS.Translate("Type to Import");
            // 
            // CsvFieldMappingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridFieldMapping);
            this.Controls.Add(this.pnlSelectEntityType);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CsvFieldMappingView";
            this.Size = new System.Drawing.Size(1080, 469);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewNestedFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editColumnName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editTransformation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridFieldMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsFieldMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewFieldMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPropertyName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkEditKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlSelectEntityType)).EndInit();
            this.pnlSelectEntityType.ResumeLayout(false);
            this.pnlSelectEntityType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkSkipEmpty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bsSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboEntityType.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl m_gridFieldMapping;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewFieldMapping;
        private DevExpress.XtraEditors.PanelControl pnlSelectEntityType;
        private DevExpress.XtraEditors.LabelControl lblTypeToImport;
        private DevExpress.XtraGrid.Columns.GridColumn colPropertyName;
        private DevExpress.XtraGrid.Columns.GridColumn colColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editPropertyName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn colTransformation;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_editTransformation;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboEntityType;
        private System.Windows.Forms.BindingSource m_bsFieldMapping;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewNestedFields;
        private DevExpress.XtraGrid.Columns.GridColumn colNestedPropertyName;
        private DevExpress.XtraGrid.Columns.GridColumn colNestedColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn colNestedTransformation;
        private DevExpress.XtraGrid.Columns.GridColumn colKey;
        private DevExpress.XtraGrid.Columns.GridColumn colDetailPlaceholder;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_chkEditKey;
        private DevExpress.XtraEditors.CheckEdit m_chkSkipEmpty;
        private System.Windows.Forms.BindingSource m_bsSettings;
    }
}
