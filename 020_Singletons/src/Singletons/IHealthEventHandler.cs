/*
 * Lets implementers react to a health monitor log event type through one callback.
 */
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public interface IHealthEventHandler
    {
        void HandleHealthEvent(HealthMonitorLogEventTypes eventType);
    }
}
