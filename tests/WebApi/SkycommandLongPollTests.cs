using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using IXLAVO.Integriti.Common.Communication;

using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.App_Start;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Middlewares;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services;
using IXLAVO.ORM;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json;
using Owin;
using Xunit;

namespace Security.Tests
{
    public class SkycommandLongPollTests
    {
        class Messaging : IMessagingServices
        {
            public event EventHandler<MessageReceivedEventArgs> MessageReceived;
            public void Receive(Message m) => MessageReceived?.Invoke(this, new MessageReceivedEventArgs(m));
            public void Initialize() { }
            public void Start() { }
            public void Stop() { }
            public void BroadcastMessage(Message message) => Receive(message);
            public void BroadcastMessages(IEnumerable<Message> messages) { foreach (var m in messages) Receive(m); }
            public void AnswerRequest(RequestFilterMessage request, Message answer) => Receive(answer);
            public void Dispose() { }
        }

        class Database : ISessionProvider
        {
            public readonly Messaging Bus = new Messaging();
            public ISession GetSession() => throw new NotSupportedException();
            public IMessagingServices MessagingServices => Bus;
        }

        class Host : IRootServiceProvider
        {
            public readonly byte[] Key = Encoding.ASCII.GetBytes("0123456789abcdef0123456789abcdef");
            public readonly Database Db = new Database();
            public SkycommandshipServiceSettings ServiceSettings { get; } = new SkycommandshipServiceSettings();
            public SkycommandshipServiceData GetServiceData() => null;
            public ISessionProvider GetDBManager() => Db;
            public void EnsureCustomFieldsAreLoaded() { }
            public void ConfigureOptions<T>(T option) where T : class
            {
                if (option is SimpleJwtServiceConfig jwt) jwt.SigningKey = Key;
                if (option is LongPollConfig poll) poll.MaxLongPollDelayMs = 5000;
            }
            public IReviewManager GetReviewManager() => null;
            public IUserPermissionOracle GetPermissionOracle() => null;
            public IServiceStatusReflector GetServiceStatusReflector() => null;
        }

        class WithoutTrafficLog : IAppBuilder
        {
            readonly IAppBuilder _app;
            public WithoutTrafficLog(IAppBuilder app) { _app = app; }
            public IAppBuilder Use(object middleware, params object[] args)
                => Equals(middleware, typeof(TrafficLogger)) ? this : _app.Use(middleware, args);
        }

        [Fact]
        public void LongPoll_AnswersWithTheStatusOfTheCallersActionOnly()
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
                var mine = Guid.NewGuid();
                var body = JsonConvert.SerializeObject(new LongPollRequest { ActionStatusParams = new LiveActionStatusQueryParameters { Enabled = true, OriginatorId = mine } },
                                                       Defaults.DefaultJsonSerializerSettings);
                var request = new HttpRequestMessage(HttpMethod.Post, url + "api/LongPoll/Update") { Content = new StringContent(body, Encoding.UTF8, "application/json") };
                var jwt = new JwtSecurityToken("Integriti.Skycommand.Server", "Integriti.Skycommand.Clients",
                    new[] { new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()) },
                    DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(10),
                    new SigningCredentials(new SymmetricSecurityKey(host.Key), SecurityAlgorithms.HmacSha256Signature));
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", new JwtSecurityTokenHandler().WriteToken(jwt));
                var pending = client.SendAsync(request);

                // The poll listens only once the request is in, so the statuses are sent until it answers.
                while (!pending.Wait(100))
                {
                    host.Db.Bus.Receive(new InvokeActionStatusMessage(Guid.NewGuid(), 1, AsyncOperationState.DoneOK, InvokeActionStatusMessage.ActionErrors.OK, "other"));
                    host.Db.Bus.Receive(new InvokeActionStatusMessage(mine, 1, AsyncOperationState.DoneFail, InvokeActionStatusMessage.ActionErrors.NoPermission, "mine"));
                }

                Assert.Equal(HttpStatusCode.OK, pending.Result.StatusCode);
                var response = JsonConvert.DeserializeObject<LongPollResponse>(pending.Result.Content.ReadAsStringAsync().Result, Defaults.DefaultJsonSerializerSettings);
                Assert.NotEmpty(response.InvokeActionStatusMessages);
                Assert.All(response.InvokeActionStatusMessages, s =>
                {
                    Assert.Equal(mine, s.OriginatorID);
                    Assert.Equal(SkycommandActionStatusMessageDto.Results.Fail_No_Permission, s.Result);
                });
            }
        }
    }
}
