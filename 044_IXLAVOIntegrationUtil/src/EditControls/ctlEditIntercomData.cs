/*
 * Declares intercom system and intercom point edit controls, both empty subclasses of
 * ctlEditIntegratedDeviceData. Any use of either is a compile error that directs callers to
 * IUseDefaultConfigurationEditor.
 */
#pragma warning disable 0618

using System;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integration.Util.EditControls
{
    [Obsolete("Implement IUseDefaultConfigurationEditor instead", true)]
    public class ctlEditIntercomSystemData : ctlEditIntegratedDeviceData
    {
        public ctlEditIntercomSystemData()
            : base()
        {
        }
    }

    [Obsolete("Implement IUseDefaultConfigurationEditor instead", true)]
    public class ctlEditIntercomPointData : ctlEditIntegratedDeviceData
    {
        public ctlEditIntercomPointData()
            : base()
        {
        }
    }
}
#pragma warning restore 0618
