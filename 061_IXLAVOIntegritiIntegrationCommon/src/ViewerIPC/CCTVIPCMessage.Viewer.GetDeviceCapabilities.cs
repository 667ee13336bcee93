/*
 * Defines two request and reply pairs, one for a viewer's device capabilities and one for its
 * scanner capabilities. Each request takes the processor that should handle it and names the
 * viewer through the inherited ViewerId. Each reply holds the capabilities under the same
 * RequestType as its request.
 */
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    public class GetDeviceCapabilitiesIPCMessage : ViewerIPCMessage
    {
        public GetDeviceCapabilitiesIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.GetDeviceCapabilities; }
        }
    }

    public class GetDeviceCapabilitiesIPCMessageReply : CCTVIPCMessage
    {
        public GetDeviceCapabilitiesIPCMessageReply() { }

        /// <summary>
        /// Null until the responder assigns it, because the constructor leaves it unset.
        /// </summary>
        public DeviceCapabilities DeviceCapabilities { get; set; }

        public override RequestType Type
        {
            get { return RequestType.GetDeviceCapabilities; }
        }
    }

    public class GetScannerDeviceCapabilitiesIPCMessage : ViewerIPCMessage
    {
        public GetScannerDeviceCapabilitiesIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.GetScannerCapabilities; }
        }
    }

    public class GetScannerDeviceCapabilitiesIPCMessageReply : CCTVIPCMessage
    {
        public GetScannerDeviceCapabilitiesIPCMessageReply() { }

        /// <summary>
        /// Uses the scanner capabilities type nested in IntegritiInterface, not DeviceCapabilities.
        /// </summary>
        public IntegritiInterface.ScannerDeviceCapabilities ScannerCapabilities { get; set; }

        public override RequestType Type
        {
            get { return RequestType.GetScannerCapabilities; }
        }
    }
}
