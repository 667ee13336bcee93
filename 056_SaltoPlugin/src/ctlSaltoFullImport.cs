/*
 * Command editor control that shows only a read-only multiline text box; its DataSource passes
 * straight through to the binding source, and InitializeControl ignores the device context.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IntegritiIntegrationDemo;
using IXLAVO.Integration.Extensions;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin
{
    public partial class ctlSaltoFullImport : UserControl, ICommandEditor
    {
        public ctlSaltoFullImport()
        {
            InitializeComponent();
        }


        public void InitializeControl(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo context)
        {
        }


        [RefreshProperties(RefreshProperties.All)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Category("Data")]
        public object DataSource
        {
            // Reads and writes go straight to the binding source; the control keeps no copy of its
            // own.
            get { return IntegritiIntegrationConnectionBindingSource.DataSource; }

            set { IntegritiIntegrationConnectionBindingSource.DataSource = value; }
        }
    }
}
