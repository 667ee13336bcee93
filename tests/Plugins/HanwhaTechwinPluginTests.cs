using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using HanwhaTechwinPlugin;
using IXLAVO.Integration.RTSP;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The camera plug-in (068) through its host and description, against a recorder's CGI on
    /// 127.0.0.1 that the test runs: each request is answered from the replies given for its
    /// "msubmenu" and recorded as its query.
    /// </summary>
    public class HanwhaTechwinPluginTests : IDisposable
    {
        private readonly HttpListener server = new HttpListener();
        private readonly int port;
        private readonly Dictionary<string, string> replies = new Dictionary<string, string>();
        private readonly BlockingCollection<string> requests = new BlockingCollection<string>();
        private readonly IPluginDescription plugin = new HanwhaTechwinPluginHost().GetPluginDescriptors().Single();
        private readonly DeviceInfo recorder;
        private readonly DeviceInfo camera;

        public HanwhaTechwinPluginTests()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Task.Run(() => Serve());

            plugin.Initialize(new Host());
            recorder = new DeviceInfo { ID = Guid.NewGuid(), Name = "NVR", DeviceType = plugin.RetrieveNewDeviceType() };
            recorder.Attributes = ((IUseDefaultConfigurationEditor)plugin).SerializeDeviceAttributes(recorder,
                new HanwhaTechwinRecorderData { Address = "127.0.0.1", Port = port, Name = "admin", Password = "secret", OnvifPort = 8554 });
            camera = new DeviceInfo { ID = Guid.NewGuid(), Id = 2, Name = "Gate", DeviceType = DeviceType.TcpIpDevice, ParentDevice = recorder,
                                      Attributes = IntegrationSerializeHelper.SerializeItem(new HanwhaTechwinCameraData()) };
        }

        public void Dispose() => server.Close();

        private void Serve()
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                try { context = server.GetContext(); }
                catch (Exception) { return; }
                var query = context.Request.Url.Query.TrimStart('?');
                requests.Add(context.Request.Url.AbsolutePath + "?" + Uri.UnescapeDataString(query));
                string body;
                lock (replies) replies.TryGetValue(context.Request.QueryString["msubmenu"] ?? "", out body);
                context.Response.ContentType = "application/json";
                context.Response.Close(Encoding.UTF8.GetBytes(body ?? "{}"), false);
            }
        }

        private string NextRequest()
        {
            Assert.True(requests.TryTake(out var request, 10000), "the recorder was not asked");
            return request;
        }

        [Fact]
        public void RefreshListsTheRecordersActiveSourcesAsCameras()
        {
            replies["videosource"] = "{\"VideoSources\":[{\"ID\":1,\"Name\":\"Gate\",\"State\":\"On\"},{\"ID\":2,\"Name\":\"Old\",\"State\":\"Deactive\"},{\"ID\":3,\"Name\":\" \",\"State\":\"On\"}]}";
            replies["deviceinfo"] = "{\"Model\":\"XRN\",\"DeviceType\":\"NVR\"}";
            replies["videoprofile"] = "{\"VideoProfiles\":[{\"ChannelIndex\":1,\"VideoProfiles\":[{\"Source\":1,\"Name\":\"Main\",\"ProfileType\":\"H264\",\"ProfileVersion\":4}]}]}";
            replies["videoprofilepolicy"] = "{\"VideoProfilePolicies\":[{\"Channel\":3,\"LatestMJPEGVersion\":7}]}";

            var cameras = ((IHasChildDevices)plugin).RefreshChildDevices(recorder);

            Assert.Equal(new[] { "Gate", "XRN - 3" }, cameras.Select(c => c.Name));
            Assert.Equal(new object[] { 1, 3 }, cameras.Select(c => c.Id));
            Assert.All(cameras, c => Assert.Equal(DeviceType.TcpIpDevice, c.DeviceType));
            var gate = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinCameraData>(cameras[0].Attributes);
            Assert.Equal("Main", gate.VideoProfiles.Single().Name);
            Assert.Equal(4, gate.MJPEGVersion);
            Assert.Equal(7, IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinCameraData>(cameras[1].Attributes).MJPEGVersion);
        }

        [Fact]
        public void PtzMovesScaleTheRequestSpeedAndAReleaseStopsTheCamera()
        {
            var ptz = (IAdvancedCCTVPtzControl)plugin;
            ptz.SendPTZCommand(new AdvancedCCTVPtzControlRequest(camera, PtzCommand.UpLeft, true) { Speed = 50 });
            Assert.Equal("/stw-cgi/ptzcontrol.cgi?msubmenu=continuous&action=control&channel=2&pan=-3&tilt=3", NextRequest());

            // No speed in the request: the recorder's pan speed (3 by default) is used.
            ptz.SendPTZCommand(new AdvancedCCTVPtzControlRequest(camera, PtzCommand.Right, true));
            Assert.Equal("/stw-cgi/ptzcontrol.cgi?msubmenu=continuous&action=control&channel=2&pan=3", NextRequest());

            ptz.SendPTZCommand(new AdvancedCCTVPtzControlRequest(camera, PtzCommand.Right, false));
            Assert.StartsWith("/stw-cgi/ptzcontrol.cgi?msubmenu=stop&action=control", NextRequest());

            ptz.SendPTZCommand(new AdvancedCCTVPtzControlRequest(camera, "5"));
            Assert.Equal("/stw-cgi/ptzcontrol.cgi?msubmenu=preset&action=control&channel=2&presetNo=5", NextRequest());
        }

        [Fact]
        public void CommandsSendTheCameraToAPresetAndRunATour()
        {
            var commands = (ICommandProvider)plugin;
            Assert.Equal(new long[] { 1, 2 }, commands.GetCommands(camera).Select(c => c.Command));

            Assert.True(commands.InvokeCommand(camera, 1, plugin.SerializePluginObject(new HanwhaTechwinPtzPresetCommandData { PresetNumber = 7 })));
            Assert.Equal("/stw-cgi/ptzcontrol.cgi?msubmenu=preset&action=control&channel=2&presetNo=7", NextRequest());

            Assert.True(commands.InvokeCommand(camera, 2, plugin.SerializePluginObject(new HanwhaTechwinPtzTourCommandData { TourNumber = 3, Start = false })));
            Assert.Equal("/stw-cgi/ptzcontrol.cgi?msubmenu=tour&action=control&channel=2&tourNo=3&protocol=Stop", NextRequest());
        }

        [Fact]
        public void ViewerPlaysTheRecordersLiveStreamWithItsSessionKey()
        {
            replies["deviceinfo"] = "{\"Model\":\"XRN\",\"DeviceType\":\"NVR\"}";
            replies["sessionkey"] = "{\"SessionKey\":42}";
            using (var panel = new Panel())
            {
                var viewer = (ICCTVVideoViewer)plugin.CreateDeviceConnection(camera);
                Assert.True(viewer.InitialiseUI(panel, null));
                Assert.True(viewer.Connect(true));
                viewer.SendLiveCommand();

                var player = panel.Controls.OfType<ctlRTSPPlayer>().Single();
                Assert.Equal("127.0.0.1", player.StreamUri.Host);
                Assert.Equal(8554, player.StreamUri.Port);
                Assert.EndsWith("/42", player.StreamUri.AbsolutePath);
                Assert.Equal("admin", player.UserName);
                Assert.Equal("secret", player.Password);
                viewer.DestroyConnection();
            }
        }

        [Fact]
        public void ViewerRefusesARecorderThatGivesNoDeviceInformation()
        {
            replies["deviceinfo"] = "null";
            using (var panel = new Panel())
            {
                var viewer = (ICCTVVideoViewer)plugin.CreateDeviceConnection(camera);
                viewer.InitialiseUI(panel, null);
                Assert.Contains("did not respond", Assert.ThrowsAny<Exception>(() => viewer.Connect(true)).Message);
            }
        }

        [Fact]
        public void SearchesNameTheMonthAndTheChannelsAndAFailedStreamRequestGivesNull()
        {
            var manager = new HanwhaTechwinRequestManager(new IXLAVO.Integration.Util.LoggingOracle("Test"),
                IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(recorder.Attributes));
            replies["calendarsearch"] = "{\"CalendarSearchResults\":[{\"Channel\":1,\"Result\":\"1100\"}]}";

            Assert.Equal("1100", manager.SearchCalendar(new List<int> { 1, 4 }, 2024, 3).Single().Result);
            Assert.Equal("/stw-cgi/media.cgi?msubmenu=calendarsearch&action=view&searchYearMonth=202403&searchChannel=1+4", NextRequest());

            server.Stop();
            Assert.Null(manager.GetStreamUri(1, 1, MediaType.Live, TransportProtocol.TCP, false, true));
        }

        [Fact]
        public void PersistedConnectionIsRefusedWithoutAVersionLicence()
        {
            Assert.Contains("not licensed", Assert.ThrowsAny<Exception>(() => ((IPersistedConnection)plugin).BeginPersistedConnection(recorder)).Message);
        }

        [Fact]
        public void TransitionsComeFromTheCameraAndSystemEvents()
        {
            var transitions = ((ISpecifySupportedTransitions)plugin).GetSupportedTransitions();
            Assert.Contains(Transitions.CameraSignalLoss, transitions);
            Assert.Contains(Transitions.Fault, transitions);
            Assert.Equal(transitions.Count, transitions.Distinct().Count());
        }

        private class Host : IHostInterface
        {
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }
    }
}
