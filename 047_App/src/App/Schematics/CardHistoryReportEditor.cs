/*
 * Edits a CardHistoryReport in a two-tab DevExpress control: a filter editor for cards and a
 * searchable property grid for the report's other settings. Setting DataSource loads the report
 * into both controls. RefreshNested copies the filter back and reports any failure as a translated
 * error. The IHighlightable members return fixed success values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.UI;
using IXLAVO.Util;
namespace App.Schematics
{
    /// <summary>
    /// Editor for CardHistoryReport
    /// </summary>
    public class CardHistoryReportEditor : XtraUserControl, IDataSourceEditor, IHighlightable
    {
        /// <summary>
        /// Null when DataSource is given anything but a CardHistoryReport, because of the "as"
        /// cast; SetValues and RefreshNested then do nothing.
        /// </summary>
        private CardHistoryReport m_cardHistory;
        private IContainer components;
        private XtraTabControl m_tabControl;
        private XtraTabPage m_tabCardFilter;
        private SmartFilterControl m_editCardFilter;
        private XtraTabPage m_tabOptions;
        private SearchablePropertyGrid m_propertyGrid;

        /// <summary>Designer Constructor</summary>
        public CardHistoryReportEditor() : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the filter control is only created there.
            m_editCardFilter.TargetType = typeof(IXLAVO.Integriti.DbObjects.Card);
        }

        /// <summary>Reports datasource to/from controls</summary>
        public object DataSource
        {
            get 
            {
                return m_cardHistory;       
            }
            set
            {
                m_cardHistory = value as CardHistoryReport;
                SetValues();
            }
        }

        private void SetValues()
        {
            if (m_cardHistory == null)
                return;

            m_editCardFilter.DataSource = m_cardHistory.CardFilter;
            // The grid edits the report object directly, so only the card filter needs copying
            // back in GetValues.
            m_propertyGrid.SelectedObject = m_cardHistory;
        }

        private void GetValues()
        {
            // Has no null check of its own; RefreshNested guards it before calling.
            m_cardHistory.CardFilter = m_editCardFilter.DataSource;
        }

        /// <summary>
        /// Saves controls into local object
        /// </summary>
        public void RefreshNested()
        { 
            if (m_cardHistory == null)
                return;
            
            try
            {
                GetValues();
            }   
            catch (Exception ex)
            {
                // Keeps the original exception as the inner exception and puts its message into
                // the user-facing text.
                throw new System.ApplicationException(TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", ex.Message), ex);
            }
        }

        #region IHighlightable Members

        /// <summary>
        /// Returns the same outcome whatever the report contains.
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
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_tabControl = new XtraTabControl();
            m_tabCardFilter = new XtraTabPage();
            m_editCardFilter = new SmartFilterControl();
            m_tabOptions = new XtraTabPage();
            m_propertyGrid = new SearchablePropertyGrid();
            ((ISupportInitialize)m_tabControl).BeginInit();
            m_tabControl.SuspendLayout();
            m_tabCardFilter.SuspendLayout();
            m_tabOptions.SuspendLayout();
            SuspendLayout();
            // 
            // m_tabControl
            // 
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.Location = new Point(0, 0);
            m_tabControl.Name = "m_tabControl";
            m_tabControl.SelectedTabPage = m_tabCardFilter;
            m_tabControl.Size = new Size(537, 448);
            m_tabControl.TabIndex = 0;
            m_tabControl.TabPages.AddRange(new XtraTabPage[] { m_tabCardFilter, m_tabOptions });
            // 
            // m_tabCardFilter
            // 
            m_tabCardFilter.Controls.Add(m_editCardFilter);
            m_tabCardFilter.Name = "m_tabCardFilter";
            m_tabCardFilter.Size = new Size(535, 423);
            m_tabCardFilter.Text = TS.Translate("Cards");
            // 
            // m_editCardFilter
            // 
            m_editCardFilter.Dock = DockStyle.Fill;
            m_editCardFilter.Location = new Point(0, 0);
            m_editCardFilter.Name = "m_editCardFilter";
            m_editCardFilter.Size = new Size(535, 423);
            m_editCardFilter.TabIndex = 2;
            // 
            // m_tabOptions
            // 
            m_tabOptions.Controls.Add(m_propertyGrid);
            m_tabOptions.Name = "m_tabOptions";
            m_tabOptions.Size = new Size(535, 423);
            m_tabOptions.Text = TS.Translate("Options");
            // 
            // m_propertyGrid
            // 
            m_propertyGrid.DisplayMode = default(ctlIRSearchablePropertyGrid.PropertyGridDisplayMode);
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
            m_propertyGrid.Size = new Size(535, 423);
            m_propertyGrid.TabIndex = 0;
            // 
            // CardHistoryReportEditor
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_tabControl);
            Name = "ctlEditCardHistoryReport";
            Size = new Size(537, 448);
            ((ISupportInitialize)m_tabControl).EndInit();
            m_tabControl.ResumeLayout(false);
            m_tabCardFilter.ResumeLayout(false);
            m_tabOptions.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
