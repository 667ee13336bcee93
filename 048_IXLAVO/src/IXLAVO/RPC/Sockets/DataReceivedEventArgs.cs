/*
 * Event arguments holding received raw bytes, built only within this assembly, keeping the array
 * reference passed in.
 */
namespace IXLAVO.RPC.Sockets {
    using System;
	public class DataReceivedEventArgs : EventArgs
	{
        /// <summary>
        /// Raw byte data
        /// </summary>
	    public byte[] Buffer { get; private set; }

		internal DataReceivedEventArgs(byte[] buffer )
		{
            Buffer = buffer;
		}
	}
}
