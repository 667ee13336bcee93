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
    /// What the xml web service (020 RequestHandler2) adds to a virtual card read (the message
    /// stands in Veldadex1K.LiftService.cs; its module is Entity, its reader ReaderNumber).
    /// </summary>
    public partial class InvokeVirtualCardReadMessage
    {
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
