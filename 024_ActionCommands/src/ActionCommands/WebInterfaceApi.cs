/*
 * Builds the OWIN pipeline for the web interface: an ASP.NET Web API configuration with attribute
 * routes, CORS and JSON settings, followed by two static file servers. OwinStartup holds the
 * settings and environment it is given and creates a WebApiConfiguration from them on each
 * Configure call. That HttpConfiguration subclass also owns a SessionRegistry built from the same
 * settings, so anything holding the configuration can reach the settings, the sessions and the
 * environment. Middleware runs in registration order, so Web API sees each request before the file
 * servers.
 */
using System.Web.Http;
using System.IO;
using System.Net.Http.Formatting;
using Microsoft.Owin.StaticFiles;
using Owin;
using Microsoft.Owin.FileSystems;
using System.Web.Http.Routing;
using IXLAVO.Integriti.Common.Communication;

namespace ActionCommands
{
    public class WebApiConfiguration : HttpConfiguration
    {
        private readonly IXLAVO.Integriti.Common.Communication.WebInterfaceServiceSettings m_settings;
        private readonly IWebInterfaceEnvironment m_requestEnvironment;
        private readonly SessionRegistry m_sessionManager;


        public WebApiConfiguration(IXLAVO.Integriti.Common.Communication.WebInterfaceServiceSettings settings, IWebInterfaceEnvironment requestEnvironment)
        {
            m_settings = settings;
            // A new SessionRegistry is created for every configuration, so each configured
            // pipeline has its own registry.
            m_sessionManager = new SessionRegistry(settings, requestEnvironment);
            m_requestEnvironment = requestEnvironment;
        }

        public IXLAVO.Integriti.Common.Communication.WebInterfaceServiceSettings ServiceSettings { get => m_settings; }
        public SessionRegistry SessionManager { get => m_sessionManager; }
        public IWebInterfaceEnvironment WebInterfaceEnvironment { get => m_requestEnvironment; }
    }

    public class OwinStartup
    {
        private readonly IXLAVO.Integriti.Common.Communication.WebInterfaceServiceSettings m_settings;
        private readonly IWebInterfaceEnvironment m_requestEnvironment;


        public OwinStartup(IXLAVO.Integriti.Common.Communication.WebInterfaceServiceSettings settings, IWebInterfaceEnvironment requestEnvironment)
        {
            m_settings = settings;
            m_requestEnvironment = requestEnvironment;
        }

        public void Configure(IAppBuilder app)
        {
            var config = CreateHttpConfiguration();


            app.UseWebApi(config);

            UseFileServer(app);
        }

        private HttpConfiguration CreateHttpConfiguration()
        {
            // Registers the apiVersion inline constraint so attribute route templates can use
            // segments such as {version:apiVersion}.
            var constraintResolver = new DefaultInlineConstraintResolver()
            {
                ConstraintMap =
                {
                    ["apiVersion"] = typeof(Microsoft.Web.Http.Routing.ApiVersionRouteConstraint)
                }
            };

            var config = new WebApiConfiguration(m_settings, m_requestEnvironment);

            // allow cross domain by Cors
            config.EnableCors(new PathCorsPolicyProvider());

            // Attribute routes are mapped with the resolver above; without it, templates using
            // apiVersion would not be recognised.
            config.MapHttpAttributeRoutes(constraintResolver);

            // EnsureInitialized finalises the attribute routes registered above, so it must come
            // after MapHttpAttributeRoutes.
            config.EnsureInitialized();

            var formatter = config.Formatters.JsonFormatter;
            // Ignoring reference loops stops object graphs that point back at themselves from
            // failing serialization; names go out in camelCase and enums as their names rather
            // than numbers.
            formatter.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore;

            formatter.SerializerSettings.ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();
            formatter.SerializerSettings.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());

            return config;
        }


        private void UseFileServer(IAppBuilder app)
        {
            // Serves the browser UI from the relative WebUI folder, returning index.html for
            // directory requests and never listing directories.
            var fileSystem = new PhysicalFileSystem("./WebUI");

            var fileOptions = new FileServerOptions
            {
                EnableDefaultFiles = true,
                FileSystem = fileSystem,
                EnableDirectoryBrowsing = false
            };

            fileOptions.StaticFileOptions.FileSystem = fileSystem;
            // Files whose extension has no known content type are still served instead of being
            // skipped.
            fileOptions.StaticFileOptions.ServeUnknownFileTypes = true;
            fileOptions.DefaultFilesOptions.DefaultFileNames = new[] { "index.html" };

            app.UseFileServer(fileOptions);


            // Files in the system temp folder are exposed under /Photos, e.g. /Photos/a.jpg maps
            // to a.jpg in that folder.
            var photoOptions = new FileServerOptions()
            {
                FileSystem = new PhysicalFileSystem(Path.GetTempPath()),
                RequestPath = new Microsoft.Owin.PathString("/Photos"),
                EnableDirectoryBrowsing = false
            };

            app.UseFileServer(photoOptions);
        }
    }
}
