namespace App.Schematics
{
    partial class TransformStringToEntityControl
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
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_stringToEntityBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEntityTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntity = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.buttonAutoFill = new DevExpress.XtraEditors.SimpleButton();
            this.panelControlAutoFill = new DevExpress.XtraEditors.PanelControl();
            this.comboBoxEditEntityFilter = new DevExpress.XtraEditors.ImageComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_stringToEntityBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlAutoFill)).BeginInit();
            this.panelControlAutoFill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditEntityFilter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridControl
            // 
            this.m_gridControl.DataSource = this.m_stringToEntityBindingSource;
            this.m_gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridControl.Location = new System.Drawing.Point(0, 54);
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntity});
            this.m_gridControl.Size = new System.Drawing.Size(380, 303);
            this.m_gridControl.TabIndex = 1;
            this.m_gridControl.UseEmbeddedNavigator = true;
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_stringToEntityBindingSource
            // 
            this.m_stringToEntityBindingSource.DataSource = typeof(IXLAVO.Integriti.Common.ImportExport.CSVTransformMapStringToEntity.EntityMapping);
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFrom,
            this.colEntityTo});
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            // 
            // colFrom
            // 
            this.colFrom.FieldName = "From";
            this.colFrom.Name = "colFrom";
            this.colFrom.Visible = true;
            this.colFrom.VisibleIndex = 0;
            // 
            // colEntityTo
            // 
            this.colEntityTo.Caption = IXLAVO.Util.TS.Translate("To Entity");
            this.colEntityTo.ColumnEdit = this.m_editEntity;
            this.colEntityTo.FieldName = "EntityTo";
            this.colEntityTo.Name = "colEntityTo";
            this.colEntityTo.Visible = true;
            this.colEntityTo.VisibleIndex = 1;
            // 
            // m_editEntity
            // 
            this.m_editEntity.AutoHeight = false;
            this.m_editEntity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editEntity.Name = "m_editEntity";
            this.m_editEntity.ReadOnly = false;
            this.m_editEntity.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnEditEntityButtonPressed);
            // 
            // buttonAutoFill
            // 
            this.buttonAutoFill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAutoFill.Location = new System.Drawing.Point(300, 12);
            this.buttonAutoFill.Name = "buttonAutoFill";
            this.buttonAutoFill.Size = new System.Drawing.Size(75, 23);
            this.buttonAutoFill.TabIndex = 3;
            this.buttonAutoFill.Text = IXLAVO.Util.TS.Translate("Name Match");
            this.buttonAutoFill.Click += new System.EventHandler(this.OnAutoFillClick);
            // 
            // panelControlAutoFill
            // 
            this.panelControlAutoFill.Controls.Add(this.comboBoxEditEntityFilter);
            this.panelControlAutoFill.Controls.Add(this.buttonAutoFill);
            this.panelControlAutoFill.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlAutoFill.Location = new System.Drawing.Point(0, 0);
            this.panelControlAutoFill.Name = "panelControlAutoFill";
            this.panelControlAutoFill.Size = new System.Drawing.Size(380, 54);
            this.panelControlAutoFill.TabIndex = 4;
            // 
            // comboBoxEditEntityFilter
            // 
            this.comboBoxEditEntityFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditEntityFilter.Location = new System.Drawing.Point(11, 15);
            this.comboBoxEditEntityFilter.Name = "comboBoxEditEntityFilter";
            this.comboBoxEditEntityFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditEntityFilter.Size = new System.Drawing.Size(274, 20);
            this.comboBoxEditEntityFilter.TabIndex = 4;
            // 
            // TransformStringToEntityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridControl);
            this.Controls.Add(this.panelControlAutoFill);
            this.Name = "ctlTransformStringToEntity";
            this.Size = new System.Drawing.Size(380, 357);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_stringToEntityBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlAutoFill)).EndInit();
            this.panelControlAutoFill.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditEntityFilter.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private System.Windows.Forms.BindingSource m_stringToEntityBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colEntityTo;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntity;
        private DevExpress.XtraEditors.SimpleButton buttonAutoFill;
        private DevExpress.XtraEditors.PanelControl panelControlAutoFill;
        private DevExpress.XtraEditors.ImageComboBoxEdit comboBoxEditEntityFilter;
    }
}
