using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;

namespace Singletons
{
    public abstract partial class AlertHandlerBase
    {
        /// <summary>
        /// Raises an alert of the definition for one trigger: the definition's source builds the
        /// alert detail from the trigger context, and the alert and its detail are saved.
        /// </summary>
        protected void ProcessTrigger(AlertDefinition definition, AlertTriggeredContext context)
        {
            using (ISession session = Source.GetSession())
            {
                AlertDetail detail = AlertDetailFactory.BuildAlertDetail(session, definition.AlertSource, context);
                var alert = new Alert
                {
                    AlertDefinition = definition,
                    Priority = definition.Priority,
                    TotalActivations = 1,
                    OutstandingActivations = 1
                };
                session.Save(alert);
                detail.Alert = alert;
                session.Save(detail);
            }
        }
    }
}
