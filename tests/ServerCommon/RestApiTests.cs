using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using Newtonsoft.Json.Linq;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The application server's versioned REST API, hosted by its communication service (RestApiServiceHost) as
    /// CommunicationServiceManager starts it, answering on 127.0.0.1.
    /// </summary>
    public class RestApiTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public RestApiTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        [Fact]
        public void DocLogin_OpensASessionAndHandsItsKeyBackAsResultAndCookie()
        {
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            WarningCache.Initialize(manager);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var settings = new RestApiServiceSettings { ID = Guid.NewGuid(), Name = "REST API", PortNumber = port, UseSecurity = false };
            var host = (CommunicationServiceBase)Activator.CreateInstance(typeof(DatabaseManager).Assembly.GetType("Singletons.RestApiServiceHost"), true);
            host.Start(settings, manager);
            Assert.True(host.IsConnected());
            try
            {
                using (var client = new HttpClient())
                {
                    var request = new HttpRequestMessage(HttpMethod.Post, "http://127.0.0.1:" + port + "/" + settings.PathPrefix + "/v2/Doc/login");
                    request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    var response = client.SendAsync(request).Result;

                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    var result = JObject.Parse(response.Content.ReadAsStringAsync().Result);
                    string key = (string)result["SessionID"];
                    Assert.False(string.IsNullOrEmpty(key));
                    Assert.Contains(response.Headers.GetValues("Set-Cookie"), c => c.StartsWith(OperatorSession2.CookieName + "=" + key));
                }
            }
            finally
            {
                host.Reset();
            }
        }
    }
}
