/*
 * Builds an initialize-viewer request by reusing the create-viewer message's constructors and
 * fields. It adds a ViewerId and reports InitializeViewer as its Type.
 */
using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    public class InitializeViewerIPCMessage : CreateViewerIPCMessage
    {
        public InitializeViewerIPCMessage(DeviceInfo cameraInfo, Guid pluginId, IntPtr parentWindowHandle, ProcessorType targetProcessorType)
            : base(cameraInfo, pluginId, parentWindowHandle, targetProcessorType) { }

        public InitializeViewerIPCMessage(ProcessorType targetProcessorType,IntPtr parentWindowHandle)
            : base(targetProcessorType, parentWindowHandle) { }

        /// <summary>
        /// Needed here because CreateViewerIPCMessage does not derive from ViewerIPCMessage, so it
        /// has no ViewerId.
        /// </summary>
        public int ViewerId { get; set; }

        public override RequestType Type
        {
            get { return RequestType.InitializeViewer; }
        }
    }
}
