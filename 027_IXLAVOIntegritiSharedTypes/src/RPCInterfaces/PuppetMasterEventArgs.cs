/*
 * Wraps a PuppetMasterMessage in EventArgs for standard event handlers. The message can be
 * replaced after construction.
 */
using IXLAVO.Integriti.DbObjects.Messages;
using System;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class PuppetMasterEventArgs : EventArgs
    {
        public PuppetMasterEventArgs(PuppetMasterMessage message)
        {
            this.Message = message;
        }

        public PuppetMasterMessage Message { get; set; }
    }
}
