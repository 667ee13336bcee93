using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>The licences of the controller chosen in the list, as the server reads them.</summary>
    public class ControllerLicensesControl : XtraUserControl
    {
        readonly ComboBoxEdit m_cboController = new ComboBoxEdit { Dock = DockStyle.Top };
        readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public ControllerLicensesControl()
        {
            Controls.Add(m_grid);
            Controls.Add(m_cboController);
            m_cboController.SelectedIndexChanged += (s, e) =>
            {
                if (m_cboController.SelectedItem is ControllerBase controller)
                    m_grid.SelectedObject = ClientContext.ClientSession.Services.LicensingServices.GetControllerLicenses(controller.ID);
            };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode || ClientContext.ClientSession == null)
                return;
            m_cboController.Properties.Items.Clear();
            m_cboController.Properties.Items.AddRange(ClientContext.ClientSession.DataServices.ListAll<ControllerBase>().OrderBy(c => c.Name).ToArray());
        }
    }
}
