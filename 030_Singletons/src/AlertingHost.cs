/*
 * A sealed alert handler that only forwards its database manager to the base.
 */
using IXLAVO.Integriti.Integration.Common.DTO;

namespace Singletons
{
    public sealed class AlertingHost : AlertHandlerBase
    {
        public AlertingHost(DatabaseManager p) : base(p)
        {
        }
    }
}
