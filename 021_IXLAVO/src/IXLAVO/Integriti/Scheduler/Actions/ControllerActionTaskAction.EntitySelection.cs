using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The entities an action is sent to when they come from the context: the context's entities of
    /// the allowed types, or the camera associations of the integrated devices in the context.
    /// </summary>
    public partial class ControllerActionTaskAction
    {
        private IEnumerable<Entity> GetEntitiesForInvocation(ContextBase context, List<Type> allowedTypes)
        {
            return context.ExtractAssociatedEntities().OfType<Entity>().Where(e => allowedTypes.Any(t => t.IsInstanceOfType(e)));
        }

        private IEnumerable<Entity> GetEntitiesFromIntegratedDeviceIdInContext(ContextBase context, List<Type> allowedTypes, ISession session)
        {
            return context.ExtractAssociatedItems().OfType<IntegratedDevice>()
                .SelectMany(device => GetEntitiesFromIntegratedDeviceId(device.ID, session))
                .Where(e => allowedTypes.Any(t => t.IsInstanceOfType(e)));
        }
    }
}
