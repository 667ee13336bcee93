using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Axis2NPlugin;
using Axis2NPlugin.PluginDescription;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class Axis2NPluginTests
    {
        /// <summary>The host side the plug-in reports to; it has no licence to hand out.</summary>
        private class TestHost : IHostInterface, IIntercomInterface
        {
            public readonly List<EventData> Events = new List<EventData>();
            public readonly List<IntercomQueueElement> Queue = new List<IntercomQueueElement>();
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { lock (Events) Events.Add(data); }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
            public void NotifyQueueUpdate(Guid deviceId, IEnumerable<IntercomQueueElement> queueData) { lock (Queue) Queue.AddRange(queueData); }
        }

        /// <summary>
        /// The intercom on 127.0.0.1 (its HTTP port is 80, as the settings fix it): it records each
        /// request's path and query and answers with the test's JSON for that function.
        /// </summary>
        private sealed class IntercomServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly Func<string, string, string> _answer;
            public readonly List<string> Requests = new List<string>();

            public IntercomServer(Func<string, string, string> answer)
            {
                _answer = answer;
                _listener.Prefixes.Add("http://127.0.0.1:80/");
                _listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        var context = _listener.GetContext();
                        var function = context.Request.Url.AbsolutePath.TrimStart('/');
                        var query = context.Request.Url.Query;
                        lock (Requests) Requests.Add(function + query);
                        var bytes = System.Text.Encoding.UTF8.GetBytes(_answer(function, query) ?? "{\"success\":true}");
                        context.Response.ContentType = "application/json";
                        context.Response.Close(bytes, false);
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }

            public string[] Seen() { lock (Requests) return Requests.ToArray(); }

            public void Dispose() => _listener.Close();
        }

        private readonly TestHost host = new TestHost();
        private readonly Axis2NPluginDescription description;
        private readonly DeviceInfo system;
        private readonly DeviceInfo station;

        public Axis2NPluginTests()
        {
            // The test runner has no entry assembly to read the host's version from.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, (bool?)false);
            description = (Axis2NPluginDescription)new Axis2NPluginHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            description.InitialiseQueueMonitoring(host);
            system = new DeviceInfo { ID = Guid.NewGuid(), Name = "Intercoms", DeviceType = DeviceType.Audio };
            system.Attributes = description.SerializeDeviceAttributes(system, new IntercomConnectionDetails { Address = "127.0.0.1", Name = "admin", Password = "secret" });
            station = new DeviceInfo { ID = Guid.NewGuid(), Id = "SN1", Name = "Gate", DeviceType = DeviceType.Intercom, ParentDevice = system };
            station.Attributes = description.SerializeDeviceAttributes(station, new Axis2NIntercomDetails { Address = "127.0.0.1", Name = "api", Password = "pw" });
            system.ChildDevices.Add(station);
        }

        private Axis2NHTTPManager Manager() => new Axis2NHTTPManager(new LoggingOracle("Axis2N", host),
            IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(station.Attributes),
            IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(system.Attributes));

        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++) Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public void DescriptionOffersTheCallTransitionsAndTheEightCommandsOnTheIntercom()
        {
            var transitions = description.GetSupportedTransitions();
            Assert.Contains(Transitions.CallRinging, transitions);
            Assert.Contains(Transitions.CallConnected, transitions);

            Assert.Equal(8, description.GetCommands(new DeviceInfo { DeviceType = DeviceType.Intercom }).Count);
            Assert.Null(description.GetCommands(new DeviceInfo { DeviceType = DeviceType.Audio }));
        }

        [Fact]
        public void ConnectionRefreshCommandsAndViewerNeedTheVersionLicence()
        {
            using (var intercom = new IntercomServer((f, q) => null))
            {
                Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(system));
                Assert.False(Axis2NPersistedConnection.PersistedConnectionEnabled(system.ID));
                Assert.ThrowsAny<Exception>(() => description.RefreshChildDevices(system));
                Assert.ThrowsAny<Exception>(() => description.InvokeCommand(station, (long)Axis2NCommandType.RestartSystem, null));
                Assert.ThrowsAny<Exception>(() => description.AnswerCall(station, "call:5"));
                Assert.Empty(intercom.Seen());
            }

            var viewer = (IDeviceViewer)description.CreateDeviceConnection(station);
            using (var panel = new Panel())
            {
                Assert.ThrowsAny<Exception>(() => viewer.InitialiseUI(panel, null));
                Assert.Empty(panel.Controls);
            }
        }

        public static IEnumerable<object[]> Calls => new[]
        {
            new object[] { (Func<Axis2NHTTPManager, Axis2NHTTPReply>)(m => m.SendCallAnswerCommand("5")), "call_answer?session=5" },
            new object[] { (Func<Axis2NHTTPManager, Axis2NHTTPReply>)(m => m.SendCallHangupCommand("5")), "call_hangup?session=5" },
            new object[] { (Func<Axis2NHTTPManager, Axis2NHTTPReply>)(m => m.SendSwitchControlCommand("2", "trigger")), "switch_control?switch_id=2&action=trigger" },
            new object[] { (Func<Axis2NHTTPManager, Axis2NHTTPReply>)(m => m.SendChangeOutputControlCommand("relay1", "active")), "output_control?port=relay1&action=active" },
            new object[] { (Func<Axis2NHTTPManager, Axis2NHTTPReply>)(m => m.SendRestartSystemCommand()), "restart" },
            new object[] { (Func<Axis2NHTTPManager, Axis2NHTTPReply>)(m => m.SendAudioTestCommand()), "audio_test" },
        };

        /// <summary>Behind the invoker's version licence: the intercom calls each command makes.</summary>
        [Theory]
        [MemberData(nameof(Calls))]
        public void EachIntercomCallReachesItsApiFunction(Func<Axis2NHTTPManager, Axis2NHTTPReply> call, string request)
        {
            using (var intercom = new IntercomServer((f, q) => null))
            using (var manager = Manager())
            {
                Assert.True(call(manager).Success);
                Assert.Equal(new[] { request }, intercom.Seen());
            }
        }

        [Fact]
        public void DialAnswersWithTheSessionAndErrorsComeBackInTheReply()
        {
            using (var intercom = new IntercomServer((f, q) => q.Contains("number=bad")
                       ? "{\"success\":false,\"error\":{\"code\":\"14\",\"param\":\"number\",\"description\":\"invalid number\"}}"
                       : "{\"success\":true,\"result\":{\"session\":7}}"))
            using (var manager = Manager())
            {
                Assert.Equal(7, manager.SendCallDialCommand("1234").Result.Session);
                var refused = manager.SendCallDialCommand("bad");
                Assert.False(refused.Success);
                Assert.Equal("14", refused.Error.Code);
                Assert.Equal("invalid number", refused.Error.Description);
                Assert.Equal("call_dial?number=1234", intercom.Seen()[0]);
            }
        }

        [Fact]
        public void SnapshotAddressCarriesTheIntercomsLogin()
        {
            var details = IntegrationSerializeHelper.DeserializeItem<Axis2NIntercomDetails>(station.Attributes);
            using (var manager = Manager())
            {
                var uri = manager.GenerateSnapshotRequestUri("640", "480", "1", details);
                Assert.Equal("http://api:pw@127.0.0.1/image_snapshot?width=640&height=480&fps=1", uri.AbsoluteUri);
            }
        }

        private static string Answer(string function, string query, Func<string> pull) => function switch
        {
            "system_info" => "{\"success\":true,\"result\":{\"serialNumber\":\"SN1\",\"deviceName\":\"Gate\"}}",
            "phone_status" => "{\"success\":true,\"result\":{\"accounts\":[{\"account\":\"1\",\"sipNumber\":\"100\",\"registered\":true}]}}",
            "call_status" => "{\"success\":true,\"result\":{\"sessions\":[]}}",
            "event_subscribe" => "{\"success\":true,\"result\":{\"id\":\"77\"}}",
            "event_caps" => "{\"success\":true,\"result\":{\"events\":[\"CallStateChanged\"]}}",
            "event_pull" => pull(),
            _ => null,
        };

        private const string NoEvents = "{\"success\":true,\"result\":{\"events\":[]}}";

        /// <summary>Behind the description's version licence: the connection it starts once licensed.</summary>
        [Fact]
        public void ConnectionPullsAStationsCallEventsIntoTheQueueAndUnsubscribesWhenStopped()
        {
            var pulls = 0;
            using (var intercom = new IntercomServer((f, q) => Answer(f, q, () => Interlocked.Increment(ref pulls) == 1
                       ? "{\"success\":true,\"result\":{\"events\":[{\"id\":1,\"utcTime\":60,\"event\":\"CallStateChanged\",\"params\":{\"direction\":\"incoming\",\"state\":\"ringing\",\"sessionId\":\"5\",\"sipuri\":\"sip:100@127.0.0.1\"}}]}}"
                       : NoEvents)))
            {
                Axis2NPersistedConnection.BeginPersistedConnection(system);
                try
                {
                    WaitFor(() => { lock (host.Queue) return host.Queue.Count > 0; });
                    var call = host.Queue.Single();
                    Assert.Equal(QueueType.CallRequest, call.ElementQueueType);
                    Assert.Equal("SN1||5", call.ElementSetupData);
                    Assert.Equal(station.ID.ToString(), call.ElementStationName);
                    lock (host.Events)
                    {
                        Assert.Contains(host.Events, e => e.Transition == Transitions.CallRinging && e.Device == station);
                        Assert.Contains(host.Events, e => e.Transition == Transitions.CallRequested && e.Message.Contains("Incoming ringing"));
                    }
                    Assert.Contains("event_pull?id=77&timeout=0", intercom.Seen());

                    Assert.Contains(Transitions.CallConnected, description.GetEnabledTransitions(system));
                }
                finally
                {
                    description.StopPersistedConnection(system.ID);
                }
                Assert.False(Axis2NPersistedConnection.PersistedConnectionEnabled(system.ID));
                Assert.Contains("event_unsubscribe?id=77", intercom.Seen());
            }
        }

        [Fact]
        public void ExpiredSubscriptionIsRenewedAndPulledWithTheNewId()
        {
            var pulls = 0;
            using (var intercom = new IntercomServer((f, q) => f == "event_subscribe" && pulls > 0
                       ? "{\"success\":true,\"result\":{\"id\":\"78\"}}"
                       : Answer(f, q, () => Interlocked.Increment(ref pulls) == 1
                           ? "{\"success\":false,\"error\":{\"code\":\"12\",\"param\":\"id\"}}"
                           : NoEvents)))
            {
                Axis2NPersistedConnection.BeginPersistedConnection(system);
                try
                {
                    WaitFor(() => intercom.Seen().Contains("event_pull?id=78&timeout=0"));
                }
                finally
                {
                    description.StopPersistedConnection(system.ID);
                }
            }
        }
    }
}
