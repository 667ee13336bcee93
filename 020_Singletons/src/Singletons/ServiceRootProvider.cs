using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server;
using IXLAVO.ORM;
using IXLAVO.Util;
using System.Linq;

namespace Singletons
{
    /// <summary>
    /// Root provider object for this service
    /// </summary>
    public class ServiceRootProvider : IRootServiceProvider
    {
        /// <summary>
        /// Database manager that provides the sessions
        /// </summary>
        private DatabaseManager serverConnection;

        /// <summary>
        /// Access to the service data object
        /// </summary>
        private IXLAVO.Integriti.Common.Communication.SkycommandshipServiceData serviceData;

        /// <summary>
        /// Review manager object
        /// </summary>
        private ReviewManager reviewManager;

        /// <summary>
        /// User permission helpers
        /// </summary>
        private UserPermissionOracle permissionOracle;

        /// <summary>
        /// Reflector object that generates periodic status updates for us and answers requests for data.
        /// </summary>
        private IServiceStatusReflector statusReflector;

        /// <summary>
        /// Settings that were passed into us from the supervising service
        /// </summary>

        private IXLAVO.Integriti.Common.Communication.SkycommandshipServiceSettings serviceSettings;

        /// <summary>
        /// Settings that were passed into us from the supervising service
        /// </summary>
        public IXLAVO.Integriti.Common.Communication.SkycommandshipServiceSettings ServiceSettings
        {
            get
            {
                return serviceSettings;
            }
            // Only the constructor assigns the settings, so they stay fixed after construction.
            private set
            {
                serviceSettings = value;
            }
        }

        /// <summary>
        /// All dependencies are stored as given and handed back unchanged by the getters, so every
        /// caller shares the same instances for the life of this provider.
        /// </summary>
        public ServiceRootProvider(IXLAVO.Integriti.Common.Communication.SkycommandshipServiceSettings settings, IXLAVO.Integriti.Common.Communication.SkycommandshipServiceData data, DatabaseManager databaseManager, PermissionCache permissionCache, IServiceStatusReflector reflector)
        {
            this.ServiceSettings = settings;
            serviceData = data;
            serverConnection = databaseManager;

            // The review manager is built from the database manager's current provider at
            // construction, so a later provider change is not seen by reviews.
            reviewManager = new ReviewManager(serverConnection.CurrentProvider);

            permissionOracle = new UserPermissionOracle(permissionCache);

            statusReflector = reflector;
        }

        public void ConfigureOptions<T>(T option) where T : class
        {
            // Copies the supervising service's settings onto the caller's option object; only
            // properties the copy helper can match between the two types are filled.
            PropertyCopy.Copy(ServiceSettings, option);
        }

        /// <summary>
        /// Intentionally empty; custom fields need no loading step for this service.
        /// </summary>
        public void EnsureCustomFieldsAreLoaded()
        {
        }

        /// <summary>
        /// Gets the database connection for the integriti service.
        /// </summary>
        public ISessionProvider GetDBManager()
        {
            // Returns the shared database manager itself, not a new session; callers open sessions
            // from it.
            return serverConnection;
        }

        /// <summary>
        /// Get the permission checker object thaty abstracts away calls to the VEPs and the settings that are relevant to
        /// which site these services are running in.
        /// </summary>
        public IUserPermissionOracle GetPermissionOracle()
        {
            return permissionOracle;
        }

        public IReviewManager GetReviewManager()
        {
            return reviewManager;
        }

        /// <summary>
        /// Centralized access to the web accessible service data generator.
        /// </summary>
        public IXLAVO.Integriti.Common.Communication.SkycommandshipServiceData GetServiceData()
        {
            return serviceData;
        }

        /// <summary>
        /// Get the reflector object that establishes and maintains a connection to the service supervisor and spits out the
        /// periodic updates
        /// </summary>
        public IServiceStatusReflector GetServiceStatusReflector()
        {
            return statusReflector;
        }
    }
}
