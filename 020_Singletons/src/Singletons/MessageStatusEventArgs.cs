/*
 * Two immutable event-argument types: one reports a message ID together with its
 * CommunicationMessageStatus and a descriptive text, and the other carries a single string. Each
 * constructor assigns through private setters, so handlers can read the values but cannot change
 * them.
 */
using System;

namespace Singletons
{
    public class MessageStatusEventArgs : EventArgs
    {
        long messageId;
        IXLAVO.Integriti.DbObjects.CommunicationMessageStatus status;
        string statusText;
        /// <summary>
        /// The constructor takes all three values at once; there are no defaults or checks, so a
        /// null statusText is stored as is.
        /// </summary>
        public MessageStatusEventArgs(long msgID, IXLAVO.Integriti.DbObjects.CommunicationMessageStatus status, string statusText)
        {
            MessageId = msgID;
            Status = status;
            StatusText = statusText;
        }

        public long MessageId { get { return this.messageId; } private set { this.messageId = value; } }
        public IXLAVO.Integriti.DbObjects.CommunicationMessageStatus Status { get { return this.status; } private set { this.status = value; } }
        public string StatusText { get { return this.statusText; } private set { this.statusText = value; } }
    }

    public class TextEventArgs : EventArgs
    {
        string data;
        public TextEventArgs(string data)
        {
            this.Data = data;
        }

        public string Data { get { return this.data; } private set { this.data = value; } }
    }
}
