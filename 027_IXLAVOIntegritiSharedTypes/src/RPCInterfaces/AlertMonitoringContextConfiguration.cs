using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class AlertMonitoringContextConfiguration
    {
        public AlertMonitoringContextConfiguration()
        {
        }

        /// <summary>
        /// Alert groups selected by the user. This can be empty if all alerts are to be shown
        /// </summary>
        public List<long> AlertGroups { get; set; }

        /// <summary>
        /// True if we should also show other operators alerts (Management only)
        /// </summary>
        private bool m_bShowOtherOperators{ get; set; }
    }
}
