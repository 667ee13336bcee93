using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.App_Start;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.DI;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Middlewares;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services;
using IXLAVO.ORM;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json;
using Owin;
using Xunit;

namespace Security.Tests
{
    public class SkycommandWebApiTests
    {
        class StatusRecorder : IServiceStatusReflector
        {
            public EServiceStatus Status;
            public string Text;
            public void SetStatusText(EServiceStatus status, string statusText) { Status = status; Text = statusText; }
        }

        class Host : IRootServiceProvider
        {
            public readonly byte[] Key = Encoding.ASCII.GetBytes("0123456789abcdef0123456789abcdef");
            public readonly StatusRecorder Status = new StatusRecorder();
            public SkycommandshipServiceSettings ServiceSettings { get; } = new SkycommandshipServiceSettings();
            public SkycommandshipServiceData GetServiceData() => null;
            public ISessionProvider GetDBManager() => null;
            public void EnsureCustomFieldsAreLoaded() { }
            public void ConfigureOptions<T>(T option) where T : class
            {
                if (option is SimpleJwtServiceConfig jwt)
                    jwt.SigningKey = Key;
            }
            public IReviewManager GetReviewManager() => null;
            public IUserPermissionOracle GetPermissionOracle() => null;
            public IServiceStatusReflector GetServiceStatusReflector() => Status;
        }

        /// <summary>
        /// Passes 059's pipeline on to the OWIN stand-in, less the traffic log: its every line is a
        /// hidden string, and those are not shipped.
        /// </summary>
        class WithoutTrafficLog : IAppBuilder
        {
            readonly IAppBuilder _app;
            public WithoutTrafficLog(IAppBuilder app) { _app = app; }
            public IAppBuilder Use(object middleware, params object[] args)
            {
                return Equals(middleware, typeof(TrafficLogger)) ? this : _app.Use(middleware, args);
            }
        }

        [Fact]
        public void SkycommandStatus_OnlyBearerTokenCallersReachTheStatusReflector()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();

            var host = new Host();
            var options = new StartOptions();
            options.Urls.Add(url);
            using (WebApp.Start(options, app => new Startup(host).Configuration(new WithoutTrafficLog(app))))
            using (var client = new HttpClient())
            {
                HttpResponseMessage Post(string token)
                {
                    var body = JsonConvert.SerializeObject(new SkycommandStatusUpdateRequest { Status = EServiceStatus.Operational, StatusText = "cloud up" },
                                                           Defaults.DefaultJsonSerializerSettings);
                    var request = new HttpRequestMessage(HttpMethod.Post, url + "api/SkycommandStatus/UpdateSkycommandStatus")
                    {
                        Content = new StringContent(body, Encoding.UTF8, "application/json"),
                    };
                    if (token != null)
                        request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
                    return client.SendAsync(request).Result;
                }

                Assert.Equal(HttpStatusCode.Unauthorized, Post(null).StatusCode);
                Assert.Null(host.Status.Text);

                var jwt = new JwtSecurityToken("Integriti.Skycommand.Server", "Integriti.Skycommand.Clients",
                    new[] { new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()) },
                    DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(10),
                    new SigningCredentials(new SymmetricSecurityKey(host.Key), SecurityAlgorithms.HmacSha256Signature));
                var response = Post(new JwtSecurityTokenHandler().WriteToken(jwt));

                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Equal(EServiceStatus.Operational, host.Status.Status);
                Assert.Equal("cloud up", host.Status.Text);
            }
        }

        class PerRequest : IDisposable
        {
            public bool Disposed;
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void EndingARequestScopeDisposesItsScopedServices()
        {
            var resolver = new SimpleDependencyResolver(new ServiceCollection().AddScoped<PerRequest>().BuildServiceProvider());
            var scope = resolver.BeginScope();
            var service = (PerRequest)scope.GetService(typeof(PerRequest));

            scope.Dispose();

            Assert.True(service.Disposed);
        }
    }
}
