/*
 * Owns the lifetime of a self-hosted OWIN web app. Start builds the listen address from the
 * settings and launches the app with an OwinStartup configuration, and Stop disposes it. The
 * webApp field is the shared running-state flag, so repeated Start or Stop calls do nothing, and a
 * restart needs Stop before Start.
 */
using System;

namespace Singletons
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using IXLAVO.Integriti.Common.Communication;

    using Microsoft.Owin.Hosting;

    public class OwinHostService
    {
        private IDisposable webApp;
        private readonly RestApiServiceSettings settings;
        private DatabaseManager serverConnection;
        private string baseAddress;

        public OwinHostService(RestApiServiceSettings settings, DatabaseManager serverConnection)
        {
            this.settings = settings;
            this.serverConnection = serverConnection;
        }

        public string BaseAddress
        {
            get
            {
                return this.baseAddress;
            }

            private set
            {
                this.baseAddress = value;
            }
        }

        public void Start()
        {
            if (this.webApp != null)
            {
                return;
            }

            // A null or whitespace prefix gives an empty path; otherwise a resource suffix is
            // appended to the prefix.
            var integrationPath =
                !string.IsNullOrWhiteSpace(this.settings.PathPrefix)
                    ? this.settings.PathPrefix + ResourceStrings.FromMilliseconds(144403)
                    : string.Empty;

            // Only UseSecurity together with the HTTPS type picks the first format; every other
            // combination, including the SSL type, uses the second. Both formats get the port and
            // the path as arguments.
            if (this.settings.UseSecurity && this.settings.SecurityType == RestApiSecurityTypeOpt.HTTPS)
            {
                this.BaseAddress = string.Format(ResourceStrings.FromMilliseconds(220596), this.settings.PortNumber, integrationPath);
            }
            else
            {
                this.BaseAddress = string.Format(ResourceStrings.FromMilliseconds(220631), this.settings.PortNumber, integrationPath);
            }

            var options = new StartOptions();
            options.Urls.Add(this.BaseAddress);

            var startup = new OwinStartup(this.settings, this.serverConnection);

            this.webApp = WebApp.Start(options, x => startup.Configure(x));
        }

        public void Stop()
        {
            if (this.webApp == null)
            {
                return;
            }

            this.webApp.Dispose();
            // Cleared so that a later Start is not skipped by its running check.
            this.webApp = null;
        }
    }
}
