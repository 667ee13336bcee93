/*
 * Event arguments for a message received on the RPC message bus, and the fields of a message-bus
 * authentication request.
 */
using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class RPCMessageBusReceivedEventArgs : EventArgs
    {
        public RPCMessageBusReceivedEventArgs(Message msg)
        {
            this.Message = msg;
        }
        public Message Message { get; private set; }
        public override string ToString()
        {
            // Returns an empty string when Message is null instead of throwing.
            return this.Message?.ToString() ?? "";
        }
    }

    public class RPCMessageBusAuthenticateRequest
    {
        public RPCMessageBusAuthenticateRequest() { }

        public string HostNameEnc { get; set; }
        public byte[] ProductKey { get; set; }
        public Guid ClientServiceID { get; set; }
        public Guid ServerServiceID { get; set; }
        /// <summary>
        /// Returns a fixed name, so none of the fields, such as the product key bytes, show up when
        /// the request is printed.
        /// </summary>
        public override string ToString()
        {
            return "RPCMessageBusAuthenticateRequest";
        }
    }
}
