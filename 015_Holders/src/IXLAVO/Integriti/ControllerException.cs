using System;

namespace IXLAVO.Integriti
{
    /// <summary>A controller refused or failed in the connect handshake; the message says why.</summary>
    public sealed class ControllerException : Exception
    {
        public ControllerException(string message) : base(message)
        {
        }
    }
}
