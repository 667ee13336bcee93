using System;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    /// <summary>
    /// One open viewer: its form and the plugin's device connection type.
    /// </summary>
    public class ViewerInformation
    {
        public Type DeviceType { get; set; }

        public ViewerForm ViewForm { get; set; }
    }
}
