/*
 * Bundles the client-side service interfaces into one object that is built once and then only
 * read. The constructor copies each argument into the matching property. Because every setter is
 * private, the set of services cannot change after construction. Callers get all services through
 * one reference instead of many separate parameters.
 */
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace IXLAVO.Integriti.SharedTypes
{
	public class ClientServices
	{
		/// <summary>
		/// Arguments are positional and stored as given with no null checks, so any property is
		/// null if its argument was. Only eventsAndAlarmsServices is optional and defaults to null,
		/// so callers that omit it get a null EventsAndAlarmsServices. Some names differ between
		/// parameter and property: m_dataServices feeds DataServices, persistenceContext feeds
		/// DefaultPersistenceContext and editorServices feeds SpecializedEditorServices.
		/// </summary>
		public ClientServices(IDataServices m_dataServices, IRemotePersistenceContextProxy persistenceContext, IHardwareServices hardwareServices, IOperatorServices operatorAdmin, IEntityControlContext controlContext, IControllerFileServices controllerFileServices, ISpecializedEditorServices editorServices, INavigationServices navigationServices, IReviewServices reviewServices, INotificationServices notificationServices, IUtilityServices utilityServices, IIntegrationServices integrationServices, ILicensingServices licensingServices, ISchematicServices schematicServices, IAlertServices alertServices, IReportingServices reportingServices, ILiftViewServices liftViewServices, IMusterViewServices musterViewServices, IIntercomSystemServices intercomSystemServices, IGuardTourServices guardTourServices, IVisitorManagementServices visitorManagementServices, IEventsAndAlarmsServices eventsAndAlarmsServices = null)
		{
			this.DataServices = m_dataServices;
			this.DefaultPersistenceContext = persistenceContext;
			this.HardwareServices = hardwareServices;
			this.OperatorAdmin = operatorAdmin;
			this.ControlContext = controlContext;
			this.ControllerFileServices = controllerFileServices;
			this.SpecializedEditorServices = editorServices;
			this.NavigationServices = navigationServices;
			this.ReviewServices = reviewServices;
			this.NotificationServices = notificationServices;
			this.UtilityServices = utilityServices;
			this.IntegrationServices = integrationServices;
			this.LicensingServices = licensingServices;
			this.SchematicServices = schematicServices;
			this.AlertServices = alertServices;
			this.ReportingServices = reportingServices;
			this.LiftViewServices = liftViewServices;
			this.MusterViewServices = musterViewServices;
			this.IntercomSystemServices = intercomSystemServices;
			this.GuardTourServices = guardTourServices;
			this.VisitorManagementServices = visitorManagementServices;
			this.EventsAndAlarmsServices = eventsAndAlarmsServices;
		}

		public IDataServices DataServices { get; private set; }

		public IRemotePersistenceContextProxy DefaultPersistenceContext { get; private set; }

		public IHardwareServices HardwareServices { get; private set; }

		/// <summary>
		/// Holds the IOperatorServices instance under the name OperatorAdmin, so search by type
		/// rather than by name when tracing its use.
		/// </summary>
		public IOperatorServices OperatorAdmin { get; private set; }

		public IEntityControlContext ControlContext { get; private set; }

		public IControllerFileServices ControllerFileServices { get; private set; }

		public ISpecializedEditorServices SpecializedEditorServices { get; private set; }

		public INavigationServices NavigationServices { get; private set; }

		public IReviewServices ReviewServices { get; private set; }

		public INotificationServices NotificationServices { get; private set; }

		public IUtilityServices UtilityServices { get; private set; }

		public IIntegrationServices IntegrationServices { get; private set; }

		public ILicensingServices LicensingServices { get; private set; }

		public ISchematicServices SchematicServices { get; private set; }

		public IAlertServices AlertServices { get; private set; }

		public IReportingServices ReportingServices { get; private set; }

		public ILiftViewServices LiftViewServices { get; private set; }

		public IMusterViewServices MusterViewServices { get; private set; }

		public IIntercomSystemServices IntercomSystemServices { get; private set; }

		public IGuardTourServices GuardTourServices { get; private set; }

		public IVisitorManagementServices VisitorManagementServices { get; private set; }

		/// <summary>
		/// Null whenever the constructor's last, optional argument was left out, so check it before
		/// use.
		/// </summary>
		public IEventsAndAlarmsServices EventsAndAlarmsServices { get; private set; }
	}
}
