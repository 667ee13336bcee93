/*
 * Declares an empty generic-device edit control; any use is a compile error pointing to
 * IUseDefaultConfigurationEditor.
 */
#pragma warning disable 0618

using System;
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integration.Util.EditControls
{
    [Obsolete("Implement IUseDefaultConfigurationEditor instead", true)]
    public class ctlEditGenericDeviceData : ctlEditIntegratedDeviceData
    {
        public ctlEditGenericDeviceData() : base()
        {
        }
    }
}
#pragma warning restore 0618
