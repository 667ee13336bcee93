using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using ActionCommands;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.WebInterface.Controllers;
using IXLAVO.ORM;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json.Linq;
using Owin;
using Xunit;
using static IXLAVO.Integriti.SharedTypes.ServerInformation;

namespace Security.Tests
{
    public class CredentialControllerTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public CredentialControllerTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        /// <summary>The web interface's server side over the test database; one operator signs in.</summary>
        class Server : IWebInterfaceEnvironment
        {
            readonly ConnectionManager _manager;
            public Server(ConnectionManager manager) { _manager = manager; }

            public AuthSessionState Authenticate(AuthSession credential)
                => credential.Password == "s3cret"
                    ? new AuthSessionState { Authenticated = true, Operator = new Operator { ID = 7, Name = "Clerk", UserName = "clerk" }, OperatorPermission = new Permissions(), Message = "Success" }
                    : new AuthSessionState { Message = "Bad credentials" };
            public ISession OpenSession(WebSession session) => _manager.GetSession();
            public ISession CreateSession() => _manager.GetSession();
            public ISession OpenReadSession(WebSession session) => _manager.GetSession();
            public ISession OpenWriteSession(WebSession session) => _manager.GetSession();
            public void Logout(WebSession session) { }
            public long GetUtcTicks() => DateTime.UtcNow.Ticks;
            public event EventHandler<TypesChangedEventArgs> MessageReceived { add { } remove { } }
            public event EventHandler<ControlMessageEventArgs> OperatorChanged { add { } remove { } }
            public event EventHandler<GeneratedTimeEventArgs> StatusChanged { add { } remove { } }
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
            public override IEnumerator<FeaturePermissions> GetEnumerator() { yield return new FeaturePermissions(); }
        }

        /// <summary>The web interface's pipeline less the action log filter, whose lines are hidden strings.</summary>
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
                => _filters.GetFilters(configuration, actionDescriptor).Where(filter => !(filter.Instance is ActionLoggingFilter));
        }

        [Fact]
        public void GetOrInsertCard_FindsTheRegisteredCardOfThatTypeAndNumber()
        {
            var site = new SiteKeyword { Name = "Head office" };
            var template = new CardTemplate(1) { Name = "Staff cards" };
            var user = new User(1) { FirstName = "Ann", SecondName = "Lee" };
            var card = new Card { CardType = template, CardNumber = "4711", User = user, Site = site };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
                session.Save(template);
                session.Save(user);
                session.Save(card);
            }

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/wi/";
            probe.Stop();
            var options = new StartOptions();
            options.Urls.Add(url);
            var startup = new OwinStartup(new IXLAVO.Integriti.Common.Communication.WebInterfaceServiceSettings { CustomPrefix = "wi" }, new Server(_db.Manager));
            using (WebApp.Start(options, app => startup.Configure(new WithoutActionLog(app))))
            using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
            {
                HttpResponseMessage Post(string path, string body, string cookie = null)
                {
                    var request = new HttpRequestMessage(HttpMethod.Post, url + path) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
                    if (cookie != null) request.Headers.Add("Cookie", cookie);
                    return client.SendAsync(request).Result;
                }

                var login = Post("api/User/login", "{\"userName\":\"clerk\",\"password\":\"s3cret\"}");
                var cookie = login.Headers.GetValues("Set-Cookie").Single().Split(';')[0];

                JObject Ask(CardTemplate type) => JObject.Parse(Post("api/Credential/GetOrInsertCard",
                    "{\"CardType\":{\"Type\":\"CardTemplate\",\"Id\":\"" + type.ID + "\"},\"CardNumber\":\"4711\",\"SiteId\":0}", cookie).Content.ReadAsStringAsync().Result);

                var found = Ask(template);
                Assert.True((bool)found.GetValue("AlreadyRegistered", StringComparison.OrdinalIgnoreCase));
                Assert.Equal(card.ID.ToString(), (string)found.GetValue("ID", StringComparison.OrdinalIgnoreCase));
                Assert.Equal(user.ToString(), (string)found.GetValue("User", StringComparison.OrdinalIgnoreCase));

                var notCard = JObject.Parse(Post("api/Credential/GetOrInsertCard",
                    "{\"CardType\":{\"Type\":\"User\",\"Id\":\"" + user.ID + "\"},\"CardNumber\":\"4711\",\"SiteId\":0}", cookie).Content.ReadAsStringAsync().Result);
                Assert.False(string.IsNullOrEmpty((string)notCard.GetValue("ErrorMsg", StringComparison.OrdinalIgnoreCase)));
            }
        }
    }
}
