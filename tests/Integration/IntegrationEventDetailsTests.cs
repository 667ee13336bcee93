using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class IntegrationEventDetailsTests
    {
        [Fact]
        public void CameraAndRecorderStayInTheEvent()
        {
            var camera = new DeviceInfo { ID = Guid.NewGuid(), Name = "Cam 1", DeviceType = DeviceType.Camera };
            var recorder = new DeviceInfo { ID = Guid.NewGuid(), Name = "NVR 1", DeviceType = DeviceType.Recorder };
            var data = new EventData("motion", camera, recorder, Transitions.Unknown, Levels.User, DateTimeOffset.Now);

            var details = IntegrationEventDetails.FromEventData(data);

            Assert.Same(camera, details.Device);
            Assert.Same(recorder, details.System);
        }

        [Fact]
        public void PluginCameraAndRecorderMapToTheirStoredDeviceTypes()
        {
            // DeviceType.Camera prints as its alias "CctvCamera" under Mono; the mapping goes by value.
            Assert.Equal(IntegratedDeviceType.Camera, IntegrationHelper.ConvertDeviceType(DeviceType.Camera, IntegratedDeviceType.NoConfiguration));
            Assert.Equal(IntegratedDeviceType.Recorder, IntegrationHelper.ConvertDeviceType(DeviceType.Recorder, IntegratedDeviceType.NoConfiguration));
            Assert.Equal(typeof(CCTVCamera), IntegratedDevice.ConvertDeviceType(IntegrationHelper.ConvertDeviceType(DeviceType.CctvCamera, IntegratedDeviceType.NoConfiguration)));
        }
    }
}
