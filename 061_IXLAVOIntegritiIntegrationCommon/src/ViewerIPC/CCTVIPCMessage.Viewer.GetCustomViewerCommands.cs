/*
 * Defines two request and reply pairs: one lists a viewer's custom commands, and the other runs
 * one of them by CommandId with optional CommandData and reports Success. Each request names its
 * viewer through the inherited ViewerId. The replies derive from CCTVIPCMessage and carry no
 * viewer ID.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    public class GetCustomViewerCommandsIPCMessage : ViewerIPCMessage
    {
        public GetCustomViewerCommandsIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.GetCustomViewerCommands; }
        }
    }

    public class GetCustomViewerCommandsIPCMessageMessageReply : CCTVIPCMessage
    {
        public GetCustomViewerCommandsIPCMessageMessageReply() { }

        /// <summary>
        /// The constructor does not set this, so it stays null until the responder fills it.
        /// </summary>
        public List<CustomViewerCommand> CustomViewerCommands { get; set; }

        public override RequestType Type
        {
            get { return RequestType.GetCustomViewerCommands; }
        }
    }

    public class InvokeCustomViewerCommandIPCMessage : ViewerIPCMessage
    {
        public InvokeCustomViewerCommandIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        public override RequestType Type
        {
            get { return RequestType.InvokeCustomViewerCommand; }
        }

        public long CommandId { get; set; }

        public object CommandData { get; set; }

    }


    public class InvokeCustomViewerCommandIPCMessageReply : CCTVIPCMessage
    {
        public InvokeCustomViewerCommandIPCMessageReply() { }

        /// <summary>
        /// Defaults to false, so a reply that is never filled reads as unsuccessful.
        /// </summary>
        public bool Success { get; set; }

        public override RequestType Type
        {
            get { return RequestType.InvokeCustomViewerCommand; }
        }
    }
}
