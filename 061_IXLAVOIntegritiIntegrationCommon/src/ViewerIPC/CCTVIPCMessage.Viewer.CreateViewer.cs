/*
 * Defines the request that asks for a new viewer, and the reply to it. The request carries the
 * camera, plugin, parent window handle and target processor. The reply returns the new viewer's ID
 * and window handle, and both use the CreateNewViewer type.
 */
using System;
using System.Xml.Serialization;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    public class CreateViewerIPCMessage : CCTVIPCMessage
    {
        /// <summary>
        /// Chains to the two-argument constructor first, so the handle and target are set before
        /// the camera and plugin.
        /// </summary>
        public CreateViewerIPCMessage(DeviceInfo cameraInfo,Guid pluginId, IntPtr parentWindowHandle,ProcessorType targetProcessorType) : this(targetProcessorType,parentWindowHandle)
        {
            CameraInfo = cameraInfo;
            PluginId = pluginId;
        }

        public CreateViewerIPCMessage(ProcessorType targetProcessorType,IntPtr parentWindowHandle)
        {
            // On a 64-bit process, ToInt32 throws OverflowException when the handle does not fit
            // in an int.
            ParentWindowHandle = parentWindowHandle.ToInt32();
            TargetProcessorType = targetProcessorType;
        }

        public DeviceInfo CameraInfo { get; set; }
        public Guid PluginId { get; set; }
        public int ParentWindowHandle { get; set; }
        public IntegrationViewerType ViewerType { get; set; }

        public override RequestType Type
        {
            get { return RequestType.CreateNewViewer; }
        }
    }

    public class CreateViewerIPCMessageReply : CCTVIPCMessage
    {
        public CreateViewerIPCMessageReply()
        {
            // A reply whose ViewerId is never assigned reads -1, not 0.
            ViewerId = -1;
        }

        public int ViewerId { get; set; }
        public long WindowHandleSerialized;
        /// <summary>
        /// Kept out of XML so the handle travels as the long field instead; a handle of 0x1A2B is
        /// stored as 6699 and rebuilt from it.
        /// </summary>
        [XmlIgnore]
        public IntPtr WindowHandle
        {
            get
            {
                return new IntPtr(WindowHandleSerialized);
            }
            set
            {
                WindowHandleSerialized = ((IntPtr) value).ToInt64();
            }
        }

        public override RequestType Type
        {
            get { return RequestType.CreateNewViewer; }
        }
    }
}
