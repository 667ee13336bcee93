using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;

namespace Singletons
{
    public abstract partial class AlertHandlerBase
    {
        /// <summary>
        /// Tells listeners that the alerts' locations may have changed: one AlertUpdatedMessage per
        /// alert, with its affected entities and state, as the alert service announces changes.
        /// </summary>
        protected void NotifyAlerts(IEnumerable<Alert> alerts, ISession session)
        {
            foreach (var alert in alerts)
            {
                Source.MessagingServices.BroadcastMessage(new AlertUpdatedMessage(alert.ID,
                    alert.AffectedEntities.Where(_ => _?.Entity != null).Select(_ => new TypedIdentifier(_.Entity)).ToList(),
                    alert.State, AlertUpdateChangeType.Location));
            }
        }
    }
}
