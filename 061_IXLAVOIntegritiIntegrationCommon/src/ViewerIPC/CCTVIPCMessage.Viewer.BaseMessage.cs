using IXLAVO.Integriti.Integration.Interface;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    /// <summary>
    /// Base class for viewer messages.
    /// </summary>
    public abstract class ViewerIPCMessage : CCTVIPCMessage
    {
        /// <summary>
        /// Only derived messages can be created; each one supplies its own request type.
        /// </summary>
        protected ViewerIPCMessage() { }

        protected ViewerIPCMessage(ProcessorType targetProcessorType)
        {
            TargetProcessorType = targetProcessorType;
        }

        /// <summary>
        /// The viewer ID of the camera or device.
        /// </summary>
        public int ViewerId { get; set; }
    }
}
