using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace TorreNo
{
    internal static class PersistedConnectionExtensions
    {
        /// <summary>
        /// A line of the persisted connection's log for the device; an exception is written after
        /// the message.
        /// </summary>
        internal static void Trace(this IHostInterface host, LoggingLevel level, Guid deviceId, string message, Exception e = null)
            => host.LogMessage(level, e == null ? message : $"{message}: {e}");
    }
}
