using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using Xunit;

namespace Security.Tests
{
    public class DeviceInfoConversionTests
    {
        [Fact]
        public void EndpointSeesItsSystemAndTheSystemsOtherEndpoints()
        {
            var recorder = new CCTVRecorder { ID = Guid.NewGuid(), Name = "Recorder" };
            var first = new CCTVCamera { ID = Guid.NewGuid(), Name = "Gate", Parent = recorder };
            var second = new CCTVCamera { ID = Guid.NewGuid(), Name = "Dock", Parent = recorder };
            recorder.Children.Add(first);
            recorder.Children.Add(second);

            // A plug-in handed one camera walks to its recorder and from there to every camera,
            // each pointing back at the recorder (no endless parent/child recursion).
            var info = first.ConvertDeviceInfo();

            Assert.Equal(recorder.ID, info.ParentDevice.ID);
            Assert.Equal(new[] { first.ID, second.ID }, info.ParentDevice.ChildDevices.Select(child => child.ID));
            Assert.All(info.ParentDevice.ChildDevices, child => Assert.Same(info.ParentDevice, child.ParentDevice));
            Assert.Empty(info.ChildDevices);
        }
    }
}
