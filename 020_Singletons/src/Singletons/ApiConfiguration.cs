/*
 * Wraps the Web API HttpConfiguration together with the REST service settings and a
 * DatabaseManager, and turns the settings' security type into two flags that callers can check.
 */
namespace Singletons
{
    using System.Net.Http.Formatting;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Http;

    using Microsoft.Web.Http;
    using Microsoft.Web.Http.Routing;
    using Microsoft.Web.Http.Versioning;

    using Newtonsoft.Json;

    using Formatting = Newtonsoft.Json.Formatting;
    using IXLAVO.Integriti.Common.Communication;

    public class ApiConfiguration : System.Web.Http.HttpConfiguration
    {
        public readonly RestApiServiceSettings Settings;

        /// <summary>
        /// Public and writable, unlike Settings, so the connection can be replaced after
        /// construction.
        /// </summary>
        public DatabaseManager HostContext;

        public ApiConfiguration(RestApiServiceSettings settings, DatabaseManager serverConnection)
        {
            this.Settings = settings;
            this.HostContext = serverConnection;
        }

        public bool AllowsAnonymous
        {
            get
            {
                // SSL counts as anonymous here; only the Anonymous and SSL types return true.
                return this.Settings.SecurityType == RestApiSecurityTypeOpt.Anonymous
                       || this.Settings.SecurityType == RestApiSecurityTypeOpt.SSL;
            }
        }

        public bool UsesTokenAuth
        {
            get
            {
                return this.Settings.SecurityType == RestApiSecurityTypeOpt.Password;
            }
        }
    }

}
