/*
 * Empty class whose every use fails compilation, pointing callers to
 * IUseDefaultConfigurationEditor.
 */
using System;
using System.Security;
using System.Windows.Forms;

namespace IXLAVO.Integration.Util.EditControls
{
    [Obsolete("Implement IUseDefaultConfigurationEditor instead", true)]
    public class ctlEditIntegratedDeviceData
    {
    }
}
