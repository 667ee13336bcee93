/*
 * Builds a ClientServices bundle for each caller around one set of service instances created when
 * the provider is constructed. The constructor creates each service once. CreateClientServices
 * then reads the current RPC host session and passes those shared instances to a new
 * ClientServices, wrapping the hardware and navigation services and adding per-call entity
 * control, controller file and session notifier objects. Dispose releases four of the shared
 * services, which ClientServices built earlier still hold.
 */
namespace App.Reporting
{
    public sealed class ClientServicesProvider : IXLAVO.Integriti.SharedTypes.RPCInterfaces.IClientServicesProvider, IXLAVO.RPC.IRPCInterface, System.IDisposable
    {
        /// <summary>
        /// Each field is set once in the constructor and handed to every ClientServices this
        /// provider builds, so any state these services keep is shared across all of them.
        /// </summary>
        private DataServiceProvider dataServiceProvider;
        private PersistenceContextProxy persistenceContextProxy;
        private HardwareService hardwareService;
        private OperatorService operatorService;
        private DoorReaderAssociationService doorReaderAssociationService;
        private NavigationService navigationService;
        private ReviewQueryFactory reviewQueryFactory;
        private SupportDataService supportDataService;
        private IntegrationClient integrationClient;
        private LicensingService licensingService;
        private SchematicServices schematicServices;
        private AlertService alertService;
        private ReportFactory reportFactory;
        private LiftViewService liftViewService;
        private MusterViewService musterViewService;
        private IntercomSystemService intercomSystemService;
        private GuardTourService guardTourService;
        private VisitorManagementProxy visitorManagementProxy;

        public ClientServicesProvider()
        {
            dataServiceProvider = new DataServiceProvider();
            persistenceContextProxy = new PersistenceContextProxy();
            hardwareService = new HardwareService();
            operatorService = new OperatorService();
            doorReaderAssociationService = new DoorReaderAssociationService();
            navigationService = new NavigationService();
            reviewQueryFactory = new ReviewQueryFactory();
            supportDataService = new SupportDataService();
            integrationClient = new IntegrationClient();
            licensingService = new LicensingService();
            schematicServices = new SchematicServices();
            alertService = new AlertService();
            reportFactory = new ReportFactory();
            liftViewService = new LiftViewService();
            musterViewService = new MusterViewService();
            intercomSystemService = new IntercomSystemService();
            guardTourService = new GuardTourService();
            visitorManagementProxy = new VisitorManagementProxy();
        }

        /// <summary>
        /// Disposes only the hardware, navigation, alert and guard tour services; the other fields
        /// are left undisposed.
        /// </summary>
        public void Dispose()
        {
            hardwareService.Dispose();
            navigationService.Dispose();
            alertService.Dispose();
            guardTourService.Dispose();
        }

        /// <summary>
        /// Called by the client (011's ClientSession) once it has signed in; the callers do not
        /// show which scripts folder is loaded or for what, so nothing is.
        /// </summary>
        public void Rpc_LoadSQLScriptsFolder()
        {
        }

        public IXLAVO.Integriti.SharedTypes.ClientServices CreateClientServices()
        {
            global::IXLAVO.RPC.Server.IHostSession hostSession;
            // Read at call time, so each SessionNotifier is bound to the host session current when
            // this method runs rather than to one fixed session.
            hostSession = global::IXLAVO.RPC.Util.GetCurrentHostSession();
            // Arguments are positional and must follow the ClientServices constructor's parameter
            // order; only the hardware and navigation services are passed through wrappers, and
            // the entity control and controller file objects are new on every call.
            return new global::IXLAVO.Integriti.SharedTypes.ClientServices(dataServiceProvider, persistenceContextProxy, new PermissionedHardwareServices(hardwareService), operatorService, new EntityControlContext(), new ControllerFileService(), doorReaderAssociationService, new NavigationServiceWrapper(navigationService), reviewQueryFactory, new SessionNotifier(hostSession), supportDataService, integrationClient, licensingService, schematicServices, alertService, reportFactory, liftViewService, musterViewService, intercomSystemService, guardTourService, visitorManagementProxy);
        }
    }
}
