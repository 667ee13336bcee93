/*
 * Carries one received byte buffer to handlers; only this assembly can create instances, and
 * outside code cannot replace the buffer.
 */
using System;
using IXLAVO.RPC.Protocol;

namespace App.Networking
{
    public class DataReceivedEventArgs : EventArgs
    {
        private byte[] buffer;

        internal DataReceivedEventArgs(byte[] buffer)
        {
            Buffer = buffer;
        }


        public byte[] Buffer
        {
            get => buffer;
            private set => buffer = value;
        }
    }
}
