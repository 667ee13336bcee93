/*
 * Carries a list of access log entries from an event's raiser to its handlers.
 */
namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
    public class AccessLogEventArgs2 : EventArgs
    {
        /// <summary>
        /// Starts as an empty list, so handlers get a non-null list unless a caller assigns null
        /// through the setter.
        /// </summary>
        private List<AccessLogEntryBase> logMaterials = new List<AccessLogEntryBase>();

        public List<AccessLogEntryBase> LogMaterials
        {
            get
            {
                return logMaterials;
            }
            set
            {
                logMaterials = value;
            }
        }
    }
}
