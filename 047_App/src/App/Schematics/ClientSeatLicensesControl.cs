using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Schematics
{
    /// <summary>The server's client seat status (seats licensed and in use).</summary>
    public class ClientSeatLicensesControl : XtraUserControl
    {
        readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public ClientSeatLicensesControl()
        {
            Controls.Add(m_grid);
        }

        public void LoadSeats()
        {
            m_grid.SelectedObject = ClientContext.ClientSession.Services.LicensingServices.GetCurrentClientSeatStatus();
        }
    }
}
