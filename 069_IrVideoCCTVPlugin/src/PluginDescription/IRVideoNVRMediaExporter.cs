/*
 * Routes a footage export request by its command. Every branch, default included, throws the same
 * exception, built from table strings, the command description and the device name, so Export
 * never returns a result. The connection and camera details are fetched before the switch.
 */
using App.Metadata;
using System;
using System.Text;
using IXLAVO.Integration.Util;
using System.Net.Http.Headers;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using IrVideoCCTVPlugin.IrVideoNvrCore;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Annotations;

namespace IrVideoCCTVPlugin.PluginDescription
{
    public static class IRVideoNVRMediaExporter
    {
        public static ExportCCTVFootageResult Export(ExportCCTVFootageRequest request, LoggingOracle loggingOracle, RecorderConnectionDetails recorderData)
        {
            // The connection lookup uses the camera's parent recorder. A failure here, or in
            // deserializing the camera attributes, surfaces before the command-specific exception.
            var connection = IRVideoNVRPluginDescription.ConnectionManager.RetrieveConnection(request.DeviceInfo.ParentDevice);
            var cameraData = IntegrationSerializeHelper.DeserializeItem<CameraConnectionDetails>(request.DeviceInfo.Attributes);

            switch (request.Command)
            {
                case InterfaceTypes.ExportCommand.StartExport:
                    // StartExport, Completed and Cancel each build their message the same way as
                    // the default branch, so callers cannot tell them apart by the exception text.
                    throw new Exception(StringTable.GetString(1287) + request.Command.GetDescription() + StringTable.GetString(1338) + request.DeviceInfo.Name + StringTable.GetString(1393));

                case InterfaceTypes.ExportCommand.Completed:
                    throw new Exception(StringTable.GetString(1287) + request.Command.GetDescription() + StringTable.GetString(1338) + request.DeviceInfo.Name + StringTable.GetString(1393));

                case InterfaceTypes.ExportCommand.Cancel:
                    throw new Exception(StringTable.GetString(1287) + request.Command.GetDescription() + StringTable.GetString(1338) + request.DeviceInfo.Name + StringTable.GetString(1393));

                default:
                    throw new Exception(StringTable.GetString(1287) + request.Command.GetDescription() + StringTable.GetString(1338) + request.DeviceInfo.Name + StringTable.GetString(1393));
            }
        }

        private static ExportCCTVFootageResult StartExport(ExportCCTVFootageRequest request, CameraConnectionDetails cameraData, LoggingOracle loggingOracle, IRVideoHttpRequestClient connection)
        {
            return new ExportCCTVFootageResult();
        }

        private static ExportCCTVFootageResult CancelExport(ExportCCTVFootageRequest request, CameraConnectionDetails cameraData, LoggingOracle loggingOracle, IRVideoHttpRequestClient connection)
        {
            return new ExportCCTVFootageResult();
        }
    }
}
