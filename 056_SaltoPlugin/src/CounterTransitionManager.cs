using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;

namespace SaltoPlugin
{
    /// <summary>
    /// The transitions this plug-in raises: those of the event manager's audit-trail operations and
    /// the door transitions it puts in their place for exits (by number, as the host reads them back).
    /// </summary>
    internal static class CounterTransitionManager
    {
        internal static List<Transitions> GetSupportedTransitions()
        {
            var exitTransitions = new[]
            {
                ReviewBase.Transitions.PanelDoorOpenStarted,
                ReviewBase.Transitions.PanelDoorOpenEnded,
                ReviewBase.Transitions.PanelDoorForced
            };
            return SaltoEventManager.PreDefinedSaltoEventOperations.Select(o => o.Transition).Concat(exitTransitions)
                .Distinct().Select(t => (Transitions)t).ToList();
        }
    }
}
