/*
 * Edits a permissions report through two filter tabs and an options grid. Assigning DataSource
 * casts the value to a report and calls LoadReport, which reorders the tabs and sets up the user
 * filter for the report type, then binds both filter controls and the property grid to that
 * report. Edits made in the filter controls reach the report only when RefreshNested copies them
 * back through SaveFilters. The constructor sets the entity filter's target type once, while the
 * user filter's target type is reset on each load.
 */
using System;
using System.Collections.Generic;
using IXLAVO.UI;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
	public class PermissionsReportEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor, IHighlightable
	{
		private IXLAVO.Integriti.DbObjects.Reports.PermissionsReport m_report;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraTab.XtraTabControl m_tabControl;
		private DevExpress.XtraTab.XtraTabPage m_tabUserFilter;
		private DevExpress.XtraTab.XtraTabPage m_tabEntities;
		private SmartFilterControl m_editUserFilter;
		private SmartFilterControl m_editEntityFilter;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private SearchablePropertyGrid ctlIntegritiSearchablePropertyGrid1;

		public PermissionsReportEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            m_editEntityFilter.TargetType = typeof(IXLAVO.Integriti.DbObjects.Entity);
        }

		
		public object DataSource
		{
			get { return m_report; }
			set 
            {
                // A value that is not a PermissionsReport becomes null, so LoadReport returns
                // early and the controls keep whatever they showed before.
                m_report = value as PermissionsReport;
                LoadReport();
            }
		}

        private void LoadReport()
        {
            if (m_report == null)
                return;

            // Report types not listed here keep the current tab order but are still bound below.
            switch (m_report.Type)
            {
                case ReportTypes.UserPermissions:
                    // Moving a page to index 0 makes it the first tab for this report type.
                    m_tabControl.TabPages.Move(0, m_tabUserFilter);
                    m_editUserFilter.TargetType = typeof(User);
                    m_tabUserFilter.Text = DBObjectTypeInfo.Get(typeof(User)).PluralDisplayName;
                    break;
                case ReportTypes.EntityPermissions:
                    m_tabControl.TabPages.Move(0, m_tabEntities);
                    var userTypeInfo = EntityInfo.Registry.GetTypeInfo(typeof(User));
                    var permGrpInfo = EntityInfo.Registry.GetTypeInfo(typeof (PermissionGroup));
                    // For entity reports, the user filter offers two preset categories, users and
                    // permission groups. Its target is the common GlobalEntity type, so both kinds
                    // can be picked.
                    m_editUserFilter.PresetFilters = new List<FindEntityForm.EntityCategory> {
                        new FindEntityForm.EntityCategory(userTypeInfo.PluralName, userTypeInfo.ImageIndex, typeof(User), null, null),
                        new FindEntityForm.EntityCategory(permGrpInfo.PluralName, permGrpInfo.ImageIndex, typeof(PermissionGroup), null, null),
                    };
                    m_editUserFilter.TargetType = typeof(GlobalEntity);
                    // The tab title joins the two plural names with a slash.
                    m_tabUserFilter.Text = userTypeInfo.PluralName + "/" + permGrpInfo.PluralName;
                    break;
                case ReportTypes.PermissionGroupPermissions:
                    m_tabControl.TabPages.Move(0, m_tabUserFilter);
                    m_editUserFilter.TargetType = typeof(PermissionGroup);
                    m_tabUserFilter.Text = DBObjectTypeInfo.Get(typeof(PermissionGroup)).PluralDisplayName;
                    break;
            }

			// Target types and presets are set above, before the filters receive their data.
			m_editUserFilter.DataSource = m_report.UserFilter;
			m_editEntityFilter.DataSource = m_report.EntityFilter;
			ctlIntegritiSearchablePropertyGrid1.SelectedObject = m_report;
        }

		private void SaveFilters()
		{
			// Filter contents are copied back onto the report; in this code that happens only
			// through RefreshNested.
			m_report.UserFilter = m_editUserFilter.DataSource;
			m_report.EntityFilter = m_editEntityFilter.DataSource;
		}

		public void RefreshNested()
		{
			// With no report loaded there is nowhere to save, so nothing happens.
			if (m_report == null)
				return;
			try
			{
				SaveFilters();
			}
			catch (Exception ex)
			{
				// The original exception is kept as the inner exception, and its message is shown
				// in the translated text.
				throw new ApplicationException(IXLAVO.Util.TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", ex.Message), ex);
			}
		}

		public ValidationOutcome GetLayoutOptions()
		{
			return ValidationOutcome.Clean;
		}

		public SaveResult GetMarginOptions()
		{
			return SaveResult.Completed;
		}

		public SaveResult GetPaddingOptions()
		{
			return SaveResult.Completed;
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.m_tabUserFilter = new DevExpress.XtraTab.XtraTabPage();
			this.m_editUserFilter = new SmartFilterControl();
			this.m_tabEntities = new DevExpress.XtraTab.XtraTabPage();
			this.m_editEntityFilter = new SmartFilterControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.ctlIntegritiSearchablePropertyGrid1 = new SearchablePropertyGrid();
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
			this.m_tabControl.SuspendLayout();
			this.m_tabUserFilter.SuspendLayout();
			this.m_tabEntities.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tabControl
			// 
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.Location = new System.Drawing.Point(0, 0);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedTabPage = this.m_tabUserFilter;
			this.m_tabControl.Size = new System.Drawing.Size(534, 408);
			this.m_tabControl.TabIndex = 0;
			this.m_tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
																						this.m_tabUserFilter,
																						this.m_tabEntities,
																						this.xtraTabPage1});
			// 
			// m_tabUserFilter
			// 
			this.m_tabUserFilter.Controls.Add(this.m_editUserFilter);
			this.m_tabUserFilter.Name = "UserFilter";
			this.m_tabUserFilter.Size = new System.Drawing.Size(532, 383);
			this.m_tabUserFilter.Text = IXLAVO.Util.TS.Translate("User Filter");
			// 
			// m_editUserFilter
			// 
			this.m_editUserFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_editUserFilter.Location = new System.Drawing.Point(0, 0);
			this.m_editUserFilter.Name = "m_editUserFilter";
			this.m_editUserFilter.Size = new System.Drawing.Size(532, 383);
			this.m_editUserFilter.TabIndex = 1;
			// 
			// m_tabEntities
			// 
			this.m_tabEntities.Controls.Add(this.m_editEntityFilter);
			this.m_tabEntities.Name = "Entities";
			this.m_tabEntities.Size = new System.Drawing.Size(532, 383);
			this.m_tabEntities.Text = IXLAVO.Util.TS.Translate("Entities");
			// 
			// m_editEntityFilter
			// 
			this.m_editEntityFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_editEntityFilter.Location = new System.Drawing.Point(0, 0);
			this.m_editEntityFilter.Name = "m_editEntityFilter";
			this.m_editEntityFilter.Size = new System.Drawing.Size(532, 383);
			this.m_editEntityFilter.TabIndex = 1;
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.ctlIntegritiSearchablePropertyGrid1);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size(532, 383);
			this.xtraTabPage1.Text = IXLAVO.Util.TS.Translate("Options");
			// 
			// ctlIntegritiSearchablePropertyGrid1
			// 
			this.ctlIntegritiSearchablePropertyGrid1.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.NamesAndValues;
			this.ctlIntegritiSearchablePropertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlIntegritiSearchablePropertyGrid1.EditingValue = null;
			this.ctlIntegritiSearchablePropertyGrid1.EnableContextMenu = true;
			this.ctlIntegritiSearchablePropertyGrid1.HighLighting = null;
			this.ctlIntegritiSearchablePropertyGrid1.Location = new System.Drawing.Point(0, 0);
			this.ctlIntegritiSearchablePropertyGrid1.MultiSelectEditMode = false;
			this.ctlIntegritiSearchablePropertyGrid1.Name = "ctlIntegritiSearchablePropertyGrid1";
			this.ctlIntegritiSearchablePropertyGrid1.SelectedObject = null;
			this.ctlIntegritiSearchablePropertyGrid1.SelectedObjects = new object[0];
			this.ctlIntegritiSearchablePropertyGrid1.ShowRootCategories = true;
			this.ctlIntegritiSearchablePropertyGrid1.Size = new System.Drawing.Size(532, 383);
			this.ctlIntegritiSearchablePropertyGrid1.TabIndex = 0;
			// 
			// ctlEditPermissionsReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_tabControl);
			this.Name = "ctlEditPermissionsReport";
			this.Size = new System.Drawing.Size(534, 408);
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
			this.m_tabControl.ResumeLayout(false);
			this.m_tabUserFilter.ResumeLayout(false);
			this.m_tabEntities.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
