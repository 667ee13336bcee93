/*
 * Carries the address that was pinged and the reply received for it to host-found event handlers;
 * both values are set once in the constructor, and the private setters keep them read-only
 * afterwards.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;

namespace Holders
{
    public sealed class HostReplyEventArgs : EventArgs
    {
        private IPAddress ipAddress;
        private PingReply pingReply;

        public HostReplyEventArgs(IPAddress address, PingReply reply)
        {
            IPAddress = address;
            PingReply = reply;
        }

        public IPAddress IPAddress
        {
            get
            {
                return ipAddress;
            }
            private set
            {
                ipAddress = value;
            }
        }

        public PingReply PingReply
        {
            get
            {
                return pingReply;
            }
            private set
            {
                pingReply = value;
            }
        }
    }
}
