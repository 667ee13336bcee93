using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using App.Mqtt;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.XML;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using Scheduling;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Scheduled actions doing their work: each test runs one action kind the way the scheduler does.
    /// </summary>
    [Collection("Scheduler")]
    public class ScheduledActionTests
    {
        [Fact]
        public void StoredRunProgramActionRunsTheCommand()
        {
            var file = Path.Combine(Path.GetTempPath(), "k021-run-" + Guid.NewGuid().ToString("N") + ".txt");
            var action = new RunExternalProgramTaskAction
            {
                ProgramToRunPath = "/bin/sh",
                CommandLineArguments = "-c \"echo ran > " + file + "\"",
                MillisecondsToWait = 10000
            };
            ApplicationDbConnection.Instance = new ApplicationDbConnection(() => null, new Operator(), Guid.Empty);

            // The dispatcher's path: the definition as stored (XML), read back and run.
            TaskAction.ExecuteSerializedAction(action.SerializeItem<TaskAction>(), new ContextBase());

            Assert.Equal("ran", File.ReadAllText(file).Trim());
            File.Delete(file);
        }

        [Fact]
        public void HttpRequestActionPostsItsBodyToTheListener()
        {
            int port = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/sched/");
                listener.Start();
                var served = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(ctx.Request.InputStream))
                    {
                        body = reader.ReadToEnd();
                    }
                    var reply = System.Text.Encoding.UTF8.GetBytes("pong");
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                    return (ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, ctx.Request.QueryString["x"], body);
                });

                var action = new SendHTTPRequestTaskAction
                {
                    Address = "127.0.0.1",
                    Port = port,
                    Prefix = "sched",
                    Path = "ping?x=1",
                    RequestType = RestClient.RequestType.Post,
                    Body = "hello"
                };

                Assert.True(action.Execute(new ContextBase()));
                Assert.True(served.Wait(10000));
                Assert.Equal(("POST", "/sched/ping", "1", "hello"), served.Result);
            }
        }

        [Fact]
        public void HttpRequestActionAnswersADigestChallengeWithItsBody()
        {
            int port = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/sched/");
                listener.Start();
                var served = Task.Run(() =>
                {
                    var challenge = listener.GetContext();
                    new StreamReader(challenge.Request.InputStream).ReadToEnd();
                    challenge.Response.StatusCode = 401;
                    challenge.Response.AddHeader("WWW-Authenticate", "Digest realm=\"Door Controller\", nonce=\"dcd98b71/02dd2f0e==\", qop=\"auth\", opaque=\"5ccc069c\"");
                    challenge.Response.Close();

                    // The retry's digest is checked as the device does (RFC 2617, qop auth); the login has no password.
                    var ctx = listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(ctx.Request.InputStream))
                    {
                        body = reader.ReadToEnd();
                    }
                    var fields = Regex.Matches(ctx.Request.Headers["Authorization"] ?? "", @"(\w+)=""?([^"",]*)""?")
                        .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
                    string Field(string name) => fields.TryGetValue(name, out var value) ? value : null;
                    string expected = Md5($"{Md5("admin:Door Controller:")}:{Field("nonce")}:{Field("nc")}:{Field("cnonce")}:{Field("qop")}:{Md5("POST:" + Field("uri"))}");
                    bool valid = Field("response") == expected && Field("nonce") == "dcd98b71/02dd2f0e==" && Field("opaque") == "5ccc069c";
                    ctx.Response.StatusCode = valid ? 200 : 403;
                    ctx.Response.Close();
                    return (valid, body);
                });

                var action = new SendHTTPRequestTaskAction
                {
                    Address = "127.0.0.1",
                    Port = port,
                    Prefix = "sched",
                    Path = "door",
                    RequestType = RestClient.RequestType.Post,
                    AuthenticationType = RestClient.AuthenticationType.Digest,
                    Name = "admin",
                    Body = "open"
                };

                Assert.True(action.Execute(new ContextBase()));
                Assert.True(served.Wait(10000));
                Assert.Equal((true, "open"), served.Result);
            }
        }

        [Fact]
        public void LocallyFlaggedProgramRunsOnTheWorkstationOnly()
        {
            var file = Path.Combine(Path.GetTempPath(), "k021-local-" + Guid.NewGuid().ToString("N") + ".txt");
            var action = new RunExternalProgramTaskAction
            {
                ProgramToRunPath = "/bin/sh",
                CommandLineArguments = "-c \"echo ran > " + file + "\"",
                MillisecondsToWait = 10000,
                ExecuteLocally = true
            };

            // The server (no client application) leaves it to the workstation.
            Assert.True(action.Execute(new ContextBase()));
            Assert.False(File.Exists(file));

            Application.CurrentApplication = new Application();
            try
            {
                Assert.True(action.Execute(new ContextBase()));
            }
            finally
            {
                Application.CurrentApplication = null;
            }
            Assert.Equal("ran", File.ReadAllText(file).Trim());
            File.Delete(file);
        }

        [Fact]
        public void RunProgramActionResolvesItsArgumentsAgainOnItsSecondRun()
        {
            var file = Path.Combine(Path.GetTempPath(), "k021-args-" + Guid.NewGuid().ToString("N") + ".txt");
            var action = new RunExternalProgramTaskAction
            {
                ProgramToRunPath = "/bin/sh",
                CommandLineArguments = "-c \"echo {Door} >> " + file + "\"",
                MillisecondsToWait = 10000
            };

            Assert.True(action.Execute(new DoorContext { Door = "front" }));
            Assert.True(action.Execute(new DoorContext { Door = "back" }));

            Assert.Equal(new[] { "front", "back" }, File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void HttpRequestActionResolvesItsPathAgainOnItsSecondRun()
        {
            int port = FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add($"http://127.0.0.1:{port}/sched/");
                listener.Start();
                var served = Task.Run(() => Enumerable.Range(0, 2).Select(_ =>
                {
                    var ctx = listener.GetContext();
                    var reply = System.Text.Encoding.UTF8.GetBytes("pong");
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                    return ctx.Request.QueryString["x"];
                }).ToList());

                var action = new SendHTTPRequestTaskAction
                {
                    Address = "127.0.0.1",
                    Port = port,
                    Prefix = "sched",
                    Path = "ping?x={Door}",
                    RequestType = RestClient.RequestType.Post,
                    Body = "hello"
                };

                Assert.True(action.Execute(new DoorContext { Door = "front" }));
                Assert.True(action.Execute(new DoorContext { Door = "back" }));
                Assert.True(served.Wait(10000));
                Assert.Equal(new[] { "front", "back" }, served.Result);
            }
        }

        /// <summary>A context with one value for the actions' format strings to take.</summary>
        private sealed class DoorContext : ContextBase
        {
            public string Door { get; set; }
        }

        private static string Md5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return string.Concat(md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        [Fact]
        public void SyncTimeWithoutControllersAsksAllControllers()
        {
            var env = FakeServiceContext.Install();

            Assert.True(new SyncTimeTaskAction().Execute(new ContextBase()));

            var msg = Assert.IsType<ControllerOperationMessage>(env.Sent.Single());
            Assert.Equal(ControllerOperationMessage.Operation.QueryDateTimeWithRetry, msg.Action);
            Assert.Equal(0, msg.ControllerID);
        }

        [Fact]
        public void SyncTimeAsksEachSelectedController()
        {
            var env = FakeServiceContext.Install();
            var action = new SyncTimeTaskAction
            {
                Controllers = new List<SyncTimeTaskAction.ControllerStub> { new SyncTimeTaskAction.ControllerStub { ID = 3 }, new SyncTimeTaskAction.ControllerStub { ID = 7 } }
            };

            Assert.True(action.Execute(new ContextBase()));

            Assert.Equal(new[] { 3, 7 }, env.Sent.Cast<ControllerOperationMessage>().Select(m => m.ControllerID));
        }

        [Fact]
        public void StartGuardTourRefusesWithoutTheLicensedFeature()
        {
            FakeServiceContext.Install();

            Assert.Throws<LicensingException>(() => new StartGuardTourTaskAction().Execute(new ContextBase()));
        }

        [Fact]
        public void DelayActionWaitsForItsTime()
        {
            var watch = Stopwatch.StartNew();

            Assert.True(new DelayTaskAction { DelayTime = TimeSpan.FromMilliseconds(1500) }.Execute(new ContextBase()));

            Assert.True(watch.ElapsedMilliseconds >= 1500);
        }

        [Fact]
        public void DelayActionWaitsAgainOnItsSecondRun()
        {
            var action = new DelayTaskAction { DelayTime = TimeSpan.FromMilliseconds(500) };
            Assert.True(action.Execute(new ContextBase()));

            var watch = Stopwatch.StartNew();

            Assert.True(action.Execute(new ContextBase()));

            Assert.True(watch.ElapsedMilliseconds >= 500);
        }

        [Fact]
        public void StoredInvokeCommandActionSendsToItsConfiguredDevice()
        {
            var device = new GenericIntegratedDevice { PluginGuid = Guid.NewGuid() };
            var server = new ServerInstance();
            var env = FakeServiceContext.Install();
            env.Server = server;
            env.Session = Answering<ISession>.Create(call =>
                call.MethodName == nameof(ISession.GetObject) && Equals(call.InArgs[0], device.ID) ? (object)device : null);
            var stored = new IntegratedDeviceInvokeCommandTaskAction { Destination = device, CommandData = "open" }.SerializeItem<TaskAction>();

            // The dispatcher's path: the definition as stored (XML) has no Destination, only its ID.
            var action = (IntegratedDeviceInvokeCommandTaskAction)SerializeHelper.DeserializeItem<TaskAction>(stored);
            Assert.True(action.Execute(new ContextBase()));

            var msg = Assert.IsType<IntegrationInvokeCommandMsg>(env.Sent.Single());
            Assert.Equal(device.ID, msg.DeviceID);
            Assert.Equal(device.PluginGuid, msg.ReferencePluginID);
            Assert.Equal("open", msg.CommandData);
        }

        [Fact]
        public void ControllerActionSendsItsStoredXmlWhenItIsNoAction()
        {
            var env = FakeServiceContext.Install();
            env.Session = Answering<ISession>.Create(call => call.MethodName == nameof(ISession.CreateXMLSerializer) ? new DBObjectXMLSerializer(null) : null);
            env.Answer = m => new InvokeActionStatusMessage(Guid.Empty, 0, AsyncOperationState.DoneOK, InvokeActionStatusMessage.ActionErrors.None, "");
            var stored = new DBObjectXMLSerializer(null).Serialize(new Area());

            Assert.True(new ControllerActionTaskAction { ActionToSendXML = stored }.Execute(new ContextBase()));

            Assert.Equal(stored, Assert.IsType<InvokeActionMessage>(env.Sent.Single()).ActionXml);
        }

        [Fact]
        public void ContextUserMessageGoesOnlyToThatRunsUser()
        {
            var users = new[] { new User(1), new User(2) };
            users[0].CustomFieldValues.Add(new StringCustomFieldValue { FieldDefinitionID = 5, Value = "ann@site" });
            users[1].CustomFieldValues.Add(new StringCustomFieldValue { FieldDefinitionID = 5, Value = "bob@site" });
            var saved = new List<CommunicationMessage>();
            var env = FakeServiceContext.Install();
            env.Session = Answering<ISession>.Create(call =>
            {
                switch (call.MethodName)
                {
                    case nameof(ISession.GetObject): return call.InArgs[0] is long id ? users.Single(u => u.ID == id) : (object)new CommunicationService();
                    case nameof(ISession.BeginTransaction): return Answering<ITransaction>.Create(_ => null);
                    case nameof(ISession.GetDatabaseUTCNow): return DateTime.UtcNow;
                    case nameof(ISession.Save): saved.Add((CommunicationMessage)call.InArgs[0]); return null;
                    default: return null;
                }
            });
            var action = new SendCommunicationMessageTaskAction { Message = new EmailCommunicationMessage(), UseContextUser = true, ContextCustomFieldID = 5 };

            Assert.True(action.Execute(new ContextBase(users[0])));
            Assert.True(action.Execute(new ContextBase(users[1])));

            Assert.Equal(new[] { "ann@site", "bob@site" }, saved.Select(m => m.Destination));
        }

        /// <summary>A stand-in of interface T whose every call is answered by the given function.</summary>
        private sealed class Answering<T> : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> answer;

            private Answering(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { this.answer = answer; }

            public static T Create(Func<IMethodCallMessage, object> answer) => (T)new Answering<T>(answer).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(answer(call), null, 0, call.LogicalCallContext, call);
            }
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// The scheduler's host as the actions see it: messages they broadcast are kept, no features are licensed.
        /// </summary>
        private sealed class FakeServiceContext : IServiceContext, IMessagingServices
        {
            public readonly List<Message> Sent = new List<Message>();

            public static FakeServiceContext Install()
            {
                var env = new FakeServiceContext();
                SchedulerService.Initialize(env);
                return env;
            }

            /// <summary>The reply the far side gives to a broadcast message, or null for none.</summary>
            public Func<Message, Message> Answer;

            public IMessagingServices Messaging => this;
            public void BroadcastMessage(Message message)
            {
                Sent.Add(message);
                var reply = Answer?.Invoke(message);
                if (reply != null)
                {
                    reply.RequestID = message.ID;
                    MessageReceived?.Invoke(this, new MessageReceivedEventArgs(reply));
                }
            }
            public void BroadcastMessages(IEnumerable<Message> messages) => Sent.AddRange(messages);
            public bool IsFeatureEnabled(FeatureType feature) => false;
            public ISession Session;
            public ISession GetSession() => Session;
            public event EventHandler<MessageReceivedEventArgs> MessageReceived;
            public void Initialize() { }
            public void Start() { }
            public void Stop() { }
            public void Dispose() { }
            public void AnswerRequest(RequestFilterMessage request, Message answer) => throw new NotSupportedException();
            public IApi GetApi() => throw new NotSupportedException();
            public IApi GetApi(Operator op) => throw new NotSupportedException();
            public IPersistenceContext PersistenceContext => throw new NotSupportedException();
            public ServerInstance Server { get => server ?? throw new NotSupportedException(); set => server = value; }
            private ServerInstance server;
            public Guid Id => Guid.Empty;
            public string Name => "test";
            public DriverConfiguration DriverSettings => throw new NotSupportedException();
            public void ConfigureDriver(DriverConfiguration configuration, string connectionString, bool createDatabase, bool upgradeDatabase, string server = "", string database = "", string options = "") => throw new NotSupportedException();
            public void ApplyDriverConfiguration(DriverConfiguration configuration, string connectionString) => throw new NotSupportedException();
            public void SubmitReview(Review review) => throw new NotSupportedException();
            public int CountMatching(FilterExpression filter) => throw new NotSupportedException();
            public int CountMatching(List<Guid> ids) => throw new NotSupportedException();
            public int GetCountForDate(DateTime date) => throw new NotSupportedException();
            public int GetCountBeforeDate(DateTime date) => throw new NotSupportedException();
            public void EnableFeature(FeatureType feature) => throw new NotSupportedException();
            public string GetDescription() => throw new NotSupportedException();
            public FileScanResult ScheduleReportTask(ExecuteReportTaskAction action) => throw new NotSupportedException();
            public EvidenceItem GetEvidenceItem(Guid id) => throw new NotSupportedException();
            public Guid SaveEvidenceFile(EvidenceItem item, byte[] data) => throw new NotSupportedException();
            public SiteDefaults GetSiteDefaults(int siteId) => throw new NotSupportedException();
            public List<IntegratedDeviceWithAssociation> GetIntegratedDevices(IEnumerable<TypedIdentifier> identifiers, bool includeAssociations = true) => throw new NotSupportedException();
        }
    }
}
