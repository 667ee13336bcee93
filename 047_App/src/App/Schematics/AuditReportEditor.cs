/*
 * Edits an AuditReport in two tabs: a filter editor built over AuditRecord on the Filter tab, and
 * a property grid showing the report on the Options tab. Setting DataSource copies the report's
 * filter into the editor and selects the report in the grid. RefreshNested copies the editor's
 * expression back into the report. Until a report is assigned, the editor holds the empty AND
 * group made in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTabbedMdi;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.UI;
using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;

namespace App.Schematics
{
    public class AuditReportEditor : XtraUserControl, IDataSourceEditor, IHighlightable
    {
        /// <summary>
        /// The setter's as-cast leaves this null when it is given null or any object that isn't an
        /// AuditReport.
        /// </summary>
        private AuditReport m_report;

        private IContainer components;
        private GroupControl grpFilter;
        private FilterEditorControl m_editAuditFilter;
        private XtraTabControl m_tabControl;
        private XtraTabPage m_tabFilter;
        private XtraTabPage m_tabOptions;
        private XtraTabbedMdiManager m_tabbedMdiManager;
        private SearchablePropertyGrid m_propertyGrid;


        public AuditReportEditor()
        {
            InitializeComponent();

            // Starts as an empty AND group with an initialized SubExpressions list, so the editor
            // has a root to add conditions to.
            AggregateExpression e = new AggregateExpression();
            e.SubExpressions = new System.Collections.Generic.List<FilterExpression>();
            e.OperatorType = GroupOperator.And;

            // The target type is set only here, so every filter edited by this control is over
            // AuditRecord.
            m_editAuditFilter.TargetType = typeof(AuditRecord);
            m_editAuditFilter.DataSource = e;
        }

        public object DataSource
        {
            get { return m_report; }
            set
            {
                m_report = value as AuditReport;
                SetSelectedControlsData();
            }
        }

        private void SetSelectedControlsData()
        {
            // With no report nothing is loaded: the editor keeps its previous filter and the grid
            // keeps its previous object. A report with no AuditFilter starts from an empty AND group.
            if (m_report == null)
                return;
            if (m_report.AuditFilter == null)
            {
                AggregateExpression e = new AggregateExpression();
                e.SubExpressions = new System.Collections.Generic.List<FilterExpression>();
                e.OperatorType = GroupOperator.And;
                m_editAuditFilter.DataSource = e;
            }
            else
                m_editAuditFilter.DataSource = m_report.AuditFilter;
            m_propertyGrid.SelectedObject = m_report;
        }

        private void SetControlsToData()
        {
            // Called only from RefreshNested, which has already checked that m_report is not null.
            m_report.AuditFilter = m_editAuditFilter.DataSource;
        }

        /// <summary>
        /// Any exception from copying is rethrown as an ApplicationException with a translated
        /// message that includes the inner message and keeps the original exception.
        /// </summary>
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

        /// <summary>
        /// These three return fixed results whatever the editor's state.
        /// </summary>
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The filter editor fills a group box on the Filter tab, and the property grid fills the
        /// Options tab.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            grpFilter = new GroupControl();
            m_editAuditFilter = new FilterEditorControl();
            m_tabControl = new XtraTabControl();
            m_tabFilter = new XtraTabPage();
            m_tabOptions = new XtraTabPage();
            m_propertyGrid = new SearchablePropertyGrid();
            m_tabbedMdiManager = new XtraTabbedMdiManager(components);
            ((ISupportInitialize)grpFilter).BeginInit();
            grpFilter.SuspendLayout();
            ((ISupportInitialize)m_tabControl).BeginInit();
            m_tabControl.SuspendLayout();
            m_tabFilter.SuspendLayout();
            m_tabOptions.SuspendLayout();
            ((ISupportInitialize)m_tabbedMdiManager).BeginInit();
            SuspendLayout();
            // 
            // grpFilter
            // 
            grpFilter.Controls.Add(m_editAuditFilter);
            grpFilter.Dock = DockStyle.Fill;
            grpFilter.Location = new Point(0, 0);
            grpFilter.Name = "grpFilter";
            grpFilter.Size = new Size(541, 420);
            grpFilter.TabIndex = 3;
            grpFilter.Text = TS.Translate("Filter");
            // 
            // m_editAuditFilter
            // 
            m_editAuditFilter.AutoScroll = true;
            m_editAuditFilter.Dock = DockStyle.Fill;
            m_editAuditFilter.Location = new Point(2, 23);
            m_editAuditFilter.Margin = new Padding(2, 2, 2, 2);
            m_editAuditFilter.Name = "m_editAuditFilter";
            m_editAuditFilter.AskAtRuntime = false;
            m_editAuditFilter.Size = new Size(537, 395);
            m_editAuditFilter.TabIndex = 0;
            // 
            // m_tabControl
            // 
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.Location = new Point(0, 0);
            m_tabControl.Name = "m_tabControl";
            m_tabControl.SelectedTabPage = m_tabFilter;
            m_tabControl.Size = new Size(543, 445);
            m_tabControl.TabIndex = 1;
            m_tabControl.TabPages.AddRange(new XtraTabPage[] { m_tabFilter, m_tabOptions });
            // 
            // m_tabFilter
            // 
            m_tabFilter.Controls.Add(grpFilter);
            m_tabFilter.Name = "m_tabFilter";
            m_tabFilter.Size = new Size(541, 420);
            m_tabFilter.Text = TS.Translate("Filter");
            // 
            // m_tabOptions
            // 
            m_tabOptions.Controls.Add(m_propertyGrid);
            m_tabOptions.Name = "m_tabOptions";
            m_tabOptions.Size = new Size(541, 420);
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
            m_propertyGrid.Size = new Size(541, 420);
            m_propertyGrid.TabIndex = 0;
            // 
            // m_tabbedMdiManager
            // 
            m_tabbedMdiManager.MdiParent = null;
            // 
            // AuditReportEditor
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_tabControl);
            Name = "ctlEditAuditReport";
            Size = new Size(543, 445);
            ((ISupportInitialize)grpFilter).EndInit();
            grpFilter.ResumeLayout(false);
            ((ISupportInitialize)m_tabControl).EndInit();
            m_tabControl.ResumeLayout(false);
            m_tabFilter.ResumeLayout(false);
            m_tabOptions.ResumeLayout(false);
            ((ISupportInitialize)m_tabbedMdiManager).EndInit();
            ResumeLayout(false);
        }
    }
}
