using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.MobileAccess.ServerAndClientCommon;
using IXLAVO.MobileAccess.WebApiClientToolkits;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests
{
    public class AcsClientTests
    {
        /// <summary>Answers the ACS routes the way the mobile-access server would.</summary>
        private sealed class AcsServer : HttpMessageHandler
        {
            public string LastInvocationToken;

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                object reply;
                if (request.RequestUri.AbsolutePath.EndsWith("/ACS/Login"))
                {
                    SecurityUtilities.ParseAcsLoginRequestHeadersAuthorizationParameter(request.Headers.Authorization.Parameter, out _, out _, out string password);
                    reply = password == "pw" ? new DtoMessage { AuthenticationToken = "T1" } : new DtoMessage { ErrorMessage = "bad", EventSeverity = EventSeverity.Error };
                }
                else
                {
                    var invocation = JsonConvert.DeserializeObject<DtoWebApiInvocation>(await request.Content.ReadAsStringAsync());
                    LastInvocationToken = invocation.AuthenticationToken;
                    reply = new DtoMessage { ErrorMessage = "offline", ErrorType = InteractionBetweenSystemsErrorType.AcsOffline, EventSeverity = EventSeverity.Error };
                }
                return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(JsonConvert.SerializeObject(reply), Encoding.UTF8, "application/json") };
            }
        }

        [Fact]
        public async Task LoginKeepsTheTokenAndAnErrorReplyThrows()
        {
            var server = new AcsServer();
            WebApiClient.HttpMessageHandler = server;
            try
            {
                var client = new AcsClient("http://127.0.0.1:9/api/");

                Assert.Equal(AuthenticationStatus.Authenticated, await client.Login(Guid.NewGuid(), "gate1", "pw"));
                var error = await Assert.ThrowsAsync<InteractionBetweenSystemsException>(() => client.AcsSendsChangedCredentials(new DtoAcsSendsChangedCredentials()));

                Assert.Equal("T1", server.LastInvocationToken);
                Assert.Equal(InteractionBetweenSystemsErrorType.AcsOffline, error.ErrorType);
                await Assert.ThrowsAsync<LoginException>(() => new AcsClient("http://127.0.0.1:9/api/").Login(Guid.NewGuid(), "gate1", "wrong"));
            }
            finally
            {
                WebApiClient.HttpMessageHandler = null;
            }
        }
    }
}
