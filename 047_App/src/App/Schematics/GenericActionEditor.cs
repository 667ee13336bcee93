using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Scheduler.Actions;

namespace App.Schematics
{
    /// <summary>
    /// Editor of a task action with no editor of its own: the action's properties in a property
    /// grid. The action editors below that have no layout of their own are this editor.
    /// </summary>
    public class GenericActionEditor : XtraUserControl, ITaskActionEditor
    {
        private TaskAction m_action;
        private IXLAVO.UI.ctlIRSearchablePropertyGrid m_propertyGrid;

        public GenericActionEditor()
        {
            m_propertyGrid = new IXLAVO.UI.ctlIRSearchablePropertyGrid { Dock = DockStyle.Fill, Name = "m_propertyGrid" };
            Controls.Add(m_propertyGrid);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TaskAction DataSource
        {
            get { return m_action; }
            set
            {
                m_action = value;
                m_propertyGrid.SelectedObject = value;
            }
        }

        public bool ValidateInput()
        {
            m_propertyGrid.CloseEditor();
            return true;
        }
    }

    public class GenericActionEditor2 : GenericActionEditor { }

    public class ControllerActionEditor : GenericActionEditor { }

    public class DBBackupActionEditor : GenericActionEditor { }

    public class IntegratedInvokeCommandControl : GenericActionEditor { }

    public class ChangeSystemProgrammingActionEditor : GenericActionEditor { }

    /// <summary>
    /// Editor of a send-communication-message action; Sender is the service the message goes out
    /// through (the message's SenderToUse).
    /// </summary>
    public class SendCommunicationMessageControl : GenericActionEditor
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommunicationService Sender
        {
            get { return (DataSource as SendCommunicationMessageTaskAction)?.Message?.SenderToUse; }
            set
            {
                SendCommunicationMessageTaskAction action = DataSource as SendCommunicationMessageTaskAction;
                if (action == null)
                    return;
                if (action.Message != null)
                    action.Message.SenderToUse = value;
                else
                    action.SenderID = value?.ID ?? System.Guid.Empty;
            }
        }
    }
}
