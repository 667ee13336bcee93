/*
 * Shows a combo box of alert source types, with an editor for the chosen type filling the space
 * below it, and binds both to an AlertDefinition's AlertSource. Assigning DataSource stores the
 * alert, raises configs older than version 2 to version 2, and sets the combo to the config's
 * type. A combo change then builds the matching AlertSourceView, replaces and disposes the
 * previous one, and creates a new config only when the type differs. CommitViewData copies the
 * child view's DataSource back onto the alert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Selection;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class AlertSourceEditor : XtraUserControl, IDataSourceEditor
    {
        private AlertSourceView m_editor;
        private IXLAVO.Integriti.DbObjects.Alert.AlertDefinition m_alert;

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public AlertSourceEditor()
        {
            InitializeComponent();
            FillAlertSourceTypeComboboxValues();
        }
        
        private void FillAlertSourceTypeComboboxValues()
        {
            // Each enum value is added once, with its description as the display text and the enum
            // value itself as EditValue.
            foreach (AlertSourceConfig.AlertSourceType i in Enum.GetValues(typeof(AlertSourceConfig.AlertSourceType)))
            {
                m_cboAlertSoruce.Properties.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(i), i));
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            set
            {
                // A value that is not an AlertDefinition becomes null, which RefreshEditor handles
                // by clearing the combo.
                m_alert = value as AlertDefinition;
                RefreshEditor();
            }
            get
            {
                return m_alert;
            }
        }

        private void RefreshEditor()
        {
            // Clearing EditValue fires the change handler when the value changes, and that handler
            // removes the current child editor.
            if (m_alert?.AlertSource == null)
            {
                m_cboAlertSoruce.EditValue = null;
                return;
            }
            // This runs before the combo is set, so the child editor receives the upgraded config.
            UpConvertOldAlertSource(m_alert.AlertSource);
            // Setting a new type fires m_cboAlertSoruce_EditValueChanged, which builds the child
            // editor for it, and the next line binds the source to that editor.
            m_cboAlertSoruce.EditValue = m_alert.AlertSource.SourceType as System.Enum;
            m_editor.DataSource = m_alert.AlertSource;
        }

        private void UpConvertOldAlertSource(AlertSourceConfig newConfig)
        {
            // For example, a config with Version 1 becomes Version 2, and one with Version 2 or
            // higher is left as it is.
            if (newConfig.Version < 2)
            {
                ConvertLatch(newConfig);
            }
        }

        private static void ConvertLatch(AlertSourceConfig newConfig)
        {
            newConfig.Version = 2;

        }

        private void m_cboAlertSoruce_EditValueChanged(object sender, EventArgs e)
        {
            // A cleared combo drops the alert's source and removes the editor, and the type check
            // below then returns because null is not an AlertSourceType.
            if(m_cboAlertSoruce.EditValue == null)
            {
                if (m_alert != null) m_alert.AlertSource = null;
                SetEditorControl(null);
            }

            if (!(m_cboAlertSoruce.EditValue is AlertSourceConfig.AlertSourceType)) return;
            var sourceType=(AlertSourceConfig.AlertSourceType) m_cboAlertSoruce.EditValue;
            // With no bound alert, no editor is built and the area below the combo stays as it
            // was.
            if (m_alert == null) return;
            var newEditor = CreateAlertSourceEditor(sourceType);
            // Picking the current type again keeps the existing config and its settings, while
            // switching type replaces them with a new instance.
            if (m_alert?.AlertSource==null || m_alert.AlertSource.SourceType != sourceType)
            {
                // A rule is bound here; the handler returns earlier when none is.
                m_alert.AlertSource = AlertSourceConfig.CreateInstance(sourceType);
            }
            
            SetEditorControl(newEditor);
            m_editor.DataSource = m_alert.AlertSource;
        }

        private void SetEditorControl(AlertSourceView newEditor)
        {
            SuspendLayout();
            try
            {
                // The old view is removed and disposed before the new one is added, so only one
                // child editor sits below the panel at a time.
                if (m_editor != null)
                {
                    Controls.Remove(m_editor);
                    m_editor.Dispose();
                    m_editor = null;
                }

                if (newEditor!=null)
                {
                    m_editor = newEditor;
                    m_editor.Dock = DockStyle.Fill;
                    Controls.Add(m_editor);
                    // The Fill-docked view is brought to the front so that it takes only the space
                    // left below the Top-docked panel.
                    m_editor.BringToFront();
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Each call creates a new view, and SetEditorControl disposes that view once it is
        /// replaced.
        /// </summary>
        private AlertSourceView CreateAlertSourceEditor(AlertSourceConfig.AlertSourceType sourceType)
        {
            switch (sourceType)
            {
                case AlertSourceConfig.AlertSourceType.IntruderEvents:
                    return new IntruderAlertSourceEditor();
                case AlertSourceConfig.AlertSourceType.ReviewFilter:
                    return new ReviewFilterAlertSourceEditor();
                case AlertSourceConfig.AlertSourceType.ModuleOffline:
                    return new HardwareOfflineAlertSourceEditor();
                case AlertSourceConfig.AlertSourceType.CustomItemChanged:
                    return new CustomItemChangedAlertSourceEditor();
                case AlertSourceConfig.AlertSourceType.Integration:
                    return new IntegrationAlertSourceEditor();
            }
            return null;
        }

        internal void CommitViewData()
        {
            // When there is no child editor, the alert's current source is kept.
            if(m_editor==null) return;
            m_alert.AlertSource = m_editor.DataSource as IXLAVO.Integriti.DbObjects.Alert.AlertSourceConfig;
        }
    }
}
