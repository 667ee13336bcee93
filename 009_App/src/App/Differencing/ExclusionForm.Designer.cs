namespace App.Differencing
{
    partial class ExclusionForm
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
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.exceptionsGrid = new DevExpress.XtraGrid.GridControl();
            this.exceptionsGridDataSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewExceptions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.reposLevel = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.buttonDone = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonRestore = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonReset = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.exceptionsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exceptionsGridDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewExceptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reposLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "json";
            this.saveFileDialog.Filter = "Json|*.json|All files|*.*";
            this.saveFileDialog.Title = "Save Exceptions";
            // 
            // exceptionsGrid
            // 
            this.exceptionsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exceptionsGrid.DataMember = "ClassExceptions";
            this.exceptionsGrid.DataSource = this.exceptionsGridDataSource;
            this.exceptionsGrid.Location = new System.Drawing.Point(13, 13);
            this.exceptionsGrid.MainView = this.gridViewExceptions;
            this.exceptionsGrid.Name = "gridControl1";
            this.exceptionsGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.reposLevel});
            this.exceptionsGrid.Size = new System.Drawing.Size(1169, 718);
            this.exceptionsGrid.TabIndex = 0;
            this.exceptionsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewExceptions});
            // 
            // exceptionsGridDataSource
            // 
            this.exceptionsGridDataSource.DataSource = typeof(IntegritiDiff.DataSource.ExcludeSourceHead);
            // 
            // gridViewExceptions
            // 
            this.gridViewExceptions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnLevel});
            this.gridViewExceptions.DetailHeight = 500;
            this.gridViewExceptions.GridControl = this.exceptionsGrid;
            this.gridViewExceptions.Name = "gridViewExceptions";
            this.gridViewExceptions.OptionsDetail.ShowDetailTabs = false;
            // 
            // gridColumnName
            // 
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.MinWidth = 30;
            this.gridColumnName.Name = "colName";
            this.gridColumnName.OptionsColumn.ReadOnly = true;
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 0;
            this.gridColumnName.Width = 112;
            // 
            // gridColumnLevel
            // 
            this.gridColumnLevel.FieldName = "Level";
            this.gridColumnLevel.MinWidth = 30;
            this.gridColumnLevel.Name = "colLevel";
            this.gridColumnLevel.Visible = true;
            this.gridColumnLevel.VisibleIndex = 1;
            this.gridColumnLevel.Width = 112;
            // 
            // reposLevel
            // 
            this.reposLevel.AutoHeight = false;
            this.reposLevel.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reposLevel.Name = "repositoryItemComboBox1";
            // 
            // buttonDone
            // 
            this.buttonDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDone.AutoSize = true;
            this.buttonDone.Location = new System.Drawing.Point(1062, 761);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(75, 30);
            this.buttonDone.TabIndex = 1;
            this.buttonDone.Text = IXLAVO.Util.TS.Translate("Done");
            this.buttonDone.UseVisualStyleBackColor = true;
            this.buttonDone.Click += new System.EventHandler(this.ButtonDoneClick);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.AutoSize = true;
            this.buttonClose.Location = new System.Drawing.Point(922, 761);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 30);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = IXLAVO.Util.TS.Translate("Close");
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonCloseClick);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSave.AutoSize = true;
            this.buttonSave.Location = new System.Drawing.Point(30, 761);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 30);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = IXLAVO.Util.TS.Translate("Save");
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.ButtonSaveClick);
            // 
            // buttonRestore
            // 
            this.buttonRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRestore.AutoSize = true;
            this.buttonRestore.Location = new System.Drawing.Point(147, 761);
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Size = new System.Drawing.Size(76, 30);
            this.buttonRestore.TabIndex = 4;
            this.buttonRestore.Text = IXLAVO.Util.TS.Translate("Restore");
            this.buttonRestore.UseVisualStyleBackColor = true;
            this.buttonRestore.Click += new System.EventHandler(this.ButtonRestoreClick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "json";
            this.openFileDialog1.DereferenceLinks = false;
            this.openFileDialog1.Filter = "json|*.json|All files|*.*";
            this.openFileDialog1.Title = "Open Saved File";
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonReset.AutoSize = true;
            this.buttonReset.Location = new System.Drawing.Point(265, 761);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 30);
            this.buttonReset.TabIndex = 5;
            this.buttonReset.Text = IXLAVO.Util.TS.Translate("Reset");
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.ButtonResetClick);
            // 
            // ExclusionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1194, 810);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonRestore);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDone);
            this.Controls.Add(this.exceptionsGrid);
            this.Name = "ExclusionForm";
            this.Text = IXLAVO.Util.TS.Translate("ExclusionForm");
            ((System.ComponentModel.ISupportInitialize)(this.exceptionsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exceptionsGridDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewExceptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reposLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IntegritiDiff.DiffManager diffManager;
        private DevExpress.XtraGrid.GridControl exceptionsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewExceptions;
        private System.Windows.Forms.Button buttonDone;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.BindingSource exceptionsGridDataSource;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLevel;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox reposLevel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonRestore;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button buttonReset;
        private IntegritiDiff.DataSource.ExcludeSourceHead _ExceptionSource = new IntegritiDiff.DataSource.ExcludeSourceHead();
    }
}
