/*
 * Edits a ListContentsReport. A combo box picks one of four list types, a SmartFilterControl edits
 * a filter over the chosen type, and a property grid shows the report on the Options tab. Setting
 * DataSource loads the type, filter and report into these controls. m_loading is raised only while
 * the combo is set, so the change handler does not prompt during loading. RefreshNested writes the
 * combo's type and the filter back into the report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.ORM.Criteria;
using IXLAVO.UI;
using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
using IXLAVO.Util;

namespace App.Schematics
{
    public class ListContentsReportEditor : XtraUserControl, IDataSourceEditor, IHighlightable
    {
        private ListContentsReport m_report;
        /// <summary>
        /// Are we loading (updating) stuff - thus we should not respond to updates
        /// </summary>
        private bool m_loading;

        private IContainer components;
        private SmartFilterControl m_editListFilter;
        private XtraTabControl m_tabControl;
        private XtraTabPage m_tabListContents;
        private XtraTabPage m_tabOptions;
        private SearchablePropertyGrid m_propertyGrid;
        private PanelControl panelControl1;
        private LabelControl lblListType;
        private ImageComboBoxEdit m_cboListType;


        public ListContentsReportEditor()
        {
            InitializeComponent();

            // Each item shows a display name and stores the Type itself as its value;
            // SetControlsToData reads that value back with an as-cast.
            m_cboListType.Properties.Items.Add(new ImageComboBoxItem(GetTypeDisplayName(typeof(AreaList)), typeof(AreaList)));
            m_cboListType.Properties.Items.Add(new ImageComboBoxItem(GetTypeDisplayName(typeof(DoorList)), typeof(DoorList)));
            m_cboListType.Properties.Items.Add(new ImageComboBoxItem(GetTypeDisplayName(typeof(LiftCarList)), typeof(LiftCarList)));
            m_cboListType.Properties.Items.Add(new ImageComboBoxItem(GetTypeDisplayName(typeof(LiftFloorList)), typeof(LiftFloorList)));
        }

        public object DataSource
        {
            get { return m_report; }
            set
            {
                m_report = value as ListContentsReport;
                // A null or non-matching value leaves every control showing what it showed before.
                if (m_report != null)
                    SetSelectedControlsData();
            }
        }

        public string GetTypeDisplayName(Type type)
        {
            // Uses the attribute's DisplayName when it is present. Otherwise it uses the bare type
            // name; for example, AreaList with no attribute shows as "AreaList".
            var displayAs = AttributeHelper.GetFirstCustomAttribute<IXLAVO.Util.Translation.EntityDisplayNameAttribute>(type, false);
            if (displayAs != null)
            {
                return displayAs.DisplayName;
            }
            return type.Name;
        }

        private void SetControlsToData()
        {
            // If EditValue is not a Type, for example null when nothing is chosen, ListType is
            // stored as null.
            m_report.ListType = m_cboListType.EditValue as Type;
            m_report.ListFilter = m_editListFilter.DataSource;
        }

        private void SetSelectedControlsData()
        {
            m_loading = true;
            // The chained assignment gives the filter editor the same target type as the combo
            // box. The flag keeps the change handler from prompting while the combo is set from
            // the report.
            m_cboListType.EditValue = m_editListFilter.TargetType = m_report.ListType;
            m_loading = false;

            // The filter is assigned only after TargetType has been set to the report's list type.
            m_editListFilter.DataSource = m_report.ListFilter;
            m_propertyGrid.SelectedObject = m_report;
        }

        public void RefreshNested()
        {
            if (m_report == null)
                return;

            try
            {
                SetControlsToData();
            }
            catch (Exception ex)
            {
                throw new ApplicationException(TS.TranslateFS(
                                                   "There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}",
                                                   ex.Message), ex);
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

        private void m_cboListType_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // A prompt appears only when the user changes from one set type to a different type
            // while the filter has content. Any answer other than OK cancels the change, so the
            // combo keeps its old value.
            if (!m_loading &&
                e.NewValue != e.OldValue &&
                e.OldValue != null &&
                m_editListFilter.DataSource.HasValue() &&
                XtraMessageBox.Show(TS.Translate("Changing types will clear the current filters."), TS.Translate("Change Type"), MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                e.Cancel = true;
                return;
            }

            // Update the editListFilter before we set the report property.
            var newType = e.NewValue as Type;
            // If the new value is not a Type, such as null, the filter editor's target type stays
            // as it was.
            if (newType != null)
            {
                m_editListFilter.TargetType = newType;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list-type combo sits in a top-docked panel above the fill-docked filter editor, and
        /// its EditValueChanging event is wired to the confirmation handler.
        /// </summary>
        private void InitializeComponent()
        {
            m_editListFilter = new SmartFilterControl();
            m_tabControl = new XtraTabControl();
            m_tabListContents = new XtraTabPage();
            panelControl1 = new PanelControl();
            lblListType = new LabelControl();
            m_cboListType = new ImageComboBoxEdit();
            m_tabOptions = new XtraTabPage();
            m_propertyGrid = new SearchablePropertyGrid();
            ((ISupportInitialize)m_tabControl).BeginInit();
            m_tabControl.SuspendLayout();
            m_tabListContents.SuspendLayout();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)m_cboListType.Properties).BeginInit();
            m_tabOptions.SuspendLayout();
            SuspendLayout();
            // 
            // m_editListFilter
            // 
            m_editListFilter.Dock = DockStyle.Fill;
            m_editListFilter.Location = new Point(0, 30);
            m_editListFilter.Name = "m_editListFilter";
            m_editListFilter.Size = new Size(491, 314);
            m_editListFilter.TabIndex = 0;
            // 
            // m_tabControl
            // 
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.Location = new Point(0, 0);
            m_tabControl.Name = "m_tabControl";
            m_tabControl.SelectedTabPage = m_tabListContents;
            m_tabControl.Size = new Size(493, 369);
            m_tabControl.TabIndex = 3;
            m_tabControl.TabPages.AddRange(new XtraTabPage[] { m_tabListContents, m_tabOptions });
            // 
            // m_tabListContents
            // 
            m_tabListContents.Controls.Add(m_editListFilter);
            m_tabListContents.Controls.Add(panelControl1);
            m_tabListContents.Name = "m_tabListContents";
            m_tabListContents.Size = new Size(491, 344);
            m_tabListContents.Text = TS.Translate("List Contents");
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(lblListType);
            panelControl1.Controls.Add(m_cboListType);
            panelControl1.Dock = DockStyle.Top;
            panelControl1.Location = new Point(0, 0);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(491, 30);
            panelControl1.TabIndex = 6;
            // 
            // lblListType
            // 
            lblListType.Location = new Point(2, 8);
            lblListType.Name = "lblListType";
            lblListType.Size = new Size(47, 13);
            lblListType.TabIndex = 4;
            lblListType.Text = TS.Translate("List Type:");
            // 
            // m_cboListType
            // 
            m_cboListType.Location = new Point(55, 5);
            m_cboListType.Name = "cboListType";
            m_cboListType.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            m_cboListType.Size = new Size(300, 20);
            m_cboListType.TabIndex = 5;
            m_cboListType.EditValueChanging += m_cboListType_EditValueChanging;
            // 
            // m_tabOptions
            // 
            m_tabOptions.Controls.Add(m_propertyGrid);
            m_tabOptions.Name = "tabOptions";
            m_tabOptions.Size = new Size(491, 344);
            m_tabOptions.Text = TS.Translate("Options");
            // 
            // m_propertyGrid
            // 
            m_propertyGrid.DisplayMode = default(PropertyGridDisplayMode);
            m_propertyGrid.Dock = DockStyle.Fill;
            m_propertyGrid.EditingValue = null;
            m_propertyGrid.EnableContextMenu = true;
            m_propertyGrid.HighLighting = null;
            m_propertyGrid.Location = new Point(0, 0);
            m_propertyGrid.MultiSelectEditMode = false;
            m_propertyGrid.Name = "m_propertyGrid";
            m_propertyGrid.SelectedObject = null;
            m_propertyGrid.SelectedObjects = new object[0];
            m_propertyGrid.ShowRootCategories = true;
            m_propertyGrid.Size = new Size(491, 344);
            m_propertyGrid.TabIndex = 0;
            // 
            // ListContentsReportEditor
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_tabControl);
            Name = "ctlEditListContentsReport";
            Size = new Size(493, 369);
            ((ISupportInitialize)m_tabControl).EndInit();
            m_tabControl.ResumeLayout(false);
            m_tabListContents.ResumeLayout(false);
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            panelControl1.PerformLayout();
            ((ISupportInitialize)m_cboListType.Properties).EndInit();
            m_tabOptions.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
