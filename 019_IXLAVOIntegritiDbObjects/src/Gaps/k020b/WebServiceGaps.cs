using System;

namespace IXLAVO.Integriti.DbObjects
{
    public abstract partial class ReviewBase
    {
        /// <summary>What a posted review is about (the xml web service, 020 RequestHandler2, reads it from the review XML).</summary>
        public enum ReviewTargetTypes
        {
            None = 0,
            Alert = 1
        }
    }
}

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// Asks a controller to act as if a card was read at one of its readers (sent by the xml web
    /// service, 020 RequestHandler2, and handled by the controller server).
    /// </summary>
    public class InvokeVirtualCardReadMessage : InvokeNonProgrammableActionMessage
    {
        public InvokeVirtualCardReadMessage()
        {
            ActionType = NonProgrammableActionTypes.VirtualCardRead;
        }

        /// <summary>The module whose reader reads the card.</summary>
        public LANModuleBase Controller { get; set; }
        /// <summary>The reader number on that module, from 1.</summary>
        public int Reader { get; set; }
        public byte[] CardData { get; set; }
        public int BitCount { get; set; }
        public long SequenceNumber { get; set; }
        public Guid SessionID { get; set; }
        /// <summary>How long the controller waits for the user's answer.</summary>
        public ResponseTimeout UserResponseTimeout { get; set; } = new ResponseTimeout();

        public class ResponseTimeout
        {
            /// <summary>The entity the answer reviews are recorded against.</summary>
            public long ID { get; set; }
            public TimeSpan TimeTimespan { get; set; }
            public string TimeUnit { get; set; }
        }
    }
}
