#pragma warning disable 0618
using System;

namespace IXLAVO.Integration.Util.EditControls
{
    [Obsolete("Implement IUseDefaultConfigurationEditor instead", true)]
    public class ctlEditRecorderData : ctlEditIntegratedDeviceData
    {
        public ctlEditRecorderData()
            : base()
        {
        }
    }
}
#pragma warning restore 0618
