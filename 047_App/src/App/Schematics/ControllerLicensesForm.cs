using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>The licences of one controller, as the server reads them (navigation tree).</summary>
    public class ControllerLicensesForm : XtraForm
    {
        public ControllerLicensesForm(Controller controller)
        {
            Text = TS.TranslateFS("{0} Licenses", controller?.Name);
            StartPosition = FormStartPosition.CenterParent;
            var grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
            Controls.Add(grid);
            if (controller != null)
                grid.SelectedObject = ClientContext.ClientSession.Services.LicensingServices.GetControllerLicenses(controller.ID);
        }
    }
}
