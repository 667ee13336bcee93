/*
 * Defines the request and reply for destroying a viewer. Both inherit ViewerId from
 * ViewerIPCMessage to name the viewer, and both share the DestroyViewer type.
 */
using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    public class DestroyViewerIPCMessage : ViewerIPCMessage
    {
        /// <summary>
        /// Sets the target in the body, because the parameterless base constructor runs first.
        /// </summary>
        public DestroyViewerIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.DestroyViewer; }
        }
    }

    public class DestroyViewerIPCMessageReply : ViewerIPCMessage
    {
        public DestroyViewerIPCMessageReply()
        {
        }

        public override RequestType Type
        {
            get { return RequestType.DestroyViewer; }
        }
    }
}
