using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using IrVideoCCTVPlugin;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using IrVideoCCTVPlugin.PluginDescription;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class IrVideoCCTVPluginTests
    {
        /// <summary>The host side the plug-in reports to; it has no licence to hand out.</summary>
        private class TestHost : IHostInterface
        {
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        /// <summary>
        /// The recorder on 127.0.0.1: it records each request ("page?query") and answers each page
        /// with the test's key/value text.
        /// </summary>
        private sealed class RecorderServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly Func<string, string> _answer;
            public readonly List<string> Requests = new List<string>();
            public readonly string Address;

            public RecorderServer(Func<string, string> answer)
            {
                var socket = new TcpListener(IPAddress.Loopback, 0);
                socket.Start();
                Address = "127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port;
                socket.Stop();
                _answer = answer;
                _listener.Prefixes.Add("http://" + Address + "/");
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
                        var request = context.Request.Url.AbsolutePath + context.Request.Url.Query;
                        lock (Requests)
                            Requests.Add(request);
                        var bytes = System.Text.Encoding.UTF8.GetBytes(_answer(request).Replace("\n", "\r\n"));
                        context.Response.ContentType = "text/plain";
                        context.Response.Close(bytes, false);
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }

            public void Dispose() => _listener.Close();
        }

        private static IRVideoNVRPluginDescription Load()
        {
            var description = (IRVideoNVRPluginDescription)new IRVideoNVRPluginHost().GetPluginDescriptors().Single();
            description.Initialize(new TestHost());
            return description;
        }

        private static DeviceInfo Recorder(IRVideoNVRPluginDescription description, string address)
        {
            var recorder = new DeviceInfo { ID = Guid.NewGuid(), Name = "NVR", DeviceType = DeviceType.Recorder };
            recorder.Attributes = description.SerializeDeviceAttributes(recorder,
                new RecorderConnectionDetails { Address = address, Name = "admin", Password = "secret", PtzSpeed = 5 });
            return recorder;
        }

        private static DeviceInfo Camera(IRVideoNVRPluginDescription description, DeviceInfo recorder, bool supportsPtz)
        {
            var camera = new DeviceInfo { ID = Guid.NewGuid(), Id = 3, Name = "Gate", DeviceType = DeviceType.Camera, ParentDevice = recorder };
            camera.Attributes = description.SerializeDeviceAttributes(camera, new CameraConnectionDetails { SupportsPtz = supportsPtz });
            recorder.ChildDevices.Add(camera);
            return camera;
        }

        private const string Presets = "presetCount=2\npresetBegin=\npresetID=1\npresetName=Door\nnext_preset=\npresetID=4\npresetName=Car park\npresetEnd\n";

        [Fact]
        public void DescriptionOffersTheAlarmTransitionsAndTheCommandsOfEachDevice()
        {
            var description = Load();

            Assert.Contains(Transitions.CameraLineCrossingAlarmActivated, description.GetSupportedTransitions());
            Assert.Equal(7, description.GetCommands(new DeviceInfo { DeviceType = DeviceType.Camera }).Count);
            Assert.Equal(new[] { "Control Output" }, description.GetCommands(new DeviceInfo { DeviceType = DeviceType.Recorder }).Select(c => c.Name));
        }

        [Fact]
        public void ViewerPlaysTheCamerasChosenStreamFromItsRecorder()
        {
            var description = Load();
            var recorder = Recorder(description, "127.0.0.1:8080");
            var camera = new DeviceInfo { ID = Guid.NewGuid(), Id = 3, Name = "Gate", DeviceType = DeviceType.Camera, ParentDevice = recorder };
            var stream = new StreamDto { streamId = 2, streamEncoder = StreamEncoderType.H265 };
            camera.Attributes = description.SerializeDeviceAttributes(camera, new CameraConnectionDetails { DefaultStreamingProfile = new StreamDto { streamId = 1, streamEncoder = StreamEncoderType.H264 }, VideoStreamId = stream });

            var viewer = (IDeviceViewer)description.CreateDeviceConnection(camera);
            using (var panel = new Panel())
            {
                Assert.True(viewer.InitialiseUI(panel, null));
                Assert.True(viewer.Connect(false));

                var player = panel.Controls.Cast<Control>().Single();
                Assert.Equal(new Uri("rtsp://127.0.0.1/3/2"), player.GetType().GetProperty("StreamUri").GetValue(player));
                viewer.DestroyConnection();
                Assert.False(viewer.IsConnected());
            }
        }

        [Fact]
        public void RefreshReadsTheRecordersChannelsWithTheirStreamsPtzAndPresets()
        {
            var description = Load();
            using (var server = new RecorderServer(request =>
                       request.StartsWith("/cgi-bin/deviceInfo.cgi") ? "deviceName=NVR\ndeviceType=5\n" :
                       request.StartsWith("/cgi-bin/channelInfo.cgi") ?
                           "channelNum=2\nchannelBegin=\nchannelId=1\nchannelName=Gate\nchannelStatus=5\n" +
                           "streamBegin=\nstreamId=1\nstreamEncoder=1\nnext_streamURL=\nstreamId=2\nstreamEncoder=9\nstreamEnd\n" +
                           "next_channelURL=\nchannelId=2\nchannelName=Yard\nchannelStatus=1\nchannelEnd\n" :
                       request.Contains("type=ptzCap") ? "ptzSupport=1\n" :
                       request.Contains("action=listPreset") ? Presets : "tourCount=0\n"))
            {
                var children = description.RefreshChildDevices(Recorder(description, server.Address));

                Assert.Equal(new object[] { 1, 2 }, children.Select(c => c.Id));
                Assert.Equal(new[] { "Gate", "Yard" }, children.Select(c => c.Name));
                var gate = IntegrationSerializeHelper.DeserializeItem<CameraConnectionDetails>(children[0].Attributes);
                Assert.True(gate.SupportsPtz);
                Assert.Equal(new[] { "1" }, gate.ConfiguredStreams.Select(s => s.streamId.ToString()));
                Assert.Equal(new[] { "Door", "Car park" }, gate.ConfiguredPtzPresets.Select(p => p.presetName));
                // The offline channel is not asked about PTZ.
                Assert.Equal(5, server.Requests.Count);
                Assert.Contains("/cgi-bin/ptz.cgi?cameraID=1&action=videoIn&type=ptzCap", server.Requests);
            }
        }

        [Fact]
        public void StandaloneCameraIsItsOwnOnlyChild()
        {
            var description = Load();
            using (var server = new RecorderServer(request => "deviceName=Front door\ndeviceType=1\n"))
            {
                var children = description.RefreshChildDevices(Recorder(description, server.Address));

                Assert.Equal("_CameraStream", children.Single().Id);
                Assert.Equal(new[] { "/cgi-bin/deviceInfo.cgi" }, server.Requests);
            }
        }

        [Fact]
        public void StandaloneCameraKeepsItsChildOnTheNextRefresh()
        {
            var description = Load();
            using (var server = new RecorderServer(request => "deviceName=Front door\ndeviceType=1\n"))
            {
                var recorder = Recorder(description, server.Address);
                var child = description.RefreshChildDevices(recorder).Single();
                child.ID = Guid.NewGuid();
                child.Attributes = description.SerializeDeviceAttributes(child, new CameraConnectionDetails { SupportsPtz = true });
                recorder.ChildDevices.Add(child);

                var again = description.RefreshChildDevices(recorder).Single();

                Assert.Equal(child.ID, again.ID);
                Assert.Equal(child.Attributes, again.Attributes);
            }
        }

        [Fact]
        public void PtzPresetByNameGoesToItsIdAndAMoveUsesTheRecordersSpeedUntilReleased()
        {
            var description = Load();
            using (var server = new RecorderServer(request => request.Contains("action=listPreset") ? Presets : "\n"))
            {
                var camera = Camera(description, Recorder(description, server.Address), true);

                description.SendPTZCommand(new AdvancedCCTVPtzControlRequest(camera, "Car park"));
                description.SendPTZCommand(new AdvancedCCTVPtzControlRequest(camera, PtzCommand.ZoomIn, true));
                description.SendPTZCommand(new AdvancedCCTVPtzControlRequest(camera, PtzCommand.ZoomIn, false));

                Assert.Equal(new[]
                {
                    "/cgi-bin/ptz.cgi?cameraID=3&action=listPreset",
                    "/cgi-bin/ptz.cgi?presetID=4&cameraID=3&action=presetInvoke",
                    "/cgi-bin/ptz.cgi?zoom=5&cameraID=3&action=zoomIn",
                    "/cgi-bin/ptz.cgi?cameraID=3&action=stop",
                }, server.Requests);
            }
        }

        [Fact]
        public void PtzIsRefusedForACameraWithoutPtzAndARecorderErrorCodeIsReported()
        {
            var description = Load();
            using (var server = new RecorderServer(request => "ERROR_CODE=-202\n"))
            {
                var recorder = Recorder(description, server.Address);

                Assert.Throws<ArgumentException>(() => description.SendPTZCommand(new AdvancedCCTVPtzControlRequest(Camera(description, recorder, false), PtzCommand.ZoomIn, true)));
                Assert.Empty(server.Requests);

                var error = Assert.ThrowsAny<Exception>(() => description.SendPTZCommand(new AdvancedCCTVPtzControlRequest(Camera(description, recorder, true), PtzCommand.ZoomIn, true)));
                Assert.EndsWith("Code: -202] Message: Authentication error", error.Message);
            }
        }
    }
}
