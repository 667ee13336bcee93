using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Emulator
{
    /// <summary>
    /// Raised when the relay asks the emulated controller to start a connection; carries the
    /// relay packet that asked.
    /// </summary>
    public sealed class StartConnectionEventArgs : EventArgs
    {
        public StartConnectionEventArgs(SkytunnelPacket connection)
        {
            Connection = connection;
        }

        public SkytunnelPacket Connection { get; private set; }
    }
}
