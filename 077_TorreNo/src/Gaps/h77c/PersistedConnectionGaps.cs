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

    // The entity manager's entry for the host's pending syncs, which its pieces route one by one
    // (DispatchEntitySync) but nothing calls: the persisted connection hands them on by the name
    // the other lock plug-in (056) and the sibling entity manager (RenraraEntityManager) use.
    public partial class DormakabaEntityManager
    {
        public List<EntitySyncResult> SyncEntityChanges(IEnumerable<PendingEntitySync> changes)
        {
            var requestManager = DormakabaConnectionManager.GetOrCreateRequestManager(m_deviceInfo);
            return changes.Select(change => DispatchEntitySync(change, change.ToSync as DormakabaEntityToSync, requestManager)).ToList();
        }
    }
}
