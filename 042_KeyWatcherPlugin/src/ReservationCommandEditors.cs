using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace KeyWatcherPlugin
{
    /// <summary>
    /// The editor of the create-reservation command (command 1), written from its caller: its
    /// layout is not in the source, so the command data is edited in a property grid.
    /// </summary>
    public class ctlCreateKeyReservation : UserControl, ICommandEditor
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public ctlCreateKeyReservation()
        {
            Controls.Add(m_grid);
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_grid.SelectedObject; }
            set { m_grid.SelectedObject = value; }
        }

        public void InitializeControl(DeviceInfo context)
        {
        }
    }

    /// <summary>
    /// The editor of the cancel-reservations command (command 2), as the create command's.
    /// </summary>
    public class ctlCancelKeyReservations : ctlCreateKeyReservation
    {
    }
}
