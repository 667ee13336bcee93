using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Web.Http;
using ActionCommands;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Middlewares;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.Hosting;
using Microsoft.Owin.StaticFiles;
using Owin;
using Xunit;

namespace Security.Tests
{
    public class OwinPipelineTests
    {
        static string FreeLoopbackUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        static IDisposable Serve(string url, Action<IAppBuilder> startup)
        {
            var options = new StartOptions();
            options.Urls.Add(url);
            return WebApp.Start(options, startup);
        }

        [Fact]
        public void SkycommandClientAgentLock_AdmitsOnlyThePresetKey()
        {
            var url = FreeLoopbackUrl();
            using (Serve(url, app =>
            {
                app.Use<IncomingClientAgentLock>(false, true, "agent-key");
                app.Use((context, next) => context.Response.WriteAsync("admitted"));
            }))
            using (var client = new HttpClient())
            {
                HttpResponseMessage Get(string key)
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, url + "api/anything");
                    if (key != null)
                        request.Headers.Add("ClientAgentLock", key);
                    return client.SendAsync(request).Result;
                }

                Assert.Equal(HttpStatusCode.Forbidden, Get(null).StatusCode);
                Assert.Equal(HttpStatusCode.Forbidden, Get("AGENT-KEY").StatusCode);
                var admitted = Get("agent-key");
                Assert.Equal(HttpStatusCode.OK, admitted.StatusCode);
                Assert.Equal("admitted", admitted.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void WebInterfaceIndexFallback_ServesIndexForUnknownPaths()
        {
            var folder = Path.Combine(Path.GetTempPath(), "WebUI-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "index.html"), "<p>single page</p>");
                File.WriteAllText(Path.Combine(folder, "app.js"), "var app;");
                var fileSystem = new PhysicalFileSystem(folder);
                var url = FreeLoopbackUrl();
                using (Serve(url, app =>
                {
                    app.Use<IndexFallbackMiddleware>(fileSystem);
                    app.UseFileServer(new FileServerOptions { FileSystem = fileSystem, EnableDefaultFiles = true });
                }))
                using (var client = new HttpClient())
                {
                    Assert.Equal("<p>single page</p>", client.GetStringAsync(url + "reports/42").Result);
                    Assert.Equal("var app;", client.GetStringAsync(url + "app.js").Result);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        public class ForeignController : ApiController
        {
        }

        [Fact]
        public void SkycommandControllerSelector_HidesControllersOfOtherAssemblies()
        {
            var config = new HttpConfiguration();
            config.AddApiVersioning();
            var mapping = new CustomControllerSelector(config).GetControllerMapping();

            Assert.DoesNotContain("Foreign", mapping.Keys);
            Assert.All(mapping.Values, d => Assert.Equal(typeof(CustomControllerSelector).Assembly, d.ControllerType.Assembly));
        }
    }
}
