/*
 * Builds the OWIN pipeline: a debug-logging middleware, then a Web API server with versioned
 * attribute routes and fixed formatters, then a static file server. The Web API server is kept in
 * ApiServer so it can still be used after Configure returns.
 */
namespace Singletons
{
    using System;
    using System.Net.Http.Formatting;
    using System.Web.Http;

    using IXLAVO.Integriti.Common.Communication;

    using Microsoft.Owin;
    using Microsoft.Owin.FileSystems;
    using Microsoft.Owin.StaticFiles;

    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Serialization;

    using Owin;

    public class OwinStartup
    {
        private readonly  RestApiServiceSettings settings;
        private DatabaseManager serverConnection;

        public System.Web.Http.HttpServer ApiServer;

        public OwinStartup(RestApiServiceSettings settings, DatabaseManager serverConnection)
        {
            this.settings = settings;
            this.serverConnection = serverConnection;
        }

        public void Configure(Owin.IAppBuilder app)
        {
            // Registered first, so it wraps the later components and logs only after the rest of
            // the pipeline finishes each request.
            app.Use((context, next) =>
            {
                return next()
                    .ContinueWith(task =>
                    {
                     // The last argument is the millisecond component (0 to 999) of the current
                     // time, not a duration.
                     System.Diagnostics.Debug.WriteLine(
                      ResourceStrings.FromMilliseconds(293178),
                      new object[]
                          {
                              context.Request.Scheme,
                              context.Request.Method,
                              context.Request.Path,
                              DateTime.Now.Millisecond.ToString()
                          });
                    });
            });

            this.ConfigureWebApi(app);
            this.ConfigureFileServer(app);
        }

        private void ConfigureWebApi(Owin.IAppBuilder app)
        {
            var resolver = new System.Web.Http.Routing.DefaultInlineConstraintResolver();
            // Maps an inline constraint name to the API version constraint so that attribute route
            // templates can use it.
            resolver.ConstraintMap.Add(ResourceStrings.FromMilliseconds(220664), typeof(Microsoft.Web.Http.Routing.ApiVersionRouteConstraint));

            var config = new ApiConfiguration(
                this.settings,
                this.serverConnection);

            // Clearing first leaves exactly JSON, XML and form URL encoded formatters, with JSON
            // first in the list.
            config.Formatters.Clear();
            config.Formatters.Add(new JsonMediaTypeFormatter());
            config.Formatters.Add(new XmlMediaTypeFormatter());
            config.Formatters.Add(new FormUrlEncodedMediaTypeFormatter());

            // Keeps property names as declared, writes indented JSON and emits enums as their
            // names rather than numbers.
            config.Formatters.JsonFormatter.SerializerSettings.ContractResolver = new DefaultContractResolver();
            config.Formatters.JsonFormatter.SerializerSettings.Formatting = Newtonsoft.Json.Formatting.Indented;
            config.Formatters.JsonFormatter.SerializerSettings.Converters.Add(new StringEnumConverter());
            // XML uses XmlSerializer instead of the default DataContractSerializer.
            config.Formatters.XmlFormatter.UseXmlSerializer = true;

            config.AddApiVersioning();
            config.MapHttpAttributeRoutes(resolver);
            // Versioning is added before routes are mapped, and the configuration is finalized
            // before the server is built on it.
            config.EnsureInitialized();
            this.ApiServer = new ApiHttpServer(config);

            app.UseWebApi(
                ApiServer);
        }

        private void ConfigureFileServer(Owin.IAppBuilder app)
        {
            var filePath = new Microsoft.Owin.FileSystems.PhysicalFileSystem(ResourceStrings.FromMilliseconds(220685));
            var options = new Microsoft.Owin.StaticFiles.FileServerOptions()
                              {
                                  EnableDefaultFiles = true,
                                  FileSystem = filePath,
                                  EnableDirectoryBrowsing = false,
                              };

            options.RequestPath = new Microsoft.Owin.PathString(ResourceStrings.FromMilliseconds(220716));
            // The same physical file system serves both default files and static files.
            options.StaticFileOptions.FileSystem = filePath;
            // Files with unrecognized extensions are still served instead of getting a 404.
            options.StaticFileOptions.ServeUnknownFileTypes = true;
            options.DefaultFilesOptions.DefaultFileNames = new[] { ResourceStrings.FromMilliseconds(220731) };

            app.UseFileServer(options);
        }
    }
}
