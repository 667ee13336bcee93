namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
    /// <summary>
    /// Notifies the client of a mouse wheel event
    /// </summary>
    public class NotifyMouseWheelIPCMessage : NotificationIPCMessage
    {
        /// <summary>
        /// Parameterless constructor left for serialization; the position and delta are set through
        /// the properties.
        /// </summary>
        public NotifyMouseWheelIPCMessage() { }

        public override RequestType Type
        {
            get { return RequestType.NotifyMouseWheel; }
        }

        /// <summary>
        /// Pointer position and wheel delta are passed through exactly as reported, with no scaling
        /// or range check here.
        /// </summary>
        public int MousePosX { get; set; }
        public int MousePosY { get; set; }
        public int Delta { get; set; }
    }
}
