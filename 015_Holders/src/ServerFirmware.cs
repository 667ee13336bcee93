using System;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;

namespace Holders
{
    /// <summary>
    /// The firmware the server ships with, as the firmware manager reads it: the header of a
    /// firmware file is read by the core's FirmwareFileHelper, and the version the server's tools
    /// are built for is the one it requires and offers its controllers.
    /// </summary>
    internal static class ServerFirmware
    {
        internal static Version RequiredVersion => FirmwareFileHelper.ToolVersion;

        internal static Version GetAvailableVersion() => FirmwareFileHelper.ToolVersion;

        internal static void Prepare(ref ControllerFileDataObject file) => FirmwareFileHelper.PopulateFirmwareInfo(ref file);
    }
}
