/*
 * Identifies a controller message by four values (receiver ID, serial number, client code and
 * controller message ID) and gives it value equality. The == operator settles the same-instance
 * and null cases first, then defers to Equals, which compares all four values. GetHashCode
 * combines the four hashes with XOR and caches the result on its first call.
 */
using System;

namespace IXLAVO.Skytunnel.Common
{
    public class MessageIdentifier
    {
        /// <summary>
        /// Caching holds because the four properties have private setters that only the constructor
        /// assigns.
        /// </summary>
        private int? m_hashcode;

        public MessageIdentifier(string rxId, string serialNumber, string clientCode, uint msgId)
        {
            RxID = rxId;
            SerialNumber = serialNumber;
            ClientCode = clientCode;
            ControllerMsgId = msgId;
        }

        public string RxID { get; private set; }

        public string SerialNumber { get; private set; }

        public string ClientCode { get; private set; }

        public uint ControllerMsgId { get; private set; }

        public static bool operator ==(MessageIdentifier a, MessageIdentifier b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        public static bool operator !=(MessageIdentifier a, MessageIdentifier b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Any other type, and null, gives false.
            MessageIdentifier rhs = obj as MessageIdentifier;
            if (null == rhs)
            {
                return false;
            }

            return rhs.RxID == RxID && rhs.SerialNumber == SerialNumber && rhs.ClientCode == ClientCode && rhs.ControllerMsgId == ControllerMsgId;
        }

        public override int GetHashCode()
        {
            if (!m_hashcode.HasValue)
            {
                // All three strings must be non-null here, since GetHashCode is called on each of
                // them.
                m_hashcode = RxID.GetHashCode() ^ SerialNumber.GetHashCode() ^ ClientCode.GetHashCode() ^ ControllerMsgId.GetHashCode();
            }

            return m_hashcode.Value;
        }
    }
}
