using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using Xunit;
using ClientUtil = IXLAVO.Integriti.Integration.Client.Util;

namespace Security.Tests
{
    public class IntegrationClientUtilTests
    {
        [Fact]
        public void PreEventBufferIsTheLargestOfEachCamerasOwnOrItsSystemsBuffer()
        {
            var recorder = new CCTVRecorder { OverridePreRecordTime = true, ReviewPlaybackBuffer = TimeSpan.FromSeconds(45) };
            var ownBuffer = new CCTVCamera { OverridePreRecordTime = true, ReviewPlaybackBuffer = TimeSpan.FromSeconds(10), Parent = recorder };
            var systemBuffer = new CCTVCamera { Parent = recorder };

            // A camera's own buffer wins over its system's, however large the system's is.
            Assert.Equal(TimeSpan.FromSeconds(10), ClientUtil.ExtractPreEventVideoPlayBackTimeBuffer(new List<IntegratedDeviceEndpoint> { ownBuffer }));
            Assert.Equal(TimeSpan.FromSeconds(45), ClientUtil.ExtractPreEventVideoPlayBackTimeBuffer(new List<IntegratedDeviceEndpoint> { ownBuffer, systemBuffer }));
            Assert.Equal(TimeSpan.Zero, ClientUtil.ExtractPreEventVideoPlayBackTimeBuffer(new List<IntegratedDeviceEndpoint>()));
        }
    }
}
