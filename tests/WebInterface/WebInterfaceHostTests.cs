using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using ActionCommands;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.WebInterface.Controllers;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json.Linq;
using Owin;
using Xunit;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;

namespace Security.Tests
{
    public class WebInterfaceHostTests
    {
        /// <summary>
        /// The server side of the web interface as the application server's session manager offers
        /// it, less the database: one operator signs in with one password.
        /// </summary>
        class Server : IWebInterfaceEnvironment
        {
            public readonly Operator Operator = new Operator { ID = 7, Name = "Night Guard", UserName = "guard" };
            public readonly List<Guid> LoggedOut = new List<Guid>();

            public AuthSessionState Authenticate(AuthSession credential)
            {
                if (credential.UserName == "guard" && credential.Password == "s3cret")
                    return new AuthSessionState { Authenticated = true, Operator = Operator, OperatorPermission = new Permissions(), Message = "Success" };
                return new AuthSessionState { Message = "Bad credentials" };
            }

            public void Logout(WebSession session) => LoggedOut.Add(session.SessionID);
            public long GetUtcTicks() => DateTime.UtcNow.Ticks;
            public event EventHandler<TypesChangedEventArgs> MessageReceived { add { } remove { } }
            public event EventHandler<ControlMessageEventArgs> OperatorChanged { add { } remove { } }
            public event EventHandler<GeneratedTimeEventArgs> StatusChanged { add { } remove { } }

            public ISession CreateSession() => throw new NotSupportedException();
            public ISession OpenSession(WebSession session) => throw new NotSupportedException();
            public ISession OpenReadSession(WebSession session) => throw new NotSupportedException();
            public ISession OpenWriteSession(WebSession session) => throw new NotSupportedException();
            public IMessagingServices GetMessagingServices() => throw new NotSupportedException();
            public void PostMessage(Message message) => throw new NotSupportedException();
            public void EndSession(WebSession session) => throw new NotSupportedException();
            public void ChangePassword(Operator o, string oldPassword, string newPassword) => throw new NotSupportedException();
            public ICollection<OAuthProviderInformation> GetOAuthProviders() => throw new NotSupportedException();
            public WIUserController.GetOAuthTokenResponse RequestOAuthToken(string issuer, string clientId, bool forceLogin, HttpRequestMessage request) => throw new NotSupportedException();
            public void SubmitReview(Review review) => throw new NotSupportedException();
            public void SubmitReview(ReviewBase.Transitions transition, string comment, ReviewBase.Levels fromLevel) => throw new NotSupportedException();
            public IReportGenerator CreateReportGenerator(WIReportController.GenerateReportRequest request) => throw new NotSupportedException();
            public bool HasFeature(FeatureType feature) => throw new NotSupportedException();
            public void EnableFeature(FeatureType feature) => throw new NotSupportedException();
            public object LoadEntity(ISession session, int id, Type type) => throw new NotSupportedException();
            public Card FindCard(ISession session, Card baseTemplate, int siteId) => throw new NotSupportedException();
            public SiteKeyword FindSiteKeyword(ISession session, OperatorPermissionSet request, Type type, long id, object o) => throw new NotSupportedException();
            public string GetSiteKeywordPath(SiteKeyword startingSite, bool plural) => throw new NotSupportedException();
            public ProductType GetServerStatus() => throw new NotSupportedException();
        }

        class Permissions : OperatorPermissionSet
        {
            public override IEnumerator<FeaturePermissions> GetEnumerator()
            {
                yield return new FeaturePermissions();
            }
        }

        /// <summary>
        /// Passes the web interface's pipeline on to the OWIN stand-in, less the action log filter:
        /// its every line is a hidden string, and those are not shipped.
        /// </summary>
        class WithoutActionLog : IAppBuilder, IFilterProvider
        {
            readonly IAppBuilder _app;
            readonly IFilterProvider _filters = new ActionDescriptorFilterProvider();
            public WithoutActionLog(IAppBuilder app) { _app = app; }

            public IAppBuilder Use(object middleware, params object[] args)
            {
                if (args.Length == 1 && args[0] is HttpServer server)
                {
                    server.Configuration.Services.RemoveAll(typeof(IFilterProvider), provider => provider is ActionDescriptorFilterProvider);
                    server.Configuration.Services.Add(typeof(IFilterProvider), this);
                }
                return _app.Use(middleware, args);
            }

            public IEnumerable<FilterInfo> GetFilters(HttpConfiguration configuration, HttpActionDescriptor actionDescriptor)
            {
                return _filters.GetFilters(configuration, actionDescriptor).Where(filter => !(filter.Instance is ActionLoggingFilter));
            }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        static HttpResponseMessage Send(HttpClient client, HttpMethod method, string url, string body, string cookie = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            if (cookie != null)
                request.Headers.Add("Cookie", cookie);
            return client.SendAsync(request).Result;
        }

