namespace App.Schematics
{
    partial class CsvSynchronizationOptionsControl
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctlIntegritiSearchablePropertyGrid1 = new SearchablePropertyGrid();
            this.SuspendLayout();
            // 
            // ctlIntegritiSearchablePropertyGrid1
            // 
            this.ctlIntegritiSearchablePropertyGrid1.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            this.ctlIntegritiSearchablePropertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlIntegritiSearchablePropertyGrid1.EditingValue = null;
            this.ctlIntegritiSearchablePropertyGrid1.EnableContextMenu = true;
            this.ctlIntegritiSearchablePropertyGrid1.HighLighting = null;
            this.ctlIntegritiSearchablePropertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.ctlIntegritiSearchablePropertyGrid1.Margin = new System.Windows.Forms.Padding(6);
            this.ctlIntegritiSearchablePropertyGrid1.MultiSelectEditMode = false;
            this.ctlIntegritiSearchablePropertyGrid1.Name = "ctlIntegritiSearchablePropertyGrid1";
            this.ctlIntegritiSearchablePropertyGrid1.SelectedObject = null;
            this.ctlIntegritiSearchablePropertyGrid1.SelectedObjects = new object[0];
            this.ctlIntegritiSearchablePropertyGrid1.ShowRootCategories = true;
            this.ctlIntegritiSearchablePropertyGrid1.Size = new System.Drawing.Size(532, 441);
            this.ctlIntegritiSearchablePropertyGrid1.TabIndex = 0;
            this.ctlIntegritiSearchablePropertyGrid1.CustomRepositoryEditor += new System.EventHandler<IXLAVO.UI.CustomRepositoryEditorEventArgs>(this.ctlIntegritiSearchablePropertyGrid1_CustomRepositoryEditor);
            // 
            // CsvSynchronizationOptionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctlIntegritiSearchablePropertyGrid1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlCSVSynchronizationOptions";
            this.Size = new System.Drawing.Size(532, 441);
            this.ResumeLayout(false);
        }

        #endregion

        private SearchablePropertyGrid ctlIntegritiSearchablePropertyGrid1;
    }
}
