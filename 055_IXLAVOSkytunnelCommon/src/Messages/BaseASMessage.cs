using System;
using System.Globalization;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// An alarm-system message to a receiving centre: when it happened, its receiver/line byte (RL, given as
    /// two hex digits) and the client code; each format writes its own line.
    /// </summary>
    [Serializable]
    public abstract class BaseASMessage
    {
        protected BaseASMessage()
        {
        }

        protected BaseASMessage(DateTime messageTime, string rl, string clientCode)
        {
            MessageTime = messageTime;
            RL = byte.Parse(rl, NumberStyles.HexNumber);
            ClientCode = clientCode;
        }

        protected BaseASMessage(string serialNumber, long acknowledgeID, string text, DateTime messageTime, string rl, string clientCode)
            : this(messageTime, rl, clientCode)
        {
            SerialNumber = serialNumber;
            AcknowledgeID = acknowledgeID;
            MessageText = text;
        }

        public string SerialNumber { get; set; }

        public long AcknowledgeID { get; set; }

        public string MessageText { get; set; }

        public DateTime MessageTime { get; set; }

        public byte RL { get; set; }

        public virtual string ClientCode { get; set; }

        public string ClientCodeString
        {
            get { return ClientCode; }
        }

        public abstract MessageFormat MessageType { get; }

        public abstract string FormatASMessage();
    }
}
