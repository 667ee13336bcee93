using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Contexts;

namespace IXLAVO.Integriti.Integration.Common.DTO
{
    /// <summary>
    /// What an alert raised by an integration event is about: the event's details, with the alert
    /// and its operator.
    /// </summary>
    public class IntegrationEventContext : AlertContext
    {
        public IntegrationEventContext(IntegrationEventDetails eventDetails, Alert alert, Operator op)
            : base(alert, op)
        {
            EventDetails = eventDetails;
        }

        public IntegrationEventDetails EventDetails { get; }
    }
}
