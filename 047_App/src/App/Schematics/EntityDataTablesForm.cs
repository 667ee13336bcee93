/*
 * Shows one entity type's table at a time in a grid, with an optional notes panel beneath it. The
 * constructor loads the dictionary keys into the combo box and then selects the first one. That
 * selection raises SelectedIndexChanged, which looks up the matching EntityTableSource, binds its
 * data to the grid and shows or hides the notes. ShowForEntityTypes wraps construction and a
 * non-modal Show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Util;

namespace App.Schematics
{
	/// <summary>
	/// Displays the data tables of a set of entity types.
	/// </summary>
	public class EntityDataTablesForm : DevExpress.XtraEditors.XtraForm
	{
		private System.Collections.Generic.Dictionary<string, EntityTableSource> m_entityTables;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraGrid.GridControl m_gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView grdDataTable;
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
		private DevExpress.XtraEditors.LabelControl lblNotes;
		private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		private DevExpress.XtraLayout.LayoutControl m_layoutForm;
		private DevExpress.XtraEditors.ComboBoxEdit m_cmbEntityType;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlItem m_layoutGrid;
		private DevExpress.XtraLayout.LayoutControlItem m_layoutEntityType;

		public EntityDataTablesForm(Dictionary<string, EntityTableSource> entityTables, string caption = null)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must be assigned before SelectedIndex is set below, because the selection handler
			// reads this dictionary.
			this.m_entityTables = entityTables;
			// Combo items follow the dictionary's key enumeration order, so index 0 is whichever
			// key enumerates first.
			this.m_cmbEntityType.Properties.Items.AddRange(this.m_entityTables.Keys);
			this.Text = caption;
			// Setting the index fires the handler wired in InitializeComponent, so the first table
			// is bound before the form is shown.
			this.m_cmbEntityType.SelectedIndex = 0;
		}

		/// <summary>
		/// Shows a form displaying the entity data tables
		/// </summary>
		/// <param name="entityTables">the data tables by entity type</param>
		/// <param name="caption">the form caption</param>
		/// <returns>the instance</returns>
		public static EntityDataTablesForm ShowForEntityTypes(Dictionary<string, EntityTableSource> entityTables, string caption = null)
		{
			var form = new EntityDataTablesForm(entityTables, caption);
			// Show is non-modal, so the caller gets the open instance back immediately.
			form.Show();
			return form;
		}

		private void m_cmbEntityType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			var entityType = m_cmbEntityType.EditValue as string;
			EntityTableSource tableSource;
			if (!m_entityTables.TryGetValue(entityType, out tableSource)) {
				// An unknown key still yields a source: an empty table whose notes carry the error
				// message, so the grid clears and the message appears in the notes panel.
				tableSource = new EntityTableSource(new DataTable(), "Could not find Entity Type '" + entityType + "' in list of Data Tables");
			}
			this.m_gridControl.DataSource = tableSource.DataSource;
			// Notes that are null, empty or whitespace-only hide the panel.
			xtraScrollableControl1.Visible = !string.IsNullOrWhiteSpace(tableSource.Notes);
			if (xtraScrollableControl1.Visible) {
				// Label text is only replaced when the panel is shown; a hidden panel keeps its
				// previous text.
				lblNotes.Text = tableSource.Notes;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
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
			this.m_gridControl = new DevExpress.XtraGrid.GridControl();
			this.grdDataTable = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
			this.lblNotes = new DevExpress.XtraEditors.LabelControl();
			this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
			this.m_layoutForm = new DevExpress.XtraLayout.LayoutControl();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.m_layoutGrid = new DevExpress.XtraLayout.LayoutControlItem();
			this.m_cmbEntityType = new DevExpress.XtraEditors.ComboBoxEdit();
			this.m_layoutEntityType = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDataTable)).BeginInit();
			this.xtraScrollableControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
			this.splitContainerControl1.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
			this.splitContainerControl1.Panel2.SuspendLayout();
			this.splitContainerControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_layoutForm)).BeginInit();
			this.m_layoutForm.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_layoutGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_cmbEntityType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_layoutEntityType)).BeginInit();
			this.SuspendLayout();
			// 
			// m_gridControl
			// 
			this.m_gridControl.Location = new System.Drawing.Point(3, 27);
			this.m_gridControl.MainView = this.grdDataTable;
			this.m_gridControl.Name = "m_gridControl";
			this.m_gridControl.Size = new System.Drawing.Size(745, 383);
			this.m_gridControl.TabIndex = 0;
			this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdDataTable});
			// 
			// grdDataTable
			// 
			this.grdDataTable.GridControl = this.m_gridControl;
			this.grdDataTable.Name = "grdDataTable";
			this.grdDataTable.OptionsSelection.MultiSelect = true;
			// 
			// xtraScrollableControl1
			// 
			this.xtraScrollableControl1.Controls.Add(this.lblNotes);
			this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
			this.xtraScrollableControl1.Name = "xtraScrollableControl1";
			this.xtraScrollableControl1.Size = new System.Drawing.Size(751, 58);
			this.xtraScrollableControl1.TabIndex = 1;
			// 
			// lblNotes
			// 
			this.lblNotes.Appearance.Options.UseTextOptions = true;
			this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblNotes.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNotes.Location = new System.Drawing.Point(0, 0);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.Padding = new System.Windows.Forms.Padding(5);
			this.lblNotes.Size = new System.Drawing.Size(751, 23);
			this.lblNotes.TabIndex = 0;
			this.lblNotes.Text = TS.Translate("Notes");
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
			this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl1.Horizontal = false;
			this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			// 
			// splitContainerControl1.Panel1
			// 
			this.splitContainerControl1.Panel1.Controls.Add(this.m_layoutForm);
			this.splitContainerControl1.Panel1.Text = TS.Translate("Panel1");
			// 
			// splitContainerControl1.Panel2
			// 
			this.splitContainerControl1.Panel2.Controls.Add(this.xtraScrollableControl1);
			this.splitContainerControl1.Panel2.Text = TS.Translate("Panel2");
			this.splitContainerControl1.Size = new System.Drawing.Size(751, 481);
			this.splitContainerControl1.SplitterPosition = 58;
			this.splitContainerControl1.TabIndex = 2;
			this.splitContainerControl1.Text = TS.Translate("splitContainerControl1");
			// 
			// m_layoutForm
			// 
			this.m_layoutForm.Controls.Add(this.m_cmbEntityType);
			this.m_layoutForm.Controls.Add(this.m_gridControl);
			this.m_layoutForm.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_layoutForm.Location = new System.Drawing.Point(0, 0);
			this.m_layoutForm.Name = "m_layoutForm";
			this.m_layoutForm.Root = this.Root;
			this.m_layoutForm.Size = new System.Drawing.Size(751, 413);
			this.m_layoutForm.TabIndex = 1;
			this.m_layoutForm.Text = TS.Translate("layoutControl1");
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutGrid,
            this.m_layoutEntityType});
			this.Root.Name = "Root";
			this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
			this.Root.Size = new System.Drawing.Size(751, 413);
			this.Root.TextVisible = false;
			// 
			// m_layoutGrid
			// 
			this.m_layoutGrid.Control = this.m_gridControl;
			this.m_layoutGrid.Location = new System.Drawing.Point(0, 24);
			this.m_layoutGrid.Name = "m_layoutGrid";
			this.m_layoutGrid.Size = new System.Drawing.Size(749, 387);
			this.m_layoutGrid.TextSize = new System.Drawing.Size(0, 0);
			this.m_layoutGrid.TextVisible = false;
			// 
			// m_cmbEntityType
			// 
			this.m_cmbEntityType.Location = new System.Drawing.Point(74, 3);
			this.m_cmbEntityType.Name = "m_cmbEntityType";
			this.m_cmbEntityType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_cmbEntityType.Size = new System.Drawing.Size(674, 20);
			this.m_cmbEntityType.StyleController = this.m_layoutForm;
			this.m_cmbEntityType.TabIndex = 4;
			this.m_cmbEntityType.SelectedIndexChanged += new System.EventHandler(this.m_cmbEntityType_SelectedIndexChanged);
			// 
			// m_layoutEntityType
			// 
			this.m_layoutEntityType.Control = this.m_cmbEntityType;
			this.m_layoutEntityType.Location = new System.Drawing.Point(0, 0);
			this.m_layoutEntityType.Name = "m_layoutEntityType";
			this.m_layoutEntityType.Size = new System.Drawing.Size(749, 24);
			this.m_layoutEntityType.Text = TS.Translate("Entity Type:");
			this.m_layoutEntityType.TextSize = new System.Drawing.Size(59, 13);
			// 
			// frmDisplayEntityDataTables
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(751, 481);
			this.Controls.Add(this.splitContainerControl1);
			this.IconOptions.ShowIcon = false;
			this.Name = "frmDisplayEntityDataTables";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDataTable)).EndInit();
			this.xtraScrollableControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
			this.splitContainerControl1.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
			this.splitContainerControl1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_layoutForm)).EndInit();
			this.m_layoutForm.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_layoutGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_cmbEntityType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_layoutEntityType)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Pairs a bindable source with notes text; both are set once by a constructor. The two
		/// constructors accept a DataTable or an IList, stored as object so the grid can bind
		/// either.
		/// </summary>
		public class EntityTableSource
		{
			private object m_dataSource;
			private string m_notes;


			public EntityTableSource(DataTable dataTable, string notes)
			{
				DataSource = dataTable;
				Notes = notes;
			}

			public EntityTableSource(IList list, string notes)
			{
				DataSource = list;
				Notes = notes;
			}

			public object DataSource {
				get {
					return m_dataSource;
				}
				private set {
					m_dataSource = value;
				}
			}

			public string Notes {
				get {
					return m_notes;
				}
				private set {
					m_notes = value;
				}
			}
		}
	}
}
