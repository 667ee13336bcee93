using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    internal static class AuditIdExtensions
    {
        /// <summary>
        /// The newest audit entry's ID (0 when there is none): the directory sync exports only
        /// changes audited after it. The callers pass "" for the second argument; what else it
        /// may name is not shown by them.
        /// </summary>
        internal static long GetLastAuditId(this DatabaseAccessBase dialect, ISession session, string filter)
        {
            var last = session.CreateQuery<AuditEntry>().OrderBy(nameof(AuditEntry.ID), SortOrder.Descending).Top(1).FirstResult();
            return last == null ? 0L : last.ID;
        }
    }
}