        [Fact]
        public void UserLogin_GivesASessionCookieThatLogoutEnds()
        {
            int port = FreePort();

            var server = new Server();
            var host = new WebInterfaceHost(new WebInterfaceServiceSettings { PortNumber = port, CustomPrefix = "wi" }, server);
            host.Start();
            try
            {
                var url = "http://127.0.0.1:" + port + "/wi/api/User/";
                using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
                {
                    HttpResponseMessage Post(string action, string body, string cookie = null) => Send(client, HttpMethod.Post, url + action, body, cookie);

                    var refused = Post("login", "{\"userName\":\"guard\",\"password\":\"wrong\"}");
                    Assert.Equal(HttpStatusCode.OK, refused.StatusCode);
                    Assert.False((bool)JObject.Parse(refused.Content.ReadAsStringAsync().Result)["authenticated"]);
                    Assert.False(refused.Headers.Contains("Set-Cookie"));

                    var accepted = Post("login", "{\"userName\":\"guard\",\"password\":\"s3cret\"}");
                    var result = JObject.Parse(accepted.Content.ReadAsStringAsync().Result);
                    Assert.True((bool)result["authenticated"]);
                    Assert.Equal("Night Guard", (string)result["name"]);
                    Assert.Equal(7L, (long)result["operatorId"]);
                    var cookie = accepted.Headers.GetValues("Set-Cookie").Single().Split(';')[0];
                    Assert.StartsWith(SessionRegistry.SessionIdKey + "=", cookie);
                    var sessionId = Guid.Parse(cookie.Substring(SessionRegistry.SessionIdKey.Length + 1));

                    Assert.Equal(HttpStatusCode.OK, Post("logout", "", SessionRegistry.SessionIdKey + "=" + Guid.NewGuid()).StatusCode);
                    Assert.Empty(server.LoggedOut);
                    Assert.Equal(HttpStatusCode.OK, Post("logout", "", cookie).StatusCode);
                    Assert.Equal(new[] { sessionId }, server.LoggedOut);
                }
            }
            finally
            {
                host.Stop();
            }
        }

        [Fact]
        public void Navigation_ListsOnlyWhatTheOperatorTypeMayView()
        {
            ORMTypeInfo.Get(typeof(User));
            ORMTypeInfo.Get(typeof(Door));
            var server = new Server();
            var site = new ACLSite();
            site.TypePermissions.Add(new ACLEntityType(typeof(User)) { View = PermissionType.Grant });
            site.TypePermissions.Add(new ACLEntityType(typeof(Door)) { View = PermissionType.Deny });
            server.Operator.OperatorType = new OperatorType { SiteACL = new List<ACLSite> { site } };

            var url = "http://127.0.0.1:" + FreePort() + "/wi/";
            var options = new StartOptions();
            options.Urls.Add(url);
            var startup = new OwinStartup(new WebInterfaceServiceSettings { CustomPrefix = "wi" }, server);
            using (WebApp.Start(options, app => startup.Configure(new WithoutActionLog(app))))
            using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
            {
                Assert.False((bool)JObject.Parse(Send(client, HttpMethod.Get, url + "api/navigation", null).Content.ReadAsStringAsync().Result)["authenticated"]);

                var login = Send(client, HttpMethod.Post, url + "api/User/login", "{\"userName\":\"guard\",\"password\":\"s3cret\"}");
                var cookie = login.Headers.GetValues("Set-Cookie").Single().Split(';')[0];
                var menu = JObject.Parse(Send(client, HttpMethod.Get, url + "api/navigation", null, cookie).Content.ReadAsStringAsync().Result);

                var items = menu["childNodes"].Select(node => (string)node["nodeType"] + ":" + (string)node["label"] + ":" + (string)node["to"]);
                Assert.Equal(new[] { "Item:System User Management:User.Summary", "Separator::" }, items);
                Assert.EndsWith("User.Config.png", (string)menu["childNodes"][0]["icon"]);
            }
        }

        [Fact]
        public void InputDisable_IsolatesTheInputStickily()
        {
            var disable = CommandRegistry.GetCommands(typeof(Input)).Single(c => c.CommandName == "Disable");
            var command = disable.ActionToPerform(typeof(Input), NaturalKey.Create(1, EntityType.Input, 3).ToString(), TimeSpan.Zero);
            var action = (IsolateAction)typeof(InvokeActionCommand).GetField("action", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(command);
            Assert.Equal(ActionPredicate.TurnOn, action.OnAssert);
            Assert.True(action.Sticky);
        }

        [Fact]
        public void NamedActionOn_AssertsTheAction()
        {
            var on = CommandRegistry.GetCommands(typeof(NamedAction)).Single(c => c.CommandName == "On");
            var command = on.ActionToPerform(typeof(NamedAction), "5", TimeSpan.Zero);
            Assert.True((bool)typeof(InvokeNamedActionCommand).GetField("activate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(command));
        }

        [Fact]
        public void EntitySchema_ShowsOnlyTheCredentialFieldsTheWebInterfaceEdits()
        {
            ORMTypeInfo.Get(typeof(Card));
            ORMTypeInfo.Get(typeof(RfRemote));
            var builder = new SchemaBuilder(null);

            var card = builder.BuildRootSchema(nameof(Card)).Schemas.Select(s => s.FieldName).OrderBy(n => n);
            Assert.Equal(new[] { "ExpiryDateTime", "FacilityCode", "StartDateTime", "State" }, card);

            var remote = builder.BuildRootSchema(nameof(RfRemote)).Schemas.Select(s => s.FieldName).OrderBy(n => n);
            Assert.Equal(new[] { "FacilityCode", "FobDataHex", "StartDateTime" }, remote);
        }
    }
}
