using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
namespace App.Schematics
{
    /// <summary>
    /// A control used to define the filter expression for a FilteredDataReport
    /// </summary>
    public partial class FilteredReportEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor, IHighlightable
    {
        /// <summary>
        /// The report this UI is exposing
        /// </summary>
        FilteredDataReport m_report;

        /// <summary>
        /// True only while DataSourceChanged pushes the report's type into the combo, so that
        /// change is not treated as a user edit.
        /// </summary>
        bool m_bIsSettingType;

        /// <summary>
        /// Constructor
        /// </summary>
        public FilteredReportEditor()
        {
            InitializeComponent();

            // At design time there are no entity types to list, so runtime setup is skipped.
            if (!EntityInfo.HasRegistry)
                return;

            // If we have entity types we can use for this report then fill the box with them
            ActionHelpers.PopulateEntityItems(m_cboEntityType.Properties, ModifyItemEnum.ClassRestricted, new List<Type>(), true);
            // Gives the editor an empty expression until a report is supplied.
            m_editFilter.DataSource = new AggregateExpression();
        }

        /// <summary>
        /// If the datasource passed is a report with a filter expression then we use that to populate the filter
        /// </summary>
        public object DataSource
        {
            get
            {
                return m_report;
            }
            set
            {
                m_report = value as FilteredDataReport;
                DataSourceChanged();
            }
        }

        /// <summary>
        /// If the datasource passed is a report with a filter expression then we use that to populate the filter
        /// </summary>
        void DataSourceChanged()
        {
            // Reports without a filter expression are not loaded, and the editor is given an empty
            // expression instead.
            if (m_report != null && m_report.FilterExpression != null)
            {
                m_bIsSettingType = true;
                // The flag stops EditValueChanging from prompting for this programmatic load.
                // EditValueChanged still fires, but it finds the report's type unchanged with an
                // expression present and returns, so the loaded filters survive.
                m_cboEntityType.EditValue = m_editFilter.TargetType = m_report.TargetType;
                m_bIsSettingType = false;
                m_editFilter.DataSource = m_report.FilterExpression;

                m_propertyGrid.SelectedObject = m_report;
            }
            else if (m_report != null)
            {
                m_editFilter.DataSource = new AggregateExpression();
                m_propertyGrid.SelectedObject = m_report;
            }
        }

        /// <summary>
        /// Check for a change of type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_cboEntityType_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // Changing types means that any filters we have created are based on the prior type.  We want to clear them if the 
            // user is changing types.  They have to re-add any filters they want for the new entity type.
            if (!m_bIsSettingType)
            {
                // No warning when there was no previous type or the current filter is not valid,
                // since then there is nothing worth keeping.
                if (e.OldValue != null && e.NewValue != e.OldValue && m_editFilter.IsValid())
                {
                    if (MessageBox.Show(TS.Translate("Changing types will clear the current filters."), TS.Translate("Change Type"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        // Cancelling keeps the old value, so EditValueChanged does not run and the
                        // existing filters stay on the report.
                        e.Cancel = true; return;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the the user indicated the control type.  Need to make sure we populate this.m_editFilter with a new AggregateEXpression and the entity type to compare against
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_cboEntityType_EditValueChanged(object sender, EventArgs e)
        {
            // DBNull means the combo was cleared, so there is nothing to reset.
            if (m_report == null || m_cboEntityType.EditValue is DBNull)
                return;

            Type existingType = m_report.TargetType;
            Type newType = (Type)m_cboEntityType.EditValue;

            // Don't need to do anything if we have already chosen this type and it retains an expression
            if (existingType == newType && m_report.FilterExpression != null)
            {
                return;
            }

            // The report takes the new type before its filter is replaced, so the two stay
            // consistent.
            m_report.TargetType = newType;

            this.m_grpFilter.Text = TS.TranslateFS("{0} Filter", EntityInfo.Registry.GetTypeInfo(newType).DisplayName);
            ResetTypeControl(newType);
        }

        /// <summary>
        /// Create aggregate expression
        /// </summary>
        /// <param name="entityType">Parent type</param>
        private void ResetTypeControl(Type entityType)
        {
            // The new filter is an empty And group, which the editor shows as having no
            // conditions.
            AggregateExpression exp = new AggregateExpression();
            exp.SubExpressions = new List<FilterExpression>();
            exp.OperatorType = GroupOperator.And;
            m_report.FilterExpression = exp;

            // TargetType is set before DataSource so the editor binds the expression against the
            // new type.
            this.m_editFilter.TargetType = entityType;
            this.m_editFilter.DataSource = m_report.FilterExpression;

        }

        /// <summary>
        /// Applies the filter being edited to the report
        /// </summary>
        public void RefreshNested()
        {
            if (m_report == null)
                return;

            try
            {
                // Failures from reading the edited filter are rethrown with a user-facing message,
                // and the original stays as the inner exception.
                m_report.FilterExpression = m_editFilter.DataSource;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(
                    TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", 
                    ex.Message),
                    ex);
            }
        }

        /// <summary>
        /// These return fixed success results, with no checks of their own.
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
