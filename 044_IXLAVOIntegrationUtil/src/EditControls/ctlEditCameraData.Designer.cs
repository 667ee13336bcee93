#pragma warning disable 0618
using System;
using System.Windows.Forms;

namespace IXLAVO.Integration.Util.EditControls
{
    [Obsolete("Implement IUseDefaultConfigurationEditor instead", true)]
    public class ctlEditCameraData : ctlEditIntegratedDeviceData
    {
        public ctlEditCameraData()
            : base()
        {
        }
    }
}
#pragma warning restore 0618
