/*
 * Host-side source of settings, service data, database access, option overrides, and the review,
 * permission and status services. Startup registers it as a singleton and builds its other
 * singletons from it.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server
{
    public interface IRootServiceProvider
    {
        SkycommandshipServiceSettings ServiceSettings { get; }
        SkycommandshipServiceData GetServiceData();
        ISessionProvider GetDBManager();

        /// <summary>
        /// This method forcibly loads custom fields into memory.
        /// </summary>
        void EnsureCustomFieldsAreLoaded();

        void ConfigureOptions<T>(T option) where T : class;
        IReviewManager GetReviewManager();
        IUserPermissionOracle GetPermissionOracle();
        IServiceStatusReflector GetServiceStatusReflector();
    }
}
