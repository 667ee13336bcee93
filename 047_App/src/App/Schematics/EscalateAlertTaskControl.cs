/*
 * Edits an EscalateAlertTaskAction through the binding source that the designer ties to each
 * checkbox and editor. Setting DataSource loads the action's stored alert definition ID and group
 * IDs as objects through the client session's data services, and only then binds the action, so
 * the editors show the loaded objects. The checkbox handlers enable the priority and color
 * editors, which start disabled, while their box is checked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    public partial class EscalateAlertTaskControl : DevExpress.XtraEditors.XtraUserControl, ITaskActionEditor
    {
        #region Local Data

        private EscalateAlertTaskAction m_escalateAlertTaskAction = null;

        #endregion // Local Data

        #region Constructors

        public EscalateAlertTaskControl()
        {
            InitializeComponent();

            // Getting description from the enums
            ActionHelpers.PopulateEnumItems(m_cboPriorityLevel, typeof(AlertPriority));
        }

        #endregion

        #region ITaskActionEditor Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IXLAVO.Integriti.Scheduler.Actions.TaskAction DataSource
        {
            // DataSource must already hold a non-null action; the same instance the editors
            // changed is returned.
            get
            {
                m_escalateAlertTaskAction.AlertGroups = m_escalateAlertTaskAction.AlertGroups;
                return m_escalateAlertTaskAction;
            }
            set
            {
                // A null value passes the cast and leaves the binding source on its previous
                // action; any type other than EscalateAlertTaskAction throws InvalidCastException.
                m_escalateAlertTaskAction = (EscalateAlertTaskAction)value;
                OnDataSourceChanged();
            }
        }

        private void OnDataSourceChanged()
        {
            if (m_escalateAlertTaskAction == null)
                return;


            if (m_escalateAlertTaskAction.AlertDefinitionID != null)
                m_escalateAlertTaskAction.AlertDefinition = ClientContext.ClientSession.DataServices.GetObjectById<AlertDefinition>(m_escalateAlertTaskAction.AlertDefinitionID.ID);

            // With no group IDs, AlertGroups keeps whatever the action already holds.
            if (m_escalateAlertTaskAction.GroupIDs.Count > 0)
            {
                m_escalateAlertTaskAction.AlertGroups = ClientContext.ClientSession.DataServices.CreateQuery<AlertGroup>()
                    .Where(Filter.AnyOf("ID", m_escalateAlertTaskAction.GroupIDs)).List();
            }

            m_bsEscalateAlertTaskAction.DataSource = m_escalateAlertTaskAction;
        }

        /// <summary>
        /// Accepts every input; no field is checked.
        /// </summary>
        public bool ValidateInput()
        {
            return true;
        }

        #endregion

        #region Events

        void m_chkChangeColor_CheckedChanged(object sender, EventArgs e)
        {
            m_editBackColor.Enabled = m_chkChangeColor.Checked;
            m_editForeColor.Enabled = m_chkChangeColor.Checked;
        }

        void m_chkChangePriority_CheckedChanged(object sender, EventArgs e)
        {
            m_cboPriorityLevel.Enabled = m_chkChangePriority.Checked;
        }

        #endregion // Events
    }
}
