using System;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>Checks the integration server (030 IntegrationBridge) makes before calling a plug-in.</summary>
    public static class IntegrationBridgeExtensions
    {
        /// <summary>Whether the plug-in refreshes devices of this type (IIntegrationSummary.CanRefreshDevice).</summary>
        public static bool SupportsDeviceType(this IIntegrationSummary summary, DeviceType deviceType)
            => summary.CanRefreshDevice(deviceType);

        /// <summary>
        /// A video export may not end further than the device's longest export beyond now; a zero
        /// or negative longest export means no limit.
        /// </summary>
        public static void ValidateExportRange(this ExportCommand command, TimeSpan maxExportDuration, DateTimeOffset endTime)
        {
            if (command.HasFlag(ExportCommand.ExportVideo) && maxExportDuration > TimeSpan.Zero && endTime > DateTimeOffset.Now + maxExportDuration)
                throw new ArgumentOutOfRangeException(nameof(endTime), $"The export may end at most {maxExportDuration} from now");
        }
    }
}
