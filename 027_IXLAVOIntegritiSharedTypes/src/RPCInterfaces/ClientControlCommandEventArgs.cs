/*
 * Wraps a ClientControlCommand in EventArgs so it can travel through a standard event handler.
 */
using IXLAVO.Integriti.DbObjects.Messages;
using System;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class ClientControlCommandEventArgs : EventArgs
    {
        public ClientControlCommandEventArgs(ClientControlCommand cmd)
        {
            this.Command = cmd;
        }

        public ClientControlCommand Command { get; set; }
    }
}
